/*
 * Fills the tax office popup's content area for the selected tab: the tax rate view, the list of
 * neighbouring lands to collect tax from, or rows of resources to buy or sell. On Start it finds
 * child objects by fixed paths, attaches the building info and tax rate components, and sizes the
 * clip region and message widgets to the UI camera width. Setting ActiveTab clears earlier rows
 * and hides the list, market and message areas before building only the chosen view. Rows are
 * cloned from inactive templates and stacked downward one row height apart, and an empty data list
 * shows the message panel instead.
 */
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("Project/Popup/TaxOfficeInfoPopup/TaxOfficeInfoPopupContentsUI")]
public class TaxOfficeInfoPopupContentsUI : MonoBehaviour
{
    /// <summary>
    /// Both popup references must be assigned before Start, because FindGameObjects and InitScripts
    /// read them.
    /// </summary>
    public TaxOfficeInfoPopup m_InfoPopup = null;
    public UIPanel m_InfoPopupPanel = null;

    // GameObject variable
    private GameObject m_ScrollBarUIObj = null;
    private GameObject m_ItemPanelObj = null;
    private GameObject m_MessageUIObj = null;
    private GameObject m_MessageBGSpriteObj = null;
    private GameObject m_MessageLabelObj = null;
    private GameObject m_InfoTabObj = null;
    private GameObject m_TaxRateUIObj = null;
    private GameObject m_CommonBuildingInfoUIObj = null;
    private GameObject m_TaxItemSrcObj = null;
    private GameObject m_TaxItemBGSpriteObj = null;
    private GameObject m_MarketTabObj = null;
    private GameObject m_MarketItemSrcObj = null;
    private GameObject m_MarketItemBGSpriteObj = null;

    // Script variable
    private UIPanel m_ItemPanel = null;
    private UIScrollView m_ItemDraggablePanel = null;
    private UISprite m_MessageBGSprite = null;
    private UILabel m_MessageLabel = null;
    private BoxCollider m_TaxItemBGBoxCollider = null;
    private BoxCollider m_MarketItemBGBoxCollider = null;
    private TaxOfficeTaxRateUI m_TaxRateUI = null;

    /// <summary>
    /// Holds the components of the tax rows built by SetTaxListItem. It is emptied together with
    /// the destroyed rows so it never points at removed objects.
    /// </summary>
    private List<TaxOfficeTaxItemUI> m_TaxItemUIList = null;

    /// <summary>
    /// FindGameObjects has to run first, since InitScripts and DoStretch use the objects and
    /// components it finds.
    /// </summary>
    private void Start()
    {
        m_TaxItemUIList = new List<TaxOfficeTaxItemUI>();

        FindGameObjects();
        InitScripts();
        DoStretch();
    }

