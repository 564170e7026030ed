/*
 * Fills the body of a kingdom land info popup from one KingdomData.LandData: the address, lord,
 * guild and reputation labels, a state line with progress bar, a hero or land profile, the owner
 * symbol, the guild mark, the resource item rows and a row of action buttons. Start caches the
 * child objects, binds the fixed buttons, builds the UI and adds a one-second SimpleTimer that
 * calls UpdateUI. UpdateUI rebuilds everything when the land's state or owner id changes;
 * otherwise it refreshes only the state area while the land is not in normal state. Each action
 * button maps back to a handler through its GameObject name. The handlers run local checks and
 * confirm popups, then send HTTP requests whose callbacks hide the loading popup and either close
 * the owning popup or show an alert. The public fields must be assigned before Start runs, because
 * InitVariables and SetUIData read them at once.
 */
using static GLEnum;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("Project/Popup/KingdomLandInfoPopup/KingdomVilInfoPopupContentsUI")]
public class KingdomVilInfoPopupContentsUI : MonoBehaviour
{
    /// <summary>
    /// Horizontal gap between action buttons, added to the button sprite width. With a 100-wide
    /// sprite, the third button lands at (100 + 14) × 2 = 228 to the right of the template.
    /// </summary>
    private const int ACTIONBTN_GAB = 14;
    private const long RES_COUNT_MAX = 999999;
    /// <summary>
    /// Local y given to the family icon and the family buttons when the land is in normal state.
    /// </summary>
    private const float FAMILY_POS_DEF = -120.0f;
    /// <summary>
    /// Local y used instead of FAMILY_POS_DEF when the land is not in normal state and the progress
    /// bar is visible.
    /// </summary>
    private const float FAMILY_POS_MOVE = -90.0f;
    /// <summary>
    /// Horizontal spacing between cloned report resource items. Item n sits at x = n × 150 under
    /// the report parent.
    /// </summary>
    private const int ITEM_RES_GAP = 150;
    /// <summary>
    /// Horizontal spacing between cloned daily resource items, applied like ITEM_RES_GAP.
    /// </summary>
    private const int ITEM_DAILY_GAP = 150;
    /// <summary>
    /// Limit passed to StringUtil.GetCountString when formatting report item counts.
    /// </summary>
    private const long MAX_RES_COUNT = 9999999;
    /// <summary>
    /// Limit passed to StringUtil.GetCountString when formatting daily item counts.
    /// </summary>
    private const long MAX_DAILY_COUNT = 9999;
    /// <summary>
    /// Owning popup. Its HideDiplomacy flag filters the Trade button, and its ClosePopup is called
    /// after a successful action or a failure alert.
    /// </summary>
    public KingdomLandInfoPopup m_LandInfoPopup = null;
    /// <summary>
    /// The land being shown. It must be set before Start. UpdateUI polls its LandState and UserID
    /// every second to detect changes.
    /// </summary>
    public KingdomData.LandData m_LandData = null;
    /// <summary>
    /// Source of the shrine corps call costs and hero id, and of the territory abandon diamond
    /// cost.
    /// </summary>
    public ManageInfoData m_ManageInfoData = null;
    /// <summary>
    /// Read for the beginner-kingdom check, the family request allowance, and the player's own mark
    /// and flag ids.
    /// </summary>
    public UserInfoData m_UserInfoData = null;
    /// <summary>
    /// Asked whether a shrine explore hero is tied to the land's territory, which disables Attack
    /// on shrines and CallHellArmUnit. It is also handed to HeroMessagePopup.
    /// </summary>
    public TerritoryData m_TerritoryData = null;
    /// <summary>
    /// Supplies the player's own guild bankruptcy state and the same-guild test used by the Attack,
    /// Dispatch and Settlement button rules.
    /// </summary>
    public GuildData m_GuildData = null;
    /// <summary>
    /// Maps the land owner's guild mark id to a sprite name. It is only read when the land has a
    /// guild id above zero.
    /// </summary>
    public GuildData.GuildCodeData m_GuildCodeData = null;
    /// <summary>
    /// Combined with ownership to decide whether the visit button is shown.
    /// </summary>
    public bool m_IsOpenFromList = false;
    // Object Cache.
    private GameObject m_AnchorMObj = null;
    private GameObject m_ProfileParentObj = null;
    private GameObject m_HeroProfileUIObj = null;
    private GameObject m_LandProfileUIObj = null;
    private GameObject m_MailMarkBtnObj = null;
    private GameObject m_AddrTextLabelObj = null;
    private GameObject m_LordTextLabelObj = null;
    private GameObject m_GuildTextLabelObj = null;
    private GameObject m_ReputeTextLabelObj = null;
    private GameObject m_StateTextLabelObj = null;
    private GameObject m_StateTimeLabelObj = null;
    private GameObject m_StateProgressBarObj = null;
    private GameObject m_FamilyIconSpriteObj = null;
    private GameObject m_FamilyReqBtnObj = null;
    private GameObject m_FamilyReqBtnLabelObj = null;
    private GameObject m_FamilyWaitBtnObj = null;
    private GameObject m_FamilyWaitBtnLabelObj = null;
    private GameObject m_GuildMarkUIObj = null;
    private GameObject m_GuildMarkSpriteObj = null;
    private GameObject m_GuildBankruptcySpriteObj = null;
    private GameObject m_UserSymbolParetObj = null;
    private GameObject m_UserSymbolObj = null;
    private GameObject m_ResourceUIObj = null;
    private GameObject m_ReportResUIObj = null;
    private GameObject m_ReportTitleLabelObj = null;
    private GameObject m_ReportParentObj = null;
    private GameObject m_ReportItemSrcObj = null;
    private GameObject m_ReportMessageLabelObj = null;
    private GameObject m_DailyResUIObj = null;
    private GameObject m_DailyTitleLabelObj = null;
    private GameObject m_DailyParentObj = null;
    private GameObject m_DailyItemSrcObj = null;
    private GameObject m_DailyMessageLabelObj = null;
    private GameObject m_ButtonSrcObj = null;
    private GameObject m_ButtonSrcSpriteObj = null;
    private GameObject m_VisitBtnObj = null;
    private GameObject m_VisitBtnLabelObj = null;

    private UILabel m_AddrTextLabel = null;
    private UILabel m_LordTextLabel = null;
    private UILabel m_GuildTextLabel = null;
    private UILabel m_ReputeTextLabel = null;
    private UILabel m_StateTextLabel = null;
    private UILabel m_StateTimeLabel = null;
    private UISlider m_StateProgressBar = null;
    private UILabel m_FamilyReqBtnLabel = null;
    private UILabel m_FamilyWaitBtnLabel = null;
    private UILabel m_ReportTitleLabel = null;
    private UILabel m_DailyTitleLabel = null;
    private UILabel m_ReportMessageLabel = null;
    private UILabel m_DailyMessageLabel = null;
    private UISprite m_ButtonSrcSprite = null;
    private UILabel m_VisitBtnLabel = null;
    private UISprite m_GuildMarkSprite = null;

