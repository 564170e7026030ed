/*
 * Builds and switches the contents of a trade post info popup across four tabs: building state,
 * trade management, a list of neighboring territories to trade with, and a list of trade statuses.
 * Start finds child objects by path, attaches the building state script, sets labels and stretches
 * widths to the screen before any tab is shown. Setting ActiveTab clears the shared item panel and
 * hides every tab, then fills the chosen one. The data comes either from territory data or from a
 * server request whose callback hides the loading popup. List rows are cloned from hidden
 * templates inside the item panel and stacked downward by a fixed row height.
 */
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("Project/Popup/TradePostInfoPopup/TradePostInfoPopupContentsUI")]
public class TradePostInfoPopupContentsUI : MonoBehaviour
{
    /// <summary>
    /// Cap passed to StringUtil.GetCountString when GoodsCountUpdated formats the trade goods
    /// count.
    /// </summary>
    private const long MAX_COUNT = 9999;

    public TradePostInfoPopup m_InfoPopup;
    public UIPanel m_InfoPopupPanel;

    /// <summary>
    /// Territory whose neighbor, trade status and goods data fill the tabs. GoodsCountUpdated
    /// tolerates null, but the TradeList and TradeInfo paths dereference it without a check, so it
    /// must be set before those tabs are opened.
    /// </summary>
    public TerritoryData m_TerritoryData;
    private GameObject m_ScrollBarUIObj;
    private GameObject m_ItemPanelObj;
    private GameObject m_StateTabObj;
    private GameObject m_ManageTabObj;
    private GameObject m_InfoTabObj;
    private GameObject m_CommonBuildingStateUIObj;
    private GameObject m_MessageUIObj;
    private GameObject m_MessageBGSpriteObj;
    private GameObject m_MessageLabelObj;
    private GameObject m_TradeBoxUIObj;
    private GameObject m_TradeBoxLabelObj;
    private GameObject m_TradeManageItemObj;
    private GameObject m_TradeItemSrcObj;
    private GameObject m_TradeItemBGSpriteObj;
    private GameObject m_TradeInfoItemSrcObj;
    private GameObject m_TradeInfoItemBGSpriteObj;
    private GameObject m_AllTradeBtnObj;
    private GameObject m_AllTradeBtnLabelObj;

    private UIPanel m_ItemPanel;
    private UIScrollView m_ItemDraggablePanel;
    private UISprite m_MessageBGSprite;
    private UILabel m_MessageLabel;
    private UILabel m_TradeBoxLabel;
    private UILabel m_AllTradeBtnLabel;
    private BoxCollider m_TradeItemBGBoxCollider;
    private BoxCollider m_TradeInfoItemBGBoxCollider;

    /// <summary>
    /// Set once the trade status request has succeeded. After that, the TradeInfo tab rebuilds its
    /// rows from territory data without asking the server again.
    /// </summary>
    private bool m_IsLoadTradeInfo;

    private TradeManageItemUI m_TradeManageItemUI;
    /// <summary>
    /// Neighbor rows built for the TradeList tab, kept so UpdateTradeListItem can refresh them in
    /// place. ClearListItem empties it along with the row objects, and trade info rows are never
    /// added here.
    /// </summary>
    private List<DiplomacyTradeItemUI> m_TradeItemUIList;

    #region UnityMethod
    // Use this for initialization
    void Start()
    {
        // The order matters: FindGameObjects caches the components and loads the state tab object
        // that InitScripts, SetUIData and DoStretch then write to.
        m_IsLoadTradeInfo = false;
        m_TradeItemUIList = new List<DiplomacyTradeItemUI>();

        FindGameObjects();
        InitScripts();
        SetUIData();
        DoStretch();
    }
    #endregion


