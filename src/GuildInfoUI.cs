/*
 * Fills and lays out a guild information popup built from NGUI widgets, in one of two modes:
 * viewing another guild when m_GuildInfoData is set, or the player's own guild from m_MyGuildData
 * otherwise. Awake runs a fixed sequence. It picks the shared m_InfoData view, finds its child
 * widgets by hierarchy path, and wires button messages and the guild mark. It then stretches
 * widths to the UI camera's screen width and writes texts and visibility. The public Update
 * methods can be run again later to refresh labels, section visibility and the notice or
 * description panel from the same data fields. Button handlers play a click sound and then do one
 * of three things: open another popup, forward to a callback the caller supplied, or send a notice
 * change over HTTP and report the server's result code.
 */
using UnityEngine;
using System;

/// <summary>
/// The public data fields and m_GuildPopupPanelDepth are read during Awake, so they must already be
/// assigned when this component wakes. m_GuildData is needed in both modes for the join and access
/// checks.
/// </summary>
public class GuildInfoUI : MonoBehaviour
{
	/// <summary>
	/// Limit value passed with the guild dia count to StringUtil.GetCountString; contribution and
	/// shrine counts both use MAX_CONTRIBUTION instead.
	/// </summary>
	const long MAX_GUILD_DIA = 99999;
	const long MAX_CONTRIBUTION = 999999;

	/// <summary>
	/// Base depth of the hosting popup. The notice and description clip panels are set to this plus
	/// 2 and plus 3 in FindGameObject.
	/// </summary>
	public int m_GuildPopupPanelDepth;

	/// <summary>
	/// Read in both modes: CanJoinGuild drives the contents height and the button and stat
	/// visibility, and IsAllowAccess gates the notice edit button.
	/// </summary>
	public GuildData m_GuildData;
	/// <summary>
	/// Own-guild source, used only when m_GuildInfoData is null. It is also the default text for
	/// the notice editor and is handed to the donation popup.
	/// </summary>
	public GuildData.MyGuildData m_MyGuildData;
	/// <summary>
	/// When non-null, selects other-guild mode: description instead of notice, no personal info,
	/// and creation, diplomacy and war stats when joining is not allowed.
	/// </summary>
	public GuildData.GuildInfoData m_GuildInfoData;
	public GuildData.GuildCodeData m_GuildCodeData;
	
	/// <summary>
	/// Invoked by the join button after its sound; if null, the click only plays the sound.
	/// </summary>
	public Action m_OnJoinBtnClickCallBack;
	public Action m_OnCloseClickCallBack;
	
	/// <summary>
	/// Whichever of m_GuildInfoData or m_MyGuildData is active, read through their common base type
	/// so the name, master, rank and IsMyGuild fields are read one way in either mode.
	/// </summary>
	private GuildData.GuildMasterBaseData m_InfoData;
	
	GameObject m_GuildInfoBGSpriteObj;
	GameObject m_GuildInfoUIObj;
	GameObject m_GuildInfoTitleLabelObj;
	GameObject m_GuildSubInfoUIObj;
	
	GameObject m_GuildUnityCountLabelObj;
	GameObject m_GuildDiaCountLabelObj;

	GameObject m_GuildInfoContentsObj;
	GameObject m_GuildContentsBGSpriteObj;
	GameObject m_GuildNameObj;
	GameObject m_GuildMarkParentObj;
	GameObject m_GuildMarkObj;
	GameObject m_GuildNameLabelObj;
	GameObject m_GuildMasterLabelObj;
	GameObject m_GuildRankLabelObj;
	GameObject m_GuildPointLabelObj;
	GameObject m_GuildMemberLabelObj;

	GameObject m_GuildCreatedObj;
	GameObject m_GuildDiplomacyBreakObj;
	GameObject m_GuildDeclarationWarObj;
	GameObject m_GuildCreatedLabelObj;
	GameObject m_GuildDiplomacyBreakLabelObj;
	GameObject m_GuildDeclarationWarLabelObj;
	
	GameObject m_GuildAppendInfoObj;
	GameObject m_GuildShrineLabelObj;
	GameObject m_ResBtnObj;
	GameObject m_ResBtnLabelObj;
	GameObject m_DonateBtnObj;
	GameObject m_DonateBtnLabelObj;
	
	GameObject m_MyInfoUIObj;
	GameObject m_MyInfoTitleLabelObj;

	GameObject m_MyInfoContentsObj;
	GameObject m_MyInfoContentsBGSpriteObj;
	GameObject m_GuildAuthorityLabelObj;
	GameObject m_GuildContributionLabelObj;

