using UnityEngine;

/// <summary>
/// One guild row of the guild list (and of the guild ranking list, where m_ContentsUI is null):
/// rank, mark, name, master and member count. A click opens the guild's info popup; when the player
/// joined the guild from there, the guild list popup reloads its guild info.
/// </summary>
public class GuildListItemUI : PopupCommonItemUIBase
{
	public GuildListPopupContentsUI		m_ContentsUI = null;
	public UserInfoData					m_UserInfoData = null;
	public GuildData					m_GuildData = null;
	public GuildData.GuildListData		m_GuildListData = null;
	public GuildData.GuildCodeData		m_GuildCodeData = null;

	private GameObject	m_RankIconSpriteObj = null;
	private GameObject	m_RankLabelObj = null;

	private UISprite	m_RankIconSprite = null;
	private UISprite	m_GuildIconSprite = null;
	private UILabel		m_RankLabel = null;
	private UILabel		m_TitleLabel = null;
	private UILabel		m_NickNameLabel = null;
	private UILabel		m_MemberLabel = null;

	protected override void Awake()
	{
		base.Awake();

		GL.Inst.InstallButtonMsg(m_BGSpriteObj, gameObject, "OnBGClick");

		SetUIData();
	}

	protected override void FindGameObject()
	{
		base.FindGameObject();

		Transform offset = m_AnchorLOffsetObj.transform;
		m_RankIconSpriteObj = offset.Find("Icon/TopRankIcon").gameObject;
		m_RankLabelObj = offset.Find("LabelOffset/RankLabel").gameObject;

		m_RankIconSprite = m_RankIconSpriteObj.GetComponent<UISprite>();
		m_GuildIconSprite = offset.Find("Icon/GuildSprite").GetComponent<UISprite>();
		m_RankLabel = m_RankLabelObj.GetComponent<UILabel>();
		m_TitleLabel = offset.Find("LabelOffset/TitleLabel").GetComponent<UILabel>();
		m_NickNameLabel = offset.Find("LabelOffset/NickNameLabel").GetComponent<UILabel>();
		m_MemberLabel = offset.Find("LabelOffset/MemberLabel").GetComponent<UILabel>();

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
		// Ranks 1 to 3 get an icon, every other rank shows as text.
		bool isTopRank = m_GuildListData.Ranking > 0 && m_GuildListData.Ranking < 4;
		m_RankIconSpriteObj.SetActive(isTopRank);
		m_RankLabelObj.SetActive(!isTopRank);
		if (isTopRank)
			m_RankIconSprite.spriteName = SNConst.GetRankIconSpriteName(m_GuildListData.Ranking);
		else
			m_RankLabel.text = StringUtil.GetRankString(m_GuildListData.Ranking);

		m_GuildIconSprite.spriteName = m_GuildCodeData.GetGuildMarkSpriteName(m_GuildListData.GuildMarkID);
		m_TitleLabel.text = m_GuildListData.GuildName;
		m_NickNameLabel.text = m_GuildListData.MasterNickName;
		m_MemberLabel.text = string.Format("{0}/{1}", m_GuildListData.MemberCount, m_GuildListData.GuildMemberMaxCount);

		// The player's own guild is greyed out.
		if (m_GuildListData.IsMyGuild)
			m_BGSprite.color = new Color(0.6f, 0.6f, 0.6f, m_BGSprite.color.a);
	}

	private void OnBGClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		GuildInfoPopup popup = GL.Inst.PopupMgr.ShowPopup<GuildInfoPopup>();
		popup.m_GuildMasterBaseData = m_GuildListData;
		popup.ActiveTab = GLEnum.GuildInfoType.GuildInfo;
		popup.InfoEndingCallBack = (bool resetGuildInfo) =>
		{
			if (resetGuildInfo && m_ContentsUI != null)
				m_ContentsUI.ResetGuildInfo(true);
		};
	}
}