    #region UI
    /// <summary>
    /// Each set rebuilds the tab from scratch, even when the same tab is set again. The getter
    /// returns the owning popup's tab, not the value last set here, so ShowMessageUI relies on the
    /// popup having already recorded the new tab.
    /// </summary>
    public GLEnum.TradePostInfoType ActiveTab
    {
        set
        {
            ClearListItem();

            m_StateTabObj.SetActive(false);
            m_ManageTabObj.SetActive(false);
            m_InfoTabObj.SetActive(false);
            m_TradeBoxUIObj.SetActive(false);
            m_InfoPopup.ActiveTip = true;

            // The all-trade button is hidden for every tab and shown again only by
            // CheckAllTradeButtionUI on the TradeList tab.
            m_AllTradeBtnObj.SetActive(false);

            switch (value)
            {
                case GLEnum.TradePostInfoType.State:
                    m_StateTabObj.SetActive(true);
                    break;
                case GLEnum.TradePostInfoType.TradeManage:
                    // The row's Awake reads the territory data, so the tab shows only after it is set.
                    ShowTradeManageItem();
                    m_ManageTabObj.SetActive(true);
                    break;
                case GLEnum.TradePostInfoType.TradeList:
                    {
                        m_InfoTabObj.SetActive(true);
                        m_TradeBoxUIObj.SetActive(true);

                        CheckAllTradeButtionUI();

                        // The neighbor callback only hides the loading popup, so this setter
                        // builds no TradeList rows itself; ResetTradeListItem is what creates
                        // them.
                        RequestNeighborList();
                    }
                    break;
                case GLEnum.TradePostInfoType.TradeInfo:
                    m_InfoTabObj.SetActive(true);
                    // The first visit requests trade statuses; later visits reuse the loaded data
                    // through m_IsLoadTradeInfo.
                    SetTradeInfoList();
                    break;
                default:
                    m_InfoPopup.ActiveTip = true;
                    break;
            }
        }
        get
        {
            return m_InfoPopup.ActiveTab;
        }
    }

    /// <summary>
    /// Shows the quick loading popup and asks the server for the neighbor list. Every trade row's
    /// RequestNeighborListCallBack also runs this.
    /// </summary>
    public void RequestNeighborList()
    {
        GL.Inst.ShowQLoadingPopup();

        GL.Inst.HttpNetMgr.TerritoryNeighborList(TerritoryNeighborListCallBack);
    }

    /// <summary>
    /// Rebuilds rather than refreshes. On TradeList it destroys and recreates every row; on
    /// TradeManage it creates the manage row if it is missing, else updates it. Other tabs are left
    /// alone.
    /// </summary>
    public void ResetTradeListItem()
    {
        if (m_InfoPopup.ActiveTab == GLEnum.TradePostInfoType.TradeList)
        {
            ClearListItem();
            SetTradeListItem();
        }
        else if (m_InfoPopup.ActiveTab == GLEnum.TradePostInfoType.TradeManage)
        {
            if (m_TradeManageItemUI == null)
            {
                ShowTradeManageItem();
            }
            else
            {
                m_TradeManageItemUI.UpdateUI();
            }

        }
    }

    /// <summary>
    /// Refreshes the existing TradeList rows in place, without recreating them and without the
    /// ResetPosition call that a rebuild makes. TradeManage is handled as in ResetTradeListItem.
    /// </summary>
    public void UpdateTradeListItem()
    {
        if (m_InfoPopup.ActiveTab == GLEnum.TradePostInfoType.TradeList)
        {
            foreach (var tradeItemUI in m_TradeItemUIList)
            {
                tradeItemUI.UpdateItemUIState();
            }
        }
        else if (m_InfoPopup.ActiveTab == GLEnum.TradePostInfoType.TradeManage)
        {
            if (m_TradeManageItemUI == null)
            {
                ShowTradeManageItem();
            }
            else
            {
                m_TradeManageItemUI.UpdateUI();
            }
        }
    }
    #endregion

