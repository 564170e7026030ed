/*
 * Drives the contents area of a ranking popup: it builds a scrolling list of user rankings or
 * guild entries, one page at a time, from server replies. Start finds the child objects by path,
 * wires the buttons by handler name, sizes the layout to the UI camera width and fills the button
 * labels. Choosing a tab or a ranking-type button resets the paging state and calls
 * RequestRankingList, which shows a loading popup and sends either a user ranking or a guild list
 * request. The callback stores the page size and total, then clears and rebuilds the rows by
 * cloning hidden template items. The paging buttons, the "my info" and "my guild" jumps and guild
 * search all work through the same shared page index and the same request path.
 */
using UnityEngine;

using System;
using System.Collections.Generic;

[AddComponentMenu("Project/Popup/RankingListPopup/RankingListPopupContentsUI")]
public class RankingListPopupContentsUI : MonoBehaviour
{

	/// <summary>
	/// Owning popup; GetRankingType reads its ActiveTab, so this must be assigned before Start or
	/// any request runs.
	/// </summary>
	public RankingListPopup m_RankingPopup = null;
	/// <summary>
	/// Panel of the owning popup; FindGameObjects reads its depth, so it must be set before Start.
	/// </summary>
	public UIPanel  m_RankingPopupPanel = null;
	/// <summary>
	/// Source of the user ranking lists and of the player's UserID, which is used to find the
	/// player's own row.
	/// </summary>
	public UserInfoData m_UserInfoData = null;
	/// <summary>
	/// Holds the guild list, the search results and the player's guild, which set the guild rows,
	/// the "my guild" button and its jump.
	/// </summary>
	public GuildData m_GuildData = null;
	/// <summary>
	/// Passed on to each guild row and supplies the minimum and maximum guild name length for the
	/// search input.
	/// </summary>
	public GuildData.GuildCodeData m_GuildCodeData = null;

	// GameObject.
	private GameObject m_BGSpriteObj = null;
	/// <summary>
	/// Scroll bar container; it is shown only while a non-empty list is built.
	/// </summary>
	private GameObject m_ScrollBarUIObj = null;
	private GameObject m_UserRankingItemtitleUIObj = null;
	private GameObject m_GuildRankingItemtitleUIObj = null;
	/// <summary>
	/// Parent of the two template rows and of every cloned row; its UIPanel clips the list and its
	/// UIScrollView scrolls it.
	/// </summary>
	private GameObject m_ItemPanelObj = null;

	/// <summary>
	/// Message area shown instead of the list when a reply holds no rows.
	/// </summary>
	private GameObject  m_MessageUIObj = null;
	private GameObject  m_MessageBGSpriteObj = null;
	private GameObject  m_MessageLabelObj = null;

	/// <summary>
	/// Hidden template row that is cloned once for each user ranking entry; clones are placed
	/// relative to its local position.
	/// </summary>
	private GameObject m_UserRankingItemSrcObj = null;
	/// <summary>
	/// Background of the user template; its Y scale times its collider's Y size gives the height of
	/// one user row.
	/// </summary>
	private GameObject m_UserRankingItemBGSpriteObj = null;
	/// <summary>
	/// Hidden template row that is cloned once for each guild entry.
	/// </summary>
	private GameObject m_GuildRankingItemSrcObj = null;
	private GameObject m_GuildRankingItemBGSpriteObj = null;

	/// <summary>
	/// Container for the paging and action buttons; ClearListItem hides it and the list builders
	/// show it again.
	/// </summary>
	private GameObject m_ButtonUIObj = null;
	private GameObject m_PagingButtonUIObj = null;
	private GameObject m_PrevBtnObj = null;
	private GameObject m_NextBtnObj = null;
	private GameObject m_PrevEndBtnObj = null;
	private GameObject m_NextEndBtnObj = null;
	private GameObject m_MyInfoBtnObj = null;
	private GameObject m_MyInfoBtnLabelObj = null;
	private GameObject m_GuildSearchBtnObj = null;
	private GameObject m_GuildSearchBtnLabelObj = null;
	private GameObject m_MyGuildBtnObj = null;
	private GameObject m_MyGuildBtnLabelObj = null;
	private GameObject m_SearchEndBtnObj = null;
	private GameObject m_SearchEndBtnLabelObj = null;
	private GameObject m_RankTypeBtnUIObj = null;
	/// <summary>
	/// Holds the day ranking buttons (User, Guild, Castel, Collect), which write slot 0 of
	/// m_RankingTypeArray.
	/// </summary>
	private GameObject m_DayGroupObj = null;
	/// <summary>
	/// Holds the week ranking buttons (Diplomacy, War, Plunder, Score, Raid), which write slot 1 of
	/// m_RankingTypeArray.
	/// </summary>
	private GameObject m_WeekGroupObj = null;
	private GameObject m_UserBtnObj = null;
	private GameObject m_UserBtnBGSpriteObj = null;
	private GameObject m_UserBtnLabelObj = null;
	private GameObject m_GuildBtnObj = null;
	private GameObject m_GuildBtnBGSpriteObj = null;
	private GameObject m_GuildBtnLabelObj = null;
	private GameObject m_CastelBtnObj = null;
	private GameObject m_CastelBtnBGSpriteObj = null;
	private GameObject m_CastelBtnLabelObj = null;
	private GameObject m_CollectBtnObj = null;
	private GameObject m_CollectBtnBGSpriteObj = null;
	private GameObject m_CollectBtnLabelObj = null;
	private GameObject m_DiplomacyBtnObj = null;
	private GameObject m_DiplomacyBtnBGSpriteObj = null;
	private GameObject m_DiplomacyBtnLabelObj = null;
	private GameObject m_WarBtnObj = null;
	private GameObject m_WarBtnBGSpriteObj = null;
	private GameObject m_WarBtnLabelObj = null;
	private GameObject m_PlunderBtnObj = null;
	private GameObject m_PlunderBtnBGSpriteObj = null;
	private GameObject m_PlunderBtnLabelObj = null;
	private GameObject m_ScoreBtnObj = null;
	private GameObject m_ScoreBtnBGSpriteObj = null;
	private GameObject m_ScoreBtnLabelObj = null;
	private GameObject m_RaidBtnObj = null;
	private GameObject m_RaidBtnBGSpriteObj = null;
	private GameObject m_RaidBtnLabelObj = null;
	
	// UI.
	private UISprite m_BGSprite = null;
	
	private UIPanel  m_ItemPanel = null;
	/// <summary>
	/// Scroll view of the item panel; its position is reset after each rebuild, and its vertical
	/// scroll bar is moved to bring the player's own row into view.
	/// </summary>
	private UIScrollView m_ItemDraggablePanel = null;
	
	private UISprite  m_MessageBGSprite = null;
	private UILabel  m_MessageLabel = null;

