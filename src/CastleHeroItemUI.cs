/*
 * Drives one row of a castle hero list, showing a hero profile, a two-tab panel of resource or
 * military figures, and a set of buttons for making this hero the territory's lord. Awake wires
 * the profile and button handlers, writes the fixed button captions, then calls UpdateUIData,
 * which redraws the visible tab and ends in UpdateTimeData. UpdateTimeData works out the hire
 * state and shows exactly one button group for it. Update watches the territory's shared lord
 * countdown and attaches a SimpleTimer that refreshes the countdown label while waiting. Pressing
 * Hire sends a network request whose result code HireLordHeroCallBack turns into the completion
 * callback or an alert.
 */
using UnityEngine;
using System;

[AddComponentMenu("Project/Popup/CastleInfoPopup/CastleHeroItemUI")]
public class CastleHeroItemUI : PopupCommonItemUIBase, IRecyclerView
{
    private const long COUNT_MAX_PROP = 99999999999L;
    private const long COUNT_MAX_HP = 9999999L;
    /// <summary>
    /// Limit passed to StringUtil.GetCountString when SetTabText formats a tab value.
    /// </summary>
    private const long COUNT_MAX_INFO = 999999L;
    /// <summary>
    /// Seconds between SimpleTimer callbacks to UpdateTimeData while the countdown label is shown.
    /// </summary>
    private const float TIMELABEL_UPDATE_INTERVAL = 0.25f;
    private const int SKILL_SLOT_COUNT = 4;

    /// <summary>
    /// Derived in UpdateTimeData: IsHiring when this hero is the current lord, otherwise Waiting
    /// while the territory's LordHeroRemainingSeconds is positive, else CanHire.
    /// </summary>
    public enum HireState : int
    {
        CanHire = 0,
        IsHiring = 1,
        Waiting = 2
    };

    /// <summary>
    /// Invoked by OnTabBtnClick with the new tab index, before the row redraws itself.
    /// </summary>
    public System.Action<int> m_TabChangeCallBack;
    //----------------------------------------------------- 
    public int m_TabIndex = 0;

    /// <summary>
    /// Must be assigned before Awake, because InitScripts and SetUIData read it immediately.
    /// </summary>
    public TerritoryData m_TerritoryData;
    /// <summary>
    /// Must also be set before Awake; InitScripts reads its Level and UpdateUIData dereferences it
    /// without a null check.
    /// </summary>
    public TerritoryHeroData m_HeroUnitData;

    /// <summary>
    /// Run only when the hire response carries code 0.
    /// </summary>
    private System.Action m_CompletedHireLordHeroCallback;
    //----------------------------------------------------- 

    GameObject m_HeroProfileParentObj;
    GameObject m_HeroProfileUIObj;

    GameObject m_TabUIObj;

    protected GameObject m_TabBGSpritObj;

    GameObject m_ArmSectionSpriteObj;

    GameObject m_TabTitleLabelObj;

    protected GameObject m_TabResourceUIObj;

    protected GameObject m_TabResSpriteObj;

    GameObject m_TabResGoldLabelObj;
    GameObject m_TabResIronLabelObj;
    GameObject m_TabResTradeLabelObj;
    GameObject m_TabResFoodLabelObj;
    GameObject m_TabResWoodLabelObj;
    GameObject m_TabResEtcLabelObj;

    //--------------------------------

    protected GameObject m_TabMilitaryUIObj;

    protected GameObject m_TabMilSpriteObj;

    GameObject m_TabMilInfantryLabelObj;
    GameObject m_TabMilCavalryLabelObj;
    GameObject m_TabMilWizardryLabelObj;
    GameObject m_TabMilArcheryLabelObj;
    GameObject m_TabMilSiegeUnitLabelObj;
    GameObject m_TabMilSpecialForcesLabelObj;
    GameObject m_TabMilTransportLabelObj;
    GameObject m_TabMilEtcLabelObj;

    GameObject m_HireBtnObj;
    GameObject m_HireBtnLabelObj;
    GameObject m_HiringBtnObj;
    GameObject m_HiringBtnLabelObj;
    GameObject m_WaitingBtnObj;
    GameObject m_WaitingBtnLabelObj;
    GameObject m_WaitingTimeLabelObj;
    GameObject m_ArmyUnitBtnObj;
    GameObject m_ArmyUnitBtnLabelObj;
    GameObject m_UnableBtnObj;
    GameObject m_UnableBtnLabelObj;

    UILabel m_HireBtnLabel;
    UILabel m_HiringBtnLabel;
    UILabel m_WaitingBtnLabel;
    UILabel m_WaitingTimeLabel;
    UILabel m_ArmyUnitBtnLabel;
    UILabel m_UnableBtnLabel;

