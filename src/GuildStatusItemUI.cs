
/*
 * Provides one row of the guild status list, built like the management row but driven by
 * m_GuildStatusData. Awake finds the child objects, binds the button and fills the labels. The
 * button opens the status popup that matches StatusID. DoStretch widens the row's click area while
 * keeping its height.
 */
using UnityEngine;

[AddComponentMenu("Project/Popup/GuildListPopup/GuildStatusItemUI")]
public class GuildStatusItemUI : PopupCommonItemUIBase
{
	public GuildListPopupContentsUI m_ContentsUI;
	/// <summary>
	/// Supplies the row's sprite, texts and the StatusID that picks which popup the button opens.
	/// </summary>
	public GuildData.GuildCodeData.GuildStatusData m_GuildStatusData;
	public UserInfoData m_UserInfoData;
	public GuildData m_GuildData;

	//================================================================================
	// Unity Life Cycle
	//================================================================================
	protected override void Awake() {
		base.Awake();
		InitScripts();
		// SetUIData reads m_GuildStatusData, so that field must be set before Awake runs.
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

	protected GameObject m_MenuBtnObj;
	protected GameObject m_MenuBtnLabelObj;

	protected UISprite m_GuildProfileSprite;
	protected UILabel m_GuildProfileLabel;

	protected UILabel m_DescTitleLabel;
	protected UILabel m_DescLabel;

	protected UILabel m_MenuBtnLabel;

	protected override void FindGameObject() {
		base.FindGameObject();

		m_GuildProfileUIObj = m_AnchorLOffsetObj.transform.Find("ProfileUI").gameObject;
		m_GuildProfileSpriteObj = m_GuildProfileUIObj.transform.Find("ProfileSprite").gameObject;
		m_GuildProfileLabelObj = m_GuildProfileUIObj.transform.Find("LabelOffset/NameLabel").gameObject;

		m_DescUIObj = m_AnchorMOffsetObj.transform.Find("DescriptionUI").gameObject;
		m_DescTitleLabelObj = m_DescUIObj.transform.Find("Title/LabelOffset/TitleLabel").gameObject;
		m_DescLabelObj = m_DescUIObj.transform.Find("Desc/LabelOffset/DescLabel").gameObject;

		// The menu button sits under the same "ButtonUI/Move" path as the management row's move
		// button.
		m_MenuBtnObj = m_AnchorROffsetObj.transform.Find("ButtonUI/Move").gameObject;
		m_MenuBtnLabelObj = m_MenuBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;

		m_GuildProfileSprite = m_GuildProfileSpriteObj.GetComponent<UISprite>();
		m_GuildProfileLabel = m_GuildProfileLabelObj.GetComponent<UILabel>();

		m_DescTitleLabel = m_DescTitleLabelObj.GetComponent<UILabel>();
		m_DescLabel = m_DescLabelObj.GetComponent<UILabel>();

		m_MenuBtnLabel = m_MenuBtnLabelObj.GetComponent<UILabel>();
	}

	/// <summary>
	/// After the base stretch, only the collider's new width is kept and its pre-stretch height is
	/// restored. For example, 400x80 stretched to 600x120 ends as 600x80.
	/// </summary>
	protected override void DoStretch() {
		BoxCollider boxCollider = m_BGSpriteObj.GetComponent<BoxCollider>();

		Vector2 itemSize = boxCollider.size;

		base.DoStretch();

		itemSize.x = boxCollider.size.x;
		// Assigning the Vector2 converts it to a Vector3 with z set to 0.
		boxCollider.size = itemSize;
	}

	private void InitScripts()
	{
		// Button Listener
		GL.Inst.InstallButtonMsg(m_MenuBtnObj, this.gameObject, "OnMenuBtnClick");
	}

	private void SetUIData() {
		m_GuildProfileSprite.spriteName = m_GuildStatusData.ProfileSpriteName;
		m_GuildProfileLabel.text = m_GuildStatusData.StatusTitle;

		m_MenuBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildMenuOpen);

		m_DescTitleLabel.text = m_GuildStatusData.StatusTitle;
		m_DescLabel.text = m_GuildStatusData.Description;
	}

	private void OnMenuBtnClick() {
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		// There is no default case, so an unlisted StatusID only plays the sound. Each popup is
		// opened without any data passed in.
		switch (m_GuildStatusData.StatusID) {
		case GLEnum.GuildStatusType.Resource:
			GL.Inst.PopupMgr.ShowPopup<GuildResourcePopup>();
			break;

		case GLEnum.GuildStatusType.Diplomacy:
			GL.Inst.PopupMgr.ShowPopup<GuildDiplomacyStatePopup>();
			break;

		case GLEnum.GuildStatusType.Building:
			GL.Inst.PopupMgr.ShowPopup<GuildBuildingPopup>();
			break;

		case GLEnum.GuildStatusType.DeathNote:
			GL.Inst.PopupMgr.ShowPopup<GuildBlockUserListPopup>();
			break;

		case GLEnum.GuildStatusType.Quest:
			GL.Inst.PopupMgr.ShowPopup<GuildQuestListPopup>();
			break;
		}
	}
}