	GameObject m_ButtonUIObj;
	GameObject m_CloseBtnObj;
	GameObject m_CloseBtnLabelObj;
	GameObject m_JoinBtnObj;
	GameObject m_JoinBtnLabelObj;
	
	GameObject m_NoticeUIObj;
	GameObject m_NoticeTitleLabelObj;
	
	GameObject m_NoticeContentsBGSpriteObj;
	GameObject m_NoticeContentsPanelObj;
	GameObject m_NoticeContentsPanelBGSpriteObj;
	GameObject m_NoticeContentsLabelObj;
	GameObject m_NoticeEditBtnObj;
	GameObject m_NoticeEditBtnLabelObj;
	GameObject m_NoticeScrollBarUIObj;
	
	GameObject m_DescriptionUIObj;
	GameObject m_DescriptionTitleLabelObj;
	
	GameObject m_DescriptionContentsBGSpriteObj;
	GameObject m_DescriptionContentsPanelObj;
	GameObject m_DescriptionContentsPanelBGSpriteObj;
	GameObject m_DescriptionContentsLabelObj;
	GameObject m_DescriptionScrollBarUIObj;

	UISprite m_GuildInfoBGSprite;
	UILabel m_GuildInfoTitleLabel;

	UISprite m_GuildContentsBGSprite;
	UILabel m_GuildUnityCountLabel;
	UILabel m_GuildDiaCountLabel;
	UILabel m_GuildNameLabel;
	UILabel m_GuildMasterLabel;
	UILabel m_GuildRankLabel;
	UILabel m_GuildPointLabel;
	UILabel m_GuildMemberLabel;
	
	UILabel m_GuildCreatedLabel;
	UILabel m_GuildDiplomacyBreakLabel;
	UILabel m_GuildDeclarationWarLabel;
	
	UILabel m_GuildShrineLabel;
	UILabel m_DonateBtnLabel;
	UILabel m_ResBtnLabel;
	
	UILabel m_MyInfoTitleLabel;
	UISprite m_MyInfoContentsBGSprite;
	UILabel m_GuildAuthorityLabel;
	UILabel m_GuildContributionLabel;
	
	UILabel m_CloseBtnLabel;
	UILabel m_JoinBtnLabel;
	
	UILabel m_NoticeTitleLabel;
	
	UISprite m_NoticeContentsBGSprite;
	UIPanel m_NoticeContentsPanel;
	UISprite m_NoticeContentsPanelBGSprite;
	UILabel m_NoticeContentsLabel;
	UILabel m_NoticeEditBtnLabel;
	
	UILabel m_DescriptionTitleLabel;
	
	UISprite m_DescriptionContentsBGSprite;
	UIPanel m_DescriptionContentsPanel;
	UISprite m_DescriptionContentsPanelBGSprite;
	UILabel m_DescriptionContentsLabel;

	PopupCommonGuildMarkUI m_CommonGuildMarkUI;
	
	/// <summary>
	/// Order matters. m_InfoData must be set before SetUIData reads it, and widgets must be found
	/// before buttons are wired or stretched. Stretching runs before SetUIData so label widths are
	/// final when UpdateGuildInfoNoticeUI measures printed heights.
	/// </summary>
	void Awake ()
	{
		// Other-guild data wins when both are set; InitScripts and the Update methods repeat the
		// same preference.
		if(m_GuildInfoData != null) {
			m_InfoData = m_GuildInfoData;
		}
		else {
			m_InfoData = m_MyGuildData;
		}
		
		FindGameObject();
		
		InitScripts();
		
		DoStretch();
		
		SetUIData();
	}
	
	/// <summary>
	/// Removes the button messages that InitScripts registered for the edit, donate, join and close
	/// buttons.
	/// </summary>
	void OnDestroy()
	{
		GL.Inst.UninstallButtonMsg(m_NoticeEditBtnObj, gameObject, "OnNoticeEditClick");
		GL.Inst.UninstallButtonMsg(m_DonateBtnObj, gameObject, "OnDonationBtnClick");
		GL.Inst.UninstallButtonMsg(m_JoinBtnObj, gameObject, "OnJoinBtnClick");
		GL.Inst.UninstallButtonMsg(m_CloseBtnObj, gameObject, "OnCloseBtnClick");
	}
	
