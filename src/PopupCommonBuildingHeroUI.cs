/*
 * Drives a popup panel that shows which hero is placed on one building of the current territory
 * and what that placement gives. Start caches the territory, looks up the child widgets by path,
 * wires four buttons, writes fixed captions, then calls SetUIData; UpdateItemUIState calls
 * SetUIData again to rebuild the panel later. SetUIData creates or refreshes a hero profile
 * component and sets which buttons are visible. Castle and Shrine buildings then get a two-page
 * lord stats tab, and other buildings get a list of buff texts cloned from a template label. A
 * one-second timer shows a ready overlay while the deploy time is later than the territory's
 * report update time, and releasing a hero goes through a confirm popup and an HTTP request whose
 * result code selects an alert.
 */
using UnityEngine;
using System;

[AddComponentMenu("Project/Popup/Common/PopupCommonBuildingHeroUI")]
public class PopupCommonBuildingHeroUI : MonoBehaviour
{
    /// <summary>
    /// Ceiling value handed to StringUtil.GetCountString for the resource rows and the lord skill
    /// counts written through SetTabText.
    /// </summary>
    const long COUNT_MAX_INFO = 99999;
    /// <summary>
    /// Smaller ceiling value handed to StringUtil.GetCountString for the per-arm military rows
    /// written through SetTabTextUnit.
    /// </summary>
    const long COUNT_MAX_INFO_UNIT = 999;
    /// <summary>
    /// Spacing in pixels, used both as the vertical gap between cloned buff labels and as an extra
    /// horizontal offset for the message label in DoStretch.
    /// </summary>
    const float BUFF_ITEM_GAP = 5f;

    /// <summary>
    /// Building this panel describes; it must be assigned before Start runs, because SetInitUIData
    /// and SetUIData dereference it immediately.
    /// </summary>
    public BuildingData m_BuildingData = null;
    /// <summary>
    /// Total panel width read only by DoStretch to lay out the background, anchor, buttons and
    /// description widgets.
    /// </summary>
    public float m_StretchXWidth = 0f;

    private GameObject m_BGSpriteObj = null;

    private GameObject m_AnchorLObj = null;

    private GameObject m_TitleLabelObj = null;

    private GameObject m_HeroProfileParentObj = null;
    private GameObject m_HeroProfileObj = null;
    private GameObject m_ReadyUIObj = null;
    private GameObject m_ReadyLabelObj = null;

    private GameObject m_DescBGSpriteObj = null;

    private GameObject m_BuffUIObj = null;
    private GameObject m_BuffSrcObj = null;
    private GameObject m_MessageLabelObj = null;


    private GameObject m_TabUIObj = null;
    protected GameObject m_TabBGSpritObj = null;
    private GameObject m_TabTitleLabelObj = null;

    protected GameObject m_TabResourceUIObj = null;
    protected GameObject m_TabResSpriteObj = null;
    private GameObject m_TabResGoldLabelObj = null;
    private GameObject m_TabResIronLabelObj = null;
    private GameObject m_TabResTradeLabelObj = null;
    private GameObject m_TabResFoodLabelObj = null;
    private GameObject m_TabResWoodLabelObj = null;
    private GameObject m_TabResEtcLabelObj = null;
    protected GameObject m_TabMilitaryUIObj = null;
    protected GameObject m_TabMilSpriteObj = null;
    private GameObject m_TabMilInfantryLabelObj = null;
    private GameObject m_TabMilCavalryLabelObj = null;
    private GameObject m_TabMilWizardryLabelObj = null;
    private GameObject m_TabMilArcheryLabelObj = null;
    private GameObject m_TabMilSiegeUnitLabelObj = null;
    private GameObject m_TabMilSpecialForcesLabelObj = null;
    private GameObject m_TabMilTransportLabelObj = null;
    private GameObject m_TabMilEtcLabelObj = null;

    private GameObject m_ReleaseBtnObj = null;
    private GameObject m_ReleaseBtnLabelObj = null;
    private GameObject m_ChangeBtnObj = null;
    private GameObject m_ChangeBtnLabelObj = null;
    private GameObject m_LordBtnObj = null;
    private GameObject m_LordBtnLabelObj = null;

    private UISprite m_BGSprite = null;
    private UILabel m_TitleLabel = null;
    private UISprite m_DescBGSprite = null;

    private UILabel m_ReadyLabel = null;
    private UILabel m_BuffSrcLabel = null;
    private UILabel m_MessageLabel = null;
    private UILabel m_ReleaseBtnLabel = null;
    private UILabel m_ChangeBtnLabel = null;
    private UILabel m_LordBtnLabel = null;
    protected UILabel m_TabTitleLabel = null;