	/// <summary>
	/// Collider whose Y size, times the background's Y scale, sets the spacing between user rows.
	/// </summary>
	private BoxCollider m_UserRankingItemBGBoxCollider = null;
	private BoxCollider m_GuildRankingItemBGBoxCollider = null;

	private UILabel m_MyInfoBtnLabel = null;
	private UILabel m_GuildSearchBtnLabel = null;
	private UILabel m_MyGuildBtnLabel = null;
	private UILabel m_SearchEndBtnLabel = null;
	private UILabel m_UserBtnLabel = null;
	private UILabel m_GuildBtnLabel = null;
	private UILabel m_CastelBtnLabel = null;
	private UILabel m_CollectBtnLabel = null;
	private UILabel m_DiplomacyBtnLabel = null;
	private UILabel m_WarBtnLabel = null;
	private UILabel m_PlunderBtnLabel = null;
	private UILabel m_ScoreBtnLabel = null;
	private UILabel m_RaidBtnLabel = null;
	
	/// <summary>
	/// Button backgrounds that UpdateUIData tints white for the selected ranking type and gray for
	/// the others.
	/// </summary>
	private UISprite m_UserBtnBGSprite = null;
	private UISprite m_GuildBtnBGSprite = null;
	private UISprite m_CastelBtnBGSprite = null;
	private UISprite m_CollectBtnBGSprite = null;
	private UISprite m_DiplomacyBtnBGSprite = null;
	private UISprite m_WarBtnBGSprite = null;
	private UISprite m_PlunderBtnBGSprite = null;
	private UISprite m_ScoreBtnBGSprite = null;
	private UISprite m_RaidBtnBGSprite = null;

	// Holder.
	private GLEnum.RankingType[] m_RankingTypeArray = null;

	/// <summary>
	/// One entry per name of GLEnum.RankingType, each set to false in Awake.
	/// </summary>
	private Dictionary<GLEnum.RankingType, bool> m_IsRankingListLoadedDict = null;

	/// <summary>
	/// Set when a "my info" jump needs another page; SetRankingListItem clears it and scrolls once
	/// that page has been built and the player's row is on it.
	/// </summary>
	private bool m_IsFindingMyRankingItem = false;
	/// <summary>
	/// Same as the flag above, for the "my guild" jump and SetGuildRankingListItem.
	/// </summary>
	private bool m_IsFindingMyGuildItem = false;

	// Paging Data.
	private long m_CurrPageIndex = 0;
	/// <summary>
	/// Zero-based page being shown; it is sent with each request and reset to 0 by ClearData.
	/// </summary>
	private int m_CountPerPage = 0;
	/// <summary>
	/// Rows per page as reported by the last list reply; the paging and jump math divides by it.
	/// </summary>
	private long m_TotalCount = 0;
	/// <summary>
	/// Total entries across all pages, from the last reply; with m_CountPerPage it sets the page
	/// count.
	/// </summary>
	private long m_ListCount = 0;

	// Properties.
	private GLEnum.RankingType GetRankingType
	{
		// Maps the popup's active tab to the ranking type remembered for it: Day uses slot 0, Week
		// uses slot 1, and any other tab gives None, which makes RequestRankingList do nothing.
		get
		{
			switch ( m_RankingPopup.ActiveTab )
			{
			case GLEnum.RankingListType.Day:
				{
					return m_RankingTypeArray[0];
				}
			case GLEnum.RankingListType.Week:
				{
					return m_RankingTypeArray[1];
				}
			default:
				{
					return GLEnum.RankingType.None;
				}
			}
		}
	}

	#region MONO
	/// <summary>
	/// Sets the default types for both tabs and fills the per-type dictionary before Start runs.
	/// </summary>
	void Awake()
	{
		//Init Arrays.
		{
			// Slot 0 holds the selected day ranking type and slot 1 the selected week type; the
			// type-button handlers overwrite these, so each tab keeps its own choice.
			m_RankingTypeArray = new GLEnum.RankingType[2];
			
			m_RankingTypeArray[0] = GLEnum.RankingType.User;
			m_RankingTypeArray[1] = GLEnum.RankingType.Diplomacy;
		}

		m_IsRankingListLoadedDict = new Dictionary<GLEnum.RankingType, bool>();
		
		string[] rankTypeArray = Enum.GetNames(typeof(GLEnum.RankingType));
		foreach (string rankTypeString in rankTypeArray)
		{
			// Each enum name is parsed back into its value and added with false.
			m_IsRankingListLoadedDict.Add( (GLEnum.RankingType)System.Enum.Parse( typeof (GLEnum.RankingType), rankTypeString ) , false );
		}
	}

	// Use this for initialization
	void Start()
	{
		// The order matters: FindGameObjects must run before InitScripts, DoStretch and SetUIData,
		// because those all use the references it fills in.
		ClearData();
		FindGameObjects();
		InitScripts();
		DoStretch();
		
		SetUIData();
	}
	#endregion

	/// <summary>
	/// Resets the scroll-to-self flags and all paging numbers, so the next request asks for page 0
	/// and the counts wait for the next reply.
	/// </summary>
	void ClearData()
	{
		m_IsFindingMyRankingItem = false;
		m_IsFindingMyGuildItem = false;
		
		m_CurrPageIndex = 0;
		m_CountPerPage = 0;
		m_TotalCount = 0;
		m_ListCount = 0;
	}

	#region PROPERTY
	/// <summary>
	/// Switching tabs resets the paging, clears the list and shows only the matching button group.
	/// The request that follows gets its type from m_RankingPopup.ActiveTab, not from value, so the
	/// popup must already report the new tab.
	/// </summary>
	public GLEnum.RankingListType ActiveTab { set
		{
			ClearData();
			ClearListItem();

			m_DayGroupObj.SetActive( value == GLEnum.RankingListType.Day );
			m_WeekGroupObj.SetActive( value == GLEnum.RankingListType.Week );
			
			RequestRankingList();
		}
	}
	#endregion

	#region FUNCTIONS
	
