/*
 * One row of the diplomacy guild list. Awake runs the base setup, wires the row background and the
 * action button, and then draws the row from m_GuildListData, so the public fields must already be
 * set when Awake runs. SetUIData draws the rank, mark, name and button text once and ends in
 * UpdateUIData. UpdateUIData redraws only the diplomacy status and the action button's visibility,
 * so it can be called again on its own.
 */
using UnityEngine;

/// <summary>
/// One guild row of the diplomacy popup's guild list: rank, mark, name, diplomacy status and an
/// action button. The action button (shown to members with diplomacy authority, not on their own
/// guild) opens the diplomacy request view of GuildManagerPopup; a click on the row opens the
/// guild's info popup. UpdateUIData redraws the status when the contents' timer ticks.
/// </summary>
public class GuildDiplomacyListItemUI : PopupCommonItemUIBase
{
	public GuildDiplomacyPopupContentsUI	m_ContentsUI = null;
	public UserInfoData						m_UserInfoData = null;
	public GuildData						m_GuildData = null;
	public GuildData.GuildListData			m_GuildListData = null;
	public GuildData.GuildCodeData			m_GuildCodeData = null;

	private GameObject	m_RankIconSpriteObj = null;
	private GameObject	m_RankLabelObj = null;
	private GameObject	m_ActionBtnObj = null;

	private UISprite	m_RankIconSprite = null;
	private UISprite	m_GuildIconSprite = null;
	private UISprite	m_StatusIconSprite = null;
	private UILabel		m_RankLabel = null;
	private UILabel		m_TitleLabel = null;
	private UILabel		m_StatusLabel = null;
	private UILabel		m_ActionBtnLabel = null;

	protected override void Awake()
	{
		base.Awake();

		// A background click opens the guild info popup; an action button click opens the
		// diplomacy request view.
		GL.Inst.InstallButtonMsg(m_BGSpriteObj, gameObject, "OnBGClick");
		GL.Inst.InstallButtonMsg(m_ActionBtnObj, gameObject, "OnActionBtnClick");

		SetUIData();
	}

	protected override void FindGameObject()
	{
		base.FindGameObject();

		Transform offset = m_AnchorLOffsetObj.transform;
		m_RankIconSpriteObj = offset.Find("Icon/TopRankIcon").gameObject;
		m_RankLabelObj = offset.Find("LabelOffset/RankLabel").gameObject;
		m_ActionBtnObj = m_AnchorROffsetObj.transform.Find("ActionBtn").gameObject;

		m_RankIconSprite = m_RankIconSpriteObj.GetComponent<UISprite>();
		m_GuildIconSprite = offset.Find("Icon/GuildSprite").GetComponent<UISprite>();
		m_StatusIconSprite = offset.Find("Icon/StatusSprite").GetComponent<UISprite>();
		m_RankLabel = m_RankLabelObj.GetComponent<UILabel>();
		m_TitleLabel = offset.Find("LabelOffset/TitleLabel").GetComponent<UILabel>();
		m_StatusLabel = offset.Find("LabelOffset/StatusLabel").GetComponent<UILabel>();
		m_ActionBtnLabel = m_ActionBtnObj.transform.Find("LabelOffset/BtnLabel").GetComponent<UILabel>();

		// When the load returns null, the guild sprite keeps the prefab's atlas.
		UIAtlas guildMarkAtlas = GL.Inst.LoadResMgrGuildMarkAtlas();
		if (guildMarkAtlas != null)
			m_GuildIconSprite.atlas = guildMarkAtlas;
	}

	protected override void DoStretch()
	{
		// Only the stretched width is taken; the collider keeps its height.
		BoxCollider boxCollider = m_BGSpriteObj.GetComponent<BoxCollider>();
		Vector2 asIs = boxCollider.size;

		base.DoStretch();

		asIs.x = boxCollider.size.x;
		boxCollider.size = asIs;
	}

	private void SetUIData()
	{
		// Ranks 1 to 3 show a rank icon and every other value shows text. For example, Ranking 3
		// uses the icon for rank 3, while 4 or 0 hides the icon and shows GetRankString of that
		// value.
		bool isTopRank = m_GuildListData.Ranking > 0 && m_GuildListData.Ranking < 4;
		m_RankIconSpriteObj.SetActive(isTopRank);
		m_RankLabelObj.SetActive(!isTopRank);
		if (isTopRank)
			m_RankIconSprite.spriteName = SNConst.GetRankIconSpriteName(m_GuildListData.Ranking);
		else
			m_RankLabel.text = StringUtil.GetRankString(m_GuildListData.Ranking);

		// The mark sprite name is looked up in the atlas set in FindGameObject.
		m_GuildIconSprite.spriteName = m_GuildCodeData.GetGuildMarkSpriteName(m_GuildListData.GuildMarkID);
		m_TitleLabel.text = m_GuildListData.GuildName;
		m_ActionBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildAction);

		UpdateUIData();
	}

	public void UpdateUIData()
	{
		// The status maps to an icon type; None hides the status sprite, while the status label is
		// set in every case.
		GLEnum.GuildDiplomacyStatus status = m_GuildListData.DiplomacyStatus;
		GLEnum.PopupIconType iconType = m_GuildData.GetGuildDiplomacyIconType(status);

		m_StatusIconSprite.gameObject.SetActive(iconType != GLEnum.PopupIconType.None);
		if (iconType != GLEnum.PopupIconType.None)
			m_StatusIconSprite.spriteName = SNConst.GetPopupIconSpriteName(iconType);
		m_StatusLabel.text = GL.Inst.LocalStringMgr.GetButtonString(m_GuildData.GetDiplomacyStatus(status));

		// The button shows only on another guild's row and only while the player has Diplomacy
		// authority. Because this runs on every update, a change in authority shows on the next
		// refresh.
		m_ActionBtnObj.SetActive(m_GuildListData.IsMyGuild == false && m_GuildData.IsAllowAccess(GLEnum.GuildAuthorityType.Diplomacy));
	}

	private void OnBGClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		GuildInfoPopup popup = GL.Inst.PopupMgr.ShowPopup<GuildInfoPopup>();
		// The list row itself is passed as the guild data, and the popup opens on the GuildInfo
		// tab.
		popup.m_GuildMasterBaseData = m_GuildListData;
		popup.ActiveTab = GLEnum.GuildInfoType.GuildInfo;
	}

	private void OnActionBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		GuildManagerPopup popup = GL.Inst.PopupMgr.ShowPopup<GuildManagerPopup>();
		// The manager popup opens in diplomacy mode, with this row's guild as the diplomacy
		// target.
		popup.m_GuildActionType = GLEnum.GuildActionType.Diplomacy;
		popup.m_GuildDiplomacyData = m_GuildListData;
	}
}