    /// <summary>
    /// The setter depends on Start having already run, because it uses the objects found there.
    /// </summary>
    public GLEnum.TaxOfficeInfoType ActiveTab
    {
        set
        {
            ClearListItem();
            // The info tab is hidden for every tab, and only the TaxRate case turns it back on.
            m_InfoTabObj.SetActive(false);

            switch (value)
            {
                case GLEnum.TaxOfficeInfoType.TaxRate:
                    m_InfoTabObj.SetActive(true);
                    m_TaxRateUI.UpdateUIData();
                    break;

                case GLEnum.TaxOfficeInfoType.Collection:
                    // The Collection tab sends a server request here and builds no rows directly.
                    RequestTaxList();
                    break;

                case GLEnum.TaxOfficeInfoType.BuyResource:
                    SetBuyMarketItem();
                    break;

                case GLEnum.TaxOfficeInfoType.SellResource:
                    SetSellMarketItem();
                    break;

                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Assigns the popup's current tab back to itself, so the popup's tab setter runs again for the
    /// same tab.
    /// </summary>
    public void UpdateMarketItem()
    {
        // 업데이트!
        m_InfoPopup.ActiveTab = m_InfoPopup.ActiveTab;
    }

    public void GoToPrimaryTerritory()
    {
        // 해당 유저의 대표영토로 이동
        GL.Inst.RequestSetCurrentTerritory(m_InfoPopup.SelectedLandData.Territory.UserInfoData.PrimaryTerritoryID);
    }

    /// <summary>
    /// The loading popup stays up until the response arrives.
    /// </summary>
    public void RequestTaxList()
    {
        GL.Inst.ShowLoadingPopup();
        GL.Inst.HttpNetMgr.ShrineTradeTaxList(ShrineTradeTaxListCallBack);
    }

    /// <summary>
    /// Does nothing unless the collection tab is showing. It rebuilds from the territory's local
    /// neighbour data without sending a new request.
    /// </summary>
    public void ResetTaxListItem()
    {
        // 다른 곳 수령으로 인해 아이템 리셋
        if (m_InfoPopup.ActiveTab == GLEnum.TaxOfficeInfoType.Collection)
        {
            ClearListItem();
            SetTaxListItem();
        }
    }

    private void FindGameObjects()
    {
        m_ScrollBarUIObj = transform.Find("Anchor_TR/Offset/ScrollBarUI").gameObject;
        m_ItemPanelObj = transform.Find("Anchor_TL/Offset/ItemPanel").gameObject;
        m_MessageUIObj = transform.Find("Anchor_TM/Offset/MessageUI").gameObject;
        m_MessageBGSpriteObj = m_MessageUIObj.transform.Find("BGSprite").gameObject;
        m_MessageLabelObj = m_MessageUIObj.transform.Find("LabelOffset/MessageLabel").gameObject;
        m_InfoTabObj = transform.Find("Anchor_TL/Offset/InfoTab").gameObject;
        m_TaxRateUIObj = m_InfoTabObj.transform.Find("TaxRateUI").gameObject;
        // The common building info UI is loaded under the info tab, so it shows and hides with
        // that tab.
        m_CommonBuildingInfoUIObj = GL.Inst.LoadCommonBuildingInfoUI(m_InfoTabObj);
        m_TaxItemSrcObj = m_ItemPanelObj.transform.Find("TaxItemUI").gameObject;
        m_TaxItemBGSpriteObj = m_TaxItemSrcObj.transform.Find("BGSprite").gameObject;
        m_MarketTabObj = transform.Find("Anchor_TL/Offset/MarketTab").gameObject;
        m_MarketItemSrcObj = m_MarketTabObj.transform.Find("MarketItemUI").gameObject;
        m_MarketItemBGSpriteObj = m_MarketItemSrcObj.transform.Find("BGSprite").gameObject;

        m_ItemPanel = m_ItemPanelObj.GetComponent<UIPanel>();
        m_ItemDraggablePanel = m_ItemPanelObj.GetComponent<UIScrollView>();
        m_MessageBGSprite = m_MessageBGSpriteObj.GetComponent<UISprite>();
        m_MessageLabel = m_MessageLabelObj.GetComponent<UILabel>();
        m_TaxItemBGBoxCollider = m_TaxItemBGSpriteObj.GetComponent<BoxCollider>();
        m_MarketItemBGBoxCollider = m_MarketItemBGSpriteObj.GetComponent<BoxCollider>();

        // Places the item panel one depth above the popup panel so the rows draw over the popup's
        // own widgets.
        m_ItemPanel.depth = m_InfoPopupPanel.depth + 1;

        // The templates stay hidden, so their clones also start inactive.
        m_TaxItemSrcObj.SetActive(false);
        m_MarketItemSrcObj.SetActive(false);
    }

    private void InitScripts()
    {
        PopupCommonBuildingInfoUI buildingInfo = m_CommonBuildingInfoUIObj.AddComponent<PopupCommonBuildingInfoUI>();
        buildingInfo.m_BuildingData = m_InfoPopup.SelectedLandData.Building;
        // Both width values are 40 units narrower than the screen.
        buildingInfo.m_StretchXWidth = GL.Inst.UICameraScreenSize.x - 40f;
        buildingInfo.m_ProfileClickCallBack = null;

        m_TaxRateUI = m_TaxRateUIObj.AddComponent<TaxOfficeTaxRateUI>();
        m_TaxRateUI.m_ContentsUI = this;
        m_TaxRateUI.m_TerritoryData = m_InfoPopup.SelectedLandData.Territory;
        m_TaxRateUI.m_StretchXWidth = GL.Inst.UICameraScreenSize.x -  40f;
    }

    private void DoStretch()
    {
        float screenWidth = GL.Inst.UICameraScreenSize.x;

        // In an NGUI clip region, x and y are the center and z and w are the size. For a 720-wide
        // screen, the width is 630 and the center x is 315, so the left edge sits at the panel's
        // local x of 0.
        Vector4 baseClipRegion = m_ItemPanel.baseClipRegion;
        baseClipRegion.z = GL.Inst.UICameraScreenSize.x - 90f;
        baseClipRegion.x = baseClipRegion.z / 2f;
        m_ItemPanel.baseClipRegion = baseClipRegion;

        // The label is 40 units narrower than its background so the text stays inside it.
        GL.Inst.StretchUIWidget(m_MessageBGSprite, screenWidth - 60f);
        GL.Inst.StretchUIWidget(m_MessageLabel, screenWidth - 100f);
    }

    /// <summary>
    /// Destroying the children of the item panel and market tab removes rows added earlier; the
    /// template rows are inactive, so GL.DestroyChildren keeps them. Each build starts from an
    /// empty list.
    /// </summary>
    private void ClearListItem()
    {
        GL.Inst.DestroyChildren(m_ItemPanelObj.transform);
        GL.Inst.DestroyChildren(m_MarketTabObj.transform);

        m_TaxItemUIList.Clear();

        m_ScrollBarUIObj.SetActive(false);
        m_ItemPanelObj.SetActive(false);
        m_MarketTabObj.SetActive(false);
        m_MessageUIObj.SetActive(false);
    }

    private void SetTaxListItem()
    {
        TerritoryData territoryData = m_InfoPopup.SelectedLandData.Territory;
        // Either a null or an empty list leads to the message panel.
        List<KingdomData.NeighborTaxLandData> taxLandDataList = territoryData.GetNeighborTaxKLandDataList();

        if (taxLandDataList == null || taxLandDataList.Count <= 0)
        {
            ShowMessageUI();
            return;
        }

        // 리스트 활성화
        m_ScrollBarUIObj.SetActive(true);
        m_ItemPanelObj.SetActive(true);

        GameObject itemClone = null;
        Vector3 position = Vector3.zero;
        TaxOfficeTaxItemUI scr = null;

        // The row height is the background's y scale times its collider height. For example, 1.0 ×
        // 110 gives 110.
        float itemHeight = m_TaxItemBGSpriteObj.transform.localScale.y * m_TaxItemBGBoxCollider.size.y;

        for (int i = 0, count = taxLandDataList.Count; i < count; i++)
        {
            itemClone = GameObject.Instantiate(m_TaxItemSrcObj) as GameObject;
            itemClone.transform.parent = m_TaxItemSrcObj.transform.parent;
            // The clone stays inactive while the component is added and its fields are set, so the
            // row's Awake, which reads m_LandData, runs only when SetActive(true) is called below.
            itemClone.SetActive(false);

            position = m_TaxItemSrcObj.transform.localPosition;
            // With a height of 110, row 0 sits on the template and row 3 sits 330 units below it.
            position.y -= (itemHeight * i);
            itemClone.transform.localPosition = position;

            scr = itemClone.AddComponent<TaxOfficeTaxItemUI>();
            scr.m_ContentsUI = this;
            // The row width follows the clip width set in DoStretch.
            scr.m_StretchXWidth = m_ItemPanel.baseClipRegion.z;
            scr.m_TerritoryData = territoryData;
            scr.m_LandData = taxLandDataList[i];

            m_TaxItemUIList.Add(scr);

            itemClone.SetActive(true);
        }

        // Moves the scroll view back to its starting position for the new content.
        m_ItemDraggablePanel.ResetPosition();
    }

    private void SetBuyMarketItem()
    {
        // The buy list contains Resource items paid for in gold.
        List<ShopItemData> itemList = DM.Inst.GetMarketItemList(GLEnum.ShopItemCategory.Resource, GLEnum.ShopItemPayType.Gold);

        if (itemList == null || itemList.Count <= 0)
        {
            ShowMessageUI();
            return;
        }

        m_MarketTabObj.SetActive(true);

        int dataIndex = 0;
        // Builds one row for each integer value from Food through Iron, inclusive. A row is built
        // even when its filtered list is empty. dataIndex counts rows from 0 and sets each row's
        // vertical offset.
        for (int i = (int)GLEnum.ShopItemType.Food; i <= (int)GLEnum.ShopItemType.Iron; i++, dataIndex++)
        {
            SetMarketItem(GetMarketItemTypeList(itemList, (GLEnum.ShopItemType)i), dataIndex, true);
        }
    }

    private void SetSellMarketItem()
    {
        // The sell list is fetched with ShopItemType.Gold, and its rows are grouped by pay type.
        List<ShopItemData> itemList = DM.Inst.GetMarketItemList(GLEnum.ShopItemCategory.Resource, GLEnum.ShopItemType.Gold);

        if (itemList == null || itemList.Count <= 0)
        {
            ShowMessageUI();
            return;
        }

        m_MarketTabObj.SetActive(true);

        int dataIndex = 0;
        for (int i = (int)GLEnum.ShopItemPayType.Food; i <= (int)GLEnum.ShopItemPayType.Iron; i++, dataIndex++)
        {
            SetMarketItem(GetMarketItemTypeList(itemList, (GLEnum.ShopItemPayType)i), dataIndex, false);
        }
    }

    /// <summary>
    /// Builds one market row from a list that is already filtered. itemDataIndex offsets the row
    /// downward in the same way as the tax rows.
    /// </summary>
    private void SetMarketItem(List<ShopItemData> itemList, int itemDataIndex, bool isBuyResource)
    {
        GameObject itemClone = null;
        Vector3 position = Vector3.zero;
        MarketItemUI scr = null;

        float itemHeight = m_MarketItemBGSpriteObj.transform.localScale.y * m_MarketItemBGBoxCollider.size.y;

        itemClone = GameObject.Instantiate(m_MarketItemSrcObj) as GameObject;
        itemClone.transform.parent = m_MarketItemSrcObj.transform.parent;
        // The clone is kept inactive for the same reason as the tax rows: MarketItemUI gets its
        // fields before it wakes.
        itemClone.SetActive(false);

        position = m_MarketItemSrcObj.transform.localPosition;
        position.y -= (itemHeight * itemDataIndex);
        itemClone.transform.localPosition = position;

        scr = itemClone.AddComponent<MarketItemUI>();
        scr.m_PopupPanel = m_InfoPopupPanel;
        scr.m_IsBuyResource = isBuyResource;
        scr.m_TerritoryData = m_InfoPopup.SelectedLandData.Territory;
        scr.m_ShopItemDataList = itemList;

        itemClone.SetActive(true);
    }

    /// <summary>
    /// Only the Collection tab maps to a specific message. Every other tab passes
    /// MessageStringType.None to the lookup.
    /// </summary>
    private void ShowMessageUI()
    {
        GLEnum.MessageStringType messageType = GLEnum.MessageStringType.None;

        switch (m_InfoPopup.ActiveTab)
        {
            case GLEnum.TaxOfficeInfoType.Collection:
                messageType = GLEnum.MessageStringType.NoInfoTradeTaxMessage;
                break;
        }

        m_MessageLabel.text = GL.Inst.LocalStringMgr.GetMessageString(messageType);
        m_MessageUIObj.SetActive(true);
    }

    /// <summary>
    /// Returns a new list with the matching items in input order. When nothing matches, the result
    /// is empty rather than null. The pay-type overload below works the same way.
    /// </summary>
    private List<ShopItemData> GetMarketItemTypeList(List<ShopItemData> itemList, GLEnum.ShopItemType itemType)
    {
        List<ShopItemData> returnList = new List<ShopItemData>();

        foreach (var data in itemList)
        {
            if (data.ItemType == itemType)
            {
                returnList.Add(data);
            }
        }

        return returnList;
    }

    private List<ShopItemData> GetMarketItemTypeList(List<ShopItemData> itemList, GLEnum.ShopItemPayType payType)
    {
        List<ShopItemData> returnList = new List<ShopItemData>();

        foreach (var data in itemList)
        {
            if (data.PayType == payType)
            {
                returnList.Add(data);
            }
        }

        return returnList;
    }

    /// <summary>
    /// ErrorAlertCallBack is given to the check. When it is invoked, it hides the loading popup and
    /// closes the whole popup. A passing check only hides the loading popup.
    /// </summary>
    private void ShrineTradeTaxListCallBack(CommonCBData cbData)
    {
        if (GL.Inst.CheckNTCommonCBData(cbData, ErrorAlertCallBack))
        {
            GL.Inst.HideLoadingPopup();
        }
    }

    private void ErrorAlertCallBack(bool ok)
    {
        GL.Inst.HideLoadingPopup();
        m_InfoPopup.ClosePopup();
    }
}