	// Tools.
	private void FindGameObjects()
	{
		// Content.
		m_BGSpriteObj = base.transform.Find("Anchor_TL/Offset/BGSprite").gameObject;								// BackGroundImage.
		// Every lookup in this method uses a fixed hierarchy path and dereferences the result
		// right away, so the prefab must contain each of these children.
		m_ScrollBarUIObj = base.transform.Find("Anchor_TR/Offset/ScrollBarUI").gameObject;							// ScrollBarUI.
		
		m_UserRankingItemtitleUIObj = base.transform.Find("Anchor_TL/Offset/ItemTitle/UserRankingItemTitleUI").gameObject;		// UserRankingItemTitle.
		m_GuildRankingItemtitleUIObj = base.transform.Find("Anchor_TL/Offset/ItemTitle/GuildRankingItemTitleUI").gameObject;	// GuildRankingItemTitle.
		
		m_ItemPanelObj = base.transform.Find("Anchor_TL/Offset/ItemPanel").gameObject;								// ItemHolder.
		
		// Message Board UI.
		m_MessageUIObj = base.transform.Find("Anchor_TM/Offset/MessageUI").gameObject;								// MessageUI.
		m_MessageBGSpriteObj = m_MessageUIObj.transform.Find("BGSprite").gameObject;									// MessageBGSprite.
		m_MessageLabelObj = m_MessageUIObj.transform.Find("LabelOffset/MessageLabel").gameObject;						// MessageLabel.

		// Item Source.
		m_UserRankingItemSrcObj = m_ItemPanelObj.transform.Find("UserRankingItemUI").gameObject;						// UserRankingItemSource.
		m_UserRankingItemBGSpriteObj = m_UserRankingItemSrcObj.transform.Find("BGSprite").gameObject;					// UserRankingItemSource BGSprite.
		m_GuildRankingItemSrcObj = m_ItemPanelObj.transform.Find("GuildRankingItemUI").gameObject;					// GuildRankingItemSource.
		m_GuildRankingItemBGSpriteObj = m_GuildRankingItemSrcObj.transform.Find("BGSprite").gameObject;					// GuildRankingItemSource BGSprite.

		// Button.
		m_ButtonUIObj = base.transform.Find("Anchor_TR/Offset/ButtonUI").gameObject;								// ButtonUI.
		
		m_PagingButtonUIObj = m_ButtonUIObj.transform.Find("PagingButtonUI").gameObject;							// PagingButtonUI.
		
		m_PrevBtnObj = m_PagingButtonUIObj.transform.Find("Prev").gameObject;									// < Button.
		m_NextBtnObj = m_PagingButtonUIObj.transform.Find("Next").gameObject;									// > Button.
		m_PrevEndBtnObj = m_PagingButtonUIObj.transform.Find("PrevEnd").gameObject;								// << Button.
		m_NextEndBtnObj = m_PagingButtonUIObj.transform.Find("NextEnd").gameObject;								// >> Button.
		
		m_MyInfoBtnObj = m_ButtonUIObj.transform.Find("MyInfo").gameObject;											// MyInfoButton.
		m_MyInfoBtnLabelObj = m_MyInfoBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;							// MyInfoButton Label.
		
		m_GuildSearchBtnObj = m_ButtonUIObj.transform.Find("GuildSearch").gameObject;									// GuildSearchButton.
		m_GuildSearchBtnLabelObj = m_GuildSearchBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;						// GuildSearchButton Label.
		
		m_MyGuildBtnObj = m_ButtonUIObj.transform.Find("MyGuild").gameObject;										// MyGuildBtn.
		m_MyGuildBtnLabelObj = m_MyGuildBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;					// MyGuildBtnLabel.
		
		m_SearchEndBtnObj = m_ButtonUIObj.transform.Find("SearchEnd").gameObject;									// SearchEndButton.
		m_SearchEndBtnLabelObj = m_SearchEndBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;					// SearchEndButton Label.
		
		// Tab Button.
		m_RankTypeBtnUIObj = base.transform.Find("Anchor_TR/Offset/RankTypeBtnUI").gameObject;						// RankTypeBtnUI.
		m_DayGroupObj = m_RankTypeBtnUIObj.transform.Find("DayGroup").gameObject;									// DayGroup.
		m_WeekGroupObj = m_RankTypeBtnUIObj.transform.Find("WeekGroup").gameObject;									// WeekGroup.
		
		// Day Tap Button.
		m_UserBtnObj = m_DayGroupObj.transform.Find("User").gameObject;											// UserBtn.
		m_UserBtnBGSpriteObj = m_UserBtnObj.transform.Find("BGSprite").gameObject;								// UserBtn BGSprite.
		m_UserBtnLabelObj = m_UserBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;							// UserBtn Label.
		m_GuildBtnObj = m_DayGroupObj.transform.Find("Guild").gameObject;											// GuildBtn.
		m_GuildBtnBGSpriteObj = m_GuildBtnObj.transform.Find("BGSprite").gameObject;								// GuildBtn BGSprite.
		m_GuildBtnLabelObj = m_GuildBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;						// GuildBtn Label.
		m_CastelBtnObj = m_DayGroupObj.transform.Find("Castel").gameObject;										// CastelBtn.
		m_CastelBtnBGSpriteObj = m_CastelBtnObj.transform.Find("BGSprite").gameObject;							// CastelBtn BGSprite.
		m_CastelBtnLabelObj = m_CastelBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;					// CastelBtn Label.
		m_CollectBtnObj = m_DayGroupObj.transform.Find("Collect").gameObject;										// CollectBtn.
		m_CollectBtnBGSpriteObj = m_CollectBtnObj.transform.Find("BGSprite").gameObject;							// CollectBtn BGSprite.
		m_CollectBtnLabelObj = m_CollectBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;				// CollectBtn Label.
		
		// Week Tap Button.
		m_DiplomacyBtnObj = m_WeekGroupObj.transform.Find("Diplomacy").gameObject;									// DiplomacyBtn.
		m_DiplomacyBtnBGSpriteObj = m_DiplomacyBtnObj.transform.Find("BGSprite").gameObject;						// DiplomacyBtn BGSprite.
		m_DiplomacyBtnLabelObj = m_DiplomacyBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;				// DiplomacyBtn Label.
		m_WarBtnObj = m_WeekGroupObj.transform.Find("War").gameObject;												// WarBtn.
		m_WarBtnBGSpriteObj = m_WarBtnObj.transform.Find("BGSprite").gameObject;									// WarBtn BGSprite.
		m_WarBtnLabelObj = m_WarBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;							// WarBtn Label.
		m_PlunderBtnObj = m_WeekGroupObj.transform.Find("Plunder").gameObject;										// PlunderBtn.
		m_PlunderBtnBGSpriteObj = m_PlunderBtnObj.transform.Find("BGSprite").gameObject;							// PlunderBtn BGSprite.
		m_PlunderBtnLabelObj = m_PlunderBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;					// PlunderBtn Label.
		m_ScoreBtnObj = m_WeekGroupObj.transform.Find("Score").gameObject;											// ScoreBtn.
		m_ScoreBtnBGSpriteObj = m_ScoreBtnObj.transform.Find("BGSprite").gameObject;								// ScoreBtn BGSprite.
		m_ScoreBtnLabelObj = m_ScoreBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;						// ScoreBtn Label.
		m_RaidBtnObj = m_WeekGroupObj.transform.Find("Raid").gameObject;											// RaidBtn.
		m_RaidBtnBGSpriteObj = m_RaidBtnObj.transform.Find("BGSprite").gameObject;									// RaidBtn BGSprite.
		m_RaidBtnLabelObj = m_RaidBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;							// RaidBtn Label.
		
		// Content.
		m_BGSprite = m_BGSpriteObj.GetComponent<UISprite>();

		m_ItemPanel = m_ItemPanelObj.GetComponent<UIPanel>();
		m_ItemDraggablePanel = m_ItemPanelObj.GetComponent<UIScrollView>();

		m_MessageBGSprite = m_MessageBGSpriteObj.GetComponent<UISprite>();
		m_MessageLabel = m_MessageLabelObj.GetComponent<UILabel>();

		m_UserRankingItemBGBoxCollider = m_UserRankingItemBGSpriteObj.GetComponent<BoxCollider>();
		m_GuildRankingItemBGBoxCollider = m_GuildRankingItemBGSpriteObj.GetComponent<BoxCollider>();
		
		m_MyInfoBtnLabel = m_MyInfoBtnLabelObj.GetComponent<UILabel>();
		m_GuildSearchBtnLabel = m_GuildSearchBtnLabelObj.GetComponent<UILabel>();
		m_MyGuildBtnLabel = m_MyGuildBtnLabelObj.GetComponent<UILabel>();
		m_SearchEndBtnLabel = m_SearchEndBtnLabelObj.GetComponent<UILabel>();

		m_UserBtnLabel = m_UserBtnLabelObj.GetComponent<UILabel>();
		m_GuildBtnLabel = m_GuildBtnLabelObj.GetComponent<UILabel>();
		m_CastelBtnLabel = m_CastelBtnLabelObj.GetComponent<UILabel>();
		m_CollectBtnLabel = m_CollectBtnLabelObj.GetComponent<UILabel>();
		m_DiplomacyBtnLabel = m_DiplomacyBtnLabelObj.GetComponent<UILabel>();
		m_WarBtnLabel = m_WarBtnLabelObj.GetComponent<UILabel>();
		m_PlunderBtnLabel = m_PlunderBtnLabelObj.GetComponent<UILabel>();
		m_ScoreBtnLabel = m_ScoreBtnLabelObj.GetComponent<UILabel>();
		m_RaidBtnLabel = m_RaidBtnLabelObj.GetComponent<UILabel>();

		m_UserBtnBGSprite = m_UserBtnBGSpriteObj.GetComponent<UISprite>();
		m_GuildBtnBGSprite = m_GuildBtnBGSpriteObj.GetComponent<UISprite>();
		m_CastelBtnBGSprite = m_CastelBtnBGSpriteObj.GetComponent<UISprite>();
		m_CollectBtnBGSprite = m_CollectBtnBGSpriteObj.GetComponent<UISprite>();
		m_DiplomacyBtnBGSprite = m_DiplomacyBtnBGSpriteObj.GetComponent<UISprite>();
		m_WarBtnBGSprite = m_WarBtnBGSpriteObj.GetComponent<UISprite>();
		m_PlunderBtnBGSprite = m_PlunderBtnBGSpriteObj.GetComponent<UISprite>();
		m_ScoreBtnBGSprite = m_ScoreBtnBGSpriteObj.GetComponent<UISprite>();
		m_RaidBtnBGSprite = m_RaidBtnBGSpriteObj.GetComponent<UISprite>();
		
		// Set Depths.
		m_ItemPanel.depth = m_RankingPopupPanel.depth + 1;
		
		// Set Active False.
		m_UserRankingItemtitleUIObj.SetActive(false);
		// Titles, templates, action buttons and both tab groups start hidden; the list builders
		// and the ActiveTab setter show what a given state needs.
		m_GuildRankingItemtitleUIObj.SetActive(false);
		
		m_UserRankingItemSrcObj.SetActive(false);
		m_GuildRankingItemSrcObj.SetActive(false);

		m_MyInfoBtnObj.SetActive(false);
		m_GuildSearchBtnObj.SetActive(false);
		m_MyGuildBtnObj.SetActive(false);
		
		m_DayGroupObj.SetActive(false);
		m_WeekGroupObj.SetActive(false);
	}