    private UIAtlas m_GuildMarkAtlas = null;
    // Scripts.
    private PopupCommonHeroProfileUI m_HeroProfileUI = null;
    private PopupCommonLandProfileUI m_LandProfileUI = null;
    private CommonUserSymbolUI m_UserSymbolUI = null;
    // Logic.
    private GLEnum.KingdomLandState m_LandState;
    private long m_LandUserID;
    /// <summary>
    /// These flags are copied from m_LandData by InitVariables and stay fixed until the next
    /// rebuild, although some methods below read m_LandData directly instead.
    /// </summary>
    private bool m_IsEmpty = false;
    private bool m_IsNormal = false;
    private bool m_HasLordHero = false;
    private bool m_IsMine = false;
    private bool m_IsResourceVil = false;
    private bool m_IsCurrentTerritory = false;
    private bool m_IsCurrentKingdom = false;
    /// <summary>
    /// Set only by a successful village info response, which is requested for the player's own
    /// resource village. While it is null, OnActionRecruiting does nothing.
    /// </summary>
    private TerritoryData m_ResVilTerritoryData = null;
    /// <summary>
    /// Periodic driver for UpdateUI. It is created once, in Start.
    /// </summary>
    private SimpleTimer m_Timer = null;
    //-------------------------------------------------------------------------------------------------------------------
    void Start()
    {
        // Order matters here. InitVariables fills the flags that SetUIData reads, and
        // FindGameObjects caches the objects that InitScripts and SetUIData use.
        InitVariables();
        FindGameObjects();
        InitScripts();
        SetUIData();

        // The timer is added only if none exists yet. Every second it calls UpdateUI, which keeps
        // the countdown and progress bar live.
        if(m_Timer == null)
        {
            m_Timer = base.gameObject.AddComponent<SimpleTimer>();
            m_Timer.m_Interval = 1.0f;
            m_Timer.m_IgnoreTimeScale = false;
            m_Timer.m_CallBack = UpdateUI;
        }
    }
    //--------------------------------------
    // update.
    //--------------------------------------
    public void UpdateUI()
    {
        // A change of state or owner invalidates every cached flag and every built section, so the
        // snapshot is retaken and the whole UI is rebuilt.
        if(m_LandState != m_LandData.LandState || m_LandUserID != m_LandData.UserID)
        {
            InitVariables();
            SetUIData();
        }

        // Only non-normal lands have a countdown. Normal lands are refreshed only by rebuilds, so
        // their family controls are not re-evaluated on ticks.
        if (!m_IsNormal)
        {
            UpdateStateUI();
        }
    }
    //-------------------------------------------------------------------------------------------------------------------
    private void InitVariables()
    {
        m_LandState = m_LandData.LandState;
        m_LandUserID = m_LandData.UserID;
        m_IsEmpty = m_LandData.IsEmpty;
        m_IsNormal = m_LandData.IsNormalState;
        m_HasLordHero = (m_LandData.LordHeroData != null);
        m_IsMine = m_LandData.IsMine;
        m_IsResourceVil = m_LandData.IsResourceVil;
        m_IsCurrentTerritory = m_LandData.IsCurrentTerritory;
        m_IsCurrentKingdom = m_LandData.IsCurrentKingdom;
        // Cleared on every rebuild so that territory data fetched for a previous owner cannot feed
        // the recruiting popup.
        m_ResVilTerritoryData = null;
    }
    private void FindGameObjects()
    {
        // Every path below must match the prefab hierarchy. Transform.Find returns null for a
        // missing path, and the following .gameObject then throws a NullReferenceException.
        m_AnchorMObj = base.transform.Find("Anchor_MM/Offset/Anchor_M").gameObject;
        
        m_ProfileParentObj = m_AnchorMObj.transform.Find("ProfileUI").gameObject;
        // Both profile UIs are loaded under the same parent. SetProfileUI shows exactly one of
        // them at a time.
        m_HeroProfileUIObj = GL.Inst.LoadCommonHeroProfileUI(m_ProfileParentObj);
        m_LandProfileUIObj = GL.Inst.LoadCommonLandProfileUI(m_ProfileParentObj);

        m_MailMarkBtnObj = m_AnchorMObj.transform.Find("PropertiesUI/MailMarkBtn").gameObject;
        m_AddrTextLabelObj = m_AnchorMObj.transform.Find("PropertiesUI/Addr/LabelOffset/TextLabel").gameObject;
        m_LordTextLabelObj = m_AnchorMObj.transform.Find("PropertiesUI/Lord/LabelOffset/TextLabel").gameObject;
        m_GuildTextLabelObj = m_AnchorMObj.transform.Find("PropertiesUI/Guild/LabelOffset/TextLabel").gameObject;
        m_ReputeTextLabelObj = m_AnchorMObj.transform.Find("PropertiesUI/Repute/LabelOffset/TextLabel").gameObject;
        m_StateTextLabelObj = m_AnchorMObj.transform.Find("PropertiesUI/State/LabelOffset/TextLabel").gameObject;
        m_StateTimeLabelObj = m_AnchorMObj.transform.Find("PropertiesUI/State/ProgressBar/LabelOffset/TimeLabel").gameObject;
        m_StateProgressBarObj = m_AnchorMObj.transform.Find("PropertiesUI/State/ProgressBar").gameObject;
        
        m_FamilyIconSpriteObj = m_AnchorMObj.transform.Find("PropertiesUI/FamilyIconSprite").gameObject;
        m_FamilyReqBtnObj = m_AnchorMObj.transform.Find("PropertiesUI/FamilyReq").gameObject;
        m_FamilyReqBtnLabelObj = m_FamilyReqBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
        m_FamilyWaitBtnObj = m_AnchorMObj.transform.Find("PropertiesUI/FamilyWait").gameObject;
        m_FamilyWaitBtnLabelObj = m_FamilyWaitBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;

        m_GuildMarkUIObj = m_AnchorMObj.transform.Find("GuildMarkUI").gameObject;
        m_GuildMarkSpriteObj = m_GuildMarkUIObj.transform.Find("MarkSprite").gameObject;
        m_GuildBankruptcySpriteObj = m_GuildMarkUIObj.transform.Find("BankruptcySprite").gameObject;

        m_UserSymbolParetObj = m_AnchorMObj.transform.Find("UserSymbolUI").gameObject;
        // The symbol object is loaded here. Its CommonUserSymbolUI component is added later, by
        // SetProfileUI.
        m_UserSymbolObj = GL.Inst.LoadCommonUserSymbolUI(m_UserSymbolParetObj);

        m_ResourceUIObj = m_AnchorMObj.transform.Find("ResourceUI").gameObject;
        m_ReportResUIObj = m_ResourceUIObj.transform.Find("ReportResUI").gameObject;
        m_ReportTitleLabelObj = m_ReportResUIObj.transform.Find("Title/TitleLabel").gameObject;
        m_ReportParentObj = m_ReportResUIObj.transform.Find("Res/Parent").gameObject;
        m_ReportItemSrcObj = m_ReportResUIObj.transform.Find("Res/ItemUI").gameObject;
        m_ReportMessageLabelObj = m_ReportResUIObj.transform.Find("Res/MessageLabel").gameObject;
        m_DailyResUIObj = m_ResourceUIObj.transform.Find("DailyResUI").gameObject;
        m_DailyTitleLabelObj = m_DailyResUIObj.transform.Find("Title/TitleLabel").gameObject;
        m_DailyParentObj = m_DailyResUIObj.transform.Find("Res/Parent").gameObject;
        m_DailyItemSrcObj = m_DailyResUIObj.transform.Find("Res/ItemUI").gameObject;
        m_DailyMessageLabelObj = m_DailyResUIObj.transform.Find("Res/MessageLabel").gameObject;

        // ButtonSrc is the template that SetButtonUI clones once per action. Its parent holds the
        // clones, and its BGSprite atlas is used to check that a sprite name exists.
        m_ButtonSrcObj = m_AnchorMObj.transform.Find("ButtonUI/ButtonSrc").gameObject;
        m_ButtonSrcSpriteObj = m_ButtonSrcObj.transform.Find("BGSprite").gameObject;
        m_VisitBtnObj = m_AnchorMObj.transform.Find("VisitBtn").gameObject;
        m_VisitBtnLabelObj = m_VisitBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;

        // component.
        m_AddrTextLabel = m_AddrTextLabelObj.GetComponent<UILabel>();
        m_LordTextLabel = m_LordTextLabelObj.GetComponent<UILabel>();
        m_GuildTextLabel = m_GuildTextLabelObj.GetComponent<UILabel>();
        m_ReputeTextLabel = m_ReputeTextLabelObj.GetComponent<UILabel>();
        m_StateTextLabel = m_StateTextLabelObj.GetComponent<UILabel>();
        m_StateTimeLabel = m_StateTimeLabelObj.GetComponent<UILabel>();
        m_StateProgressBar = m_StateProgressBarObj.GetComponent<UISlider>();
        m_FamilyReqBtnLabel = m_FamilyReqBtnLabelObj.GetComponent<UILabel>();
        m_FamilyWaitBtnLabel = m_FamilyWaitBtnLabelObj.GetComponent<UILabel>();
        m_ReportMessageLabel = m_ReportMessageLabelObj.GetComponent<UILabel>();
        m_DailyMessageLabel = m_DailyMessageLabelObj.GetComponent<UILabel>();
        m_ReportTitleLabel = m_ReportTitleLabelObj.GetComponent<UILabel>();
        m_DailyTitleLabel = m_DailyTitleLabelObj.GetComponent<UILabel>();
        m_ButtonSrcSprite = m_ButtonSrcSpriteObj.GetComponent<UISprite>();
        m_VisitBtnLabel = m_VisitBtnLabelObj.GetComponent<UILabel>();
        m_GuildMarkSprite = m_GuildMarkSpriteObj.GetComponent<UISprite>();
        // get atlas.
        m_GuildMarkAtlas = GL.Inst.LoadResMgrGuildMarkAtlas();
        // change atlas.
        if (m_GuildMarkAtlas != null)
        {
            m_GuildMarkSprite.atlas = m_GuildMarkAtlas;
        }
        // setActives.
        m_ButtonSrcObj.SetActive(false);
        m_GuildMarkUIObj.SetActive(false);
        m_GuildBankruptcySpriteObj.SetActive(false);
        m_ReportItemSrcObj.SetActive(false);
        m_DailyItemSrcObj.SetActive(false);
    }
    private void InitScripts()
    {
        // Handlers are bound by method-name strings, so renaming any of these four methods breaks
        // its button without a compile error.
        GL.Inst.InstallButtonMsg(m_MailMarkBtnObj, base.gameObject, "OnMailBtnClick");
        GL.Inst.InstallButtonMsg(m_FamilyReqBtnObj, base.gameObject, "OnFamilyReqBtnClick");
        GL.Inst.InstallButtonMsg(m_FamilyWaitBtnObj, base.gameObject, "OnFamilyWaitBtnClick");
        GL.Inst.InstallButtonMsg(m_VisitBtnObj, base.gameObject, "OnVisitBtnClick");
    }
    private void SetUIData()
    {
        // Localized placeholder shown in place of a missing lord, guild or reputation value.
        string emptyString = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.KingdomEmpty);
        string textFormat = "{0} : {1}";

