/*
 * Shows one received guild invitation and sends the player's answer to the server. SetUIData reads
 * m_GuildInviteData and m_GuildCodeData in Awake, so the owner must set them before then;
 * m_ContentsUI is used only in the callbacks. Each button asks for confirmation, shows the loading
 * popup and calls HttpNetMgr with the invitation's GuildID. The matching callback hides the
 * loading popup, turns the result code into a message and, on success, asks the contents UI to
 * refresh.
 */
using UnityEngine;

/// <summary>
/// One row of the guild invitations received by the player: rank, mark, name, master and member
/// count, with approve and refuse buttons. Approving joins the guild and reloads the guild info;
/// refusing drops the invitation from the list.
/// </summary>
public class GuildInviteItemUI : PopupCommonItemUIBase
{
	public GuildListPopupContentsUI		m_ContentsUI = null;
	public UserInfoData					m_UserInfoData = null;
	public GuildData					m_GuildData = null;
	public GuildData.InviteData			m_GuildInviteData = null;
	public GuildData.GuildCodeData		m_GuildCodeData = null;

	private GameObject	m_RankIconSpriteObj = null;
	private GameObject	m_RankLabelObj = null;
	private GameObject	m_ApproveBtnObj = null;
	private GameObject	m_RefuseBtnObj = null;

	private UISprite	m_RankIconSprite = null;
	private UISprite	m_GuildIconSprite = null;
	private UILabel		m_RankLabel = null;
	private UILabel		m_TitleLabel = null;
	private UILabel		m_NickNameLabel = null;
	private UILabel		m_MemberLabel = null;
	private UILabel		m_ApproveBtnLabel = null;
	private UILabel		m_RefuseBtnLabel = null;

	protected override void Awake()
	{
		base.Awake();

		// The handlers are bound by their method names as strings, so renaming OnApproveBtnClick
		// or OnRefuseBtnClick means changing these strings too.
		GL.Inst.InstallButtonMsg(m_ApproveBtnObj, gameObject, "OnApproveBtnClick");
		GL.Inst.InstallButtonMsg(m_RefuseBtnObj, gameObject, "OnRefuseBtnClick");

		SetUIData();
	}

	protected override void FindGameObject()
	{
		base.FindGameObject();

		Transform offset = m_AnchorLOffsetObj.transform;
		m_RankIconSpriteObj = offset.Find("Icon/TopRankIcon").gameObject;
		m_RankLabelObj = offset.Find("LabelOffset/RankLabel").gameObject;
		m_ApproveBtnObj = m_AnchorROffsetObj.transform.Find("ApproveBtn").gameObject;
		m_RefuseBtnObj = m_AnchorROffsetObj.transform.Find("RefuseBtn").gameObject;

		m_RankIconSprite = m_RankIconSpriteObj.GetComponent<UISprite>();
		m_GuildIconSprite = offset.Find("Icon/GuildSprite").GetComponent<UISprite>();
		m_RankLabel = m_RankLabelObj.GetComponent<UILabel>();
		m_TitleLabel = offset.Find("LabelOffset/TitleLabel").GetComponent<UILabel>();
		m_NickNameLabel = offset.Find("LabelOffset/NickNameLabel").GetComponent<UILabel>();
		m_MemberLabel = offset.Find("LabelOffset/MemberLabel").GetComponent<UILabel>();
		m_ApproveBtnLabel = m_ApproveBtnObj.transform.Find("LabelOffset/BtnLabel").GetComponent<UILabel>();
		m_RefuseBtnLabel = m_RefuseBtnObj.transform.Find("LabelOffset/BtnLabel").GetComponent<UILabel>();

		// Without a loaded guild mark atlas, the sprite keeps the prefab's atlas, and the mark
		// name set later is looked up there.
		UIAtlas guildMarkAtlas = GL.Inst.LoadResMgrGuildMarkAtlas();
		if (guildMarkAtlas != null)
			m_GuildIconSprite.atlas = guildMarkAtlas;
	}

	protected override void DoStretch()
	{
		// Only the stretched width is taken; the collider keeps its height.
		BoxCollider boxCollider = m_BGSpriteObj.GetComponent<BoxCollider>();
		// Held as a Vector2, so writing it back also sets the collider's depth to 0.
		Vector2 asIs = boxCollider.size;

		base.DoStretch();

		asIs.x = boxCollider.size.x;
		boxCollider.size = asIs;
	}

