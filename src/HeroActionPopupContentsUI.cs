/*
 * Fills the hero list inside the hero action popup, using a recycler view that builds item UIs
 * from a data list. Switching tabs clears the panel and, at the end of the frame, rebuilds either
 * the management list of territory heroes or the dispatch list of dispatched and shrine-exploring
 * heroes. The management list needs territory summary data, which is fetched from the server once,
 * and the first visit to a dispatch tab first requests the hero list and then the dispatch list.
 * The owning popup routes territory data updates into the reset and update methods. When the
 * popup's TargetHiredID is set, the list scrolls to that hero and, for a hero in this territory,
 * opens its profile.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("Project/Popup/HeroActionPopup/HeroActionPopupContentsUI")]
public class HeroActionPopupContentsUI : RecyclerView
{
    private GameObject m_SortBtnObj = null;
    private GameObject m_SortBtnLabelObj = null;
    private GameObject m_AllExpBtnObj = null;
    private GameObject m_AllExpBtnLabelObj = null;
    private GameObject m_ScrollBarUIObj = null;
    private GameObject m_ItemPanelObj = null;
    private GameObject m_MessageUIObj = null;
    private GameObject m_MessageBGSpriteObj = null;
    private GameObject m_MessageLabelObj = null;
    private GameObject m_HeroItemSrcObj = null;
    private GameObject m_HeroItemBGSpriteObj = null;
    private GameObject m_HeroExpItemSrcObj = null;
    private GameObject m_DispatchItemSrcObj = null;
    private GameObject m_DispatchItemBGSpriteObj = null;

    private UILabel m_SortBtnLabel = null;
    private UILabel m_AllExpBtnLabel = null;
    private UIPanel m_ItemPanel = null;
    private UIScrollView m_ItemScrollView = null;
    private UISprite m_MessageBGSprite = null;
    private UILabel m_MessageLabel = null;
    private BoxCollider m_HeroItemBGBoxCollider = null;
    private BoxCollider m_DispatchItemBGBoxCollider = null;

    /// <summary>
    /// These flags tell whether the recycler view is already built for the current list: false
    /// makes the next fill call SetRecyclerView, and true makes it call UpdateRecyclerView. Every
    /// clear resets both.
    /// </summary>
    private bool m_IsHeroManageLoad = false;
    private bool m_IsDispatchLoad = false;
    private bool m_CanAllExplore = false;
    /// <summary>
    /// Set once the territory summary response arrives; until then, SetHeroManageListItem sends the
    /// request instead of building the list.
    /// </summary>
    private bool m_LoadTerrInfoData = false;
    /// <summary>
    /// Dispatch tabs request server data only on their first entry; later entries rebuild from
    /// local territory data.
    /// </summary>
    private bool m_IsDispatchListLoaded = false;

    private TerritorySimpleData m_TerritorySimpleData = null;
    /// <summary>
    /// Item height times item count for the current list; FocusToCurrentItem scrolls only when this
    /// exceeds the clip height.
    /// </summary>
    private float m_MaxPanelHeight = 0;

    /// <summary>
    /// These public links are set by the popup's InitScripts before Start runs.
    /// </summary>
    public HeroActionPopup m_HeroPopup = null;
    public UIPanel m_HeroPopupPanel = null;
    public TerritoryData m_TerritoryData = null;

    /// <summary>
    /// FindGameObjects depends on m_HeroPopupPanel, which must already be assigned.
    /// </summary>
    void Start()
    {
        m_CanAllExplore = false;
        m_LoadTerrInfoData = false;
        m_IsDispatchListLoaded = false;
        m_TerritorySimpleData = null;
        m_MaxPanelHeight = 0f;

        FindGameObjects();
        InitScripts();
        DoStretch();
    }

    public GLEnum.HeroActionType ActiveTab
    {
        set
        {
            // Both buttons start hidden, and only the management tab shows the sort button.
            m_SortBtnObj.SetActive(false);
            m_AllExpBtnObj.SetActive(false);

            switch (value)
            {
                case GLEnum.HeroActionType.Management:
                    m_SortBtnObj.SetActive(true);
                    // Clears the items now; the rebuild waits until the end of the frame through
                    // the coroutine.
                    ClearListItem(SetHeroManageListItem);
                    break;
                case GLEnum.HeroActionType.Dispatching:
                case GLEnum.HeroActionType.Dispatched:
                    // On the first entry the panel is cleared without a rebuild. The callback
                    // chain below only hides the loading popup and builds no list itself.
                    if (m_IsDispatchListLoaded == false)
                    {
                        ClearListItem();

                        m_IsDispatchListLoaded = true;

                        GL.Inst.ShowLoadingPopup();
                        GL.Inst.HttpNetMgr.TerritoryHeroList(TerritoryHeroListCallBack);
                    }
                    else
                    {
                        ClearListItem(SetDispatchListItem);
                    }
                    break;
                default:
                    break;
            }
        }
    }

    public void UpdateItemUIStates()
    {
        // Only the management tab holds HeroActionHeroItemUI items, so other tabs return before
        // the foreach casts each item to that type.
        GLEnum.HeroActionType popupTabState = m_HeroPopup.ActiveTab;

        if (popupTabState != GLEnum.HeroActionType.Management) return;

        foreach (HeroActionHeroItemUI itemData in ViewItemUIDataList)
        {
            if(itemData.m_HeroUnitData != null)
            {
                // Fetches the hero again by hired ID so the item shows current data; if the lookup
                // gives null, the item is skipped.
                itemData.m_HeroUnitData = m_TerritoryData.GetHeroData(itemData.m_HeroUnitData.HiredID);
            }
            
            if (itemData.m_HeroUnitData != null)
            {
                itemData.UpdateItemUIState();
            }
        }
    }

    /// <summary>
    /// Single-hero version of UpdateItemUIStates: it refreshes only the items whose hero matches
    /// heroHiredID.
    /// </summary>
    public void UpdateItemUIState(long heroHiredID)
    {
        GLEnum.HeroActionType popupTabState = m_HeroPopup.ActiveTab;

        if (popupTabState != GLEnum.HeroActionType.Management) return;

        foreach (HeroActionHeroItemUI itemData in ViewItemUIDataList)
        {
            if (itemData.m_HeroUnitData != null && itemData.m_HeroUnitData.HiredID == heroHiredID)
            {
                itemData.m_HeroUnitData = m_TerritoryData.GetHeroData(heroHiredID);

                if (itemData.m_HeroUnitData != null)
                {
                    itemData.UpdateItemUIState();
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds the list for the popup's current tab without clearing it, so a recycler view that
    /// is already built is updated in place.
    /// </summary>
    public void ResetHeroListItem()
    {
        var currTab = m_HeroPopup.ActiveTab;

        switch (currTab)
        {
            case (GLEnum.HeroActionType.Management):
                SetHeroManageListItem();
                break;
            case (GLEnum.HeroActionType.Dispatching):
            case (GLEnum.HeroActionType.Dispatched):
                SetDispatchListItem();
                break;
        }
    }

    /// <summary>
    /// Clears the list without scheduling a rebuild.
    /// </summary>
    public void ClearInfoData()
    {
        ClearListItem();
    }

    // 영지영웅 데이터 업데이트 처리를 위한 콜백
    public void ResetDispatchListItem()
    {
        // Picks the list by the current tab, the same way ResetHeroListItem does, so a dispatch
        // update received on the management tab rebuilds the hero list.
        GLEnum.HeroActionType popupTabState = m_HeroPopup.ActiveTab;

        switch (popupTabState)
        {
            case (GLEnum.HeroActionType.Management):
                SetHeroManageListItem();
                break;
            case (GLEnum.HeroActionType.Dispatching):
            case (GLEnum.HeroActionType.Dispatched):
                SetDispatchListItem();
                break;
        }
    }

    private void FindGameObjects()
    {
        m_SortBtnObj = transform.Find("Anchor_TR/Offset/ButtonUI/SortButton").gameObject;
        m_SortBtnLabelObj = m_SortBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
        m_AllExpBtnObj = transform.Find("Anchor_TR/Offset/ButtonUI/AllExpButton").gameObject;
        m_AllExpBtnLabelObj = m_AllExpBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
        m_ScrollBarUIObj = transform.Find("Anchor_TR/Offset/ScrollBarUI").gameObject;
        m_ItemPanelObj = transform.Find("Anchor_TL/Offset/ItemPanel").gameObject;
        m_MessageUIObj = transform.Find("Anchor_TM/Offset/MessageUI").gameObject;
        m_MessageBGSpriteObj = m_MessageUIObj.transform.Find("BGSprite").gameObject;
        m_MessageLabelObj = m_MessageUIObj.transform.Find("LabelOffset/MessageLabel").gameObject;
        m_HeroItemSrcObj = m_ItemPanelObj.transform.Find("HeroItemUI").gameObject;
        m_HeroItemBGSpriteObj = m_HeroItemSrcObj.transform.Find("BGSprite").gameObject;
        m_HeroExpItemSrcObj = m_ItemPanelObj.transform.Find("HeroExpItemUI").gameObject;
        m_DispatchItemSrcObj = m_ItemPanelObj.transform.Find("DispatchItemUI").gameObject;
        m_DispatchItemBGSpriteObj = m_DispatchItemSrcObj.transform.Find("BGSprite").gameObject;

        m_SortBtnLabel = m_SortBtnLabelObj.GetComponent<UILabel>();
        m_AllExpBtnLabel = m_AllExpBtnLabelObj.GetComponent<UILabel>();
        m_ItemPanel = m_ItemPanelObj.GetComponent<UIPanel>();
        m_ItemScrollView = m_ItemPanelObj.GetComponent<UIScrollView>();
        m_MessageBGSprite = m_MessageBGSpriteObj.GetComponent<UISprite>();
        m_MessageLabel = m_MessageLabelObj.GetComponent<UILabel>();
        m_HeroItemBGBoxCollider = m_HeroItemBGSpriteObj.GetComponent<BoxCollider>();
        m_DispatchItemBGBoxCollider = m_DispatchItemBGSpriteObj.GetComponent<BoxCollider>();

        // 원래 부모의 depth 보다 하나 큰 값을 설정한다.
        m_ItemPanel.depth = m_HeroPopupPanel.depth + 1;

        // The item templates stay hidden; they are passed to the recycler view as item sources.
        m_SortBtnObj.SetActive(false);
        m_AllExpBtnObj.SetActive(false);
        m_HeroItemSrcObj.SetActive(false);
        m_HeroExpItemSrcObj.SetActive(false);
        m_DispatchItemSrcObj.SetActive(false);
    }

    private void InitScripts()
    {
        m_AllExpBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.AllHeroExplore);
        m_SortBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.SortHero);

        // Clicks are routed by method name to OnAllExpBtnClick and OnSortBtnClick on this object.
        GL.Inst.InstallButtonMsg(m_AllExpBtnObj, gameObject, "OnAllExpBtnClick");
        GL.Inst.InstallButtonMsg(m_SortBtnObj, gameObject, "OnSortBtnClick");
    }

    private void DoStretch()
    {
        // 여기서는 타이틀바의 길이에 맞춰서 늘려준다.
        float width = GL.Inst.UICameraScreenSize.x;
        // clipping에 파라미터를 넘겨준다.
        var panelClipRange = m_ItemPanel.baseClipRegion;
        // With a screen width of 1280, the clip width is 1200 and the center x is 600, so the left
        // edge of the region sits at local x 0.
        panelClipRange.z = width - 80.0f;
        panelClipRange.x = panelClipRange.z / 2.0f;
        m_ItemPanel.baseClipRegion = panelClipRange;

        // The message background is 60 narrower than the screen and its label is 100 narrower.
        GL.Inst.StretchUIWidget(m_MessageBGSprite, width - 60.0f);
        GL.Inst.StretchUIWidget(m_MessageLabel, width - 100.0f);
    }

    private void SetAllExploreUIData()
    {
        // Exactly one of the two buttons is shown, chosen by whether the all-explore tech is
        // complete.
        m_AllExpBtnObj.SetActive(m_TerritoryData.IsAllExploreTechComplete);
        m_SortBtnObj.SetActive(!m_TerritoryData.IsAllExploreTechComplete);
    }

    private void ClearListItem()
    {
        GL.Inst.DestroyChildren(m_ItemPanelObj.transform);
        // Resetting the load flags makes the next fill build a new recycler view instead of
        // updating the old one.
        m_IsHeroManageLoad = false;
        m_IsDispatchLoad = false;
        m_ScrollBarUIObj.SetActive(false);
        m_ItemPanelObj.SetActive(false);
        m_MessageUIObj.SetActive(false);
    }

    private void ClearListItem(Action m_ListCall)
    {
        GL.Inst.DestroyChildren(m_ItemPanelObj.transform);
        m_IsHeroManageLoad = false;
        m_IsDispatchLoad = false;
        m_ScrollBarUIObj.SetActive(false);
        m_ItemPanelObj.SetActive(false);
        m_MessageUIObj.SetActive(false);

        // Unity destroys objects after the current update, so the rebuild waits for the end of the
        // frame, when the old children are gone.
        StartCoroutine(CallListSetUI(m_ListCall));
    }

    private IEnumerator CallListSetUI(Action m_ListCall)
    {
        yield return new WaitForEndOfFrame();

        // A null action results in a clear only.
        if (m_ListCall != null)
        {
            m_ListCall();
        }
    }

    private void GetTerritoryInfoData()
    {
        // The callback hides this loading popup and then builds the list.
        GL.Inst.ShowQLoadingPopup();
        GL.Inst.HttpNetMgr.TerritoryHeroListAll(TerritoryHeroListAllCallBack);
    }

    private void TerritoryHeroListAllCallBack(CommonCBData cbData)
    {
        // If the check fails, nothing here changes, so m_LoadTerrInfoData stays false and the next
        // management fill sends the request again.
        if (GL.Inst.CheckNTCommonCBData(cbData))
        {
            GL.Inst.HideLoadingPopup();

            var resp = cbData as TerritoryHeroListAllCBData;

            m_TerritorySimpleData = resp.TerritorySimpleData;
            m_LoadTerrInfoData = true;

            SetHeroManageListItem();
        }
    }

    private void SetHeroManageListItem()
    {
        if (m_LoadTerrInfoData == false)
        {
            GetTerritoryInfoData();
            return;
        }

        List<TerritoryHeroData> heroUnitDataList;

        // A ready-only popup lists movable heroes. Otherwise it lists this territory's heroes
        // first and appends heroes from other territories.
        if (m_HeroPopup.IsOnlyReadyHero)
        {
            heroUnitDataList = m_TerritoryData.GetMovableHeroDataListWithOutCorpsMaster();
        }
        else
        {
            //현재 영지 영웅 추가
            heroUnitDataList = m_TerritoryData.GetTerritoryAllHeroDataList(m_TerritorySimpleData, false);

            //타영지 영웅 추가
            heroUnitDataList.AddRange(m_TerritoryData.GetTerritoryAllHeroDataList(m_TerritorySimpleData, true));
        }

        if (m_IsHeroManageLoad == false)
        {
            m_IsHeroManageLoad = true;

            SetRecyclerView<TerritoryHeroData, HeroActionHeroItemUI>(m_ItemPanelObj, m_HeroItemSrcObj, m_ItemPanel.baseClipRegion.w, m_HeroItemBGBoxCollider.size.y, heroUnitDataList);
        }
        else
        {
            UpdateRecyclerView<TerritoryHeroData, HeroActionHeroItemUI>(heroUnitDataList, false);
        }

        // findIndex ends at the last match. With no match it stays 0, so the list scrolls to the
        // top. For example, a target third in a list of 10 items of height 100 gives index 2 and a
        // total height of 1000.
        if (m_HeroPopup.TargetHiredID != -1)
        {
            int tmpIndex = 0;
            int findIndex = 0;
            foreach (var hero in heroUnitDataList)
            {
                if (hero != null && hero.HiredID == m_HeroPopup.TargetHiredID)
                {
                    findIndex = tmpIndex;
                }
                tmpIndex++;
            }
            m_MaxPanelHeight = m_HeroItemBGBoxCollider.size.y * heroUnitDataList.Count;
            StartCoroutine(FocusToCurrentItem(m_HeroItemBGBoxCollider.size.y, findIndex));
        }
    }

    private void SetDispatchListItem()
    {
        List<ExternalHeroData> externalHeroDataList = new List<ExternalHeroData>();
        // The Dispatching tab lists dispatch entries first and then shrine explorers; the
        // Dispatched tab lists only the entries GetDispatchDataList returns for false.
        bool isMine = m_HeroPopup.ActiveTab == GLEnum.HeroActionType.Dispatching;

        var dispatchDataList = m_TerritoryData.GetDispatchDataList(isMine);
        if (dispatchDataList.Count > 0)
        {
            foreach(var dispatchData in dispatchDataList)
            {
                externalHeroDataList.Add(dispatchData);
            }
        }
        if (isMine)
        {
            var shrineExpHeroDataList = m_TerritoryData.GetShirineExploreHeroList();
            if (shrineExpHeroDataList.Count > 0)
            {
                foreach(var shrineExpHeroData in shrineExpHeroDataList)
                {
                    externalHeroDataList.Add(shrineExpHeroData);
                }
            }
        }

        if (m_IsDispatchLoad == false)
        {
            m_IsDispatchLoad = true;
            SetRecyclerView<ExternalHeroData, HeroActionDispatchItemUI>(m_ItemPanelObj, m_DispatchItemSrcObj, m_ItemPanel.baseClipRegion.w, m_DispatchItemBGBoxCollider.size.y, externalHeroDataList);
        }
        else
        {
            UpdateRecyclerView<ExternalHeroData, HeroActionDispatchItemUI>(externalHeroDataList, false);
        }

        if(m_HeroPopup.TargetHiredID != -1)
        {
            int tmpIndex = 0;
            int findIndex = 0;
            foreach (var hero in externalHeroDataList)
            {
                if (hero != null && hero.HiredID == m_HeroPopup.TargetHiredID)
                {
                    findIndex = tmpIndex;
                }
                tmpIndex++;
            }
            m_MaxPanelHeight = m_DispatchItemBGBoxCollider.size.y * externalHeroDataList.Count;
            StartCoroutine(FocusToCurrentItem(m_DispatchItemBGBoxCollider.size.y, findIndex));
        }
    }

    private IEnumerator FocusToCurrentItem(float itemHeight, int itemIndex)
    {
        // Waits one frame so the recycler items exist and their bounds can be measured.
        yield return null;
        Vector4 panelClipRange = m_ItemPanel.baseClipRegion;
        Vector3 panelBoundsSize = NGUIMath.CalculateAbsoluteWidgetBounds(m_ItemPanelObj.transform).size;
        var itemPosition = itemHeight * itemIndex;

        // This centers the item in the clip. For example, with an item height of 100, a clip
        // height of 500 and index 7: 700 + (100 - 500) / 2 = 500. The value is then clamped to the
        // range from 0 to the content height minus the clip height.
        float centerOffset = (itemHeight - panelClipRange.w) / 2.0f;
        itemPosition += centerOffset;
        itemPosition = Mathf.Clamp(itemPosition, 0f, (panelBoundsSize.y - panelClipRange.w));

        // A list shorter than the clip cannot scroll, so it is left in place.
        if (panelClipRange.w < m_MaxPanelHeight)
        {
            m_ItemScrollView.MoveRelative(new Vector3(0, itemPosition, 0));
        }

        // On the management tab, a target hero who belongs to this territory gets its profile
        // popup opened half a second after the scroll.
        if (m_HeroPopup.ActiveTab == GLEnum.HeroActionType.Management)
        {
            TerritoryHeroData heroData = m_TerritoryData.GetHeroData(m_HeroPopup.TargetHiredID);
            if (heroData != null)
            {
                if (heroData.TerritoryID == m_TerritoryData.TerritoryID)
                {
                    yield return new WaitForSeconds(0.5f);

                    var popup = GL.Inst.PopupMgr.ShowPopup<HeroCardProfilePopup>();
                    popup.CurrentTerritoryData = m_TerritoryData;
                    popup.SelectedHeroUnitData = heroData;
                }
            }
        }

        // Cleared so that later rebuilds and updates do not scroll to the hero again.
        m_HeroPopup.TargetHiredID = -1;
    }

    protected override void SetViewUIData<T, U>(U itemUIObj, T itemDataObj)
    {
        // The recycler view calls this for each item. Casts are chosen by the current tab, so the
        // tab must match the kind of list that was built.
        switch (m_HeroPopup.ActiveTab)
        {
            case GLEnum.HeroActionType.Management:
                {
                    HeroActionHeroItemUI itemUI = itemUIObj as HeroActionHeroItemUI;
                    TerritoryHeroData itemData = itemDataObj as TerritoryHeroData;

                    itemUI.m_StretchXWidth = m_ItemPanel.baseClipRegion.z;
                    itemUI.m_ContentsUI = this;
                    itemUI.m_TerritoryData = m_TerritoryData;
                    itemUI.m_TerritorySimpleData = m_TerritorySimpleData;
                    itemUI.m_HeroUnitData = itemData;
                }
                break;
            case GLEnum.HeroActionType.Dispatching:
            case GLEnum.HeroActionType.Dispatched:
                {
                    HeroActionDispatchItemUI itemUI = itemUIObj as HeroActionDispatchItemUI;
                    ExternalHeroData itemData = itemDataObj as ExternalHeroData;

                    itemUI.m_StretchXWidth = m_ItemPanel.baseClipRegion.z;
                    itemUI.m_ContentsUI = this;
                    itemUI.m_TerritoryData = m_TerritoryData;
                    itemUI.m_ExternalHeroData = itemData;
                    // The as casts leave null in whichever of these two fields does not match the
                    // entry's concrete type.
                    itemUI.m_DispatchHeroData = itemData as DispatchHeroData;
                    itemUI.m_HeroShrineExpData = itemData as HeroShrineExpData;
                    itemUI.m_IsMine = m_HeroPopup.ActiveTab == GLEnum.HeroActionType.Dispatching;
                    break;
                }
            default:
                GL.Inst.DebugLogWarning("HeroActionPopupContentsUI::SetViewUIData Undefined Tab : " + m_HeroPopup.ActiveTab);
                break;
        }
    }

    protected override void ShowEmptyMessageUI(bool isEmpty)
    {
        // On an unknown tab the message type stays None. An empty list shows the message and hides
        // the scroll bar.
        GLEnum.MessageStringType messageStringType = GLEnum.MessageStringType.None;

        switch (m_HeroPopup.ActiveTab)
        {
            case GLEnum.HeroActionType.Management:
                messageStringType = GLEnum.MessageStringType.NoInfoHeroMessage;
                break;
            case GLEnum.HeroActionType.Dispatching:
                messageStringType = GLEnum.MessageStringType.NoInfoDispatchingHeroMessage;
                break;
            case GLEnum.HeroActionType.Dispatched:
                messageStringType = GLEnum.MessageStringType.NoInfoDispatchedHeroMessage;
                break;
        }

        m_MessageLabel.text = GL.Inst.LocalStringMgr.GetMessageString(messageStringType);
        m_MessageUIObj.SetActive(isEmpty);
        m_ScrollBarUIObj.SetActive(!isEmpty);
    }

    void OnAllExpBtnClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        // Opens the all-explore popup only when m_CanAllExplore is true; Start sets it to false.
        if (m_CanAllExplore)
        {
            GL.Inst.PopupMgr.ShowPopup<AllExplorePopup>();
        }
    }

    void OnSortBtnClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        var checkBoxItemList = new List<SelectBoxPopup.CheckBoxItem>();
        var sortOrderByRank = new SelectBoxPopup.CheckBoxItem("Icon_HeroRank", GLEnum.ButtonStringType.SortHeroRank, false);
        var sortOrderByLevel = new SelectBoxPopup.CheckBoxItem("Icon_HeroLv", GLEnum.ButtonStringType.SortHeroLevel, false);
        var sortOrderByType = new SelectBoxPopup.CheckBoxItem("Icon_UnitType", GLEnum.ButtonStringType.SortHeroType, false);
        var sortOrderByHeroAction = new SelectBoxPopup.CheckBoxItem("Icon_HeroAction", GLEnum.ButtonStringType.SortHeroAction, false);

        // Marks the saved sort order as checked; None is shown as sorting by rank.
        var currSortOrder = DM.Inst.ConfigData.GetSortOrder(GLEnum.SortOrderType.TerritoryHero);
        switch ((GLEnum.SortOrderTerritoryHero)currSortOrder)
        {
            case GLEnum.SortOrderTerritoryHero.None:
            case GLEnum.SortOrderTerritoryHero.HeroRank:
                sortOrderByRank.IsCheck = true;
                break;
            case GLEnum.SortOrderTerritoryHero.HeroLevel:
                sortOrderByLevel.IsCheck = true;
                break;
            case GLEnum.SortOrderTerritoryHero.HeroType:
                sortOrderByType.IsCheck = true;
                break;
            case GLEnum.SortOrderTerritoryHero.HeroActionSeq:
                sortOrderByHeroAction.IsCheck = true;
                break;
        }

        checkBoxItemList.Add(sortOrderByRank);
        checkBoxItemList.Add(sortOrderByLevel);
        checkBoxItemList.Add(sortOrderByType);
        checkBoxItemList.Add(sortOrderByHeroAction);

        List<SelectBoxPopup.CheckBoxItem> subList = null;

        // The two sub options, all territories and order by territory, are offered only on the
        // management tab of a popup not limited to ready heroes; otherwise the sub list is null.
        if (m_HeroPopup.IsOnlyReadyHero == false && m_HeroPopup.ActiveTab == GLEnum.HeroActionType.Management)
        {
            subList = new List<SelectBoxPopup.CheckBoxItem>();
            var subAllTerrNameCheck = new SelectBoxPopup.CheckBoxItem("Icon_AllKingdom", GLEnum.ButtonStringType.HeroAllTerritory, DM.Inst.ConfigData.ShowAllTerrHero);
            var subTerrOrderCheck = new SelectBoxPopup.CheckBoxItem("Icon_TerrRename", GLEnum.ButtonStringType.HeroOrderWithTerrOrder, DM.Inst.ConfigData.HeroOrderPriorityTerr);
            subList.Add(subAllTerrNameCheck);
            subList.Add(subTerrOrderCheck);
        }

        var popup = GL.Inst.PopupMgr.ShowPopup<SelectBoxPopup>();
        popup.m_TipString = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.SortHeroActionTipMessage);
        popup.m_CheckBoxItemList = checkBoxItemList;
        popup.m_SelectBoxCallback = SelectBoxPopupCallback;
        popup.m_SubCheckBoxItemList = subList;
        popup.m_SubSelectBoxCallback = SubSelectBoxPopupCallback;
    }

    void SelectBoxPopupCallback(List<int> selectList)
    {
        if (selectList != null)
        {
            if (selectList.Count > 0)
            {
                // The first selected index is saved as the sort order. Even an empty selection
                // leads to a full clear and an immediate rebuild, because the load flags were
                // reset.
                DM.Inst.ConfigData.SetSortOrder(GLEnum.SortOrderType.TerritoryHero, selectList[0]);
            }

            ClearListItem();

            switch (m_HeroPopup.ActiveTab)
            {
                case (GLEnum.HeroActionType.Management):
                    SetHeroManageListItem();
                    break;
                case (GLEnum.HeroActionType.Dispatching):
                case (GLEnum.HeroActionType.Dispatched):
                    SetDispatchListItem();
                    break;
            }
        }
    }

    void SubSelectBoxPopupCallback(List<int> selectList)
    {
        if (selectList != null)
        {
            // Index 0 is the first sub checkbox (all territories) and index 1 is the second (order
            // by territory), matching the order of subList.
            DM.Inst.ConfigData.ShowAllTerrHero = selectList.Contains(0);
            DM.Inst.ConfigData.HeroOrderPriorityTerr = selectList.Contains(1);

            ClearListItem();

            switch (m_HeroPopup.ActiveTab)
            {
                case (GLEnum.HeroActionType.Management):
                    SetHeroManageListItem();
                    break;
                case (GLEnum.HeroActionType.Dispatching):
                case (GLEnum.HeroActionType.Dispatched):
                    SetDispatchListItem();
                    break;
            }
        }
    }

    private void TerritoryHeroListCallBack(CommonCBData cbData)
    {
        if (GL.Inst.CheckNTCommonCBData(cbData))
        {
            // The dispatch list is requested only after the hero list succeeds; the loading popup
            // is hidden when the dispatch response passes its check.
            GL.Inst.HttpNetMgr.TerritoryDispatchList(TerritoryDispatchListCallBack);
        }
    }

    private void TerritoryDispatchListCallBack(CommonCBData cbData)
    {
        if (GL.Inst.CheckNTCommonCBData(cbData))
        {
            GL.Inst.HideLoadingPopup();
        }
    }
}
