/*
 * Drives the content area of the guild diplomacy popup, which has four tabs: guild list, embassy,
 * diplomacy and dependency. Setting ActiveTab hides every section and sends that tab's network
 * request. The list callbacks then rebuild the rows by cloning a hidden template row under its
 * clipped panel and stacking the clones by row height. The guild list is paged by a zero-based
 * page index and offers a search mode and a jump that scrolls to the player's own guild. The
 * diplomacy tab hosts a lazily created PopupCommonDiplomacyUI, and a SimpleTimer on the guild
 * title ticks the diplomacy countdown. Start must run before any tab is set, and UpdateUIData is
 * the refresh entry point.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Reads and sets the popup's current tab through m_GuildDiplomacyPopup.ActiveTab, while its own
/// ActiveTab setter only tears down and reloads the content.
/// </summary>
public class GuildDiplomacyPopupContentsUI : PopupCommonDiplomacyStateUI {

	/// <summary>
	/// Read for its current tab in ShowMessageUI and DiplomacyTimer, and closed when a list request
	/// fails.
	/// </summary>
	public GuildDiplomacyPopup m_GuildDiplomacyPopup;
	/// <summary>
	/// Its depth is the base for the three item panels, each placed one above it in
	/// FindGameObjects; it is also handed to the diplomacy view.
	/// </summary>
	public UIPanel m_GuildDiplomacyPopupPanel;

	/// <summary>
	/// These three are passed on to every created row; m_GuildCodeData also supplies the guild name
	/// length limits for the search input.
	/// </summary>
	public UserInfoData m_UserInfoData;
	public GuildData m_GuildData;
	public GuildData.GuildCodeData m_GuildCodeData;
	/// <summary>
	/// Taken from m_GuildData.MyGuild once in Start and may be null, which DiplomacyTimer and the
	/// row matching in SetGuildListItem check before use.
	/// </summary>
	GuildData.MyGuildData m_MyGuildData;

	// 길드목록 UI
	GameObject m_GuildListUIObj;
	GameObject m_GuildBGSpriteObj;
	GameObject m_GuildItemPanelObj;
	GameObject m_GuildItemSrcObj;
	GameObject m_GuildItemBGSpriteObj;
	GameObject m_GuildScrollBarUIObj;
	GameObject m_GuildItemTitleUIObj;
	// 길전 목록 버튼 UI
	GameObject m_GuildListButtonUIObj;
	GameObject m_PagingButtonUIObj;
	GameObject m_PrevBtnObj;
	GameObject m_NextBtnObj;
	GameObject m_PrevEndBtnObj;
	GameObject m_NextEndBtnObj;
	GameObject m_SearchBtnObj;
	GameObject m_SearchBtnLabelObj;
	GameObject m_SearchEndBtnObj;
	GameObject m_SearchEndBtnLabelObj;
	GameObject m_MyGuildBtnObj;
	GameObject m_MyGuildBtnLabelObj;

	// 대사관 UI
	GameObject m_EmbassyListUIObj;
	GameObject m_EmbassyBGSpriteObj;
	GameObject m_EmbassyItemPanelObj;
	GameObject m_EmbassyItemSrcObj;
	GameObject m_EmbassyItemBGSpriteObj;
	GameObject m_EmbassyScrollBarUIObj;
	GameObject m_EmbassyItemTitleUIObj;

	// 의존목록 UI
	GameObject m_DependencyListUIObj;
	GameObject m_DependencyBGSpriteObj;
	GameObject m_DependencyItemPanelObj;
	GameObject m_DependencyItemSrcObj;
	GameObject m_DependencyItemBGSpriteObj;
	GameObject m_DependencyScrollBarUIObj;
	GameObject m_DependencyItemTitleUIObj;

	// 메시지 UI
	GameObject m_MessageUIObj;
	GameObject m_MessageBGSpriteObj;
	GameObject m_MessageLabelObj;

	// 길드목록 UI
	UISprite m_GuildBGSprite;
	UIPanel m_GuildItemPanel;
	UIScrollView m_GuildItemDraggablePanel;
	BoxCollider m_GuildItemBGBoxCollider;

	// 길드목록 버튼 UI
	UILabel m_SearchBtnLabel;
	UILabel m_SearchEndBtnLabel;
	UILabel m_MyGuildBtnLabel;

	// 대사관 UI
	UISprite m_EmbassyBGSprite;
	UIPanel m_EmbassyItemPanel;
	UIScrollView m_EmbassyItemDraggablePanel;
	BoxCollider m_EmbassyItemBGBoxCollider;

	// 의존목록 UI
	UISprite m_DependencyBGSprite;
	UIPanel m_DependencyItemPanel;
	UIScrollView m_DependencyItemDraggablePanel;
	BoxCollider m_DependencyItemBGBoxCollider;

	// 메시지 UI
	UISprite m_MessageBGSprite;
	UILabel m_MessageLabel;

	// 길드목록
	bool m_IsFindingMyGuildItem;
	/// <summary>
	/// Zero-based page index sent with every guild list request; the ActiveTab setter resets it to
	/// 0 on entering the guild list tab.
	/// </summary>
	long m_CurrPageIndex;
	/// <summary>
	/// Rows per page and total guild count as last reported by a guild list response; both stay 0
	/// until the first response, and all page and scroll arithmetic divides by m_CountPerPage.
	/// </summary>
	int m_CountPerPage;
	long m_TotalGuildCount;
	GuildDiplomacyListTitleUI m_GuildDiplomacyListTitleUI;
	/// <summary>
	/// Only guild list rows are tracked, so UpdateUIData refreshes those rows; embassy and
	/// dependency rows are created but not kept here.
	/// </summary>
	List<GuildDiplomacyListItemUI> m_GuildDiplomacyListItemUIList;

	/// <summary>
	/// Tick period in seconds for the SimpleTimer that DiplomacyTimer adds.
	/// </summary>
	float TIMELABEL_UPDATE_INTERVAL = 1f;
	/// <summary>
	/// Created on the first successful diplomacy response and reused afterwards; it is null until
	/// then, which UpdateUIData checks.
	/// </summary>
	PopupCommonDiplomacyUI m_PopupCommonDiplomacyUI;

	///////////////////////////////////////////////////////////////////////////////////////////////////

	public GLEnum.GuildDiplomacyType ActiveTab {
		// Every tab change first hides all sections and destroys old rows, then starts that tab's
		// request, whose callback rebuilds the content. It relies on the objects found in Start.
		// Only the guild list branch resets paging, so re-entering that tab always shows the first
		// page.
		set {
			ClearListItem();

			switch (value) {
			case GLEnum.GuildDiplomacyType.GuildList:
				m_CurrPageIndex = 0;
				RequestGuildList();
				break;

			case GLEnum.GuildDiplomacyType.Embassy:
				RequestEmbassyList();
				break;

			case GLEnum.GuildDiplomacyType.Diplomacy:
				RequestDiplomacyList();
				break;

			case GLEnum.GuildDiplomacyType.Dependency:
				RequestDependencyList();
				break;
			}
		}
	}

	///////////////////////////////////////////////////////////////////////////////////////////////////

	void Start() {
		// The order matters: the row list must exist before any ClearListItem, and objects must be
		// found before buttons are wired, stretched or labelled.
		m_MyGuildData = m_GuildData.MyGuild;

		m_GuildDiplomacyListItemUIList = new List<GuildDiplomacyListItemUI>();

		ClearData();
		FindGameObjects();
		InitScripts();
		DoStretch();
		SetUIData();
	}

	/// <summary>
	/// Resets the paging and find-my-guild state; Start calls it before any request is made.
	/// </summary>
	void ClearData() {
		m_IsFindingMyGuildItem = false;
		m_CurrPageIndex = 0;
		m_CountPerPage = 0;
		m_TotalGuildCount = 0;
	}

	/// <summary>
	/// This destroys the rows of all three panels; the hidden templates are inactive, so
	/// GL.DestroyChildren keeps them. It also empties the tracked guild row list so UpdateUIData
	/// does not touch destroyed rows.
	/// </summary>
	void ClearListItem() {
		// 길드 목록
		GL.Inst.DestroyChildren(m_GuildItemPanelObj.transform);
		// 대사관
		GL.Inst.DestroyChildren(m_EmbassyItemPanelObj.transform);
		// 의존
		GL.Inst.DestroyChildren(m_DependencyItemPanelObj.transform);

		// After this, the tracked list holds only rows of the list currently shown.
		m_GuildDiplomacyListItemUIList.Clear();

		// Every tab section, the message box and the diplomacy view with its history button are
		// hidden here, so each list builder or callback only has to show its own parts.
		m_GuildListUIObj.SetActive(false);
		m_GuildScrollBarUIObj.SetActive(false);
		m_GuildListButtonUIObj.SetActive(false);

		m_EmbassyListUIObj.SetActive(false);
		m_EmbassyScrollBarUIObj.SetActive(false);

		m_DiplomacyStateUIObj.SetActive(false);
		m_DiplomacyHistoryBtnObj.SetActive(false);

		m_DependencyListUIObj.SetActive(false);
		m_DependencyScrollBarUIObj.SetActive(false);

		m_MessageUIObj.SetActive(false);
	}

	///////////////////////////////////////////////////////////////////////////////////////////////////

	protected override void FindGameObjects() {
		// 길드 목록
		m_GuildListUIObj = base.transform.Find("Anchor_TL/Offset/GuildListUI").gameObject;
		// Every lookup uses a fixed hierarchy path; if a child is renamed or moved in the prefab,
		// Find returns null and the following .gameObject access throws.
		m_GuildBGSpriteObj = m_GuildListUIObj.transform.Find("BGSprite").gameObject;
		m_GuildItemPanelObj = m_GuildListUIObj.transform.Find("ItemPanel").gameObject;
		m_GuildItemSrcObj = m_GuildItemPanelObj.transform.Find("GuildItemUI").gameObject;
		m_GuildItemBGSpriteObj = m_GuildItemSrcObj.transform.Find("BGSprite").gameObject;
		m_GuildScrollBarUIObj = base.transform.Find("Anchor_TR/Offset/GuildListScrollBarUI").gameObject;
		m_GuildItemTitleUIObj = m_GuildListUIObj.transform.Find("ItemTitle/GuildItemTitleUI").gameObject;

		// 길드 목록 버튼 UI
		m_GuildListButtonUIObj = base.transform.Find("Anchor_TR/Offset/GuildListButtonUI").gameObject;
		m_PagingButtonUIObj = m_GuildListButtonUIObj.transform.Find("PagingButtonUI").gameObject;
		m_PrevBtnObj = m_PagingButtonUIObj.transform.Find("Prev").gameObject;
		m_NextBtnObj = m_PagingButtonUIObj.transform.Find("Next").gameObject;
		m_PrevEndBtnObj = m_PagingButtonUIObj.transform.Find("PrevEnd").gameObject;
		m_NextEndBtnObj = m_PagingButtonUIObj.transform.Find("NextEnd").gameObject;
		m_SearchBtnObj = m_GuildListButtonUIObj.transform.Find("Search").gameObject;
		m_SearchBtnLabelObj = m_SearchBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		m_SearchEndBtnObj = m_GuildListButtonUIObj.transform.Find("SearchEnd").gameObject;
		m_SearchEndBtnLabelObj = m_SearchEndBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		m_MyGuildBtnObj = m_GuildListButtonUIObj.transform.Find("MyGuild").gameObject;
		m_MyGuildBtnLabelObj = m_MyGuildBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;

		// 대사관 UI
		m_EmbassyListUIObj = base.transform.Find("Anchor_TL/Offset/EmbassyListUI").gameObject;
		m_EmbassyBGSpriteObj = m_EmbassyListUIObj.transform.Find("BGSprite").gameObject;
		m_EmbassyItemPanelObj = m_EmbassyListUIObj.transform.Find("ItemPanel").gameObject;
		m_EmbassyItemSrcObj = m_EmbassyItemPanelObj.transform.Find("EmbassyItemUI").gameObject;
		m_EmbassyItemBGSpriteObj = m_EmbassyItemSrcObj.transform.Find("BGSprite").gameObject;
		m_EmbassyScrollBarUIObj = base.transform.Find("Anchor_TR/Offset/EmbassyListScrollBarUI").gameObject;
		m_EmbassyItemTitleUIObj = m_EmbassyListUIObj.transform.Find("ItemTitle/EmbassyItemTitleUI").gameObject;

		// 의존목록 UI
		m_DependencyListUIObj = base.transform.Find("Anchor_TL/Offset/DependencyListUI").gameObject;
		m_DependencyBGSpriteObj = m_DependencyListUIObj.transform.Find("BGSprite").gameObject;
		m_DependencyItemPanelObj = m_DependencyListUIObj.transform.Find("ItemPanel").gameObject;
		m_DependencyItemSrcObj = m_DependencyItemPanelObj.transform.Find("DependencyItemUI").gameObject;
		m_DependencyItemBGSpriteObj = m_DependencyItemSrcObj.transform.Find("BGSprite").gameObject;
		m_DependencyScrollBarUIObj = base.transform.Find("Anchor_TR/Offset/DependencyListScrollBarUI").gameObject;
		m_DependencyItemTitleUIObj = m_DependencyListUIObj.transform.Find("ItemTitle/DependencyItemTitleUI").gameObject;

		// 메시지 UI
		m_MessageUIObj = base.transform.Find("Anchor_TM/Offset/MessageUI").gameObject;
		m_MessageBGSpriteObj = m_MessageUIObj.transform.Find("BGSprite").gameObject;
		m_MessageLabelObj = m_MessageUIObj.transform.Find("LabelOffset/MessageLabel").gameObject;

		// 길드목록 UI
		m_GuildBGSprite = m_GuildBGSpriteObj.GetComponent<UISprite>();
		m_GuildItemPanel = m_GuildItemPanelObj.GetComponent<UIPanel>();
		m_GuildItemDraggablePanel = m_GuildItemPanelObj.GetComponent<UIScrollView>();
		m_GuildItemBGBoxCollider = m_GuildItemBGSpriteObj.GetComponent<BoxCollider>();

		// 길드목록 버튼 UI
		m_SearchBtnLabel = m_SearchBtnLabelObj.GetComponent<UILabel>();
		m_SearchEndBtnLabel = m_SearchEndBtnLabelObj.GetComponent<UILabel>();
		m_MyGuildBtnLabel = m_MyGuildBtnLabelObj.GetComponent<UILabel>();

		// 대사관 UI
		m_EmbassyBGSprite = m_EmbassyBGSpriteObj.GetComponent<UISprite>();
		m_EmbassyItemPanel = m_EmbassyItemPanelObj.GetComponent<UIPanel>();
		m_EmbassyItemDraggablePanel = m_EmbassyItemPanelObj.GetComponent<UIScrollView>();
		m_EmbassyItemBGBoxCollider = m_EmbassyItemBGSpriteObj.GetComponent<UnityEngine.BoxCollider>();

		// 의존목록 UI
		m_DependencyBGSprite = m_DependencyBGSpriteObj.GetComponent<UISprite>();
		m_DependencyItemPanel = m_DependencyItemPanelObj.GetComponent<UIPanel>();
		m_DependencyItemDraggablePanel = m_DependencyItemPanelObj.GetComponent<UIScrollView>();
		m_DependencyItemBGBoxCollider = m_DependencyItemBGSpriteObj.GetComponent<UnityEngine.BoxCollider>();

		// 메시지 UI
		m_MessageBGSprite = m_MessageBGSpriteObj.GetComponent<UISprite>();
		m_MessageLabel = m_MessageLabelObj.GetComponent<UILabel>();

		// 길드 목록
		m_GuildItemPanel.depth = m_GuildDiplomacyPopupPanel.depth + 1;
		// Each item panel is raised one depth above the popup panel so the clipped rows draw over
		// it, and each template row is hidden so that only clones made by the list builders
		// appear.
		m_GuildItemSrcObj.SetActive(false);

		// 대사관
		m_EmbassyItemPanel.depth = m_GuildDiplomacyPopupPanel.depth + 1;
		m_EmbassyItemSrcObj.SetActive(false);

		// 의존
		m_DependencyItemPanel.depth = m_GuildDiplomacyPopupPanel.depth + 1;
		m_DependencyItemSrcObj.SetActive(false);

		// The base class lookups run after this class's own.
		base.FindGameObjects();
	}

	///////////////////////////////////////////////////////////////////////////////////////////////////

	protected override void InitScripts() {
		//OnClick
		// 길드 목록 버튼 UI
		GL.Inst.InstallButtonMsg(m_PrevBtnObj, this.gameObject, "OnPrevClick");
		// Handlers are bound by method name string, so renaming any On...Click method requires
		// changing the matching string here.
		GL.Inst.InstallButtonMsg(m_NextBtnObj, this.gameObject, "OnNextClick");
		GL.Inst.InstallButtonMsg(m_PrevEndBtnObj, this.gameObject, "OnPrevEndClick");
		GL.Inst.InstallButtonMsg(m_NextEndBtnObj, this.gameObject, "OnNextEndClick");
		GL.Inst.InstallButtonMsg(m_SearchBtnObj, this.gameObject, "OnSearchClick");
		GL.Inst.InstallButtonMsg(m_SearchEndBtnObj, this.gameObject, "OnSearchEndClick");
		GL.Inst.InstallButtonMsg(m_MyGuildBtnObj, this.gameObject, "OnMyGuildClick");

		base.InitScripts();
	}

	/// <summary>
	/// Sizes the lists and places the buttons from the UI camera's screen width. Each item clip
	/// region is the screen width less 110, and its centre x is half that width, so the clip starts
	/// at local x 0. For example, a 1280-wide screen gives a clip 1170 wide centred at 585, and
	/// list backgrounds 1240 wide.
	/// </summary>
	protected override void DoStretch() {
		// UI Camera의 스크린 사이즈
		float screenWidthSize = GL.Inst.UICameraScreenSize.x;

		// 길드 목록
		Vector4 guildItemPanelClipRect = m_GuildItemPanel.baseClipRegion;
		guildItemPanelClipRect.z = screenWidthSize - 110f;
		guildItemPanelClipRect.x = guildItemPanelClipRect.z / 2f;
		m_GuildItemPanel.baseClipRegion = guildItemPanelClipRect;

		// 대사관
		Vector4 embassyItemPanelClipRect = m_EmbassyItemPanel.baseClipRegion;
		embassyItemPanelClipRect.z = screenWidthSize - 110f;
		embassyItemPanelClipRect.x = embassyItemPanelClipRect.z / 2f;
		m_EmbassyItemPanel.baseClipRegion = embassyItemPanelClipRect;

		// 의존
		Vector4 dependencyItemPanelClipRect = m_DependencyItemPanel.baseClipRegion;
		dependencyItemPanelClipRect.z = screenWidthSize - 110f;
		dependencyItemPanelClipRect.x = dependencyItemPanelClipRect.z / 2f;
		m_DependencyItemPanel.baseClipRegion = dependencyItemPanelClipRect;

		// 길드목록 UI
		GL.Inst.StretchUIWidget(m_GuildBGSprite, screenWidthSize - 40f);

		// 대사관 UI
		GL.Inst.StretchUIWidget(m_EmbassyBGSprite, screenWidthSize - 40f);

		// 의존목록 UI
		GL.Inst.StretchUIWidget(m_DependencyBGSprite, screenWidthSize - 40f);

		// 메시지 UI
		GL.Inst.StretchUIWidget(m_MessageBGSprite, screenWidthSize - 60f);
		// The message background is 60 narrower than the screen and its label 100 narrower, for
		// example 1220 and 1180 on a 1280-wide screen.
		GL.Inst.StretchUIWidget(m_MessageLabel, screenWidthSize - 100f);

		// 길드 목록 버튼 UI
		Vector3 searchBtnLocalPos = m_SearchBtnObj.transform.localPosition;
		// Buttons sit at negative x offsets from the screen width: on a 1280-wide screen Search
		// lands at -1135, MyGuild at -935 and SearchEnd at -395.
		searchBtnLocalPos.x = -(screenWidthSize - 145f);
		m_SearchBtnObj.transform.localPosition = searchBtnLocalPos;

		Vector3 searchEndBtnLocalPos = m_SearchEndBtnObj.transform.localPosition;
		searchEndBtnLocalPos.x = -(screenWidthSize - 885f);
		m_SearchEndBtnObj.transform.localPosition = searchEndBtnLocalPos;

		Vector3 myGuildBtnLocalPos = m_MyGuildBtnObj.transform.localPosition;
		myGuildBtnLocalPos.x = -(screenWidthSize - 345f);
		m_MyGuildBtnObj.transform.localPosition = myGuildBtnLocalPos;

		base.DoStretch();
	}

	///////////////////////////////////////////////////////////////////////////////////////////////////

	protected override void SetUIData() {
		// 길드목록 버튼 UI
		m_SearchBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildSearch);
		// Captions come from the local string manager, so search and end-search get their own
		// labels even though only one of them shows at a time.
		m_SearchEndBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildSearchEnd);
		m_MyGuildBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildMine);

		base.SetUIData();
	}

	/// <summary>
	/// Runs the diplomacy countdown check first, which also refreshes the guild list title. It then
	/// updates each tracked guild row, and finally the diplomacy view if it has been created.
	/// </summary>
	public void UpdateUIData() {
		DiplomacyTimer();

		foreach (GuildDiplomacyListItemUI item in m_GuildDiplomacyListItemUIList) {
			item.UpdateUIData();
		}

		if (m_PopupCommonDiplomacyUI != null) {
			m_PopupCommonDiplomacyUI.UpdateUIData();

		}
	}

	///////////////////////////////////////////////////////////////////////////////////////////////////

	// 길드목록
	void RequestGuildList() {
		// The loading popup stays up until GuildListCallBack hides it; on failure
		// GuildListErrorAlertCallBack hides it and closes the whole popup.
		GL.Inst.ShowLoadingPopup();
		GL.Inst.HttpNetMgr.GuildList(m_CurrPageIndex, GuildListCallBack);
	}

	/// <summary>
	/// On success, stores the page size and total count, then clears and rebuilds the list. Paging
	/// clicks reach this point without the setter having cleared the old rows. The rows themselves
	/// are read from m_GuildData, not from cbData.
	/// </summary>
	void GuildListCallBack(CommonCBData cbData) {
		if (GL.Inst.CheckNTCommonCBData(cbData, GuildListErrorAlertCallBack) == true) {
			GL.Inst.HideLoadingPopup();

			GuildListCBData data = cbData as GuildListCBData;
			m_CountPerPage = data.CountPerPage;
			m_TotalGuildCount = data.GuildCount;

			ClearListItem();
			SetGuildListItem(false);
		}
	}

	// 목록 아래로 가면서 자신의 길드 위치 찾기
	void FindMyGuildItem(GuildData.GuildListData myGuildData) {
		// Gives the zero-based row of the player's guild within the current page as a fraction of
		// the page. For example, rank 7 on page 0 with 10 rows per page gives offset 6 and a
		// fraction of 0.6.
		long rankOffsetPos = myGuildData.Ranking - (m_CurrPageIndex*m_CountPerPage) - 1;
		float currPageYPos = (float)rankOffsetPos / m_CountPerPage;
		
		Vector3 wholePanelSize = NGUIMath.CalculateAbsoluteWidgetBounds(m_GuildItemPanelObj.transform).size;
		Vector4 clipPanelSize = m_GuildItemPanel.baseClipRegion;
		// Adds the visible fraction of the content height, clamped to 0..1, times the same row
		// fraction. A clip height of 300 over a content height of 600 gives 0.5 × 0.6 = 0.3, so
		// the scroll bar value becomes 0.9.
		float nextPageYPos = Mathf.Clamp01(clipPanelSize.w/wholePanelSize.y) * rankOffsetPos / m_CountPerPage;
		m_GuildItemDraggablePanel.verticalScrollBar.value = currPageYPos + nextPageYPos;
	}

	// 길드목록
	void SetGuildListItem(bool isSearchList) {
		// isSearchList picks the search results instead of the current page; a null or empty list
		// shows the message box for the popup's tab instead of rows.
		List<GuildData.GuildListData> dataList = isSearchList ? m_GuildData.GetGuildSearchDataList() : m_GuildData.GetGuildListDataList();
		bool showList = (dataList == null || dataList.Count <= 0) ? false : true;

		// 길드 목록
		m_GuildListUIObj.SetActive(showList);
		m_GuildScrollBarUIObj.SetActive(showList);

		// 길드목록 버튼 UI
		m_GuildListButtonUIObj.SetActive(showList);
		// Search mode shows only the end-search button; normal mode shows search, paging and the
		// my-guild button.
		m_SearchBtnObj.SetActive(showList && !isSearchList);
		m_SearchEndBtnObj.SetActive(showList && isSearchList);
		m_PagingButtonUIObj.SetActive(showList && !isSearchList);
		m_MyGuildBtnObj.SetActive(showList && !isSearchList);

		if (!showList) {
			ShowMessageUI();
			return;
		}

		////////////////////////////////////////////////////////////////////////////////////

		// 길드 목록 Title UI
		m_GuildDiplomacyListTitleUI = m_GuildItemTitleUIObj.GetComponent<GuildDiplomacyListTitleUI>();
		// The title component is added once and then reused. Its object is hidden while the
		// component is added, so its fields are set before its Awake and OnEnable run, and then it
		// is shown again.
		if (m_GuildDiplomacyListTitleUI == null) {
			m_GuildItemTitleUIObj.SetActive(false);

			m_GuildDiplomacyListTitleUI = m_GuildItemTitleUIObj.AddComponent<GuildDiplomacyListTitleUI>();
			m_GuildDiplomacyListTitleUI.m_StretchXWidth = m_GuildItemPanel.baseClipRegion.z;
			m_GuildDiplomacyListTitleUI.m_MyGuildData = m_MyGuildData;

			m_GuildItemTitleUIObj.SetActive(true);
		}

		// Called only after the title component is assigned, because DiplomacyTimer finishes by
		// refreshing it.
		DiplomacyTimer();

		////////////////////////////////////////////////////////////////////////////////////

		// 길드 목록 Item UI
		GameObject obj = null;
		Vector3 pos = Vector3.zero;
		GuildDiplomacyListItemUI item = null;
		GuildData.GuildListData myGuildListData = null;
		// The row pitch is the template background's y scale times its collider height; with scale
		// 1 and height 60, row 3 sits 180 below the template.
		float yScale = m_GuildItemBGSpriteObj.transform.localScale.y * m_GuildItemBGBoxCollider.size.y;

		for (int i = 0, max = dataList.Count; i < max; i++) {
			// Each row is a clone of the hidden template under the same panel. It is kept inactive
			// until its component and data are assigned, for the same reason as the title above.
			obj = GameObject.Instantiate(m_GuildItemSrcObj) as GameObject;
			obj.transform.parent = m_GuildItemSrcObj.transform.parent;
			obj.SetActive(false);

			pos = m_GuildItemSrcObj.transform.localPosition;
			pos.y = pos.y - (yScale * i);
			obj.transform.localPosition = pos;

			item = obj.AddComponent<GuildDiplomacyListItemUI>();
			item.m_ContentsUI = this;
			item.m_StretchXWidth = m_GuildItemPanel.baseClipRegion.z;
			item.m_UserInfoData = m_UserInfoData;
			item.m_GuildData = m_GuildData;
			item.m_GuildListData = dataList[i];
			item.m_GuildCodeData = m_GuildCodeData;

			obj.SetActive(true);

			// 길드목록
			m_GuildDiplomacyListItemUIList.Add(item);

			// Matches the player's guild by GuildID so the scroll target is known once all rows
			// exist.
			if (m_MyGuildData != null && dataList[i].GuildID == m_MyGuildData.GuildID) {
				myGuildListData = dataList[i];
			}

		}

		// Puts the scroll view back at its start after the rows are built; the scroll to the
		// player's guild must come after this so it is not reset.
		m_GuildItemDraggablePanel.ResetPosition();

		// Scrolls only when OnMyGuildClick asked for it, and clears the flag so later page loads
		// do not jump.
		if (myGuildListData != null && m_IsFindingMyGuildItem) {
			m_IsFindingMyGuildItem = false;
			FindMyGuildItem(myGuildListData);
		}

	}

	// 대사관
	public void RequestEmbassyList() {
		// Uses the same error path as the guild list, so a failed request closes the popup.
		GL.Inst.ShowLoadingPopup();
		GL.Inst.HttpNetMgr.GuildDiplomacyReqList(GuildDiplomacyReqListCallBack);
	}

	void GuildDiplomacyReqListCallBack(CommonCBData cbData) {
		if (GL.Inst.CheckNTCommonCBData(cbData, GuildListErrorAlertCallBack) == true) {
			GL.Inst.HideLoadingPopup();

			ClearListItem();
			SetEmbassyListItem();
		}
	}

	/// <summary>
	/// Builds the embassy rows the same way as the guild list, without paging, buttons or row
	/// tracking, so UpdateUIData never refreshes these rows.
	/// </summary>
	void SetEmbassyListItem() {
		List<GuildData.DiplomacyReqData> dataList = m_GuildData.GetDiplomacyReqDataList();
		int dataCount = dataList == null ? 0 : dataList.Count;
		bool showList = dataCount > 0;

		m_EmbassyListUIObj.SetActive(showList);
		m_EmbassyScrollBarUIObj.SetActive(showList);

		if (dataCount == 0) {

			ShowMessageUI();
			return;
		}

		////////////////////////////////////////////////////////////////////////////////////

		GuildEmbassyListTitleUI embassyItemTitle = m_EmbassyItemTitleUIObj.GetComponent<GuildEmbassyListTitleUI>();
		// The embassy title is added once on its hidden object and configured before it is shown,
		// as with the guild title.
		if (embassyItemTitle == null) {
			m_EmbassyItemTitleUIObj.SetActive(false);

			embassyItemTitle = m_EmbassyItemTitleUIObj.AddComponent<GuildEmbassyListTitleUI>();
			embassyItemTitle.m_StretchXWidth = m_EmbassyItemPanel.baseClipRegion.z;
			embassyItemTitle.m_MyGuildData = m_MyGuildData;

			m_EmbassyItemTitleUIObj.SetActive(true);
		}

		////////////////////////////////////////////////////////////////////////////////////

		GameObject obj = null;
		Vector3 pos = Vector3.zero;
		GuildEmbassyListItemUI item = null;
		// The row pitch follows the same rule, using the embassy template's background scale and
		// collider height.
		float yScale = m_EmbassyItemBGSpriteObj.transform.localScale.y * m_EmbassyItemBGBoxCollider.size.y;

		for (int i = 0; i < dataCount; i++) {
			obj = GameObject.Instantiate(m_EmbassyItemSrcObj) as GameObject;
			obj.transform.parent = m_EmbassyItemSrcObj.transform.parent;
			obj.SetActive(false);

			pos = m_EmbassyItemSrcObj.transform.localPosition;
			pos.y = pos.y - (yScale * i);
			obj.transform.localPosition = pos;

			item = obj.AddComponent<GuildEmbassyListItemUI>();
			item.m_ContentsUI = this;
			item.m_StretchXWidth = m_EmbassyItemPanel.baseClipRegion.z;
			item.m_GuildData = m_GuildData;
			item.m_DiplomacyReqData = dataList[i];
			item.m_GuildCodeData = m_GuildCodeData;

			obj.SetActive(true);
		}

		m_EmbassyItemDraggablePanel.ResetPosition();
	}

	// 외교
	void RequestDiplomacyList() {
		// Dereferences m_MyGuildData, so this tab needs the player to be in a guild.
		GL.Inst.ShowLoadingPopup();
		// 자신이 속용대 길드의 길드원일 경우 속용대를 마스터 길드로 처리
		GL.Inst.HttpNetMgr.GuildDiplomacyList(m_MyGuildData.IsSlaveGuild ? m_MyGuildData.MasterGuildID : m_MyGuildData.GuildID, m_MyGuildData.IsSlaveGuild, GuildDiplomacyListCallBack);
	}

	void GuildDiplomacyListCallBack(CommonCBData cbData) {
		// No error callback is passed here, unlike the guild list and embassy requests, so a
		// failure does not close the popup through GuildListErrorAlertCallBack.
		if (GL.Inst.CheckNTCommonCBData(cbData)) {
			GL.Inst.HideLoadingPopup();

			// The first success creates the diplomacy view on the hidden state object and
			// configures it before it activates. Its width is the screen width less 40, matching
			// the list backgrounds. Later successes only refresh the existing view.
			if (m_PopupCommonDiplomacyUI == null) {
				m_DiplomacyStateUIObj.SetActive(false);

				m_PopupCommonDiplomacyUI = m_DiplomacyStateUIObj.AddComponent<PopupCommonDiplomacyUI>();
				m_PopupCommonDiplomacyUI.m_PopupPanel = m_GuildDiplomacyPopupPanel;
				m_PopupCommonDiplomacyUI.m_StretchXWidth = GL.Inst.UICameraScreenSize.x - 40.0f;
				m_PopupCommonDiplomacyUI.m_DiplomacyMenu = true;
			}
			else {
				m_PopupCommonDiplomacyUI.UpdateUIData();				
			}

			// Shown here, together with the history button, because ClearListItem hid both when
			// the tab was set.
			m_DiplomacyStateUIObj.SetActive(true);
			m_DiplomacyHistoryBtnObj.SetActive(true);
		}
	}

	// 의존
	void RequestDependencyList() {
		GL.Inst.ShowLoadingPopup();
		// The dependency tab is filled from the trade tax list request.
		GL.Inst.HttpNetMgr.GuildTradeTaxList(GuildTradeTaxListCallBack);
	}

	void GuildTradeTaxListCallBack(CommonCBData cbData) {
		// No error callback is passed here either, so a failure leaves the popup open.
		if (GL.Inst.CheckNTCommonCBData(cbData) == true) {
			GL.Inst.HideLoadingPopup();

			ClearListItem();
			SetDependencyListItem();
		}
	}

	/// <summary>
	/// Builds the dependency rows with the same hidden-template cloning and row pitch as the
	/// embassy list; these rows are not tracked either.
	/// </summary>
	void SetDependencyListItem() {

		List<GuildData.DependencyData> dataList = m_GuildData.GetDependencyDataList();
		int dataCount = dataList == null ? 0 : dataList.Count;
		bool showList = dataCount > 0;

		// 의존목록 UI
		m_DependencyListUIObj.SetActive(showList);
		m_DependencyScrollBarUIObj.SetActive(showList);

		if (dataCount == 0) {
			ShowMessageUI();
			return;
		}

		////////////////////////////////////////////////////////////////////////////////////

		GuildDependencyListTitleUI dependencyItemTitle = m_DependencyItemTitleUIObj.GetComponent<GuildDependencyListTitleUI>();
		// Added once on a hidden object and configured before it is shown, like the other titles.
		if (dependencyItemTitle == null) {
			m_DependencyItemTitleUIObj.SetActive(false);

			dependencyItemTitle = m_DependencyItemTitleUIObj.AddComponent<GuildDependencyListTitleUI>();
			dependencyItemTitle.m_StretchXWidth = m_DependencyItemPanel.baseClipRegion.z;
			dependencyItemTitle.m_MyGuildData = m_MyGuildData;

			m_DependencyItemTitleUIObj.SetActive(true);
		}

		////////////////////////////////////////////////////////////////////////////////////

		GameObject obj = null;
		Vector3 pos = Vector3.zero;
		GuildDependencyListItemUI item = null;
		// The pitch uses the dependency template's background scale and collider height.
		float yScale = m_DependencyItemBGSpriteObj.transform.localScale.y * m_DependencyItemBGBoxCollider.size.y;

		for (int i = 0; i < dataCount; i++) {
			obj = GameObject.Instantiate(m_DependencyItemSrcObj) as GameObject;
			obj.transform.parent = m_DependencyItemSrcObj.transform.parent;
			obj.SetActive(false);

			pos = m_DependencyItemSrcObj.transform.localPosition;
			pos.y = pos.y - (yScale * i);
			obj.transform.localPosition = pos;

			item = obj.AddComponent<GuildDependencyListItemUI>();
			item.m_ContentsUI = this;
			item.m_StretchXWidth = m_DependencyItemPanel.baseClipRegion.z;
			item.m_GuildData = m_GuildData;
			item.m_DependencyData = dataList[i];
			item.m_GuildCodeData = m_GuildCodeData;

			obj.SetActive(true);
		}

		m_DependencyItemDraggablePanel.ResetPosition();
	}

	///////////////////////////////////////////////////////////////////////////////////////////////////

	void DiplomacyTimer() {
		// Keeps at most one SimpleTimer on the guild title object while the diplomacy countdown is
		// above 0. That timer calls this method back every TIMELABEL_UPDATE_INTERVAL seconds, and
		// the GetComponent check stops a second timer from being added.
		if (m_MyGuildData == null) {
			return;
		}

		SimpleTimer simpleTimer = m_GuildItemTitleUIObj.GetComponent<SimpleTimer>();

		if (m_MyGuildData.DiplomacyRemainingSeconds > 0) {

			if (simpleTimer == null) {
				simpleTimer = m_GuildItemTitleUIObj.AddComponent<SimpleTimer>();
				simpleTimer.m_Interval = TIMELABEL_UPDATE_INTERVAL;
				simpleTimer.m_IgnoreTimeScale = false;
				simpleTimer.m_CallBack = DiplomacyTimer;
			}

		} else if (simpleTimer != null) {

			// When the countdown has reached 0 and a timer was still running, the popup leaves the
			// Diplomacy tab for the guild list before the timer is removed, so this branch runs
			// once per countdown.
			if (m_GuildDiplomacyPopup.ActiveTab == GLEnum.GuildDiplomacyType.Diplomacy) {
				m_GuildDiplomacyPopup.ActiveTab = GLEnum.GuildDiplomacyType.GuildList;
			}

			GameObject.Destroy(simpleTimer);
		}

		// Refreshes the title on every call, including each timer tick.
		m_GuildDiplomacyListTitleUI.UpdateUIData();
	}

	/// <summary>
	/// Picks the message by the popup's current tab. Embassy and Diplomacy share one text, and a
	/// tab not listed here leaves the label empty.
	/// </summary>
	void ShowMessageUI() {
		string messageString = string.Empty;

		switch (m_GuildDiplomacyPopup.ActiveTab) {
		case GLEnum.GuildDiplomacyType.GuildList:
			messageString = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.NoInfoGuildDataMessage);
			break;

		case GLEnum.GuildDiplomacyType.Embassy:
		case GLEnum.GuildDiplomacyType.Diplomacy:
			messageString = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.NoInfoGuildDiplomacyDataMessage);
			break;

		case GLEnum.GuildDiplomacyType.Dependency:
			messageString = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.NoInfoGuildDependencyDataMessage);
			break;

		}

		m_MessageLabel.text = messageString;
		m_MessageUIObj.SetActive(true);
	}

	///////////////////////////////////////////////////////////////////////////////////////////////////

	void GuildListErrorAlertCallBack(bool ok) {
		// The ok flag is ignored: any error alert ends with the loading popup hidden and the
		// diplomacy popup closed.
		GL.Inst.HideLoadingPopup();
		m_GuildDiplomacyPopup.ClosePopup();
	}

	///////////////////////////////////////////////////////////////////////////////////////////////////

	// 길드 목록 버튼 UI
	void OnPrevClick() {
		// Steps back one page and reloads; on page 0 it only shows a message. The index changes
		// before the response arrives.
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		if (m_CurrPageIndex > 0) {
			--m_CurrPageIndex;
			RequestGuildList();
		} else {
			GL.Inst.ShowInstantMessage(GLEnum.MessageStringType.NoInfoPrevMessage);
		}
	}

	void OnNextClick() {
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		// The page count is the total divided by the page size, rounded up. For example, 45 guilds
		// at 20 per page give 3 pages with last index 2, so Next works only from pages 0 and 1.
		long lastPageIndex = (long)System.Math.Ceiling((double)m_TotalGuildCount / (double)m_CountPerPage);

		if (m_CurrPageIndex < lastPageIndex - 1) {
			++m_CurrPageIndex;
			RequestGuildList();
		} else {
			GL.Inst.ShowInstantMessage(GLEnum.MessageStringType.NoInfoNextMessage);
		}
	}

	/// <summary>
	/// Jumps to page 0 unless the list is already on it.
	/// </summary>
	void OnPrevEndClick() {
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		if (m_CurrPageIndex != 0) {
			m_CurrPageIndex = 0;
			RequestGuildList();
		} else {
			GL.Inst.ShowInstantMessage(GLEnum.MessageStringType.NoInfoPrevMessage);
		}
	}

	void OnNextEndClick() {
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		// Uses the same page count, so with 45 guilds at 20 per page it jumps to index 2 unless
		// the list is already there.
		long lastPageIndex = (long)System.Math.Ceiling((double)m_TotalGuildCount / (double)m_CountPerPage);

		if (m_CurrPageIndex != lastPageIndex - 1) {
			m_CurrPageIndex = lastPageIndex - 1;
			RequestGuildList();
		} else {
			GL.Inst.ShowInstantMessage(GLEnum.MessageStringType.NoInfoNextMessage);
		}
	}

	/// <summary>
	/// Opens a text input limited to the guild name length range and the name filter;
	/// GuildNameInputCallBack sends the query.
	/// </summary>
	void OnSearchClick() {
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		InputPopup inputPopup = GL.Inst.PopupMgr.ShowPopup<InputPopup>();
		inputPopup.InputTitle = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildName);
		inputPopup.MinCharCount = m_GuildCodeData.MinCharGuildName;
		inputPopup.MaxCharCount = m_GuildCodeData.MaxCharGuildName;
		inputPopup.FilterText = DM.Inst.ManageData.NameFilterText;
		inputPopup.DefaultValue = string.Empty; 
		inputPopup.IsPassword = false;
		inputPopup.InputEndingCallBack = GuildNameInputCallBack;
	}

	void OnSearchEndClick(){
		GL.Inst.SoundMgr.PlayGlobalSound (GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		
		// Returns to the paged list from the guild list data m_GuildData already holds, without a
		// new request and keeping m_CurrPageIndex.
		ClearListItem();
		SetGuildListItem(false);
	}

	/// <summary>
	/// A cancelled input sends nothing.
	/// </summary>
	void GuildNameInputCallBack(bool inputOK, string inputString){
		if(inputOK == false){
			return;
		}

		GL.Inst.ShowLoadingPopup();
		GL.Inst.HttpNetMgr.GuildSearchList(inputString, GuildSearchListCallBack);
	}

	void GuildSearchListCallBack(CommonCBData cbData){
		if (GL.Inst.CheckNTCommonCBData(cbData)) {
			GL.Inst.HideLoadingPopup();

			// An empty result keeps the current list on screen and shows a message instead of an
			// empty search view.
			if (m_GuildData.GetGuildSearchDataList().Count > 0) {
				ClearListItem();
				SetGuildListItem(true);
			} else {
				GL.Inst.ShowInstantMessage(GLEnum.MessageStringType.NoInfoGuildSearchDataMessage);
			}
		}
	}

	void OnMyGuildClick() {
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		// 소속 길드 확인, 길드 순위 정보 확인
		if (!m_GuildData.HasJoinedGuild) {
			// 소속 길드 정보가 없음
			GL.Inst.ShowInstantMessage(GLEnum.MessageStringType.NoInfoMyGuildDataMessage);
			return;
		}

		// A rank of 0 or less is treated as having no ranking.
		if (m_MyGuildData.Ranking <= 0) {
			GL.Inst.ShowInstantMessage(GLEnum.MessageStringType.NoInfoMyGuildRankingMessage);
			return;
		}

		// Finds the zero-based page that holds the rank: rank 45 at 20 per page gives ceil(2.25) −
		// 1 = 2.
		long myGuildLastPageIndex = (long)System.Math.Ceiling((double)m_MyGuildData.Ranking / (double)m_CountPerPage) - 1;

		// If the list is already on that page it scrolls now; otherwise it loads the page, and
		// SetGuildListItem scrolls once the rows are built.
		if (m_CurrPageIndex == myGuildLastPageIndex) {
			FindMyGuildItem();
		} else {
			m_CurrPageIndex = myGuildLastPageIndex;
			m_IsFindingMyGuildItem = true;
			RequestGuildList();
		}
	}

	void FindMyGuildItem() {
		// The row offset is worked out as in the overload that takes a list entry and is divided
		// by the rows per page. With rank 45, page index 2 and 20 per page, that gives
		// 4 / 20 = 0.2.
		long rankOffsetPos = m_MyGuildData.Ranking - (m_CurrPageIndex * m_CountPerPage) - 1;
		float currPageYPos = (float)rankOffsetPos / m_CountPerPage;
		
		// Continues with the content fraction: a clip height of 400 over a content height of 1000
		// gives 0.4 × 0.2 = 0.08, so the scroll bar value becomes 0.28.
		Vector3 wholePanelSize = NGUIMath.CalculateAbsoluteWidgetBounds(m_GuildItemPanelObj.transform).size;
		Vector4 clipPanelSize = m_GuildItemPanel.baseClipRegion;
		float nextPageYPos = Mathf.Clamp01(clipPanelSize.w / wholePanelSize.y) * rankOffsetPos / m_CountPerPage;
		m_GuildItemDraggablePanel.verticalScrollBar.value = currPageYPos + nextPageYPos;
	}

	void OnHistoryClick() {
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		// The history popup receives the player's guild data as its base.
		GuildHistoryPopup popup = GL.Inst.PopupMgr.ShowPopup<GuildHistoryPopup>();
		popup.m_GuildMasterBaseData = m_MyGuildData;
	}
}