    #region Innitiallize
    private void FindGameObjects()
    {
        // The paths follow the popup prefab's hierarchy. If a child is renamed or moved, Find
        // returns null and the .gameObject access throws.
        m_ScrollBarUIObj = transform.Find("Anchor_TR/Offset/ScrollBarUI").gameObject;
        m_ItemPanelObj = transform.Find("Anchor_TL/Offset/InfoTab/ItemPanel").gameObject;
        m_StateTabObj = transform.Find("Anchor_TL/Offset/StateTab").gameObject;
        m_ManageTabObj = transform.Find("Anchor_TL/Offset/ManageTab").gameObject;
        m_InfoTabObj = transform.Find("Anchor_TL/Offset/InfoTab").gameObject;
        // The building state UI is loaded as a child of the state tab, so it shows and hides with
        // that tab.
        m_CommonBuildingStateUIObj = GL.Inst.LoadCommonBuildingStateUI(m_StateTabObj);
        m_MessageUIObj = transform.Find("Anchor_TM/Offset/MessageUI").gameObject;
        m_MessageBGSpriteObj = m_MessageUIObj.transform.Find("BGSprite").gameObject;
        m_MessageLabelObj = m_MessageUIObj.transform.Find("LabelOffset/MessageLabel").gameObject;
        m_TradeBoxUIObj = transform.Find("Anchor_TR/Offset/TradeBoxUI").gameObject;
        m_TradeBoxLabelObj = m_TradeBoxUIObj.transform.Find("LabelOffset/TradeCounterLabel").gameObject;
        m_TradeManageItemObj = m_ManageTabObj.transform.Find("TradeManageItemUI").gameObject;
        // Both row templates live inside the item panel and their clones become siblings, so the
        // clones share the panel's clipping and scroll view.
        m_TradeItemSrcObj = m_ItemPanelObj.transform.Find("TradeItemUI").gameObject;
        m_TradeItemBGSpriteObj = m_TradeItemSrcObj.transform.Find("BGSprite").gameObject;
        m_TradeInfoItemSrcObj = m_ItemPanelObj.transform.Find("TradeInfoItemUI").gameObject;
        m_TradeInfoItemBGSpriteObj = m_TradeInfoItemSrcObj.transform.Find("BGSprite").gameObject;
        m_AllTradeBtnObj = transform.Find("Anchor_TR/Offset/ButtonUI/AllTrade").gameObject;
        m_AllTradeBtnLabelObj = m_AllTradeBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;

        m_ItemPanel = m_ItemPanelObj.GetComponent<UIPanel>();
        m_ItemDraggablePanel = m_ItemPanelObj.GetComponent<UIScrollView>();
        m_TradeItemBGBoxCollider = m_TradeItemBGSpriteObj.GetComponent<BoxCollider>();
        m_TradeInfoItemBGBoxCollider = m_TradeInfoItemBGSpriteObj.GetComponent<BoxCollider>();
        m_MessageLabel = m_MessageLabelObj.GetComponent<UILabel>();
        m_MessageBGSprite = m_MessageBGSpriteObj.GetComponent<UISprite>();
        m_TradeBoxLabel = m_TradeBoxLabelObj.GetComponent<UILabel>();
        m_AllTradeBtnLabel = m_AllTradeBtnLabelObj.GetComponent<UILabel>();

        // Puts the scrolling list one depth above the popup panel so NGUI draws it on top.
        m_ItemPanel.depth = m_InfoPopupPanel.depth + 1;
        // The templates stay hidden; only their clones are shown.
        m_TradeItemSrcObj.SetActive(false);
        m_TradeInfoItemSrcObj.SetActive(false);
        m_TradeBoxUIObj.SetActive(false);
        m_AllTradeBtnObj.SetActive(false);

        // Called here because it writes m_TradeBoxLabel, which is cached just above.
        GoodsCountUpdated();
    }