    protected UILabel m_TabTitleLabel;

    IconTextUI m_TabResGoldLabel;
    IconTextUI m_TabResIronLabel;
    IconTextUI m_TabResTradeLabel;
    IconTextUI m_TabResFoodLabel;
    IconTextUI m_TabResWoodLabel;
    IconTextUI m_TabResEtcLabel;

    IconTextUI m_TabMilInfantryLabel;
    IconTextUI m_TabMilCavalryLabel;
    IconTextUI m_TabMilWizardryLabel;
    IconTextUI m_TabMilArcheryLabel;
    IconTextUI m_TabMilSiegeUnitLabel;
    IconTextUI m_TabMilSpecialForcesLabel;
    IconTextUI m_TabMilTransportLabel;
    IconTextUI m_TabMilEtcLabel;

    UISprite m_ArmSectionSprite;

    /// <summary>
    /// Rewritten on every UpdateTimeData call; Update reads it to decide whether a countdown timer
    /// is needed.
    /// </summary>
    HireState m_CurrHireState = HireState.CanHire;

    /// <summary>
    /// Non-null exactly while a timer component is attached, so Update uses it as the flag for
    /// "countdown running".
    /// </summary>
    SimpleTimer m_TimeLabelUpdateTimer = null;

    // 영웅 프로필 UI
    PopupCommonHeroProfileUI m_HeroProfileUI;

    /// <summary>
    /// Callers must pass a TerritoryHeroData, since the as cast turns any other type into null,
    /// which UpdateUIData then dereferences. The profile is redrawn first, then the tabs and
    /// buttons.
    /// </summary>
    public void UpdateItemUI<T>(T heroData)
    {
        m_HeroUnitData = heroData as TerritoryHeroData;

        if (m_HeroProfileUI != null)
        {
            m_HeroProfileUI.UpdateUI(m_HeroUnitData);
        }

        UpdateUIData();
        UpdateTimeData();
    }

    /// <summary>
    /// Lets the owner set what runs after a successful hire; the row itself does not redraw on
    /// success.
    /// </summary>
    public System.Action CompletedHireLordHeroCallback
    {
        set
        {
            this.m_CompletedHireLordHeroCallback = value;
        }
        get
        {
            return this.m_CompletedHireLordHeroCallback;
        }
    }

    /// <summary>
    /// Changes the tab from outside, for example to keep rows in step, without firing
    /// m_TabChangeCallBack.
    /// </summary>
    public void UpdateItemTabSection(int tabNum)
    {
        m_TabIndex = tabNum;
        UpdateUIData();
    }

    public void UpdateItemUIState()
    {
        UpdateUIData();
    }

    /// <summary>
    /// Swaps the data reference on the row and its profile without redrawing either; a later
    /// UpdateItemUI or UpdateItemUIState is needed for the screen to match.
    /// </summary>
    public void ResetHeroUnitData(TerritoryHeroData heroData)
    {
        m_HeroUnitData = heroData;
        if (m_HeroProfileUI != null)
        {
            m_HeroProfileUI.m_HeroUnitData = m_HeroUnitData;
        }
    }

    /// <summary>
    /// InitScripts must run before SetUIData because SetUIData ends in UpdateUIData, which uses the
    /// profile and button fields InitScripts prepares. Both depend on objects that FindGameObject
    /// must already have found.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();

        m_TimeLabelUpdateTimer = null;

