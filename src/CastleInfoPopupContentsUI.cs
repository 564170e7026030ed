/*
 * Drives the content area of a castle info popup, showing one of four tab views: a building state
 * panel, a recycled list of hero-deployable buildings, a lord info panel filled from a server
 * reply, or a list of shop items. Start caches scene objects by fixed paths, connects the building
 * state buttons to the owning popup and sizes clip regions to the screen width, so m_InfoPopup and
 * m_InfoPopupPanel must be assigned before Start runs. Each tab change through ActiveTab first
 * clears and hides the shared item panel, then fills the chosen view. The lord info panel is built
 * after a network reply: the SetIconText_ methods record each section's row count as a height, and
 * DoStretchContents reads those heights to size and stack the sections.
 */
using System.Collections.Generic;

using UnityEngine;

[AddComponentMenu("Project/Popup/CastleInfoPopup/CastleInfoPopupContentsUI")]
public class CastleInfoPopupContentsUI : RecyclerView
{
    /// <summary>
    /// Vertical spacing in local units between stacked icon-text rows, also used as the x indent of
    /// arm unit rows; a section's content height is rows times this value, e.g. 6 rows give 180.
    /// </summary>
    private const float ICONTEXT_GAP = 30.0f;

    /// <summary>
    /// Owning popup, assigned from outside. Its ActiveTab decides which refresh and recycler hooks
    /// act here, and its handlers receive the building state button clicks wired in InitScripts.
    /// </summary>
    public CastleInfoPopup m_InfoPopup = null;
    /// <summary>
    /// Base depth for this content: the item panel is set two above it and the lord info panel one
    /// above it in FindGameObjects, so the item list draws over the lord info panel.
    /// </summary>
    public UIPanel m_InfoPopupPanel = null;
    /// <summary>
    /// Territory whose deployable buildings and lord hero are shown; also handed to every deploy
    /// row, shop row and the lord hero item.
    /// </summary>
    public TerritoryData m_TerritoryData = null;
    /// <summary>
    /// Passed through to each shop row built by SetShopListItem; not read here otherwise.
    /// </summary>
    public ManageInfoData m_ManageInfoData = null;

    GameObject m_ScrollBarUIObj = null;

    /// <summary>
    /// Item panel objects shared by the deploy list and the shop list; the Src objects are row
    /// templates that stay hidden while clones are shown.
    /// </summary>
    GameObject m_ItemPanelUIObj = null;
    GameObject m_ItemPanelObj = null;
    GameObject m_ItemSrcObj = null;
    GameObject m_ItemBGSpriteObj = null;
    GameObject m_ShopItemSrcObj = null;
    GameObject m_ShopItemBGSpriteObj = null;

    /// <summary>
    /// Building state tab root and the building state UI placed under it; shown only for the State
    /// tab.
    /// </summary>
    GameObject m_StateTabObj = null;
    GameObject m_CommonBuildingStateUIObj = null;

    /// <summary>
    /// Lord info panel hierarchy: a lord hero item on top and three sections (lord, affairs,
    /// territory), each with a background, title, content background, sub background and a hidden
    /// IconText row template.
    /// </summary>
    GameObject m_LordInfoPanelObj = null;
    GameObject m_LordInfoLordHeroItemUIObj = null;
    GameObject m_LordInfoLordHeroItemBGSpriteObj = null;
    GameObject m_LordInfoBGSpriteObj = null;
    GameObject m_LordInfoUIObj = null;
    GameObject m_AffairsInfoUIObj = null;
    GameObject m_TerritoryInfoUIObj = null;
    GameObject m_LordInfoUIBGSpriteObj = null;
    GameObject m_AffairsInfoUIBGSpriteObj = null;
    GameObject m_TerritoryInfoUIBGSpriteObj = null;
    GameObject m_LordInfoTitleLabelObj = null;
    GameObject m_AffairsInfoTitleLabelObj = null;
    GameObject m_TerritoryInfoTitleLabelObj = null;
    GameObject m_LordInfoContentsBGSpriteObj = null;
    GameObject m_AffairsInfoContentsBGSpriteObj = null;
    GameObject m_TerritoryInfoContentsBGSpriteObj = null;
    GameObject m_LordInfoContentsSubBGSpriteObj = null;
    GameObject m_AffairsInfoContentsSubBGSpriteObj = null;
    GameObject m_TerritoryInfoContentsSubBGSpriteObj = null;
    GameObject m_LordInfoContentsIconTextObj = null;
    GameObject m_AffairsInfoContentsIconTextObj = null;
    GameObject m_TerritoryInfoContentsIconTextObj = null;

    /// <summary>
    /// Message strip shown in place of a list when there is nothing to show.
    /// </summary>
    GameObject m_MessageUIObj = null;
    GameObject m_MessageBGSpriteObj = null;
    GameObject m_MessageLabelObj = null;

    UIPanel m_ItemPanel = null;
    UIScrollView m_ItemDraggablePanel = null;
    BoxCollider m_ItemBGBoxCollider = null;
    BoxCollider m_LordItemBGBoxCollider = null;
    UIPanel m_LordInfoPanel = null;
    UIScrollView m_LordInfoDraggablePanel = null;
    BoxCollider m_LordInfoLordHeroItemBGBoxCollider = null;
    UISprite m_LordInfoBGSprite = null;
    UISprite m_LordInfoUIBGSprite = null;
    UISprite m_AffairsInfoUIBGSprite = null;
    UISprite m_TerritoryInfoUIBGSprite = null;
    UISprite m_LordInfoContentsBGSprite = null;
    UISprite m_AffairsInfoContentsBGSprite = null;
    UISprite m_TerritoryInfoContentsBGSprite = null;
    UISprite m_LordInfoContentsSubBGSprite = null;
    UISprite m_AffairsInfoContentsSubBGSprite = null;
    UISprite m_TerritoryInfoContentsSubBGSprite = null;
    CastleLordHeroSimpleItemUI m_LordHeroItemUI = null;
    CastleLordHeroItemUI m_LordInfoLordHeroItemUI = null;
    UILabel m_LordInfoTitleLabel = null;
    UILabel m_AffairsInfoTitleLabel = null;
    UILabel m_TerritoryInfoTitleLabel = null;

    UISprite m_MessageBGSprite = null;
    UILabel m_MessageLabel = null;

    /// <summary>
    /// True once a lord info reply has passed the check; while true the LordInfo tab reuses the
    /// built panel instead of sending a new request. UpdateShopItemListItem sets it back to false.
    /// </summary>
    private bool m_IsLordInfo = false;

    /// <summary>
    /// Row components created by SetShopListItem, refreshed by UpdateShopItemListItem and emptied
    /// by ClearListItem.
    /// </summary>
    private List<ShopItemListItemUI> m_ShopItemUIList = null;
    /// <summary>
    /// Whether the recycler view was already set up for the deploy list since the last
    /// ClearListItem; it picks SetRecyclerView on the first fill and UpdateRecyclerView afterwards.
    /// </summary>
    private bool m_IsDeployManageLoad = false;