	/// <summary>
	/// Resolves widgets by fixed child paths under this transform. A renamed or missing child makes
	/// Transform.Find return null, and the .gameObject access then throws, ending Awake early.
	/// </summary>
	void FindGameObject()
	{
		m_GuildInfoBGSpriteObj = transform.Find("BGSprite").gameObject;
		m_GuildInfoUIObj = transform.Find("GuildInfoUI").gameObject;
		m_GuildInfoTitleLabelObj = m_GuildInfoUIObj.transform.Find("Title/LabelOffset/TitleLabel").gameObject;
		m_GuildSubInfoUIObj = m_GuildInfoUIObj.transform.Find("GuildSubInfoUI").gameObject;
		
		m_GuildUnityCountLabelObj = m_GuildSubInfoUIObj.transform.Find("LabelOffset/CountLabel2").gameObject;
		m_GuildDiaCountLabelObj = m_GuildSubInfoUIObj.transform.Find("LabelOffset/CountLabel").gameObject;
		
		m_GuildInfoContentsObj = m_GuildInfoUIObj.transform.Find("Contents").gameObject;
		m_GuildContentsBGSpriteObj = m_GuildInfoContentsObj.transform.Find("BGSprite").gameObject;
		m_GuildNameObj = m_GuildInfoContentsObj.transform.Find("GuildName").gameObject;
		m_GuildMarkParentObj = m_GuildNameObj.transform.Find("GuildMark").gameObject;
		// The guild mark object is created by GL under the GuildMark node rather than found;
		// InitScripts attaches its script.
		m_GuildMarkObj = GL.Inst.LoadCommonGuildMarkUI(m_GuildMarkParentObj);
		m_GuildNameLabelObj = m_GuildNameObj.transform.Find("LabelOffset/GuildNameLabel").gameObject;
		m_GuildMasterLabelObj = m_GuildNameObj.transform.Find("LabelOffset/GuildMasterLabel").gameObject;
		m_GuildRankLabelObj = m_GuildInfoContentsObj.transform.Find("GuildRank/LabelOffset/TextLabel").gameObject;
		m_GuildPointLabelObj = m_GuildInfoContentsObj.transform.Find("GuildPoint/LabelOffset/TextLabel").gameObject;
		m_GuildMemberLabelObj = m_GuildInfoContentsObj.transform.Find("GuildMember/LabelOffset/TextLabel").gameObject;
		
		m_GuildCreatedObj = m_GuildInfoContentsObj.transform.Find("GuildCreated").gameObject;
		m_GuildDiplomacyBreakObj = m_GuildInfoContentsObj.transform.Find("DiplomacyBreak").gameObject;
		m_GuildDeclarationWarObj = m_GuildInfoContentsObj.transform.Find("DeclarationWar").gameObject;
		m_GuildCreatedLabelObj = m_GuildCreatedObj.transform.Find("LabelOffset/TextLabel").gameObject;
		m_GuildDiplomacyBreakLabelObj = m_GuildDiplomacyBreakObj.transform.Find("LabelOffset/TextLabel").gameObject;
		m_GuildDeclarationWarLabelObj = m_GuildDeclarationWarObj.transform.Find("LabelOffset/TextLabel").gameObject;
		
		m_GuildAppendInfoObj = m_GuildInfoContentsObj.transform.Find("AppendInfo").gameObject;
		m_GuildShrineLabelObj = m_GuildAppendInfoObj.transform.Find("GuildShrine/LabelOffset/TextLabel").gameObject;
		m_ResBtnObj = m_GuildAppendInfoObj.transform.Find("ResBtn").gameObject;
		m_ResBtnLabelObj = m_ResBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		m_DonateBtnObj = m_GuildAppendInfoObj.transform.Find("DonateBtn").gameObject;
		m_DonateBtnLabelObj = m_DonateBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		
		m_MyInfoUIObj = transform.Find("MyInfoUI").gameObject;
		m_MyInfoTitleLabelObj = m_MyInfoUIObj.transform.Find("Title/LabelOffset/TitleLabel").gameObject;

		m_MyInfoContentsObj = m_MyInfoUIObj.transform.Find("Contents").gameObject;
		m_MyInfoContentsBGSpriteObj = m_MyInfoContentsObj.transform.Find("BGSprite").gameObject;
		m_GuildAuthorityLabelObj = m_MyInfoContentsObj.transform.Find("GuildAuthority/LabelOffset/TextLabel").gameObject;
		m_GuildContributionLabelObj = m_MyInfoContentsObj.transform.Find("GuildContribution/LabelOffset/TextLabel").gameObject;

		m_ButtonUIObj = transform.Find("ButtonUI").gameObject;
		m_CloseBtnObj = m_ButtonUIObj.transform.Find("CloseBtn").gameObject;
		m_CloseBtnLabelObj = m_CloseBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		m_JoinBtnObj = m_ButtonUIObj.transform.Find("JoinBtn").gameObject;
		m_JoinBtnLabelObj = m_JoinBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		
		m_NoticeUIObj = transform.Find("NoticeUI").gameObject;
		m_NoticeTitleLabelObj = m_NoticeUIObj.transform.Find("Title/LabelOffset/TitleLabel").gameObject;
		
		m_NoticeContentsBGSpriteObj = m_NoticeUIObj.transform.Find("ContentsBGSprite").gameObject;
		m_NoticeContentsPanelObj = m_NoticeUIObj.transform.Find("ContentsPanel").gameObject;
		m_NoticeContentsPanelBGSpriteObj = m_NoticeContentsPanelObj.transform.Find("BGSprite").gameObject;
		m_NoticeContentsLabelObj = m_NoticeContentsPanelObj.transform.Find("LabelOffset/ContentsLabel").gameObject;
		m_NoticeEditBtnObj = m_NoticeUIObj.transform.Find("EditBtn").gameObject;
		m_NoticeEditBtnLabelObj = m_NoticeEditBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		m_NoticeScrollBarUIObj = m_NoticeUIObj.transform.Find("ScrollBarUI").gameObject;
		
		m_DescriptionUIObj = transform.Find("DescriptionUI").gameObject;
		m_DescriptionTitleLabelObj = m_DescriptionUIObj.transform.Find("Title/LabelOffset/TitleLabel").gameObject;
		
		m_DescriptionContentsBGSpriteObj = m_DescriptionUIObj.transform.Find("ContentsBGSprite").gameObject;
		m_DescriptionContentsPanelObj = m_DescriptionUIObj.transform.Find("ContentsPanel").gameObject;
		m_DescriptionContentsPanelBGSpriteObj = m_DescriptionContentsPanelObj.transform.Find("BGSprite").gameObject;
		m_DescriptionContentsLabelObj = m_DescriptionContentsPanelObj.transform.Find("LabelOffset/ContentsLabel").gameObject;
		m_DescriptionScrollBarUIObj = m_DescriptionUIObj.transform.Find("ScrollBarUI").gameObject;
		
		m_GuildInfoBGSprite = m_GuildInfoBGSpriteObj.GetComponent<UISprite>();
		m_GuildInfoTitleLabel = m_GuildInfoTitleLabelObj.GetComponent<UILabel>();
		
		m_GuildContentsBGSprite = m_GuildContentsBGSpriteObj.GetComponent<UISprite>();
		m_GuildUnityCountLabel = m_GuildUnityCountLabelObj.GetComponent<UILabel>();
		m_GuildDiaCountLabel = m_GuildDiaCountLabelObj.GetComponent<UILabel>();
		m_GuildNameLabel = m_GuildNameLabelObj.GetComponent<UILabel>();
		m_GuildMasterLabel = m_GuildMasterLabelObj.GetComponent<UILabel>();
		m_GuildRankLabel = m_GuildRankLabelObj.GetComponent<UILabel>();
		m_GuildPointLabel = m_GuildPointLabelObj.GetComponent<UILabel>();
		m_GuildMemberLabel = m_GuildMemberLabelObj.GetComponent<UILabel>();
		m_GuildCreatedLabel = m_GuildCreatedLabelObj.GetComponent<UILabel>();
		m_GuildDiplomacyBreakLabel = m_GuildDiplomacyBreakLabelObj.GetComponent<UILabel>();
		m_GuildDeclarationWarLabel = m_GuildDeclarationWarLabelObj.GetComponent<UILabel>();
		
		m_GuildShrineLabel = m_GuildShrineLabelObj.GetComponent<UILabel>();
		m_ResBtnLabel = m_ResBtnLabelObj.GetComponent<UILabel>();
		m_DonateBtnLabel = m_DonateBtnLabelObj.GetComponent<UILabel>();
		
		m_MyInfoTitleLabel = m_MyInfoTitleLabelObj.GetComponent<UILabel>();
		m_MyInfoContentsBGSprite = m_MyInfoContentsBGSpriteObj.GetComponent<UISprite>();
		m_GuildAuthorityLabel = m_GuildAuthorityLabelObj.GetComponent<UILabel>();
		m_GuildContributionLabel = m_GuildContributionLabelObj.GetComponent<UILabel>();
		
		m_CloseBtnLabel = m_CloseBtnLabelObj.GetComponent<UILabel>();
		m_JoinBtnLabel = m_JoinBtnLabelObj.GetComponent<UILabel>();
		
		m_NoticeTitleLabel = m_NoticeTitleLabelObj.GetComponent<UILabel>();
		
		m_NoticeContentsBGSprite = m_NoticeContentsBGSpriteObj.GetComponent<UISprite>();
		m_NoticeContentsPanel = m_NoticeContentsPanelObj.GetComponent<UIPanel>();
		m_NoticeContentsPanelBGSprite = m_NoticeContentsPanelBGSpriteObj.GetComponent<UISprite>();
		m_NoticeContentsLabel = m_NoticeContentsLabelObj.GetComponent<UILabel>();
		m_NoticeEditBtnLabel = m_NoticeEditBtnLabelObj.GetComponent<UILabel>();
		
		// Clip panels sit two and three above the popup depth so the scrolled notice and
		// description text draws above the popup's own widgets.
		m_NoticeContentsPanel.depth = m_GuildPopupPanelDepth + 2;
		
		m_DescriptionTitleLabel = m_DescriptionTitleLabelObj.GetComponent<UILabel>();
		
		m_DescriptionContentsBGSprite = m_DescriptionContentsBGSpriteObj.GetComponent<UISprite>();
		m_DescriptionContentsPanel = m_DescriptionContentsPanelObj.GetComponent<UIPanel>();
		m_DescriptionContentsPanelBGSprite = m_DescriptionContentsPanelBGSpriteObj.GetComponent<UISprite>();
		m_DescriptionContentsLabel = m_DescriptionContentsLabelObj.GetComponent<UILabel>();
		
		m_DescriptionContentsPanel.depth = m_GuildPopupPanelDepth + 3;
		
		// Both text sections start hidden; UpdateGuildInfoNoticeUI later shows at most one of
		// them.
		m_DescriptionUIObj.SetActive(false);
		m_NoticeUIObj.SetActive(false);
	}
	