    private IconTextUI m_TabResGoldLabel = null;
    private IconTextUI m_TabResIronLabel = null;
    private IconTextUI m_TabResTradeLabel = null;
    private IconTextUI m_TabResFoodLabel = null;
    private IconTextUI m_TabResWoodLabel = null;
    private IconTextUI m_TabResEtcLabel = null;
    private IconTextUI m_TabMilInfantryLabel = null;
    private IconTextUI m_TabMilCavalryLabel = null;
    private IconTextUI m_TabMilWizardryLabel = null;
    private IconTextUI m_TabMilArcheryLabel = null;
    private IconTextUI m_TabMilSiegeUnitLabel = null;
    private IconTextUI m_TabMilSpecialForcesLabel = null;
    private IconTextUI m_TabMilTransportLabel = null;
    private IconTextUI m_TabMilEtcLabel = null;

    private PopupCommonBuildingHeroProfileUI m_HeroProfile = null;

    /// <summary>
    /// Selects the lord tab page: 0 shows the resource rows and 1 shows the military rows;
    /// OnTabBtnClick toggles between these two values.
    /// </summary>
    private int m_TabIndex = 0;

    /// <summary>
    /// SimpleTimer component added to this GameObject while a deployment is pending; it is
    /// destroyed with DestroyImmediate, after which Unity's overloaded null comparison treats it as
    /// null.
    /// </summary>
    private SimpleTimer m_Timer = null;
    /// <summary>
    /// Deploy time captured by SetTimer and compared on every timer tick against the territory's
    /// ReportUpdateTime.
    /// </summary>
    private DateTime m_DeployTime = DateTime.MinValue;

    /// <summary>
    /// Territory cached in Start and shared with the hero profile component; it decides shrine or
    /// lord captions and supplies deploy times.
    /// </summary>
    private TerritoryData m_TerritoryData = null;


    #region Event
    /// <summary>
    /// Public refresh entry that rebuilds the dynamic parts of the panel without repeating the
    /// widget lookup or the caption setup.
    /// </summary>
    public void UpdateItemUIState()
    {
        SetUIData();
    }
    #endregion


    #region Unity Callback
    void Start()
    {
        // Resets the runtime state so the panel always opens on the resource page with no pending
        // timer.
        m_TabIndex = 0;
        m_Timer = null;
        m_DeployTime = DateTime.MinValue;
        // The territory is cached first, because SetInitUIData reads IsShrine and SetTimer reads
        // deploy times from it.
        m_TerritoryData = DM.Inst.UserInfoData.CurrTerritoryData;

        // The order of these calls matters: the lookups fill the fields that button wiring,
        // captions and data binding all dereference.
        this.FindGameObject();
        this.InitScripts();
        this.SetInitUIData();
        this.SetUIData();
    }

