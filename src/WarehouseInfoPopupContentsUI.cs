/*
 * Drives the contents of a warehouse info popup, with four tabs: building state, resource counts,
 * resource protection, and an item storage grid. Start runs in a fixed order: it looks up child
 * objects, attaches helper components and localized texts, lays widgets out to the screen width,
 * then fills the resource labels. The ActiveTab setter hides every tab and shows only the chosen
 * one, filling its data as it opens. The item tab builds one slot per storage capacity and puts an
 * item view into each occupied slot. Clicks on items and on the manage buttons are held back while
 * TerritoryData reports pending transfer data. They are stored in m_SelfCallBack and replayed once
 * ChangeItemPositionCallBack reports success.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class WarehouseInfoPopupContentsUI : MonoBehaviour
{
    /// <summary>
    /// Upper value passed to StringUtil.GetCountString with each of the five resource counts in
    /// SetUIData.
    /// </summary>
    private const long COUNT_MAX = 9999999L;
    /// <summary>
    /// X position of the first (Fire) resource item; the other four follow it at ITEM_WIDTH plus
    /// the computed gap.
    /// </summary>
    private const float BORDER_GAP = 20.0f;
    /// <summary>
    /// Serves two layouts: the width of each resource item, and the amount cut from the screen
    /// width for the storage clip region and per-line slot count.
    /// </summary>
    private const float ITEM_WIDTH = 140.0f;
    /// <summary>
    /// Horizontal spacing between storage slots; slot x is ITEM_WIDTH_GAP * (column + 1).
    /// </summary>
    private const float ITEM_WIDTH_GAP = 69.0f;
    /// <summary>
    /// Vertical spacing between storage rows; each row sits this much lower than the one above.
    /// </summary>
    private const float ITEM_HEIGHT_GAP = 67.0f;

    /// <summary>
    /// Assigned from outside before Start; supplies the active tab, the selected land data and the
    /// building button handlers.
    /// </summary>
    public WarehouseInfoPopup m_InfoPopup = null;
    /// <summary>
    /// Assigned from outside before Start; Start reads CurrTerritoryData from it, and SetUIData
    /// reads the five resource counts.
    /// </summary>
    public UserInfoData m_UserInfoData = null;
    /// <summary>
    /// Its depth is the base for the storage scroll panel (+1) and the drag root panel (+5).
    /// </summary>
    public UIPanel m_PopupPanel = null;
    private GameObject m_StateTabObj = null;
    private GameObject m_CommonBuildingStateUIObj = null;
    private GameObject m_IconSpriteObj = null;

    private GameObject m_ResourceTabObj = null;
    private GameObject m_ResourceItemUIObj = null;
    private GameObject m_ResourceItemUIBGObj = null;
    private GameObject m_ResourceItemTitleLabelObj = null;
    private GameObject m_ResourceUIObj = null;
    private GameObject m_ResourceUIBGObj = null;
    private GameObject m_ResourceFireItemObj = null;
    private GameObject m_ResourceFireCountLabelObj = null;
    private GameObject m_ResourceFireNameLabelObj = null;
    private GameObject m_ResourceLightItemObj = null;
    private GameObject m_ResourceLightCountLabelObj = null;
    private GameObject m_ResourceLightNameLabelObj = null;
    private GameObject m_ResourceWindItemObj = null;
    private GameObject m_ResourceWindCountLabelObj = null;
    private GameObject m_ResourceWindNameLabelObj = null;
    private GameObject m_ResourceEarthItemObj = null;
    private GameObject m_ResourceEarthCountLabelObj = null;
    private GameObject m_ResourceEarthNameLabelObj = null;
    private GameObject m_ResourceWaterItemObj = null;
    private GameObject m_ResourceWaterCountLabelObj = null;
    private GameObject m_ResourceWaterNameLabelObj = null;
    private GameObject m_ResourceDescUIObj = null;
    private GameObject m_ResourceDescBGSpriteObj = null;
    private GameObject m_ResourceDescDescBGSpriteObj = null;
    private GameObject m_ResourceDescTitleLabelObj = null;
    private GameObject m_ResourceDescDescLabelObj = null;

    private GameObject m_ProtectTabObj = null;
    private GameObject m_ProtectUIObj = null;

    private GameObject m_ItemTabObj = null;
    private GameObject m_ItemTabBGSpriteObj = null;
    private GameObject m_ItemStorageUIObj = null;
    private GameObject m_ItemStorageDragRootObj = null;
    private GameObject m_ItemStorageUIBGSpriteObj = null;
    private GameObject m_ItemStorageScrollViewObj = null;
    private GameObject m_ItemStorageScrollBarUIObj = null;
    private GameObject m_ItemStorageButtonUIObj = null;
    private GameObject m_DropBtnObj = null;
    private GameObject m_DropBtnLabelObj = null;
    private GameObject m_DecomposeBtnObj = null;
    private GameObject m_DecomposeBtnLabelObj = null;
    private GameObject m_SendHeroBtnObj = null;
    private GameObject m_SendHeroBtnLabelObj = null;
    private GameObject m_ExtendBtnObj = null;
    private GameObject m_ExtendBtnLabelObj = null;

    private GameObject m_ButtonUIObj = null;
    private GameObject m_CapacityIconSpriteObj = null;
    private GameObject m_CapacityInfoLabelObj = null;

    private UISprite m_ResourceItemUIBGSprite = null;
    private UISprite m_ResourceUIBGSprite = null;
    private UISprite m_ResourceDescBGSprite = null;
    private UISprite m_ResourceDescDescBGSprite = null;
    private UILabel m_ResourceItemTitleLabel = null;
    private UILabel m_ResourceFireCountLabel = null;
    private UILabel m_ResourceLightCountLabel = null;
    private UILabel m_ResourceWindCountLabel = null;
    private UILabel m_ResourceEarthCountLabel = null;
    private UILabel m_ResourceWaterCountLabel = null;
    private UILabel m_ResourceFireNameLabel = null;
    private UILabel m_ResourceLightNameLabel = null;
    private UILabel m_ResourceWindNameLabel = null;
    private UILabel m_ResourceEarthNameLabel = null;
    private UILabel m_ResourceWaterNameLabel = null;
    private UILabel m_ResourceDescTitleLabel = null;
    private UILabel m_ResourceDescDescLabel = null;
    private UISprite m_ItemTabBGSprite = null;
    private UIScrollView m_ItemStorageScrollView = null;
    private UIPanel m_ItemStoragePanel = null;
    private UILabel m_DropBtnLabel = null;
    private UILabel m_DecomposeBtnLabel = null;
    private UILabel m_SendHeroBtnLabel = null;
    private UILabel m_ExtendBtnLabel = null;
    private UILabel m_CapacityInfoLabel = null;
    private UIPanel m_ItemStorageDragRootPanel = null;

    private PopupCommonBuildingStateUI m_PopupCommonBuildingStateUI = null;
    private TerritoryData m_TerritoryData = null;

    private GameObject m_ItemSrcObj = null;
    private List<ITerritoryHeroItemData> m_StorageItemList = null;
    /// <summary>
    /// Number of storage slots per grid row, computed in DoStretch. SetStorageSlotUIData divides by
    /// it, so DoStretch must run first.
    /// </summary>
    private int m_ItemPerLineCount = 0;
    /// <summary>
    /// Maps slot index 0..capacity-1 to its slot component; rebuilt on every item-tab refresh and
    /// used to place items by CurSlotID.
    /// </summary>
    private Dictionary<int, PopupCommonItemSlotUI> m_StorageSlotUIDict = null;
    /// <summary>
    /// One shared list of every slot's drag-drop container; each slot and the background container
    /// get this same instance as their neighbors.
    /// </summary>
    private List<UIHeroItemContainer> m_SlotContainerList = null;
    /// <summary>
    /// Drag-drop container on the storage background sprite; created once and kept across
    /// refreshes, because clearing only destroys the scroll view's children.
    /// </summary>
    private UIHeroItemContainer m_BGConatiner = null;
    /// <summary>
    /// Action deferred while transfer data is pending; run and cleared on a successful
    /// ChangeItemPositionCallBack, cleared on failure or tab change.
    /// </summary>
    private Action m_SelfCallBack = null;
    /// <summary>
    /// Created the first time the Protect tab opens; stays null until then, which UpdateUserResData
    /// checks.
    /// </summary>
    private WarehouseProtectResUI m_WarehouseProtectResUI = null;
    /// <summary>
    /// Holds the arguments of an item click deferred by OnItemProfileClick, so ItemCallBackOpen can
    /// replay it.
    /// </summary>
    private ITerritoryHeroItemData m_TempterritoryHeroItemData = null;
    private HeroItemData m_TempitemData = null;

    /// <summary>
    /// Refreshes only the resource labels and the new-item icon, whichever tab is showing.
    /// </summary>
    public void UpdateUserInfoData()
    {
        this.SetUIData();
    }

    /// <summary>
    /// Rebuilds the whole storage grid from current territory data, even when the item tab is
    /// hidden.
    /// </summary>
    public void UpdateHeroItemData()
    {
        this.SetTableUIData();
    }

    /// <summary>
    /// Does nothing unless the Protect tab is showing and its component already exists.
    /// </summary>
    public void UpdateUserResData()
    {
        if ((this.m_InfoPopup.ActiveTab == GLEnum.WarehouseInfoType.Protect) && (this.m_WarehouseProtectResUI != null)) {
            this.m_WarehouseProtectResUI.UpdateUIData();
        }
    }

    /// <summary>
    /// Order matters here. InitScripts and DoStretch use the references FindGameObjects fills, and
    /// SetUIData needs m_TerritoryData set on the first line.
    /// </summary>
    void Start()
    {
        this.m_TerritoryData = this.m_UserInfoData.CurrTerritoryData;
        this.m_StorageSlotUIDict = new Dictionary<int, PopupCommonItemSlotUI>();
        this.m_SlotContainerList = new List<UIHeroItemContainer>();
        this.m_ItemPerLineCount = 0;
        this.m_WarehouseProtectResUI = null;
        this.m_TempterritoryHeroItemData = null;
        this.m_TempitemData = null;
        this.FindGameObjects();
        this.InitScripts();
        this.DoStretch();
        this.SetUIData();
    }

    /// <summary>
    /// The getter reads the popup's tab. The setter only switches what is shown and does not write
    /// the value back to m_InfoPopup.
    /// </summary>
    public GLEnum.WarehouseInfoType ActiveTab {
        get { return this.m_InfoPopup.ActiveTab; }

        set {
            // Every tab and the top-right button bar are hidden first, so only the case below
            // turns one back on.
            this.m_StateTabObj.SetActive(false);
            this.m_ResourceTabObj.SetActive(false);
            this.m_ProtectTabObj.SetActive(false);
            this.m_ItemTabObj.SetActive(false);
            this.m_ButtonUIObj.SetActive(false);
            // Starts the pending-transfer check. m_SelfCallBack is cleared on the next line, so
            // any reply that arrives after that has nothing deferred to run.
            this.ChangeItemPosition();
            this.m_SelfCallBack = null;
            switch (value) {
                case GLEnum.WarehouseInfoType.State:
                    this.m_StateTabObj.SetActive(true);
                    break;
                case GLEnum.WarehouseInfoType.Resource:
                    this.m_ResourceTabObj.SetActive(true);
                    this.SetUIData();
                    break;
                // The item tab is the only one that also shows the top-right capacity bar, and it
                // rebuilds the grid each time it opens.
                case GLEnum.WarehouseInfoType.Item:
                    this.m_ItemTabObj.SetActive(true);
                    this.m_ButtonUIObj.SetActive(true);
                    this.SetTableUIData();
                    break;
                // The Protect tab creates its component the first time and only refreshes it on
                // later openings.
                case GLEnum.WarehouseInfoType.Protect:
                    this.m_ProtectTabObj.SetActive(true);
                    this.SetProtectUIData();
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Resolves every child by hierarchy path and then caches its NGUI components. A renamed node
    /// in the prefab would make Find return null and throw on .gameObject.
    /// </summary>
    private void FindGameObjects()
    {
        this.m_StateTabObj = this.transform.Find("Anchor_TL/Offset/StateTab").gameObject;
        // The shared building-state UI is loaded as a child of the state tab, and InitScripts
        // attaches its component.
        this.m_CommonBuildingStateUIObj = GL.Inst.LoadCommonBuildingStateUI(this.m_StateTabObj);
        this.m_IconSpriteObj = this.transform.Find("Anchor_TL/Offset/IconSprite").gameObject;

        this.m_ResourceTabObj = this.transform.Find("Anchor_TL/Offset/ResourceTab").gameObject;
        this.m_ResourceItemUIObj = this.m_ResourceTabObj.transform.Find("ResourceUI/ResourceItemUI").gameObject;
        this.m_ResourceItemUIBGObj = this.m_ResourceItemUIObj.transform.Find("Anchor_L/Offset/BGSprite").gameObject;
        this.m_ResourceItemTitleLabelObj = this.m_ResourceItemUIObj.transform.Find("Anchor_L/Offset/Title/LabelOffset/TitleLabel").gameObject;
        this.m_ResourceUIObj = this.m_ResourceItemUIObj.transform.Find("Anchor_L/Offset/ResourceUI").gameObject;
        this.m_ResourceUIBGObj = this.m_ResourceUIObj.transform.Find("BGSprite").gameObject;
        this.m_ResourceFireItemObj = this.m_ResourceUIObj.transform.Find("Fire").gameObject;
        this.m_ResourceFireCountLabelObj = this.m_ResourceFireItemObj.transform.Find("LabelOffset/CountLabel").gameObject;
        this.m_ResourceLightItemObj = this.m_ResourceUIObj.transform.Find("Light").gameObject;
        this.m_ResourceLightCountLabelObj = this.m_ResourceLightItemObj.transform.Find("LabelOffset/CountLabel").gameObject;
        this.m_ResourceWindItemObj = this.m_ResourceUIObj.transform.Find("Wind").gameObject;
        this.m_ResourceWindCountLabelObj = this.m_ResourceWindItemObj.transform.Find("LabelOffset/CountLabel").gameObject;
        this.m_ResourceEarthItemObj = this.m_ResourceUIObj.transform.Find("Earth").gameObject;
        this.m_ResourceEarthCountLabelObj = this.m_ResourceEarthItemObj.transform.Find("LabelOffset/CountLabel").gameObject;
        this.m_ResourceWaterItemObj = this.m_ResourceUIObj.transform.Find("Water").gameObject;
        this.m_ResourceWaterCountLabelObj = this.m_ResourceWaterItemObj.transform.Find("LabelOffset/CountLabel").gameObject;
        this.m_ResourceFireNameLabelObj = this.m_ResourceFireItemObj.transform.Find("LabelOffset/NameLabel").gameObject;
        this.m_ResourceLightNameLabelObj = this.m_ResourceLightItemObj.transform.Find("LabelOffset/NameLabel").gameObject;
        this.m_ResourceWindNameLabelObj = this.m_ResourceWindItemObj.transform.Find("LabelOffset/NameLabel").gameObject;
        this.m_ResourceEarthNameLabelObj = this.m_ResourceEarthItemObj.transform.Find("LabelOffset/NameLabel").gameObject;
        this.m_ResourceWaterNameLabelObj = this.m_ResourceWaterItemObj.transform.Find("LabelOffset/NameLabel").gameObject;

        this.m_ResourceDescUIObj = this.m_ResourceTabObj.transform.Find("ResourceUI/ResourceDescUI").gameObject;
        this.m_ResourceDescBGSpriteObj = this.m_ResourceDescUIObj.transform.Find("Anchor_L/Offset/BGSprite").gameObject;
        this.m_ResourceDescDescBGSpriteObj = this.m_ResourceDescUIObj.transform.Find("Anchor_L/Offset/Desc/BGSprite").gameObject;
        this.m_ResourceDescTitleLabelObj = this.m_ResourceDescUIObj.transform.Find("Anchor_L/Offset/Title/LabelOffset/TitleLabel").gameObject;
        this.m_ResourceDescDescLabelObj = this.m_ResourceDescUIObj.transform.Find("Anchor_L/Offset/Desc/LabelOffset/DescLabel").gameObject;

        this.m_ProtectTabObj = this.transform.Find("Anchor_TL/Offset/ProtectTab").gameObject;
        this.m_ProtectUIObj = this.m_ProtectTabObj.transform.Find("ProtectUI").gameObject;

        this.m_ItemTabObj = this.transform.Find("Anchor_TL/Offset/ItemTab").gameObject;
        this.m_ItemTabBGSpriteObj = this.m_ItemTabObj.transform.Find("BGSprite").gameObject;
        this.m_ItemStorageUIObj = this.m_ItemTabObj.transform.Find("StorageUI").gameObject;
        this.m_ItemStorageDragRootObj = this.m_ItemStorageUIObj.transform.Find("DragUIRoot").gameObject;
        this.m_ItemStorageUIBGSpriteObj = this.m_ItemStorageUIObj.transform.Find("BGSprite").gameObject;
        this.m_ItemStorageScrollViewObj = this.m_ItemStorageUIObj.transform.Find("ScrollUI/ScrollView").gameObject;
        this.m_ItemStorageScrollBarUIObj = this.m_ItemStorageUIObj.transform.Find("ScrollBarUI").gameObject;
        this.m_ItemStorageButtonUIObj = this.m_ItemTabObj.transform.Find("ButtonUI").gameObject;
        this.m_DropBtnObj = this.m_ItemStorageButtonUIObj.transform.Find("DropBtn").gameObject;
        this.m_DropBtnLabelObj = this.m_DropBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
        this.m_DecomposeBtnObj = this.m_ItemStorageButtonUIObj.transform.Find("DecomposeBtn").gameObject;
        this.m_DecomposeBtnLabelObj = this.m_DecomposeBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
        this.m_SendHeroBtnObj = this.m_ItemStorageButtonUIObj.transform.Find("SendHeroBtn").gameObject;
        this.m_SendHeroBtnLabelObj = this.m_SendHeroBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
        this.m_ExtendBtnObj = this.m_ItemStorageButtonUIObj.transform.Find("ExtendBtn").gameObject;
        this.m_ExtendBtnLabelObj = this.m_ExtendBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;

        this.m_ButtonUIObj = this.transform.Find("Anchor_TR/Offset/ButtonUI").gameObject;
        this.m_CapacityIconSpriteObj = this.m_ButtonUIObj.transform.Find("CapacityUI/IconSprite").gameObject;
        this.m_CapacityInfoLabelObj = this.m_ButtonUIObj.transform.Find("CapacityUI/InfoLabel").gameObject;

        this.m_ResourceItemUIBGSprite = this.m_ResourceItemUIBGObj.GetComponent<UISprite>();
        this.m_ResourceUIBGSprite = this.m_ResourceUIBGObj.GetComponent<UISprite>();
        this.m_ResourceDescBGSprite = this.m_ResourceDescBGSpriteObj.GetComponent<UISprite>();
        this.m_ResourceDescDescBGSprite = this.m_ResourceDescDescBGSpriteObj.GetComponent<UISprite>();
        this.m_ResourceItemTitleLabel = this.m_ResourceItemTitleLabelObj.GetComponent<UILabel>();
        this.m_ResourceFireCountLabel = this.m_ResourceFireCountLabelObj.GetComponent<UILabel>();
        this.m_ResourceLightCountLabel = this.m_ResourceLightCountLabelObj.GetComponent<UILabel>();
        this.m_ResourceWindCountLabel = this.m_ResourceWindCountLabelObj.GetComponent<UILabel>();
        this.m_ResourceEarthCountLabel = this.m_ResourceEarthCountLabelObj.GetComponent<UILabel>();
        this.m_ResourceWaterCountLabel = this.m_ResourceWaterCountLabelObj.GetComponent<UILabel>();
        this.m_ResourceFireNameLabel = this.m_ResourceFireNameLabelObj.GetComponent<UILabel>();
        this.m_ResourceLightNameLabel = this.m_ResourceLightNameLabelObj.GetComponent<UILabel>();
        this.m_ResourceWindNameLabel = this.m_ResourceWindNameLabelObj.GetComponent<UILabel>();
        this.m_ResourceEarthNameLabel = this.m_ResourceEarthNameLabelObj.GetComponent<UILabel>();
        this.m_ResourceWaterNameLabel = this.m_ResourceWaterNameLabelObj.GetComponent<UILabel>();
        this.m_ResourceDescTitleLabel = this.m_ResourceDescTitleLabelObj.GetComponent<UILabel>();
        this.m_ResourceDescDescLabel = this.m_ResourceDescDescLabelObj.GetComponent<UILabel>();
        this.m_ItemTabBGSprite = this.m_ItemTabBGSpriteObj.GetComponent<UISprite>();
        this.m_ItemStorageScrollView = this.m_ItemStorageScrollViewObj.GetComponent<UIScrollView>();
        this.m_ItemStoragePanel = this.m_ItemStorageScrollViewObj.GetComponent<UIPanel>();
        this.m_DropBtnLabel = this.m_DropBtnLabelObj.GetComponent<UILabel>();
        this.m_DecomposeBtnLabel = this.m_DecomposeBtnLabelObj.GetComponent<UILabel>();
        this.m_SendHeroBtnLabel = this.m_SendHeroBtnLabelObj.GetComponent<UILabel>();
        this.m_ExtendBtnLabel = this.m_ExtendBtnLabelObj.GetComponent<UILabel>();
        this.m_CapacityInfoLabel = this.m_CapacityInfoLabelObj.GetComponent<UILabel>();
        this.m_ItemStorageDragRootPanel = this.m_ItemStorageDragRootObj.GetComponent<UIPanel>();

        // The storage panel draws just above the popup, and the drag root draws higher still, so a
        // dragged item stays above the grid.
        this.m_ItemStoragePanel.depth = this.m_PopupPanel.depth + 1;
        this.m_ItemStorageDragRootPanel.depth = this.m_PopupPanel.depth + 5;
        // NGUI setting: no scrolling when all slots fit inside the clip region.
        this.m_ItemStorageScrollView.disableDragIfFits = true;
        // Both start hidden. SetUIData decides the icon, and the ActiveTab setter decides the
        // button bar.
        this.m_IconSpriteObj.SetActive(false);
        this.m_ButtonUIObj.SetActive(false);

    }

    /// <summary>
    /// Requires FindGameObjects to have run. Hooks the building-state buttons to the popup's
    /// handlers and fills the static localized labels.
    /// </summary>
    private void InitScripts()
    {
        this.m_PopupCommonBuildingStateUI = this.m_CommonBuildingStateUIObj.AddComponent<PopupCommonBuildingStateUI>();
        this.m_PopupCommonBuildingStateUI.m_BuildBtnClickCallBack = this.m_InfoPopup.OnBuildBtnClick;
        this.m_PopupCommonBuildingStateUI.m_ImmediateBtnClickCallBack = this.m_InfoPopup.OnImmediateBtnClick;
        this.m_PopupCommonBuildingStateUI.m_CancelBtnClickCallBack = this.m_InfoPopup.OnCancelBtnClick;
        this.m_PopupCommonBuildingStateUI.m_ReduceBtnClickCallBack = this.m_InfoPopup.OnReduceBtnClick;
        this.m_PopupCommonBuildingStateUI.m_DestroyBtnClickCallBack = this.m_InfoPopup.OnDestroyBtnClick;
        this.m_PopupCommonBuildingStateUI.m_SelectedLandData = this.m_InfoPopup.SelectedLandData;

        this.m_ResourceItemTitleLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.WarehouseItemTitle);
        this.m_ResourceDescTitleLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.WarehouseDescTitle);
        this.m_ResourceDescDescLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.WarehouseDescDescription);
        this.m_DropBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ItemSelectDrop);
        this.m_DecomposeBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ItemSelectDecompose);
        this.m_SendHeroBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ItemSelectSendHero);
        this.m_ExtendBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ItemStorageExtend);

        // Button clicks are routed by method name to this object, so the handler names below must
        // stay as written.
        GL.Inst.InstallButtonMsg(this.m_DropBtnObj, this.gameObject, "OnDropBtnClick");
        GL.Inst.InstallButtonMsg(this.m_DecomposeBtnObj, this.gameObject, "OnDecomposeBtnClick");
        GL.Inst.InstallButtonMsg(this.m_SendHeroBtnObj, this.gameObject, "OnSendHeroBtnClick");
        GL.Inst.InstallButtonMsg(this.m_ExtendBtnObj, this.gameObject, "OnExtendBtnClick");

        // Loaded once as a hidden template at the origin. SetStorageUIData clones it into each
        // occupied slot with NGUITools.AddChild.
        this.m_ItemSrcObj = GL.Inst.LoadCommonItemUI(this.m_ItemStorageUIObj);
        this.m_ItemSrcObj.SetActive(false);
        this.m_ItemSrcObj.transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// Fits the layout to the UI camera width. Example with width 1280: backgrounds stretch to 1240
    /// and 1200, the resource items sit at x 20, 275, 530, 785, 1040, and the storage clip width is
    /// 1140, centred at x 570. It also gives 16 slots per line.
    /// </summary>
    private void DoStretch()
    {
        float uiWidth = GL.Inst.UICameraScreenSize.x;
        float leftUIWidth = uiWidth - 80.0f;

        // Resource
        GL.Inst.StretchUIWidget(this.m_ResourceItemUIBGSprite, uiWidth - 40.0f);
        GL.Inst.StretchUIWidget(this.m_ResourceUIBGSprite, leftUIWidth);

        // The 700 below is the five items at ITEM_WIDTH 140, and the 40 is two borders. The
        // leftover space is split into four gaps: (1200 - 740) / 4 = 115 at width 1280.
        int itemCount = 5;
        float itemGap = (leftUIWidth - 700.0f - 40.0f) / (itemCount - 1);
        // On a narrow screen the items touch instead of overlapping through a negative gap.
        if (itemGap < 0.0f) {
            itemGap = 0.0f;
        }
        Vector3 pos = this.m_ResourceFireItemObj.transform.localPosition;
        float posX = BORDER_GAP;
        pos.x = posX;
        this.m_ResourceFireItemObj.transform.localPosition = pos;
        // Each step moves one item width plus one gap: 20 + 140 + 115 = 275 for Light.
        pos.x += itemGap + ITEM_WIDTH;
        this.m_ResourceLightItemObj.transform.localPosition = pos;
        pos.x += itemGap + ITEM_WIDTH;
        this.m_ResourceWindItemObj.transform.localPosition = pos;
        pos.x += itemGap + ITEM_WIDTH;
        this.m_ResourceEarthItemObj.transform.localPosition = pos;
        pos.x += itemGap + ITEM_WIDTH;
        this.m_ResourceWaterItemObj.transform.localPosition = pos;

        GL.Inst.StretchUIWidget(this.m_ResourceDescBGSprite, uiWidth - 40.0f);
        GL.Inst.StretchUIWidget(this.m_ResourceDescDescBGSprite, leftUIWidth);
        GL.Inst.StretchUIWidget(this.m_ResourceDescDescLabel, uiWidth - 120.0f);

        // Item
        GL.Inst.StretchUIWidget(this.m_ItemTabBGSprite, uiWidth - 40.0f);
        pos = this.m_ItemStorageScrollBarUIObj.transform.localPosition;
        pos.x = uiWidth - 80.0f;
        this.m_ItemStorageScrollBarUIObj.transform.localPosition = pos;

        // The clip width is the screen width less ITEM_WIDTH. The centre x is set to half of it,
        // so the region starts at the panel's local zero.
        Vector4 clipRegion = this.m_ItemStoragePanel.baseClipRegion;
        clipRegion.z = uiWidth - ITEM_WIDTH;
        clipRegion.x = clipRegion.z / 2.0f;
        this.m_ItemStoragePanel.baseClipRegion = clipRegion;

        // Counts how many slot spacings fit after taking off one item width and half a spacing:
        // (1280 - 140 - 34.5) / 69 = 16.02, which floors to 16.
        float itemCountFloat = (uiWidth - ITEM_WIDTH - ITEM_WIDTH_GAP / 2.0f) / ITEM_WIDTH_GAP;
        this.m_ItemPerLineCount = (int)Math.Floor(itemCountFloat);
        pos = this.m_ExtendBtnObj.transform.localPosition;
        // Places the extend button from the right edge: 1280 - 165 = 1115.
        pos.x = uiWidth - 155.0f - 10.0f;
        this.m_ExtendBtnObj.transform.localPosition = pos;
    }

    /// <summary>
    /// Rewrites all five name and count labels from m_UserInfoData. The storage icon shows only
    /// while the territory reports a new item in storage.
    /// </summary>
    private void SetUIData()
    {
        this.m_ResourceFireNameLabel.text = StringUtil.GetResourceString(GLEnum.ReqResourceType.Fire);
        this.m_ResourceLightNameLabel.text = StringUtil.GetResourceString(GLEnum.ReqResourceType.Light);
        this.m_ResourceWindNameLabel.text = StringUtil.GetResourceString(GLEnum.ReqResourceType.Wind);
        this.m_ResourceEarthNameLabel.text = StringUtil.GetResourceString(GLEnum.ReqResourceType.Earth);
        this.m_ResourceWaterNameLabel.text = StringUtil.GetResourceString(GLEnum.ReqResourceType.Water);

        this.m_ResourceFireCountLabel.text = StringUtil.GetCountString(COUNT_MAX, this.m_UserInfoData.FireCount);
        this.m_ResourceLightCountLabel.text = StringUtil.GetCountString(COUNT_MAX, this.m_UserInfoData.LightCount);
        this.m_ResourceWindCountLabel.text = StringUtil.GetCountString(COUNT_MAX, this.m_UserInfoData.WindCount);
        this.m_ResourceEarthCountLabel.text = StringUtil.GetCountString(COUNT_MAX, this.m_UserInfoData.EarthCount);
        this.m_ResourceWaterCountLabel.text = StringUtil.GetCountString(COUNT_MAX, this.m_UserInfoData.WaterCount);

        this.m_IconSpriteObj.SetActive(this.m_TerritoryData.IsNewHeroItemInStorage());
    }

    /// <summary>
    /// Order matters: the item list is fetched first for the capacity text, old slots are destroyed
    /// before new ones are made, and slots must exist before items look them up.
    /// </summary>
    private void SetTableUIData()
    {
        this.m_StorageItemList = this.m_TerritoryData.GetTerritoryStorageItemDataList();
        this.SetStorageStatusUI();
        this.ClearTableUIData();
        this.SetStorageSlotUIData();
        this.SetStorageUIData();
    }

    /// <summary>
    /// Removes only the scroll view's children. The background container on the storage sprite
    /// survives and is reused.
    /// </summary>
    private void ClearTableUIData()
    {
        this.m_StorageSlotUIDict.Clear();
        NGUITools.DestroyChildren(this.m_ItemStorageScrollViewObj.transform);
    }

    /// <summary>
    /// Creates one slot per maximum storage count, laid out left to right and wrapped every
    /// m_ItemPerLineCount. With 16 per line, slot 17 is column 1, row 1, at x 69 * 1 + 69 = 138 and
    /// y -67.
    /// </summary>
    private void SetStorageSlotUIData()
    {
        this.m_SlotContainerList.Clear();
        PopupCommonItemSlotUI slotUI = null;
        GameObject slotObj = null;
        Vector3 slotPos = Vector3.zero;
        int maxItemCount = this.m_TerritoryData.GetMaxStoageCount();
        for (int i = 0; i < maxItemCount; ++i) {
            slotObj = GL.Inst.LoadCommonItemSlotUI(this.m_ItemStorageScrollViewObj);
            slotObj.name = string.Format("Slot{0}", i.ToString());
            int xIndex = i % this.m_ItemPerLineCount;
            int yIndex = i / this.m_ItemPerLineCount;
            slotPos = Vector3.zero;
            slotPos.x = (ITEM_WIDTH_GAP) * xIndex + ITEM_WIDTH_GAP;
            slotPos.y = -ITEM_HEIGHT_GAP * yIndex;
            slotObj.transform.localPosition = slotPos;
            slotObj.transform.localRotation = new Quaternion(0.0f, 0.0f, 0.0f, 0.0f);
            // The slot is kept inactive while its component and fields are set, then activated
            // once it has them.
            slotObj.SetActive(false);

            slotUI = slotObj.AddComponent<PopupCommonItemSlotUI>();
            slotUI.ItemStoreType = GLEnum.ItemStoreType.Storage;
            slotUI.SlotID = i;
            slotUI.IsEquipSlot = false;
            // Dictionary.Add would throw on a repeated key. ClearTableUIData empties the
            // dictionary before this loop, so the keys 0..max-1 are new each time.
            this.m_StorageSlotUIDict.Add(i, slotUI);
            slotObj.SetActive(true);
            this.m_SlotContainerList.Add(slotUI.DragDropContainer);
        }

        // A second pass is needed because every container must be in the shared list before any
        // slot receives it as its neighbors.
        for (int i = 0; i < maxItemCount; ++i) {
            slotUI = this.m_StorageSlotUIDict[i];
            slotUI.NeighborContainerList = this.m_SlotContainerList;
        }

        // The background container marks itself as a dummy equip slot of storage type. It is given
        // the same neighbor list, so drops onto the background can reach the slots.
        if (this.m_BGConatiner == null) {
            this.m_BGConatiner = this.m_ItemStorageUIBGSpriteObj.AddComponent<UIHeroItemContainer>();
            this.m_BGConatiner.IsEquipSlot = true;
            this.m_BGConatiner.IsDummy = true;
            this.m_BGConatiner.ItemStoreType = GLEnum.ItemStoreType.Storage;
        }

        this.m_BGConatiner.NeighborContainerList = this.m_SlotContainerList;
        // Returns the scroll view to its start after the grid is rebuilt.
        this.m_ItemStorageScrollView.ResetPosition();
    }

    /// <summary>
    /// Reads the item list again and puts a clone of the item template into the slot named by each
    /// item's CurSlotID.
    /// </summary>
    private void SetStorageUIData()
    {
        PopupCommonItemSlotUI slotUI = null;
        GameObject itemObj = null;
        PopupCommonItemUI itemUI = null;
        List<ITerritoryHeroItemData> storageItemList = this.m_TerritoryData.GetTerritoryStorageItemDataList();
        foreach (ITerritoryHeroItemData territoryHeroItemData in storageItemList) {
            if (territoryHeroItemData == null) {
                GL.Inst.DebugLogWarning("MiniItemStoragePopupContentsUI::SetStorageUIData StorageData null");
                continue;
            }

            int slotID = territoryHeroItemData.CurSlotID;
            // TryGetValue sets slotUI to null on a miss, so a slot from the previous loop turn is
            // never reused. An item whose slot ID is beyond capacity is skipped.
            this.m_StorageSlotUIDict.TryGetValue(slotID, out slotUI);
            if (slotUI == null) {
                continue;
            }

            itemObj = NGUITools.AddChild(slotUI.gameObject, this.m_ItemSrcObj);
            itemUI = itemObj.AddComponent<PopupCommonItemUI>();
            // Storage items carry no hero; clicking the view calls back into OnItemProfileClick.
            itemUI.m_TerritoryHeroData = null;
            itemUI.m_TerritoryHeroItemData = territoryHeroItemData;
            itemUI.m_HeroItemData = territoryHeroItemData.ItemGainedData.HeroItemData;
            itemUI.m_ItemClickInfoCallBack = this.OnItemProfileClick;
            itemObj.SetActive(true);
        }
    }

    /// <summary>
    /// The object is switched off while the component is added and back on after. Unity delays
    /// Awake on an inactive object, so the component's start-up runs when it is reactivated.
    /// </summary>
    private void SetProtectUIData()
    {
        if (this.m_WarehouseProtectResUI == null) {
            this.m_ProtectUIObj.SetActive(false);
            this.m_WarehouseProtectResUI = this.m_ProtectUIObj.AddComponent<WarehouseProtectResUI>();
            this.m_ProtectUIObj.SetActive(true);
        }
        else {
            this.m_WarehouseProtectResUI.UpdateUIData();
        }
    }

    /// <summary>
    /// Replays the stored click and then clears the stored arguments. The replay may store them
    /// again if transfer data is still pending.
    /// </summary>
    private void ItemCallBackOpen()
    {
        this.OnItemProfileClick(m_TempterritoryHeroItemData, m_TempitemData);
        this.m_TempterritoryHeroItemData = null;
        this.m_TempitemData = null;
    }

    /// <summary>
    /// While transfer data is pending, the click is saved and deferred behind ChangeItemPosition.
    /// Otherwise an item whose gained state is false is first recorded as looked at, and then the
    /// profile popup opens in warehouse mode.
    /// </summary>
    public void OnItemProfileClick(ITerritoryHeroItemData territoryHeroItemData, HeroItemData itemData)
    {
        if (this.m_TerritoryData.IsExistHeroItemTransData() == true) {
            this.m_TempterritoryHeroItemData = territoryHeroItemData;
            this.m_TempitemData = itemData;
            this.m_SelfCallBack = this.ItemCallBackOpen;
            this.ChangeItemPosition();
            return;
        }

        // A missing gained-data entry skips the marking but still opens the popup.
        TerritoryData.ItemGainedData itemGainedData = this.m_TerritoryData.GetItemGainedData(territoryHeroItemData.ItemGainedID);
        if (itemGainedData != null) {
            if (itemGainedData.ItemState == false) {
                this.m_TerritoryData.AddLookedItemGainedID(territoryHeroItemData.ItemGainedID);
            }
        }
        HeroItemProfilePopup itemProfilePopup = GL.Inst.PopupMgr.ShowPopup<HeroItemProfilePopup>();
        itemProfilePopup.m_TerritoryHeroItemData = territoryHeroItemData;
        itemProfilePopup.m_HeroItemData = itemData;
        itemProfilePopup.m_ItemButtonOption = GLEnum.ItemButtonOption.WareHouse;
    }

    /// <summary>
    /// Asks TerritoryData to check its pending transfer data with -1L, and its answer arrives in
    /// ChangeItemPositionCallBack.
    /// </summary>
    private void ChangeItemPosition()
    {
        this.m_TerritoryData.CheckHeroItemTransData(-1L, ChangeItemPositionCallBack);
    }

    /// <summary>
    /// On success the deferred action runs once and is cleared. On failure it is dropped, so the
    /// user must click again.
    /// </summary>
    private void ChangeItemPositionCallBack(bool isOK)
    {
        if (isOK) {
            if (this.m_SelfCallBack != null) {
                this.m_SelfCallBack();
                // The field is cleared after the call. A handler that defers itself again inside
                // the call has its new value overwritten here.
                this.m_SelfCallBack = null;
            }
        }
        else {
            this.m_SelfCallBack = null;
        }
    }

    /// <summary>
    /// Shows "items / capacity" and puts the icon just left of the text. For a 120-wide label the
    /// icon moves to x -125.
    /// </summary>
    private void SetStorageStatusUI()
    {
        this.m_CapacityInfoLabel.text = GL.Inst.LocalStringMgr.GetButtonString(
            GLEnum.ButtonStringType.ItemStorageStatus,
            StringUtil.GetCountString(this.m_StorageItemList.Count),
            StringUtil.GetCountString(this.m_TerritoryData.GetMaxStoageCount()));
        Vector3 pos = this.m_CapacityIconSpriteObj.transform.localPosition;
        pos.x = -(this.m_CapacityInfoLabel.width + 5);
        this.m_CapacityIconSpriteObj.transform.localPosition = pos;
    }

    /// <summary>
    /// This pattern is shared by the three manage buttons. An empty storage shows an alert, pending
    /// transfer data defers the same handler, and otherwise ItemManagePopup opens on the matching
    /// tab.
    /// </summary>
    private void OnDropBtnClick()
    {
        // Uses the list cached by the last SetTableUIData, so the check is only as current as the
        // last grid refresh.
        if (this.m_StorageItemList.Count == 0) {
            GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ItemDropTitle, GLEnum.MessageStringType.ItemNoSelectableItem);
            return;
        }

        if (this.m_TerritoryData.IsExistHeroItemTransData() == true) {
            // When replayed after the check, the handler runs from the top, so the empty check and
            // the pending check are applied again.
            this.m_SelfCallBack = this.OnDropBtnClick;
            this.ChangeItemPosition();
            return;
        }

        ItemManagePopup itemManagePopup = GL.Inst.PopupMgr.ShowPopup<ItemManagePopup>();
        itemManagePopup.ActiveTab = GLEnum.ItemManagePopupType.Drop;
    }

    /// <summary>
    /// Same flow as OnDropBtnClick, but it opens the Decompose tab and uses the decompose alert
    /// title.
    /// </summary>
    private void OnDecomposeBtnClick()
    {
        if (this.m_StorageItemList.Count == 0) {
            GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ItemDecomposeTitle, GLEnum.MessageStringType.ItemNoSelectableItem);
            return;
        }

        if (this.m_TerritoryData.IsExistHeroItemTransData() == true) {
            this.m_SelfCallBack = this.OnDecomposeBtnClick;
            this.ChangeItemPosition();
            return;
        }

        ItemManagePopup itemManagePopup = GL.Inst.PopupMgr.ShowPopup<ItemManagePopup>();
        itemManagePopup.ActiveTab = GLEnum.ItemManagePopupType.Decompose;
    }

    /// <summary>
    /// Same flow as OnDropBtnClick, but it opens the SendHero tab and uses the send-hero alert
    /// title.
    /// </summary>
    private void OnSendHeroBtnClick()
    {
        if (this.m_StorageItemList.Count == 0) {
            GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ItemSendHeroTitle, GLEnum.MessageStringType.ItemNoSelectableItem);
            return;
        }

        if (this.m_TerritoryData.IsExistHeroItemTransData() == true) {
            this.m_SelfCallBack = this.OnSendHeroBtnClick;
            this.ChangeItemPosition();
            return;
        }

        ItemManagePopup itemManagePopup = GL.Inst.PopupMgr.ShowPopup<ItemManagePopup>();
        itemManagePopup.ActiveTab = GLEnum.ItemManagePopupType.SendHero;
    }

    private void OnExtendBtnClick()
    {

    }

}