    /// <summary>
    /// Content heights of the three lord info sections in local units, written by the SetIconText_
    /// methods and read by DoStretchContents.
    /// </summary>
    float m_lordInfoUIHeight = 0.0f;
    float m_affairsInfoUIHeight = 0.0f;
    float m_territoryInfoUIHeight = 0.0f;

    /// <summary>
    /// The order matters: FindGameObjects must run first because InitScripts uses the building
    /// state object it finds and DoStretch resizes the panels it caches.
    /// </summary>
    void Start()
    {
        m_IsLordInfo = false;
        m_IsDeployManageLoad = false;

        m_lordInfoUIHeight = 0.0f;
        m_affairsInfoUIHeight = 0.0f;
        m_territoryInfoUIHeight = 0.0f;

        // ActiveTab and UpdateShopItemListItem use this list, so they rely on Start having already
        // run.
        m_ShopItemUIList = new List<ShopItemListItemUI>();

        FindGameObjects();
        InitScripts();
        DoStretch();
    }

    /// <summary>
    /// Write-only tab switch. Every switch clears the item panel, hides the state tab and the lord
    /// info panel, then shows only what the chosen tab needs; any value without a case leaves
    /// everything hidden.
    /// </summary>
    public GLEnum.CastleInfoType ActiveTab
    {
        set
        {
            // ClearListItem also hides the scroll bar and the message strip, so each case below
            // turns on only the parts it uses.
            ClearListItem();
            m_StateTabObj.SetActive(false);
            m_LordInfoPanelObj.SetActive(false);

            switch (value)
            {
            case GLEnum.CastleInfoType.State:
                m_StateTabObj.SetActive(true);
                break;
            case GLEnum.CastleInfoType.BuildingHero:
                SetDeployListItem();
                break;
            case GLEnum.CastleInfoType.LordInfo:
                // First visit: the panel stays hidden until LordInfoCallBack accepts the reply and
                // shows it.
                if (!m_IsLordInfo)
                {
                    RequestLordInfo();
                }
                else
                {
                    // Later visits refresh only the lord hero item; the section rows are not
                    // rebuilt and keep the values from the last accepted reply.
                    UpdateLordInfoUIData();
                    m_LordInfoPanelObj.SetActive(true);
                    m_ScrollBarUIObj.SetActive(true);
                    m_LordInfoDraggablePanel.ResetPosition();
                }
                break;
            case GLEnum.CastleInfoType.Setting:
                // Shows the shop items of the ETC category.
                SetShopListItem(DM.Inst.GetShopItemList(GLEnum.ShopItemCategory.ETC));
                break;
            default:
                break;
            }
        }
    }

    /// <summary>
    /// Refresh hook for outside data changes, keyed on the popup's ActiveTab: rebuilds the deploy
    /// list or refreshes the lord hero item; the other tabs are left as they are.
    /// </summary>
    public void UpdateItemUIStates()
    {
        if (m_InfoPopup.ActiveTab == GLEnum.CastleInfoType.BuildingHero)
        {
            SetDeployListItem();
        }
        else if (m_InfoPopup.ActiveTab == GLEnum.CastleInfoType.LordInfo)
        {
            UpdateLordInfoUIData();
        }
    }

    /// <summary>
    /// Refreshes the whole deploy list when the BuildingHero tab is active; on any other tab
    /// nothing changes.
    /// </summary>
    public void UpdateItemUIState(long heroHiredID)
    {
        if (m_InfoPopup.ActiveTab == GLEnum.CastleInfoType.BuildingHero)
        {
            SetDeployListItem();
        }
    }

    /// <summary>
    /// Same effect as UpdateItemUIState: a full deploy list refresh, only on the BuildingHero tab.
    /// </summary>
    public void ResetHeroListItem()
    {
        if (m_InfoPopup.ActiveTab == GLEnum.CastleInfoType.BuildingHero)
            SetDeployListItem();
    }

