/*
 * Draws one row of the territory list popup for a single kingdom land and runs the actions its
 * buttons start. A recycler hands each row a TerritoryLandData wrapper through UpdateItemUI. That
 * call copies the land and its remembered tab index into this component, then redraws the name,
 * visit button, tab panel, counts and countdowns. The row holds two parallel panel sets, one for
 * ordinary territories and one for shrines, and shows one of three tabs at a time. Update adds a
 * timer component while a primary-change, shield or restriction countdown runs and removes it
 * afterwards. Button handlers chain confirm popups, local diamond checks and HttpNetMgr requests,
 * and their callbacks update local land data and redraw the row.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Registers the component under this path in the Unity editor's Add Component menu; it has no
/// effect at runtime.
/// </summary>
[AddComponentMenu("Project/Popup/TerritoryListPopup/TerritoryListItemUI")]
public class TerritoryListItemUI : PopupCommonItemUIBase, IRecyclerView
{
    /// <summary>
    /// Wrapper handed to each row: it pairs a land with the tab last chosen for it, so the choice
    /// stays with the land when rows are reused. Equality and hashing go by TerritoryID only, and
    /// ordering is delegated to KingdomData.LandData.CompareTo.
    /// </summary>
    public class TerritoryLandData : IComparable<TerritoryLandData>, IEqualityComparer<TerritoryLandData>
    {
        public KingdomData.LandData m_KingdomLandData;
        /// <summary>
        /// Index of the visible tab, 0 to 2. OnTabBtnClick writes it back here and UpdateItemUI
        /// reads it when a row is bound to this land again.
        /// </summary>
        public int    m_CurrectTapIndex;

        /// <summary>
        /// An empty wrapper has no land and tab 0. A row bound to it skips its redraw, because
        /// UpdateItemUI only redraws when a land is present.
        /// </summary>
        public TerritoryLandData() {
            this.m_KingdomLandData = null;
            this.m_CurrectTapIndex  = 0;
        }

        /// <summary>
        /// Every land starts on tab 0, the info panel.
        /// </summary>
        public TerritoryLandData(KingdomData.LandData landData) {
            this.m_KingdomLandData = landData;
            this.m_CurrectTapIndex = 0;
        }

        /// <summary>
        /// Hashes by TerritoryID only, which keeps it consistent with Equals. A null wrapper or a
        /// wrapper without a land hashes to 0.
        /// </summary>
        public int GetHashCode(TerritoryLandData co) {
            if (co == null) {
                return 0;
            }
            if (co.m_KingdomLandData != null) {
                return co.m_KingdomLandData.TerritoryID.GetHashCode();
            }
            return 0;
        }

        /// <summary>
        /// Two wrappers are equal when they are the same instance, or when both hold lands with the
        /// same TerritoryID; the tab index is ignored. A wrapper whose land is null equals only
        /// itself, and a null wrapper equals only null.
        /// </summary>
        public bool Equals(TerritoryLandData x1, TerritoryLandData x2) {
            if (object.ReferenceEquals (x1, x2)) {
                return true;
            }
            if (object.ReferenceEquals (x1, null) || object.ReferenceEquals (x2, null)) {
                return false;
            }
            if ((x1.m_KingdomLandData != null) && (x2.m_KingdomLandData != null)) {
                return x1.m_KingdomLandData.TerritoryID == x2.m_KingdomLandData.TerritoryID;
            }
            return false;
        }

        /// <summary>
        /// The order is whatever KingdomData.LandData.CompareTo defines for the two lands; the tab
        /// index plays no part in sorting.
        /// </summary>
        public int CompareTo(TerritoryLandData other) {
            return m_KingdomLandData.CompareTo(other.m_KingdomLandData);

        }
    }

    /// <summary>
    /// Limit passed to StringUtil.GetCountString for the heroes-ready count and the wall hit
    /// points.
    /// </summary>
    const long MAX_COUNT_SEVEN   = 9999999L;
    /// <summary>
    /// Default limit used by the two-argument GetTitleValueString for every other count label.
    /// </summary>
    const long MAX_COUNT_FIVE    = 99999L;
    /// <summary>
    /// Interval in seconds given to the SimpleTimer that refreshes countdown labels.
    /// </summary>
    const float TIMELABEL_UPDATE_INTERVAL = 0.5f;


    /// <summary>
    /// Server settings read in Awake: abandon costs for territories and shrines, the shrine action
    /// interval, and the name length limits and filter used by rename.
    /// </summary>
    ManageInfoData      m_ManageInfoData;
    /// <summary>
    /// Owning list content. It is used only to rebuild the list after a rename when the list is
    /// sorted by territory name.
    /// </summary>
    public TerritoryListPopupContentsUI m_ContentsUI;
    /// <summary>
    /// Land currently bound to this row. Almost every method reads it, so it must be assigned
    /// before Awake and stay set while any button or callback can fire.
    /// </summary>
    public KingdomData.LandData m_KingdomLandData;
    /// <summary>
    /// Wrapper the land came from; kept so that tab changes can be stored back into it.
    /// </summary>
    public TerritoryLandData m_TerritoryLandData;
    /// <summary>
    /// Source of user-level data (diamonds, primary-change countdown and cost, beginner flag, auto
    /// trade) and of per-territory hero counts.
    /// </summary>
    public TerritoryData m_TerritoryData;
    /// <summary>
    /// Read by SetUpdateUIwithActionData to find enemy actions that target this land.
    /// </summary>
    public KingdomActionData m_KingdomActionData;
    /// <summary>
    /// Objects found by FindGameObject under the anchor objects that the base class provides.
    /// </summary>
    GameObject          m_HeroProfileParentObj;
    GameObject          m_HeroProfileUIObj;
    GameObject          m_PropertyUIObj;
    GameObject          m_PropertyBGSpriteObj;
    GameObject          m_BaseUIObj;
    GameObject          m_TerritoryNameLabelObj;
    GameObject          m_IconPrimaryObj;
    GameObject          m_IconMultiObj;
    GameObject          m_IconShrineObj;
    GameObject          m_AttackMarkObj;
    GameObject          m_DispatchMarkObj;

    GameObject          m_TabBtnObj;
    GameObject          m_TabBtnSpriteObj;
    GameObject          m_InfoUIObj;
    GameObject          m_ConvoyBtnObj;
    GameObject          m_ConvoyBtnLabelObj;
    GameObject          m_MovingBtnObj;
    GameObject          m_MovingBtnLabelObj;
    GameObject          m_HeroReadyLabelObj;
    GameObject          m_BuildLabelObj;
    GameObject          m_TrainingLabelObj;
    GameObject          m_TradeLabelObj;
    GameObject          m_GoodsLabelObj;
    GameObject          m_SubInfoUIObj;
    GameObject          m_KingdomBtnObj;
    GameObject          m_KimdomBtnLabelObj;
    GameObject          m_TerrHeroLabelObj;
    GameObject          m_DispatchingLabelObj;
    GameObject          m_CastleDefLabelObj;
    GameObject          m_DispatchedLabelObj;
    GameObject          m_ArmyUnitLabelObj;
    GameObject          m_FuncInfoUIObj;
    GameObject          m_AbandonBtnObj;
    GameObject          m_AbandonBtnLabelObj;
    GameObject          m_ShieldBtnObj;
    GameObject          m_ShieldBtnLabelObj;
    GameObject          m_ShieldProgressObj;
    GameObject          m_ShieldProgressBarObj;
    GameObject          m_ShieldProgressFGObj;
    GameObject          m_ShieldProgressTitleLabelObj;
    GameObject          m_ShieldProgressTimeLabelObj;
    GameObject          m_ShieldAppendBtnObj;
    GameObject          m_RenameBtnObj;
    GameObject          m_RenameBtnLabelObj;
    GameObject          m_PrimaryBtnObj;
    GameObject          m_PrimaryBtnLabelObj;
    GameObject          m_PrimaryProgressObj;
    GameObject          m_PrimaryProgressBarObj;
    GameObject          m_PrimaryProgressTitleLabelObj;
    GameObject          m_PrimaryProgressTimeLabelObj;

    /// <summary>
    /// Shrine counterparts of the info, sub-info and function panels. SetTabUIData shows these
    /// instead of the ordinary panels when the land is a shrine.
    /// </summary>
    GameObject          m_ShrineInfoUIObj;
    GameObject          m_ShrineConvoyBtnObj;
    GameObject          m_ShrineConvoyBtnLabelObj;
    GameObject          m_ShrineMovingBtnObj;
    GameObject          m_ShrineMovingBtnLabelObj;
    GameObject          m_ShrineHeroReadyLabelObj;
    GameObject          m_ShrineTrainingLabelObj;
    GameObject          m_ShrineSubInfoUIObj;
    GameObject          m_ShrineKingdomBtnObj;
    GameObject          m_ShrineKimdomBtnLabelObj;
    GameObject          m_ShrineTerrHeroLabelObj;
    GameObject          m_ShrineDispatchingLabelObj;
    GameObject          m_ShrineCastleDefLabelObj;
    GameObject          m_ShrineDispatchedLabelObj;
    GameObject          m_ShrineArmyUnitLabelObj;
    GameObject          m_ShrineFuncInfoUIObj;
    GameObject          m_ShrineAbandonBtnObj;
    GameObject          m_ShrineAbandonBtnLabelObj;

    /// <summary>
    /// Visit button on the right anchor. Its label and sprite depend on whether the land is the
    /// current territory.
    /// </summary>
    GameObject          m_VisitBtnObj;
    GameObject          m_VisitBtnLabelObj;
    GameObject          m_VisitBtnSpriteObj;

    /// <summary>
    /// Components cached from the objects above so text and values can be set without looking them
    /// up again.
    /// </summary>
    UILabel         m_TerritoryNameLabel;
    UILabel         m_ConvoyBtnLabel;
    UILabel         m_MovingBtnLabel;
    UILabel         m_HeroReadyLabel;
    UILabel         m_BuildLabel;
    UILabel         m_TrainingLabel;
    UILabel         m_TradeLabel;
    UILabel         m_GoodsLabel;
    UILabel         m_KimdomBtnLabel;
    UILabel         m_TerrHeroLabel;
    UILabel         m_DispatchingLabel;
    UILabel         m_CastleDefLabel;
    UILabel         m_DispatchedLabel;
    UILabel         m_ArmyUnitLabel;
    UILabel         m_AbandonBtnLabel;
    UILabel         m_ShieldBtnLabel;
    UILabel         m_ShieldProgressTitleLabel;
    UILabel         m_ShieldProgressTimeLabel;
    UILabel         m_RenameBtnLabel;
    UILabel         m_PrimaryBtnLabel;
    UILabel         m_PrimaryProgressTitleLabel;
    UILabel         m_PrimaryProgressTimeLabel;

    UILabel         m_ShrineConvoyBtnLabel;
    UILabel         m_ShrineMovingBtnLabel;
    UILabel         m_ShrineHeroReadyLabel;
    UILabel         m_ShrineTrainingLabel;
    UILabel         m_ShrineKimdomBtnLabel;
    UILabel         m_ShrineTerrHeroLabel;
    UILabel         m_ShrineDispatchingLabel;
    UILabel         m_ShrineCastleDefLabel;
    UILabel         m_ShrineDispatchedLabel;
    UILabel         m_ShrineArmyUnitLabel;
    UILabel         m_ShrineAbandonBtnLabel;

    UILabel         m_VisitBtnLabel;

    UISprite        m_TabBtnSprite;
    UISprite        m_VisitBtnSprite;
    UISlider        m_ShieldProgressBar;
    UISprite        m_ShieldProgressFGSprite;
    UISlider        m_PrimaryProgressBar;
    /// <summary>
    /// Portrait component added at runtime in SetInitUIData; a click on it opens the land info
    /// popup.
    /// </summary>
    PopupCommonHeroProfileUI m_HeroProfileUI;
    /// <summary>
    /// Exists only while a countdown is running; Update adds it and destroys it.
    /// </summary>
    SimpleTimer m_TimeLabelUpdateTimer;

    /// <summary>
    /// Visible tab: 0 info, 1 sub-info, 2 functions. Mirrors m_TerritoryLandData.m_CurrectTapIndex.
    /// </summary>
    int         m_TabIndex;
    TerritoryData.ItemUsingData m_ItemUsingData;


    /// <summary>
    /// Rebinds a reused row. It takes the land and the saved tab from the wrapper, refreshes the
    /// portrait, and redraws everything through SetUIData. When the wrapper holds no land, the
    /// fields are still overwritten but nothing is redrawn.
    /// </summary>
    public void UpdateItemUI<T>(T territoryLandData)
    {
        m_TerritoryLandData = territoryLandData as TerritoryLandData;
        m_KingdomLandData   = m_TerritoryLandData.m_KingdomLandData;
        m_TabIndex          = m_TerritoryLandData.m_CurrectTapIndex;
        if (m_KingdomLandData != null) {
            if (m_HeroProfileUI != null) {
                m_HeroProfileUI.UpdateUI(m_KingdomLandData.LordHeroData);
            }
            SetUIData();
        }
    }

    /// <summary>
    /// Lighter refresh for when the land's data changed but the binding did not. It redraws the
    /// attack and dispatch marks, the counts and the countdown widgets, and leaves the name, visit
    /// button and tab as they are.
    /// </summary>
    public void UpdateUIData()
    {
        SetUpdateUIwithActionData();
        SetUpdateUIData();
        SetUpdateTimeData();
    }


    protected override void Awake()
    {
        base.Awake();
        // The row starts without a timer; Update creates one once a countdown is active.
        m_TimeLabelUpdateTimer  = null;
        m_TabIndex              = 0;
        m_ManageInfoData    = DM.Inst.ManageData;
        // InitScripts and SetInitUIData use the objects stored by FindGameObject, and
        // SetInitUIData reads m_KingdomLandData. The land, territory and action data fields must
        // therefore already be assigned when Awake runs.
        InitScripts();
        SetInitUIData();
        // First full draw. Later rebinds go through UpdateItemUI instead.
        SetUIData();
    }

    /// <summary>
    /// The condition is evaluated every frame. Because &amp;&amp; binds tighter than ||, it reads:
    /// (non-primary land and primary-change countdown running) or land not in normal state or land
    /// under restriction. While it holds, a timer refreshes the countdown labels. Once it stops
    /// holding, the timer is removed and the visibility is redrawn once.
    /// </summary>
    protected override void Update()
    {
        if ((!m_KingdomLandData.IsPrimaryTerritory) && (m_TerritoryData.UserInfoData.PrimaryTerrRemainingSeconds > 0L) ||
            ((!m_KingdomLandData.IsNormalState) || m_KingdomLandData.IsRestrictProtect)) {

            if (m_TimeLabelUpdateTimer == null) {
                // The timer is a component on this row's GameObject, configured with the 0.5
                // second interval and UpdateTimeData as its callback.
                m_TimeLabelUpdateTimer = gameObject.AddComponent<SimpleTimer>();
                m_TimeLabelUpdateTimer.m_Interval = TIMELABEL_UPDATE_INTERVAL;
                m_TimeLabelUpdateTimer.m_IgnoreTimeScale = false;
                m_TimeLabelUpdateTimer.m_CallBack = new Action(UpdateTimeData);
            }

        } else {

            if (m_TimeLabelUpdateTimer != null) {
                // Destroying the timer stops label updates, and SetUpdateTimeData then sets the
                // buttons and progress bars from the final state. This runs only on the frame the
                // timer is removed, not every frame.
                GameObject.DestroyImmediate(m_TimeLabelUpdateTimer);
                m_TimeLabelUpdateTimer = null;
                SetUpdateTimeData();
            }
        }
    }

    /// <summary>
    /// Resolves every widget by path under the anchors. Transform.Find returns null for a missing
    /// path, so a renamed node in the prefab makes the following .gameObject access throw. Label,
    /// sprite and slider components are cached after the objects are found, and the optional panels
    /// start hidden.
    /// </summary>
    protected override void FindGameObject()
    {
        base.FindGameObject();
        m_HeroProfileParentObj          = m_AnchorLOffsetObj.transform.Find("HeroProfileUI").gameObject;
        // The hero profile UI is loaded under the HeroProfileUI node. SetInitUIData later attaches
        // the portrait component to the object returned here.
        m_HeroProfileUIObj              = GL.Inst.LoadCommonHeroProfileUI(m_HeroProfileParentObj);

        m_PropertyUIObj                 = m_AnchorMOffsetObj.transform.Find("PropertiesUI").gameObject;
        m_PropertyBGSpriteObj           = m_PropertyUIObj.transform.Find("BGSprite").gameObject;
        m_BaseUIObj                     = m_PropertyUIObj.transform.Find("BaseUI").gameObject;
        m_TerritoryNameLabelObj         = m_BaseUIObj.transform.Find("LabelOffset/TextLabel").gameObject;
        m_IconPrimaryObj                = m_BaseUIObj.transform.Find("Icon/Primary").gameObject;
        m_IconMultiObj                  = m_BaseUIObj.transform.Find("Icon/Multi").gameObject;
        m_IconShrineObj                 = m_BaseUIObj.transform.Find("Icon/Shrine").gameObject;
        m_AttackMarkObj                 = m_BaseUIObj.transform.Find("Mark/AttackMark").gameObject;
        m_DispatchMarkObj               = m_BaseUIObj.transform.Find("Mark/DispatchMark").gameObject;
        m_TabBtnObj                     = m_BaseUIObj.transform.Find("TabBtn").gameObject;
        m_TabBtnSpriteObj               = m_TabBtnObj.transform.Find("TabBtnSprite").gameObject;
        m_InfoUIObj                     = m_PropertyUIObj.transform.Find("InfoUI").gameObject;
        m_ConvoyBtnObj                  = m_InfoUIObj.transform.Find("Button/Convoy").gameObject;
        m_ConvoyBtnLabelObj             = m_ConvoyBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
        m_MovingBtnObj                  = m_InfoUIObj.transform.Find("Button/Moving").gameObject;
        m_MovingBtnLabelObj             = m_MovingBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
        m_HeroReadyLabelObj             = m_InfoUIObj.transform.Find("LabelOffset/HeroReadyLabel").gameObject;
        m_BuildLabelObj                 = m_InfoUIObj.transform.Find("LabelOffset/BuildLabel").gameObject;
        m_TrainingLabelObj              = m_InfoUIObj.transform.Find("LabelOffset/TrainingLabel").gameObject;
        m_TradeLabelObj                 = m_InfoUIObj.transform.Find("LabelOffset/TradeLabel").gameObject;
        m_GoodsLabelObj                 = m_InfoUIObj.transform.Find("LabelOffset/GoodsLabel").gameObject;
        m_SubInfoUIObj                  = m_PropertyUIObj.transform.Find("SubInfoUI").gameObject;
        m_KingdomBtnObj                 = m_SubInfoUIObj.transform.Find("Button/Kingdom").gameObject;
        m_KimdomBtnLabelObj             = m_KingdomBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
        m_TerrHeroLabelObj              = m_SubInfoUIObj.transform.Find("LabelOffset/TerrHeroLabel").gameObject;
        m_DispatchingLabelObj           = m_SubInfoUIObj.transform.Find("LabelOffset/DispatchingLabel").gameObject;
        m_CastleDefLabelObj             = m_SubInfoUIObj.transform.Find("LabelOffset/CastleDefLabel").gameObject;
        m_DispatchedLabelObj            = m_SubInfoUIObj.transform.Find("LabelOffset/DispatchedLabel").gameObject;
        m_ArmyUnitLabelObj              = m_SubInfoUIObj.transform.Find("LabelOffset/ArmyUnitLabel").gameObject;
        m_FuncInfoUIObj                 = m_PropertyUIObj.transform.Find("FuncUI").gameObject;
        m_AbandonBtnObj                 = m_FuncInfoUIObj.transform.Find("Abandon").gameObject;
        m_AbandonBtnLabelObj            = m_AbandonBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
        m_ShieldBtnObj                  = m_FuncInfoUIObj.transform.Find("Shield/ButtonUI").gameObject;
        m_ShieldBtnLabelObj             = m_ShieldBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
        m_ShieldProgressObj             = m_FuncInfoUIObj.transform.Find("Shield/ShieldProgress").gameObject;
        m_ShieldProgressTitleLabelObj   = m_ShieldProgressObj.transform.Find("LabelOffset/TitleLabel").gameObject;
        m_ShieldProgressBarObj          = m_ShieldProgressObj.transform.Find("ProgressBar").gameObject;
        m_ShieldProgressFGObj           = m_ShieldProgressBarObj.transform.Find("Foreground").gameObject;
        m_ShieldProgressTimeLabelObj    = m_ShieldProgressBarObj.transform.Find("LabelOffset/TimeLabel").gameObject;
        m_ShieldAppendBtnObj            = m_ShieldProgressObj.transform.Find("AppendUI").gameObject;
        m_RenameBtnObj                  = m_FuncInfoUIObj.transform.Find("Rename").gameObject;
        m_RenameBtnLabelObj             = m_RenameBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
        m_PrimaryBtnObj                 = m_FuncInfoUIObj.transform.Find("Primary/ButtonUI").gameObject;
        m_PrimaryBtnLabelObj            = m_PrimaryBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
        m_PrimaryProgressObj            = m_FuncInfoUIObj.transform.Find("Primary/PrimaryProgress").gameObject;
        m_PrimaryProgressBarObj         = m_PrimaryProgressObj.transform.Find("ProgressBar").gameObject;
        m_PrimaryProgressTitleLabelObj  = m_PrimaryProgressObj.transform.Find("LabelOffset/TitleLabel").gameObject;
        m_PrimaryProgressTimeLabelObj   = m_PrimaryProgressBarObj.transform.Find("LabelOffset/TimeLabel").gameObject;


        // The shrine panels mirror the ordinary ones but have no build, trade or goods labels and
        // no shield, rename or primary controls.
        m_ShrineInfoUIObj               = m_PropertyUIObj.transform.Find("ShrineInfoUI").gameObject;
        m_ShrineConvoyBtnObj            = m_ShrineInfoUIObj.transform.Find("Button/Convoy").gameObject;
        m_ShrineConvoyBtnLabelObj       = m_ShrineConvoyBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
        m_ShrineMovingBtnObj            = m_ShrineInfoUIObj.transform.Find("Button/Moving").gameObject;
        m_ShrineMovingBtnLabelObj       = m_ShrineMovingBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
        m_ShrineHeroReadyLabelObj       = m_ShrineInfoUIObj.transform.Find("LabelOffset/HeroReadyLabel").gameObject;
        m_ShrineTrainingLabelObj        = m_ShrineInfoUIObj.transform.Find("LabelOffset/TrainingLabel").gameObject;
        m_ShrineSubInfoUIObj            = m_PropertyUIObj.transform.Find("ShrineSubInfoUI").gameObject;
        m_ShrineKingdomBtnObj           = m_ShrineSubInfoUIObj.transform.Find("Button/Kingdom").gameObject;
        m_ShrineKimdomBtnLabelObj       = m_ShrineKingdomBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
        m_ShrineTerrHeroLabelObj        = m_ShrineSubInfoUIObj.transform.Find("LabelOffset/TerrHeroLabel").gameObject;
        m_ShrineDispatchingLabelObj     = m_ShrineSubInfoUIObj.transform.Find("LabelOffset/DispatchingLabel").gameObject;
        m_ShrineCastleDefLabelObj       = m_ShrineSubInfoUIObj.transform.Find("LabelOffset/CastleDefLabel").gameObject;
        m_ShrineDispatchedLabelObj      = m_ShrineSubInfoUIObj.transform.Find("LabelOffset/DispatchedLabel").gameObject;
        m_ShrineArmyUnitLabelObj        = m_ShrineSubInfoUIObj.transform.Find("LabelOffset/ArmyUnitLabel").gameObject;
        m_ShrineFuncInfoUIObj           = m_PropertyUIObj.transform.Find("ShrineFuncUI").gameObject;
        m_ShrineAbandonBtnObj           = m_ShrineFuncInfoUIObj.transform.Find("Abandon").gameObject;
        m_ShrineAbandonBtnLabelObj      = m_ShrineAbandonBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;


        m_TerritoryNameLabel            = m_TerritoryNameLabelObj.GetComponent<UILabel>();
        m_ConvoyBtnLabel                = m_ConvoyBtnLabelObj.GetComponent<UILabel>();
        m_MovingBtnLabel                = m_MovingBtnLabelObj.GetComponent<UILabel>();
        m_HeroReadyLabel                = m_HeroReadyLabelObj.GetComponent<UILabel>();
        m_BuildLabel                    = m_BuildLabelObj.GetComponent<UILabel>();
        m_TrainingLabel                 = m_TrainingLabelObj.GetComponent<UILabel>();
        m_TradeLabel                    = m_TradeLabelObj.GetComponent<UILabel>();
        m_GoodsLabel                    = m_GoodsLabelObj.GetComponent<UILabel>();
        m_KimdomBtnLabel                = m_KimdomBtnLabelObj.GetComponent<UILabel>();
        m_TerrHeroLabel                 = m_TerrHeroLabelObj.GetComponent<UILabel>();
        m_DispatchingLabel              = m_DispatchingLabelObj.GetComponent<UILabel>();
        m_CastleDefLabel                = m_CastleDefLabelObj.GetComponent<UILabel>();
        m_DispatchedLabel               = m_DispatchedLabelObj.GetComponent<UILabel>();
        m_ArmyUnitLabel                 = m_ArmyUnitLabelObj.GetComponent<UILabel>();
        m_AbandonBtnLabel               = m_AbandonBtnLabelObj.GetComponent<UILabel>();
        m_ShieldBtnLabel                = m_ShieldBtnLabelObj.GetComponent<UILabel>();
        m_ShieldProgressBar             = m_ShieldProgressBarObj.GetComponent<UISlider>();
        m_ShieldProgressFGSprite        = m_ShieldProgressFGObj.GetComponent<UISprite>();
        m_ShieldProgressTitleLabel      = m_ShieldProgressTitleLabelObj.GetComponent<UILabel>();
        m_ShieldProgressTimeLabel       = m_ShieldProgressTimeLabelObj.GetComponent<UILabel>();
        m_RenameBtnLabel                = m_RenameBtnLabelObj.GetComponent<UILabel>();
        m_PrimaryBtnLabel               = m_PrimaryBtnLabelObj.GetComponent<UILabel>();
        m_PrimaryProgressBar            = m_PrimaryProgressBarObj.GetComponent<UISlider>();
        m_PrimaryProgressTitleLabel     = m_PrimaryProgressTitleLabelObj.GetComponent<UILabel>();
        m_PrimaryProgressTimeLabel      = m_PrimaryProgressTimeLabelObj.GetComponent<UILabel>();
        m_ShrineConvoyBtnLabel          = m_ShrineConvoyBtnLabelObj.GetComponent<UILabel>();
        m_ShrineMovingBtnLabel          = m_ShrineMovingBtnLabelObj.GetComponent<UILabel>();
        m_ShrineHeroReadyLabel          = m_ShrineHeroReadyLabelObj.GetComponent<UILabel>();
        m_ShrineTrainingLabel           = m_ShrineTrainingLabelObj.GetComponent<UILabel>();
        m_ShrineKimdomBtnLabel          = m_ShrineKimdomBtnLabelObj.GetComponent<UILabel>();
        m_ShrineTerrHeroLabel           = m_ShrineTerrHeroLabelObj.GetComponent<UILabel>();
        m_ShrineDispatchingLabel        = m_ShrineDispatchingLabelObj.GetComponent<UILabel>();
        m_ShrineCastleDefLabel          = m_ShrineCastleDefLabelObj.GetComponent<UILabel>();
        m_ShrineDispatchedLabel         = m_ShrineDispatchedLabelObj.GetComponent<UILabel>();
        m_ShrineArmyUnitLabel           = m_ShrineArmyUnitLabelObj.GetComponent<UILabel>();
        m_ShrineAbandonBtnLabel         = m_ShrineAbandonBtnLabelObj.GetComponent<UILabel>();

        m_VisitBtnObj                   = m_AnchorROffsetObj.transform.Find("ButtonUI/Visit").gameObject;
        m_VisitBtnLabelObj              = m_VisitBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
        m_VisitBtnSpriteObj             = m_VisitBtnObj.transform.Find("BGSprite").gameObject;
        m_VisitBtnLabel                 = m_VisitBtnLabelObj.GetComponent<UILabel>();

        m_TabBtnSprite                  = m_TabBtnSpriteObj.GetComponent<UISprite>();
        m_VisitBtnSprite                = m_VisitBtnSpriteObj.GetComponent<UISprite>();

        // Marks and non-default panels start hidden; SetUpdateUIwithActionData and SetTabUIData
        // turn on the ones that apply. The ordinary info panel is left for SetTabUIData to hide or
        // show.
        m_AttackMarkObj.SetActive(false);
        m_DispatchMarkObj.SetActive(false);
        m_SubInfoUIObj.SetActive(false);
        m_FuncInfoUIObj.SetActive(false);
        m_ShieldProgressObj.SetActive(false);
        m_PrimaryProgressObj.SetActive(false);

        m_ShrineInfoUIObj.SetActive(false);
        m_ShrineSubInfoUIObj.SetActive(false);
        m_ShrineFuncInfoUIObj.SetActive(false);
    }

    protected override void DoStretch()
    {
        base.DoStretch();
    }

    /// <summary>
    /// Handlers are named by string, so a renamed handler method no longer matches its entry here.
    /// Clicking the row background cycles the tabs. The shrine convoy, moving and kingdom buttons
    /// share the ordinary handlers, while shrine abandon has its own flow.
    /// </summary>
    void InitScripts()
    {
        GL.Inst.InstallButtonEvent (m_PropertyBGSpriteObj, this, "OnTabBtnClick");
        GL.Inst.InstallButtonEvent (m_ConvoyBtnObj, this, "OnConvoyBtnClick");
        GL.Inst.InstallButtonEvent (m_MovingBtnObj, this, "OnMovingBtnClick");
        GL.Inst.InstallButtonEvent (m_VisitBtnObj, this, "OnVisitBtnClick");
        GL.Inst.InstallButtonEvent (m_KingdomBtnObj, this, "OnKingdomBtnClick");
        GL.Inst.InstallButtonEvent (m_AbandonBtnObj, this, "OnAbandonBtnClick");
        GL.Inst.InstallButtonEvent (m_ShieldBtnObj, this, "OnShieldBtnClick");
        GL.Inst.InstallButtonEvent (m_ShieldAppendBtnObj, this, "OnShieldAppendBtnClick");
        GL.Inst.InstallButtonEvent (m_RenameBtnObj, this, "OnRenameBtnClick");
        GL.Inst.InstallButtonEvent (m_PrimaryBtnObj, this, "OnPrimTerritoryBtnClick");

        GL.Inst.InstallButtonEvent (m_ShrineConvoyBtnObj, this, "OnConvoyBtnClick");
        GL.Inst.InstallButtonEvent (m_ShrineMovingBtnObj, this, "OnMovingBtnClick");
        GL.Inst.InstallButtonEvent (m_ShrineKingdomBtnObj, this, "OnKingdomBtnClick");
        GL.Inst.InstallButtonEvent (m_ShrineAbandonBtnObj, this, "OnShrineAbandonBtnClick");
    }

    void SetInitUIData()
    {
        // The object is deactivated while the portrait component is added and configured. Unity
        // delays Awake for a component added to an inactive object until that object is activated,
        // so the fields below are set before the component's Awake runs.
        m_HeroProfileUIObj.SetActive(false);
        m_HeroProfileUI = m_HeroProfileUIObj.AddComponent<PopupCommonHeroProfileUI>();
        m_HeroProfileUI.m_TerritoryData     = null;
        m_HeroProfileUI.m_HeroUnitData      = m_KingdomLandData.LordHeroData;
        m_HeroProfileUI.m_UserNickName      = m_KingdomLandData.UserNickName;
        m_HeroProfileUI.m_ProfileClickCallBack = OnHeroProfileClick;
        m_HeroProfileUIObj.SetActive(true);

        // Static button and title texts. Of these, only the shield title is rewritten later, by
        // SetUpdateTimeData, depending on restriction.
        m_ConvoyBtnLabel.text           = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.KingdomActionConvoy);
        m_MovingBtnLabel.text           = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.KingdomActionMoving);
        m_KimdomBtnLabel.text           = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.KingdomMapOpen);
        m_AbandonBtnLabel.text          = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.TerritoryAbandon);
        m_ShieldBtnLabel.text           = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.KingdomShieldUse);
        m_RenameBtnLabel.text           = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.KingdomRename);
        m_PrimaryBtnLabel.text          = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.KingdomPrimTerritory);
        m_PrimaryProgressTitleLabel.text= GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.KingdomPrimTerritoryCH);
        m_ShieldProgressTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.KingdomShieldUsing);

        m_ShrineConvoyBtnLabel.text     = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.KingdomActionConvoy);
        m_ShrineMovingBtnLabel.text     = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.KingdomActionMoving);
        m_ShrineKimdomBtnLabel.text     = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.KingdomMapOpen);
        m_ShrineAbandonBtnLabel.text    = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.TerritoryAbandon);
    }

    /// <summary>
    /// Full redraw for the bound land: name, visit button, convoy and moving availability, attack
    /// marks, tab panel, counts and countdowns. SetUpdateTimeData runs last, after the panel
    /// visibility is set.
    /// </summary>
    void SetUIData()
    {
        SetTerritoryNameUI();
        m_VisitBtnLabel.text        = GL.Inst.LocalStringMgr.GetButtonString(m_KingdomLandData.IsCurrentTerritory ?
                                                GLEnum.ButtonStringType.VisitTerritoryInfo : GLEnum.ButtonStringType.VisitTerritoryMain);
        m_VisitBtnSprite.spriteName = SNConst.GetVisitSpriteName(m_KingdomLandData.IsCurrentTerritory);
        // Convoy and moving are hidden in both panel sets when the land is the current territory,
        // and shown for any other land.
        bool curTrigger = m_KingdomLandData.IsCurrentTerritory;
        m_ConvoyBtnObj.SetActive(!curTrigger);
        m_MovingBtnObj.SetActive(!curTrigger);
        m_ShrineConvoyBtnObj.SetActive(!curTrigger);
        m_ShrineMovingBtnObj.SetActive(!curTrigger);

        SetUpdateUIwithActionData();
        SetTabUIData();
        SetUpdateUIData ();
        SetUpdateTimeData();
    }

    /// <summary>
    /// Example: a land named Foo at address A shows "Foo (A)", with the bracketed part grey through
    /// the NGUI tags [c0c0c0]...[-]. In a beginner kingdom, a message string replaces the address.
    /// </summary>
    void SetTerritoryNameUI()
    {
        m_TerritoryNameLabel.text = string.Format("{0} [c0c0c0]({1})[-]", m_KingdomLandData.LandNameForUI,
                                                m_TerritoryData.UserInfoData.IsBeginnerKingdom ?
                                                    GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.InvalidAddrBeginner) : m_KingdomLandData.AddrString);
    }

    void SetTabUIData()
    {
        // The sprite name is one-based: tab 0 uses Icon_TerrTab1 and tab 2 uses Icon_TerrTab3.
        m_TabBtnSprite.spriteName = string.Format("Icon_TerrTab{0}", m_TabIndex + 1);
        // All six panels are hidden first, so at most one is visible afterwards. An index outside
        // 0 to 2 leaves no panel shown.
        m_InfoUIObj.SetActive(false);
        m_SubInfoUIObj.SetActive(false);
        m_FuncInfoUIObj.SetActive(false);
        m_ShrineInfoUIObj.SetActive(false);
        m_ShrineSubInfoUIObj.SetActive(false);
        m_ShrineFuncInfoUIObj.SetActive(false);

        // Shrines use the shrine panel set for the same three tab positions.
        if (m_KingdomLandData.IsShrine) {

            switch (m_TabIndex) {
                case 0: m_ShrineInfoUIObj.SetActive(true);      break;
                case 1: m_ShrineSubInfoUIObj.SetActive(true);   break;
                case 2: m_ShrineFuncInfoUIObj.SetActive(true);  break;
            }

        } else {

			switch (m_TabIndex) {
				case 0: m_InfoUIObj.SetActive(true);     break;
				case 1: m_SubInfoUIObj.SetActive(true);  break;
				case 2: m_FuncInfoUIObj.SetActive(true); break;
			}

        }
    }

    /// <summary>
    /// Writes the counts for whichever panel set the land uses, then picks the row icon. A shrine
    /// fills only the shrine labels and an ordinary land only the ordinary ones; the other set is
    /// not touched.
    /// </summary>
    void SetUpdateUIData()
    {

        if (m_KingdomLandData.IsShrine) {
            // Heroes ready use the seven-digit limit. The bool passed to GetTerritoryHeroCount is
            // true here and false for the hero-count label below, so the two labels take different
            // counts.
            m_ShrineHeroReadyLabel.text     = GetTitleValueString(GLEnum.ButtonStringType.KingdomLandHero,
                m_TerritoryData.GetTerritoryHeroCount(m_KingdomLandData, true), MAX_COUNT_SEVEN);
            m_ShrineTrainingLabel.text      = GetTitleValueString(GLEnum.ButtonStringType.MainQuick_ArmDrill,
                m_KingdomLandData.DrillCount);
            m_ShrineTerrHeroLabel.text      = GetTitleValueString(GLEnum.ButtonStringType.KingdomHeroCount,
                m_TerritoryData.GetTerritoryHeroCount(m_KingdomLandData, false));
            // Dispatching heroes are the sum of heroes on dispatch from this territory and heroes
            // exploring from it, added before display.
            m_ShrineDispatchingLabel.text   = GetTitleValueString(GLEnum.ButtonStringType.MainQuick_DispatchingHero,
                m_TerritoryData.GetTerritoryDispatchingHeroCount(m_KingdomLandData.TerritoryID) + m_TerritoryData.GetShirineExploreHeroCount(m_KingdomLandData.TerritoryID));
            m_ShrineCastleDefLabel.text     = GetTitleValueString(GLEnum.ButtonStringType.KingdomWallHitPoint,
                m_KingdomLandData.WallHitPoint, MAX_COUNT_SEVEN);
            m_ShrineDispatchedLabel.text    = GetTitleValueString(GLEnum.ButtonStringType.MainQuick_DispatchedHero,
                m_KingdomLandData.DispatchedCount);
            // The unit total is the sum of units attached to the territory's heroes, arm units on
            // the land, and units away on dispatch.
            m_ShrineArmyUnitLabel.text      = GetTitleValueString(GLEnum.ButtonStringType.KingdomUnitCount,
                m_TerritoryData.GetTerritoryHeroAllUnitCount(m_KingdomLandData.TerritoryID) +
                m_KingdomLandData.GetAllArmUnitCount() +
                m_KingdomLandData.DispatchedUnitCount);


            // A shrine always shows only the shrine icon.
            m_IconPrimaryObj.SetActive      (false);
            m_IconMultiObj.SetActive        (false);
            m_IconShrineObj.SetActive       (true);

        } else {

            m_HeroReadyLabel.text   = GetTitleValueString (GLEnum.ButtonStringType.KingdomLandHero,
                m_TerritoryData.GetTerritoryHeroCount(m_KingdomLandData, true), MAX_COUNT_SEVEN);
            m_BuildLabel.text       = GetTitleValueString (GLEnum.ButtonStringType.MainQuick_Building,
                m_KingdomLandData.BuildingCount);
            m_TrainingLabel.text    = GetTitleValueString (GLEnum.ButtonStringType.MainQuick_ArmDrill,
                m_KingdomLandData.DrillCount);
            // With auto trade on, the label shows TradePossibleCount; otherwise it shows
            // TradeCount.
            m_TradeLabel.text       = GetTitleValueString (GLEnum.ButtonStringType.MainQuick_Trade,
                m_TerritoryData.AutoTradeFlag ? m_KingdomLandData.TradePossibleCount : m_KingdomLandData.TradeCount);
            m_GoodsLabel.text       = GetTitleValueString (GLEnum.ButtonStringType.KingdomGoodsCount,
                (long)m_KingdomLandData.GoodsCount);
            m_TerrHeroLabel.text    = GetTitleValueString (GLEnum.ButtonStringType.KingdomHeroCount,
                m_TerritoryData.GetTerritoryHeroCount(m_KingdomLandData, false));
            m_DispatchingLabel.text = GetTitleValueString (GLEnum.ButtonStringType.MainQuick_DispatchingHero,
                m_TerritoryData.GetTerritoryDispatchingHeroCount(m_KingdomLandData.TerritoryID) + m_TerritoryData.GetShirineExploreHeroCount(m_KingdomLandData.TerritoryID));
            m_CastleDefLabel.text   = GetTitleValueString (GLEnum.ButtonStringType.KingdomWallHitPoint,
                m_KingdomLandData.WallHitPoint, MAX_COUNT_SEVEN);
            m_DispatchedLabel.text  = GetTitleValueString (GLEnum.ButtonStringType.MainQuick_DispatchedHero,
                m_KingdomLandData.DispatchedCount);
            m_ArmyUnitLabel.text    = GetTitleValueString (GLEnum.ButtonStringType.KingdomUnitCount,
                m_TerritoryData.GetTerritoryHeroAllUnitCount(m_KingdomLandData.TerritoryID) +
                m_KingdomLandData.GetAllArmUnitCount() +
                m_KingdomLandData.DispatchedUnitCount);

            // The primary and multi icons exclude each other, so an ordinary land shows exactly
            // one of them.
            m_IconPrimaryObj.SetActive      (m_KingdomLandData.IsPrimaryTerritory);
            m_IconMultiObj.SetActive        (!m_KingdomLandData.IsPrimaryTerritory);
            m_IconShrineObj.SetActive       (false);

        }
    }

    void SetUpdateTimeData()
    {
        // The primary-change button and its progress exclude each other, and both are hidden on
        // the primary land. Example: progress 0.4 shows the progress bar, while 1.0 or more shows
        // the button.
        m_PrimaryBtnObj.SetActive (!m_KingdomLandData.IsPrimaryTerritory &&
                m_TerritoryData.UserInfoData.PrimaryTerrProgressValue >= 1.0f);
        m_PrimaryProgressObj.SetActive  (!m_KingdomLandData.IsPrimaryTerritory &&
                m_TerritoryData.UserInfoData.PrimaryTerrProgressValue < 1.0f);

        // A restricted land shows the progress with the restriction title and the false-variant
        // bar sprite, and hides both the shield button and the extend button.
        if (m_KingdomLandData.IsRestrictProtect) {
            m_ShieldProgressTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.KingdomShieldRestrict);
            m_ShieldProgressFGSprite.spriteName = SNConst.GetTerrShieldProgressBarSpriteName(false);
            m_ShieldBtnObj.SetActive(false);
            m_ShieldProgressObj.SetActive(true);
            m_ShieldAppendBtnObj.SetActive(false);
        } else {
            // Otherwise the shield button shows in normal state, and the progress with its extend
            // button shows when the state is not normal.
            m_ShieldProgressTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.KingdomShieldUsing);
            m_ShieldProgressFGSprite.spriteName = SNConst.GetTerrShieldProgressBarSpriteName(true);
            m_ShieldBtnObj.SetActive(m_KingdomLandData.IsNormalState);
            m_ShieldProgressObj.SetActive(!m_KingdomLandData.IsNormalState);
            m_ShieldAppendBtnObj.SetActive(true);
        }


        // Fills in the time labels and slider values at once whenever a countdown is shown,
        // instead of waiting for the timer's first tick.
        if (m_PrimaryProgressObj.activeSelf || (!m_KingdomLandData.IsNormalState) || m_KingdomLandData.IsRestrictProtect) {
            UpdateTimeData();
        }
    }

    /// <summary>
    /// Shows a mark when an enemy action targets this land. An Attack or CallHellArmUnit entry
    /// lights the attack mark and scanning continues. A Dispatch entry switches to the dispatch
    /// mark and ends the scan, so a matching dispatch wins wherever it appears. Example: [Attack,
    /// Dispatch] gives the dispatch mark, and [Attack] alone gives the attack mark.
    /// </summary>
    void SetUpdateUIwithActionData()
    {
        // Both marks are reset first, so a land with no matching action shows neither.
        m_AttackMarkObj.SetActive(false);
        m_DispatchMarkObj.SetActive(false);

        foreach (KingdomActionData.ActionData actionData in m_KingdomActionData.GetEnemyDataList()) {
            if (actionData.TargetLandData.IsSameTerritory(m_KingdomLandData)) {
                if (actionData.ActionType == GLEnum.KingdomActionType.Attack || actionData.ActionType == GLEnum.KingdomActionType.CallHellArmUnit) {
                    m_AttackMarkObj.SetActive(true);
                    m_DispatchMarkObj.SetActive(false);
                } else if (actionData.ActionType == GLEnum.KingdomActionType.Dispatch) {
                    m_AttackMarkObj.SetActive(false);
                    m_DispatchMarkObj.SetActive(true);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Count label with the five-digit limit.
    /// </summary>
    string GetTitleValueString(GLEnum.ButtonStringType buttonType, long value)
    {
        return GetTitleValueString(buttonType, value, MAX_COUNT_FIVE);
    }

    /// <summary>
    /// Looks up the localized title for buttonType, then builds the label.
    /// </summary>
    string GetTitleValueString(GLEnum.ButtonStringType buttonType, long value, long max)
    {
        return GetTitleValueString(GL.Inst.LocalStringMgr.GetButtonString(buttonType), value, max);
    }

    /// <summary>
    /// Builds "title", a space, then the count wrapped in StringUtil's NGUI yellow colour start and
    /// end markers. The count text comes from StringUtil.GetCountString given the limit and the
    /// value.
    /// </summary>
    string GetTitleValueString(string title, long value, long max)
    {
        StringBuilder valueStringBuilder = new StringBuilder();
        valueStringBuilder.Append(title);
        valueStringBuilder.Append(" ");
        valueStringBuilder.Append(StringUtil.NGUIColorStartSimbol(CLConst.TEXT_YELLOW_COLOR));
        valueStringBuilder.Append(StringUtil.GetCountString (max, value));
        valueStringBuilder.Append(StringUtil.NGUIColorEndSimbol());
        return valueStringBuilder.ToString();
    }

    /// <summary>
    /// Runs as the timer callback and directly from SetUpdateTimeData. A countdown with seconds
    /// left refreshes its time label and slider. A countdown that has reached zero swaps its
    /// progress back to the button, and the primary button comes back only on a non-primary land.
    /// </summary>
    void UpdateTimeData()
    {
        if (m_TerritoryData.UserInfoData.PrimaryTerrRemainingSeconds > 0L) {
            m_PrimaryProgressTimeLabel.text = StringUtil.GetBuildTimeString (GL.Inst.TimeMgr.GetTimeSpan (m_TerritoryData.UserInfoData.PrimaryTerrRemainingSeconds));
            m_PrimaryProgressBar.value = m_TerritoryData.UserInfoData.PrimaryTerrProgressValue;
        } else {
            m_PrimaryBtnObj.SetActive(!m_KingdomLandData.IsPrimaryTerritory);
            m_PrimaryProgressObj.SetActive(false);
        }

        if (m_KingdomLandData.IsRestrictProtect) {
            // A restriction has its own remaining seconds and progress value. When it reaches
            // zero, the shield button returns and the progress hides.
            if (m_KingdomLandData.RestrictRemainingSeconds > 0L) {
                m_ShieldProgressTimeLabel.text = StringUtil.GetBuildTimeString (GL.Inst.TimeMgr.GetTimeSpan (m_KingdomLandData.RestrictRemainingSeconds));
                m_ShieldProgressBar.value = m_KingdomLandData.RestrictProgressValue;
            } else {
                m_ShieldBtnObj.SetActive (true);
                m_ShieldProgressObj.SetActive(false);
            }
        } else {
            // Shield countdown. At zero the shield button returns, and Update removes the timer
            // once none of its conditions still hold.
            if (m_KingdomLandData.RemainingSeconds > 0L) {
                m_ShieldProgressTimeLabel.text = StringUtil.GetBuildTimeString (GL.Inst.TimeMgr.GetTimeSpan (m_KingdomLandData.RemainingSeconds));
                m_ShieldProgressBar.value = m_KingdomLandData.ProgressValue;
            } else {
                m_ShieldBtnObj.SetActive (true);
                m_ShieldProgressObj.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Ignores both arguments and opens the land info popup for this row's land.
    /// </summary>
    void OnHeroProfileClick(TerritoryData territoryData, HeroUnitData heroUnitData)
    {
        KingdomLandInfoPopup popup = GL.Inst.PopupMgr.ShowPopup<KingdomLandInfoPopup>();
        popup.SelectedLandData = m_KingdomLandData;
    }

    /// <summary>
    /// Cycles 0, 1, 2, 0: a click on tab 2 gives 3, which resets to 0. The index is stored in the
    /// wrapper so a recycled row restores it, and only the panels are redrawn.
    /// </summary>
    void OnTabBtnClick()
    {
        m_TabIndex ++;
        if (m_TabIndex > 2) {
            m_TabIndex = 0;
        }
        m_TerritoryLandData.m_CurrectTapIndex = m_TabIndex;
        SetTabUIData();
    }

    /// <summary>
    /// Only a non-primary land starts the change. The confirm text gets the current diamond cost,
    /// formatted by GetCountString; accepting leads to SetPrimTerritoryConfirmCallBack.
    /// </summary>
    void OnPrimTerritoryBtnClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
        if (!m_KingdomLandData.IsPrimaryTerritory) {
            string title = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.ChangePrimaryTerritoryConfirmTitle);
            string message = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.ChangePrimaryTerritoryConfirmMessage);
            string format = string.Format(message, StringUtil.GetCountString(m_TerritoryData.UserInfoData.CurrPrimaryTerrDiaCount));
            GL.Inst.ShowConfirmPopup(title, format, SetPrimTerritoryConfirmCallBack);
        }
    }

    /// <summary>
    /// Opens the action popup preset with this land and Convoy. The shrine convoy button uses this
    /// handler too.
    /// </summary>
    void OnConvoyBtnClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
        KingdomActionPopup popup = GL.Inst.PopupMgr.ShowPopup<KingdomActionPopup>();
        popup.SelectedLandData = m_KingdomLandData;
        popup.SelectedActionType = GLEnum.KingdomActionType.Convoy;
    }

    /// <summary>
    /// Opens the action popup preset with this land and Moving; shared with the shrine moving
    /// button.
    /// </summary>
    void OnMovingBtnClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
        KingdomActionPopup popup = GL.Inst.PopupMgr.ShowPopup<KingdomActionPopup>();
        popup.SelectedLandData = m_KingdomLandData;
        popup.SelectedActionType = GLEnum.KingdomActionType.Moving;
    }

    /// <summary>
    /// For the current territory, the button requests its info; for any other land, it asks to make
    /// that land current. This matches the label chosen in SetUIData.
    /// </summary>
    void OnVisitBtnClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
        if (m_KingdomLandData.IsCurrentTerritory) {
            GL.Inst.RequestTerritoryInfo ();
        } else {
            GL.Inst.RequestSetCurrentTerritory(m_KingdomLandData.TerritoryID);
        }
    }

    /// <summary>
    /// The loading popup shows before either branch. A beginner kingdom first checks the kingdom
    /// type and goes to the map only if CheckTerrKingdomTypeForKingdomCallBack allows it; other
    /// kingdoms request the map directly.
    /// </summary>
    void OnKingdomBtnClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
        GL.Inst.ShowLoadingPopup();
        if (DM.Inst.UserInfoData.IsBeginnerKingdom) {
            GL.Inst.HttpNetMgr.CheckTerrKingdomType(CheckTerrKingdomTypeForKingdomCallBack);
        } else {
            GL.Inst.RequestTerritoryKingdomMap (m_KingdomLandData);
        }
    }

    /// <summary>
    /// Abandon flow for an ordinary land: AbandonTerritory, then OnActionTerritoryAbandon,
    /// TerrArmUnitListCallBack, TerritoryAbandonConfirmBallBack and KingdomTerrAbandonCallBack.
    /// Each step continues only if the previous confirm was accepted and the previous check passed.
    /// </summary>
    void OnAbandonBtnClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        // The primary territory cannot be abandoned here; only an alert is shown.
        if (m_KingdomLandData.IsPrimaryTerritory) {
            GL.Inst.ShowAlertPopup (GLEnum.MessageStringType.AbandonPrimaryTerritoryTitle, GLEnum.MessageStringType.AbandonPrimaryTerritoryMessage);
        } else {
            // With items in storage, a warning confirm comes first and passes its answer to
            // AbandonTerritory. With none, AbandonTerritory(true) skips the warning.
            if (m_KingdomLandData.ItemStorageCount > 0) {
                GL.Inst.ShowConfirmPopup (GLEnum.MessageStringType.ItemWarningTitle, GLEnum.MessageStringType.ItemWarningStorageItem, AbandonTerritory);
            } else {
                AbandonTerritory(true);
            }
        }
    }

    /// <summary>
    /// Shrine abandon has no storage warning. Primary lands get the same alert as ordinary ones,
    /// and otherwise the flow goes through OnActionShrineAbandon, ShrineArmUnitListCallBack,
    /// ShrineAbandonConfirmCallBack and KingdomShrineAbandonCallBack.
    /// </summary>
    void OnShrineAbandonBtnClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        if (m_KingdomLandData.IsPrimaryTerritory) {

            GL.Inst.ShowAlertPopup (GLEnum.MessageStringType.AbandonPrimaryTerritoryTitle, GLEnum.MessageStringType.AbandonPrimaryTerritoryMessage);

        } else {
            string title = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.AbandonShrineConfirmTitle);
            string message = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.AbandonShrineConfirmMessage);

            // The confirm text gets the shrine abandon diamond cost and the shrine action
            // interval, shown as a time span string.
            string format = string.Format(message, m_ManageInfoData.AbandonShrineDiaCount, StringUtil.GetBuildTimeString(GL.Inst.TimeMgr.GetTimeSpan(m_ManageInfoData.ShrineActionInterval)));

            GL.Inst.ShowConfirmPopup(title, format, OnActionShrineAbandon);
        }
    }

    /// <summary>
    /// A declined storage warning ends the flow here. Otherwise the cost confirmation is shown with
    /// the territory abandon diamond cost filled in.
    /// </summary>
    void AbandonTerritory(bool ok)
    {
        if (!ok) {
            return;
        }

        string title = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.AbandonTerritoryConfirmTitle);
        string message = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.AbandonTerritoryConfirmMessage);
        string format = string.Format(message, m_ManageInfoData.AbandonTerritoryDiaCount);
        GL.Inst.ShowConfirmPopup(title, format, OnActionTerritoryAbandon);
    }

    /// <summary>
    /// Buys a protection shield for this land after a confirm that shows its price.
    /// </summary>
    void OnShieldBtnClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        ShopItemData shopItemData = DM.Inst.GetShopItemData (GLEnum.ShopItemType.TerritoryProtection);
        GLEnum.QuestRewardType curPayType = GLEnum.QuestRewardType.None;
        switch (shopItemData.PayType) {
            case GLEnum.ShopItemPayType.Diamond:    curPayType = GLEnum.QuestRewardType.Diamond;    break;
            case GLEnum.ShopItemPayType.Gold:       curPayType = GLEnum.QuestRewardType.Gold;        break;
        }
        // Only a diamond price is checked locally. Gold prices and unknown pay types, which stay
        // None, go straight to the confirm.
        if (curPayType == GLEnum.QuestRewardType.Diamond && m_TerritoryData.UserInfoData.DiamondCount < shopItemData.PayCount) {
            GL.Inst.ShowLackDiamondConfirmPopup();
        } else {
            string title = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.BuyItemConfirmTitle);
            string message = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.BuyItemConfirmMessage);
            string format = string.Format(message, shopItemData.Name);

            // The detail line shows the price as a negative amount in orange; for example,
            // PayCount 50 appears as -50 after the reward type name.
            SpriteMessageData[] spriteMessageData = new SpriteMessageData[] {
                new SpriteMessageData(SNConst.GetQuestRewardIconSpriteName(curPayType), 0.5f,
                    string.Format("{0} [ff9c00]{1}[-]", StringUtil.GetRewardTypeString(curPayType), -shopItemData.PayCount))
            };
            GL.Inst.ShowDetailConfirmPopup(title, format, spriteMessageData, OnShieldConfirmCallBack);
        }
    }

    /// <summary>
    /// Extending goes through the shop extension popup. After a successful purchase, that popup
    /// calls SetUpdateTimeData to redraw this row's shield widgets.
    /// </summary>
    void OnShieldAppendBtnClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        ShopItemExtensionPopup popup = GL.Inst.PopupMgr.ShowPopup<ShopItemExtensionPopup>();
        popup.m_ShopItemData = DM.Inst.GetShopItemData (GLEnum.ShopItemType.TerritoryProtection);
        popup.m_UserInfoData = DM.Inst.UserInfoData;
        popup.m_KingdomLandData = m_KingdomLandData;
        popup.ActionBuySuccessCallBack = SetUpdateTimeData;
    }

    /// <summary>
    /// Uses the same price check and confirm as the shield. Accepting opens the name input through
    /// OnRenameConfirmCallBack, and the purchase is sent only after a name is entered.
    /// </summary>
    void OnRenameBtnClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
        ShopItemData shopItemData = DM.Inst.GetShopItemData(GLEnum.ShopItemType.ChangeTerrName);
        GLEnum.QuestRewardType curPayType = GLEnum.QuestRewardType.None;
        switch (shopItemData.PayType) {
            case GLEnum.ShopItemPayType.Diamond:    curPayType = GLEnum.QuestRewardType.Diamond;    break;
            case GLEnum.ShopItemPayType.Gold:       curPayType = GLEnum.QuestRewardType.Gold;        break;
        }

        if (curPayType == GLEnum.QuestRewardType.Diamond && m_TerritoryData.UserInfoData.DiamondCount < shopItemData.PayCount) {
            GL.Inst.ShowLackDiamondConfirmPopup();
        } else{
            string title = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.BuyItemConfirmTitle);
            string message = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.BuyItemConfirmMessage);
            string format = string.Format(message, shopItemData.Name);

            SpriteMessageData[] spriteMessageData = new SpriteMessageData[] {
                new SpriteMessageData(SNConst.GetQuestRewardIconSpriteName(curPayType), 0.5f,
                    string.Format("{0} [ff9c00]{1}[-]", StringUtil.GetRewardTypeString(curPayType), -shopItemData.PayCount))
            };
            GL.Inst.ShowDetailConfirmPopup(title, format, spriteMessageData, OnRenameConfirmCallBack);
        }
    }

    /// <summary>
    /// Checks diamonds again against the current primary-change cost. The request is sent only when
    /// the balance covers that cost; otherwise the lack-of-diamonds popup opens.
    /// </summary>
    void SetPrimTerritoryConfirmCallBack(bool ok)
    {
        if (!ok) {
            return;
        }
        if (m_TerritoryData.UserInfoData.DiamondCount < m_TerritoryData.UserInfoData.CurrPrimaryTerrDiaCount) {
            GL.Inst.ShowLackDiamondConfirmPopup();
        } else {
            GL.Inst.ShowLoadingPopup();
            GL.Inst.HttpNetMgr.SetPrimaryTerritory (m_KingdomLandData.TerritoryID, SetPrimaryTerritoryCallBack);
        }
    }

    /// <summary>
    /// Acts only when CheckNTCommonCBData accepts the data. On success an alert opens and, when
    /// closed, moves to the new primary territory. FAIL shows the waiting message, and unknown
    /// codes show a generic alert.
    /// </summary>
    void SetPrimaryTerritoryCallBack(CommonCBData cbData)
    {
        if (GL.Inst.CheckNTCommonCBData (cbData)) {
            GL.Inst.HideLoadingPopup();
            SetPrimaryTerritoryCBData setPrimaryTerritoryCBData = cbData as SetPrimaryTerritoryCBData;
            switch (setPrimaryTerritoryCBData.ChangeResCode) {
                case (int)SetPrimaryTerritoryCBData.RESCODE.OK:
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ChangePrimaryTerritorySuccessTitle,
                        GLEnum.MessageStringType.ChangePrimaryTerritorySuccessMessage, PrimaryTerritoryAlertCallBack);
                    break;
                case (int)SetPrimaryTerritoryCBData.RESCODE.LACK_DIAMOND:
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.LackDiamondTitle, GLEnum.MessageStringType.LackDiamondMessage);                    break;
                case (int)SetPrimaryTerritoryCBData.RESCODE.FAIL:
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ChangePrimaryTerritoryWaitingTitle,
                        GLEnum.MessageStringType.ChangePrimaryTerritoryWaitingMessage);
                    break;
                default:
                    GL.Inst.ShowNoResCodeAlertPopup();
                    break;
            }
        }
    }

    /// <summary>
    /// Runs whichever way the alert is closed, switching to the territory now recorded as primary.
    /// </summary>
    void PrimaryTerritoryAlertCallBack(bool ok)
    {
        GL.Inst.RequestSetCurrentTerritory(m_TerritoryData.UserInfoData.PrimaryTerritoryID);
    }

    /// <summary>
    /// The map is requested only when CanGoingWorld allows it; otherwise the loading popup is
    /// hidden and nothing else happens.
    /// </summary>
    void CheckTerrKingdomTypeForKingdomCallBack(CommonCBData cbData)
    {
        if (GL.Inst.CheckNTCommonCBData (cbData)) {
            if (DM.Inst.UserInfoData.CanGoingWorld()) {
                GL.Inst.RequestTerritoryKingdomMap (m_KingdomLandData);
            } else {
                GL.Inst.HideLoadingPopup();
            }
        }
    }

    /// <summary>
    /// After the cost confirm, checks the user's diamonds against the territory abandon cost.
    /// </summary>
    void OnActionTerritoryAbandon(bool ok)
    {
        if (!ok) {
            return;
        }

        // When the balance covers the cost, this land's unit list is requested first; its callback
        // shows the final confirm.
        if (DM.Inst.UserInfoData.DiamondCount < m_ManageInfoData.AbandonTerritoryDiaCount) {
            GL.Inst.ShowLackDiamondConfirmPopup();
        } else {
            GL.Inst.ShowLoadingPopup();
            GL.Inst.HttpNetMgr.TerrArmUnitList (m_KingdomLandData.Kingdom.KingdomID, m_KingdomLandData.LandIndex, TerrArmUnitListCallBack);
        }
    }

    /// <summary>
    /// Shrine version of the cost check, using the shrine abandon cost and sending its result to
    /// ShrineArmUnitListCallBack.
    /// </summary>
    void OnActionShrineAbandon(bool ok)
    {
        if (!ok) {
            return;
        }

        if (DM.Inst.UserInfoData.DiamondCount < m_ManageInfoData.AbandonShrineDiaCount) {
            GL.Inst.ShowLackDiamondConfirmPopup();
        } else {
            GL.Inst.ShowLoadingPopup();
            GL.Inst.HttpNetMgr.TerrArmUnitList (m_KingdomLandData.Kingdom.KingdomID, m_KingdomLandData.LandIndex,  ShrineArmUnitListCallBack);
        }
    }

    /// <summary>
    /// On success, shows a detail confirm whose warning is the localized arm-unit message with
    /// abandon and white colour markers, expanded by StringUtil.GetArmUnitTypeString with the
    /// user's arm unit type data. Abandon and Cancel are offered, and accepting sends the abandon
    /// request.
    /// </summary>
    void TerrArmUnitListCallBack(CommonCBData cbData)
    {
        if (GL.Inst.CheckNTCommonCBData (cbData)) {
            GL.Inst.HideLoadingPopup();
            TerrArmUnitListCBData terrArmUnitListCBData = cbData as TerrArmUnitListCBData;
            switch (terrArmUnitListCBData.ArmUnitResCode) {
                case (int)TerrArmUnitListCBData.ErrorResCode.RESCODE_OK:
                    string warmingMessage = StringUtil.GetArmUnitTypeString (string.Format (GL.Inst.LocalStringMgr.GetMessageString (GLEnum.MessageStringType.TerritoryAbandonArmUnit),
                        StringUtil.NGUIColorStartSimbol (CLConst.TERR_ABANDON_TEXT_COLOR), StringUtil.NGUIColorEndSimbol (), StringUtil.NGUIColorStartSimbol (Color.white)),
                            DM.Inst.UserInfoData.ArmUnitTypeData);
                    GL.Inst.ShowDetailConfirmPopup (GLEnum.MessageStringType.TerritoryAbandonTitle, GLEnum.MessageStringType.TerritoryAbandonMessage,
                            warmingMessage, GLEnum.ButtonStringType.TerritoryAbandon, GLEnum.ButtonStringType.Cancel, TerritoryAbandonConfirmBallBack);
                    break;
                case (int)TerrArmUnitListCBData.ErrorResCode.RESCODE_ERROR_KINGDOM_GAMESTATE:
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.InvalidTargetMessage);
                    break;
                default:
                    GL.Inst.ShowNoResCodeAlertPopup ();
                    break;
            }
        }
    }

    /// <summary>
    /// Sends the abandon request identified by the land's kingdom ID and land index.
    /// </summary>
    void TerritoryAbandonConfirmBallBack(bool ok)
    {
        if (!ok) {
            return;
        }
        GL.Inst.ShowLoadingPopup();
        GL.Inst.HttpNetMgr.KingdomTerrAbandon (m_KingdomLandData.Kingdom.KingdomID, m_KingdomLandData.LandIndex, KingdomTerrAbandonCallBack);
    }

    /// <summary>
    /// On success, abandoning the current territory moves the player to the primary territory;
    /// abandoning any other land needs no switch here.
    /// </summary>
    void KingdomTerrAbandonCallBack(CommonCBData cbData)
    {
        if (GL.Inst.CheckNTCommonCBData (cbData)) {
            GL.Inst.HideLoadingPopup();
            KingdomTerrAbandonCBData kingdomTerrAbandonCBData = cbData as KingdomTerrAbandonCBData;
            switch (kingdomTerrAbandonCBData.AbandonResCode) {
                case (int)KingdomTerrAbandonCBData.ErrorResCode.RESCODE_OK:
                    if (m_KingdomLandData.IsCurrentTerritory) {
                        GL.Inst.RequestSetCurrentTerritory (DM.Inst.UserInfoData.PrimaryTerritoryID);
                    }
                    break;
                case (int)KingdomTerrAbandonCBData.ErrorResCode.RESCODE_ERROR_KINGDOM_GAMESTATE:
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.InvalidTargetMessage);
                    break;
                case (int)KingdomTerrAbandonCBData.ErrorResCode.RESCODE_LACK_DIAMOND:
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.LackDiamondTitle, GLEnum.MessageStringType.LackDiamondMessage);
                    break;
                default:
                    GL.Inst.ShowNoResCodeAlertPopup ();
                    break;
            }
        }
    }

    /// <summary>
    /// Sends the shield purchase once the confirm is accepted.
    /// </summary>
    void OnShieldConfirmCallBack(bool ok)
    {
        if (!ok) {
            return;
        }
        GL.Inst.ShowLoadingPopup();
        ShopItemData shopItemData = DM.Inst.GetShopItemData (GLEnum.ShopItemType.TerritoryProtection);
        // The target is -1 for the current territory and the territory ID otherwise. The name
        // argument is empty because a shield needs none.
        GL.Inst.HttpNetMgr.BuyShopItem (shopItemData.ID, m_KingdomLandData.IsCurrentTerritory ? -1L : m_KingdomLandData.TerritoryID, string.Empty, -1, BuyShieldItemCallBack);
    }

    /// <summary>
    /// Shows a message or alert for each purchase result code; unknown codes get a generic alert.
    /// </summary>
    void BuyShieldItemCallBack(CommonCBData cbData)
    {
        if (GL.Inst.CheckNTCommonCBData (cbData)) {
            GL.Inst.HideLoadingPopup();
            BuyShopItemCBData buyShopItemCBData = cbData as BuyShopItemCBData;
            switch (buyShopItemCBData.BuyItemResCode) {
                case (int)BuyShopItemCBData.ERRORCODE.OK:
                    GL.Inst.ShowInstantMessage(GLEnum.MessageStringType.BuyItemSucceedMessage);
                    // On success, the local land is set to Abnormal with the start and duration
                    // from the response. SetUpdateTimeData then redraws the shield area without
                    // fetching the land again.
                    m_KingdomLandData.LandState = GLEnum.KingdomLandState.Abnormal;
                    m_KingdomLandData.StateStartTime = buyShopItemCBData.ItemUsingData.UsingStartTime;
                    m_KingdomLandData.StateDurationTime = buyShopItemCBData.ItemUsingData.DurationTime;
					SetUpdateTimeData();
                    break;
                case (int)BuyShopItemCBData.ERRORCODE.ERROR_INVALID_TARGET:
                    GL.Inst.ShowAlertPopup (GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.InvalidTargetMessage);
                    break;
                case (int)BuyShopItemCBData.ERRORCODE.ERROR_LACK_DIAMOND:
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.BuyItemLackDiamondTitle, GLEnum.MessageStringType.BuyItemLackDiamondMessage);
                    break;
                case (int)BuyShopItemCBData.ERRORCODE.ERROR_NO_ABNORMAL_STATE:
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.BuyItemFailShieldTitle, GLEnum.MessageStringType.BuyItemFailShieldMessage);
                    break;
                // A restricted land gets its own failure message.
                case (int)BuyShopItemCBData.ERRORCODE.RESON_KINGDOM_STATE_RESTRICT_PROTECT:
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.BuyItemFailShieldTitle, GLEnum.MessageStringType.BuyItemFailShieldRestrictMessage);
                    break;
                default:
                    GL.Inst.ShowNoResCodeAlertPopup();
                    break;
            }
        }
    }

    /// <summary>
    /// Opens the name input prefilled with the current name, limited by the server's minimum and
    /// maximum length and filter text.
    /// </summary>
    void OnRenameConfirmCallBack(bool ok)
    {
        if (!ok) {
            return;
        }

        InputPopup popup = GL.Inst.PopupMgr.ShowPopup<InputPopup>();
        popup.InputTitle = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.OptTerritoryName);
        popup.MinCharCount = m_ManageInfoData.MinCharTerrName;
        popup.MaxCharCount = m_ManageInfoData.MaxCharTerrName;
        popup.FilterText = m_ManageInfoData.NameFilterText;
        popup.DefaultValue = m_KingdomLandData.TerritoryName;
        popup.IsPassword = false;
        popup.InputEndingCallBack = OnTerrNameInput;
    }

    /// <summary>
    /// Cancelling ends the flow without buying. Otherwise the entered name goes as the string
    /// argument of the rename purchase, using the same target rule as the shield.
    /// </summary>
    void OnTerrNameInput(bool inputOK, string inputString)
    {
        if (!inputOK) {
            return;
        }

        GL.Inst.ShowLoadingPopup();
        ShopItemData shopItemData = DM.Inst.GetShopItemData (GLEnum.ShopItemType.ChangeTerrName);
        GL.Inst.HttpNetMgr.BuyShopItem (shopItemData.ID, m_KingdomLandData.IsCurrentTerritory ? -1L : m_KingdomLandData.TerritoryID, inputString, -1, BuyRenameItemCallBack);
    }

    /// <summary>
    /// Shows an alert for each purchase result code; unknown codes get a generic alert.
    /// </summary>
    void BuyRenameItemCallBack(CommonCBData cbData)
    {
        if (GL.Inst.CheckNTCommonCBData (cbData)) {
            GL.Inst.HideLoadingPopup();
            BuyShopItemCBData buyShopItemCBData = cbData as BuyShopItemCBData;
            switch (buyShopItemCBData.BuyItemResCode) {
                case (int)BuyShopItemCBData.ERRORCODE.OK:
                    // The stored name is wrapped in double quotes: the input Foo is saved as
                    // "Foo". When the land is current, the plain name is also written into the
                    // user info.
                    m_KingdomLandData.TerritoryNameValue = string.Format ("\"{0}\"", buyShopItemCBData.StringValue);
                    if (m_KingdomLandData.IsCurrentTerritory) {
                        DM.Inst.UserInfoData.ChangeCurrTerritoryName (buyShopItemCBData.StringValue);
                    }
                    SetTerritoryNameUI ();
                    // The list is rebuilt only when it is sorted by territory name, since only
                    // then can a rename change the order.
                    GLEnum.SortOrderKingdom curSortKingdom = (GLEnum.SortOrderKingdom)DM.Inst.ConfigData.GetSortOrder(GLEnum.SortOrderType.Kingdom);
                    if (curSortKingdom == GLEnum.SortOrderKingdom.TerritoryName) {
                        m_ContentsUI.ResetTerritoryItemList();
                    }
                    GL.Inst.ShowInstantMessage(GLEnum.MessageStringType.ChangeTerrSuccessMessage);
                    break;
                case (int)BuyShopItemCBData.ERRORCODE.ERROR_INVALID_TARGET:
                    GL.Inst.ShowAlertPopup (GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.InvalidTargetMessage);
                    break;
                case (int)BuyShopItemCBData.ERRORCODE.ERROR_LACK_DIAMOND:
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.BuyItemLackDiamondTitle, GLEnum.MessageStringType.BuyItemLackDiamondMessage);
                    break;
                case (int)BuyShopItemCBData.ERRORCODE.ERROR_NO_ABNORMAL_STATE:
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.BuyItemFailShieldTitle, GLEnum.MessageStringType.BuyItemFailShieldMessage);
                    break;
                // These three input-related codes share one invalid-input alert.
                case (int)BuyShopItemCBData.ERRORCODE.ERROR_INVALID_INPUT:
                case (int)BuyShopItemCBData.ERRORCODE.ERROR_NOT_FOUND_WORD:
                case (int)BuyShopItemCBData.ERRORCODE.ERROR_WRONG_UUID_CLASS:
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidInputTitle, GLEnum.MessageStringType.InvalidInputMessage);
                    break;
                default:
                    GL.Inst.ShowNoResCodeAlertPopup();
                    break;
            }
        }
    }

    /// <summary>
    /// Works like TerrArmUnitListCallBack, but the second button is None instead of Cancel and
    /// acceptance leads to the shrine abandon request.
    /// </summary>
    void ShrineArmUnitListCallBack(CommonCBData cbData)
    {
        if (GL.Inst.CheckNTCommonCBData (cbData)) {
            GL.Inst.HideLoadingPopup();
            TerrArmUnitListCBData terrArmUnitListCBData = cbData as TerrArmUnitListCBData;
            switch (terrArmUnitListCBData.ArmUnitResCode) {
                case (int)TerrArmUnitListCBData.ErrorResCode.RESCODE_OK:
                    string warmingMessage = StringUtil.GetArmUnitTypeString (string.Format (GL.Inst.LocalStringMgr.GetMessageString (GLEnum.MessageStringType.TerritoryAbandonArmUnit),
                        StringUtil.NGUIColorStartSimbol (CLConst.TERR_ABANDON_TEXT_COLOR), StringUtil.NGUIColorEndSimbol (), StringUtil.NGUIColorStartSimbol (Color.white)),
                            DM.Inst.UserInfoData.ArmUnitTypeData);
                    GL.Inst.ShowDetailConfirmPopup(
                        GLEnum.MessageStringType.TerritoryAbandonTitle,
                        GLEnum.MessageStringType.TerritoryAbandonMessage,
                        warmingMessage,
                        GLEnum.ButtonStringType.TerritoryAbandon,
                        GLEnum.ButtonStringType.None,
                        ShrineAbandonConfirmCallBack);
                    break;
                case (int)TerrArmUnitListCBData.ErrorResCode.RESCODE_ERROR_KINGDOM_GAMESTATE:
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.InvalidTargetMessage);
                    break;
                default:
                    GL.Inst.ShowNoResCodeAlertPopup ();
                    break;
            }
        }
    }

    /// <summary>
    /// Sends the shrine abandon request identified by the land's kingdom ID and land index.
    /// </summary>
    void ShrineAbandonConfirmCallBack(bool ok)
    {
        if (!ok) {
            return;
        }

        GL.Inst.ShowLoadingPopup();
        GL.Inst.HttpNetMgr.KingdomShrineAbandon (m_KingdomLandData.Kingdom.KingdomID, m_KingdomLandData.LandIndex, KingdomShrineAbandonCallBack);
    }

    /// <summary>
    /// Shows an alert for each error code; unknown codes get a generic alert.
    /// </summary>
    void KingdomShrineAbandonCallBack(CommonCBData cbData)
    {
        if (GL.Inst.CheckNTCommonCBData (cbData)) {
            GL.Inst.HideLoadingPopup();
            KingdomShrineAbandonCBData kingdomShrineAbandonCBData = cbData as KingdomShrineAbandonCBData;
            switch (kingdomShrineAbandonCBData.AbandonResCode) {
                case (int)KingdomShrineAbandonCBData.ErrorResCode.RESCODE_OK:
                    // On success, records the server time as the user's ShrineActionTime. If the
                    // shrine was the current territory, the player is moved to the primary
                    // territory.
                    DM.Inst.UserInfoData.ShrineActionTime = GL.Inst.TimeMgr.ServerTime;
                    if (m_KingdomLandData.IsCurrentTerritory) {
                        GL.Inst.RequestSetCurrentTerritory (DM.Inst.UserInfoData.PrimaryTerritoryID);
                    }
                    break;
                case (int)KingdomShrineAbandonCBData.ErrorResCode.RESCODE_ERROR_KINGDOM_GAMESTATE:
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.InvalidTargetMessage);
                    break;
                case (int)KingdomShrineAbandonCBData.ErrorResCode.RESCODE_LACK_DIAMOND:
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.LackDiamondTitle, GLEnum.MessageStringType.LackDiamondMessage);
                    break;
                default:
                    GL.Inst.ShowNoResCodeAlertPopup ();
                    break;
            }
        }
    }
}