	private void InitScripts()
	{
		// The handlers are bound by method name as strings, so renaming any of the private click
		// methods below must be matched here.
		GL.Inst.InstallButtonMsg( m_PrevBtnObj, this.gameObject, "OnPrevClick" );
		GL.Inst.InstallButtonMsg( m_NextBtnObj, this.gameObject, "OnNextClick" );
		GL.Inst.InstallButtonMsg( m_PrevEndBtnObj, this.gameObject, "OnPrevEndClick" );
		GL.Inst.InstallButtonMsg( m_NextEndBtnObj, this.gameObject, "OnNextEndClick" );

		GL.Inst.InstallButtonMsg( m_MyInfoBtnObj, this.gameObject, "OnMyInfoClick" );
		GL.Inst.InstallButtonMsg( m_GuildSearchBtnObj, this.gameObject, "OnGuildSearchClick" );
		GL.Inst.InstallButtonMsg( m_MyGuildBtnObj, this.gameObject, "OnMyGuildClick" );
		GL.Inst.InstallButtonMsg( m_SearchEndBtnObj, this.gameObject, "OnSearchEndClick" );
		
		GL.Inst.InstallButtonMsg( m_UserBtnObj, this.gameObject, "OnUserRankClick" );
		GL.Inst.InstallButtonMsg( m_GuildBtnObj, this.gameObject, "OnGuildRankClick" );
		GL.Inst.InstallButtonMsg( m_CastelBtnObj, this.gameObject, "OnCastelRankClick" );
		GL.Inst.InstallButtonMsg( m_CollectBtnObj, this.gameObject, "OnCollectRankClick" );
		GL.Inst.InstallButtonMsg( m_DiplomacyBtnObj, this.gameObject, "OnDiplomacyRankClick" );
		GL.Inst.InstallButtonMsg( m_WarBtnObj, this.gameObject, "OnWarRankClick" );
		GL.Inst.InstallButtonMsg( m_PlunderBtnObj, this.gameObject, "OnPlunderRankClick" );
		GL.Inst.InstallButtonMsg( m_ScoreBtnObj, this.gameObject, "OnScoreRankClick" );
		GL.Inst.InstallButtonMsg( m_RaidBtnObj, this.gameObject, "OnRaidRankClick" );
	}