    /// <summary>
    /// Resolves every child widget by fixed hierarchy path; a renamed or missing node makes
    /// transform.Find return null and the following .gameObject access throw.
    /// </summary>
    private void FindGameObject()
    {
        m_BGSpriteObj = transform.Find("BGSprite").gameObject;
        m_AnchorLObj = transform.Find("Anchor_L").gameObject;
        m_TitleLabelObj = m_AnchorLObj.transform.Find("Offset/Title/LabelOffset/TitleLabel").gameObject;
        m_DescBGSpriteObj = m_AnchorLObj.transform.Find("Offset/Desc/BGSprite").gameObject;

        m_HeroProfileParentObj = m_AnchorLObj.transform.Find("Offset/Profile").gameObject;
        // The hero profile prefab is instantiated under the Profile node; ReadyUI is a sibling
        // under that same node and is looked up next.
        m_HeroProfileObj = GL.Inst.LoadCommonBuildingHeroProfileUI(m_HeroProfileParentObj);
        m_ReadyUIObj = m_HeroProfileParentObj.transform.Find("ReadyUI").gameObject;
        m_ReadyLabelObj = m_ReadyUIObj.transform.Find("TitleLabel").gameObject;

        m_BuffUIObj = m_AnchorLObj.transform.Find("Offset/Desc/BuffUI").gameObject;
        m_BuffSrcObj = m_AnchorLObj.transform.Find("Offset/Desc/DescLabel").gameObject;
        m_MessageLabelObj = m_AnchorLObj.transform.Find("Offset/Desc/LabelOffset/MessageLabel").gameObject;

        m_ReleaseBtnObj = m_AnchorLObj.transform.Find("Offset/ReleaseBtn").gameObject;
        m_ReleaseBtnLabelObj = m_ReleaseBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
        m_ChangeBtnObj = m_AnchorLObj.transform.Find("Offset/ChangeBtn").gameObject;
        m_ChangeBtnLabelObj = m_ChangeBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;

        m_LordBtnObj = m_AnchorLObj.transform.Find("Offset/LordBtn").gameObject;
        m_LordBtnLabelObj = m_LordBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;

        m_TabUIObj = m_AnchorLObj.transform.Find("Offset/TabUI").gameObject;
        m_TabBGSpritObj = m_TabUIObj.transform.Find("BGSprite").gameObject;
        m_TabTitleLabelObj = m_TabUIObj.transform.Find("BaseUI/LabelOffset/TextLabel").gameObject;

        m_TabResourceUIObj = m_TabUIObj.transform.Find("ResourceUI").gameObject;
        m_TabResSpriteObj = m_TabResourceUIObj.transform.Find("TabSprite").gameObject;

        m_TabResGoldLabelObj = m_TabResourceUIObj.transform.Find("LabelOffset/GoldLabel").gameObject;
        m_TabResIronLabelObj = m_TabResourceUIObj.transform.Find("LabelOffset/IronLabel").gameObject;
        m_TabResTradeLabelObj = m_TabResourceUIObj.transform.Find("LabelOffset/TradeLabel").gameObject;
        m_TabResFoodLabelObj = m_TabResourceUIObj.transform.Find("LabelOffset/FoodLabel").gameObject;
        m_TabResWoodLabelObj = m_TabResourceUIObj.transform.Find("LabelOffset/WoodLabel").gameObject;
        m_TabResEtcLabelObj = m_TabResourceUIObj.transform.Find("LabelOffset/EtcLabel").gameObject;

        m_TabMilitaryUIObj = m_TabUIObj.transform.Find("MilitaryUI").gameObject;
        m_TabMilSpriteObj = m_TabMilitaryUIObj.transform.Find("TabSprite").gameObject;

        m_TabMilInfantryLabelObj = m_TabMilitaryUIObj.transform.Find("LabelOffset/InfantryLabel").gameObject;
        m_TabMilCavalryLabelObj = m_TabMilitaryUIObj.transform.Find("LabelOffset/CavalryLabel").gameObject;
        m_TabMilWizardryLabelObj = m_TabMilitaryUIObj.transform.Find("LabelOffset/WizardryLabel").gameObject;
        m_TabMilArcheryLabelObj = m_TabMilitaryUIObj.transform.Find("LabelOffset/ArcheryLabel").gameObject;
        m_TabMilSiegeUnitLabelObj = m_TabMilitaryUIObj.transform.Find("LabelOffset/SiegeUnitLabel").gameObject;
        m_TabMilSpecialForcesLabelObj = m_TabMilitaryUIObj.transform.Find("LabelOffset/SpecialForcesLabel").gameObject;
        m_TabMilTransportLabelObj = m_TabMilitaryUIObj.transform.Find("LabelOffset/TransportLabel").gameObject;
        m_TabMilEtcLabelObj = m_TabMilitaryUIObj.transform.Find("LabelOffset/EtcLabel").gameObject;

        m_BGSprite = m_BGSpriteObj.GetComponent<UISprite>();
        m_TitleLabel = m_TitleLabelObj.GetComponent<UILabel>();
        m_DescBGSprite = m_DescBGSpriteObj.GetComponent<UISprite>();

        m_ReadyLabel = m_ReadyLabelObj.GetComponent<UILabel>();
        m_BuffSrcLabel = m_BuffSrcObj.GetComponent<UILabel>();
        m_MessageLabel = m_MessageLabelObj.GetComponent<UILabel>();
        m_ReleaseBtnLabel = m_ReleaseBtnLabelObj.GetComponent<UILabel>();
        m_ChangeBtnLabel = m_ChangeBtnLabelObj.GetComponent<UILabel>();
        m_LordBtnLabel = m_LordBtnLabelObj.GetComponent<UILabel>();

        m_TabTitleLabel = m_TabTitleLabelObj.GetComponent<UILabel>();

        // IconTextUI is added at runtime rather than fetched, so this method must run only once
        // per instance or the label objects would receive duplicate components.
        m_TabResGoldLabel = m_TabResGoldLabelObj.AddComponent<IconTextUI>();
        m_TabResIronLabel = m_TabResIronLabelObj.AddComponent<IconTextUI>();
        m_TabResTradeLabel = m_TabResTradeLabelObj.AddComponent<IconTextUI>();
        m_TabResFoodLabel = m_TabResFoodLabelObj.AddComponent<IconTextUI>();
        m_TabResWoodLabel = m_TabResWoodLabelObj.AddComponent<IconTextUI>();
        m_TabResEtcLabel = m_TabResEtcLabelObj.AddComponent<IconTextUI>();
        
        m_TabMilInfantryLabel = m_TabMilInfantryLabelObj.AddComponent<IconTextUI>();
        m_TabMilCavalryLabel = m_TabMilCavalryLabelObj.AddComponent<IconTextUI>();
        m_TabMilWizardryLabel = m_TabMilWizardryLabelObj.AddComponent<IconTextUI>();
        m_TabMilArcheryLabel = m_TabMilArcheryLabelObj.AddComponent<IconTextUI>();
        m_TabMilSiegeUnitLabel = m_TabMilSiegeUnitLabelObj.AddComponent<IconTextUI>();
        m_TabMilSpecialForcesLabel = m_TabMilSpecialForcesLabelObj.AddComponent<IconTextUI>();
        m_TabMilTransportLabel = m_TabMilTransportLabelObj.AddComponent<IconTextUI>();
        m_TabMilEtcLabel = m_TabMilEtcLabelObj.AddComponent<IconTextUI>();

        // Shrinks every tab row icon to 80% of its default scale.
        m_TabResGoldLabel.m_IconDefSize = new Vector3(0.8f, 0.8f, 0.8f);
        m_TabResIronLabel.m_IconDefSize = new Vector3(0.8f, 0.8f, 0.8f);
        m_TabResTradeLabel.m_IconDefSize = new Vector3(0.8f, 0.8f, 0.8f);
        m_TabResFoodLabel.m_IconDefSize = new Vector3(0.8f, 0.8f, 0.8f);
        m_TabResWoodLabel.m_IconDefSize = new Vector3(0.8f, 0.8f, 0.8f);
        m_TabResEtcLabel.m_IconDefSize = new Vector3(0.8f, 0.8f, 0.8f);

        m_TabMilInfantryLabel.m_IconDefSize = new Vector3(0.8f, 0.8f, 0.8f);
        m_TabMilCavalryLabel.m_IconDefSize = new Vector3(0.8f, 0.8f, 0.8f);
        m_TabMilWizardryLabel.m_IconDefSize = new Vector3(0.8f, 0.8f, 0.8f);
        m_TabMilArcheryLabel.m_IconDefSize = new Vector3(0.8f, 0.8f, 0.8f);
        m_TabMilSiegeUnitLabel.m_IconDefSize = new Vector3(0.8f, 0.8f, 0.8f);
        m_TabMilSpecialForcesLabel.m_IconDefSize = new Vector3(0.8f, 0.8f, 0.8f);
        m_TabMilTransportLabel.m_IconDefSize = new Vector3(0.8f, 0.8f, 0.8f);
        m_TabMilEtcLabel.m_IconDefSize = new Vector3(0.8f, 0.8f, 0.8f);

        // The buff template, the no-hero message and the ready overlay all start hidden; SetUIData
        // and the timer decide when they appear.
        m_BuffSrcObj.SetActive(false);
        m_MessageLabelObj.SetActive(false);
        m_ReadyUIObj.SetActive(false);
    }

