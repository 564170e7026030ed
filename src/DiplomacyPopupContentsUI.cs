/*
 * A scrollable list panel for the diplomacy popup with four tabs: trade list, trade promotions,
 * family and community board. Setting ActiveTab clears the panel and fills it by cloning hidden
 * template rows (trade, promotion, board) or, for Family, by handing data to the RecyclerView base
 * class. Promotion and family lists are paged from the server: each request method checks a
 * loading flag and a page bound, and its callback stores page size and total, builds rows, then
 * advances the page index. OnDragFinished asks for the next page, and the public data fields must
 * be assigned before Start, which caches every child object the other methods use.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

//@UIPopup Diplomacy DiplomacyPopup DiplomacyPopupContentsUI DiplomacyPopupPanel
[AddComponentMenu("Project/Popup/DiplomacyPopup/DiplomacyPopupContentsUI")]
public class DiplomacyPopupContentsUI : RecyclerView
{
    /// <summary>
    /// Passed as the limit to StringUtil.GetCountString when the goods counter label is formatted.
    /// </summary>
    private const long MAX_COUNT = 9999;

    /// <summary>
    /// Assigned from outside before Start. FindGameObjects reads m_DiplomacyPopupPanel.depth, and
    /// most methods read m_DiplomacyPopup.ActiveTab.
    /// </summary>
    public DiplomacyPopup m_DiplomacyPopup = null;
    public UIPanel m_DiplomacyPopupPanel = null;

    /// <summary>
    /// GoodsCountUpdated tolerates a null m_TerritoryData, but trade, promotion and family building
    /// read it without a check.
    /// </summary>
    public TerritoryData m_TerritoryData = null;
    public UserInfoData m_UserInfoData = null;

    /// <summary>
    /// Decides whether the family manager button's new mark is shown when the Family tab opens; the
    /// manager button click sets it back to false.
    /// </summary>
    public bool m_IsNewFamily = false;

    /// <summary>
    /// Promotion paging state. Count per page and total stay 0 until the first response, so the
    /// page bound check is skipped for the first request.
    /// </summary>
    private bool m_IsTradePromoLoading = false;
    private int m_TradePromoIndex = 0;
    private int m_TradePromoCountPerPage = 0;
    private long m_TradePromotionCount = 0;

    /// <summary>
    /// Family paging state, used the same way as the promotion fields above.
    /// </summary>
    private bool m_IsFamilyListLoading = false;
    private int m_FamilyListIndex = 0;
    private int m_FamilyListCountPerPage = 0;
    private long m_FamilyListCount = 0;

    private GameObject m_ScrollBarUIObj = null;
    private GameObject m_ItemPanelObj = null;

    private GameObject m_InvitationUIObj = null;

    private GameObject m_MessageUIObj = null;
    private GameObject m_MessageBGSpriteObj = null;
    private GameObject m_MessageLabelObj = null;

    private GameObject m_TradeBoxUIObj = null;
    private GameObject m_TradeBoxLabelObj = null;

    private GameObject m_TradeItemSrcObj = null;
    private GameObject m_TradeItemBGSpriteObj = null;

    private GameObject m_TradePromoItemSrcObj = null;
    private GameObject m_TradePromoItemBGSpriteObj = null;

    private GameObject m_FamilyItemSrcObj = null;
    private GameObject m_FamilyItemBGSpriteObj = null;

    private GameObject m_BoardItemSrcObj = null;
    private GameObject m_BoardItemBGSpriteObj = null;

    private GameObject m_FamilyManagerBtnUIObj = null;
    private GameObject m_FamilyManagerBtnLabelObj = null;
    private GameObject m_FamilyNewMarkObj = null;

    private GameObject m_AllTradeBtnObj = null;
    private GameObject m_AllTradeBtnLabelObj = null;

    private UIPanel m_ItemPanel = null;
    private UIScrollView m_ItemDraggablePanel = null;

    private UISprite m_MessageBGSprite = null;
    private UILabel m_MessageLabel = null;

    private UILabel m_TradeBoxLabel = null;

    private UILabel m_FamilyManagerBtnLabel = null;
    private UILabel m_AllTradeBtnLabel = null;

    private BoxCollider m_TradeItemBGBoxCollider = null;
    private BoxCollider m_TradePromoItemBGBoxCollider = null;
    private BoxCollider m_FamilyItemBGBoxCollider = null;
    private BoxCollider m_BoardItemBGBoxCollider = null;

    /// <summary>
    /// Holds the trade row components so UpdateTradeListItem can refresh them without rebuilding.
    /// ClearListItem empties it together with the rows.
    /// </summary>
    private List<DiplomacyTradeItemUI> m_TradeItemUIList = null;

    /// <summary>
    /// True once the recycler view has been set up since the last ClearListItem. The first family
    /// page calls SetRecyclerView and later pages call UpdateRecyclerView.
    /// </summary>
    private bool m_IsFamilyListLoad = false;

    #region Base Function
    /// <summary>
    /// The list must exist before ClearListItem runs. FindGameObjects must come first because
    /// InitScripts, DoStretch and SetUIData use the objects it caches; the ActiveTab setter also
    /// uses them, so calling it before Start meets null fields.
    /// </summary>
    void Start()
    {
        m_TradeItemUIList = new List<DiplomacyTradeItemUI>();
        m_IsTradePromoLoading = false;
        m_IsFamilyListLoad = false;

        FindGameObjects();                
        InitScripts();
        DoStretch();
        SetUIData();
    }
    #endregion

    #region Get Set
    /// <summary>
    /// Write-only. It first hides every tab-specific element and destroys old rows, so each case
    /// only turns on what it needs.
    /// </summary>
    public GLEnum.DiplomacyType ActiveTab
    {
        set
        {
            m_FamilyManagerBtnUIObj.SetActive(value == GLEnum.DiplomacyType.Family);

            ClearListItem();

            m_TradeBoxUIObj.SetActive(false);
            m_AllTradeBtnObj.SetActive(false);

            switch (value)
            {
                case GLEnum.DiplomacyType.TradeList:
                {
                    m_TradeBoxUIObj.SetActive(true);
                    CheckAllTradeButtionUI();

                    // TerritoryNeighborListCallBack only hides the loading popup; the trade rows
                    // themselves are built by ResetTradeListItem.
                    RequestNeighborList();
                }
                break;

                case GLEnum.DiplomacyType.TradePromo:
                {
                    // Resetting to page 0 makes the bound check in RequestTradePromoList pass even
                    // with a stale total: at index 0 it tests total + perPage < perPage, which
                    // never holds for a total of zero or more.
                    m_TradePromoIndex = 0;
                    RequestTradePromoList();
                }
                break;

                case GLEnum.DiplomacyType.Family:
                {
                    // Clears the popup's own mark, while this panel's manager-button mark follows
                    // m_IsNewFamily.
                    m_DiplomacyPopup.NewFamilyMark(false);
                    m_FamilyNewMarkObj.SetActive(m_IsNewFamily);

                    m_FamilyListIndex = 0;
                    // Family data accumulates across pages, so it is cleared before page 0 is
                    // fetched again.
                    m_UserInfoData.ClearFamilyData();
                    RequestFamilyList();
                }
                break;

                case GLEnum.DiplomacyType.Community:
                {
                    // Built at once from DM.Inst.ManageData, with no network request.
                    SetBoardListItem();
                }
                break;
            }
        }
    }
    #endregion

    #region Global Function

    /// <summary>
    /// Public and also handed to each trade row as RequestNeighborListCallBack, so a row can
    /// trigger a fresh neighbor request.
    /// </summary>
    public void RequestNeighborList()
    {
        GL.Inst.ShowQLoadingPopup();
        GL.Inst.HttpNetMgr.TerritoryNeighborList(TerritoryNeighborListCallBack);
    }

    public void GoodsCountUpdated()
    {
        // A null territory shows a count of 0 instead of throwing.
        long goodsCount = (m_TerritoryData == null) ? 0 : m_TerritoryData.UIGoodsCount;
        m_TradeBoxLabel.text = string.Format(GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.TradeGoods), StringUtil.GetCountString(MAX_COUNT, goodsCount));
    }

    private void RequestTradePromoList()
    {
        // Drag events can arrive while a page is in flight; this flag drops them until the
        // callback clears it.
        if (m_IsTradePromoLoading)
        {
            return;
        }

        // Stops once the index passes the last page. With 20 per page and a total of 45: index 2
        // tests 65 < 60 and sends a request, while index 3 tests 65 < 80 and returns.
        if (m_TradePromotionCount > 0 && m_TradePromotionCount + m_TradePromoCountPerPage < m_TradePromoCountPerPage * (m_TradePromoIndex + 1))
        {
            return;
        }

        GL.Inst.ShowQLoadingPopup();
        // Cleared only in the success branch of TradePromoListCallBack. The failure path goes
        // through ErrorAlertCallBack, which closes the popup.
        m_IsTradePromoLoading = true;
        GL.Inst.HttpNetMgr.TradePromotionList(m_TradePromoIndex, TradePromoListCallBack);
    }

    /// <summary>
    /// Passed to FamilyPopup as DataChangeCallBack. ClearListItem resets m_IsFamilyListLoad, so the
    /// reloaded first page sets the recycler view up again.
    /// </summary>
    private void FamilyReqReload()
    {
        ClearListItem();

        m_FamilyListIndex = 0;
        m_UserInfoData.ClearFamilyData();

        RequestFamilyList();
    }

    private void RequestFamilyList()
    {
        if (m_IsFamilyListLoading)
        {
            return;
        }

        if (m_FamilyListCount > 0 && m_FamilyListCount + m_FamilyListCountPerPage < m_FamilyListCountPerPage * (m_FamilyListIndex + 1))
        {
            return;
        }

        GL.Inst.ShowQLoadingPopup();
        m_IsFamilyListLoading = true;
        // The first argument is the item offset. Before any response the count per page is 0, so
        // page 0 asks from offset 0.
        GL.Inst.HttpNetMgr.FamilyList(m_FamilyListCountPerPage * m_FamilyListIndex, m_FamilyListIndex, FamilyListCallBack);
    }


    /// <summary>
    /// Page size and total are stored before SetFamilyListItem because that method compares the
    /// loaded count with the total. The index is advanced only afterwards.
    /// </summary>
    private void FamilyListCallBack(CommonCBData cbData)
    {
        if (GL.Inst.CheckNTCommonCBData(cbData, ErrorAlertCallBack) == true)
        {
            GL.Inst.HideLoadingPopup();
            
            FamilyListCBData data = cbData as FamilyListCBData;
            
            m_FamilyListCountPerPage    = data.CountPerPage;
            m_FamilyListCount           = data.FamilyCount;

            SetFamilyListItem();

            m_FamilyListIndex++;
            m_IsFamilyListLoading = false;
        }
    }

    /// <summary>
    /// Rebuilds the rows from m_TerritoryData only while the trade list tab is showing; on other
    /// tabs it does nothing.
    /// </summary>
    public void ResetTradeListItem()
    {
        if (m_DiplomacyPopup.ActiveTab == GLEnum.DiplomacyType.TradeList)
        {
            ClearListItem();            
            SetTradeListItem();
        }        
    }

    /// <summary>
    /// Refreshes the existing rows in place, keeping scroll position and animations.
    /// </summary>
    public void UpdateTradeListItem()
    {
        if (m_DiplomacyPopup.ActiveTab == GLEnum.DiplomacyType.TradeList)
        {
            foreach (DiplomacyTradeItemUI itemUI in m_TradeItemUIList)
            {
                itemUI.UpdateItemUIState();
            }
        }
    }

    /// <summary>
    /// The foreach casts every element of ViewItemUIDataList to DiplomacyFamilyItemUI, which holds
    /// because only the Family tab fills the recycler view. Each matching row has its bonus count
    /// zeroed and is redrawn.
    /// </summary>
    public void UpdateFamilyListItem(long familyID)
    {
        if (m_DiplomacyPopup.ActiveTab == GLEnum.DiplomacyType.Family)
        {
            foreach (DiplomacyFamilyItemUI itemUI in ViewItemUIDataList)
            {
                if(itemUI.m_FamilyData.UserID == familyID)
                {
                    itemUI.m_FamilyData.BonusDiaCount = 0;
                    itemUI.SetUpdateUIData();
                }
            }
        }
    }

    #endregion

    #region Local Function
    /// <summary>
    /// The child paths are fixed. A missing child makes .gameObject throw, and Start then stops
    /// before any other setup.
    /// </summary>
    private void FindGameObjects()
    {
        m_ScrollBarUIObj    = transform.Find("Anchor_TR/Offset/ScrollBarUI").gameObject;
        m_ItemPanelObj      = transform.Find("Anchor_TL/Offset/ItemPanel").gameObject;

        m_InvitationUIObj   = transform.Find("Anchor_TL/Offset/InvitationUI").gameObject;
        
        m_MessageUIObj      = transform.Find("Anchor_TM/Offset/MessageUI").gameObject;
        m_MessageBGSpriteObj= m_MessageUIObj.transform.Find("BGSprite").gameObject;
        m_MessageLabelObj   = m_MessageUIObj.transform.Find("LabelOffset/MessageLabel").gameObject;

        m_TradeBoxUIObj     = transform.Find("Anchor_TR/Offset/TradeBoxUI").gameObject;
        m_TradeBoxLabelObj  = m_TradeBoxUIObj.transform.Find("LabelOffset/TradeCounterLabel").gameObject;

        m_TradeItemSrcObj     = m_ItemPanelObj.transform.Find("TradeItemUI").gameObject;
        m_TradeItemBGSpriteObj = m_TradeItemSrcObj.transform.Find("BGSprite").gameObject;

        m_TradePromoItemSrcObj = m_ItemPanelObj.transform.Find("TradePromoItemUI").gameObject;
        m_TradePromoItemBGSpriteObj = m_TradePromoItemSrcObj.transform.Find("BGSprite").gameObject;

        m_FamilyItemSrcObj = m_ItemPanelObj.transform.Find("FamilyItemUI").gameObject;
        m_FamilyItemBGSpriteObj = m_FamilyItemSrcObj.transform.Find("BGSprite").gameObject;

        m_BoardItemSrcObj = m_ItemPanelObj.transform.Find("BoardItemUI").gameObject;
        m_BoardItemBGSpriteObj = m_BoardItemSrcObj.transform.Find("BGSprite").gameObject;

        m_FamilyManagerBtnUIObj = transform.Find("Anchor_TR/Offset/ButtonUI/FamilyManager").gameObject;
        m_FamilyManagerBtnLabelObj = m_FamilyManagerBtnUIObj.transform.Find("LabelOffset/BtnLabel").gameObject;
        m_FamilyNewMarkObj = m_FamilyManagerBtnUIObj.transform.Find("NewMark").gameObject;

        m_AllTradeBtnObj    = transform.Find("Anchor_TR/Offset/ButtonUI/AllTrade").gameObject;
        m_AllTradeBtnLabelObj = m_AllTradeBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;

        m_ItemPanel         = m_ItemPanelObj.GetComponent<UIPanel>();
        m_ItemDraggablePanel= m_ItemPanelObj.GetComponent<UIScrollView>();

        m_MessageBGSprite   = m_MessageBGSpriteObj.GetComponent<UISprite>();
        m_MessageLabel      = m_MessageLabelObj.GetComponent<UILabel>();

        m_TradeBoxLabel     = m_TradeBoxLabelObj.GetComponent<UILabel>();

        m_FamilyManagerBtnLabel = m_FamilyManagerBtnLabelObj.GetComponent<UILabel>();
        m_AllTradeBtnLabel      = m_AllTradeBtnLabelObj.GetComponent<UILabel>();		

        m_TradeItemBGBoxCollider = m_TradeItemBGSpriteObj.GetComponent<BoxCollider>();
        m_TradePromoItemBGBoxCollider = m_TradePromoItemBGSpriteObj.GetComponent<BoxCollider>();
        m_FamilyItemBGBoxCollider = m_FamilyItemBGSpriteObj.GetComponent<BoxCollider>();
        m_BoardItemBGBoxCollider = m_BoardItemBGSpriteObj.GetComponent<BoxCollider>();

        // Keeps the clipped item panel drawn one level above the popup panel.
        m_ItemPanel.depth = m_DiplomacyPopupPanel.depth + 1;

        // The templates stay inactive and every visible row is a clone, which ClearListItem
        // depends on when it destroys children.
        m_TradeItemSrcObj.SetActive(false);
        m_TradePromoItemSrcObj.SetActive(false);
        m_FamilyItemSrcObj.SetActive(false);
        m_BoardItemSrcObj.SetActive(false);

        m_TradeBoxUIObj.SetActive(false);
        m_AllTradeBtnObj.SetActive(false);

        // This hook is what drives paging for the promotion and family tabs.
        m_ItemDraggablePanel.onDragFinished = OnDragFinished;

        GoodsCountUpdated();
    }

    /// <summary>
    /// The handlers are named by string, so OnFamilyManagerBtnClick and OnAllTradeBtnClick must
    /// keep these names.
    /// </summary>
    private void InitScripts()
    {
        GL.Inst.InstallButtonMsg(m_FamilyManagerBtnUIObj, gameObject, "OnFamilyManagerBtnClick");
        GL.Inst.InstallButtonMsg(m_AllTradeBtnObj, gameObject, "OnAllTradeBtnClick");
    }

    /// <summary>
    /// On a 1280-wide UI camera the clip region becomes 1190 wide with centre x 595, spanning 0 to
    /// 1190. The message background is 1220 wide and the label 1180.
    /// </summary>
    private void DoStretch()
    {
        float screenXWidth = GL.Inst.UICameraScreenSize.x;

        Vector4 baseClipRegion = m_ItemPanel.baseClipRegion;
        baseClipRegion.z = screenXWidth - 90f;
        baseClipRegion.x = baseClipRegion.z / 2f;
        m_ItemPanel.baseClipRegion = baseClipRegion;

        GL.Inst.StretchUIWidget(m_MessageBGSprite, screenXWidth - 60f);
        GL.Inst.StretchUIWidget(m_MessageLabel, screenXWidth - 100f);
    }

    private void SetUIData()
    {
        m_FamilyManagerBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.FamilyManager);
        m_AllTradeBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.AllTrade);
    }
		
	/// <summary>
	/// When the all-trade button is visible, the trade counter box moves left to x = -425 to leave
	/// room for it; otherwise it sits at -235.
	/// </summary>
	private void CheckAllTradeButtionUI()
	{
		bool isAllTradeUI   = m_TerritoryData.IsAllTradeTechComplete;
        m_AllTradeBtnObj.SetActive(isAllTradeUI);

		Vector3 tradeBoxUIPos = m_TradeBoxUIObj.transform.localPosition;

		tradeBoxUIPos.x = isAllTradeUI ? -425 : -235;
		
		m_TradeBoxUIObj.transform.localPosition = tradeBoxUIPos;
	}

    /// <summary>
    /// Hides the scroll bar, item panel, message and invitation UI. Each list builder or message
    /// method turns back on only what it needs.
    /// </summary>
    private void ClearListItem()
    {
        // Destroys the rows; the hidden templates are inactive, so GL.DestroyChildren keeps them.
        GL.Inst.DestroyChildren(m_ItemPanelObj.transform);

        m_TradeItemUIList.Clear();

        // Forces the next family page to set the recycler view up again, since its rows were just
        // destroyed.
        m_IsFamilyListLoad = false;

        m_ScrollBarUIObj.SetActive(false);
        m_ItemPanelObj.SetActive(false);

        m_MessageUIObj.SetActive(false);
        m_InvitationUIObj.SetActive(false);
    }

    /// <summary>
    /// Row spacing is the template background's y scale times its collider height. With scale 1 and
    /// height 120, row i sits 120 × i below the template.
    /// </summary>
    private void SetTradeListItem()
    {
        List<KingdomData.NeighborLandData> neighborList = m_TerritoryData.GetNeighborKLandDataList();
        // May shrink the list to a single targeted territory, or to none, before the count is
        // taken.
        CheckTargetTerritory(neighborList);

        int itemCount = neighborList.Count;
        if (itemCount <= 0)
        {
            ShowMessageUI();
            return;
        }

        m_ScrollBarUIObj.SetActive(true);
        m_ItemPanelObj.SetActive(true);

        GameObject itemUIObj = null;

        Vector3 itemUILocalPos = Vector3.zero;
        DiplomacyTradeItemUI itemUI = null;
        float addLocalY = m_TradeItemBGSpriteObj.transform.localScale.y * m_TradeItemBGBoxCollider.size.y;

        for (int i = 0; i < itemCount; i++)
        {            
            // Each clone is kept inactive until its data and tweens are set, then enabled at the
            // end of the loop body.
            itemUIObj = GameObject.Instantiate(m_TradeItemSrcObj);
            itemUIObj.transform.parent = m_TradeItemSrcObj.transform.parent;
            itemUIObj.SetActive(false);

            itemUILocalPos = m_TradeItemSrcObj.transform.localPosition;
            itemUILocalPos.y -= addLocalY * i;
            itemUIObj.transform.localPosition = itemUILocalPos;

            itemUI = itemUIObj.AddComponent<DiplomacyTradeItemUI>();
            // Lets a row ask for a fresh neighbor list through this panel.
            itemUI.RequestNeighborListCallBack = RequestNeighborList;
            itemUI.m_StretchXWidth  = m_ItemPanel.baseClipRegion.z;
            itemUI.m_TerritoryData  = m_TerritoryData;
            itemUI.m_LandData       = neighborList[i];

            m_TradeItemUIList.Add(itemUI);

            UIWidget widget = itemUIObj.GetComponent<UIWidget>();
            if (widget != null)
            {
                widget.alpha = 0f;
                // Depth rises with the index and starts above the item panel's depth, so later
                // rows draw over earlier ones.
                widget.depth = i + m_ItemPanel.depth + 1;
                                
                TweenScale tweenScale = itemUIObj.AddComponent<TweenScale>();
                tweenScale.from = new Vector3(0.8f, 0.8f, 1f);
                tweenScale.to = Vector3.one;
                tweenScale.duration = 0.3f;
                // Staggers the fade-in by 0.1 s per row, capped at 1 s: row 3 starts at 0.3 s, and
                // row 10 and beyond at 1 s.
                tweenScale.delay = Mathf.Min(0.1f * i, 1f);
                tweenScale.method = UITweener.Method.EaseIn;

                TweenAlpha tweenAlpha = itemUIObj.AddComponent<TweenAlpha>();
                tweenAlpha.from = 0f;
                tweenAlpha.to = 1f;
                tweenAlpha.duration = 0.3f;
                tweenAlpha.delay = Mathf.Min(0.1f * i, 1f);
                tweenAlpha.method = UITweener.Method.EaseIn;
            }

            itemUIObj.SetActive(true);
        }

        // Scrolls back to the top because the whole list was rebuilt.
        m_ItemDraggablePanel.ResetPosition();
    }
	
	/// <summary>
	/// Called once per family page; it feeds the full accumulated list to the recycler view each
	/// time.
	/// </summary>
	private void SetFamilyListItem()
    {
        List<KingdomData.FamilyData> familyDataList = m_UserInfoData.GetFamilyLandDataList();
        // Only once every server entry has arrived are placeholder entries appended. With a total
        // of 3 and an item count of 2.0, the list grows to 5. With a total of 0 and an item count
        // of 0, it stays empty and the message is shown.
        if(familyDataList.Count == m_FamilyListCount)
        {
            int maxEmptyFamliyCount = (int)Math.Floor(m_TerritoryData.GetItemUsingCount(GLEnum.ShopItemType.FamilyLineCount, false));
            for (int i = 0; i < maxEmptyFamliyCount; i++) { familyDataList.Add(new KingdomData.FamilyData(i)); }
        }

		int itemCount = familyDataList.Count;
        if (itemCount <= 0)
        {
            ShowMessageUI();
            return;
        }

        // Sorting uses FamilyData's own comparison, which places the placeholders among the real
        // entries.
        familyDataList.Sort();

        // The first page after a clear builds the recycler view; later pages only update it with
        // the longer list.
        if (!m_IsFamilyListLoad)
        {
            m_IsFamilyListLoad = true;
            SetRecyclerView<KingdomData.FamilyData, DiplomacyFamilyItemUI>(m_ItemPanelObj, m_FamilyItemSrcObj, m_ItemPanel.baseClipRegion.w, m_FamilyItemBGBoxCollider.size.y, familyDataList);
        }
        else
        {
            UpdateRecyclerView<KingdomData.FamilyData, DiplomacyFamilyItemUI>(familyDataList, false);
        }
    }

    /// <summary>
    /// Called by the base class to bind data to a recycled row. Only the Family tab binds anything;
    /// other tabs leave the row untouched.
    /// </summary>
    protected override void SetViewUIData<T, U>(U itemUIObj, T itemDataObj)
    {
        GLEnum.DiplomacyType activeTab = m_DiplomacyPopup.ActiveTab;

        switch (activeTab)
        {
            case GLEnum.DiplomacyType.Family:
                {
                    DiplomacyFamilyItemUI familyItemUI = itemUIObj as DiplomacyFamilyItemUI;
                    KingdomData.FamilyData FamilyData = itemDataObj as KingdomData.FamilyData;
                    
                    familyItemUI.m_ContentsUI   = this;
                    familyItemUI.m_StretchXWidth= m_ItemPanel.baseClipRegion.z;
                    familyItemUI.m_TerritoryData= m_TerritoryData;
                    familyItemUI.m_FamilyData   = FamilyData;                    
                }
                break;
        }
    }

    /// <summary>
    /// Base-class hook. Only the Family tab has a specific message; any other tab asks for the None
    /// string. The message and the scroll bar are shown as opposites.
    /// </summary>
    protected override void ShowEmptyMessageUI(bool isEmpty)
    {
        GLEnum.MessageStringType messageStringType = GLEnum.MessageStringType.None;

        GLEnum.DiplomacyType activeTab = m_DiplomacyPopup.ActiveTab;

        switch (activeTab)
        {
            case GLEnum.DiplomacyType.Family:       messageStringType = GLEnum.MessageStringType.NoInfoFamilyDataMessage; break;
        }

        m_MessageLabel.text = GL.Inst.LocalStringMgr.GetMessageString(messageStringType);

        m_MessageUIObj.SetActive(isEmpty);
        m_ScrollBarUIObj.SetActive(!isEmpty);
    }



    /// <summary>
    /// Forwards scroll changes to the recycler logic only on the Family tab, because the other tabs
    /// build their rows directly.
    /// </summary>
    protected override void OnScrollValueChange()
    {
        GLEnum.DiplomacyType activeTab = m_DiplomacyPopup.ActiveTab;

        switch (activeTab)
        {
            case GLEnum.DiplomacyType.Family: base.OnScrollValueChange(); break;
        }
    }

    /// <summary>
    /// The list holds every promotion received so far. The loop starts at count per page × index,
    /// so only the newest page gets rows and earlier rows stay.
    /// </summary>
    private void SetTradePromoListItem()
    {
        List<KingdomData.TradePromotionData> tradePromotionList = m_TerritoryData.GetTradePromoDataList();
        int itemCount = tradePromotionList.Count;
        if (itemCount <= 0)
        {
            ShowMessageUI();
            return;
        }

        m_ScrollBarUIObj.SetActive(true);
        m_ItemPanelObj.SetActive(true);

        GameObject itemUIObj = null;

        Vector3 itemUILocalPos = Vector3.zero;
        DiplomacyTradePromoItemUI itemUI = null;
        float addLocalY = m_TradePromoItemBGSpriteObj.transform.localScale.y * m_TradePromoItemBGBoxCollider.size.y;

        for (int i = m_TradePromoCountPerPage * m_TradePromoIndex, j = itemCount; i < j; i++)
        {
            itemUIObj = GameObject.Instantiate(m_TradePromoItemSrcObj);
            itemUIObj.transform.parent = m_TradePromoItemSrcObj.transform.parent;
            itemUIObj.SetActive(false);

            itemUILocalPos = m_TradePromoItemSrcObj.transform.localPosition;
            // Position and depth use the absolute index i. With 20 per page, row 25 sits 25
            // spacings below the template and starts its fade after the 1 s cap.
            itemUILocalPos.y -= addLocalY * i;
            itemUIObj.transform.localPosition = itemUILocalPos;

            itemUI = itemUIObj.AddComponent<DiplomacyTradePromoItemUI>();
            itemUI.m_ContentsUI         = this;
            itemUI.m_TradePromotionData = tradePromotionList[i];
            itemUI.m_StretchXWidth      = m_ItemPanel.baseClipRegion.z;

            UIWidget widget = itemUIObj.GetComponent<UIWidget>();
            if (widget != null)
            {
                widget.alpha = 0f;
                widget.depth = i + m_ItemPanel.depth + 1;

                TweenScale tweenScale = itemUIObj.AddComponent<TweenScale>();
                tweenScale.from = new Vector3(0.8f, 0.8f, 1f);
                tweenScale.to = Vector3.one;
                tweenScale.duration = 0.3f;
                tweenScale.delay = Mathf.Min(0.1f * i, 1f);
                tweenScale.method = UITweener.Method.EaseIn;

                TweenAlpha tweenAlpha = itemUIObj.AddComponent<TweenAlpha>();
                tweenAlpha.from = 0f;
                tweenAlpha.to = 1f;
                tweenAlpha.duration = 0.3f;
                tweenAlpha.delay = Mathf.Min(0.1f * i, 1f);
                tweenAlpha.method = UITweener.Method.EaseIn;
            }

            itemUIObj.SetActive(true);
        }

        // Only the first page resets the scroll, so appending later pages keeps the user's
        // position.
        if (m_TradePromoIndex == 0)
        {
            m_ItemDraggablePanel.ResetPosition();
        }
    }

    /// <summary>
    /// Builds rows the same way as the trade list, from common-board data held in
    /// DM.Inst.ManageData.
    /// </summary>
    private void SetBoardListItem()
    {
        List<ManageInfoData.BoardData> boardList = DM.Inst.ManageData.GetBoardList(GLEnum.ManageBoardType.Common);

        if (boardList.Count <= 0)
        {
            ShowMessageUI();
            return;
        }

        m_ScrollBarUIObj.SetActive(true);
        m_ItemPanelObj.SetActive(true);

        GameObject itemUIObj = null;

        Vector3 itemUILocalPos = Vector3.zero;
        DiplomacyBoardItemUI itemUI = null;
        float addLocalY = m_BoardItemBGSpriteObj.transform.localScale.y * m_BoardItemBGBoxCollider.size.y;

        for (int i = 0, j = boardList.Count; i < j; i++)
        {
            itemUIObj = GameObject.Instantiate(m_BoardItemSrcObj);
            itemUIObj.transform.parent = m_BoardItemSrcObj.transform.parent;
            itemUIObj.SetActive(false);

            itemUILocalPos = m_BoardItemSrcObj.transform.localPosition;
            itemUILocalPos.y -= addLocalY * i;
            itemUIObj.transform.localPosition = itemUILocalPos;

            itemUI = itemUIObj.AddComponent<DiplomacyBoardItemUI>();
            itemUI.m_ContentsUI = this;
            itemUI.m_StretchXWidth = m_ItemPanel.baseClipRegion.z;            
            itemUI.m_TerritoryData = m_TerritoryData;
            itemUI.m_BoardData = boardList[i];

            UIWidget widget = itemUIObj.GetComponent<UIWidget>();
            if (widget != null)
            {
                widget.alpha = 0f;
                widget.depth = i + m_ItemPanel.depth + 1;

                TweenScale tweenScale = itemUIObj.AddComponent<TweenScale>();
                tweenScale.from = new Vector3(0.8f, 0.8f, 1f);
                tweenScale.to = Vector3.one;
                tweenScale.duration = 0.3f;
                tweenScale.delay = Mathf.Min(0.1f * i, 1f);
                tweenScale.method = UITweener.Method.EaseIn;

                TweenAlpha tweenAlpha = itemUIObj.AddComponent<TweenAlpha>();
                tweenAlpha.from = 0f;
                tweenAlpha.to = 1f;
                tweenAlpha.duration = 0.3f;
                tweenAlpha.delay = Mathf.Min(0.1f * i, 1f);
                tweenAlpha.method = UITweener.Method.EaseIn;
            }

            itemUIObj.SetActive(true);
        }

        // Here the scroll reset is deferred to the end of the frame through PanelReset, instead of
        // being called directly as in the other builders.
        StartCoroutine(PanelReset());
    }

    IEnumerator PanelReset()
    {
        yield return new WaitForEndOfFrame();
        m_ItemDraggablePanel.ResetPosition();
    }

	/// <summary>
	/// Works out how far the content bounds lie outside the clip region after a drag. Only a
	/// negative y offset asks for another page; positive or zero does nothing. The request methods'
	/// guards decide whether a page is actually sent.
	/// </summary>
	private void OnDragFinished()
	{
		Vector3 constrainOffset = m_ItemDraggablePanel.panel.CalculateConstrainOffset(
														(Vector2)m_ItemDraggablePanel.bounds.min,
														(Vector2)m_ItemDraggablePanel.bounds.max);
		if (constrainOffset.y > 0f)
		{ 
			return;
		}
		else if (constrainOffset.y < 0f)
		{
			GLEnum.DiplomacyType activeTab = m_DiplomacyPopup.ActiveTab;

			switch (activeTab)
			{
				case GLEnum.DiplomacyType.TradePromo:   RequestTradePromoList(); break;
                case GLEnum.DiplomacyType.Family:       RequestFamilyList(); break;
			}
		}
	}

    /// <summary>
    /// A target ID of -1 leaves the list as it is. Any other ID shrinks it in place to the one
    /// matching territory, or to nothing, which then shows the no-trade message.
    /// </summary>
    private void CheckTargetTerritory(List<KingdomData.NeighborLandData> neighborList)
    {
        if (m_DiplomacyPopup.TargetTerritoryID == -1)
        {
            return;
        }

        KingdomData.NeighborLandData neighborData = null;

        foreach (KingdomData.NeighborLandData data in neighborList)
        {
            if (data.TerritoryID == m_DiplomacyPopup.TargetTerritoryID)
            {
                neighborData = data;
                break;
            }
        }

        neighborList.Clear();

        if (neighborData != null)
        {
            neighborList.Add(neighborData);
        }
    }

    /// <summary>
    /// Does not touch the scroll bar or item panel; callers reach here after ClearListItem has
    /// already hidden them.
    /// </summary>
    private void ShowMessageUI()
    {
        GLEnum.MessageStringType messageStringType = GLEnum.MessageStringType.None;

        GLEnum.DiplomacyType activeTab = m_DiplomacyPopup.ActiveTab;

        switch (activeTab)
        {
            case GLEnum.DiplomacyType.TradeList: messageStringType = GLEnum.MessageStringType.NoInfoTradeMessage; break;
            case GLEnum.DiplomacyType.TradePromo: messageStringType = GLEnum.MessageStringType.NoInfoTradePromoMessage; break;
            case GLEnum.DiplomacyType.Family: messageStringType = GLEnum.MessageStringType.NoInfoFamilyDataMessage; break;
            case GLEnum.DiplomacyType.Community: messageStringType = GLEnum.MessageStringType.NoInfoCommunityMessage; break;
        }

        m_MessageLabel.text = GL.Inst.LocalStringMgr.GetMessageString(messageStringType);
        m_MessageUIObj.SetActive(true);
    }
    #endregion

    #region Network CallBack
    /// <summary>
    /// Neighbor data is not read here; the trade rows are built by ResetTradeListItem.
    /// </summary>
    private void TerritoryNeighborListCallBack(CommonCBData cbData)
    {
        if (GL.Inst.CheckNTCommonCBData(cbData, ErrorAlertCallBack) == true)
        {
            GL.Inst.HideLoadingPopup();
        }
    }

    /// <summary>
    /// Stores the page size and total before SetTradePromoListItem uses them for its start index,
    /// then advances the page and releases the loading flag.
    /// </summary>
    private void TradePromoListCallBack(CommonCBData cbData)
    {
        if (GL.Inst.CheckNTCommonCBData(cbData, ErrorAlertCallBack) == true)
        {
            GL.Inst.HideLoadingPopup();

            TradePromotionListCBData data = cbData as TradePromotionListCBData;
            m_TradePromoCountPerPage    = data.CountPerPage;
            m_TradePromotionCount       = data.TradePromotionCount;

            SetTradePromoListItem();

            m_TradePromoIndex++;
            m_IsTradePromoLoading = false;
        }
    }

    /// <summary>
    /// Hides the new mark at once. FamilyPopup opens on its register tab when the config judges the
    /// last family request time as new, and on its list tab otherwise.
    /// </summary>
    private void OnFamilyManagerBtnClick()
    {
        m_IsNewFamily = false;
        m_FamilyNewMarkObj.SetActive(false);

        FamilyPopup popup = GL.Inst.PopupMgr.ShowPopup<FamilyPopup>();
        popup.ActiveTab = (DM.Inst.ConfigData.IsNewFamily(m_TerritoryData.LastReqFamilyTime)) ? GLEnum.FamilyType.FamilyRegister : GLEnum.FamilyType.FamilyList;
        // Lets FamilyPopup reload this panel's family list after it changes data.
        popup.DataChangeCallBack = new System.Action(FamilyReqReload);
    }

    private void OnAllTradeBtnClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
        GL.Inst.ShowLoadingPopup();
        GL.Inst.HttpNetMgr.AllTradeInfo(AllTradeInfoCallBack);
    }

    /// <summary>
    /// On success it hides the loading popup, refreshes the goods counter and shows the invitation
    /// UI.
    /// </summary>
    private void FBInvitationListCallBack(CommonCBData cbData)
    {
        if (GL.Inst.CheckNTCommonCBData(cbData, ErrorAlertCallBack) == true)
        {
            GL.Inst.HideLoadingPopup();
            GoodsCountUpdated();
            m_InvitationUIObj.SetActive(true);
        }
    }

    /// <summary>
    /// Passed with network checks in this class. It hides the loading popup and closes the whole
    /// diplomacy popup, so an error never leaves the panel waiting.
    /// </summary>
    private void ErrorAlertCallBack(bool ok)
    {
        GL.Inst.HideLoadingPopup();
        m_DiplomacyPopup.ClosePopup();        
    }

    private void AllTradeInfoCallBack(CommonCBData cbData)
    {
        // Unlike the other callbacks, no error callback is passed here, so a failed check does not
        // close the diplomacy popup.
        if (GL.Inst.CheckNTCommonCBData(cbData) == true)
        {
            GL.Inst.HideLoadingPopup();

            AllTradeInfoCBData data = cbData as AllTradeInfoCBData;

            // AllTradePopup opens only when both the territory total and the trade count are above
            // zero; otherwise an alert says all-trade is unavailable.
            if (data.TerritoryTotalCount > 0 && data.AllTradeCount > 0)
            {
                AllTradePopup popup = GL.Inst.PopupMgr.ShowPopup<AllTradePopup>();
                popup.m_TerritoryTotalCount = data.TerritoryTotalCount;
                popup.m_AllTradeCount = data.AllTradeCount;
            }
            else
            {
                GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.AllTradeTitle, GLEnum.MessageStringType.AllTradeUnableMessage);
            }
        }
    }
    #endregion
}