	private void DoStretch()
	{
		// All widths come from the UI camera's screen width. For example, at a width of 1280 the
		// clip region becomes 1170 wide with its center at 585, so its left edge stays at the
		// panel origin while it stretches to the right.
		float stretchXWidth = GL.Inst.UICameraScreenSize.x;
		
		Vector4 clipRegion = m_ItemPanel.baseClipRegion;
		clipRegion.z = stretchXWidth - 110.0f;
		clipRegion.x = clipRegion.z / 2;
		m_ItemPanel.baseClipRegion = clipRegion;
		
		// The background is stretched 40 units narrower than the screen, the message box 60 units
		// narrower and its label 100 units narrower, which leaves margins around each.
		GL.Inst.StretchUIWidget( m_BGSprite, stretchXWidth - 40.0f );
		
		GL.Inst.StretchUIWidget( m_MessageBGSprite, stretchXWidth - 60.0f );
		GL.Inst.StretchUIWidget( m_MessageLabel, stretchXWidth - 100.0f );

		Vector3 localPos = Vector3.zero;
		
		// MyInfo Button.
		localPos = m_MyInfoBtnObj.transform.localPosition;
		// A negative X moves the button left of its parent's origin by the screen width minus a
		// fixed offset; at a width of 1280 this gives -1135. MyGuild (offset 345) and SearchEnd
		// (offset 885) then sit further right on the same row.
		localPos.x = -(stretchXWidth - 145.0f);
		m_MyInfoBtnObj.transform.localPosition = localPos;
		
		// GuildSearch Button.
		localPos = m_GuildSearchBtnObj.transform.localPosition;
		localPos.x = -(stretchXWidth - 145.0f);
		m_GuildSearchBtnObj.transform.localPosition = localPos;
		
		// MyGuild Button.
		localPos = m_MyGuildBtnObj.transform.localPosition;
		localPos.x = -(stretchXWidth - 345.0f);
		m_MyGuildBtnObj.transform.localPosition = localPos;
		
		// SearchEnd Button.
		localPos = m_SearchEndBtnObj.transform.localPosition;
		localPos.x = -(stretchXWidth - 885.0f);
		m_SearchEndBtnObj.transform.localPosition = localPos;
	}

	/// <summary>
	/// Fills every button label with the localized string for its type, then applies the selection
	/// tint.
	/// </summary>
	private void SetUIData()
	{
		m_MyInfoBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString( GLEnum.ButtonStringType.MyInfo );
		m_GuildSearchBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString( GLEnum.ButtonStringType.GuildSearch );
		m_MyGuildBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString( GLEnum.ButtonStringType.GuildMine );
		m_SearchEndBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString( GLEnum.ButtonStringType.GuildSearchEnd );

		m_UserBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString( GLEnum.ButtonStringType.RankUser );
		m_GuildBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString( GLEnum.ButtonStringType.RankGuild );
		m_CastelBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString( GLEnum.ButtonStringType.RankCastel );
		m_CollectBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString( GLEnum.ButtonStringType.RankCollect );
		m_DiplomacyBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString( GLEnum.ButtonStringType.RankDiplomacy );
		m_WarBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString( GLEnum.ButtonStringType.RankWar );
		m_PlunderBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString( GLEnum.ButtonStringType.RankPlunder );
		m_ScoreBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString( GLEnum.ButtonStringType.RankScore );
		m_RaidBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString( GLEnum.ButtonStringType.RankRaid );

		UpdateUIData();
	}

	private void UpdateUIData()
	{
		// Only the type of the active tab is lit, so a remembered choice in the hidden group shows
		// gray until its tab is shown again.
		GLEnum.RankingType rankType = GetRankingType;

		m_UserBtnBGSprite.color = (rankType == GLEnum.RankingType.User) ? Color.white : Color.gray;
		m_GuildBtnBGSprite.color = (rankType == GLEnum.RankingType.Guild) ? Color.white : Color.gray;
		m_CastelBtnBGSprite.color = (rankType == GLEnum.RankingType.Castel) ? Color.white : Color.gray;
		m_CollectBtnBGSprite.color = (rankType == GLEnum.RankingType.Collect) ? Color.white : Color.gray;
		m_DiplomacyBtnBGSprite.color = (rankType == GLEnum.RankingType.Diplomacy) ? Color.white : Color.gray;
		m_WarBtnBGSprite.color = (rankType == GLEnum.RankingType.War) ? Color.white : Color.gray;
		m_PlunderBtnBGSprite.color = (rankType == GLEnum.RankingType.Plunder) ? Color.white : Color.gray;
		m_ScoreBtnBGSprite.color = (rankType == GLEnum.RankingType.Score) ? Color.white : Color.gray;
		m_RaidBtnBGSprite.color = (rankType == GLEnum.RankingType.Raid) ? Color.white : Color.gray;
	}
	
	// Tools.
	private void ClearListItem()
	{
		// Removes the row children of the item panel and hides every list-related element, so each
		// builder, or the empty-list message, starts from a blank state.
		GL.Inst.DestroyChildren( m_ItemPanelObj.transform );
		
		m_BGSpriteObj.SetActive(false);
		
		m_UserRankingItemtitleUIObj.SetActive(false);
		m_GuildRankingItemtitleUIObj.SetActive(false);
		
		m_ScrollBarUIObj.SetActive(false);
		m_ItemPanelObj.SetActive(false);
		
		m_MessageUIObj.SetActive(false);
		
		m_ButtonUIObj.SetActive(false);
		
		m_MyInfoBtnObj.SetActive(false);
		m_GuildSearchBtnObj.SetActive(false);
		m_MyGuildBtnObj.SetActive(false);
		
		m_PagingButtonUIObj.SetActive(false);
		
		m_SearchEndBtnObj.SetActive(false);
	}