	private void SetUIData()
	{
		// Ranks 1 to 3 show an icon, while 0, negatives and 4 upward show text. For example, rank
		// 2 gets GetRankIconSpriteName(2) and rank 7 gets its GetRankString label.
		bool isTopRank = m_GuildInviteData.Ranking > 0 && m_GuildInviteData.Ranking < 4;
		m_RankIconSpriteObj.SetActive(isTopRank);
		m_RankLabelObj.SetActive(!isTopRank);
		if (isTopRank)
			m_RankIconSprite.spriteName = SNConst.GetRankIconSpriteName(m_GuildInviteData.Ranking);
		else
			m_RankLabel.text = StringUtil.GetRankString(m_GuildInviteData.Ranking);

		m_GuildIconSprite.spriteName = m_GuildCodeData.GetGuildMarkSpriteName(m_GuildInviteData.GuildMarkID);
		m_TitleLabel.text = m_GuildInviteData.GuildName;
		m_NickNameLabel.text = m_GuildInviteData.MasterNickName;
		// Shows the current count over the maximum, for example 12/30.
		m_MemberLabel.text = string.Format("{0}/{1}", m_GuildInviteData.MemberCount, m_GuildInviteData.GuildMemberMaxCount);

		m_ApproveBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildApprove);
		m_RefuseBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildRefuse);
	}

	private void OnApproveBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		GL.Inst.ShowConfirmPopup(GLEnum.MessageStringType.GuildInviteApproveTitle, GLEnum.MessageStringType.GuildInviteApproveMessage, (bool isOK) =>
		{
			// A cancelled confirmation sends nothing and never opens the loading popup.
			if (!isOK)
				return;

			GL.Inst.ShowLoadingPopup();
			// The loading popup opened here is closed in the callback, and only once the common
			// reply check passes.
			GL.Inst.HttpNetMgr.GuildInviteApprove(m_GuildInviteData.GuildID, GuildInviteApproveCallBack);
		});
	}

	private void OnRefuseBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		GL.Inst.ShowConfirmPopup(GLEnum.MessageStringType.GuildInviteRefuseTitle, GLEnum.MessageStringType.GuildInviteRefuseMessage, (bool isOK) =>
		{
			if (!isOK)
				return;

			GL.Inst.ShowLoadingPopup();
			GL.Inst.HttpNetMgr.GuildInviteRefuse(m_GuildInviteData.GuildID, GuildInviteRefuseCallBack);
		});
	}

	// Result codes as the message detail popup reads them for the same request.
	private void GuildInviteApproveCallBack(CommonCBData cbData)
	{
		if (GL.Inst.CheckNTCommonCBData(cbData))
		{
			GL.Inst.HideLoadingPopup();
			GuildInviteApproveCBData cb = cbData as GuildInviteApproveCBData;
			switch (cb.ApproveResCode)
			{
				case 0:
					GL.Inst.ShowInstantMessage(GLEnum.MessageStringType.GuildInviteApproveSuccess);
					// m_ContentsUI is used here without a null check, so it must be set for the
					// success case to run.
					m_ContentsUI.ResetGuildInfo(true);
					break;
				case 1:
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildInviteApproveTitle, GLEnum.MessageStringType.GuildCantInviteApproveInfo);
					break;
				case 2:
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildInviteApproveTitle, GLEnum.MessageStringType.GuildCantInviteApproveMaxMember);
					break;
				case 3:
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildInviteApproveTitle, GLEnum.MessageStringType.GuildCantInviteApproveAlreadyReq);
					break;
				case 4:
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildInviteApproveTitle, GLEnum.MessageStringType.GuildCantInviteApproveAlreadyJoin);
					break;
				// 99 has its own case and gets the general invalid-target alert; any code not
				// listed gets the generic no-result-code alert.
				case 99:
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildInviteApproveTitle, GLEnum.MessageStringType.InvalidTargetMessage);
					break;
				default:
					GL.Inst.ShowNoResCodeAlertPopup();
					break;
			}
		}
	}

	private void GuildInviteRefuseCallBack(CommonCBData cbData)
	{
		if (GL.Inst.CheckNTCommonCBData(cbData))
		{
			GL.Inst.HideLoadingPopup();
			GuildInviteRefuseCBData cb = cbData as GuildInviteRefuseCBData;
			switch (cb.RefuseResCode)
			{
				case 0:
					GL.Inst.ShowInstantMessage(GLEnum.MessageStringType.GuildInviteRefuseSuccess);
					// The reload is keyed on the refused invitation's GuildID, not on this row.
					m_ContentsUI.ReloadGuildInviteList(m_GuildInviteData.GuildID);
					break;
				case 1:
					// Refusing has one failure code, shown as the invalid-target alert; unlike
					// approving, a 99 here falls to the generic alert.
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildInviteRefuseTitle, GLEnum.MessageStringType.InvalidTargetMessage);
					break;
				default:
					GL.Inst.ShowNoResCodeAlertPopup();
					break;
			}
		}
	}
}