	void InitScripts()
	{
		GL.Inst.InstallButtonMsg(m_JoinBtnObj, gameObject, "OnJoinBtnClick");
		GL.Inst.InstallButtonMsg(m_CloseBtnObj, gameObject, "OnCloseBtnClick");
		
		GL.Inst.InstallButtonMsg(m_NoticeEditBtnObj, gameObject, "OnNoticeEditClick");
		GL.Inst.InstallButtonMsg(m_ResBtnObj, gameObject, "OnResBtnClick");
		GL.Inst.InstallButtonMsg(m_DonateBtnObj, gameObject, "OnDonationBtnClick");
		
		// The mark object is deactivated while PopupCommonGuildMarkUI is added and then
		// re-enabled. Its depth and data are assigned afterwards, and Init is called only once
		// they are set.
		m_GuildMarkObj.SetActive(false);
		m_CommonGuildMarkUI = m_GuildMarkObj.AddComponent<PopupCommonGuildMarkUI>();
		m_GuildMarkObj.SetActive(true);
		
		// Fixed background depth for the mark, not derived from m_GuildPopupPanelDepth.
		m_CommonGuildMarkUI.m_BGSpriteDepth = 16;
		
		// Mirrors the mode choice in Awake so the mark shows the same guild as the rest of the
		// popup.
		if(m_GuildInfoData != null) {
			m_CommonGuildMarkUI.m_GuildMarkData = m_GuildInfoData;
		}
		else {
			m_CommonGuildMarkUI.m_GuildMarkData = m_MyGuildData;
		}
		
		m_CommonGuildMarkUI.Init();
	}
	