	// Set Items UI.
	private void SetRankingListItem()
	{
		// Builds the rows for the current user ranking page from the cached List data of
		// m_UserInfoData; the reply callback stores that data before it calls this method.
		UpdateUIData();
		
		List<UserRankingData> userDataList = m_UserInfoData.GetUserRankingDataList( GetRankingType, GLEnum.RankingDataType.List );
		m_ListCount = (userDataList != null) ? userDataList.Count : 0;
		
		// With no rows, only the message is shown, because ClearListItem has already hidden
		// everything else.
		if ( m_ListCount <= 0 )
		{
			ShowMessageUI();
			return;
		}
		
		// Set true objects.
		{
			m_BGSpriteObj.SetActive(true);
			
			m_UserRankingItemtitleUIObj.SetActive(true);
			
			m_ScrollBarUIObj.SetActive(true);
			m_ItemPanelObj.SetActive(true);
			
			m_ButtonUIObj.SetActive(true);
			
			m_MyInfoBtnObj.SetActive(true);
			
			m_PagingButtonUIObj.SetActive(true);
		}
		
		// Update ListItemTitleUI.
		RankingListItemTitleUI titleUIScript = m_UserRankingItemtitleUIObj.GetComponent<RankingListItemTitleUI>();
		
		// The title component is added once. The object is deactivated first so that the ranking
		// type and width are set before the component first runs on activation; later builds only
		// update the type and refresh it.
		if ( titleUIScript == null )
		{
			m_UserRankingItemtitleUIObj.SetActive(false);
			
			titleUIScript = m_UserRankingItemtitleUIObj.AddComponent<RankingListItemTitleUI>();
			titleUIScript.m_RankingType = GetRankingType;
			titleUIScript.m_StretchXWidth = m_ItemPanel.baseClipRegion.z;
			
			m_UserRankingItemtitleUIObj.SetActive(true);
		}
		else
		{
			titleUIScript.m_RankingType = GetRankingType;
			titleUIScript.UpdateUIData();
		}
		
		// Replace RankingListItemUI.
		GameObject userItemUIObj = null;
		
		Vector3 itemUIPos = Vector3.zero;
		RankingListItemUI userRankingItemUIScript = null;
		
		UserRankingData myRankData = null;
		
		// Row spacing is the template background's Y scale times its collider's Y size. For
		// example, a scale of 1 and a size of 80 place row i at the template's Y minus 80 times i.
		float absoluteHeight = m_UserRankingItemBGSpriteObj.transform.localScale.y * m_UserRankingItemBGBoxCollider.size.y;
		for (int i = 0; i < m_ListCount; i++)
		{
			// Each clone is parented beside the template and kept inactive while its
			// RankingListItemUI fields are filled, so the component sees its data when the object
			// is activated.
			userItemUIObj = (GameObject)GameObject.Instantiate( m_UserRankingItemSrcObj );
			userItemUIObj.transform.parent = m_UserRankingItemSrcObj.transform.parent;
			userItemUIObj.SetActive(false);
			
			itemUIPos = m_UserRankingItemSrcObj.transform.localPosition;
			itemUIPos.y -= absoluteHeight * i;
			userItemUIObj.transform.localPosition = itemUIPos;
			
			userRankingItemUIScript = userItemUIObj.AddComponent<RankingListItemUI>();
			
			userRankingItemUIScript.m_ContentsUI = this;
			userRankingItemUIScript.m_StretchXWidth = m_ItemPanel.baseClipRegion.z;
			userRankingItemUIScript.m_UserInfoData = m_UserInfoData;
			userRankingItemUIScript.m_UserRankingData = userDataList[i];
			userRankingItemUIScript.m_RankingType = GetRankingType;
			
			userItemUIObj.SetActive(true);
			
			// The player's own row is found by matching UserID; if several rows match, the last
			// one is kept.
			if ( userDataList[i].UserID == m_UserInfoData.UserID )
			{
				myRankData = userDataList[i];
			}
		}
		
		m_ItemDraggablePanel.ResetPosition();
		
		// The scroll jump happens only when a "my info" request asked for it and the player's row
		// is on this page; the flag is cleared so later rebuilds do not scroll again.
		if ( myRankData != null && m_IsFindingMyRankingItem == true )
		{
			m_IsFindingMyRankingItem = false;
			FindMyRankingItem( myRankData );
		}
	}

	/// <summary>
	/// Builds guild rows either from the search results (isSearchList true) or from the cached
	/// guild list page, using the same steps as the user list.
	/// </summary>
	private void SetGuildRankingListItem( bool isSearchList )
	{
		UpdateUIData();
		
		List<GuildData.GuildListData> guildDataList = (isSearchList) ? m_GuildData.GetGuildSearchDataList() : m_GuildData.GetGuildListDataList();
		
		m_ListCount = (guildDataList != null) ? guildDataList.Count : 0;
		
		if ( m_ListCount <= 0 )
		{
			ShowMessageUI();
			return;
		}
		
		// Set true objects.
		{
			m_BGSpriteObj.SetActive(true);
			
			m_GuildRankingItemtitleUIObj.SetActive(true);
			
			m_ScrollBarUIObj.SetActive(true);
			m_ItemPanelObj.SetActive(true);
			
			m_ButtonUIObj.SetActive(true);
			
			m_GuildSearchBtnObj.SetActive(true);
			// MyGuild appears only for a player who has joined a guild. Search results show
			// SearchEnd and hide paging, and the normal list does the reverse.
			m_MyGuildBtnObj.SetActive( m_GuildData.HasJoinedGuild );
			m_SearchEndBtnObj.SetActive(isSearchList);
			m_PagingButtonUIObj.SetActive( !isSearchList );
		}
		
		// Update ListItemTitleUI.
		GuildListItemTitleUI titleUIScript = m_GuildRankingItemtitleUIObj.GetComponent<GuildListItemTitleUI>();
		
		// Unlike the user title, an existing guild title component is left as it is, since it
		// takes no ranking type.
		if ( titleUIScript == null )
		{
			m_GuildRankingItemtitleUIObj.SetActive(false);
			
			titleUIScript = m_GuildRankingItemtitleUIObj.AddComponent<GuildListItemTitleUI>();
			titleUIScript.m_StretchXWidth = m_ItemPanel.baseClipRegion.z;
			
			m_GuildRankingItemtitleUIObj.SetActive(true);
		}
		
		// Replace GuildListItemUI.
		GameObject userItemUIObj = null;
		
		Vector3 itemUIPos = Vector3.zero;
		GuildListItemUI guildItemUIScript = null;
		
		GuildData.GuildListData myGuildData = null;
		
		// Guild rows are spaced by the guild template's background height, the same way as user
		// rows.
		float absoluteHeight = m_GuildRankingItemBGSpriteObj.transform.localScale.y * m_GuildRankingItemBGBoxCollider.size.y;
		for ( int i = 0; i < m_ListCount; i++)
		{
			userItemUIObj = (GameObject)GameObject.Instantiate( m_GuildRankingItemSrcObj );
			userItemUIObj.transform.parent = m_GuildRankingItemSrcObj.transform.parent;
			userItemUIObj.SetActive(false);
			
			itemUIPos = m_GuildRankingItemSrcObj.transform.localPosition;
			itemUIPos.y -= absoluteHeight * i;
			userItemUIObj.transform.localPosition = itemUIPos;
			
			guildItemUIScript = userItemUIObj.AddComponent<GuildListItemUI>();
			
			guildItemUIScript.m_ContentsUI = null;
			guildItemUIScript.m_StretchXWidth = m_ItemPanel.baseClipRegion.z;
			guildItemUIScript.m_UserInfoData = m_UserInfoData;
			guildItemUIScript.m_GuildData = m_GuildData;
			guildItemUIScript.m_GuildListData = guildDataList[i];
			guildItemUIScript.m_GuildCodeData = m_GuildCodeData;
			
			userItemUIObj.SetActive(true);
			
			// The player's guild row is matched by GuildID only when MyGuild exists.
			if ( m_GuildData.MyGuild != null && guildDataList[i].GuildID == m_GuildData.MyGuild.GuildID )
			{
				myGuildData = guildDataList[i];
			}
		}
		
		m_ItemDraggablePanel.ResetPosition();
		
		if ( myGuildData != null && m_IsFindingMyGuildItem == true )
		{
			m_IsFindingMyGuildItem = false;
			
			FindMyGuildItem();
		}
	}

	private void ShowMessageUI()
	{
		// The localized "no ranking data" text is reused for empty user and guild lists.
		m_MessageLabel.text = GL.Inst.LocalStringMgr.GetMessageString( GLEnum.MessageStringType.NoInfoRankingDataMessage );
		
		m_MessageUIObj.SetActive(true);
	}

