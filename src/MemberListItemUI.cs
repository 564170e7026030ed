
/*
 * Shows one guild member row: authority icon, name, rank, contribution, plus mail and
 * family-request controls. Awake finds the child objects, binds the three buttons and fills the
 * labels from m_GuildMemberData. The family controls follow the member's FamilyState. A request or
 * a cancel goes through a confirm popup, then an HTTP call whose callback updates FamilyState and
 * redraws the controls.
 */
using UnityEngine;

[AddComponentMenu("Project/Popup/GuildListPopup/MemberListItemUI")]
public class MemberListItemUI : PopupCommonItemUIBase
{
	const long POINT_MAX = 99999999999L;

	public GuildListPopupContentsUI m_ContentsUI;
	/// <summary>
	/// Row data. FamilyState is changed in place by the request and cancel callbacks, so the change
	/// is visible to anything else holding this object.
	/// </summary>
	public GuildData.MemberData m_GuildMemberData;
	public UserInfoData m_UserInfoData;
	/// <summary>
	/// Passed with the member data to pick the authority sprite name.
	/// </summary>
	public long m_GuildMasterID;

	//================================================================================
	// Unity Life Cycle
	//================================================================================
	protected override void Awake() {
		base.Awake();
		InitScripts();
		// SetUIData reads m_GuildMemberData, so it must be assigned before Awake runs.
		SetUIData();
	}

	//================================================================================
	// UI Control
	//================================================================================
	protected GameObject m_AuthoritySpriteObj;
	protected GameObject m_NoAuthoritySpriteObj;
	protected GameObject m_AuthorityLabelObj;
	protected GameObject m_NickNameLabelObj;
	protected GameObject m_RankLabelObj;
	protected GameObject m_ContributionLabelObj;

	protected GameObject m_ButtonUIObj;
	protected GameObject m_MailBtnObj;
	protected GameObject m_FamilyIconSpriteObj;
	protected GameObject m_FamilyReqBtnObj;
	protected GameObject m_FamilyReqBtnLabelObj;
	protected GameObject m_FamilyWaitBtnObj;
	protected GameObject m_FamilyWaitBtnLabelObj;

	protected UISprite m_AuthoritySprite;
	protected UILabel m_AuthorityLabel;
	protected UILabel m_NickNameLabel;
	protected UILabel m_RankLabel;
	protected UILabel m_ContributionLabel;
	protected UILabel m_FamilyReqBtnLabel;
	protected UILabel m_FamilyWaitBtnLabel;

	protected override void FindGameObject() {
		base.FindGameObject();

		m_AuthoritySpriteObj = m_AnchorLOffsetObj.transform.Find("Icon/AuthoritySprite").gameObject;
		m_NoAuthoritySpriteObj = m_AnchorLOffsetObj.transform.Find("Icon/NoAuthoritySprite").gameObject;
		m_AuthorityLabelObj = m_AnchorLOffsetObj.transform.Find("LabelOffset/AuthorityLabel").gameObject;
		m_NickNameLabelObj = m_AnchorLOffsetObj.transform.Find("LabelOffset/NickNameLabel").gameObject;
		m_RankLabelObj = m_AnchorLOffsetObj.transform.Find("LabelOffset/RankLabel").gameObject;
		m_ContributionLabelObj = m_AnchorLOffsetObj.transform.Find("LabelOffset/ContributionLabel").gameObject;

		m_ButtonUIObj = m_AnchorLOffsetObj.transform.Find("ButtonUI").gameObject;
		m_MailBtnObj = m_ButtonUIObj.transform.Find("Mail").gameObject;
		m_FamilyIconSpriteObj = m_ButtonUIObj.transform.Find("FamilyIconSprite").gameObject;
		m_FamilyReqBtnObj = m_ButtonUIObj.transform.Find("FamilyReq").gameObject;
		m_FamilyReqBtnLabelObj = m_FamilyReqBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		m_FamilyWaitBtnObj = m_ButtonUIObj.transform.Find("FamilyWait").gameObject;
		m_FamilyWaitBtnLabelObj = m_FamilyWaitBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;

		m_AuthoritySprite = m_AuthoritySpriteObj.GetComponent<UISprite>();
		m_AuthorityLabel = m_AuthorityLabelObj.GetComponent<UILabel>();
		m_RankLabel = m_RankLabelObj.GetComponent<UILabel>();
		m_NickNameLabel = m_NickNameLabelObj.GetComponent<UILabel>();
		m_ContributionLabel = m_ContributionLabelObj.GetComponent<UILabel>();
		m_FamilyReqBtnLabel = m_FamilyReqBtnLabelObj.GetComponent<UILabel>();
		m_FamilyWaitBtnLabel = m_FamilyWaitBtnLabelObj.GetComponent<UILabel>();
	}