	/// <summary>
	/// Sets widths from the UI camera screen width minus fixed pixel margins. For example, at width
	/// 1280 the popup background becomes 1240, the section backgrounds 740, and the inner panel
	/// backgrounds and text labels 675.
	/// </summary>
	void DoStretch()
	{
		float screenWidth = GL.Inst.UICameraScreenSize.x;
		
		Vector4 clipRange = m_NoticeContentsPanel.baseClipRegion;
		// NGUI clip regions hold center x, center y, width and height. Setting x to half the width
		// keeps the left edge at the panel's local origin: width 1280 gives z = 685 and x = 342.5,
		// spanning 0 to 685.
		clipRange.z = screenWidth - 595;
		clipRange.x = clipRange.z / 2;
		m_NoticeContentsPanel.baseClipRegion = clipRange;
		
		clipRange = m_DescriptionContentsPanel.baseClipRegion;
		clipRange.z = screenWidth - 595;
		clipRange.x = clipRange.z / 2;
		m_DescriptionContentsPanel.baseClipRegion = clipRange;
		
		GL.Inst.StretchUIWidget(m_GuildInfoBGSprite, screenWidth - 40);
		// The contents background is shorter (265) only when viewing another guild that can be
		// joined, where the stat rows are hidden and the button row shows. Otherwise it is 380,
		// matching the visibility rules in UpdateInfoUIData.
		float height = (m_GuildInfoData != null && m_GuildData.CanJoinGuild) ? 265f : 380f;
		GL.Inst.StretchUIWidget(m_GuildContentsBGSprite, m_GuildContentsBGSprite.width, height);
		
		GL.Inst.StretchUIWidget(m_MyInfoContentsBGSprite, screenWidth - 540);
		
		GL.Inst.StretchUIWidget(m_NoticeContentsBGSprite, screenWidth - 540);
		GL.Inst.StretchUIWidget(m_NoticeContentsPanelBGSprite, screenWidth - 605);
		GL.Inst.StretchUIWidget(m_NoticeContentsLabel, screenWidth - 605);
		
		GL.Inst.StretchUIWidget(m_DescriptionContentsBGSprite, screenWidth - 540);
		GL.Inst.StretchUIWidget(m_DescriptionContentsPanelBGSprite, screenWidth - 605);
		GL.Inst.StretchUIWidget(m_DescriptionContentsLabel, screenWidth - 605);
		
		// Pins the edit button and the scroll bars near the right edge: at width 1280 they land at
		// x 710 and 735.
		Vector3 pos = m_NoticeEditBtnObj.transform.localPosition;
		pos.x = screenWidth - 570;
		m_NoticeEditBtnObj.transform.localPosition = pos;
		
		pos = m_NoticeScrollBarUIObj.transform.localPosition;
		pos.x = screenWidth - 545;
		m_NoticeScrollBarUIObj.transform.localPosition = pos;
		
		// The description scroll bar takes the notice scroll bar's whole local position, including
		// its y and z, not only the new x.
		m_DescriptionScrollBarUIObj.transform.localPosition = pos;
	}
	