	/// <summary>
	/// Scrolls the list so the player's row comes into view by setting the vertical scroll bar
	/// value. For example, with rank 57 on page 2 and 25 rows per page, the index is 57 - 50 - 1 =
	/// 6; over 25 rows the start is 0.24. A clip height of 400 over a content height of 2000 adds
	/// 0.2 × 6/25 = 0.048, for a value of 0.288.
	/// </summary>
	private void FindMyRankingItem( UserRankingData myRankData )
	{
		// StartPos is from 0.0f to 1.0f.
		long itemIndex = myRankData.RankingID - (m_CurrPageIndex * m_CountPerPage) - 1;
		float startPos = (float)(itemIndex) / (float)(m_ListCount);
		
		// Height of the built content in absolute units; the visible clip height is divided by it,
		// and the ratio is clamped to at most 1.
		Vector3 panelSize = NGUIMath.CalculateAbsoluteWidgetBounds( m_ItemPanelObj.transform ).size;
		
		Vector4 clipRegion = m_ItemPanel.baseClipRegion;
		
		// DragPos is from 0.0f to 1.0f.
		float dragPos = Mathf.Clamp01( clipRegion.w / panelSize.y ) * (itemIndex) / (m_ListCount);
		
		float findPos = startPos + dragPos;
		
		m_ItemDraggablePanel.verticalScrollBar.value = findPos;
	}

	/// <summary>
	/// Same scroll computation as FindMyRankingItem, using the guild's Ranking in place of the
	/// player's RankingID.
	/// </summary>
	private void FindMyGuildItem()
	{
		// StartPos is from 0.0f to 1.0f.
		long itemIndex = m_GuildData.MyGuild.Ranking - (m_CurrPageIndex * m_CountPerPage) - 1;
		float startPos = (float)(itemIndex) / (float)(m_ListCount);
		
		Vector3 panelSize = NGUIMath.CalculateAbsoluteWidgetBounds( m_ItemPanelObj.transform ).size;
		
		Vector4 clipRegion = m_ItemPanel.baseClipRegion;
		
		// DragPos is from 0.0f to 1.0f.
		float dragPos = Mathf.Clamp01( clipRegion.w / panelSize.y ) * (itemIndex) / m_ListCount;
		
		float findPos = startPos + dragPos;
		
		m_ItemDraggablePanel.verticalScrollBar.value = findPos;
	}

	/// <summary>
	/// Sends the request for the active type and current page. Guild goes to the guild list
	/// endpoint and every other type to the user ranking endpoint. A loading popup is shown, and
	/// the callbacks hide it.
	/// </summary>
	private void RequestRankingList()
	{
		GLEnum.RankingType rankType = GetRankingType;
		
		// With no active tab there is nothing to ask for, so the list is left untouched.
		if (rankType == GLEnum.RankingType.None)
		{
			return;
		}
		
		ClearListItem();
		
		if ( rankType == GLEnum.RankingType.Guild )
		{
			RequestGuildRankingList();
		}
		else
		{
			GL.Inst.ShowLoadingPopup();
			GL.Inst.HttpNetMgr.UserRankingList( rankType, m_CurrPageIndex, RankingListCallBack );
		}
	}

