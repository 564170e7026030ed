
/*
 * Provides one row of the guild management list: an icon, a title, a description and a button.
 * Awake finds the child objects, installs the button handler and fills the labels from
 * m_GuildManageData. Clicking the button opens a follow-up popup chosen by the row's ManageID,
 * passing this row's user and guild data to the Appoint popup.
 */
using UnityEngine;

[AddComponentMenu("Project/Popup/GuildListPopup/GuildMngItemUI")]
public class GuildMngItemUI : PopupCommonItemUIBase
{
	/// <summary>
	/// Owning list. A member-management popup calls back into it to reload guild info after a
	/// change.
	/// </summary>
	public GuildListPopupContentsUI m_ContentsUI;
	/// <summary>
	/// Supplies the row's sprite, texts and the ManageID that routes the button click.
	/// </summary>
	public GuildData.GuildCodeData.GuildManageData m_GuildManageData;
	public UserInfoData m_UserInfoData;
	public GuildData m_GuildData;

	//================================================================================
	// Unity Life Cycle
	//================================================================================
	protected override void Awake() {
		base.Awake();
		InitScripts();
		// SetUIData reads m_GuildManageData, so that field must be assigned before this
		// component's Awake runs.
		SetUIData();
	}

	//================================================================================
	// UI Control
	//================================================================================
	protected GameObject m_GuildProfileUIObj;
	protected GameObject m_GuildProfileSpriteObj;
	protected GameObject m_GuildProfileLabelObj;

	protected GameObject m_DescUIObj;
	protected GameObject m_DescTitleLabelObj;
	protected GameObject m_DescLabelObj;

	protected GameObject m_MoveBtnObj;
	protected GameObject m_MoveBtnLabelObj;

	protected UISprite m_GuildProfileSprite;
	protected UILabel m_GuildProfileLabel;

	protected UILabel m_DescTitleLabel;
	protected UILabel m_DescLabel;

	protected UILabel m_MoveBtnLabel;

	protected override void FindGameObject() {
		base.FindGameObject();

		m_GuildProfileUIObj = m_AnchorLOffsetObj.transform.Find("ProfileUI").gameObject;
		m_GuildProfileSpriteObj = m_GuildProfileUIObj.transform.Find("ProfileSprite").gameObject;
		m_GuildProfileLabelObj = m_GuildProfileUIObj.transform.Find("LabelOffset/NameLabel").gameObject;

		m_DescUIObj = m_AnchorMOffsetObj.transform.Find("DescriptionUI").gameObject;
		m_DescTitleLabelObj = m_DescUIObj.transform.Find("Title/LabelOffset/TitleLabel").gameObject;
		m_DescLabelObj = m_DescUIObj.transform.Find("Desc/LabelOffset/DescLabel").gameObject;

		m_MoveBtnObj = m_AnchorROffsetObj.transform.Find("ButtonUI/Move").gameObject;
		m_MoveBtnLabelObj = m_MoveBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;

		m_GuildProfileSprite = m_GuildProfileSpriteObj.GetComponent<UISprite>();
		m_GuildProfileLabel = m_GuildProfileLabelObj.GetComponent<UILabel>();

		m_DescTitleLabel = m_DescTitleLabelObj.GetComponent<UILabel>();
		m_DescLabel = m_DescLabelObj.GetComponent<UILabel>();

		m_MoveBtnLabel = m_MoveBtnLabelObj.GetComponent<UILabel>();
	}

	private void InitScripts()
	{
		// Button Listener
		GL.Inst.InstallButtonMsg(m_MoveBtnObj, this.gameObject, "OnMoveBtnClick");
	}

	private void SetUIData() {
		m_GuildProfileSprite.spriteName = m_GuildManageData.ProfileSpriteName;
		m_GuildProfileLabel.text = m_GuildManageData.ManageTitle;

		m_MoveBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildMenuOpen);

		// The manage title appears twice, as the profile caption and as the description heading.
		m_DescTitleLabel.text = m_GuildManageData.ManageTitle;
		m_DescLabel.text = m_GuildManageData.Description;
	}

	private void OnMoveBtnClick() {
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		// Person, Manager and Personnel share one member-management popup. Appoint reopens this
		// list popup for appointment. Diplomacy and Building open their own popups on fixed
		// starting tabs.
		switch (m_GuildManageData.ManageID) {
		case GLEnum.GuildManageType.Person:
		case GLEnum.GuildManageType.Manager:
		case GLEnum.GuildManageType.Personnel: {
			GuildManagerPopup popup = GL.Inst.PopupMgr.ShowPopup<GuildManagerPopup>();
			// The ManageID is cast straight to GuildActionType, which relies on the two enums
			// sharing numeric values for these cases.
			popup.m_GuildActionType = (GLEnum.GuildActionType)m_GuildManageData.ManageID;

			// The guild list reloads only when the popup reports a membership change, avoiding a
			// reload after a no-op close.
			popup.GuildJoinChangeCallBack = (bool isChanged)=>{
				if(isChanged)
					m_ContentsUI.ResetGuildInfo(true);
			};
		}
			break;

		case GLEnum.GuildManageType.Appoint: {
			GuildManagerListPopup popup = GL.Inst.PopupMgr.ShowPopup<GuildManagerListPopup>();
			popup.m_GuildActionType = (GLEnum.GuildActionType)m_GuildManageData.ManageID;
			popup.m_UserInfoData = m_UserInfoData;
			popup.m_GuildData = m_GuildData;
			// Code data comes from the global DM instance, not from a field of this row.
			popup.m_GuildCodeData = DM.Inst.GuildCodeData;
			}
			break;

		case GLEnum.GuildManageType.Diplomacy: {
			GuildDiplomacyPopup popup = GL.Inst.PopupMgr.ShowPopup<GuildDiplomacyPopup>();
			popup.ActiveTab = GLEnum.GuildDiplomacyType.GuildList;
			}
			break;

		case GLEnum.GuildManageType.Building: {
			GuildBuildingMngPopup popup = GL.Inst.PopupMgr.ShowPopup<GuildBuildingMngPopup>();
			popup.ActiveTab = GLEnum.GuildBuildingMngType.State;
			}
			break;

		// Any other ManageID only plays the click sound.
		default:
			break;
		}
	}
}