    /// <summary>
    /// Lays the panel out for m_StretchXWidth. For example, with width 600 the panel moves to
    /// x=300, the anchor to x=-300, both buttons to x=532, and the message label to
    /// (600-220)*0.5+5=195. The description background is stretched to 407, and the buff template
    /// and message label to 380.
    /// </summary>
    private void DoStretch()
    {
        float width = m_StretchXWidth;

        Vector3 tempPos = this.transform.localPosition;
        tempPos.x = width / 2f;
        this.transform.localPosition = tempPos;

        tempPos = m_ReleaseBtnObj.transform.localPosition;
        tempPos.x = width - 68f;
        m_ReleaseBtnObj.transform.localPosition = tempPos;

        tempPos = m_LordBtnObj.transform.localPosition;
        tempPos.x = width - 68f;
        m_LordBtnObj.transform.localPosition = tempPos;

        GL.Inst.StretchUIWidget(m_BGSprite, width);

        tempPos = m_AnchorLObj.transform.localPosition;
        tempPos.x = -width / 2f;
        m_AnchorLObj.transform.localPosition = tempPos;

        tempPos = m_MessageLabelObj.transform.localPosition;
        tempPos.x = (width - 220f) * 0.5f + BUFF_ITEM_GAP;
        m_MessageLabelObj.transform.localPosition = tempPos;

        GL.Inst.StretchUIWidget(m_DescBGSprite, width - 193f);
        GL.Inst.StretchUIWidget(m_BuffSrcLabel, width - 220f);
        GL.Inst.StretchUIWidget(m_MessageLabel, width - 220f);
    }
    #endregion

    #region Init
    /// <summary>
    /// Button handlers are bound by method name, so renaming OnReleaseBtnClick, OnChangeBtnClick,
    /// OnLordBtnClick or OnTabBtnClick also requires changing these strings.
    /// </summary>
    private void InitScripts()
    {
        // The whole tab background acts as the page-toggle button.
        GL.Inst.InstallButtonEvent(m_ReleaseBtnObj, this, "OnReleaseBtnClick");
        GL.Inst.InstallButtonEvent(m_ChangeBtnObj, this, "OnChangeBtnClick");
        GL.Inst.InstallButtonEvent(m_LordBtnObj, this, "OnLordBtnClick");
        GL.Inst.InstallButtonEvent(m_TabBGSpritObj, this, "OnTabBtnClick");
    }

