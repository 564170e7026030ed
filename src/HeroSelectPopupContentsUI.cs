/*
 * Builds a recycler-view list of territory heroes inside the hero selection popup and handles the
 * player's pick. Start resolves child objects, wires the sort button, stretches the clip region to
 * the screen width and then builds the list. Building first requests the territory hero list from
 * the server; the callback stores the result and calls SetHeroManageListItem again to bind the
 * items. Each switch picks corps-commander items or ordinary hero items from the owning popup's
 * selection type. A pick stores the hero in m_SelectHeroData and closes the popup, except in
 * ArmUnit mode, where a hero with units needs confirmation and a server withdrawal first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("Project/Popup/HeroSelectPopup/HeroSelectPopupContentsUI")]
public class HeroSelectPopupContentsUI : RecyclerView
{
	// Public Members
    public HeroSelectPopup m_HeroSelectPopup = null;
	/// <summary>
	/// Read only in CorpsComdHero mode, where it is passed to
	/// GetTerritoryCorpsCommanderableHeroDataList to build the candidate list.
	/// </summary>
	public TerritoryHeroData m_CurSelectedHeroData = null;
	/// <summary>
	/// Must be assigned before Start, because FindGameObjects places the item panel one depth above
	/// this panel.
	/// </summary>
	public UIPanel m_PopupPanel = null;

    // Generated Member Instances
    public TerritoryData m_TerritoryData = null;

    // Game Objects
    private GameObject m_SortBtnObj = null;
    private GameObject m_SortBtnLabelObj = null;
    private GameObject m_ScrollBarUIObj = null;
    private GameObject m_ItemPanelObj = null;
    private GameObject m_MessageUIObj = null;
    private GameObject m_MessageBGSpriteObj = null;
    private GameObject m_MessageLabelObj = null;
    private GameObject m_HeroItemSrcObj = null;
    private GameObject m_HeroItemBGSpriteObj = null;
    private GameObject m_HeroCorpItemSrcObj = null;
    private GameObject m_HeroCorpItemBGSpriteObj = null;

    // Scripts
    private UILabel m_SortBtnLabel = null;
    private UIPanel m_ItemPanel = null;
    private UISprite m_MessageBGSprite = null;
    private UILabel m_MessageLabel = null;
    private BoxCollider m_HeroItemBGBoxCollider = null;
    private BoxCollider m_HeroCorpItemBGBoxCollider = null;

    #region Unity
    // Use this for initialization
    private void Start()
    {
        // Resetting both load flags means each Start fetches territory data again before building
        // items. m_SelectHeroData starts null, so the owner reads null unless a hero is actually
        // chosen.
        m_IsHeroManageLoad = false;
        m_LoadTerrInfoData = false;
        m_TerritorySimpleData = null;
        m_SelectHeroData = null;

        // The order matters. FindGameObjects resolves the references that InitScripts and
        // DoStretch use, and DoStretch sets baseClipRegion before SetUIData sizes the list and
        // items from it.
        FindGameObjects();
        InitScripts();
        DoStretch();
        SetUIData();
    }
    #endregion Unity

    public void UpdateItemUIStates()
    {
        // Refreshes each visible item from the territory's current data by its hired ID, so that
        // states such as troop counts show the latest values. Items without a hero, or whose hero
        // the territory no longer finds, are not redrawn.
        switch(m_HeroSelectPopup.m_HeroSelectionType)
        {
            // The foreach casts each entry of ViewItemUIDataList to this mode's item type, so an
            // item of the other type would throw InvalidCastException.
            case (GLEnum.HeroSelectionType.CorpsComdHero):
            {
                foreach(HeroCorpsSelectItemUI corpItem in this.ViewItemUIDataList)
                {
                    if(corpItem.m_HeroUnitData != null)
                    {
                        // The stale reference is swapped for the territory's current record with
                        // the same hired ID; a null result leaves the item unrefreshed below.
                        corpItem.m_HeroUnitData = m_TerritoryData.GetHeroData(corpItem.m_HeroUnitData.HiredID);
                    }

                    if (corpItem.m_HeroUnitData != null)
                    {
                        corpItem.UpdateItemUIState();
                    }
                }
            }
            break;

            default:
            {
                foreach (HeroSelectItemUI heroItem in this.ViewItemUIDataList)
                {
                    if (heroItem.m_HeroUnitData != null)
                    {
                        heroItem.m_HeroUnitData = m_TerritoryData.GetHeroData(heroItem.m_HeroUnitData.HiredID);
                    }

                    if (heroItem.m_HeroUnitData != null)
                    {
                        heroItem.UpdateItemUIState();
                    }
                }
            }
            break;
        }
    }
    
    /// <summary>
    /// Refreshes every visible item from the territory data by hired ID, in the same way as
    /// UpdateItemUIStates.
    /// </summary>
    public void UpdateItemUIState(long heroHiredID)
    {
        switch(m_HeroSelectPopup.m_HeroSelectionType)
        {
            case (GLEnum.HeroSelectionType.CorpsComdHero):
            {
                foreach(HeroCorpsSelectItemUI corpItem in this.ViewItemUIDataList)
                {
                    if(corpItem.m_HeroUnitData != null)
                    {
                        corpItem.m_HeroUnitData = m_TerritoryData.GetHeroData(corpItem.m_HeroUnitData.HiredID);
                    }

                    if (corpItem.m_HeroUnitData != null)
                    {
                        corpItem.UpdateItemUIState();
                    }
                }
            }
            break;

            default:
            {
                foreach (HeroSelectItemUI heroItem in this.ViewItemUIDataList)
                {
                    if (heroItem.m_HeroUnitData != null)
                    {
                        heroItem.m_HeroUnitData = m_TerritoryData.GetHeroData(heroItem.m_HeroUnitData.HiredID);
                    }

                    if (heroItem.m_HeroUnitData != null)
                    {
                        heroItem.UpdateItemUIState();
                    }
                }
            }
            break;
        }
    }

    /// <summary>
    /// Once the list has been built, this call goes to the UpdateRecyclerView branch of
    /// SetHeroManageListItem rather than rebuilding.
    /// </summary>
    public void ResetHeroListItem()
    {
        SetHeroManageListItem();
    }

    /// <summary>
    /// Each path is fixed relative to this object, so a missing child makes Find return null and
    /// the following .gameObject throw. The two item templates are deactivated at the end so they
    /// serve only as sources to clone.
    /// </summary>
    private void FindGameObjects()
    {
        m_SortBtnObj = this.transform.Find("Anchor_TR/Offset/ButtonUI/SortButton").gameObject;
        m_SortBtnLabelObj = m_SortBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
        m_ScrollBarUIObj = this.transform.Find("Anchor_TR/Offset/ScrollBarUI").gameObject;

        m_ItemPanelObj = this.transform.Find("Anchor_TL/Offset/ItemPanel").gameObject;

        m_MessageUIObj = this.transform.Find("Anchor_TM/Offset/MessageUI").gameObject;
        m_MessageBGSpriteObj = m_MessageUIObj.transform.Find("BGSprite").gameObject;
        m_MessageLabelObj = m_MessageUIObj.transform.Find("LabelOffset/MessageLabel").gameObject;

        m_HeroItemSrcObj = m_ItemPanelObj.transform.Find("HeroItemUI").gameObject;
        m_HeroItemBGSpriteObj = m_HeroItemSrcObj.transform.Find("BGSprite").gameObject;

        m_HeroCorpItemSrcObj = m_ItemPanelObj.transform.Find("HeroCorpItemUI").gameObject;
        m_HeroCorpItemBGSpriteObj = m_HeroCorpItemSrcObj.transform.Find("BGSprite").gameObject;

        m_SortBtnLabel = m_SortBtnLabelObj.GetComponent<UILabel>();
        m_ItemPanel = m_ItemPanelObj.GetComponent<UIPanel>();
        m_MessageBGSprite = m_MessageBGSpriteObj.GetComponent<UISprite>();
        m_MessageLabel = m_MessageLabelObj.GetComponent<UILabel>();
        m_HeroItemBGBoxCollider = m_HeroItemBGSpriteObj.GetComponent<BoxCollider>();
        m_HeroCorpItemBGBoxCollider = m_HeroCorpItemBGSpriteObj.GetComponent<BoxCollider>();

        // Placing the item panel one depth above the popup panel draws the list over the popup's
        // own widgets.
        m_ItemPanel.depth = m_PopupPanel.depth + 1;

        // The sort button is hidden here, even though InitScripts still sets its label and click
        // handler.
        m_SortBtnObj.SetActive(false);

        m_HeroItemSrcObj.SetActive(false);
        m_HeroCorpItemSrcObj.SetActive(false);
    }

	private void InitScripts()
	{
        m_SortBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.SortHero);

        GL.Inst.InstallButtonMsg(m_SortBtnObj, this.gameObject, "OnSortBtnClick");
    }

    private void DoStretch()
    {
        float stretchWidth = GL.Inst.UICameraScreenSize.x;

        // Item Panel 
        Vector4 newBaseClipRegion = m_ItemPanel.baseClipRegion;
        // NGUI clip regions hold the centre in x,y and the size in z,w. With a screen width of
        // 1280, the width is 1190 and the centre is 595, so the left edge (595 − 1190/2) sits at
        // the panel origin.
        newBaseClipRegion.z = stretchWidth - 90.0f;
        newBaseClipRegion.x = newBaseClipRegion.z * 0.5f;
        m_ItemPanel.baseClipRegion = newBaseClipRegion;

        // Message Sprite
        GL.Inst.StretchUIWidget(m_MessageBGSprite, (stretchWidth - 60.0f));
        GL.Inst.StretchUIWidget(m_MessageLabel, (stretchWidth - 100.0f));
    }

    private void SetUIData()
    {
        SetHeroManageListItem();
    }

    /// <summary>
    /// Resetting m_IsHeroManageLoad makes the next SetHeroManageListItem rebuild through
    /// SetRecyclerView instead of updating the old items in place. The scroll bar, panel and
    /// message stay hidden until the list is shown again.
    /// </summary>
    private void ClearListItem()
    {
        GL.Inst.DestroyChildren(m_ItemPanelObj.transform);

        m_IsHeroManageLoad = false;

        m_ScrollBarUIObj.SetActive(false);
        m_ItemPanelObj.SetActive(false);
        m_MessageUIObj.SetActive(false);
    }

    /// <summary>
    /// Clears the list like the overload above, but defers the given callback to a coroutine rather
    /// than running it inside this call.
    /// </summary>
    private void ClearListItem(Action m_ListCall)
    {
        GL.Inst.DestroyChildren(m_ItemPanelObj.transform);

        m_IsHeroManageLoad = false;

        m_ScrollBarUIObj.SetActive(false);
        m_ItemPanelObj.SetActive(false);
        m_MessageUIObj.SetActive(false);

        StartCoroutine(CallListSetUI(m_ListCall));
    }

    private IEnumerator CallListSetUI(Action m_ListCall)
    {
        // Waits for the end of the current frame before invoking the callback; a null callback
        // does nothing.
        yield return new WaitForEndOfFrame();
        if (m_ListCall != null)
        {
            m_ListCall();
        }
    }

    private void GetTerritoryInfoData()
    {
        // The loading popup is hidden in the callback only when the response check passes.
        GL.Inst.ShowQLoadingPopup();
        GL.Inst.HttpNetMgr.TerritoryHeroListAll(TerritoryHeroListAllCallBack);
    }
    private void TerritoryHeroListAllCallBack(CommonCBData cbData)
    {
        // When the check fails, nothing here changes, so m_LoadTerrInfoData stays false and a
        // later SetHeroManageListItem sends the request again.
        if (GL.Inst.CheckNTCommonCBData(cbData) == true)
        {
            GL.Inst.HideLoadingPopup();

            // The 'as' cast yields null for any other response type, and the next line would then
            // throw.
            var heroListAllData = cbData as TerritoryHeroListAllCBData;
            m_TerritorySimpleData = heroListAllData.TerritorySimpleData;

            // The flag is set before the call below, so SetHeroManageListItem gets past its fetch
            // guard instead of requesting again.
            m_LoadTerrInfoData = true;
            SetHeroManageListItem();
        }
    }

    /// <summary>
    /// Becomes true once SetRecyclerView has built the list and is reset by ClearListItem.
    /// </summary>
    private bool m_IsHeroManageLoad = false;
    /// <summary>
    /// Becomes true once the server's territory data is stored in m_TerritorySimpleData.
    /// </summary>
    private bool m_LoadTerrInfoData = false;
    private TerritorySimpleData m_TerritorySimpleData = null;
    /// <summary>
    /// Works in two phases. On a first call with no data it sends the request and returns; the
    /// callback then sets the flag and calls again, which builds the list. Later calls, such as
    /// ResetHeroListItem, take the update branch.
    /// </summary>
    private void SetHeroManageListItem()
    {
        if (!m_LoadTerrInfoData)
        {
            GetTerritoryInfoData();
            return;
        }

        List<TerritoryHeroData> movableHeroDataList = null;

        if (m_IsHeroManageLoad == false)
        {
            m_IsHeroManageLoad = true;
            switch (m_HeroSelectPopup.m_HeroSelectionType)
            {
                case (GLEnum.HeroSelectionType.CorpsComdHero):
                {
                    // Corps mode takes its candidates from the currently selected hero. The
                    // viewport height comes from the clip region's w and the row height from the
                    // template collider's y size.
                    movableHeroDataList = m_TerritoryData.GetTerritoryCorpsCommanderableHeroDataList(m_CurSelectedHeroData);
                    SetRecyclerView<TerritoryHeroData, HeroCorpsSelectItemUI>(m_ItemPanelObj, m_HeroCorpItemSrcObj,
                        m_ItemPanel.baseClipRegion.w, m_HeroCorpItemBGBoxCollider.size.y, movableHeroDataList);
                }
                break;
                default:
                {
                    // Movable heroes come first, and the list from GetTerritoryHeroDataList is
                    // appended after them, which sets the order of the rows.
                    movableHeroDataList = m_TerritoryData.GetTerritoryMovableHeroDataList(m_TerritorySimpleData);
                    movableHeroDataList.AddRange(m_TerritoryData.GetTerritoryHeroDataList(m_TerritorySimpleData, true));
                    SetRecyclerView<TerritoryHeroData, HeroSelectItemUI>(m_ItemPanelObj, m_HeroItemSrcObj,
                        m_ItemPanel.baseClipRegion.w, m_HeroItemBGBoxCollider.size.y, movableHeroDataList);
                }
                break;
            }
        }
        else
        {
            switch (m_HeroSelectPopup.m_HeroSelectionType)
            {
                case (GLEnum.HeroSelectionType.CorpsComdHero):
                {
                    UpdateRecyclerView<TerritoryHeroData, HeroCorpsSelectItemUI>(movableHeroDataList, false);
                }
                break;
                default:
                {
                    UpdateRecyclerView<TerritoryHeroData, HeroSelectItemUI>(movableHeroDataList, false);
                }
                break;
            }
        }
    }

    /// <summary>
    /// The RecyclerView base calls this override to bind one data object to one item. The 'as'
    /// casts yield null for a mismatched type, and the first assignment would then throw.
    /// </summary>
    protected override void SetViewUIData<T, U>(U itemUIObj, T itemDataObj)
    {
        switch(m_HeroSelectPopup.m_HeroSelectionType)
        {
            case (GLEnum.HeroSelectionType.CorpsComdHero):
            {
                HeroCorpsSelectItemUI heroItemUI = itemUIObj as HeroCorpsSelectItemUI;
                TerritoryHeroData heroUnitData = itemDataObj as TerritoryHeroData;

                // Each item's width matches the clip width set in DoStretch, so rows fill the
                // stretched panel.
                heroItemUI.m_StretchXWidth = m_ItemPanel.baseClipRegion.z;
                heroItemUI.m_ContentsUI = this;
                heroItemUI.m_TerritoryData = m_TerritoryData;
                heroItemUI.m_TerritorySimpleData = m_TerritorySimpleData;
                heroItemUI.m_HeroUnitData = heroUnitData;
            }
            break;

            default:
            {
                HeroSelectItemUI heroItemUI = itemUIObj as HeroSelectItemUI;
                TerritoryHeroData heroUnitData = itemDataObj as TerritoryHeroData;

                heroItemUI.m_StretchXWidth = m_ItemPanel.baseClipRegion.z;
                heroItemUI.m_ContentsUI = this;
                heroItemUI.m_TerritoryData = m_TerritoryData;
                heroItemUI.m_TerritorySimpleData = m_TerritorySimpleData;
                heroItemUI.m_HeroUnitData = heroUnitData;
            }
            break;
        }
        
    }

    /// <summary>
    /// An empty list shows the localized no-hero message and hides the scroll bar; a non-empty list
    /// does the opposite.
    /// </summary>
    protected override void ShowEmptyMessageUI(bool isEmpty)
    {
        m_MessageLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.NoInfoHeroMessage);
        m_MessageUIObj.SetActive(isEmpty);
        m_ScrollBarUIObj.SetActive(!isEmpty);
    }

    #region SortBox Button Methods
    /// <summary>
    /// Opens a select box with four sort choices in a fixed order and ticks the one that matches
    /// the saved sort order. SelectBoxPopupCallback receives the result.
    /// </summary>
    private void OnSortBtnClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        List<SelectBoxPopup.CheckBoxItem> checkBoxItemList = new List<SelectBoxPopup.CheckBoxItem>();

        SelectBoxPopup.CheckBoxItem sortHeroRankItem = new SelectBoxPopup.CheckBoxItem("Icon_HeroRank", GLEnum.ButtonStringType.SortHeroRank, false);
        SelectBoxPopup.CheckBoxItem sortHeroLvItem = new SelectBoxPopup.CheckBoxItem("Icon_HeroLv", GLEnum.ButtonStringType.SortHeroLevel, false);
        SelectBoxPopup.CheckBoxItem heroTypeItem = new SelectBoxPopup.CheckBoxItem("Icon_UnitType", GLEnum.ButtonStringType.SortHeroType, false);
        SelectBoxPopup.CheckBoxItem heroActionSeqItem = new SelectBoxPopup.CheckBoxItem("Icon_HeroAction", GLEnum.ButtonStringType.SortHeroAction, false);

        int sortOrder = DM.Inst.ConfigData.GetSortOrder(GLEnum.SortOrderType.TerritoryHero);
        // The stored int is cast straight to the enum. None and HeroRank both tick the rank item,
        // and a value that matches no case leaves every box unticked.
        GLEnum.SortOrderTerritoryHero sortType = (GLEnum.SortOrderTerritoryHero)sortOrder;
        switch (sortType)
        {
            case GLEnum.SortOrderTerritoryHero.None:
            case GLEnum.SortOrderTerritoryHero.HeroRank:
                sortHeroRankItem.IsCheck = true;
                break;
            case GLEnum.SortOrderTerritoryHero.HeroLevel:
                sortHeroLvItem.IsCheck = true;
                break;
            case GLEnum.SortOrderTerritoryHero.HeroType:
                heroTypeItem.IsCheck = true;
                break;
            case GLEnum.SortOrderTerritoryHero.HeroActionSeq:
                heroActionSeqItem.IsCheck = true;
                break;
        }

        // The order of these Add calls sets each option's position in the select box.
        checkBoxItemList.Add(sortHeroRankItem);
        checkBoxItemList.Add(sortHeroLvItem);
        checkBoxItemList.Add(heroTypeItem);
        checkBoxItemList.Add(heroActionSeqItem);

        var popup = GL.Inst.PopupMgr.ShowPopup<SelectBoxPopup>();
        
        popup.m_TipString = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.SortHeroActionTipMessage);
        popup.m_CheckBoxItemList = checkBoxItemList;
        popup.m_SelectBoxCallback = SelectBoxPopupCallback;
    }

    /// <summary>
    /// A null list changes nothing. A non-empty list saves its first value unchanged as the sort
    /// order. An empty but non-null list still rebuilds the list without changing the order.
    /// </summary>
    private void SelectBoxPopupCallback(List<int> selectList)
    {
        if (selectList != null)
        {
            if (selectList.Count > 0)
            {
                DM.Inst.ConfigData.SetSortOrder(GLEnum.SortOrderType.TerritoryHero, selectList[0]);
            }
            
            // Clearing first resets m_IsHeroManageLoad, so the call below rebuilds the list rather
            // than updating it in place.
            ClearListItem();
            SetHeroManageListItem();
        }
    }
    #endregion SortBox Button Methods
    
    /// <summary>
    /// Set before the popup closes on a pick or withdrawal request, and left null when it closes
    /// without one.
    /// </summary>
    public TerritoryHeroData m_SelectHeroData = null;
    public void SelectHeroCallBack(TerritoryHeroData heroData)
    {
        switch(m_HeroSelectPopup.m_HeroSelectionType)
        {
            case (GLEnum.HeroSelectionType.ArmUnit):
            {
                // In ArmUnit mode, a hero that still has units is not picked directly. OK on the
                // confirm starts a withdrawal through UnSetArm; cancel leaves the popup open. The
                // return skips the close below, because the deploy callback closes the popup
                // instead.
                if (heroData.GetAllArmUnitCount() > 0)
                {
                    GL.Inst.ShowConfirmPopup(GLEnum.MessageStringType.HeroSelectTitle, GLEnum.MessageStringType.HeroSelectRequireNoArmUnit, (isOK) =>
                    {
                        if (isOK)
                        {
                            UnSetArm(heroData);
                        }
                    });
                    return;
                }
            }
            break;
        }

        m_SelectHeroData = heroData;

        m_HeroSelectPopup.ClosePopup();
    }

    private void UnSetArm(TerritoryHeroData heroData)
    {
        GL.Inst.ShowLoadingPopup();

        // Nothing is deposited, and every unit type is withdrawn at its full count, so a hero with
        // 120 units of type 3 sends {3: 120}. A type listed twice would make Dictionary.Add throw
        // ArgumentException.
        Dictionary<int, long> depositArmUnitDic = new Dictionary<int, long>();
        Dictionary<int, long> withdrawArmUnitDic = new Dictionary<int, long>();
        List<int> heroArmUnitTypeIDList = heroData.GetArmUnitTypeList();
        foreach (var armUnitType in heroArmUnitTypeIDList)
        {
            withdrawArmUnitDic.Add(armUnitType, heroData.GetArmUnitCount(armUnitType));
        }

        // Set before the request, so it already holds the hero when the deploy callback closes the
        // popup on success.
        m_SelectHeroData = heroData;

        GL.Inst.HttpNetMgr.DeployHeroArmUnitList(heroData.HiredID, depositArmUnitDic, withdrawArmUnitDic, DeployHeroArmUnitListNTCallBack);
    }

    private void DeployHeroArmUnitListNTCallBack(CommonCBData cbData)
    {
        if (GL.Inst.CheckNTCommonCBData(cbData) == true)
        {
            GL.Inst.HideLoadingPopup();

            var deployArmUnitListCBData = cbData as DeployHeroArmUnitListCBData;
            // Code 0 closes the popup, and 1 and 2 show the invalid-target message. Code 3 shows
            // the corps-commander-only message and any other code shows the generic alert. Every
            // alert closes through ErrorCloseCallBack.
            switch(deployArmUnitListCBData.DeployResCode)
            {
                case (0):
                {
                    m_HeroSelectPopup.ClosePopup();
                }
                break;
                case (1):
                case (2):
                {
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.InvalidTargetMessage, ErrorCloseCallBack);
                }
                break;
                case (3):
                {
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.HeroCorpsArmunitOnlyCommander, ErrorCloseCallBack);
                }
                break;
                default:
                {
                    GL.Inst.ShowNoResCodeAlertPopup(ErrorCloseCallBack);
                }
                break;
            }            
        }
    }

    private void ErrorCloseCallBack(bool isOK)
    {
        // Clearing the popup's SelectHeroCallBack before closing means that no selection callback
        // is left on the popup when it closes after a failed withdrawal.
        m_HeroSelectPopup.SelectHeroCallBack = null;
        m_HeroSelectPopup.ClosePopup();

    }
}