	protected override void DoStretch() {
		BoxCollider boxCollider = m_BGSpriteObj.GetComponent<BoxCollider>();

		Vector2 itemSize = boxCollider.size;

		base.DoStretch();

		itemSize.x = boxCollider.size.x;
		boxCollider.size = itemSize;
	}

	private void InitScripts()
	{
		GL.Inst.InstallButtonMsg(m_FamilyReqBtnObj, this.gameObject, "OnFamilyReqBtnClick");
		GL.Inst.InstallButtonMsg(m_FamilyWaitBtnObj, this.gameObject, "OnFamilyWaitBtnClick");
		GL.Inst.InstallButtonMsg(m_MailBtnObj, this.gameObject, "OnMailBtnClick");
	}

	private void SetUIData() {
		// Members with authority show the named authority sprite. Others show the plain
		// no-authority sprite instead.
		if (m_GuildMemberData.IsAuthority) {
			m_NoAuthoritySpriteObj.SetActive(false);
			m_AuthoritySpriteObj.SetActive(true);

			m_AuthoritySprite.spriteName = SNConst.GetGuildAuthorityName(m_GuildMemberData, m_GuildMasterID);
		} else {
			m_NoAuthoritySpriteObj.SetActive(true);
			m_AuthoritySpriteObj.SetActive(false);
		}

		// The mail button is hidden on the player's own row.
		m_MailBtnObj.SetActive(!m_GuildMemberData.IsMe);

		m_AuthorityLabel.text = m_GuildMemberData.AuthorityName;
		m_NickNameLabel.text = m_GuildMemberData.NickName;
		// A ranking of 0 or less shows the no-info symbol instead of a number.
		m_RankLabel.text = m_GuildMemberData.Ranking > 0 ? StringUtil.GetCountString(m_GuildMemberData.Ranking) : StringUtil.GetNoInfoSimbol();
		m_ContributionLabel.text = StringUtil.GetCountString((long)m_GuildMemberData.Contribution);
		m_FamilyReqBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.FamilyRegister);
		m_FamilyWaitBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.FamilyWait);

		// Family controls are set last because they depend on FamilyState and IsMe rather than on
		// fixed texts.
		UpdateUIData();
	}

	/// <summary>
	/// Overload with a bool parameter so it can be passed as an alert-popup close callback. The
	/// flag is ignored.
	/// </summary>
	private void UpdateUIData(bool isOK) {
		UpdateUIData();
	}

	private void UpdateUIData() {
		// At most one family control shows, chosen by FamilyState: Family shows the icon, None the
		// request button, Wait the wait button. On the player's own row all three are hidden.
		// Example: Wait on another member's row shows only the wait button.
		m_FamilyIconSpriteObj.SetActive(m_GuildMemberData.FamilyState == GLEnum.FamilyState.Family && !m_GuildMemberData.IsMe);
		m_FamilyReqBtnObj.SetActive(m_GuildMemberData.FamilyState == GLEnum.FamilyState.None && !m_GuildMemberData.IsMe);
		m_FamilyWaitBtnObj.SetActive(m_GuildMemberData.FamilyState == GLEnum.FamilyState.Wait && !m_GuildMemberData.IsMe);
	}

	private void OnMailBtnClick() {
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		MessageListPopup popup = GL.Inst.PopupMgr.ShowPopup<MessageListPopup>();
		popup.ActiveTab = GLEnum.MessageListType.Write;
		popup.TargetNickname = m_GuildMemberData.NickName;
	}

	private void OnFamilyReqBtnClick() {
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		// A local check blocks the request before any network call and shows the max-requests
		// message.
		if(m_UserInfoData.IsCanFamilyReq == false) {
			GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.NoInfoFamilyTitle, GLEnum.MessageStringType.MaxReqFamilyMessage);
			return;
		}

		// The member's nickname is formatted into the localized confirmation text. Cancelling the
		// confirm sends nothing.
		GL.Inst.ShowConfirmPopup(GLEnum.MessageStringType.FamilyRequestTitle, string.Format(GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.FamilyRequestMessage), m_GuildMemberData.NickName), (bool isOK)=>{
			if(isOK == false) return;

			GL.Inst.ShowLoadingPopup();
			// The request is keyed by nickname. The loading popup is hidden in
			// FamilyRequestCallBack.
			GL.Inst.HttpNetMgr.FamilyRequest(m_GuildMemberData.NickName, FamilyRequestCallBack);
		});
	}

	private void FamilyRequestCallBack(CommonCBData cbData) {
		// Everything in this callback, hiding the loading popup included, runs only when
		// CheckNTCommonCBData accepts the response.
		if(GL.Inst.CheckNTCommonCBData(cbData)) {
			GL.Inst.HideLoadingPopup();

			FamilyRequestCBData familyRequestCBData = cbData as FamilyRequestCBData;

			// Code 0 marks the request pending and redraws at once. Codes 3 and 4 set Family or
			// Wait but redraw only when the alert closes. Codes 1, 2 and 5 only alert. Any other
			// code does nothing.
			switch(familyRequestCBData.RequestResCode) {
			case 0:
				m_GuildMemberData.FamilyState = GLEnum.FamilyState.Wait;
				UpdateUIData();
				break;

			case 1:
				GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.NoInfoFamilyTitle, GLEnum.MessageStringType.UnknowFamilyMessage);
				break;

			case 2:
				GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.NoInfoFamilyTitle, GLEnum.MessageStringType.MaxReqFamilyMessage);
				break;

			case 3:
				m_GuildMemberData.FamilyState = GLEnum.FamilyState.Family;
				GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.NoInfoFamilyTitle, GLEnum.MessageStringType.AlreadyFamilyMessage, UpdateUIData);
				break;

			case 4:
				m_GuildMemberData.FamilyState = GLEnum.FamilyState.Wait;
				GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.NoInfoFamilyTitle, GLEnum.MessageStringType.AlreadyReqFamilyMessage, UpdateUIData);
				break;

			case 5:
				GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.NoInfoFamilyTitle, GLEnum.MessageStringType.NotReqMySelfFamilyMessage);
				break;
			}
		}
	}

	private void OnFamilyWaitBtnClick() {
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		GL.Inst.ShowConfirmPopup(GLEnum.MessageStringType.FamilyReqTitle, GLEnum.MessageStringType.FamilyReqCancelMessage, (bool isOK) => {
			if(isOK == false) return;

			GL.Inst.ShowLoadingPopup();
			// Cancelling is keyed by UserID, while the request was sent by nickname.
			GL.Inst.HttpNetMgr.FamilyRequestCancel(m_GuildMemberData.UserID, FamilyRequestCancelCallBack);
		});
	}

	private void FamilyRequestCancelCallBack(CommonCBData cbData) {
		if(GL.Inst.CheckNTCommonCBData(cbData)) {
			GL.Inst.HideLoadingPopup();

			FamilyRequestCancelCBData familyRequestCancelCBData = cbData as FamilyRequestCancelCBData;

			// Code 0 resets the state to None and redraws. Code 1 alerts and redraws on close
			// without changing the state. Other codes do nothing.
			switch(familyRequestCancelCBData.CancelResCode) {
			case 0:
				GL.Inst.ShowInstantMessage(GLEnum.MessageStringType.FamilyCanceledMessage);
				m_GuildMemberData.FamilyState = GLEnum.FamilyState.None;
				UpdateUIData();
				break;

			case 1:
				GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.NoInfoFamilyTitle, GLEnum.MessageStringType.NoInfoFamilyMessage, UpdateUIData);
				break;
			}
		}
	}
}