    private void InitScripts()
    {
        // Shrine territories get a building info view with no profile click handler. Other
        // territories get the state view, wired to the popup's build, immediate, cancel, reduce
        // and destroy handlers. Only the non-shrine path wires the all-trade button.
        if (m_InfoPopup.SelectedLandData.Territory.IsShrine)
        {
            var script = m_CommonBuildingStateUIObj.AddComponent<PopupCommonBuildingInfoUI>();
            script.m_BuildingData = m_InfoPopup.SelectedLandData.Building;
            script.m_StretchXWidth = GL.Inst.UICameraScreenSize.x - 40;
            script.m_ProfileClickCallBack = null;
        }
        else
        {
            var script = m_CommonBuildingStateUIObj.AddComponent<PopupCommonBuildingStateUI>();
            script.m_BuildBtnClickCallBack = m_InfoPopup.OnBuildBtnClick;
            script.m_ImmediateBtnClickCallBack = m_InfoPopup.OnImmediateBtnClick;
            script.m_CancelBtnClickCallBack = m_InfoPopup.OnCancelBtnClick;
            script.m_ReduceBtnClickCallBack = m_InfoPopup.OnReduceBtnClick;
            script.m_DestroyBtnClickCallBack = m_InfoPopup.OnDestroyBtnClick;
            script.m_SelectedLandData = m_InfoPopup.SelectedLandData;
            // The handler is named by string, so the string must be changed together with
            // OnAllTradeBtnClick if that method is renamed.
            GL.Inst.InstallButtonMsg(m_AllTradeBtnObj, gameObject, "OnAllTradeBtnClick");
        }
    }