    /// <summary>
    /// Resolves the prefab hierarchy by fixed paths. Transform.Find returns null for a missing
    /// path, so the following .gameObject throws if the prefab lacks any of these children.
    /// </summary>
    void FindGameObjects()
    {
        m_ScrollBarUIObj = transform.Find("Anchor_TR/Offset/ScrollBarUI").gameObject;

        m_ItemPanelUIObj = transform.Find("Anchor_TL/Offset/LordManagerUI/PanelUI").gameObject;
        m_ItemPanelObj = m_ItemPanelUIObj.transform.Find("ItemPanel").gameObject;
        m_ItemSrcObj = m_ItemPanelObj.transform.Find("DeployItemUI").gameObject;
        m_ItemBGSpriteObj = m_ItemSrcObj.transform.Find("BGSprite").gameObject;
        // The returned object becomes the shop row template; its BGSprite scale sets the row
        // spacing in SetShopListItem.
        m_ShopItemSrcObj = GL.Inst.LoadShopItemUI(m_ItemPanelObj);
        m_ShopItemBGSpriteObj = m_ShopItemSrcObj.transform.Find("BGSprite").gameObject;

        m_StateTabObj = transform.Find("Anchor_TL/Offset/StateTab").gameObject;
        m_CommonBuildingStateUIObj = GL.Inst.LoadCommonBuildingStateUI(m_StateTabObj);

        m_LordInfoPanelObj = transform.Find("Anchor_TL/Offset/LordInfoPanel").gameObject;
        m_LordInfoLordHeroItemUIObj = m_LordInfoPanelObj.transform.Find("Anchor_L/LordHeroItemUI").gameObject;
        m_LordInfoLordHeroItemBGSpriteObj = m_LordInfoLordHeroItemUIObj.transform.Find("BGSprite").gameObject;
        m_LordInfoBGSpriteObj = m_LordInfoPanelObj.transform.Find("Anchor_L/BGSprite").gameObject;
        m_LordInfoUIObj = m_LordInfoPanelObj.transform.Find("Anchor_L/LordInfoUI").gameObject;
        m_AffairsInfoUIObj = m_LordInfoPanelObj.transform.Find("Anchor_L/AffairsInfoUI").gameObject;
        m_TerritoryInfoUIObj = m_LordInfoPanelObj.transform.Find("Anchor_L/TerritoryInfoUI").gameObject;

        m_MessageUIObj = transform.Find("Anchor_TM/Offset/MessageUI").gameObject;
        m_MessageBGSpriteObj = m_MessageUIObj.transform.Find("BGSprite").gameObject;
        m_MessageLabelObj = m_MessageUIObj.transform.Find("LabelOffset/MessageLabel").gameObject;

        m_LordInfoUIBGSpriteObj = m_LordInfoUIObj.transform.Find("BGSprite").gameObject;
        m_AffairsInfoUIBGSpriteObj = m_AffairsInfoUIObj.transform.Find("BGSprite").gameObject;
        m_TerritoryInfoUIBGSpriteObj = m_TerritoryInfoUIObj.transform.Find("BGSprite").gameObject;
        m_LordInfoTitleLabelObj = m_LordInfoUIObj.transform.Find("Title/LabelOffset/TitleLabel").gameObject;
        m_AffairsInfoTitleLabelObj = m_AffairsInfoUIObj.transform.Find("Title/LabelOffset/TitleLabel").gameObject;
        m_TerritoryInfoTitleLabelObj = m_TerritoryInfoUIObj.transform.Find("Title/LabelOffset/TitleLabel").gameObject;
        m_LordInfoContentsBGSpriteObj = m_LordInfoUIObj.transform.Find("Contents/BGSprite").gameObject;
        m_AffairsInfoContentsBGSpriteObj = m_AffairsInfoUIObj.transform.Find("Contents/BGSprite").gameObject;
        m_TerritoryInfoContentsBGSpriteObj = m_TerritoryInfoUIObj.transform.Find("Contents/BGSprite").gameObject;
        m_LordInfoContentsSubBGSpriteObj = m_LordInfoUIObj.transform.Find("Contents/SubBGSprite").gameObject;
        m_AffairsInfoContentsSubBGSpriteObj = m_AffairsInfoUIObj.transform.Find("Contents/SubBGSprite").gameObject;
        m_TerritoryInfoContentsSubBGSpriteObj = m_TerritoryInfoUIObj.transform.Find("Contents/SubBGSprite").gameObject;
        m_LordInfoContentsIconTextObj = m_LordInfoUIObj.transform.Find("Contents/LabelOffset/IconText").gameObject;
        m_AffairsInfoContentsIconTextObj = m_AffairsInfoUIObj.transform.Find("Contents/LabelOffset/IconText").gameObject;
        m_TerritoryInfoContentsIconTextObj = m_TerritoryInfoUIObj.transform.Find("Contents/LabelOffset/IconText").gameObject;

        m_ItemPanel = m_ItemPanelObj.GetComponent<UIPanel>();
        m_ItemDraggablePanel = m_ItemPanelObj.GetComponent<UIScrollView>();
        m_ItemBGBoxCollider = m_ItemBGSpriteObj.GetComponent<BoxCollider>();
        m_LordInfoPanel = m_LordInfoPanelObj.GetComponent<UIPanel>();
        m_LordInfoDraggablePanel = m_LordInfoPanel.GetComponent<UIScrollView>();
        m_LordInfoLordHeroItemBGBoxCollider = m_LordInfoLordHeroItemBGSpriteObj.GetComponent<BoxCollider>();
        m_LordInfoBGSprite = m_LordInfoBGSpriteObj.GetComponent<UISprite>();
        m_LordInfoUIBGSprite = m_LordInfoUIBGSpriteObj.GetComponent<UISprite>();
        m_AffairsInfoUIBGSprite = m_AffairsInfoUIBGSpriteObj.GetComponent<UISprite>();
        m_TerritoryInfoUIBGSprite = m_TerritoryInfoUIBGSpriteObj.GetComponent<UISprite>();
        m_LordInfoTitleLabel = m_LordInfoTitleLabelObj.GetComponent<UILabel>();
        m_AffairsInfoTitleLabel = m_AffairsInfoTitleLabelObj.GetComponent<UILabel>();
        m_TerritoryInfoTitleLabel = m_TerritoryInfoTitleLabelObj.GetComponent<UILabel>();
        m_LordInfoContentsBGSprite = m_LordInfoContentsBGSpriteObj.GetComponent<UISprite>();
        m_AffairsInfoContentsBGSprite = m_AffairsInfoContentsBGSpriteObj.GetComponent<UISprite>();
        m_TerritoryInfoContentsBGSprite = m_TerritoryInfoContentsBGSpriteObj.GetComponent<UISprite>();
        m_LordInfoContentsSubBGSprite = m_LordInfoContentsSubBGSpriteObj.GetComponent<UISprite>();
        m_AffairsInfoContentsSubBGSprite = m_AffairsInfoContentsSubBGSpriteObj.GetComponent<UISprite>();
        m_TerritoryInfoContentsSubBGSprite = m_TerritoryInfoContentsSubBGSpriteObj.GetComponent<UISprite>();

        m_MessageBGSprite = m_MessageBGSpriteObj.GetComponent<UISprite>();
        m_MessageLabel = m_MessageLabelObj.GetComponent<UILabel>();


        // Depth ordering: the item panel sits above the lord info panel, which sits above the
        // popup panel.
        m_ItemPanel.depth = m_InfoPopupPanel.depth + 2;

        // Templates are hidden so only their clones appear; clones are activated once set up.
        m_ItemSrcObj.SetActive(false);
        m_ShopItemSrcObj.SetActive(false);
        m_LordInfoContentsIconTextObj.SetActive(false);
        m_AffairsInfoContentsIconTextObj.SetActive(false);
        m_TerritoryInfoContentsIconTextObj.SetActive(false);

        m_LordInfoPanel.depth = m_InfoPopupPanel.depth + 1;
    }

    /// <summary>
    /// Attaches the building state component and hands it the popup's four button handlers and its
    /// selected land; this runs once, from Start.
    /// </summary>
    void InitScripts()
    {
        PopupCommonBuildingStateUI buildingStateUI = m_CommonBuildingStateUIObj.AddComponent<PopupCommonBuildingStateUI>();
        buildingStateUI.m_BuildBtnClickCallBack = m_InfoPopup.OnBuildBtnClick;
        buildingStateUI.m_ImmediateBtnClickCallBack = m_InfoPopup.OnImmediateBtnClick;
        buildingStateUI.m_CancelBtnClickCallBack = m_InfoPopup.OnCancelBtnClick;
        buildingStateUI.m_ReduceBtnClickCallBack = m_InfoPopup.OnReduceBtnClick;
        buildingStateUI.m_SelectedLandData = m_InfoPopup.SelectedLandData;
    }

    /// <summary>
    /// Opens the achievements view through the account manager's social manager.
    /// </summary>
    void OnBtnAchievementsClick()
    {
        GL.Inst.AccountMgr.SocialMgr.ShowAchievements();
    }

    /// <summary>
    /// Opens the leaderboard view through the account manager's social manager.
    /// </summary>
    void OnBtnLeaderboardClick()
    {
        GL.Inst.AccountMgr.SocialMgr.ShowLeaderboard();
    }