        // String.
        m_AddrTextLabel.text = string.Format(textFormat, GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.KingdomAddr), m_LandData.AddrString);
        // The lord falls back to the placeholder when the land is empty. The guild and reputation
        // fall back when their names are null or empty.
        m_LordTextLabel.text = string.Format(textFormat, GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.KingdomLord), (m_LandData.IsEmpty ? emptyString : m_LandData.UserNickName));
        m_GuildTextLabel.text = string.Format(textFormat, GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.KingdomGuild), (string.IsNullOrEmpty(m_LandData.UserGuildName) ? emptyString : m_LandData.UserGuildName));
        m_ReputeTextLabel.text = string.Format(textFormat, GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.KingdomRepute), (string.IsNullOrEmpty(m_LandData.ReputationName) ? emptyString : m_LandData.ReputationName));

        m_FamilyReqBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.FamilyRegister);
        m_FamilyWaitBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.FamilyWait);

        m_ReportTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ReportVilResource);
        m_DailyTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.DailyVilResource);
        m_ReportMessageLabel.text = GL.Inst.LocalStringMgr.GetMessageString(MessageStringType.NoVilItemResource);
        m_DailyMessageLabel.text = GL.Inst.LocalStringMgr.GetMessageString(MessageStringType.NoVilItemResource);
        m_VisitBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.KingdomActionVisit);

        // setActives.
        m_VisitBtnObj.SetActive(m_IsMine && m_IsOpenFromList);
        m_MailMarkBtnObj.SetActive(!m_IsMine && !m_IsEmpty);

        // check resVilTerritory.
        if (m_IsResourceVil && m_IsMine == true)
        {
            GL.Inst.ShowLoadingPopup();
            GL.Inst.HttpNetMgr.KingdomLandVilInfo(m_LandData.Kingdom.KingdomID, m_LandData.LandIndex, KingdomLandVilInfoCallBack);
        }

        // detail.
        SetResourceData();
        SetProfileUI();
        SetButtonUI();
        UpdateStateUI();

        // check guildInfo.
        if (m_LandData.UserGuildID > 0)
        {
            // set guildSprite.
            m_GuildMarkSprite.spriteName = m_GuildCodeData.GetGuildMarkSpriteName(m_LandData.UserGuildMarkID);
            m_GuildMarkSpriteObj.SetActive(m_LandData.IsUserGuildBankruptcy == false);
            m_GuildBankruptcySpriteObj.SetActive(m_LandData.IsUserGuildBankruptcy == true);
            m_GuildMarkUIObj.SetActive(true);
        }
    }
    private void SetResourceData()
    {
        // Items from the previous build are destroyed first, so rebuilding does not stack
        // duplicates.
        GL.Inst.DestroyChildren(m_ReportParentObj.transform);
        GL.Inst.DestroyChildren(m_DailyParentObj.transform);

        ManageInfoData.TerritoryInfoData terrInfoData = DM.Inst.ManageData.GetTerritoryInfoData(m_LandData.LandType);
        // When no info exists for the land type, no items are built and both message labels keep
        // their current visibility.
        if(terrInfoData == null)
        {
            return;
        }

        // vil.
        int reportItemCnt = 0;
        if (terrInfoData.GoldCountPerReport > 0)
        {
            SetReportItem(reportItemCnt, ReqResourceType.Gold, terrInfoData.GoldCountPerReport);
            ++reportItemCnt;
        }
        if (terrInfoData.FoodCountPerReport > 0)
        {
            SetReportItem(reportItemCnt, ReqResourceType.Food, terrInfoData.FoodCountPerReport);
            ++reportItemCnt;
        }
        if (terrInfoData.WoodCountPerReport > 0)
        {
            SetReportItem(reportItemCnt, ReqResourceType.Wood, terrInfoData.WoodCountPerReport);
            ++reportItemCnt;
        }
        if (terrInfoData.IronCountPerReport > 0)
        {
            SetReportItem(reportItemCnt, ReqResourceType.Iron, terrInfoData.IronCountPerReport);
            ++reportItemCnt;
        }
        // daily.
        int dailItemCnt = 0;
        if (terrInfoData.WaterCountPerDay > 0)
        {
            SetDailyItem(dailItemCnt, ReqResourceType.Water, terrInfoData.WaterCountPerDay);
            ++dailItemCnt;
        }
        if (terrInfoData.FireCountPerDay > 0)
        {
            SetDailyItem(dailItemCnt, ReqResourceType.Fire, terrInfoData.FireCountPerDay);
            ++dailItemCnt;
        }
        if (terrInfoData.LightCountPerDay > 0)
        {
            SetDailyItem(dailItemCnt, ReqResourceType.Light, terrInfoData.LightCountPerDay);
            ++dailItemCnt;
        }
        if (terrInfoData.WindCountPerDay > 0)
        {
            SetDailyItem(dailItemCnt, ReqResourceType.Wind, terrInfoData.WindCountPerDay);
            ++dailItemCnt;
        }
        if (terrInfoData.EarthCountPerDay > 0)
        {
            SetDailyItem(dailItemCnt, ReqResourceType.Earth, terrInfoData.EarthCountPerDay);
            ++dailItemCnt;
        }
        // The "no resource" message is shown only for a row that received no items.
        m_ReportMessageLabelObj.SetActive((reportItemCnt == 0));
        m_DailyMessageLabelObj.SetActive((dailItemCnt == 0));
    }
    /// <summary>
    /// Clones the report item template and attaches a VilResItemUI configured with the resource
    /// type and count text. The component builds its visuals in Start.
    /// </summary>
    private void SetReportItem(int itemCnt, GLEnum.ReqResourceType resType, long resCount)
    {
        GameObject itemObj = null;
        Vector3 localPos = Vector3.zero;

        itemObj = GameObject.Instantiate(m_ReportItemSrcObj) as GameObject;
        // The clone is kept inactive while it is parented, positioned and given its VilResItemUI
        // fields, and only activated once they are set.
        itemObj.SetActive(false);
        itemObj.transform.parent = m_ReportParentObj.transform;
        itemObj.transform.localScale = Vector3.one;
        // Item index times ITEM_RES_GAP. Index 3 gives x 450, with y and z at zero.
        localPos.x += itemCnt * ITEM_RES_GAP;
        itemObj.transform.localPosition = localPos;

        VilResItemUI itemUI = itemObj.AddComponent<VilResItemUI>();
        itemUI.m_ResType = resType;
        // Report items show only the count, formatted against MAX_RES_COUNT.
        itemUI.m_InfoText = StringUtil.GetCountString(MAX_RES_COUNT, resCount);

        itemObj.SetActive(true);
    }
    /// <summary>
    /// Same cloning flow as SetReportItem, but for the daily row. Its text combines the resource
    /// name and the count.
    /// </summary>
    private void SetDailyItem(int itemCnt, GLEnum.ReqResourceType resType, long resCount)
    {
        GameObject itemObj = null;
        Vector3 localPos = Vector3.zero;

        itemObj = GameObject.Instantiate(m_DailyItemSrcObj) as GameObject;
        itemObj.SetActive(false);
        itemObj.transform.parent = m_DailyParentObj.transform;
        itemObj.transform.localScale = Vector3.one;
        localPos.x += itemCnt * ITEM_DAILY_GAP;
        itemObj.transform.localPosition = localPos;

        VilResItemUI itemUI = itemObj.AddComponent<VilResItemUI>();
        itemUI.m_ResType = resType;
        // The DailyItemFormat message receives the localized resource name and a count formatted
        // against MAX_DAILY_COUNT.
        itemUI.m_InfoText = GL.Inst.LocalStringMgr.GetMessageString(MessageStringType.DailyItemFormat, 
            StringUtil.GetResourceString(resType), StringUtil.GetCountString(MAX_DAILY_COUNT, resCount));

        itemObj.SetActive(true);
    }
    /// <summary>
    /// Shows the hero profile when the land has a lord hero, and the land profile otherwise. Each
    /// profile component is added on first use and reused on later rebuilds.
    /// </summary>
    private void SetProfileUI()
    {
        // Both profiles are hidden first, so switching between the hero case and the land case on
        // a rebuild leaves only one visible.
        m_HeroProfileUIObj.SetActive(false);
        m_LandProfileUIObj.SetActive(false);

        if(m_HasLordHero == true)
        {
            if(m_HeroProfileUI == null)
            {
                m_HeroProfileUI = m_HeroProfileUIObj.AddComponent<PopupCommonHeroProfileUI>();
            }
            // The current territory data is passed only when the land is the player's own. For
            // others it is null.
            m_HeroProfileUI.m_TerritoryData = ((m_LandData.IsMine == true) ? DM.Inst.UserInfoData.CurrTerritoryData : null);
            m_HeroProfileUI.m_HeroUnitData = m_LandData.LordHeroData;
            m_HeroProfileUI.m_UserNickName = m_LandData.UserNickName;
            // Clicks on the profile are left without a callback in this popup.
            m_HeroProfileUI.m_ProfileClickCallBack = null;            
            m_HeroProfileUIObj.SetActive(true);
            m_HeroProfileUI.UpdateUIData();
        }
        else
        {
            if (m_LandProfileUI == null)
            {
                m_LandProfileUI = m_LandProfileUIObj.AddComponent<PopupCommonLandProfileUI>();
            }
            m_LandProfileUI.m_LandData = m_LandData;
            m_LandProfileUI.m_ProfileClickCallBack = null;
            m_LandProfileUIObj.SetActive(true);
            m_LandProfileUI.UpdateUIData();
        }

        // Mark and flag ids come from the player's own data for their own land, and from the land
        // data otherwise. They are assigned only when the component is first added.
        m_UserSymbolObj.SetActive(false);
        if(m_UserSymbolUI == null)
        {
            m_UserSymbolUI = m_UserSymbolObj.AddComponent<CommonUserSymbolUI>();
            if (m_LandData.IsMine == true)
            {
                m_UserSymbolUI.MarkID = m_UserInfoData.MarkID;
                m_UserSymbolUI.MarkColorID = m_UserInfoData.MarkColorID;
                m_UserSymbolUI.FlagID = m_UserInfoData.FlagID;
                m_UserSymbolUI.FlagColorID = m_UserInfoData.FlagColorID;
            }
            else
            {
                m_UserSymbolUI.MarkID = m_LandData.MarkID;
                m_UserSymbolUI.MarkColorID = m_LandData.MarkColorID;
                m_UserSymbolUI.FlagID = m_LandData.FlagID;
                m_UserSymbolUI.FlagColorID = m_LandData.FlagColorID;
            }
            m_UserSymbolUI.Depth = 15;
        }
        m_UserSymbolObj.SetActive(true);
    }
    /// <summary>
    /// Rebuilds the action button row. The buttons from a previous build are destroyed first; the
    /// hidden template is inactive, so GL.DestroyChildren keeps it. When the action list is
    /// null, or the player is in a beginner kingdom, no buttons are shown at all.
    /// </summary>
    private void SetButtonUI()
    {
        // Clones from any previous build are removed from under the template's parent before new
        // buttons are made.
        GL.Inst.DestroyChildren(m_ButtonSrcObj.transform.parent);

        // The list of actions is decided by the manage data from the land. A null list leaves the
        // row empty.
        List<KingdomActionType> actionTypeList = DM.Inst.ManageData.GetActionTypeList(m_LandData);

        if (actionTypeList == null)
            return;

        // Players in a beginner kingdom get no action buttons at all.
        if (m_UserInfoData.IsBeginnerKingdom)
        {
            return;
        }

        string btnSpriteName = string.Empty;
        GameObject btnObj = null;
        UISprite btnSprite = null;
        UILabel btnLabel = null;
        Vector3 btnPos;
        int activeActCnt = 0;
        bool isDisable = false;
        // For each action, this loop picks a sprite name and a disabled flag. The bool overload is
        // used for forced-disabled cases. The overload that takes land type, normal state and
        // current kingdom decides through its out parameter.
        foreach (KingdomActionType actionType in actionTypeList)
        {
            // Trade is dropped entirely, not disabled, when the owning popup hides diplomacy.
            if (actionType == KingdomActionType.Trade && m_LandInfoPopup.HideDiplomacy == true)
            {
                continue;
            }

            if( actionType == KingdomActionType.Attack )
            {
                // Attack on a territory or garrison is disabled when either the player's guild or
                // the target's guild is bankrupt.
                switch(m_LandData.LandType)
				{
                    case KingdomLandType.Territory:
                    case KingdomLandType.MilitaryGarrison:
                    {
                        // my guildBankrupcy.
                        if (m_GuildData.IsMyGuildBankruptcy == true)
                        {
                            btnSpriteName = SNConst.GetKingdomActionButtonSpriteName(actionType, true);
                            isDisable = true;
                        }
                        // land guildBankrupcy.
                        else if (m_LandData.IsUserGuildBankruptcy == true)
                        {
                            btnSpriteName = SNConst.GetKingdomActionButtonSpriteName(actionType, true);
                            isDisable = true;
                        }
                        else
                        {
                            btnSpriteName = SNConst.GetKingdomActionButtonSpriteName(actionType, m_LandData.LandType, m_IsNormal, m_IsCurrentKingdom, out isDisable);
                        }
                    }
                    break;

                    // Attack on a shrine is disabled when it is occupied and the player's guild is
                    // bankrupt, when a shrine explore hero is tied to it, or when the target's
                    // guild is bankrupt.
                    case KingdomLandType.Shrine:
                    {
                            // my guildBankrupcy.
                            if (m_LandData.IsEmpty == false && m_GuildData.IsMyGuildBankruptcy == true)
                            {
                                btnSpriteName = SNConst.GetKingdomActionButtonSpriteName(actionType, true);
                                isDisable = true;
                            }
                            else if( m_TerritoryData.IsShirineExploreHeroWithTerritoryID(m_LandData.TerritoryID) )
                            {
                                btnSpriteName = SNConst.GetKingdomActionButtonSpriteName(actionType, true);
                                isDisable = true;
                            }
                            // land guildBankrupcy.
                            else if (m_LandData.IsUserGuildBankruptcy == true)
                            {
                                btnSpriteName = SNConst.GetKingdomActionButtonSpriteName(actionType, true);
                                isDisable = true;
                            }
                            else
                            {
                                btnSpriteName = SNConst.GetKingdomActionButtonSpriteName(actionType, m_LandData.LandType, m_IsNormal, m_IsCurrentKingdom, out isDisable);
                            }
                    }
                    break;
				
                    default:
                    {
                        btnSpriteName = SNConst.GetKingdomActionButtonSpriteName(actionType, m_LandData.LandType, m_IsNormal, m_IsCurrentKingdom, out isDisable);
                    }
                    break;
                }
            }
            else if( actionType == KingdomActionType.Dispatch )
            {
                if( m_LandData.IsUserGuildBankruptcy == true )
                {
                    // maybe My Territory.
                    if(m_GuildData.IsSameGuild( m_LandData.UserGuildID ))
                    {
                        btnSpriteName = SNConst.GetKingdomActionButtonSpriteName(actionType, m_LandData.LandType, m_IsNormal, m_IsCurrentKingdom, out isDisable);

                        switch(m_LandData.LandType)
                        {
                            case KingdomLandType.Territory:
                            case KingdomLandType.Shrine:
                            case KingdomLandType.MarketVil:
                            case KingdomLandType.MineVil:
                            case KingdomLandType.LoggingVil:
                            case KingdomLandType.TradingVil:
                            case KingdomLandType.FarmVil:
                            case KingdomLandType.TradingVil2:
                            {
                                btnSpriteName = SNConst.GetKingdomActionButtonSpriteName(actionType, m_LandData.LandType, m_IsNormal, m_IsCurrentKingdom, out isDisable);
                            }
                            break;

                            default:
                            {
                                btnSpriteName = SNConst.GetKingdomActionButtonSpriteName(actionType, true);
                                isDisable = true;
                            }
                            break;
                        }

                    }
                    else
                    {
                        btnSpriteName = SNConst.GetKingdomActionButtonSpriteName(actionType, true);
                        isDisable = true;
                    }
                    
                }
                // my land guildBankrupcy.
                else if (m_GuildData.IsMyGuildBankruptcy == true)
                {
                    btnSpriteName = SNConst.GetKingdomActionButtonSpriteName(actionType, true);
                    isDisable = true;
                }
                else
                {
                    btnSpriteName = SNConst.GetKingdomActionButtonSpriteName(actionType, m_LandData.LandType, m_IsNormal, m_IsCurrentKingdom, out isDisable);
                }
            }
            else if( actionType == KingdomActionType.Settlement )
            {
                // Settlement is forced disabled only for a military garrison while the player's
                // guild is bankrupt.
                if (m_LandData.LandType == KingdomLandType.MilitaryGarrison && m_GuildData.IsMyGuildBankruptcy == true)
                {
                    btnSpriteName = SNConst.GetKingdomActionButtonSpriteName(actionType, true);
                    isDisable = true;
                }
                else
                {
                    btnSpriteName = SNConst.GetKingdomActionButtonSpriteName(actionType, m_LandData.LandType, m_IsNormal, m_IsCurrentKingdom, out isDisable);
                }
            }
            else if (actionType == KingdomActionType.CallHellArmUnit)
            {
                // Calling the hell army is disabled while a shrine explore hero is tied to this
                // territory.
                if (m_TerritoryData.IsShirineExploreHeroWithTerritoryID(m_LandData.TerritoryID))
                {
                    btnSpriteName = SNConst.GetKingdomActionButtonSpriteName(actionType, true);
                    isDisable = true;
                }
                else
                {
                    btnSpriteName = SNConst.GetKingdomActionButtonSpriteName(actionType, m_LandData.LandType, m_IsNormal, m_IsCurrentKingdom, out isDisable);
                }
            }
            else
            {
                btnSpriteName = SNConst.GetKingdomActionButtonSpriteName(actionType, m_LandData.LandType, m_IsNormal, m_IsCurrentKingdom, out isDisable);
            }

            // An action whose sprite is missing from the template atlas gets no button.
            // activeActCnt does not advance, so the remaining buttons close the gap.
            if (GL.Inst.HasAtlasSprite(m_ButtonSrcSprite.atlas, btnSpriteName) == false)
                continue;
            // create.
            btnObj = GameObject.Instantiate(m_ButtonSrcObj) as GameObject;
            // The clone is parented next to the template, so the next SetButtonUI call destroys it
            // along with the rest.
            btnObj.transform.parent = m_ButtonSrcObj.transform.parent;
            // find.
            btnSprite = btnObj.transform.Find("BGSprite").gameObject.GetComponent<UISprite>();
            btnSprite.spriteName = btnSpriteName;
            btnLabel = btnObj.transform.Find("LabelOffset/BtnLabel").GetComponent<UILabel>();
            btnLabel.text = GL.Inst.LocalStringMgr.GetKingdomActionName(actionType);
            // set transform.
            btnPos = m_ButtonSrcObj.transform.localPosition;
            // x is the template x plus (sprite width + 14) × index. With a template at x −200 and
            // width 120, the second button sits at −200 + 134 = −66.
            btnPos.x += (btnSprite.width + ACTIONBTN_GAB) * activeActCnt;
            btnObj.transform.localPosition = btnPos;
            btnObj.transform.localScale = m_ButtonSrcObj.transform.localScale;
            // OnActionBtnClick recovers the action by matching this name against enum names, so
            // the name must stay equal to the enum value's string.
            btnObj.name = actionType.ToString();
            // set active.
            btnObj.SetActive(true);
            // install.
            if (isDisable == false)
            {
                GL.Inst.InstallButtonEventWithTarget(btnObj, this, "OnActionBtnClick");
            }
            else
            {
                btnObj.GetComponent<UIButtonScale>().enabled = false;
            }

            ++activeActCnt;
        }
    }
    /// <summary>
    /// This overload matches the bool callback signature of ShowAlertPopup, so an alert's close can
    /// refresh the state area.
    /// </summary>
    private void UpdateStateUI( bool isOK )
    {
        UpdateStateUI();
    }
    /// <summary>
    /// Writes the state text, progress and countdown, then shows and positions the family controls.
    /// It runs every tick while the land is not in normal state.
    /// </summary>
    private void UpdateStateUI()
    {
        m_StateProgressBarObj.SetActive(!m_IsNormal);
        if (m_IsNormal)
        {
            // In normal state only Crack gets the crack wording. In abnormal state both Crack and
            // BigCrack do.
            if(m_LandData.LandType == KingdomLandType.Crack)
            {
                m_StateTextLabel.text = string.Format("{0} : {1}", GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.KingdomState), GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.KingdomCrackNormal));
            }
            else
            {
                m_StateTextLabel.text = string.Format("{0} : {1}", GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.KingdomState), GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.KingdomStateNormal));
            }
        }
        else
        {
            if (m_LandData.LandType == KingdomLandType.Crack || m_LandData.LandType == KingdomLandType.BigCrack)
            {
                m_StateTextLabel.text = string.Format("{0} : {1}", GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.KingdomState), GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.KingdomCrackAbnormal));
            }
            else
            {
                m_StateTextLabel.text = string.Format("{0} : {1}", GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.KingdomState), GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.KingdomStateAbnormal));
            }

            // Progress and remaining time are read live from the land data, so the bar and timer
            // advance on each timer tick.
            m_StateProgressBar.value = m_LandData.ProgressValue;
            m_StateTimeLabel.text = StringUtil.GetBuildTimeString(GL.Inst.TimeMgr.GetTimeSpan(m_LandData.RemainingSeconds));
        }

        // Family controls appear only for another player's occupied land. Because each control
        // needs a different FamilyState, at most one of the three is visible.
        m_FamilyIconSpriteObj.SetActive(!m_IsMine && !m_IsEmpty && m_LandData.FamilyState == GLEnum.FamilyState.Family);
        m_FamilyReqBtnObj.SetActive(!m_IsMine && !m_IsEmpty && m_LandData.FamilyState == GLEnum.FamilyState.None);
        m_FamilyWaitBtnObj.SetActive(!m_IsMine && !m_IsEmpty && m_LandData.FamilyState == GLEnum.FamilyState.Wait);

        Vector3 buttonPos = m_FamilyReqBtnObj.transform.localPosition;
        Vector3 spritePos = m_FamilyIconSpriteObj.transform.localPosition;
        // Normal lands put the family controls at y −120. Non-normal lands, which show the
        // progress bar, put them at y −90.
        spritePos.y = buttonPos.y = ( m_IsNormal ? FAMILY_POS_DEF : FAMILY_POS_MOVE );

        // Both buttons take the request button's full position, so the wait button's own x and z
        // are replaced by the request button's.
        m_FamilyReqBtnObj.transform.localPosition = buttonPos;
        m_FamilyWaitBtnObj.transform.localPosition = buttonPos;

        m_FamilyIconSpriteObj.transform.localPosition = spritePos;
    }
    //-------------------------------------------------------------------------------------------------------------------
    // 쪽지.
    private void OnMailBtnClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        // Opens the message list on its write tab, addressed to the land owner's nickname.
        MessageListPopup popup = GL.Inst.PopupMgr.ShowPopup<MessageListPopup>();
        popup.TargetNickname = m_LandData.UserNickName;
        popup.ActiveTab = MessageListType.Write;
    }
    //-------------------------------------------------------------------------------------------------------------------
    // 상세 버튼들.
    private void OnActionBtnClick(GameObject actionBtnObj)
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        GLEnum.KingdomActionType actionType = GLEnum.KingdomActionType.None;

        // Recovers the action by comparing the button name with the name of every enum value from
        // 0 up to Count − 1. A name with no match leaves None, which no case handles.
        for (int i = 0; i < (int)GLEnum.KingdomActionType.Count; ++i)
        {
            if (actionBtnObj.name.Equals(((GLEnum.KingdomActionType)i).ToString()))
            {     
                actionType = (KingdomActionType)i;
            }            
        }

        switch (actionType)
        {
            //----------------------------------------
            case KingdomActionType.Attack:                
            // These actions share one path: OnActionStart checks the limits, then opens
            // KingdomActionPopup.
            case KingdomActionType.Scouting:
            case KingdomActionType.Convoy:
            case KingdomActionType.Moving:
            case KingdomActionType.Settlement:
            case KingdomActionType.Dispatch:
            {
                OnActionStart(actionType);
            }
            break;
            //----------------------------------------
            case KingdomActionType.Visit:
            {
                OnActionVisit();
            }
            break;
            //----------------------------------------
            case KingdomActionType.Trade:
            {
                OnActionTrade();
            }
            break;
            //----------------------------------------
            case KingdomActionType.Recruiting:
            {
                OnActionRecruiting();
            }
            break;
            //----------------------------------------
            case GLEnum.KingdomActionType.QuickSlot:
            {
                OnActionQuickSlot();
            }
            break;
            //----------------------------------------
            // resVil공략포기.
            case GLEnum.KingdomActionType.ResVilAbandon:
            {
                // Abandoning a resource village only asks for confirmation here. The request is
                // sent in OnActionResVilAbandon.
                GL.Inst.ShowConfirmPopup(MessageStringType.AbandonResVilConfirmTitle, MessageStringType.AbandonResVilConfirmMessage, OnActionResVilAbandon);
            }
            break;
			//----------------------------------------
			// territory공략포기.
			case KingdomActionType.TerritoryAbandon:
			{
                // 주요영지는 포기 할 수 없다.
                if (m_LandData.IsPrimaryTerritory == true)
                {
                    GL.Inst.ShowAlertPopup(MessageStringType.AbandonPrimaryTerritoryTitle, MessageStringType.AbandonPrimaryTerritoryMessage);
                    break;
                }

                // shrine일때.
                if( m_LandData.IsShrine == true )
                {
                    string title = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.AbandonShrineConfirmTitle);
                    string message = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.AbandonShrineConfirmMessage);
                    // The message shows the abandon diamond cost and a cooldown. The cooldown is
                    // the shrine action interval times the guild reduction effect value, rounded
                    // up to whole seconds. For example, 3600 × 0.75 gives 2700 seconds.
                    string format = string.Format(message, DM.Inst.ManageData.AbandonShrineDiaCount, StringUtil.GetBuildTimeString(GL.Inst.TimeMgr.GetTimeSpan((long)System.Math.Ceiling(DM.Inst.ManageData.ShrineActionInterval * DM.Inst.GuildData.GetReducingShrineActionIntervalEffectValue))));
                    GL.Inst.ShowConfirmPopup(title, format , OnActionShrineAbandon );                    
                }

				// If the territory's item storage still holds items, a warning confirm runs first
				// and calls AbandonTerritory on close. Otherwise AbandonTerritory is called at
				// once as if confirmed.
				if(m_LandData.IsTerritory == true)
				{
                    //거점아이템 창고 잔여 검사                         
                    KingdomData.LandData userLandData = DM.Inst.UserInfoData.GetUserTerrKLandData( m_LandData.TerritoryID );
                    if (userLandData != null && userLandData.ItemStorageCount > 0)
                    {
                        GL.Inst.ShowConfirmPopup(MessageStringType.ItemWarningTitle, MessageStringType.ItemWarningStorageItem, AbandonTerritory );
                    }
                    else
                    {
                        AbandonTerritory(true);
                    }                    
                }
                break;
			}
            //----------------------------------------
            case GLEnum.KingdomActionType.CallHellArmUnit:
            {
                // The confirm lists the diamond and reputation costs as negative amounts.
                // Accepting it leads to OnActionCallHellArmUnit.
                GL.Inst.ShowDetailConfirmPopup(MessageStringType.HellCallTitle, MessageStringType.HellCallSubTitle, 
                    new SpriteMessageData[]
                    {
                        new SpriteMessageData(SNConst.GetQuestRewardIconSpriteName(QuestRewardType.Diamond), 0.5f,
                            string.Format("{0} [ff9c00]{1}[-]", StringUtil.GetRewardTypeString(QuestRewardType.Diamond), -m_ManageInfoData.ShrineCorpsCallDiaCount)),
                        new SpriteMessageData(SNConst.GetQuestRewardIconSpriteName(QuestRewardType.Reputation), 0.8f,
                            string.Format("{0} [ff9c00]{1}[-]", StringUtil.GetRewardTypeString(QuestRewardType.Reputation), -m_ManageInfoData.ShrineCorpsCallReputationValue)),
                    }, OnActionCallHellArmUnit);
            }
            break;
        }
    }
    //--------------------------------------
    private void OnActionStart(KingdomActionType actionType)
    {
        // resVil.
        if( actionType == KingdomActionType.Attack && m_LandData.IsResourceVil == true )
        {
            // 자원지 행군처리.
            int curCount = DM.Inst.UserInfoData.GetUserTerrKLandResourceVilCount();
            int maxCount = DM.Inst.UserInfoData.CurrTerritoryData.ResourceVilMaxCount;
            if(curCount >= maxCount)
            {
                GL.Inst.ShowTechLackAlertPopup(MessageStringType.CantActionResVilCountTitle, MessageStringType.CantActionResVilCountMessage, BuffEffectType.ResourceVilMaxCount, null);
                return;
            }            
        }
        // 영지건설 조건 검색.
        if(actionType == KingdomActionType.Settlement)
        {
            // 본영일 때.
            if (DM.Inst.UserInfoData.CurrTerritoryData.IsShrine == true)
            {
                GL.Inst.ShowAlertPopup(MessageStringType.CantActionSettleShrineTitle, MessageStringType.CantActionSettleShrineMessage);
                return;
            }
            // 영지 보유가능 갯수 넘은 경우.
            int curCount = DM.Inst.UserInfoData.GetUserTerrKLandCount(KingdomLandType.Territory) - 1;
            int maxCount = DM.Inst.UserInfoData.CurrTerritoryData.SettlementMaxCount;
            if(curCount >= maxCount)
            {
                GL.Inst.ShowTechLackAlertPopup(MessageStringType.CantActionSettleCountTitle, MessageStringType.CantActionSettleCountMessage, BuffEffectType.SettlementMaxCount, null);
                return;
            }
            // 식민지 건설 가능 체크.
            long curAdd = DM.Inst.UserInfoData.CurrTerritoryData.KingdomAddress;
            long targetAdd = m_LandData.Kingdom.KingdomAddress;
            // Settlement is refused when the target kingdom's address is greater than the current
            // territory's kingdom address.
            if(targetAdd > curAdd)
            {
                GL.Inst.ShowAlertPopup(MessageStringType.CantActionSettleStrongTitle, MessageStringType.CantActionSettleStrongMessage);
                return;
            }
        }

        KingdomActionPopup popup = GL.Inst.PopupMgr.ShowPopup<KingdomActionPopup>();
        popup.SelectedLandData = m_LandData;
        popup.SelectedActionType = actionType;
        popup.EndProcessCallBack = m_LandInfoPopup.ClosePopup;
    }
    private void OnActionVisit()
    {
        // Visiting the territory that is already current only refreshes its info. Any other
        // territory is made current.
        if( m_LandData.IsCurrentTerritory == true )
        {
            GL.Inst.RequestTerritoryInfo();
        }
        else
        {
            GL.Inst.RequestSetCurrentTerritory(m_LandData.TerritoryID);
        }
    }
    private void OnActionTrade()
    {
        DiplomacyPopup popup = GL.Inst.PopupMgr.ShowPopup<DiplomacyPopup>();
        popup.ActiveTab = GLEnum.DiplomacyType.TradeList;
        popup.TargetTerritoryID = m_LandData.TerritoryID;
    }
    private void OnActionRecruiting()
    {
        // Recruiting needs the village territory data from KingdomLandVilInfoCallBack. Before that
        // response arrives, the click does nothing.
        if (m_ResVilTerritoryData == null)
            return;

        MercenaryRecruitPopup popup = GL.Inst.PopupMgr.ShowPopup<MercenaryRecruitPopup>();
        popup.ActiveTab = GLEnum.MercenaryRecruitType.Recruit;
        popup.KingdomLandData = m_LandData;
        popup.CorpsTerritoryData = m_ResVilTerritoryData;
        popup.CurrTerritoryData = DM.Inst.UserInfoData.CurrTerritoryData;
    }
    private void OnActionQuickSlot()
    {
        GL.Inst.ShowUnderConstPopup("퀵슬롯");
    }
    /// <summary>
    /// Runs when the resource village abandon confirm closes. Only acceptance sends the request.
    /// </summary>
    private void OnActionResVilAbandon( bool ok )
    {
        if (ok == false)
            return;

        GL.Inst.ShowLoadingPopup();
        GL.Inst.HttpNetMgr.KingdomVilAbandon(m_LandData.Kingdom.KingdomID, m_LandData.LandIndex, KingdomVilAbandonCallBack);
    }
    /// <summary>
    /// Checks the shrine abandon diamond cost locally, then fetches the army unit list. Flow:
    /// ShrineArmUnitListCallBack, then a detail confirm, then ShrineAbandonConfirmCallBack, which
    /// sends the actual abandon request.
    /// </summary>
    private void OnActionShrineAbandon( bool ok )
    {
        if (ok == false)
            return;

        if(DM.Inst.UserInfoData.DiamondCount < DM.Inst.ManageData.AbandonShrineDiaCount)
        {
            GL.Inst.ShowLackDiamondConfirmPopup();
            return;
        }

        GL.Inst.ShowLoadingPopup();
        // 없는 포기대상인지 우선 체크.
        GL.Inst.HttpNetMgr.TerrArmUnitList(m_LandData.Kingdom.KingdomID, m_LandData.LandIndex, ShrineArmUnitListCallBack);
    }
	/// <summary>
	/// Second confirm for a territory, showing the abandon diamond cost from m_ManageInfoData. It
	/// is reached directly or after the storage warning.
	/// </summary>
	private void AbandonTerritory( bool ok )
	{
		if(ok == false)
		{
			return;
		}

        string title = GL.Inst.LocalStringMgr.GetMessageString(MessageStringType.AbandonTerritoryConfirmTitle);
        string message = GL.Inst.LocalStringMgr.GetMessageString(MessageStringType.AbandonTerritoryConfirmMessage);
        string format = string.Format(message, m_ManageInfoData.AbandonTerritoryDiaCount);

        GL.Inst.ShowConfirmPopup(title, format, OnActionTerritoryAbandon);
	}
    /// <summary>
    /// Mirrors the shrine flow. After the diamond check, the army unit list goes to
    /// TerrArmUnitListCallBack, whose confirm calls TerritoryAbandonConfirmBallBack to send
    /// KingdomTerrAbandon.
    /// </summary>
    private void OnActionTerritoryAbandon(bool ok)
	{
		if(ok == false)
		{
			return;
		}

		if(DM.Inst.UserInfoData.DiamondCount < m_ManageInfoData.AbandonTerritoryDiaCount)
		{
			GL.Inst.ShowLackDiamondConfirmPopup();
			return;
		}
		GL.Inst.ShowLoadingPopup();
		// 없는 포기대상인지 우선 체크.
		GL.Inst.HttpNetMgr.TerrArmUnitList(m_LandData.Kingdom.KingdomID, m_LandData.LandIndex, TerrArmUnitListCallBack);
    }
    /// <summary>
    /// Diamonds and reputation are checked locally before sending. The server reply can still
    /// report either shortfall, as codes 1 and 2.
    /// </summary>
    private void OnActionCallHellArmUnit( bool isOK )
    {
        if (isOK == false)
            return;

        if (DM.Inst.UserInfoData.DiamondCount < m_ManageInfoData.ShrineCorpsCallDiaCount)
        {
            GL.Inst.ShowLackDiamondConfirmPopup();
            return;
        }

        if(DM.Inst.UserInfoData.ReputationValue < m_ManageInfoData.ShrineCorpsCallReputationValue)
        {
            GL.Inst.ShowAlertPopup(MessageStringType.LackReputationCallHellArmUnitTitle, MessageStringType.LackReputationCallHellArmUnitMessage, ErrorAlertCallBack);
            return;
        }
        
        GL.Inst.ShowLoadingPopup();
        GL.Inst.HttpNetMgr.KingdomShrineCorpsCall(m_LandData.Kingdom.KingdomID, m_LandData.LandIndex, KingdomShrineCorpsCallCallBack);
    }
    //--------------------------------------
    private void ShrineAbandonConfirmCallBack(bool ok)
    {
        if (ok == false)
            return;
        
        GL.Inst.ShowLoadingPopup();
        GL.Inst.HttpNetMgr.KingdomShrineAbandon(m_LandData.Kingdom.KingdomID, m_LandData.LandIndex, KingdomShrineAbandonCallBack);
    }
    /// <summary>
    /// Final step of the territory abandon chain, run when the army unit confirm closes.
    /// </summary>
    private void TerritoryAbandonConfirmBallBack(bool ok)
    {
        if (ok == false)
            return;

        GL.Inst.ShowLoadingPopup();
        GL.Inst.HttpNetMgr.KingdomTerrAbandon(m_LandData.Kingdom.KingdomID, m_LandData.LandIndex, KingdomTerrAbandonCallBack);
    }
    //-------------------------------------------------------------------------------------------------------------------
    private void KingdomLandVilInfoCallBack(CommonCBData cbData)
    {
        // http data 셋팅.
        if(GL.Inst.CheckNTCommonCBData(cbData, ErrorAlertCallBack) == true)
        {
            GL.Inst.HideLoadingPopup();

            KingdomLandVilInfoCBData httpData = cbData as KingdomLandVilInfoCBData;
            switch (httpData.VilInfoResCode)
            {
                // success.
                case 0:
                    m_ResVilTerritoryData = httpData.VilTerritoryData;
                    break;
                // 연결.
                case 1:
                    break;
                // default.
                default:
                    GL.Inst.ShowNoResCodeAlertPopup();
                    break;
            }
        }
    }
    /// <summary>
    /// Code 0 closes the popup. Code 1 shows an invalid-target alert that closes the popup when
    /// dismissed, through ErrorAlertCallBack.
    /// </summary>
    private void KingdomVilAbandonCallBack(CommonCBData cbData)
    {
        // http data 셋팅.
        if(GL.Inst.CheckNTCommonCBData(cbData, ErrorAlertCallBack) == true)
        {
            GL.Inst.HideLoadingPopup();

            KingdomVilAbandonCBData httpData = cbData as KingdomVilAbandonCBData;
            switch (httpData.AbandonResCode)
            {
                // success.
                case 0:
                    m_LandInfoPopup.ClosePopup();
                    break;
                // 연결.
                case 1:
                    GL.Inst.ShowAlertPopup(MessageStringType.InvalidTargetTitle, MessageStringType.InvalidTargetMessage, ErrorAlertCallBack);
                    break;
                // default.
                default:
                    GL.Inst.ShowNoResCodeAlertPopup();
                    break;
            }
        }
    }
    /// <summary>
    /// Turns the army unit list into colored text for the abandon confirm. It differs from
    /// TerrArmUnitListCallBack only in sending the confirm to ShrineAbandonConfirmCallBack.
    /// </summary>
    private void ShrineArmUnitListCallBack(CommonCBData cbData)
    {
        // http data 셋팅.
        if(GL.Inst.CheckNTCommonCBData(cbData, ErrorAlertCallBack) == true)
        {
            GL.Inst.HideLoadingPopup();

            TerrArmUnitListCBData httpData = cbData as TerrArmUnitListCBData;
            switch (httpData.ArmUnitResCode)
            {
                // success.
                case 0:
                    string armAllText = StringUtil.GetArmUnitTypeString(
                        string.Format(GL.Inst.LocalStringMgr.GetMessageString(MessageStringType.TerritoryAbandonArmUnit),
                        StringUtil.NGUIColorStartSimbol(CLConst.TERR_ABANDON_TEXT_COLOR), StringUtil.NGUIColorEndSimbol(),
                        StringUtil.NGUIColorStartSimbol(Color.white)), DM.Inst.UserInfoData.ArmUnitTypeData);
                    GL.Inst.ShowDetailConfirmPopup(MessageStringType.TerritoryAbandonTitle, MessageStringType.TerritoryAbandonMessage, armAllText, ButtonStringType.TerritoryAbandon, ButtonStringType.None, ShrineAbandonConfirmCallBack);
                    break;
                // 연결.
                case 1:
                    GL.Inst.ShowAlertPopup(MessageStringType.InvalidTargetTitle, MessageStringType.InvalidTargetMessage, ErrorAlertCallBack);
                    break;
                // default.
                default:
                    GL.Inst.ShowNoResCodeAlertPopup();
                    break;
            }
        }
    }
    /// <summary>
    /// Same text building as ShrineArmUnitListCallBack. The confirm continues to
    /// TerritoryAbandonConfirmBallBack.
    /// </summary>
    private void TerrArmUnitListCallBack(CommonCBData cbData)
    {
        // http data 셋팅.
        if(GL.Inst.CheckNTCommonCBData(cbData, ErrorAlertCallBack) == true)
        {
            GL.Inst.HideLoadingPopup();

            TerrArmUnitListCBData httpData = cbData as TerrArmUnitListCBData;
            switch (httpData.ArmUnitResCode)
            {
                // success.
                case 0:
                    string armAllText = StringUtil.GetArmUnitTypeString(
                        string.Format(GL.Inst.LocalStringMgr.GetMessageString(MessageStringType.TerritoryAbandonArmUnit),
                        StringUtil.NGUIColorStartSimbol(CLConst.TERR_ABANDON_TEXT_COLOR), StringUtil.NGUIColorEndSimbol(),
                        StringUtil.NGUIColorStartSimbol(Color.white)), DM.Inst.UserInfoData.ArmUnitTypeData);
                    GL.Inst.ShowDetailConfirmPopup(MessageStringType.TerritoryAbandonTitle, MessageStringType.TerritoryAbandonMessage, armAllText, ButtonStringType.TerritoryAbandon, ButtonStringType.None, TerritoryAbandonConfirmBallBack);
                    break;
                // 연결.
                case 1:
                    GL.Inst.ShowAlertPopup(MessageStringType.InvalidTargetTitle, MessageStringType.InvalidTargetMessage, ErrorAlertCallBack);
                    break;
                // default.
                default:
                    GL.Inst.ShowNoResCodeAlertPopup();
                    break;
            }
        }
    }
    /// <summary>
    /// The loading popup is not hidden on entry here. On success for the current territory, it
    /// stays up while the primary territory is requested. Otherwise it is hidden and the popup
    /// closes.
    /// </summary>
    private void KingdomShrineAbandonCallBack(CommonCBData cbData)
    {
        // http data 셋팅.
        if(GL.Inst.CheckNTCommonCBData(cbData, ErrorAlertCallBack) == true)
        {
            KingdomShrineAbandonCBData httpData = cbData as KingdomShrineAbandonCBData;
            switch (httpData.AbandonResCode)
            {
                // success.
                case 0:
                    // The shrine action time is stamped with the server time when the abandon
                    // succeeds.
                    DM.Inst.UserInfoData.ShrineActionTime = GL.Inst.TimeMgr.ServerTime;
                    // currLand.
                    if (m_IsCurrentTerritory == true)
                    {                        
                        GL.Inst.RequestSetCurrentTerritory(DM.Inst.UserInfoData.PrimaryTerritoryID);
                    }
                    else
                    {
                        GL.Inst.HideLoadingPopup();
                        m_LandInfoPopup.ClosePopup();
                    }
                    break;
                // 연결.
                case 1:
                    GL.Inst.ShowAlertPopup(MessageStringType.InvalidTargetTitle, MessageStringType.InvalidTargetMessage, ErrorAlertCallBack);
                    break;
                // dia.
                case 2:
                    GL.Inst.ShowAlertPopup(MessageStringType.LackDiamondTitle, MessageStringType.LackDiamondMessage, ErrorAlertCallBack);
                    break;
                // default.
                default:
                    GL.Inst.ShowNoResCodeAlertPopup();
                    break;
            }
        }
    }
    /// <summary>
    /// Same success handling as the shrine abandon, without stamping the shrine action time.
    /// </summary>
    private void KingdomTerrAbandonCallBack(CommonCBData cbData)
    {
        // http data 셋팅.
        if(GL.Inst.CheckNTCommonCBData(cbData, ErrorAlertCallBack) == true)
        {
            KingdomTerrAbandonCBData httpData = cbData as KingdomTerrAbandonCBData;
            switch (httpData.AbandonResCode)
            {
                // success.
                case 0:
                    // currLand.
                    if (m_IsCurrentTerritory == true)
                    {                        
                        GL.Inst.RequestSetCurrentTerritory(DM.Inst.UserInfoData.PrimaryTerritoryID);
                    }
                    else
                    {
                        GL.Inst.HideLoadingPopup();
                        m_LandInfoPopup.ClosePopup();
                    }
                    break;
                // 연결.
                case 1:
                    GL.Inst.ShowAlertPopup(MessageStringType.InvalidTargetTitle, MessageStringType.InvalidTargetMessage, ErrorAlertCallBack);
                    break;
                // dia.
                case 2:
                    GL.Inst.ShowAlertPopup(MessageStringType.LackDiamondTitle, MessageStringType.LackDiamondMessage, ErrorAlertCallBack);
                    break;
                // default.
                default:
                    GL.Inst.ShowNoResCodeAlertPopup();
                    break;
            }
        }
    }
    /// <summary>
    /// Code 0 plays the cost effect and shows the hero message. Every other listed code shows a
    /// matching alert that closes the popup when dismissed.
    /// </summary>
    private void KingdomShrineCorpsCallCallBack(CommonCBData cbData)
    {
        // http data 셋팅.
        if(GL.Inst.CheckNTCommonCBData(cbData, ErrorAlertCallBack) == true)
        {
            GL.Inst.HideLoadingPopup();

            KingdomShrineCorpsCallCBData httpData = cbData as KingdomShrineCorpsCallCBData;
            switch (httpData.CallResCode)
            {
                // success.
                case 0:
                    ShowUseDiaReputationEffect();
                    ShowHeroMessagePopup();
                    break;
                // dia.
                case 1:
                    GL.Inst.ShowAlertPopup(MessageStringType.LackDiamondTitle, MessageStringType.LackDiamondMessage, ErrorAlertCallBack);
                    break;
                // Rep.
                case 2:
                    GL.Inst.ShowAlertPopup(MessageStringType.LackReputationCallHellArmUnitTitle, MessageStringType.LackReputationCallHellArmUnitMessage, ErrorAlertCallBack);
                    break;
                // target.
                case 3:
                    GL.Inst.ShowAlertPopup(MessageStringType.InvalidTargetTitle, MessageStringType.InvalidTargetMessage, ErrorAlertCallBack);
                    break;
                // action.
                case 4:
                    GL.Inst.ShowAlertPopup(MessageStringType.CantActionAttackTitle, MessageStringType.CantActionAttackMessage, ErrorAlertCallBack);
                    break;
                // dispatch.
                case 5:
                    GL.Inst.ShowAlertPopup(MessageStringType.CantActionAttackDispatchTitle, MessageStringType.CantActionAttackDispatchMessage, ErrorAlertCallBack);
                    break;
                // abnormal data.
                case 99:
                    GL.Inst.ShowAlertPopup(MessageStringType.CantActionAbnormalDataTitle, MessageStringType.CantActionAbnormalDataMessage, ErrorAlertCallBack);
                    break;
                // default.
                default:
                    GL.Inst.ShowNoResCodeAlertPopup();
                    break;
            }
        }
    }
    //--------------------------------------
    private void ShowHeroMessagePopup()
    {
        // Shows the hero from the manage data's corps call hero id, with a success text that
        // includes the NPC action end interval formatted as a time.
        HeroMessagePopup popup = GL.Inst.PopupMgr.ShowPopup<HeroMessagePopup>();
        popup.m_TerritoryData = m_TerritoryData;
        popup.m_HeroUnitData = DM.Inst.GetHeroUnitData(m_ManageInfoData.ShrineCorpsCallHeroID);
        popup.m_MsgText = GL.Inst.LocalStringMgr.GetMessageString(MessageStringType.HellCallSuccess2, 
            StringUtil.GetTextTime(GL.Inst.TimeMgr.GetTimeSpan(DM.Inst.ManageData.NPCActionEndInterval)));
    }
    /// <summary>
    /// Plays two reward effects for the spent diamonds and reputation. Each rises 150 units and
    /// grows from scale 1.2 to 1.44 over 0.8 seconds. The second starts 0.5 seconds later and 30
    /// units to the right.
    /// </summary>
    private void ShowUseDiaReputationEffect()
    {
        Vector3 localPos = Vector3.zero;
        Vector3 targetPos = Vector3.zero;
        Vector3 startSize = new Vector3(1.2f, 1.2f, 1.2f);
        Vector3 targetSize = startSize * 1.2f;

        float keepTime = 0.8f;
        float effectGap = 0.5f;
        float posGap = 30.0f;
        float targetGap = 150;
        float showTime = 0.0f;
        float nowPosGap = 0.0f;

        int diaCount = m_ManageInfoData.ShrineCorpsCallDiaCount;
        int repCount = m_ManageInfoData.ShrineCorpsCallReputationValue;

        CommonRewardBase diaReward = new CommonRewardBase();
        diaReward.RewardType = GLEnum.QuestRewardType.Diamond;
        diaReward.RewardCount = -diaCount;

        CommonRewardBase repReward = new CommonRewardBase();
        repReward.RewardType = GLEnum.QuestRewardType.Reputation;
        repReward.RewardCount = -repCount;

        // 다이아보상.
        localPos = new Vector3(-50 + nowPosGap, -50, 0);
        targetPos = new Vector3(localPos.x, localPos.y + targetGap, localPos.z);
        object[] param = new object[] { diaReward, localPos, targetPos, startSize, targetSize, keepTime };
        GL.Inst.EffectMgr.ShowEffect(null, GLEnum.EffectType.CommonRewardEffect, param, showTime);

        showTime += effectGap;
        nowPosGap += posGap;

        // 명성치보상.
        localPos = new Vector3(-50 + nowPosGap, -50, 0);
        targetPos = new Vector3(localPos.x, localPos.y + targetGap, localPos.z);
        object[] param2 = new object[] { repReward, localPos, targetPos, startSize, targetSize, keepTime };
        GL.Inst.EffectMgr.ShowEffect(null, GLEnum.EffectType.CommonRewardEffect, param2, showTime);
    }
    //-------------------------------------------------------------------------------------------------------------------
    // 가문.
    private void OnFamilyReqBtnClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        // When the player may not send more family requests, the max-request alert is shown and no
        // request is sent.
        if (m_UserInfoData.IsCanFamilyReq == false)
        {
            GL.Inst.ShowAlertPopup(MessageStringType.NoInfoFamilyTitle , MessageStringType.MaxReqFamilyMessage);
            return;
        }

        GL.Inst.ShowConfirmPopup(GLEnum.MessageStringType.FamilyRequestTitle, 
            string.Format(GL.Inst.LocalStringMgr.GetMessageString(MessageStringType.FamilyRequestMessage), m_LandData.UserNickName), 
            delegate( bool isOK ) 
        {
            if (isOK == false)
            {
                return;
            }
            GL.Inst.ShowLoadingPopup();
            // The request targets the land owner by nickname, not by user id.
            GL.Inst.HttpNetMgr.FamilyRequest(m_LandData.UserNickName, FamilyRequestCallBack);
        });
    }
    private void FamilyRequestCallBack(CommonCBData cbData)
    {
        // Success refreshes the state area. Codes 3 and 4 refresh it when their alert closes.
        // Codes 1 and 5 close the popup on dismiss. Code 2 only alerts. Codes outside 0–5 do
        // nothing after the loading popup is hidden.
        if(GL.Inst.CheckNTCommonCBData(cbData) == true)
        {
            GL.Inst.HideLoadingPopup();

            FamilyRequestCBData httpData = cbData as FamilyRequestCBData;

            switch(httpData.RequestResCode)
            {
                // success.
                case 0:
                    UpdateStateUI();
                    break;
                // not found.
                case 1:
                    GL.Inst.ShowAlertPopup(MessageStringType.NoInfoFamilyTitle, MessageStringType.UnknowFamilyMessage, ErrorAlertCallBack);
                    break;
                // count max.
                case 2:
                    GL.Inst.ShowAlertPopup(MessageStringType.NoInfoFamilyTitle, MessageStringType.MaxReqFamilyMessage);
                    break;
                // already family.
                case 3:
                    GL.Inst.ShowAlertPopup(MessageStringType.NoInfoFamilyTitle, MessageStringType.AlreadyFamilyMessage, UpdateStateUI);
                    break;
                // already wait.
                case 4:
                    GL.Inst.ShowAlertPopup(MessageStringType.NoInfoFamilyTitle, MessageStringType.AlreadyReqFamilyMessage, UpdateStateUI);
                    break;
                // req to oneself.
                case 5:
                    GL.Inst.ShowAlertPopup(MessageStringType.NoInfoFamilyTitle, MessageStringType.NotReqMySelfFamilyMessage, ErrorAlertCallBack);
                    break;
            }
        }
    }
    //-------------------------------------------------------------------------------------------------------------------
    // 가문 대기.
    private void OnFamilyWaitBtnClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        GL.Inst.ShowConfirmPopup(GLEnum.MessageStringType.FamilyReqTitle, GLEnum.MessageStringType.FamilyReqCancelMessage, delegate (bool isOK)
        {
            if (isOK == false)
            {
                return;
            }
            GL.Inst.ShowLoadingPopup();
            // Cancelling uses the land owner's user id, unlike the request, which uses the
            // nickname.
            GL.Inst.HttpNetMgr.FamilyRequestCancel(m_LandData.UserID, FamilyRequestCancelCallBack);
        });
    }
    private void FamilyRequestCancelCallBack(CommonCBData cbData)
    {
        if(GL.Inst.CheckNTCommonCBData(cbData) == true)
        {
            GL.Inst.HideLoadingPopup();

            FamilyRequestCancelCBData httpData = cbData as FamilyRequestCancelCBData;

            switch (httpData.CancelResCode)
            {
                // success.
                case 0:
                    GL.Inst.ShowInstantMessage(MessageStringType.FamilyCanceledMessage);
                    break;
                // not found.
                case 1:
                    GL.Inst.ShowAlertPopup(MessageStringType.NoInfoFamilyTitle, MessageStringType.NoInfoFamilyMessage, ErrorAlertCallBack);
                    break;
            }

            // The state area is refreshed after every response that passes the common check,
            // whatever the result code.
            UpdateStateUI();
        }
    }
    //-------------------------------------------------------------------------------------------------------------------
    private void ErrorAlertCallBack( bool ok )
    {
        GL.Inst.HideLoadingPopup();
        m_LandInfoPopup.ClosePopup();
    }
    //-------------------------------------------------------------------------------------------------------------------
    private void OnVisitBtnClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
        // Opens the map of the kingdom that holds this land.
        GL.Inst.RequestTargetKingdomMap(m_LandData);
    }
    //-------------------------------------------------------------------------------------------------------------------
    private class VilResItemUI : MonoBehaviour
    {
        public GLEnum.ReqResourceType m_ResType;
        public string m_InfoText;
        private GameObject m_IconSpriteObj = null;
        private GameObject m_TitleLabelObj = null;
        private UISprite m_IconSprite = null;
        private UILabel m_TitleLabel = null;

        void Start()
        {
            FindObject();
            SetUIData();
        }
        private void FindObject()
        {
            m_IconSpriteObj = base.transform.Find("IconSprite").gameObject;
            m_TitleLabelObj = base.transform.Find("TitleLabel").gameObject;

            m_IconSprite = m_IconSpriteObj.GetComponent<UISprite>();
            m_TitleLabel = m_TitleLabelObj.GetComponent<UILabel>();
        }
        private void SetUIData()
        {
            m_IconSprite.spriteName = SNConst.GetResourceIconSpriteName(m_ResType);
            m_TitleLabel.text = m_InfoText;
        }
    }
}