	/// <summary>
	/// Writes the static localized captions once, then hands the data-driven content to the three
	/// public Update methods, which can also be called again on their own.
	/// </summary>
	void SetUIData()
	{
		m_GuildInfoTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildInfoTitle);
		// Ranking values of zero or below count as unranked and show the no-info symbol instead of
		// rank text.
		m_GuildRankLabel.text = GL.Inst.LocalStringMgr.GetTitleValueString(GLEnum.ButtonStringType.GuildInfoRank, (m_InfoData.Ranking > 0) ? StringUtil.GetRankText(m_InfoData.Ranking) : StringUtil.GetNoInfoSimbol());
		m_GuildPointLabel.text = GL.Inst.LocalStringMgr.GetTitleValueString(GLEnum.ButtonStringType.GuildInfoScore, StringUtil.GetCountString(m_InfoData.RankingPoint));
		
		m_MyInfoTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildInfoMyInfo);
		
		m_ResBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildResourceInfo);
		m_DonateBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildInfoDonate);
		
		m_DescriptionTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildDesc);
		
		m_NoticeTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildNotice);
		m_NoticeEditBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildEditNotice);
		
		m_CloseBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Close);
		m_JoinBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildJoin);
		
		UpdateUIData();
		
		UpdateInfoUIData();
		
		UpdateGuildInfoNoticeUI();
	}
	
	/// <summary>
	/// Refreshes guild identity and member counts. Only the own-guild branch fills the dia, unity,
	/// authority, contribution and shrine labels; in other-guild mode UpdateInfoUIData keeps those
	/// sections hidden.
	/// </summary>
	public void UpdateUIData()
	{
		// Both counts stay 0 if neither data object is set.
		int curMemberCount = 0;
		int maxMemberCount = 0;
		if(m_GuildInfoData != null) {
			curMemberCount = m_GuildInfoData.MemberCount;
			maxMemberCount = m_GuildInfoData.GuildMemberMaxCount;
			
			m_CommonGuildMarkUI.UpdateGuildMark();
		}
		else if(m_MyGuildData != null) {
			curMemberCount = m_MyGuildData.MemberCount;
			maxMemberCount = m_MyGuildData.GuildMemberMaxCount;
			
			m_GuildDiaCountLabel.text = StringUtil.GetCountString(MAX_GUILD_DIA, m_MyGuildData.GetGuildDiaCount());
			m_GuildUnityCountLabel.text = StringUtil.GetPercentString(m_MyGuildData.Togetherness, 1, false, false);

			// A null or empty authority name falls back to the localized empty-text message
			// instead of a blank value after the title.
			m_GuildAuthorityLabel.text = GL.Inst.LocalStringMgr.GetTitleValueString(GLEnum.ButtonStringType.GuildInfoAuthority, string.IsNullOrEmpty(m_MyGuildData.AuthorityName)
				? GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.GuildActionTextEmpty) : m_MyGuildData.AuthorityName);
			
			// Contribution is cast to long for the two-argument GetCountString call; the shrine
			// count uses the same MAX_CONTRIBUTION limit.
			m_GuildContributionLabel.text = GL.Inst.LocalStringMgr.GetTitleValueString(GLEnum.ButtonStringType.GuildInfoContribution, StringUtil.GetCountString(MAX_CONTRIBUTION, (long)m_MyGuildData.Contribution));
			m_GuildShrineLabel.text = GL.Inst.LocalStringMgr.GetTitleValueString(GLEnum.ButtonStringType.GuildInfoShrine, StringUtil.GetCountString(MAX_CONTRIBUTION, m_MyGuildData.ShrineCount));
			
			m_CommonGuildMarkUI.UpdateGuildMark();
		}
		
		m_GuildMasterLabel.text = m_InfoData.MasterNickName;
		m_GuildNameLabel.text = m_InfoData.GuildName;
		
		// Shown as current over maximum inside the localized member title; for example, 12 members
		// of 30 gives "12 / 30".
		m_GuildMemberLabel.text = GL.Inst.LocalStringMgr.GetTitleValueString(GLEnum.ButtonStringType.GuildInfoMember, string.Format("{0} / {1}", curMemberCount, maxMemberCount));
	}
	
	/// <summary>
	/// Sets section visibility from the mode and the join state. Personal info, sub-info and append
	/// info show only in own-guild mode with IsMyGuild. The creation, diplomacy-break and war rows
	/// show only for another guild that cannot be joined.
	/// </summary>
	public void UpdateInfoUIData()
	{
		m_MyInfoUIObj.SetActive(m_GuildInfoData == null && m_InfoData.IsMyGuild);
		m_GuildSubInfoUIObj.SetActive(m_GuildInfoData == null && m_InfoData.IsMyGuild);
		m_GuildAppendInfoObj.SetActive(m_GuildInfoData == null && m_InfoData.IsMyGuild);
		
		m_GuildCreatedObj.SetActive(m_GuildInfoData != null && !m_GuildData.CanJoinGuild);
		m_GuildDiplomacyBreakObj.SetActive(m_GuildInfoData != null && !m_GuildData.CanJoinGuild);
		m_GuildDeclarationWarObj.SetActive(m_GuildInfoData != null && !m_GuildData.CanJoinGuild);
		
		// Depends only on CanJoinGuild, not on the mode, so an own-guild view with CanJoinGuild
		// true also shows the join and close row.
		m_ButtonUIObj.SetActive(m_GuildData.CanJoinGuild);
		
		if(m_GuildInfoData != null) {
			// Stat texts are written only in other-guild mode, the only mode in which their rows
			// can be visible.
			m_GuildCreatedLabel.text = GL.Inst.LocalStringMgr.GetTitleValueString(GLEnum.ButtonStringType.GuildInfoCreateDate, GL.Inst.TimeMgr.DateString(m_GuildInfoData.CreatedTime));
			m_GuildDiplomacyBreakLabel.text = GL.Inst.LocalStringMgr.GetTitleValueString(GLEnum.ButtonStringType.GuildInfoDiplomacyBreak, StringUtil.GetCountString(m_GuildInfoData.DiplomacyDeleteCount));
			m_GuildDeclarationWarLabel.text = GL.Inst.LocalStringMgr.GetTitleValueString(GLEnum.ButtonStringType.GuildInfoDeclarationWar, StringUtil.GetCountString(m_GuildInfoData.WarReqCount));
		}
	}
	
	public void UpdateGuildInfoNoticeUI()
	{
		// The edit button needs own-guild mode, manager-level access checked through m_GuildData,
		// and IsMyGuild, all at once.
		m_NoticeEditBtnObj.SetActive(m_GuildInfoData == null && m_GuildData.IsAllowAccess(GLEnum.GuildAuthorityType.Manager) && m_InfoData.IsMyGuild);
		
		// Both sections are hidden first, so repeated calls show at most one: the description for
		// another guild or the notice for the own guild. If own-guild data is not IsMyGuild, both
		// stay hidden.
		m_DescriptionUIObj.SetActive(false);
		m_NoticeUIObj.SetActive(false);
		
		if(m_GuildInfoData != null) {
			m_DescriptionContentsLabel.text = m_GuildInfoData.Description;
			
			// The panel background's height is the label's printed height times its vertical
			// scale, so the clipped background is as tall as the rendered text; for example, a
			// printed height of 200 at scale 0.5 gives 100.
			var height = m_DescriptionContentsLabel.printedSize.y * m_DescriptionContentsLabel.transform.localScale.y;
			GL.Inst.StretchUIWidget(m_DescriptionContentsPanelBGSprite, m_DescriptionContentsPanelBGSprite.width, height);
			
			m_DescriptionUIObj.SetActive(true);
		}
		else if(m_InfoData.IsMyGuild) {
			m_NoticeContentsLabel.text = m_MyGuildData.Notice;
			
			// Same height measurement as the description branch, applied to the notice text.
			var height = m_NoticeContentsLabel.printedSize.y * m_NoticeContentsLabel.transform.localScale.y;
			GL.Inst.StretchUIWidget(m_NoticeContentsPanelBGSprite, m_NoticeContentsPanelBGSprite.width, height);
			
			m_NoticeUIObj.SetActive(true);
		}
	}
	
	/// <summary>
	/// Opens a text input prefilled with the current notice; a submission arrives in
	/// ContentsInputCallBack.
	/// </summary>
	void OnNoticeEditClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		
		var script = GL.Inst.PopupMgr.ShowPopup<InputContentsPopup>();
		script.InputTitle = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildNotice);
		script.DefaultValue = m_MyGuildData.Notice;
		
		script.InputEndingCallBack = ContentsInputCallBack;
	}
	
	void OnResBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		
		// Opens the resource popup; nothing from this component is passed to it.
		GL.Inst.PopupMgr.ShowPopup<GuildResourcePopup>();
	}
	
	void OnDonationBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		
		var script = GL.Inst.PopupMgr.ShowPopup<GuildDonatePopup>();
		// The donation popup receives m_MyGuildData right after ShowPopup returns it.
		script.m_MyGuildData = m_MyGuildData;
	}
	
	/// <summary>
	/// A cancelled input sends nothing. Otherwise a loading popup goes up before the HTTP request,
	/// and GuildChangeNoticeCallBack hides it.
	/// </summary>
	void ContentsInputCallBack(bool inputOK, string inputString)
	{
		if(inputOK == false) {
			return;
		}
		
		GL.Inst.ShowLoadingPopup();
		
		GL.Inst.HttpNetMgr.GuildChangeNotice(inputString, GuildChangeNoticeCallBack);
	}
	
	void GuildChangeNoticeCallBack(CommonCBData cbData)
	{
		// The loading popup is hidden and the result code handled only when CheckNTCommonCBData
		// accepts cbData. Nothing in this method rewrites the displayed notice label.
		if(GL.Inst.CheckNTCommonCBData(cbData)) {
			GL.Inst.HideLoadingPopup();
			
			GuildChangeNoticeCBData guildChangeNoticeCBData = cbData as GuildChangeNoticeCBData;
			
			// Code 0 shows a success message, 1 an invalid-target alert, and 2 an invalid-input
			// alert; any other code gets the generic no-result-code alert.
			switch(guildChangeNoticeCBData.ChangeResCode) {
				
				case 0:
					GL.Inst.ShowInstantMessage(GLEnum.MessageStringType.GuildChangeInfoSuccessMessage);
					break;
					
				case 1:
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.InvalidTargetMessage);
					break;
					
				case 2:
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidInputTitle, GLEnum.MessageStringType.InvalidInputMessage);
					break;
					
				default:
					GL.Inst.ShowNoResCodeAlertPopup();
					break;
			}
		}
	}
	
	/// <summary>
	/// The sound always plays; what joining actually does is up to whoever set
	/// m_OnJoinBtnClickCallBack.
	/// </summary>
	void OnJoinBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		
		if(m_OnJoinBtnClickCallBack != null) {
			m_OnJoinBtnClickCallBack();
		}
	}
	
	/// <summary>
	/// Closing is left to m_OnCloseClickCallBack; nothing in this component hides or destroys the
	/// popup.
	/// </summary>
	void OnCloseBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		
		if(m_OnCloseClickCallBack != null) {
			m_OnCloseClickCallBack();
		}
	}
}