    private void SetUIData()
    {
        m_AllTradeBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.AllTrade);
    }

    private void DoStretch()
    {
        float screenWitdh = GL.Inst.UICameraScreenSize.x;
        Vector4 panelClipRegion = m_ItemPanel.baseClipRegion;
        // The clip width is the screen width minus 90, and its centre is half that width, so the
        // region starts at x = 0. For a 1280 wide screen, z = 1190 and x = 595, covering 0 to
        // 1190. Rows later receive this width as m_StretchXWidth.
        panelClipRegion.z = screenWitdh - 90f;
        panelClipRegion.x = panelClipRegion.z / 2f;
        m_ItemPanel.baseClipRegion = panelClipRegion;
        GL.Inst.StretchUIWidget(m_MessageBGSprite, screenWitdh - 60f);
        // The message label is stretched 40 narrower than its background sprite.
        GL.Inst.StretchUIWidget(m_MessageLabel, screenWitdh - 100f);
    }

    public void GoodsCountUpdated()
    {
        // A null territory shows a count of 0 rather than throwing.
        long goodsCount = m_TerritoryData == null ? 0 : m_TerritoryData.UIGoodsCount;
        m_TradeBoxLabel.text = string.Format(GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.TradeGoods), StringUtil.GetCountString(MAX_COUNT, goodsCount));
    }

    private void SetPanelScrollBar(bool isScroll)
    {
        m_ScrollBarUIObj.SetActive(isScroll);
    }

    /// <summary>
    /// On success only the loading popup is hidden. ErrorAlertCallBack, handed to the check, hides
    /// it and closes the whole info popup.
    /// </summary>
    private void TerritoryNeighborListCallBack(CommonCBData cbData)
    {
        if (GL.Inst.CheckNTCommonCBData(cbData, this.ErrorAlertCallBack))
        {
            GL.Inst.HideLoadingPopup();
        }
    }

    private void CheckAllTradeButtionUI()
    {
        // The all-trade button appears only once the territory's all-trade tech is complete.
        var isAllTrade = m_TerritoryData.IsAllTradeTechComplete;
        m_AllTradeBtnObj.SetActive(isAllTrade);

        //TradeUI's PosSetting
        var TradeBoxUIPos = m_TradeBoxUIObj.transform.localPosition;
        // When the button is shown beside it, the trade box moves further left, to -425 instead of
        // -235.
        TradeBoxUIPos.x = isAllTrade ? -425 : -235;
        m_TradeBoxUIObj.transform.localPosition = TradeBoxUIPos;
    }
    #endregion

    #region SetListAtItem
    #region Common
    private void ClearListItem()
    {
        // Destroys every child of the item panel and forgets the tracked rows. It then hides the
        // scroll bar and the empty-list message so the next tab starts blank.
        GL.Inst.DestroyChildren(m_ItemPanelObj.transform);
        m_TradeItemUIList.Clear();

        m_ScrollBarUIObj.SetActive(false);
        m_MessageUIObj.SetActive(false);
        SetPanelScrollBar(false);
    }
    #endregion


    #region TradeInfoTab
    private void SetTradeInfoList()
    {
        if (m_IsLoadTradeInfo)
        {
            ShowTradeInfoListItem();
        }
        else
        {
            GL.Inst.ShowQLoadingPopup();
            GL.Inst.HttpNetMgr.TerrTradeStatusList(TerrTradeStatusListCallBack);
        }
    }
    #endregion

    #region TradeListTab

    /// <summary>
    /// Adds the manage row component only once, handing it the stretch width, the territory and
    /// this contents UI. Later calls just refresh it.
    /// </summary>
    private void ShowTradeManageItem()
    {
        if (m_TradeManageItemUI == null)
        {
            m_TradeManageItemUI = m_TradeManageItemObj.AddComponent<TradeManageItemUI>();
            m_TradeManageItemUI.m_StretchXWidth = GL.Inst.UICameraScreenSize.x - 40;
            m_TradeManageItemUI.m_TerritoryData = m_TerritoryData;
            m_TradeManageItemUI.m_TradePostInfoPopupContentsUI = this;
        }
        else
        {
            m_TradeManageItemUI.UpdateUI();
        }
    }
    private void SetTradeListItem()
    {
        // CheckTargetTerritory edits this list in place before it is counted.
        var neighborKLandDataList = m_TerritoryData.GetNeighborKLandDataList();
        CheckTargetTerritory(neighborKLandDataList);

        int listCount = neighborKLandDataList.Count;
        if (listCount <= 0)
        {
            ShowMessageUI();
            return;
        }

        m_ScrollBarUIObj.SetActive(true);
        m_ItemPanelObj.SetActive(true);

        GameObject tempObj = null;
        Vector3 pos = Vector3.zero;
        DiplomacyTradeItemUI diplomacyTradeItem = null;

        // The row height is the template background's vertical scale times its collider height.
        // With scale 1 and a collider 120 tall, rows sit at the template's y, then y - 120, y -
        // 240 and so on.
        float itemDistance = m_TradeItemBGSpriteObj.transform.localScale.y * m_TradeItemBGBoxCollider.size.y;

        for (int i = 0; i < listCount; i++)
        {
            tempObj = Object.Instantiate(m_TradeItemSrcObj);
            tempObj.transform.parent = m_TradeItemSrcObj.transform.parent;
            // The clone is deactivated before the component is added, so the component's Awake
            // waits until reactivation, after the fields below are set.
            tempObj.SetActive(false);

            pos = m_TradeItemSrcObj.transform.localPosition;
            pos.y -= (itemDistance * i);
            tempObj.transform.localPosition = pos;

            diplomacyTradeItem = tempObj.AddComponent<DiplomacyTradeItemUI>();
            // Lets each row re-request the neighbor list through this contents UI.
            diplomacyTradeItem.RequestNeighborListCallBack = () => { this.RequestNeighborList(); };
            diplomacyTradeItem.m_StretchXWidth = m_ItemPanel.baseClipRegion.z;
            diplomacyTradeItem.m_TerritoryData = m_TerritoryData;
            diplomacyTradeItem.m_LandData = neighborKLandDataList[i];

            m_TradeItemUIList.Add(diplomacyTradeItem);

            tempObj.SetActive(true);
        }

        // Resets the scroll view so the rebuilt list starts from its top.
        m_ItemDraggablePanel.ResetPosition();
    }

    /// <summary>
    /// With a target territory ID other than -1, narrows the list to the first neighbor with that
    /// ID. If none matches, the list becomes empty, which then shows the no-trade message.
    /// </summary>
    private void CheckTargetTerritory(List<KingdomData.NeighborLandData> neighborList)
    {
        if (m_InfoPopup.TargetTerritoryID == -1)
        {
            return;
        }

        KingdomData.NeighborLandData target = null;
        foreach (var data in neighborList)
        {
            if (data.TerritoryID == m_InfoPopup.TargetTerritoryID)
            {
                target = data;
                break;
            }
        }

        neighborList.Clear();

        if (target != null)
        {
            neighborList.Add(target);
        }
    }

    private void ShowTradeInfoListItem()
    {
        List<KingdomData.TradeStatusData> tradeStatusDataList = m_TerritoryData.GetTradeStatusDataList();

        // A null status list counts as empty and shows the message.
        int listCount = tradeStatusDataList == null ? 0 : tradeStatusDataList.Count;
        if (listCount == 0)
        {
            ShowMessageUI();
            return;
        }

        SetPanelScrollBar(true);

        GameObject tempObj = null;
        Vector3 pos = Vector3.zero;
        TradeInfoItemUI tradeInfoItem = null;

        float itemDistance = m_TradeInfoItemBGSpriteObj.transform.localScale.y * m_TradeInfoItemBGBoxCollider.size.y;

        for (int i = 0; i < listCount; i++)
        {
            tempObj = Object.Instantiate(m_TradeInfoItemSrcObj);
            tempObj.transform.parent = m_TradeInfoItemSrcObj.transform.parent;
            tempObj.SetActive(false);

            pos = m_TradeInfoItemSrcObj.transform.localPosition;
            pos.y -= (itemDistance * i);
            tempObj.transform.localPosition = pos;

            tradeInfoItem = tempObj.AddComponent<TradeInfoItemUI>();
            tradeInfoItem.m_TradeStatusData = tradeStatusDataList[i];
            tradeInfoItem.m_TradePostInfoPopupContentsUI = this;
            tradeInfoItem.m_StretchXWidth = m_ItemPanel.baseClipRegion.z;

            tempObj.SetActive(true);
        }

        m_ItemDraggablePanel.ResetPosition();
    }
    #endregion

    #region Message
    private void ShowMessageUI()
    {
        GLEnum.MessageStringType message = GLEnum.MessageStringType.None;

        // Only TradeInfo and TradeList get the no-trade message; any other tab looks up
        // MessageStringType.None.
        switch (ActiveTab)
        {
            case GLEnum.TradePostInfoType.TradeInfo:
            case GLEnum.TradePostInfoType.TradeList:
                message = GLEnum.MessageStringType.NoInfoTradeMessage;
                break;
        }

        m_MessageLabel.text = GL.Inst.LocalStringMgr.GetMessageString(message);
        m_MessageUIObj.SetActive(true);
    }
    #endregion
    #endregion

    #region CallBack
    private void TerrTradeStatusListCallBack(CommonCBData cbData)
    {
        if (GL.Inst.CheckNTCommonCBData(cbData, this.ErrorAlertCallBack))
        {
            GL.Inst.HideLoadingPopup();

            // Marks the statuses as loaded, so later TradeInfo visits build from territory data
            // without a request.
            m_IsLoadTradeInfo = true;

            ShowTradeInfoListItem();
        }
    }

    /// <summary>
    /// Ignores the alert's result; it hides the loading popup and closes the whole info popup.
    /// </summary>
    private void ErrorAlertCallBack(bool ok)
    {
        GL.Inst.HideLoadingPopup();
        m_InfoPopup.ClosePopup();
    }
    #endregion
    #region EventHandler
    #region Btn Event

    private void OnAllTradeBtnClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        // Uses the regular loading popup rather than the quick one the tab requests show.
        GL.Inst.ShowLoadingPopup();

        GL.Inst.HttpNetMgr.AllTradeInfo(AllTradeInfoCallBack);
    }

    private void AllTradeInfoCallBack(CommonCBData cbData)
    {
        if (GL.Inst.CheckNTCommonCBData(cbData))
        {
            GL.Inst.HideLoadingPopup();

            var data = cbData as AllTradeInfoCBData;

            // Opens the all-trade popup only when both the territory total and the all-trade count
            // are positive. Otherwise it shows the AllTradeUnableMessage alert.
            if (data.TerritoryTotalCount > 0 && data.AllTradeCount > 0)
            {
                var popup = GL.Inst.PopupMgr.ShowPopup<AllTradePopup>();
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
    #endregion
}