    /// <summary>
    /// Widens both clip regions to the screen width minus 90 and centres them at half that width,
    /// so the region spans x 0 to its width. For screenX 1280: width 1190, centre x 595, span 0 to
    /// 1190.
    /// </summary>
    void DoStretch()
    {
        float screenX = GL.Inst.UICameraScreenSize.x;

        Vector4 v = m_ItemPanel.baseClipRegion;
        v.z = screenX - 90;
        v.x = v.z * 0.5f;
        m_ItemPanel.baseClipRegion = v;

        v = m_LordInfoPanel.baseClipRegion;
        v.z = screenX - 90;
        v.x = v.z * 0.5f;
        m_LordInfoPanel.baseClipRegion = v;

        // The message background keeps a 60 margin and its label a 100 margin, so the text stays
        // inside the background.
        GL.Inst.StretchUIWidget(m_MessageBGSprite, screenX - 60);
        GL.Inst.StretchUIWidget(m_MessageLabel, screenX - 100);
    }
    /// <summary>
    /// The loading popup shown here is hidden in LordInfoCallBack on success or in
    /// ErrorAlertCallBack otherwise.
    /// </summary>
    private void RequestLordInfo()
    {
        GL.Inst.ShowLoadingPopup();
        GL.Inst.HttpNetMgr.LordInfo((cbData) => LordInfoCallBack(cbData));
    }
    /// <summary>
    /// Only when the check on the reply passes is the panel marked loaded, the loading popup hidden
    /// and the panel shown; ErrorAlertCallBack is handed to the check as the handler for the other
    /// outcome.
    /// </summary>
    void LordInfoCallBack(CommonCBData cbData)
    {
        if (GL.Inst.CheckNTCommonCBData(cbData, (ok) => ErrorAlertCallBack(ok)))
        {
            m_IsLordInfo = true;

            GL.Inst.HideLoadingPopup();

            // The panel and its scroll bar are activated before the layout below so the widget
            // bounds measured in DoStretchContents come from active objects.
            m_LordInfoPanelObj.SetActive(true);
            m_ScrollBarUIObj.SetActive(true);

            // SetUIContentsData must run before DoStretchContents because it writes the three
            // section heights that the layout reads.
            SetUIContentsData();
            DoStretchContents();
        }
    }
    /// <summary>
    /// Does nothing until SetUIContentsData has created the lord hero item; afterwards it pushes
    /// the territory's current lord hero into it.
    /// </summary>
    void UpdateLordInfoUIData()
    {
        if (m_LordInfoLordHeroItemUI == null)
            return;

        m_LordInfoLordHeroItemUI.UpdateItemUI<TerritoryHeroData>(m_TerritoryData.GetLordHero());
    }
    /// <summary>
    /// Rebuilds the lord info panel from the user's lord info data: clears old rows, creates or
    /// refreshes the lord hero item, rebuilds the three sections' rows, sets the localized titles
    /// and scrolls back to the top.
    /// </summary>
    private void SetUIContentsData()
    {
        // Rows are cloned into each template's parent, so that parent is handed to DestroyChildren
        // before a rebuild.
        GL.Inst.DestroyChildren(m_LordInfoContentsIconTextObj.transform.parent);
        GL.Inst.DestroyChildren(m_AffairsInfoContentsIconTextObj.transform.parent);
        GL.Inst.DestroyChildren(m_TerritoryInfoContentsIconTextObj.transform.parent);


        LordInfoData lordInfoData = DM.Inst.UserInfoData.LordInfoData;

        // First build: the object is deactivated while the component's fields are set, because
        // AddComponent on an inactive object defers Awake and OnEnable until SetActive(true), so
        // the item starts with its data already in place.
        if (m_LordInfoLordHeroItemUI == null)
        {
            m_LordInfoLordHeroItemUIObj.SetActive(false);
            m_LordInfoLordHeroItemUI = m_LordInfoLordHeroItemUIObj.AddComponent<CastleLordHeroItemUI>();
            // Row width follows the item panel's clip width, screenX minus 90 after DoStretch.
            m_LordInfoLordHeroItemUI.m_StretchXWidth = m_ItemPanel.baseClipRegion.z;
            m_LordInfoLordHeroItemUI.m_TerritoryData = m_TerritoryData;
            m_LordInfoLordHeroItemUI.m_HeroUnitData = m_TerritoryData.GetLordHero();
            m_LordInfoLordHeroItemUIObj.SetActive(true);
        }
        else
        {
            m_LordInfoLordHeroItemUI.UpdateItemUI<TerritoryHeroData>(m_TerritoryData.GetLordHero());
        }
        // The template is hidden again so only its clones show.
        m_LordInfoContentsIconTextObj.SetActive(false);
        SetIconText_LordInfoUI(lordInfoData);
        SetIconText_AffairsInfoUI(lordInfoData);
        SetIconText_TerritoryInfoUI(lordInfoData);

        m_LordInfoTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.LordInfo);
        m_AffairsInfoTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.AffairsInfo);
        m_TerritoryInfoTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.TerritoryInfo);

        // Scrolls the lord info panel back to its start after the content changes.
        m_LordInfoDraggablePanel.ResetPosition();
    }

    /// <summary>
    /// Builds the lord section rows in list order, top to bottom. A row whose iconType stays None
    /// is skipped and takes no slot, so later rows move up. Ranking and ranking point appear only
    /// when RankingID is above 0: RankingID 0 gives 4 rows and a height of 120, otherwise 6 rows
    /// and 180.
    /// </summary>
    void SetIconText_LordInfoUI(LordInfoData lordInfoData)
    {
        List<GLEnum.MessageStringType> msgTypeList = new List<GLEnum.MessageStringType>()
        {
            GLEnum.MessageStringType.LordInfoLordName,
            GLEnum.MessageStringType.LordInfoGuildName,
            GLEnum.MessageStringType.LordInfoRanking,
            GLEnum.MessageStringType.LordInfoRankingPoint,
            GLEnum.MessageStringType.LordInfoReputation,
            GLEnum.MessageStringType.LordInfoKingdomShrineCurrCount
        };

        GLEnum.PopupIconType iconType = GLEnum.PopupIconType.None;
        string msgText = null;
        int gapCount = 0;

        foreach (GLEnum.MessageStringType msgType in msgTypeList)
        {
            // Reset on each pass so a case that adds no row is skipped rather than drawn with the
            // previous icon; msgText is read only when the same case set iconType.
            iconType = GLEnum.PopupIconType.None;
            switch (msgType)
            {
            case GLEnum.MessageStringType.LordInfoLordName:
                iconType = GLEnum.PopupIconType.LordName;
                msgText = string.Format(GL.Inst.LocalStringMgr.GetMessageString(msgType), lordInfoData.LordName);
                break;
            case GLEnum.MessageStringType.LordInfoGuildName:
                iconType = GLEnum.PopupIconType.Guild;
                // An empty or null guild name is shown as StringUtil's no-info symbol.
                msgText = string.Format(GL.Inst.LocalStringMgr.GetMessageString(msgType), string.IsNullOrEmpty(lordInfoData.GuildName) ? StringUtil.GetNoInfoSimbol() : lordInfoData.GuildName);
                break;
            case GLEnum.MessageStringType.LordInfoRanking:
                if (lordInfoData.RankingID > 0)
                {
                    iconType = GLEnum.PopupIconType.Ranking;
                    msgText = string.Format(GL.Inst.LocalStringMgr.GetMessageString(msgType), lordInfoData.RankingID);
                }
                break;
            case GLEnum.MessageStringType.LordInfoRankingPoint:
                if (lordInfoData.RankingID > 0)
                {
                    iconType = GLEnum.PopupIconType.Point;
                    msgText = string.Format(GL.Inst.LocalStringMgr.GetMessageString(msgType), lordInfoData.RankingPoint);
                }
                break;
            case GLEnum.MessageStringType.LordInfoReputation:
                iconType = GLEnum.PopupIconType.FamilyReputation;
                msgText = string.Format(GL.Inst.LocalStringMgr.GetMessageString(msgType), lordInfoData.ReputationValue);
                break;
            case GLEnum.MessageStringType.LordInfoKingdomShrineCurrCount:
                iconType = GLEnum.PopupIconType.TakenShrine;
                msgText = string.Format(GL.Inst.LocalStringMgr.GetMessageString(msgType), lordInfoData.KingdomShrineCurrCount);
                break;
            default:
                break;
            }

            if (iconType == GLEnum.PopupIconType.None)
                continue;

            // Each shown row is a clone of the hidden template, placed gapCount gaps below it;
            // e.g. the third shown row (gapCount 2) sits 60 below the template.
            GameObject parentObj = m_LordInfoContentsIconTextObj.transform.parent.gameObject;
            GameObject itemObj = GameObject.Instantiate(m_LordInfoContentsIconTextObj);
            itemObj.transform.parent = parentObj.transform;
            // Setting transform.parent keeps the world scale, so the local scale is set back to
            // one afterwards.
            itemObj.transform.localScale = Vector3.one;
            Vector3 v = m_LordInfoContentsIconTextObj.transform.localPosition;
            v.y -= ICONTEXT_GAP * gapCount;
            itemObj.transform.localPosition = v;

            // The icon-text component is added to the clone after cloning, so the template itself
            // never carries one; SetData runs after activation.
            IconTextUI iconTextUI = itemObj.AddComponent<IconTextUI>();
            iconTextUI.m_IconDefSize = new Vector2(0.92f, 0.92f);
            itemObj.SetActive(true);

            iconTextUI.SetData(iconType, msgText);
            gapCount++;
        }

        // Height consumed by DoStretchContents: shown rows times the gap.
        m_lordInfoUIHeight = gapCount * ICONTEXT_GAP;
    }

    /// <summary>
    /// Builds the affairs rows. The five maximum rows always appear; each "left" row appears only
    /// when maximum minus current is above 0, so the section has 5 to 8 rows (150 to 240 high).
    /// </summary>
    void SetIconText_AffairsInfoUI(LordInfoData lordInfoData)
    {
        // Worked case: HiringHeroMaxCount 10 and HiringHeroCurrCount 7 give 3, so the row shows 3;
        // with a current count of 10 the result is 0 and the row is skipped.
        int maxHiringHero = lordInfoData.HiringHeroMaxCount - lordInfoData.HiringHeroCurrCount;
        int maxResvil = lordInfoData.KingdomResvilMaxCount - lordInfoData.KingdomResvilCurrCount;
        int maxSettle = lordInfoData.KingdomSettleMaxCount - lordInfoData.KingdomSettleCurrCount;

        List<GLEnum.MessageStringType> msgTypeList = new List<GLEnum.MessageStringType>()
        {
            GLEnum.MessageStringType.LordInfoHiringHeroMaxCount,
            GLEnum.MessageStringType.LordInfoConstructionMaxCount,
            GLEnum.MessageStringType.LordInfoTechResearchMaxCount,
            GLEnum.MessageStringType.LordInfoKingdomResvilMaxCount,
            GLEnum.MessageStringType.LordInfoKingdomSettleMaxCount,
            GLEnum.MessageStringType.LordInfoHiringHeroLeftCount,
            GLEnum.MessageStringType.LordInfoKingdomResvilLeftCount,
            GLEnum.MessageStringType.LordInfoKingdomSettleLeftCount
        };

        GLEnum.PopupIconType iconType = GLEnum.PopupIconType.None;
        string msgText = null;
        int gapCount = 0;

        foreach (GLEnum.MessageStringType msgType in msgTypeList)
        {
            iconType = GLEnum.PopupIconType.None;
            switch (msgType)
            {
            case GLEnum.MessageStringType.LordInfoHiringHeroMaxCount:
                iconType = GLEnum.PopupIconType.JoinReq;
                msgText = string.Format(GL.Inst.LocalStringMgr.GetMessageString(msgType), lordInfoData.HiringHeroMaxCount);
                break;
            case GLEnum.MessageStringType.LordInfoConstructionMaxCount:
                iconType = GLEnum.PopupIconType.BuildingManagement;
                msgText = string.Format(GL.Inst.LocalStringMgr.GetMessageString(msgType), lordInfoData.ConstructionMaxCount);
                break;
            case GLEnum.MessageStringType.LordInfoTechResearchMaxCount:
                iconType = GLEnum.PopupIconType.Research;
                msgText = string.Format(GL.Inst.LocalStringMgr.GetMessageString(msgType), lordInfoData.TechResearchMaxCount);
                break;
            case GLEnum.MessageStringType.LordInfoKingdomResvilMaxCount:
                iconType = GLEnum.PopupIconType.AbleVil;
                msgText = string.Format(GL.Inst.LocalStringMgr.GetMessageString(msgType), lordInfoData.KingdomResvilMaxCount);
                break;
            case GLEnum.MessageStringType.LordInfoKingdomSettleMaxCount:
                iconType = GLEnum.PopupIconType.AbleTerr;
                msgText = string.Format(GL.Inst.LocalStringMgr.GetMessageString(msgType), lordInfoData.KingdomSettleMaxCount);
                break;
            case GLEnum.MessageStringType.LordInfoHiringHeroLeftCount:
                if (maxHiringHero > 0)
                {
                    iconType = GLEnum.PopupIconType.Appoint;
                    msgText = string.Format(GL.Inst.LocalStringMgr.GetMessageString(msgType), maxHiringHero);
                }
                break;
            case GLEnum.MessageStringType.LordInfoKingdomResvilLeftCount:
                if (maxResvil > 0)
                {
                    iconType = GLEnum.PopupIconType.Appoint;
                    msgText = string.Format(GL.Inst.LocalStringMgr.GetMessageString(msgType), maxResvil);
                }
                break;
            case GLEnum.MessageStringType.LordInfoKingdomSettleLeftCount:
                if (maxSettle > 0)
                {
                    iconType = GLEnum.PopupIconType.Appoint;
                    msgText = string.Format(GL.Inst.LocalStringMgr.GetMessageString(msgType), maxSettle);
                }
                break;
            default:
                break;
            }

            if (iconType == GLEnum.PopupIconType.None)
                continue;

            GameObject parentObj = m_AffairsInfoContentsIconTextObj.transform.parent.gameObject;
            GameObject itemObj = GameObject.Instantiate(m_AffairsInfoContentsIconTextObj);
            itemObj.transform.parent = parentObj.transform;
            itemObj.transform.localScale = Vector3.one;
            Vector3 v = m_AffairsInfoContentsIconTextObj.transform.localPosition;
            v.y -= ICONTEXT_GAP * gapCount;
            itemObj.transform.localPosition = v;

            IconTextUI iconTextUI = itemObj.AddComponent<IconTextUI>();
            iconTextUI.m_IconDefSize = new Vector2(0.92f, 0.92f);
            itemObj.SetActive(true);

            iconTextUI.SetData(iconType, msgText);
            gapCount++;
        }

        m_affairsInfoUIHeight = gapCount * ICONTEXT_GAP;
    }

    /// <summary>
    /// Builds the territory rows. Every case sets an icon, so all 14 rows appear and the height is
    /// always 14 times 30, 420.
    /// </summary>
    void SetIconText_TerritoryInfoUI(LordInfoData lordInfoData)
    {
        List<GLEnum.MessageStringType> msgTypeList = new List<GLEnum.MessageStringType>()
        {
            GLEnum.MessageStringType.LordInfoTerritoryName,
            GLEnum.MessageStringType.LordInfoKingdomLandAddress,
            GLEnum.MessageStringType.LordInfoTerritoryCurrProsperity,
            GLEnum.MessageStringType.LordInfoTerritoryWallHitPoint,
            GLEnum.MessageStringType.LordInfoTerritoryHeroAllCount,
            GLEnum.MessageStringType.LordInfoTerritoryHeroWaitCount,
            GLEnum.MessageStringType.LordInfoTerritoryArmUnitCount,
            GLEnum.MessageStringType.LordInfoArmUnitInfantry,
            GLEnum.MessageStringType.LordInfoArmUnitArchery,
            GLEnum.MessageStringType.LordInfoArmUnitCavalry,
            GLEnum.MessageStringType.LordInfoArmUnitWizardry,
            GLEnum.MessageStringType.LordInfoArmUnitSiegeUnit,
            GLEnum.MessageStringType.LordInfoArmUnitSpecialForces,
            GLEnum.MessageStringType.LordInfoArmUnitTransport
        };

        GLEnum.PopupIconType iconType = GLEnum.PopupIconType.None;
        string msgText = null;
        int gapCount = 0;

        foreach (GLEnum.MessageStringType msgType in msgTypeList)
        {
            iconType = GLEnum.PopupIconType.None;
            switch (msgType)
            {
            case GLEnum.MessageStringType.LordInfoTerritoryName:
                iconType = GLEnum.PopupIconType.Terrname;
                msgText = string.Format(GL.Inst.LocalStringMgr.GetMessageString(msgType), lordInfoData.TerritoryName);
                break;
            case GLEnum.MessageStringType.LordInfoKingdomLandAddress:
                iconType = GLEnum.PopupIconType.KingdomAddr;
                // For a beginner kingdom the localized InvalidAddrBeginner message replaces the
                // land address.
                msgText = string.Format(GL.Inst.LocalStringMgr.GetMessageString(msgType), m_TerritoryData.UserInfoData.IsBeginnerKingdom ? GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.InvalidAddrBeginner) : lordInfoData.KingdomLandAddress);
                break;
            case GLEnum.MessageStringType.LordInfoTerritoryCurrProsperity:
                iconType = GLEnum.PopupIconType.TerrContribution;
                msgText = string.Format(GL.Inst.LocalStringMgr.GetMessageString(msgType), lordInfoData.TerritoryCurrProsperity);
                break;
            case GLEnum.MessageStringType.LordInfoTerritoryWallHitPoint:
                iconType = GLEnum.PopupIconType.CastleDef;
                msgText = string.Format(GL.Inst.LocalStringMgr.GetMessageString(msgType), lordInfoData.TerritoryWallHitPoint);
                break;
            case GLEnum.MessageStringType.LordInfoTerritoryHeroAllCount:
                iconType = GLEnum.PopupIconType.JoinReq;
                msgText = string.Format(GL.Inst.LocalStringMgr.GetMessageString(msgType), lordInfoData.TerritoryHeroAllCount);
                break;
            case GLEnum.MessageStringType.LordInfoTerritoryHeroWaitCount:
                iconType = GLEnum.PopupIconType.TerriReadyHero;
                // The wait-count row displays TerritoryHeroMovableCount.
                msgText = string.Format(GL.Inst.LocalStringMgr.GetMessageString(msgType), lordInfoData.TerritoryHeroMovableCount);
                break;
            // This row has no format argument; it heads the seven arm unit rows that follow.
            case GLEnum.MessageStringType.LordInfoTerritoryArmUnitCount:
                iconType = GLEnum.PopupIconType.TerriReadyArmy;
                msgText = GL.Inst.LocalStringMgr.GetMessageString(msgType);
                break;
            case GLEnum.MessageStringType.LordInfoArmUnitInfantry:
                iconType = GLEnum.PopupIconType.ArmMarkInfantry;
                msgText = string.Format(GL.Inst.LocalStringMgr.GetMessageString(msgType), lordInfoData.ArmUnitInfantryCount);
                break;
            case GLEnum.MessageStringType.LordInfoArmUnitArchery:
                iconType = GLEnum.PopupIconType.ArmMarkArchery;
                msgText = string.Format(GL.Inst.LocalStringMgr.GetMessageString(msgType), lordInfoData.ArmUnitArcheryCount);
                break;
            case GLEnum.MessageStringType.LordInfoArmUnitCavalry:
                iconType = GLEnum.PopupIconType.ArmMarkCavalry;
                msgText = string.Format(GL.Inst.LocalStringMgr.GetMessageString(msgType), lordInfoData.ArmUnitCavalryCount);
                break;
            case GLEnum.MessageStringType.LordInfoArmUnitWizardry:
                iconType = GLEnum.PopupIconType.ArmMarkWizardry;
                msgText = string.Format(GL.Inst.LocalStringMgr.GetMessageString(msgType), lordInfoData.ArmUnitWizardryCount);
                break;
            case GLEnum.MessageStringType.LordInfoArmUnitSiegeUnit:
                iconType = GLEnum.PopupIconType.ArmMarkSiegeUnit;
                msgText = string.Format(GL.Inst.LocalStringMgr.GetMessageString(msgType), lordInfoData.ArmUnitSiegeUnitCount);
                break;
            case GLEnum.MessageStringType.LordInfoArmUnitSpecialForces:
                iconType = GLEnum.PopupIconType.ArmMarkSpecialForces;
                msgText = string.Format(GL.Inst.LocalStringMgr.GetMessageString(msgType), lordInfoData.ArmUnitSpecialForcesCount);
                break;
            case GLEnum.MessageStringType.LordInfoArmUnitTransport:
                iconType = GLEnum.PopupIconType.ArmMarkTransport;
                msgText = string.Format(GL.Inst.LocalStringMgr.GetMessageString(msgType), lordInfoData.ArmUnitTransportCount);
                break;
            default:
                break;
            }

            if (iconType == GLEnum.PopupIconType.None)
                continue;

            GameObject parentObj = m_TerritoryInfoContentsIconTextObj.transform.parent.gameObject;
            GameObject itemObj = GameObject.Instantiate(m_TerritoryInfoContentsIconTextObj);
            itemObj.transform.parent = parentObj.transform;
            itemObj.transform.localScale = Vector3.one;
            Vector3 v = m_TerritoryInfoContentsIconTextObj.transform.localPosition;
            v.y -= ICONTEXT_GAP * gapCount;
            // The seven arm unit rows are indented by one gap on x under their heading row.
            switch (msgType)
            {
            case GLEnum.MessageStringType.LordInfoArmUnitInfantry:
            case GLEnum.MessageStringType.LordInfoArmUnitArchery:
            case GLEnum.MessageStringType.LordInfoArmUnitCavalry:
            case GLEnum.MessageStringType.LordInfoArmUnitWizardry:
            case GLEnum.MessageStringType.LordInfoArmUnitSiegeUnit:
            case GLEnum.MessageStringType.LordInfoArmUnitSpecialForces:
            case GLEnum.MessageStringType.LordInfoArmUnitTransport:
                v.x += ICONTEXT_GAP;
                break;
            default:
                break;
            }
            itemObj.transform.localPosition = v;

            IconTextUI iconTextUI = itemObj.AddComponent<IconTextUI>();
            iconTextUI.m_IconDefSize = new Vector2(0.92f, 0.92f);
            itemObj.SetActive(true);

            iconTextUI.SetData(iconType, msgText);
            gapCount++;
        }

        m_territoryInfoUIHeight = gapCount * ICONTEXT_GAP;
    }

    /// <summary>
    /// Sizes and stacks the lord info panel from the three section heights. The widget stretches
    /// come first so the bounds measured further down already include the new sizes.
    /// </summary>
    void DoStretchContents()
    {
        Vector3 CalcedV;

        float screenX = GL.Inst.UICameraScreenSize.x;

        // Each section's outer background is screenX minus 90 wide and its rows plus 100 high;
        // e.g. 4 lord rows give 220.
        GL.Inst.StretchUIWidget(m_LordInfoUIBGSprite, screenX - 90, m_lordInfoUIHeight + 100);
        GL.Inst.StretchUIWidget(m_AffairsInfoUIBGSprite, screenX - 90, m_affairsInfoUIHeight + 100);
        GL.Inst.StretchUIWidget(m_TerritoryInfoUIBGSprite, screenX - 90, m_territoryInfoUIHeight + 100);
        // Inner content backgrounds are 40 narrower and their rows plus 20 high.
        GL.Inst.StretchUIWidget(m_LordInfoContentsBGSprite, screenX - 90 - 40, m_lordInfoUIHeight + 20);
        GL.Inst.StretchUIWidget(m_AffairsInfoContentsBGSprite, screenX - 90 - 40, m_affairsInfoUIHeight + 20);
        GL.Inst.StretchUIWidget(m_TerritoryInfoContentsBGSprite, screenX - 90 - 40, m_territoryInfoUIHeight + 20);

        // The sub backgrounds are scaled uniformly from the lord sub sprite's current size. Each
        // candidate ratio fits the width or two thirds of one section's inner height, and the
        // smallest is used, so all three match and the shortest section limits them.
        float originWidth = m_LordInfoContentsSubBGSprite.width;
        float originHeight = m_LordInfoContentsSubBGSprite.height;
        float width = screenX - 90 - 40;
        float lord_height = (m_lordInfoUIHeight + 20) * 2f / 3f;
        float affairs_height = (m_affairsInfoUIHeight + 20) * 2f / 3f;
        float territory_height = (m_territoryInfoUIHeight + 20) * 2f / 3f;
        float ratioX = width / originWidth;
        float ratioY_lord = lord_height / originHeight;
        float ratioY_affairs = affairs_height / originHeight;
        float ratioY_territory = territory_height / originHeight;
        // Worked case: screenX 1280, origin 200 by 100, lord height 120 gives width 1150 (ratioX
        // 5.75) and lord target 93.3 (ratio 0.933); if that is the minimum, each sub sprite
        // becomes about 186.7 by 93.3.
        float ratio = Mathf.Min(ratioX, ratioY_lord, ratioY_affairs, ratioY_territory);
        GL.Inst.StretchUIWidget(m_LordInfoContentsSubBGSprite, originWidth * ratio, originHeight * ratio);
        GL.Inst.StretchUIWidget(m_AffairsInfoContentsSubBGSprite, originWidth * ratio, originHeight * ratio);
        GL.Inst.StretchUIWidget(m_TerritoryInfoContentsSubBGSprite, originWidth * ratio, originHeight * ratio);

        // Vertical stack: the lord hero item's collider height and each section's measured height,
        // each plus a 10 gap.
        float lord_heroItem_offsetY = m_LordInfoLordHeroItemBGBoxCollider.size.y + 10;
        float lord_ui_offsetY = NGUIMath.CalculateAbsoluteWidgetBounds(m_LordInfoUIObj.transform).size.y + 10;
        float affairs_ui_offsetY = NGUIMath.CalculateAbsoluteWidgetBounds(m_AffairsInfoUIObj.transform).size.y + 10;
        float territory_ui_offsetY = NGUIMath.CalculateAbsoluteWidgetBounds(m_TerritoryInfoUIObj.transform).size.y + 10;
        // Each sub background is centred at half the content width, and its y is minus half the
        // difference between the inner height and the sub height; with 140 and 93.3 that is about
        // -23.3.
        CalcedV = m_LordInfoContentsSubBGSpriteObj.transform.localPosition;
        CalcedV.x = width / 2f;
        CalcedV.y = -(m_lordInfoUIHeight + 20 - originHeight * ratio) / 2f;
        m_LordInfoContentsSubBGSpriteObj.transform.localPosition = CalcedV;
        CalcedV = m_AffairsInfoContentsSubBGSpriteObj.transform.localPosition;
        CalcedV.x = width / 2f;
        CalcedV.y = -(m_affairsInfoUIHeight + 20 - originHeight * ratio) / 2f;
        m_AffairsInfoContentsSubBGSpriteObj.transform.localPosition = CalcedV;
        CalcedV = m_TerritoryInfoContentsSubBGSpriteObj.transform.localPosition;
        CalcedV.x = width / 2f;
        CalcedV.y = -(m_territoryInfoUIHeight + 20 - originHeight * ratio) / 2f;
        m_TerritoryInfoContentsSubBGSpriteObj.transform.localPosition = CalcedV;

        // The trailing 10 gap is dropped from the panel height. E.g. offsets 160, 230, 280 and 530
        // give 1190.
        float panelHeight = lord_heroItem_offsetY + lord_ui_offsetY + affairs_ui_offsetY + territory_ui_offsetY - 10;
        GL.Inst.StretchUIWidget(m_LordInfoBGSprite, screenX - 90, panelHeight);

        // Sections are placed at cumulative negative offsets; with the numbers above the lord
        // section sits at -160, affairs at -390 and territory at -670.
        CalcedV = m_LordInfoUIObj.transform.localPosition;
        CalcedV.y = -lord_heroItem_offsetY;
        m_LordInfoUIObj.transform.localPosition = CalcedV;
        CalcedV = m_AffairsInfoUIObj.transform.localPosition;
        CalcedV.y = -(lord_heroItem_offsetY + lord_ui_offsetY);
        m_AffairsInfoUIObj.transform.localPosition = CalcedV;
        CalcedV = m_TerritoryInfoUIObj.transform.localPosition;
        CalcedV.y = -(lord_heroItem_offsetY + lord_ui_offsetY + affairs_ui_offsetY);
        m_TerritoryInfoUIObj.transform.localPosition = CalcedV;
    }

    /// <summary>
    /// Empties the shared item panel before any tab fills it and hides the scroll bar, the panel
    /// and the message strip.
    /// </summary>
    void ClearListItem()
    {
        GL.Inst.DestroyChildren(m_ItemPanelObj.transform);

        // Makes the next BuildingHero fill set up the recycler again through SetRecyclerView.
        m_IsDeployManageLoad = false;

        m_ShopItemUIList.Clear();

        m_ScrollBarUIObj.SetActive(false);
        m_ItemPanelObj.SetActive(false);
        m_MessageUIObj.SetActive(false);
    }

    /// <summary>
    /// Fetches the territory's deployable buildings on every call; the first call after a clear
    /// sets up the recycler, later calls update it with the new list.
    /// </summary>
    void SetDeployListItem()
    {
        List<DeployBuildingData> dp_Buildinglist = m_TerritoryData.GetHeroDeployableBuildingDataList();

        if (!m_IsDeployManageLoad)
        {
            m_IsDeployManageLoad = true;

            // The recycler uses the clip height as its visible height and the row background
            // collider's height as the row height.
            SetRecyclerView<DeployBuildingData, CastleDeployItemUI>(m_ItemPanelObj, m_ItemSrcObj, m_ItemPanel.baseClipRegion.w, m_ItemBGBoxCollider.size.y, dp_Buildinglist);
        }
        else
            UpdateRecyclerView<DeployBuildingData, CastleDeployItemUI>(dp_Buildinglist, true);
    }

    /// <summary>
    /// Hands a recycled deploy row its building data plus the shared territory, panel and width; it
    /// acts only on the BuildingHero tab, so rows are left unchanged on other tabs.
    /// </summary>
    protected override void SetViewUIData<T, U>(U itemUIObj, T itemDataObj)
    {
        switch (m_InfoPopup.ActiveTab)
        {
        case GLEnum.CastleInfoType.BuildingHero:
            CastleDeployItemUI deployItemUI = itemUIObj as CastleDeployItemUI;
            DeployBuildingData deployBuildingData = itemDataObj as DeployBuildingData;
            deployItemUI.m_StretchXWidth = m_ItemPanel.baseClipRegion.z;
            deployItemUI.m_TerritoryData = m_TerritoryData;
            deployItemUI.m_ItemPanel = m_ItemPanel;
            deployItemUI.m_DeployBuildingData = deployBuildingData;
            break;
        default:
            break;
        }
    }

    /// <summary>
    /// Shows the message strip when the recycled list is empty and the scroll bar when it is not.
    /// </summary>
    protected override void ShowEmptyMessageUI(bool isEmpty)
    {
        // Only BuildingHero has a message; on other tabs the None message type is looked up.
        GLEnum.MessageStringType msgType = GLEnum.MessageStringType.None;
        switch (m_InfoPopup.ActiveTab)
        {
        case GLEnum.CastleInfoType.BuildingHero:
            msgType = GLEnum.MessageStringType.NoSelectableBuilding;
            break;
        default:
            break;
        }

        m_MessageLabel.text = GL.Inst.LocalStringMgr.GetMessageString(msgType);
        m_MessageUIObj.SetActive(isEmpty);
        m_ScrollBarUIObj.SetActive(!isEmpty);
    }

    /// <summary>
    /// Forwards scroll changes to the recycler only on the BuildingHero tab; shop rows are built
    /// directly by SetShopListItem, not through the recycler.
    /// </summary>
    protected override void OnScrollValueChange()
    {
        switch (m_InfoPopup.ActiveTab)
        {
        case GLEnum.CastleInfoType.BuildingHero:
            base.OnScrollValueChange();
            break;
        default:
            break;
        }
    }

    public void UpdateShopItemListItem()
    {
        // Clearing the flag makes the next LordInfo tab visit send a fresh request.
        m_IsLordInfo = false;

        // Each row built by SetShopListItem since the last clear refreshes its own state.
        foreach (ShopItemListItemUI shopItemListItemUI in m_ShopItemUIList)
        {
            shopItemListItemUI.UpdateItemUIState();
        }
    }

    /// <summary>
    /// Shown for an empty shop list; the scroll bar and item panel stay hidden as ClearListItem
    /// left them.
    /// </summary>
    void ShowMessageUI()
    {
        m_MessageLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.NoInfoShopItemMessage);
        m_MessageUIObj.SetActive(true);
    }

    /// <summary>
    /// Builds one row per shop item by cloning the shop template; null or empty input shows only
    /// the no-items message.
    /// </summary>
    void SetShopListItem(List<ShopItemData> itemDataList)
    {
        if (itemDataList == null || itemDataList.Count <= 0)
        {
            ShowMessageUI();
            return;
        }

        m_ScrollBarUIObj.SetActive(true);
        m_ItemPanelObj.SetActive(true);

        GameObject itemObj = null;
        Vector3 v = Vector3.zero;
        ShopItemListItemUI shopItemListItemUI = null;
        // Row spacing is the shop background's y scale times the deploy row collider height; e.g.
        // scale 1 and height 120 put rows at 0, -120, -240 below the template.
        float dist = m_ShopItemBGSpriteObj.transform.localScale.y * m_ItemBGBoxCollider.size.y;
        for (int i = 0, count = itemDataList.Count; i < count; i++)
        {
            // Clones go under the template's parent, the item panel, and are deactivated so the
            // component's Awake waits until its fields are set.
            itemObj = GameObject.Instantiate(m_ShopItemSrcObj);
            itemObj.transform.parent = m_ShopItemSrcObj.transform.parent;
            itemObj.SetActive(false);

            v = m_ShopItemSrcObj.transform.localPosition;
            v.y -= dist * i;
            itemObj.transform.localPosition = v;

            shopItemListItemUI = itemObj.AddComponent<ShopItemListItemUI>();
            // Rows here get no contents UI reference.
            shopItemListItemUI.m_ContentsUI = null;
            shopItemListItemUI.m_StretchXWidth = m_ItemPanel.baseClipRegion.z;
            shopItemListItemUI.m_TerritoryData = m_TerritoryData;
            shopItemListItemUI.m_UserInfoData = m_TerritoryData.UserInfoData;
            shopItemListItemUI.m_ShopItemData = itemDataList[i];
            shopItemListItemUI.m_ManageInfoData = m_ManageInfoData;

            // Kept so UpdateShopItemListItem can refresh the rows later.
            m_ShopItemUIList.Add(shopItemListItemUI);
            itemObj.SetActive(true);
        }

        // Scrolls the list back to its first row after building.
        m_ItemDraggablePanel.ResetPosition();
    }

    /// <summary>
    /// Handler for a failed lord info reply: hides the loading popup and closes the whole popup,
    /// whatever the value of ok.
    /// </summary>
    void ErrorAlertCallBack(bool ok)
    {
        GL.Inst.HideLoadingPopup();
        m_InfoPopup.ClosePopup();
    }
}