        InitScripts();
        SetUIData();
    }

    //---------------------------------- 

    protected override void Update()
    {
        // The countdown belongs to the territory, not the hero, so every non-lord row sees the
        // same remaining seconds. A timer is only attached in the Waiting state; a lord row
        // (IsHiring) never gets one.
        if (m_TerritoryData.LordHeroRemainingSeconds > 0)
        {
            if (m_CurrHireState == HireState.Waiting &&
                m_TimeLabelUpdateTimer == null)
            {
                // Example: with 30 seconds left, the timer calls UpdateTimeData every 0.25 s, so
                // the label text changes about four times per second until the countdown reaches
                // zero.
                m_TimeLabelUpdateTimer = gameObject.AddComponent<SimpleTimer>();
                m_TimeLabelUpdateTimer.m_Interval = TIMELABEL_UPDATE_INTERVAL;
                m_TimeLabelUpdateTimer.m_IgnoreTimeScale = false;
                m_TimeLabelUpdateTimer.m_CallBack = UpdateTimeData;
            }
        }
        else
        {
            if (m_TimeLabelUpdateTimer != null)
            {
                // Once the countdown reaches zero, the timer is removed at once and the field
                // cleared, so a later countdown can attach a fresh timer. The full redraw that
                // follows moves the row from Waiting to CanHire.
                GameObject.DestroyImmediate(m_TimeLabelUpdateTimer);
                m_TimeLabelUpdateTimer = null;

                //------------
                UpdateUIData();
                UpdateTimeData();
            }
        }
    }

    //------------------------------------------

    protected override void FindGameObject()
    {
        // Each path is fixed by the prefab layout. If a child is missing, Transform.Find returns
        // null and the .gameObject access throws.
        base.FindGameObject();

        m_HeroProfileParentObj = m_AnchorLOffsetObj.transform.Find("ProfileUI").gameObject;
        // The shared hero profile prefab is loaded under the ProfileUI node; InitScripts later
        // attaches the profile component to it.
        m_HeroProfileUIObj = GL.Inst.LoadCommonHeroProfileUI(m_HeroProfileParentObj);

        m_TabUIObj = m_AnchorMOffsetObj.transform.Find("TabUI").gameObject;

        m_TabBGSpritObj = m_TabUIObj.transform.Find("BGSprite").gameObject;
        m_TabTitleLabelObj = m_TabUIObj.transform.Find("BaseUI/LabelOffset/TextLabel").gameObject;

        m_ArmSectionSpriteObj = m_TabUIObj.transform.Find("BaseUI/ArmSectionSprite").gameObject;

        m_TabResourceUIObj = m_TabUIObj.transform.Find("ResourceUI").gameObject;
        m_TabResSpriteObj = m_TabResourceUIObj.transform.Find("TabSprite").gameObject;
        m_TabResGoldLabelObj = m_TabResourceUIObj.transform.Find("LabelOffset/GoldLabel").gameObject;
        m_TabResIronLabelObj = m_TabResourceUIObj.transform.Find("LabelOffset/IronLabel").gameObject;
        m_TabResTradeLabelObj = m_TabResourceUIObj.transform.Find("LabelOffset/TradeLabel").gameObject;
        m_TabResFoodLabelObj = m_TabResourceUIObj.transform.Find("LabelOffset/FoodLabel").gameObject;
        m_TabResWoodLabelObj = m_TabResourceUIObj.transform.Find("LabelOffset/WoodLabel").gameObject;
        m_TabResEtcLabelObj = m_TabResourceUIObj.transform.Find("LabelOffset/EtcLabel").gameObject;

        //------------------------------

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

        //------------

        m_HireBtnObj = m_AnchorROffsetObj.transform.Find("ButtonUI/Hire").gameObject;
        m_HireBtnLabelObj = m_AnchorROffsetObj.transform.Find("ButtonUI/Hire/LabelOffset/BtnLabel").gameObject;

        m_HiringBtnObj = m_AnchorROffsetObj.transform.Find("ButtonUI/Hiring").gameObject;
        m_HiringBtnLabelObj = m_AnchorROffsetObj.transform.Find("ButtonUI/Hiring/LabelOffset/BtnLabel").gameObject;

        m_WaitingBtnObj = m_AnchorROffsetObj.transform.Find("ButtonUI/Waiting").gameObject;
        m_WaitingBtnLabelObj = m_AnchorROffsetObj.transform.Find("ButtonUI/Waiting/LabelOffset/BtnLabel").gameObject;
        m_WaitingTimeLabelObj = m_AnchorROffsetObj.transform.Find("ButtonUI/Waiting/LabelOffset/TimeLabel").gameObject;

        m_ArmyUnitBtnObj = m_AnchorROffsetObj.transform.Find("ButtonUI/ArmyUnit/ArmyUnit").gameObject;
        // Looked up relative to the ArmyUnit button itself, unlike the other labels, which use
        // full paths from the right anchor.
        m_ArmyUnitBtnLabelObj = m_ArmyUnitBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;

        m_UnableBtnObj = m_AnchorROffsetObj.transform.Find("ButtonUI/Unable").gameObject;
        m_UnableBtnLabelObj = m_AnchorROffsetObj.transform.Find("ButtonUI/Unable/LabelOffset/BtnLabel").gameObject;
        //------------

        m_TabTitleLabel = m_TabTitleLabelObj.GetComponent<UILabel>();

        // IconTextUI is added, not fetched, so every call of this method would add another
        // component to each label. It is meant to run once per object.
        m_TabResGoldLabel = m_TabResGoldLabelObj.AddComponent<IconTextUI>();
        m_TabResIronLabel = m_TabResIronLabelObj.AddComponent<IconTextUI>();
        m_TabResTradeLabel = m_TabResTradeLabelObj.AddComponent<IconTextUI>();
        m_TabResFoodLabel = m_TabResFoodLabelObj.AddComponent<IconTextUI>();
        m_TabResWoodLabel = m_TabResWoodLabelObj.AddComponent<IconTextUI>();
        m_TabResEtcLabel = m_TabResEtcLabelObj.AddComponent<IconTextUI>();

        //------------------------------

        m_TabMilInfantryLabel = m_TabMilInfantryLabelObj.AddComponent<IconTextUI>();
        m_TabMilCavalryLabel = m_TabMilCavalryLabelObj.AddComponent<IconTextUI>();
        m_TabMilWizardryLabel = m_TabMilWizardryLabelObj.AddComponent<IconTextUI>();
        m_TabMilArcheryLabel = m_TabMilArcheryLabelObj.AddComponent<IconTextUI>();
        m_TabMilSiegeUnitLabel = m_TabMilSiegeUnitLabelObj.AddComponent<IconTextUI>();
        m_TabMilSpecialForcesLabel = m_TabMilSpecialForcesLabelObj.AddComponent<IconTextUI>();
        m_TabMilTransportLabel = m_TabMilTransportLabelObj.AddComponent<IconTextUI>();
        m_TabMilEtcLabel = m_TabMilEtcLabelObj.AddComponent<IconTextUI>();

        //------------

        m_TabResGoldLabel.m_IconDefSize = new Vector3(0.8f, 0.8f, 0.8f);
        m_TabResIronLabel.m_IconDefSize = new Vector3(0.8f, 0.8f, 0.8f);
        m_TabResTradeLabel.m_IconDefSize = new Vector3(0.8f, 0.8f, 0.8f);
        m_TabResFoodLabel.m_IconDefSize = new Vector3(0.8f, 0.8f, 0.8f);
        m_TabResWoodLabel.m_IconDefSize = new Vector3(0.8f, 0.8f, 0.8f);
        m_TabResEtcLabel.m_IconDefSize = new Vector3(0.8f, 0.8f, 0.8f);

        //------------

        m_TabMilInfantryLabel.m_IconDefSize = new Vector3(0.8f, 0.8f, 0.8f);
        m_TabMilCavalryLabel.m_IconDefSize = new Vector3(0.8f, 0.8f, 0.8f);
        m_TabMilWizardryLabel.m_IconDefSize = new Vector3(0.8f, 0.8f, 0.8f);
        m_TabMilArcheryLabel.m_IconDefSize = new Vector3(0.8f, 0.8f, 0.8f);
        m_TabMilSiegeUnitLabel.m_IconDefSize = new Vector3(0.8f, 0.8f, 0.8f);
        m_TabMilSpecialForcesLabel.m_IconDefSize = new Vector3(0.8f, 0.8f, 0.8f);
        m_TabMilTransportLabel.m_IconDefSize = new Vector3(0.8f, 0.8f, 0.8f);
        m_TabMilEtcLabel.m_IconDefSize = new Vector3(0.8f, 0.8f, 0.8f);

        //------------

        m_HireBtnLabel = m_HireBtnLabelObj.GetComponent<UILabel>();
        m_HiringBtnLabel = m_HiringBtnLabelObj.GetComponent<UILabel>();
        m_WaitingBtnLabel = m_WaitingBtnLabelObj.GetComponent<UILabel>();
        m_WaitingTimeLabel = m_WaitingTimeLabelObj.GetComponent<UILabel>();
        m_ArmyUnitBtnLabel = m_ArmyUnitBtnLabelObj.GetComponent<UILabel>();
        m_UnableBtnLabel = m_UnableBtnLabelObj.GetComponent<UILabel>();

        m_ArmSectionSprite = m_ArmSectionSpriteObj.GetComponent<UISprite>();

        // The military panel starts hidden; UpdateUIData later activates whichever panel
        // m_TabIndex selects.
        m_TabMilitaryUIObj.SetActive(false);
    }

    void InitScripts()
    {
        // Hero Profile UI

        m_HeroProfileUIObj.SetActive(false);

        m_HeroProfileUI = m_HeroProfileUIObj.AddComponent<PopupCommonHeroProfileUI>();
        m_HeroProfileUI.m_TerritoryData = m_TerritoryData;
        m_HeroProfileUI.m_HeroUnitData = m_HeroUnitData;
        m_HeroProfileUI.m_HeroLevel = m_HeroUnitData.Level;

        m_HeroProfileUI.m_UserNickName = m_TerritoryData.UserInfoData.NickName;

        // Clicking the profile opens the profile component's own popup.
        m_HeroProfileUI.m_ProfileClickCallBack = m_HeroProfileUI.ShowProfilePopup;

        m_HeroProfileUIObj.SetActive(true);

        // Handlers are bound by method name string, so renaming OnTabBtnClick or the button
        // handlers below silently breaks these bindings.
        GL.Inst.InstallButtonEvent(m_TabBGSpritObj, this, "OnTabBtnClick");
        GL.Inst.InstallButtonEvent(m_ArmyUnitBtnObj, this, "OnArmyUnitBtnClick");
        GL.Inst.InstallButtonEvent(m_HireBtnObj, this, "OnHireBtnClick");
        GL.Inst.InstallButtonEvent(m_UnableBtnObj, this, "OnUnableBtnClick");
    }

    //-----------------------------------------

    void SetUIData()
    {
        // Shrine territories use appointment wording instead of hiring wording. These captions are
        // fixed, so they are written once here rather than on every redraw.
        m_HireBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString
        (
            m_TerritoryData.IsShrine ? GLEnum.ButtonStringType.LordAppointment : GLEnum.ButtonStringType.LordHiring
        );

        m_WaitingBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.DoLordHiring);
        m_HiringBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString
        (
            m_TerritoryData.IsShrine ? GLEnum.ButtonStringType.LordActivated : GLEnum.ButtonStringType.Hiring
        );

        m_ArmyUnitBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.CastleArmyUnit);
        m_UnableBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Unable);

        // Fills the dynamic tab values and button state after the static captions are in place.
        UpdateUIData();
    }

    /// <summary>
    /// Produces "title   value", with the value coloured through an NGUI colour tag. The double is
    /// floored before the long cast, so 1234.9 shows as 1234 and -0.5 as -1.
    /// </summary>
    void SetTabText(IconTextUI textUI, GLEnum.ButtonStringType titleType, double doubleValue)
    {
        textUI.SetData(string.Format
        (
            "{0}   [ff9c00]{1}[-]",
            GL.Inst.LocalStringMgr.GetButtonString(titleType),
            StringUtil.GetCountString(COUNT_MAX_INFO, (long)System.Math.Floor(doubleValue))
        ));
    }

    /// <summary>
    /// Shows a gap value as a signed percentage with a direction icon. NaN passes none of the three
    /// tests, so the label keeps its previous content.
    /// </summary>
    void SetTabGapText(IconTextUI textUI, GLEnum.ButtonStringType titleType, double doubleValue)
    {
        // With zero difference only the title and the Stay icon are shown, with no number.
        if (doubleValue == 0)
        {
            textUI.SetData(GL.Inst.LocalStringMgr.GetButtonString(titleType), GLEnum.PopupIconType.Stay);
        }
        else if (doubleValue > 0)
        {
            // Positive gaps are drawn in red with an Up icon. The value is read as a fraction:
            // 0.125 becomes "12.50" followed by the percent symbol.
            string colorString = string.Format
            (
                "{0}{1}{2}{3}",
                StringUtil.NGUIColorStartSimbol(CLConst.TEXT_RED_COLOR),
                (System.Math.Abs(doubleValue) * 100).ToString("0.00"),
                StringUtil.GetPercentSimbol(),
                StringUtil.NGUIColorEndSimbol()
            );

            textUI.SetData(GL.Inst.LocalStringMgr.GetButtonString(titleType), GLEnum.PopupIconType.Up, colorString);
        }
        else if (doubleValue < 0)
        {
            // Negative gaps are drawn in blue with a Down icon. Abs removes the sign, so -0.03
            // shows as "3.00" and the direction comes only from the icon and colour.
            string colorString = string.Format
            (
                "{0}{1}{2}{3}",
                StringUtil.NGUIColorStartSimbol(CLConst.TEXT_BLUE_COLOR),
                (System.Math.Abs(doubleValue) * 100).ToString("0.00"),
                StringUtil.GetPercentSimbol(),
                StringUtil.NGUIColorEndSimbol()
            );

            textUI.SetData(GL.Inst.LocalStringMgr.GetButtonString(titleType), GLEnum.PopupIconType.Down, colorString);
        }
    }

    //-----------------------------------------

    void UpdateUIData()
    {
        // Only the visible panel's labels are rewritten; the hidden panel keeps stale values until
        // a tab switch calls this method again.
        bool tabModeIsResource = (m_TabIndex == 0);
        // Chooses between absolute values for the sitting lord and gap values for any other hero.
        bool isCurrLord = m_TerritoryData.IsLordHero(m_HeroUnitData);

        // Tab UI

        m_TabResourceUIObj.SetActive(tabModeIsResource);
        m_TabMilitaryUIObj.SetActive(!tabModeIsResource);

        m_TabTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(tabModeIsResource ? GLEnum.ButtonStringType.CityInfoHeroLabel009 : GLEnum.ButtonStringType.CityInfoHeroLabel016);

        // Heroes with no arm section hide the section badge instead of showing an empty sprite.
        if (m_HeroUnitData.SectionType == GLEnum.ArmSectionType.None)
        {
            m_ArmSectionSpriteObj.SetActive(false);
        }
        else
        {
            m_ArmSectionSpriteObj.SetActive(true);
            m_ArmSectionSprite.spriteName = SNConst.GetArmMarkSpriteName(m_HeroUnitData.SectionType);
        }

        if (tabModeIsResource)
        {
            // The lord row shows its own hourly rates, plus a per-day figure for trade.
            if (isCurrLord == true)
            {
                SetTabText(m_TabResGoldLabel, GLEnum.ButtonStringType.CastleResGold, m_HeroUnitData.LordGoldCountPerHour);
                SetTabText(m_TabResFoodLabel, GLEnum.ButtonStringType.CastleResFood, m_HeroUnitData.LordFoodCountPerHour);
                SetTabText(m_TabResWoodLabel, GLEnum.ButtonStringType.CastleResWood, m_HeroUnitData.LordWoodCountPerHour);
                SetTabText(m_TabResIronLabel, GLEnum.ButtonStringType.CastleResIron, m_HeroUnitData.LordIronCountPerHour);
                SetTabText(m_TabResTradeLabel, GLEnum.ButtonStringType.CastleResTrade, m_HeroUnitData.LordGoodsCountPerDay);
                SetTabText(m_TabResEtcLabel, GLEnum.ButtonStringType.CastleResEtc, m_HeroUnitData.LordResourceSkillCount);
            }
            else
            {
                // Other heroes show their Gap values through SetTabGapText. The Etc row still uses
                // plain SetTabText with the skill count, so it never shows a percentage.
                SetTabGapText(m_TabResGoldLabel, GLEnum.ButtonStringType.CastleResGold, m_HeroUnitData.GapLordGoldCountPerHour);
                SetTabGapText(m_TabResFoodLabel, GLEnum.ButtonStringType.CastleResFood, m_HeroUnitData.GapLordFoodCountPerHour);
                SetTabGapText(m_TabResWoodLabel, GLEnum.ButtonStringType.CastleResWood, m_HeroUnitData.GapLordWoodCountPerHour);
                SetTabGapText(m_TabResIronLabel, GLEnum.ButtonStringType.CastleResIron, m_HeroUnitData.GapLordIronCountPerHour);
                SetTabGapText(m_TabResTradeLabel, GLEnum.ButtonStringType.CastleResTrade, m_HeroUnitData.GapLordGoodsCountPerDay);
                SetTabText(m_TabResEtcLabel, GLEnum.ButtonStringType.CastleResEtc, m_HeroUnitData.LordResourceSkillCount);
            }
        }
        else
        {
            if (isCurrLord == true)
            {
                // Each military row shows the attack and armour total for one arm section; the Etc
                // row shows a skill count instead.
                SetTabText(m_TabMilInfantryLabel, GLEnum.ButtonStringType.CastleMilInfantry, m_HeroUnitData.GetArmSectionAtkArmorTotalPoint(GLEnum.ArmSectionType.Infantry));
                SetTabText(m_TabMilCavalryLabel, GLEnum.ButtonStringType.CastleMilCavalry, m_HeroUnitData.GetArmSectionAtkArmorTotalPoint(GLEnum.ArmSectionType.Cavalry));
                SetTabText(m_TabMilWizardryLabel, GLEnum.ButtonStringType.CastleMilWizardry, m_HeroUnitData.GetArmSectionAtkArmorTotalPoint(GLEnum.ArmSectionType.Wizardry));
                SetTabText(m_TabMilArcheryLabel, GLEnum.ButtonStringType.CastleMilArchery, m_HeroUnitData.GetArmSectionAtkArmorTotalPoint(GLEnum.ArmSectionType.Archery));
                SetTabText(m_TabMilSiegeUnitLabel, GLEnum.ButtonStringType.CastleMilSiegeUnit, m_HeroUnitData.GetArmSectionAtkArmorTotalPoint(GLEnum.ArmSectionType.SiegeUnit));
                SetTabText(m_TabMilSpecialForcesLabel, GLEnum.ButtonStringType.CastleMilSpecialForces, m_HeroUnitData.GetArmSectionAtkArmorTotalPoint(GLEnum.ArmSectionType.SpecialForces));
                SetTabText(m_TabMilTransportLabel, GLEnum.ButtonStringType.CastleMilTransport, m_HeroUnitData.GetArmSectionAtkArmorTotalPoint(GLEnum.ArmSectionType.Transport));
                SetTabText(m_TabMilEtcLabel, GLEnum.ButtonStringType.CastleMilEtc, m_HeroUnitData.LordMilitarySkillCount);
            }
            else
            {
                // For non-lords, each arm section shows the hero's gap value, computed with the
                // base unit, as a signed percentage.
                SetTabGapText(m_TabMilInfantryLabel, GLEnum.ButtonStringType.CastleMilInfantry, m_HeroUnitData.GetGapArmSectionAtkArmorTotalPointWithBaseUnit(GLEnum.ArmSectionType.Infantry));
                SetTabGapText(m_TabMilCavalryLabel, GLEnum.ButtonStringType.CastleMilCavalry, m_HeroUnitData.GetGapArmSectionAtkArmorTotalPointWithBaseUnit(GLEnum.ArmSectionType.Cavalry));
                SetTabGapText(m_TabMilWizardryLabel, GLEnum.ButtonStringType.CastleMilWizardry, m_HeroUnitData.GetGapArmSectionAtkArmorTotalPointWithBaseUnit(GLEnum.ArmSectionType.Wizardry));
                SetTabGapText(m_TabMilArcheryLabel, GLEnum.ButtonStringType.CastleMilArchery, m_HeroUnitData.GetGapArmSectionAtkArmorTotalPointWithBaseUnit(GLEnum.ArmSectionType.Archery));
                SetTabGapText(m_TabMilSiegeUnitLabel, GLEnum.ButtonStringType.CastleMilSiegeUnit, m_HeroUnitData.GetGapArmSectionAtkArmorTotalPointWithBaseUnit(GLEnum.ArmSectionType.SiegeUnit));
                SetTabGapText(m_TabMilSpecialForcesLabel, GLEnum.ButtonStringType.CastleMilSpecialForces, m_HeroUnitData.GetGapArmSectionAtkArmorTotalPointWithBaseUnit(GLEnum.ArmSectionType.SpecialForces));
                SetTabGapText(m_TabMilTransportLabel, GLEnum.ButtonStringType.CastleMilTransport, m_HeroUnitData.GetGapArmSectionAtkArmorTotalPointWithBaseUnit(GLEnum.ArmSectionType.Transport));
                SetTabText(m_TabMilEtcLabel, GLEnum.ButtonStringType.CastleMilEtc, m_HeroUnitData.LordMilitarySkillCount);
            }
        }

        // 시간데이터만 변경되는게 각 각 따로 있도록 함수 넣어줌
        UpdateTimeData();
    }

    // 시간데이터만 변경되는게 각 각 따로 있도록 한 함수
    void UpdateTimeData()
    {
        // Lord status takes priority over the countdown. Example: a non-lord with 0 seconds left
        // gets CanHire, and with 120 seconds left gets Waiting; a lord row is IsHiring either way.
        if (m_TerritoryData.IsLordHero(m_HeroUnitData))
        {
            m_CurrHireState = HireState.IsHiring;
        }
        else
        {
            m_CurrHireState = m_TerritoryData.LordHeroRemainingSeconds <= 0 ? HireState.CanHire : HireState.Waiting;
        }

        switch (m_CurrHireState)
        {
            // Each case shows one main button and hides the rest, so exactly one of Hire, Unable,
            // Waiting or Hiring is visible.
            case HireState.CanHire:
                {
                    m_HiringBtnObj.SetActive(false);
                    m_WaitingBtnObj.SetActive(false);
                    m_ArmyUnitBtnObj.SetActive(false);

                    // A hero already in a corps, posted in a building, on patrol or in training
                    // cannot be chosen. All four checks use the hero's HiredID.
                    bool heroIsListed = m_TerritoryData.IsHeroCorpsData(m_HeroUnitData.HiredID) ||
                                        m_TerritoryData.IsHeroDeployedBuilding(m_HeroUnitData.HiredID) ||
                                        m_TerritoryData.IsPatrolHero(m_HeroUnitData.HiredID) ||
                                        m_TerritoryData.IsTrainingHero(m_HeroUnitData.HiredID);

                    // Hire and Unable are mutually exclusive; Unable only explains the refusal
                    // when pressed.
                    m_HireBtnObj.SetActive(!heroIsListed);
                    m_UnableBtnObj.SetActive(heroIsListed);
                }
                break;

            case HireState.Waiting:
                {
                    m_HireBtnObj.SetActive(false);
                    m_UnableBtnObj.SetActive(false);
                    m_HiringBtnObj.SetActive(false);
                    m_ArmyUnitBtnObj.SetActive(false);

                    m_WaitingBtnObj.SetActive(true);

                    // Rewritten on every timer tick; the remaining seconds go through TimeMgr into
                    // a time span before formatting.
                    m_WaitingTimeLabel.text = StringUtil.GetBuildTimeString
                    (
                        GL.Inst.TimeMgr.GetTimeSpan(m_TerritoryData.LordHeroRemainingSeconds)
                    );
                }
                break;

            case HireState.IsHiring:
                {
                    m_HireBtnObj.SetActive(false);
                    m_UnableBtnObj.SetActive(false);
                    m_WaitingBtnObj.SetActive(false);
                    m_HiringBtnObj.SetActive(true);

                    // The army unit button appears only on the current lord's row, next to the
                    // Hiring indicator.
                    m_ArmyUnitBtnObj.SetActive(true);
                }
                break;
        }
    }

    //------------------------------------------------------------------------------
    // Event Action
    //------------------------------------------------------------------------------

    void OnTabBtnClick()
    {
        // Cycles 0 → 1 → 0: the increment gives 2 from 1, which is then reset to 0.
        m_TabIndex++;

        if (m_TabIndex > 1)
        {
            m_TabIndex = 0;
        }

        if (m_TabChangeCallBack != null)
        {
            // The owner is told the new index before this row redraws.
            m_TabChangeCallBack(m_TabIndex);
        }

        UpdateUIData();
    }

    void OnHireBtnClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        // The loading popup stays up until the response arrives; HireLordHeroCallBack hides it
        // once CheckNTCommonCBData accepts the response.
        GL.Inst.ShowLoadingPopup();

        GL.Inst.HttpNetMgr.HireLordHero(
            m_HeroUnitData.HiredID, HireLordHeroCallBack
            );
    }

    void OnUnableBtnClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        // Explains why a hero listed in a corps, building, patrol or training cannot be chosen.
        GL.Inst.ShowAlertPopup(
            GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.SelectHero),
            GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.CantselectHeroInCorps)
            );
    }

    void OnArmyUnitBtnClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        // The territory and hero are assigned after ShowPopup returns, so the popup receives them
        // only once it already exists.
        var popup = GL.Inst.PopupMgr.ShowPopup<MilitaryCorpsPopup>();
        popup.CurrentTerritoryData = m_TerritoryData;
        popup.SelectedHeroData = m_HeroUnitData;
    }

    //--------------------------------------------------------------------------------------

    void HireLordHeroCallBack(CommonCBData cbData)
    {
        // Only a response accepted by CheckNTCommonCBData is handled here; the rest of the method
        // is skipped otherwise.
        if (GL.Inst.CheckNTCommonCBData(cbData) == true)
        {
            GL.Inst.HideLoadingPopup();

            // The cast assumes the response is a HireLordHeroCBData.
            HireLordHeroCBData hireLordCBData = cbData as HireLordHeroCBData;

            switch (hireLordCBData.HireLordResCode)
            {
                // Code 0 means the hire went through. The row does not refresh itself; redrawing
                // is left to the completion callback's owner.
                case 0:
                    {
                        if (m_CompletedHireLordHeroCallback != null)
                        {
                            m_CompletedHireLordHeroCallback();
                        }
                    }
                    break;

                // Code 1 matches the territory still being in its lord waiting period.
                case 1:
                    {
                        GL.Inst.ShowAlertPopup
                        (
                            GLEnum.MessageStringType.HiringLordWaitingTitle,
                            GLEnum.MessageStringType.HiringLordWaitingMessage
                        );
                    }
                    break;

                // Code 2 reports a hero that is already lord or already deployed.
                case 2:
                    {
                        GL.Inst.ShowAlertPopup
                        (
                            GLEnum.MessageStringType.AlreadyHiredHeroTitle,
                            GLEnum.MessageStringType.CantLordOrDeployedHeroMessage
                        );
                    }
                    break;

                // Code 3 reports an invalid target and chains InvalidHeroAlertCallBack for when
                // the alert closes.
                case 3:
                    {
                        GL.Inst.ShowAlertPopup
                        (
                            GLEnum.MessageStringType.InvalidTargetTitle,
                            GLEnum.MessageStringType.InvalidTargetMessage,
                            InvalidHeroAlertCallBack
                         );
                    }
                    break;

                // Any code outside 0–3 gets the generic no-result-code alert.
                default:
                    GL.Inst.ShowNoResCodeAlertPopup();
                    break;
            }
        }
    }

    //-----------------------------------------------------------------

    void InvalidHeroAlertCallBack(bool ok)
    {
        // The ok flag is ignored. Only in a shrine does closing the alert request a switch to the
        // user's primary territory.
        if (m_TerritoryData.IsShrine == true)
        {
            GL.Inst.RequestSetCurrentTerritory(m_TerritoryData.UserInfoData.PrimaryTerritoryID);
        }
    }
}