	private void RequestGuildRankingList()
	{
		GL.Inst.ShowLoadingPopup();
		// The guild list request takes only the page index; the guild type is implied by the
		// endpoint.
		GL.Inst.HttpNetMgr.GuildList( m_CurrPageIndex, GuildListCallBack );
	}

	
	//Click Event.
	private void OnPrevClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		
		// Page 0 is the first page, so going back from it shows a "no previous" message instead of
		// sending a request.
		if (m_CurrPageIndex > 0)
		{
			m_CurrPageIndex--;
			RequestRankingList();
		}
		else
		{
			GL.Inst.ShowInstantMessage( GLEnum.MessageStringType.NoInfoPrevMessage );
		}
	}

	private void OnNextClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		
		// Page count is the ceiling of total over page size. For example, 101 entries at 25 per
		// page give 5 pages, indexes 0 to 4, so next is allowed while the current index is below
		// 4.
		long nextPageIndex = (long)Math.Ceiling((double)m_TotalCount/(double)m_CountPerPage);
		if (m_CurrPageIndex < nextPageIndex-1)
		{
			m_CurrPageIndex++;
			RequestRankingList();
		}
		else
		{
			GL.Inst.ShowInstantMessage( GLEnum.MessageStringType.NoInfoNextMessage );
		}
	}

	private void OnPrevEndClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		
		// Jumps to page 0 unless it is already shown.
		if (m_CurrPageIndex != 0)
		{
			m_CurrPageIndex = 0;
			RequestRankingList();
		}
		else
		{
			GL.Inst.ShowInstantMessage( GLEnum.MessageStringType.NoInfoPrevMessage );
		}
	}

	private void OnNextEndClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		
		// Uses the same ceiling page count and moves to the last index, 4 in the 101 over 25
		// example.
		long lastPageIndex = (long)Math.Ceiling((double)m_TotalCount/(double)m_CountPerPage);
		if (m_CurrPageIndex != lastPageIndex-1)
		{
			m_CurrPageIndex = lastPageIndex-1;
			RequestRankingList();
		}
		else
		{
			GL.Inst.ShowInstantMessage( GLEnum.MessageStringType.NoInfoNextMessage );
		}
	}
	

	private void OnMyInfoClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		
		// The player's own ranking comes from the Mine data set; only its first entry is used.
		List<UserRankingData> userDataList = m_UserInfoData.GetUserRankingDataList( GetRankingType, GLEnum.RankingDataType.Mine );
		
		UserRankingData myRankData = null;
		if ( userDataList != null && userDataList.Count > 0 )
		{
			myRankData = userDataList[0];
		}
		
		long myPageIndex = 0;
		if ( myRankData != null )
		{
			// Page of a one-based rank is the ceiling of rank over page size, minus 1. For
			// example, rank 57 at 25 per page gives ceiling 2.28 = 3, so page 2.
			myPageIndex = (long)Math.Ceiling((double)myRankData.RankingID/(double)m_CountPerPage) - 1;

			// If that page is already shown, it scrolls at once. Otherwise it sets the flag and
			// reloads, and SetRankingListItem scrolls once the reply has been built.
			if ( m_CurrPageIndex == myPageIndex ) { FindMyRankingItem( myRankData ); }
			else { m_CurrPageIndex = myPageIndex; m_IsFindingMyRankingItem = true; RequestRankingList(); }
		}
		else
		{
			GL.Inst.ShowInstantMessage( GLEnum.MessageStringType.NoInfoRankingDataMessage );
		}
	}

	private void OnGuildSearchClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		
		// Opens a text input limited to the guild name length range and the shared name filter,
		// with an empty default and visible text; GuildNameInputCallBack receives the result.
		InputPopup inpPopup = GL.Inst.PopupMgr.ShowPopup<InputPopup>();
		inpPopup.InputTitle = GL.Inst.LocalStringMgr.GetButtonString( GLEnum.ButtonStringType.GuildName );
		inpPopup.MinCharCount = m_GuildCodeData.MinCharGuildName;
		inpPopup.MaxCharCount = m_GuildCodeData.MaxCharGuildName;
		inpPopup.FilterText = DM.Inst.ManageData.NameFilterText;
		
		inpPopup.DefaultValue = string.Empty;
		inpPopup.IsPassword = false;
		
		inpPopup.InputEndingCallBack = GuildNameInputCallBack;
	}

	private void OnMyGuildClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		
		if ( m_GuildData.HasJoinedGuild == false )
		{
			GL.Inst.ShowInstantMessage( GLEnum.MessageStringType.NoInfoMyGuildDataMessage );
			return;
		}
		
		// A Ranking of zero or less means the guild has no rank, which cannot be mapped to a page.
		if ( m_GuildData.MyGuild.Ranking <= 0 )
		{
			GL.Inst.ShowInstantMessage( GLEnum.MessageStringType.NoInfoMyGuildRankingMessage );
			return;
		}
		
		// Same rank-to-page formula as OnMyInfoClick, using the guild's Ranking.
		long myPageIndex = (long)Math.Ceiling((double)m_GuildData.MyGuild.Ranking/(double)m_CountPerPage) - 1;
		
		if ( m_CurrPageIndex == myPageIndex ) { FindMyGuildItem(); }
		else { m_CurrPageIndex = myPageIndex; m_IsFindingMyGuildItem = true; RequestRankingList(); }
	}

	private void OnSearchEndClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		
		// Rebuilds from the cached guild list page without a new request, which brings paging back
		// and hides SearchEnd.
		ClearListItem();
		SetGuildRankingListItem( false );
	}
	

	
	// CallBack.
	private void RankingListCallBack( CommonCBData cbData )
	{
		// The check takes an error alert callback; when the reply passes, the loading popup is
		// hidden here, and on error the alert callback hides it and closes the popup.
		if ( GL.Inst.CheckNTCommonCBData( cbData, UserRankingListErrorAlertCallBack ) )
		{
			GL.Inst.HideLoadingPopup();
			
			UserRankingListCBData cbDt = cbData as UserRankingListCBData;

			// Stores the paging numbers from the reply before rebuilding, because the paging and
			// jump handlers divide by them.
			m_CountPerPage = cbDt.CountPerPage;
			m_TotalCount = cbDt.TotalRankingCount;

			ClearListItem();
			SetRankingListItem();
		}
	}

	/// <summary>
	/// Runs after the error alert: it hides the loading popup and closes the whole ranking popup.
	/// </summary>
	private void UserRankingListErrorAlertCallBack( bool ok )
	{
		GL.Inst.HideLoadingPopup();
		
		m_RankingPopup.ClosePopup();
	}

	private void GuildListCallBack( CommonCBData cbData )
	{
		// Guild list errors use the same alert callback, so they also close the popup.
		if ( GL.Inst.CheckNTCommonCBData( cbData, UserRankingListErrorAlertCallBack ) )
		{
			GL.Inst.HideLoadingPopup();
			
			GuildListCBData cbDt = cbData as GuildListCBData;

			m_CountPerPage = cbDt.CountPerPage;
			// For guilds, the total for paging is the reply's guild count.
			m_TotalCount = cbDt.GuildCount;

			ClearListItem();
			SetGuildRankingListItem( false );
		}
	}

	private void GuildNameInputCallBack( bool inputOK, string inputString )
	{
		// A cancelled input does nothing and sends no request.
		if ( inputOK == false ) { return; }
		
		GL.Inst.ShowLoadingPopup();
		GL.Inst.HttpNetMgr.GuildSearchList( inputString, GuildSearchListCallBack );
	}

	private void GuildSearchListCallBack( CommonCBData cbData )
	{
		// No alert callback is passed here, unlike the list callbacks.
		if ( GL.Inst.CheckNTCommonCBData( cbData ) )
		{
			GL.Inst.HideLoadingPopup();
			
			// Reads the search results from m_GuildData rather than from the reply object; with no
			// results only a message is shown and the current list stays.
			if ( m_GuildData.GetGuildSearchDataList().Count > 0 )
			{
				ClearListItem();
				SetGuildRankingListItem( true );
			}
			else
			{
				GL.Inst.ShowInstantMessage( GLEnum.MessageStringType.NoInfoGuildSearchDataMessage );
			}
		}
	}
	

	// Day Week Button Click.
	private void OnUserRankClick()
	{
		// Each type button resets paging and the list, stores its type in the slot of its tab
		// (slot 0 for day buttons), and requests page 0 of that type.
		ClearData();
		ClearListItem();
		
		m_RankingTypeArray[0] = GLEnum.RankingType.User;
		
		RequestRankingList();
	}

	private void OnGuildRankClick()
	{
		ClearData();
		ClearListItem();
		
		m_RankingTypeArray[0] = GLEnum.RankingType.Guild;
		
		RequestRankingList();
	}

	private void OnCastelRankClick()
	{
		ClearData();
		ClearListItem();
		
		m_RankingTypeArray[0] = GLEnum.RankingType.Castel;
		
		RequestRankingList();
	}

	private void OnCollectRankClick()
	{
		ClearData();
		ClearListItem();
		
		m_RankingTypeArray[0] = GLEnum.RankingType.Collect;
		
		RequestRankingList();
	}

	private void OnDiplomacyRankClick()
	{
		ClearData();
		ClearListItem();
		
		// Week buttons store their type in slot 1, which GetRankingType reads while the Week tab
		// is active.
		m_RankingTypeArray[1] = GLEnum.RankingType.Diplomacy;
		
		RequestRankingList();
	}

	private void OnWarRankClick()
	{
		ClearData();
		ClearListItem();
		
		m_RankingTypeArray[1] = GLEnum.RankingType.War;
		
		RequestRankingList();
	}

	private void OnPlunderRankClick()
	{
		ClearData();
		ClearListItem();
		
		m_RankingTypeArray[1] = GLEnum.RankingType.Plunder;
		
		RequestRankingList();
	}

	private void OnScoreRankClick()
	{
		ClearData();
		ClearListItem();
		
		m_RankingTypeArray[1] = GLEnum.RankingType.Score;
		
		RequestRankingList();
	}

	private void OnRaidRankClick()
	{
		ClearData();
		ClearListItem();
		
		m_RankingTypeArray[1] = GLEnum.RankingType.Raid;
		
		RequestRankingList();
	}
	#endregion
}