    /// <summary>
    /// Writes the captions that do not change while the popup is open. Only the Castle building
    /// type switches the title between the shrine-manager and lord captions; every other type,
    /// including Shrine, gets the set-hero caption.
    /// </summary>
    private void SetInitUIData()
    {
        if (m_BuildingData.BuildingType == GLEnum.BuildingType.Castle)
        {
            if (m_TerritoryData.IsShrine)
                m_TitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ChangeShrineManager);
            else
                m_TitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ChangeLord);
        }
        else
            m_TitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.SetHero);

        m_ReleaseBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Deselect);
        m_ChangeBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ChangeHero);
        if (m_TerritoryData.IsShrine)
            m_LordBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ChangeShrineManager);
        else
            m_LordBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ChangeLord);
        m_MessageLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.CanDeployHeroMessage);
        m_ReadyLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ReadyDeploy);
    }
    #endregion

    #region SetUIData
    /// <summary>
    /// Rebuilds the parts that depend on the current hero; both content areas are hidden first, so
    /// only the one chosen below ends up visible.
    /// </summary>
    private void SetUIData()
    {
        m_TabUIObj.SetActive(false);
        m_BuffUIObj.SetActive(false);

        // On the first call the profile component is added while its GameObject is inactive, which
        // delays its Unity callbacks until the fields below are filled; reactivating the object
        // then starts it with complete data.
        if (m_HeroProfile == null)
        {
            m_HeroProfileObj.SetActive(false);
            m_HeroProfile = m_HeroProfileObj.AddComponent<PopupCommonBuildingHeroProfileUI>();
            m_HeroProfile.m_TerritoryData = m_TerritoryData;
            m_HeroProfile.m_BuildingData = m_BuildingData;
            m_HeroProfile.m_UserNickName = DM.Inst.UserInfoData.NickName;
            m_HeroProfile.m_ProfileClickCallBack = m_HeroProfile.ShowProfilePopup;
            m_HeroProfileObj.SetActive(true);
        }
        else
        {
            // On later calls the existing profile reloads its hero and redraws instead of being
            // recreated.
            m_HeroProfile.UpdateHeroData();
            m_HeroProfile.UpdateUIData();
        }

        // Shrine is grouped with Castle here, so both use the lord button and the stats tab rather
        // than the release and change buttons.
        bool isCastle = m_BuildingData.BuildingType == GLEnum.BuildingType.Castle || m_BuildingData.BuildingType == GLEnum.BuildingType.Shrine;
        
        // Release and change are offered only for a non-lord building that already has a hero.
        m_ReleaseBtnObj.SetActive(!isCastle && m_HeroProfile.IsHero());
        m_ChangeBtnObj.SetActive(!isCastle && m_HeroProfile.IsHero());
        m_LordBtnObj.SetActive(isCastle);

        // The can-deploy hint appears only while no hero is placed, for every building type.
        m_MessageLabelObj.SetActive(!m_HeroProfile.IsHero());

        if (isCastle)
        {
            m_TabUIObj.SetActive(true);
            this.SetLordUIData();
        }
        else
        {
            m_BuffUIObj.SetActive(true);
            this.SetBuffUIData();
        }

        // The timer is reset on every rebuild, so a deployment made since the last refresh starts
        // its ready countdown.
        this.SetTimer();
    }

    /// <summary>
    /// Fills the lord stats tab from the profile's hero data; with no hero it returns before
    /// touching any label, leaving the tab rows as they were.
    /// </summary>
    private void SetLordUIData()
    {
        if (m_HeroProfile == null || m_HeroProfile.IsHero() == false)
            return;

        TerritoryHeroData heroData = m_HeroProfile.HeroUnitData;
        // Index 0 selects resources; any other value selects military.
        bool isResourceTab = m_TabIndex == 0;
        bool isCalcTotal = true;

        m_TabResourceUIObj.SetActive(isResourceTab);
        m_TabMilitaryUIObj.SetActive(!isResourceTab);
        // The tab title follows the selected page, so the caption and the visible rows always
        // change together.
        m_TabTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString( isResourceTab ? GLEnum.ButtonStringType.LordResource : GLEnum.ButtonStringType.LordMilitary );

        if (isResourceTab)
        {
            if (isCalcTotal)
            {
                // Gold, food, wood and iron are hourly values, trade goods are daily, and the
                // extra row shows the lord's resource skill count.
                this.SetTabText(m_TabResGoldLabel, GLEnum.ButtonStringType.CastleResGold, heroData.LordGoldCountPerHour);
                this.SetTabText(m_TabResFoodLabel, GLEnum.ButtonStringType.CastleResFood, heroData.LordFoodCountPerHour);
                this.SetTabText(m_TabResWoodLabel, GLEnum.ButtonStringType.CastleResWood, heroData.LordWoodCountPerHour);
                this.SetTabText(m_TabResIronLabel, GLEnum.ButtonStringType.CastleResIron, heroData.LordIronCountPerHour);
                this.SetTabText(m_TabResTradeLabel, GLEnum.ButtonStringType.CastleResTrade, heroData.LordGoodsCountPerDay);
                this.SetTabText(m_TabResEtcLabel, GLEnum.ButtonStringType.CastleResEtc, heroData.LordResourceSkillCount);
            }
            else
            {
                this.SetTabGapText(m_TabResGoldLabel, GLEnum.ButtonStringType.CastleResGold, heroData.GapLordGoldCountPerHour);
                this.SetTabGapText(m_TabResFoodLabel, GLEnum.ButtonStringType.CastleResFood, heroData.GapLordFoodCountPerHour);
                this.SetTabGapText(m_TabResWoodLabel, GLEnum.ButtonStringType.CastleResWood, heroData.GapLordWoodCountPerHour);
                this.SetTabGapText(m_TabResIronLabel, GLEnum.ButtonStringType.CastleResIron, heroData.GapLordIronCountPerHour);
                this.SetTabGapText(m_TabResTradeLabel, GLEnum.ButtonStringType.CastleResTrade, heroData.GapLordGoodsCountPerDay);
                this.SetTabText(m_TabResEtcLabel, GLEnum.ButtonStringType.CastleResEtc, heroData.LordResourceSkillCount);
            }
        }
        else
        {
            if (isCalcTotal)
            {
                // Each arm row shows the hero's combined attack and armor point total for that
                // arm; the last row shows the lord's military skill count.
                this.SetTabTextUnit(m_TabMilInfantryLabel, GLEnum.ButtonStringType.CastleMilInfantry, heroData.GetArmSectionAtkArmorTotalPoint(GLEnum.ArmSectionType.Infantry));
                this.SetTabTextUnit(m_TabMilCavalryLabel, GLEnum.ButtonStringType.CastleMilCavalry, heroData.GetArmSectionAtkArmorTotalPoint(GLEnum.ArmSectionType.Cavalry));
                this.SetTabTextUnit(m_TabMilWizardryLabel, GLEnum.ButtonStringType.CastleMilWizardry, heroData.GetArmSectionAtkArmorTotalPoint(GLEnum.ArmSectionType.Wizardry));
                this.SetTabTextUnit(m_TabMilArcheryLabel, GLEnum.ButtonStringType.CastleMilArchery, heroData.GetArmSectionAtkArmorTotalPoint(GLEnum.ArmSectionType.Archery));
                this.SetTabTextUnit(m_TabMilSiegeUnitLabel, GLEnum.ButtonStringType.CastleMilSiegeUnit, heroData.GetArmSectionAtkArmorTotalPoint(GLEnum.ArmSectionType.SiegeUnit));
                this.SetTabTextUnit(m_TabMilSpecialForcesLabel, GLEnum.ButtonStringType.CastleMilSpecialForces, heroData.GetArmSectionAtkArmorTotalPoint(GLEnum.ArmSectionType.SpecialForces));
                this.SetTabTextUnit(m_TabMilTransportLabel, GLEnum.ButtonStringType.CastleMilTransport, heroData.GetArmSectionAtkArmorTotalPoint(GLEnum.ArmSectionType.Transport));
                this.SetTabTextUnit(m_TabMilEtcLabel, GLEnum.ButtonStringType.CastleMilEtc, heroData.LordMilitarySkillCount);
            }
            else
            {
                this.SetTabGapText(m_TabMilInfantryLabel, GLEnum.ButtonStringType.CastleMilInfantry, heroData.GetGapArmSectionAtkArmorTotalPointWithBaseUnit(GLEnum.ArmSectionType.Infantry));
                this.SetTabGapText(m_TabMilCavalryLabel, GLEnum.ButtonStringType.CastleMilCavalry, heroData.GetGapArmSectionAtkArmorTotalPointWithBaseUnit(GLEnum.ArmSectionType.Cavalry));
                this.SetTabGapText(m_TabMilWizardryLabel, GLEnum.ButtonStringType.CastleMilWizardry, heroData.GetGapArmSectionAtkArmorTotalPointWithBaseUnit(GLEnum.ArmSectionType.Wizardry));
                this.SetTabGapText(m_TabMilArcheryLabel, GLEnum.ButtonStringType.CastleMilArchery, heroData.GetGapArmSectionAtkArmorTotalPointWithBaseUnit(GLEnum.ArmSectionType.Archery));
                this.SetTabGapText(m_TabMilSiegeUnitLabel, GLEnum.ButtonStringType.CastleMilSiegeUnit, heroData.GetGapArmSectionAtkArmorTotalPointWithBaseUnit(GLEnum.ArmSectionType.SiegeUnit));
                this.SetTabTextUnit(m_TabMilSpecialForcesLabel, GLEnum.ButtonStringType.CastleMilSpecialForces, heroData.GetGapArmSectionAtkArmorTotalPointWithBaseUnit(GLEnum.ArmSectionType.SpecialForces));
                this.SetTabTextUnit(m_TabMilTransportLabel, GLEnum.ButtonStringType.CastleMilTransport, heroData.GetGapArmSectionAtkArmorTotalPointWithBaseUnit(GLEnum.ArmSectionType.Transport));
                this.SetTabText(m_TabMilEtcLabel, GLEnum.ButtonStringType.CastleMilEtc, heroData.LordMilitarySkillCount);
            }
        }
    }
    
    /// <summary>
    /// Formats a row as the localized caption, three spaces, then the floored count in the NGUI
    /// color tag [ff9c00]. For example, 1234.7 becomes 1234 before GetCountString receives it;
    /// flooring a negative value such as -0.5 gives -1.
    /// </summary>
    private void SetTabText(IconTextUI textUI, GLEnum.ButtonStringType titleType, double doubleValue)
    {
        textUI.SetData(string.Format("{0}   [ff9c00]{1}[-]", GL.Inst.LocalStringMgr.GetButtonString(titleType), StringUtil.GetCountString(COUNT_MAX_INFO, (long)Math.Floor(doubleValue))));
    }

    /// <summary>
    /// Same row format as SetTabText, but it passes the smaller COUNT_MAX_INFO_UNIT ceiling to
    /// GetCountString.
    /// </summary>
    private void SetTabTextUnit(IconTextUI textUI, GLEnum.ButtonStringType titleType, double doubleValue)
    {
        textUI.SetData(string.Format("{0}   [ff9c00]{1}[-]", GL.Inst.LocalStringMgr.GetButtonString(titleType), StringUtil.GetCountString(COUNT_MAX_INFO_UNIT, (long)Math.Floor(doubleValue))));
    }

    /// <summary>
    /// Shows a caption with a change icon for a fractional difference. Zero gets the Stay icon and
    /// no value, a positive value gets the Up icon with red text, and a negative value gets the
    /// Down icon with blue text. For example, 0.125 becomes 12.50 followed by the percent symbol,
    /// and -0.05 becomes 5.00.
    /// </summary>
    private void SetTabGapText(IconTextUI textUI, GLEnum.ButtonStringType titleType, double doubleValue)
    {
        if (doubleValue == 0)
        {
            textUI.SetData(GL.Inst.LocalStringMgr.GetButtonString(titleType), GLEnum.PopupIconType.Stay);
        }
        else if (doubleValue > 0)
        {
            // The sign is carried by the icon and the color, so the magnitude is printed without a
            // minus sign and with two decimals.
            string redPercent = string.Format("{0}{1}{2}{3}", 
                StringUtil.NGUIColorStartSimbol(CLConst.TEXT_RED_COLOR),
                (Math.Abs(doubleValue) * 100).ToString("0.00"),
                StringUtil.GetPercentSimbol(),
                StringUtil.NGUIColorEndSimbol());

            textUI.SetData(GL.Inst.LocalStringMgr.GetButtonString(titleType), GLEnum.PopupIconType.Up, redPercent);
        }
        else if (doubleValue < 0)
        {
            string bluePercent = string.Format("{0}{1}{2}{3}",
                StringUtil.NGUIColorStartSimbol(CLConst.TEXT_BLUE_COLOR),
                (Math.Abs(doubleValue) * 100).ToString("0.00"),
                StringUtil.GetPercentSimbol(),
                StringUtil.NGUIColorEndSimbol());

            textUI.SetData(GL.Inst.LocalStringMgr.GetButtonString(titleType), GLEnum.PopupIconType.Down, bluePercent);
        }
    }

    /// <summary>
    /// Rebuilds the buff list from scratch: old clones are destroyed, then each text is written
    /// into the hidden template label and the template is cloned, so every clone carries its own
    /// text.
    /// </summary>
    private void SetBuffUIData()
    {
        GL.Inst.DestroyChildren(m_BuffUIObj.transform);

        GameObject objTemp = null;
        Vector3 tempPos = Vector3.zero;
        // Running height of the clones placed so far; it pushes each later clone further down.
        float posYCumul = 0f;

        int count = 1;

        // Without a hero the list stays empty after the clear above, and the no-hero message label
        // is shown instead.
        if (m_HeroProfile.IsHero())
        {
            // The building's own buff for this hero comes first, at the template's position, and
            // only when it produced non-empty text.
            string buildingBuff = m_BuildingData.BuildBuff(m_HeroProfile.HeroUnitData);
            if (string.IsNullOrEmpty(buildingBuff) == false)
            {
                m_BuffSrcLabel.text = buildingBuff;

                objTemp = GameObject.Instantiate(m_BuffSrcObj) as GameObject;
                objTemp.transform.parent = m_BuffUIObj.transform;

                tempPos = m_BuffSrcObj.transform.localPosition;
                // The template's height is read after its text is set, so the offset reflects the
                // wrapped size of this item.
                posYCumul += m_BuffSrcLabel.height + BUFF_ITEM_GAP;
                objTemp.transform.localPosition = tempPos;
                objTemp.SetActive(true);

                count++;
            }

            // Each hero skill description is stacked below the previous clones. For example, with
            // a 40-pixel building buff and a 20-pixel first skill, the building buff sits at y0,
            // the first skill at y0-45 and the second skill at y0-70.
            foreach(string skillBuff in m_BuildingData.BuildHeroSkillDescList(m_HeroProfile.HeroUnitData))
            {
                m_BuffSrcLabel.text = skillBuff;
                objTemp = GameObject.Instantiate(m_BuffSrcObj) as GameObject;
                objTemp.transform.parent = m_BuffUIObj.transform;

                tempPos = m_BuffSrcObj.transform.localPosition;
                tempPos.y -= posYCumul;
                posYCumul += m_BuffSrcLabel.height + BUFF_ITEM_GAP;
                objTemp.transform.localPosition = tempPos;
                objTemp.SetActive(true);

                count++;
            }

            if(count == 0)
            {
                m_BuffSrcLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.NoEffectDeployHeroMsg);
                objTemp = GameObject.Instantiate(m_BuffSrcObj) as GameObject;
                objTemp.transform.parent = m_BuffUIObj.transform;

                tempPos = m_BuffSrcObj.transform.localPosition;
                objTemp.transform.localPosition = tempPos;
                objTemp.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Any previous timer and overlay are removed first, so repeated calls never leave two timers
    /// ticking.
    /// </summary>
    private void SetTimer()
    {
        if (m_Timer != null)
        {
            m_ReadyUIObj.SetActive(false);
            DestroyImmediate(m_Timer);
        }

        m_DeployTime = m_TerritoryData.GetDeployLandDeployTime(m_BuildingData.BuildingType);
        // A timer is started only when the deploy time is strictly later than the report update
        // time; an equal or earlier time leaves the overlay hidden.
        if (DateTime.Compare(m_DeployTime, m_TerritoryData.ReportUpdateTime) > 0)
        {
            m_Timer = this.gameObject.AddComponent<SimpleTimer>();
            m_Timer.m_Interval = 1f;
            m_Timer.m_IgnoreTimeScale = false;
            m_Timer.m_CallBack = UpdateTimerUI;

            // The immediate call shows the overlay without waiting for the first one-second tick.
            UpdateTimerUI();
        }
    }

    /// <summary>
    /// Timer tick: while the deploy time is still ahead of the report update time the overlay stays
    /// visible; once it is not, the overlay is hidden and the timer removes itself.
    /// </summary>
    private void UpdateTimerUI()
    {
        if (DateTime.Compare(m_DeployTime, m_TerritoryData.ReportUpdateTime) > 0)
        {
            m_ReadyUIObj.SetActive(true);
            return;
        }
        else
        {
            m_ReadyUIObj.SetActive(false);
            DestroyImmediate(m_Timer);
        }
    }
    #endregion
    #region UI event

    /// <summary>
    /// Plays the click sound, asks for confirmation, and sends a deploy request for this building's
    /// land with -1 as the hero argument.
    /// </summary>
    private void OnReleaseBtnClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        GL.Inst.ShowConfirmPopup(GLEnum.MessageStringType.HeroReleaseBuildingTitle, GLEnum.MessageStringType.HeroReleaseBuildingMessage, (bool isOK) => 
        {
            if (isOK == false)
                return;

            // The land is looked up again from the current territory when the confirm popup
            // closes; if no land exists for this building type, nothing is sent and no loading
            // popup appears.
            TerritoryData.LandData landData = DM.Inst.UserInfoData.CurrTerritoryData.GetLandData(m_BuildingData.BuildingType);
            if (landData == null)
                return;

            // The loading popup shown here is hidden in HeroBuildingDeployCallBack only inside its
            // success check.
            GL.Inst.ShowLoadingPopup();
            GL.Inst.HttpNetMgr.HeroBuildingDeploy(landData.LandIndex, -1, HeroBuildingDeployCallBack);
            return;
        });
    }

    private void OnChangeBtnClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
        // The building is assigned after ShowPopup has returned, so the deploy popup receives it
        // only after it has been shown.
        HeroDeployBuildingPopup popupTemp = GL.Inst.PopupMgr.ShowPopup<HeroDeployBuildingPopup>();
        popupTemp.m_BuildingData = m_BuildingData;
    }

    private void OnLordBtnClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
        GL.Inst.PopupMgr.ShowPopup<LordSelectPopup>();
    }

    /// <summary>
    /// Toggles 0 to 1 and 1 back to 0, then redraws only the tab contents.
    /// </summary>
    private void OnTabBtnClick()
    {
        m_TabIndex++;
        if (m_TabIndex > 1)
            m_TabIndex = 0;

        this.SetLordUIData();
    }
    #endregion
    #region Http Callback
    /// <summary>
    /// Handles the deploy or release response. Codes 0 to 4 are mapped explicitly, with 0 showing
    /// nothing, and any other code falls back to the generic alert. This callback does not refresh
    /// the panel itself; UpdateItemUIState is the entry for that.
    /// </summary>
    private void HeroBuildingDeployCallBack(CommonCBData cbData)
    {
        if (GL.Inst.CheckNTCommonCBData(cbData))
        {
            GL.Inst.HideLoadingPopup();
            // The response is cast with as, so a different response type would give null and fail
            // at the switch below.
            HeroBuildingDeployCBData heroCBData = cbData as HeroBuildingDeployCBData;
            switch (heroCBData.DeployResCode)
            {
                case 0:   // 배치 성공
                    break;

                case 1:  // 실패 존재하지 않는 위치 입니다.
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.InvalidTargetMessage);
                    break;

                case 2:  // 실패 잘못된 영웅 정보
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.HeroCorpsErrorInvalidHero);
                    break;

                case 3:  // 실패 점령하거나 배치 된 영웅
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.CantLordOrDeployedHeroMessage);
                    break;

                case 4:  // 방어군단 배치 불가능 영웅
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.CorpsHeroUnableMessage);
                    break;

                default:
                    GL.Inst.ShowNoResCodeAlertPopup();
                    break;
            }
        }
    }
    #endregion

}
