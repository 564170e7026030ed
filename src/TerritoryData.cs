/*
 * Keeps the client-side state of one territory and derives values from it: identity and kingdom
 * placement, land state timing, work line counts, resource stocks and rates, heroes, items,
 * neighbor trade data and a set of single-slot change callbacks. The constructor allocates the
 * collections and links the promotion data and the skill notify manager back to this instance.
 * ClearData empties those collections in place and resets the patrol, training and report
 * counters. Update runs the time-driven updaters in a fixed order. Stock getters add a time-based
 * amount to a stored base, and the per-hour methods combine building, tech, lord, deployed hero,
 * item and VIP buffs into a production rate.
 */
#define GL_PACKET_LOGGING
using System;
using System.Collections.Generic;
using System.Linq;

public partial class TerritoryData : IArmCorpsData
{
    /// <summary>
    /// Owner account data. TradeGoodsStorageCount and the per-hour production methods read it
    /// without a null check, so it must be assigned before those run; IsPrimaryTerritory is the
    /// only member here that tolerates null.
    /// </summary>
    UserInfoData              m_UserInfoData;                 //on
    ManageInfoData            m_ManageInfoData;               //on

    long                      m_TerritoryID;                  //on
    string                    m_NameValue;                    //on
    int                       m_WorldID;
    int                       m_WorldAddress;
    long                      m_KingdomID;
    long                      m_KingdomAddress;
    float                     m_KingdomTaxRate;
    string                    m_KingdomNotice;

    /// <summary>
    /// Placement of this territory on the kingdom map. KingdomLandType decides IsShrine, which
    /// zeroes every per-hour production result below.
    /// </summary>
    GLEnum.KingdomLandIndex   m_KingdomLandID;                //on
    GLEnum.KingdomLandType    m_KingdomLandType;
    int                       m_KingdomLandAddrX;
    int                       m_KingdomLandAddrY;
    GLEnum.KingdomLandState   m_KingdomLandState;

    /// <summary>
    /// Start and length of the current land state. IsNormalState passes both to the time manager to
    /// decide whether a non-Normal state has run out.
    /// </summary>
    System.DateTime           m_StateStartTime;
    long                      m_StateDurationTime;

    int                       m_ConstructionLineCount;        //on
    int                       m_ArmUnitDrillLineCount;
    int                       m_TechResearchLineCount;
    int                       m_TempleFreeUpdateCount;

    int                       m_GoodsStorageCount;            //on
    int                       m_HeroDrillStorageCount;        //on

    /// <summary>사유지만 유지함</summary>
    double                    m_ResStorageCount = 0;          //on

    /// <summary>
    /// Stored base stock of each resource. The public getters add a time-based amount on top, so
    /// these fields alone are not the current stock.
    /// </summary>
    double                    m_GoldCount;                    //on
    double                    m_FoodCount;                    //on
    double                    m_WoodCount;                    //on
    double                    m_IronCount;                    //on
    double                    m_GoodsCount;                   //on
    double                    m_HeroDrillCount;               //on

    /// <summary>
    /// Production rates as assigned from outside. They are kept apart from the *FromEffectValue
    /// results, which are recomputed from buffs on every read.
    /// </summary>
    double                    m_GoldCountPerHour;             //on
    double                    m_FoodCountPerHour;             //on
    double                    m_WoodCountPerHour;             //on
    double                    m_IronCountPerHour;             //on
    double                    m_GoodsCountPerDay;             //on
    double                    m_HeroDrillCountPerDay;         //on

    /// <summary>
    /// Server time of the last assignment to the matching count property. Each count setter writes
    /// its stamp together with the new base.
    /// </summary>
    System.DateTime           m_GoldCountUpdatedTime;         //on
    System.DateTime           m_FoodCountUpdatedTime;         //on
    System.DateTime           m_WoodCountUpdatedTime;         //on
    System.DateTime           m_IronCountUpdatedTime;         //on
    System.DateTime           m_GoodsCountUpdatedTime;        //on
    System.DateTime           m_HeroDrillCountUpdatedTime;    //on

    int                       m_HiringHeroLineCount;          //on
    int                       m_TradePossibleCount;           //on
    bool                      m_AutoTradeFlag;                //on
    long                      m_TotalTradeGoldCount;          //on

    int                       m_ShrineCount;
    int                       m_CityCount;
    int                       m_VilCount;

    System.DateTime           m_LastReqFamilyTime;
    System.DateTime           m_DoubleEventFlagResetStartTime;//on

    long                      m_AttrTransTerritoryID;         //on
    long                      m_AttrTargetHiredID;            //on
    int                       m_AttrTargetSlotID;
    long                      m_AttrTransHiredID;
    int                       m_AttrTransSlotID;

    long                      m_LordHeroHiredID;              //on
    string                    m_LordHeroGreeting;             //on
    DateTime                  m_LordHeroUpdateTime;           //on

    /// <summary>
    /// Land slots keyed by territory land index. The constructor creates it and ClearData empties
    /// it, so the same dictionary object lasts for the life of the instance.
    /// </summary>
    Dictionary<GLEnum.TerritoryLandIndex, LandData>     m_LandDataDict;             //on
    List<TotalLandData>                                 m_TotalLandList;
    Dictionary<int, ArmUnitDrillData>                   m_ArmUnitDrillDict;
    Dictionary<int, TechResearchData>                   m_ResearchDataDict;         //on
    Dictionary<int, int>                                m_TechLevelDict;            //on
    Dictionary<long, HeroHealingData>                   m_HealingDataDict;          //on
    Dictionary<long, ItemUsingData>                     m_ItemUsingDataDict;        //on
    HashSet<int>                                        m_ItemHideDataSet;          //on
    HashSet<int>                                        m_ItemUnprocDataSet;        //on
    Dictionary<long, TerritoryHeroData>                 m_HeroDataDict;             //on
    Dictionary<long, HeroCorpsData>                     m_HeroCorpsDataDict;        //on
    Dictionary<long, DispatchHeroData>                  m_DispatchDataDict;         //on
    Dictionary<long, long>                              m_DispatchingHiredIDDataDict;//on
    Dictionary<long, HeroSkillNotifyData>               m_HeroSkillNotifyDataDict;  //on
    Dictionary<long, HeroShrineExpData>                 m_HeroShrineExpDataDict;    //on
    List<ShrineExplorationInfoData>                     m_ShrineExplorationDataList;//on

    /// <summary>
    /// A hired ID of -1 and DateTime.MinValue are the empty values for the patrol master and the
    /// training slot. The constructor and ClearData both set them.
    /// </summary>
    long                                                m_PatrolMasterHiredID;      //on
    System.DateTime                                     m_PatrolMasterDeployTime;   //on
    Dictionary<long, System.DateTime>                   m_HeroPatrolDataList;       //on
    long                                                m_TrainingHiredID;
    System.DateTime                                     m_TrainingDeployTime;


    /// <summary>
    /// Report and present counters start at zero here, are zeroed again in the constructor and
    /// reset by ClearData.
    /// </summary>
    int                                                 m_PresentCount = 0;
    int                                                 m_DeployReportCount = 0;
    int                                                 m_PatrolReportCount = 0;

    /// <summary>
    /// These are not allocated in the constructor body; ClearArmCorpsData and
    /// ClearArmUnitInjuredData set them up there, and ClearData makes the same calls.
    /// </summary>
    ArmCorpsData              m_ArmCorpsData;                 //on
    ArmCorpsData              m_ArmUnitInjuredData;           //on
    ArmUnitTypeData           m_TotalArmUnitData;             //on
    Dictionary<int, long>     m_TotalArmUnitDataDict;         //on

    Dictionary<long, ItemGainedData>                    m_ItemGainedDataDict;       //on
    Dictionary<long, ItemStorageData>                   m_ItemStorageDataDict;      //on
    List<HeroTransItemData>                             m_HeroTransItemDataList;    //on

    PromotionData                                       m_PromotionData;

    List<HeroUnitData>          m_TempleHeroList;                 //on
    System.DateTime             m_ReportUpdateTime;               //on

    DateTime m_RestrictStartTime;
    bool m_IsTempleHeroNew;
    /// <summary>
    /// Created in the constructor with its Territory pointing back at this instance, so it reads
    /// territory state directly rather than holding a copy.
    /// </summary>
    HeroSklllNotifyMgr m_HeroSklllNotifyMgr;
    bool m_IsCallTerritoryReport;

    Dictionary<long, KingdomData.NeighborLandData>          m_NeighborLandDataDict;         //on
    Dictionary<long, TerritoryData.TradeData>              m_NeighborTradeDataDict;        //on
    Dictionary<long, KingdomData.NeighborTaxLandData>       m_NeighborTaxLandDataDict;      //on
    Dictionary<long, KingdomData.TradePromotionData>        m_TradePromotionDataDict;       //on
    Dictionary<long, KingdomData.TradeStatusData>          m_TradeStatusDataDict;          //on

    List<long>                                              m_LookedItemGainedIDList;

    /// <summary>
    /// Single-slot change listeners. Each holds at most one delegate, so assigning one replaces the
    /// previous listener instead of adding to it. ClearData does not touch them.
    /// </summary>
    System.Action                                       m_BuildingCompleteCallBack;
    System.Action<LandData>                             m_BuildingCompleteCallBackWithParam;
    System.Action                                       m_ResearchCompleteCallBack;
    System.Action<TechnologyData>                       m_ResearchCompleteCallBackWithParam;
    System.Action                                       m_HeroCountUpdatedCallBack;
    System.Action                                       m_ArmUnitCountUpdatedCallBack;
    System.Action<long>                                 m_HeroStatResetCallBack;
    System.Action                                       m_HeroHealingDataUpdatedCallBack;
    System.Action                                       m_HeroDataUpdatedCallBack;
    System.Action                                       m_DispatchDataUpdatedCallBack;
    System.Action                                       m_LordHeroUpdatedCallBack;
    System.Action                                       m_TempleHeroUpdatedCallBack;
    System.Action<HeroUnitData, HeroUnitData>           m_TempleHeroChangedCallBack;
    System.Action                                       m_NeighborDataUpdatedCallBack;
    System.Action                                       m_NeighborTradeDataUpdatedCallBack;
    System.Action                                       m_NeighborTaxDataUpdatedCallBack;
    System.Action                                       m_ItemUsingDataUpdatedCallBack;
    System.Action                                       m_ResCountUpdatedCallBack;
    System.Action                                       m_GoodsCountUpdatedCallBack;
    System.Action<long>                                 m_HeroDrillCountUpdatedCallBack;
    System.Action                                       m_TerritoryBuildingStatusChangedCallBack;
    System.Action                                       m_HeroItemDataUpdatedCallBack;
    System.Action                                       m_ShrineExplorationDataUpdateCallBack;
    System.Action                                       m_CanGoingWorldCallBack;
    System.Action<bool>                                 m_HeroItemTransResultCallBack;
    System.Action                                       m_HeroDeployBuildingUpdateCallBack;
    System.Action                                       m_BuyItemDataCallBack;
    System.Action                                       m_HeroCorpsDataUpdateCallBack;

    /// <summary>
    /// Builds an empty territory. Collections are allocated before the helper objects so that
    /// anything they read through their back references already exists.
    /// </summary>
    public TerritoryData()
    {
        m_LandDataDict                = new Dictionary<GLEnum.TerritoryLandIndex, LandData>();
        m_TotalLandList               = new List<TotalLandData>();
        m_ArmUnitDrillDict            = new Dictionary<int, ArmUnitDrillData>();
        m_ResearchDataDict            = new Dictionary<int, TechResearchData>();
        m_TechLevelDict               = new Dictionary<int, int>();
        m_HealingDataDict             = new Dictionary<long, HeroHealingData>();
        m_ItemUsingDataDict           = new Dictionary<long, ItemUsingData>();
        m_ItemHideDataSet             = new HashSet<int>();
        m_ItemUnprocDataSet           = new HashSet<int>();
        m_HeroDataDict                = new Dictionary<long, TerritoryHeroData>();
        m_HeroCorpsDataDict           = new Dictionary<long, HeroCorpsData>();
        m_DispatchDataDict            = new Dictionary<long, DispatchHeroData>();
        m_DispatchingHiredIDDataDict  = new Dictionary<long, long>();
        m_HeroSkillNotifyDataDict     = new Dictionary<long, HeroSkillNotifyData>();
        m_HeroShrineExpDataDict       = new Dictionary<long, HeroShrineExpData>();
        m_ShrineExplorationDataList   = new List<ShrineExplorationInfoData>();
        m_TotalArmUnitDataDict        = new Dictionary<int, long>();
        m_PatrolMasterHiredID         = -1;
        m_PatrolMasterDeployTime      = System.DateTime.MinValue;
        m_HeroPatrolDataList          = new Dictionary<long, System.DateTime>();
        m_TrainingHiredID             = -1;
        m_TrainingDeployTime          = System.DateTime.MinValue;
        m_PresentCount                = 0;
        m_DeployReportCount           = 0;
        m_PatrolReportCount           = 0;
        m_ItemGainedDataDict          = new Dictionary<long, ItemGainedData>();
        m_ItemStorageDataDict         = new Dictionary<long, ItemStorageData>();
        m_HeroTransItemDataList       = new List<HeroTransItemData>();
        m_LookedItemGainedIDList      = new List<long>();
        // Arm corps and injured unit data are set up through the same reset helpers that ClearData
        // uses, keeping the initial state and the cleared state the same.
        ClearArmCorpsData();
        ClearArmUnitInjuredData();
        // Assigned to the field directly rather than through TempleFreeUpdateCount, so the
        // item-using entry is not written during construction.
        m_TempleFreeUpdateCount       = 0;

        // The manager gets a back reference to this instance right after it is created.
        m_HeroSklllNotifyMgr          = new HeroSklllNotifyMgr();
        m_HeroSklllNotifyMgr.Territory = this;
        m_IsCallTerritoryReport       = false;

        m_NeighborLandDataDict        = new Dictionary<long, KingdomData.NeighborLandData>();
        m_NeighborTradeDataDict       = new Dictionary<long, TradeData>();
        m_TradePromotionDataDict      = new Dictionary<long, KingdomData.TradePromotionData>();
        m_TradeStatusDataDict         = new Dictionary<long, KingdomData.TradeStatusData>();
        m_NeighborTaxLandDataDict     = new Dictionary<long, KingdomData.NeighborTaxLandData>();
        // PromotionData must exist before ManageInfoData is first assigned, because that setter
        // forwards the value to it.
        m_PromotionData               = new PromotionData();
        m_PromotionData.Territory     = this;

        // 콜백 함수들
        m_BuildingCompleteCallBack = null;
        m_BuildingCompleteCallBackWithParam = null;
        m_ResearchCompleteCallBack = null;
        m_ResearchCompleteCallBackWithParam = null;
        m_ArmUnitCountUpdatedCallBack = null;
        m_HeroHealingDataUpdatedCallBack = null;
        m_HeroDataUpdatedCallBack = null;
        m_DispatchDataUpdatedCallBack = null;
        m_LordHeroUpdatedCallBack = null;
        m_TempleHeroUpdatedCallBack = null;
        m_TempleHeroChangedCallBack = null;
        m_NeighborDataUpdatedCallBack = null;
        m_NeighborTradeDataUpdatedCallBack = null;
        m_NeighborTaxDataUpdatedCallBack = null;
        m_ItemUsingDataUpdatedCallBack = null;
        
        m_ResCountUpdatedCallBack = null;
        m_GoodsCountUpdatedCallBack = null;
        m_HeroHealingDataUpdatedCallBack = null;

        m_TerritoryBuildingStatusChangedCallBack = null;

        m_HeroItemDataUpdatedCallBack = null;
        m_ShrineExplorationDataUpdateCallBack = null;

        m_CanGoingWorldCallBack = null;

        m_HeroItemTransResultCallBack = null;
        m_HeroDeployBuildingUpdateCallBack = null;
        m_BuyItemDataCallBack = null;
        m_HeroCorpsDataUpdateCallBack = null;
    }
    
    /// <summary>
    /// Empties the collections in place and resets the patrol, training, report and temple
    /// counters. Identity fields, resource stocks and rates, line counts, callbacks, the promotion
    /// data and the notify manager keep their values, so a reused instance retains them until they
    /// are reassigned.
    /// </summary>
    public void ClearData()
    {
        m_LandDataDict.Clear();
        m_TotalLandList.Clear();
        m_ArmUnitDrillDict.Clear();
        m_ResearchDataDict.Clear();
        m_TechLevelDict.Clear();
        m_HealingDataDict.Clear();
        m_ItemUsingDataDict.Clear();
        m_ItemHideDataSet.Clear();
        m_ItemUnprocDataSet.Clear();
        m_HeroDataDict.Clear();
        m_HeroCorpsDataDict.Clear();
        m_DispatchDataDict.Clear();
        m_DispatchingHiredIDDataDict.Clear();
        m_HeroSkillNotifyDataDict.Clear();
        m_HeroShrineExpDataDict.Clear();
        m_ShrineExplorationDataList.Clear();
        m_TotalArmUnitDataDict.Clear();
        m_PatrolMasterHiredID         = -1;
        m_PatrolMasterDeployTime      = System.DateTime.MinValue;
        m_HeroPatrolDataList.Clear();
        m_TrainingHiredID             = -1;
        m_TrainingDeployTime          = System.DateTime.MinValue;
        m_PresentCount                = 0;
        m_DeployReportCount           = 0;
        m_PatrolReportCount           = 0;
        m_ItemGainedDataDict.Clear();
        m_ItemStorageDataDict.Clear();
        m_HeroTransItemDataList.Clear();
        m_LookedItemGainedIDList.Clear();
        // Same reset helpers as the constructor, so cleared arm data matches a freshly built
        // instance.
        ClearArmCorpsData();
        ClearArmUnitInjuredData();
        m_TempleFreeUpdateCount       = 0;
        m_IsCallTerritoryReport = false;
        m_NeighborLandDataDict.Clear();
        m_NeighborTradeDataDict.Clear();
        m_TradePromotionDataDict.Clear();
        m_TradeStatusDataDict.Clear();
        m_NeighborTaxLandDataDict.Clear();
    }

    /// <summary>
    /// Runs the time-driven updaters once per call in a fixed order: lands, drills, research,
    /// healing, temple, neighbor trade, item use, shrine exploration, then the territory report
    /// last.
    /// </summary>
    public void Update()
    {
        UpdateLandData();
        UpdateArmUnitDrillData();
        UpdateResearchData();
        UpdateHeroHealingData();
        UpdateTempleState();
        UpdateNeighborTradeData();
        UpdateItemUsingData();
        UpdateHeroShrineExploreData();
        UpdateTerritoryReport();
    }
    public UserInfoData UserInfoData
    {
        get {return m_UserInfoData;}
        set {m_UserInfoData = value;}
    }

    /// <summary>
    /// Assigning also hands the same object to the promotion data, so both always refer to the same
    /// manage info.
    /// </summary>
    public ManageInfoData ManageInfoData
    {
        get {return m_ManageInfoData;}
        set 
        {
            m_ManageInfoData = value;
            m_PromotionData.ManageInfoData = value;
        }
    }

    public long             TerritoryID
    {
        get { return m_TerritoryID; }
        set { m_TerritoryID = value; }
    }

    public string           NameValue
    {
        get { return m_NameValue; }
        set 
        {
            m_NameValue = value;
        }
    }

    /// <summary>
    /// Display name: the raw NameValue passed through the localization formatter, so it can differ
    /// from NameValue when that holds a format code.
    /// </summary>
    public string           Name
    {
        get
        {
            Formatting.CodeFomatting codeFormat = GL.Inst.LocalStringMgr.FormatCode;
            return codeFormat.GetFormatContents(m_NameValue);
        }
    }

    public int              WorldID
    {
        get { return m_WorldID; }
        set { m_WorldID = value; }
    }

    public int              WorldAddress
    {
        get { return m_WorldAddress; }
        set { m_WorldAddress = value; }
    }

    public long             KingdomID
    {
        get { return m_KingdomID; }
        set { m_KingdomID = value; }
    }
    
    public long             KingdomAddress
    {
        get { return m_KingdomAddress; }
        set { m_KingdomAddress = value; }
    }

    public float            KingdomTaxRate
    {
        get { return m_KingdomTaxRate; }
        set { m_KingdomTaxRate = value; }
    }

    public string           KingdomNotice
    {
        get { return m_KingdomNotice; }
        set { m_KingdomNotice = value; }
    }

    public GLEnum.KingdomLandIndex KingdomLandID
    {
        get { return m_KingdomLandID; }
        set { m_KingdomLandID = value; }
    }

    public GLEnum.KingdomLandType KingdomLandType
    {
        get { return m_KingdomLandType; }
        set { m_KingdomLandType = value; }
    }
    
    public int              KingdomLandAddrX
    {
        get { return m_KingdomLandAddrX; }
        set { m_KingdomLandAddrX = value; }
    }

    public int              KingdomLandAddrY
    {
        get { return m_KingdomLandAddrY; }
        set { m_KingdomLandAddrY = value; }
    }

    public GLEnum.KingdomLandState KingdomLandState
    {
        get { return m_KingdomLandState; }
        set { m_KingdomLandState = value; }
    }

    public System.DateTime  StateStartTime
    {
        get { return m_StateStartTime; }
        set { m_StateStartTime = value; }
    }

    public long              StateDurationTime
    {
        get { return m_StateDurationTime; }
        set { m_StateDurationTime = value; }
    }

    /// <summary>
    /// True when the land state is Normal, or when the time manager reports a progress value of 1
    /// or more for StateStartTime and StateDurationTime. A state whose time has run out therefore
    /// counts as normal before the state field itself changes.
    /// </summary>
    public bool IsNormalState
    {
        get 
        {
            return ((this.KingdomLandState == GLEnum.KingdomLandState.Normal)
                || (GL.Inst.TimeMgr.GetTimeProgressValue(this.StateStartTime, this.StateDurationTime) >= 1f));
        }
    }

    public bool IsShrine
    {
        get { return (this.KingdomLandType == GLEnum.KingdomLandType.Shrine); }
    }

    /// <summary>
    /// False when UserInfoData is null; otherwise true only if the account's primary territory ID
    /// equals this territory's ID.
    /// </summary>
    public bool IsPrimaryTerritory
    {
        get
        {
            return (this.UserInfoData != null)
                && (this.UserInfoData.PrimaryTerritoryID == m_TerritoryID);
        }
    }
   
    public int              ConstructionLineCount
    {
        get { return m_ConstructionLineCount; }
        set { m_ConstructionLineCount = value; }
    }

    public int              ArmUnitDrillLineCount
    {
        get { return m_ArmUnitDrillLineCount; }
        set { m_ArmUnitDrillLineCount = value; }
    }

    public int              TechResearchLineCount
    {
        get { return m_TechResearchLineCount; }
        set { m_TechResearchLineCount = value; }
    }

    /// <summary>
    /// Besides storing the count, the setter mirrors it into the item-using data under the temple
    /// hero free update item type, so both views stay in step.
    /// </summary>
    public int              TempleFreeUpdateCount
    {
        get { return m_TempleFreeUpdateCount; }
        set 
        {
            m_TempleFreeUpdateCount = value;
            this.SetItemUsingDataWithValue(GLEnum.ShopItemType.TempleHeroFreeUpdate, m_TempleFreeUpdateCount);
        }
    }

    /// <summary>
    /// Reading returns the stored base plus the account's TradeGoodsStoragePlus, while writing
    /// stores only the base. For example, setting 100 with a bonus of 20 reads back as 120.
    /// UserInfoData must be set before reading.
    /// </summary>
    public int              TradeGoodsStorageCount
    {
        get 
        {
            return m_GoodsStorageCount + m_UserInfoData.TradeGoodsStoragePlus;
        }
        set { m_GoodsStorageCount = value; }
    }

    public int              HeroDrillStorageCount
    {
        get { return m_HeroDrillStorageCount; }
        set { m_HeroDrillStorageCount = value; }
    }

    /// <summary>
    /// Secret resource storage is two sums added together. The building and tech part is its flat
    /// resource and trade secret storage plus ResStorageCount times its secret rate. The lord part
    /// is the lord's flat values plus ResStorageCount times the lord item secret rate.
    /// </summary>
    public long SecretStorageCount
    {
        get 
        {
            double secretStorage = 0;
            double tempStorage = GetBuffEffectValueBuildingTech(GLEnum.BuffEffectType.ResSecretStorageCount);
            tempStorage += GetBuffEffectValueBuildingTech(GLEnum.BuffEffectType.TradeSecretStorageCount);
            double tempRate = GetBuffEffectValueBuildingTech(GLEnum.BuffEffectType.ResSecretRate);
            // With ResStorageCount 10000, building flats of 500 and 200 and a rate of 0.1, this
            // part is 700 + 1000 = 1700.
            secretStorage = tempStorage + (m_ResStorageCount * tempRate);


            // The lord's equipment rate counts only when GetLordHero returns a hero.
            TerritoryHeroData heroData = GetLordHero();
            tempStorage = GetBuffEffectValueLord(GLEnum.BuffEffectType.ResSecretStorageCount, heroData);
            tempStorage += GetBuffEffectValueLord(GLEnum.BuffEffectType.TradeSecretStorageCount, heroData);
            tempRate = GetLordItemBuffEffectValue(GLEnum.BuffEffectType.ResSecretRate, heroData);
            // Continuing the example, a lord flat of 100 and a rate of 0.05 add 100 + 500 = 600,
            // for a total of 2300 before flooring.
            secretStorage += tempStorage + (m_ResStorageCount * tempRate);

            // Floored before the cast, so the fractional part of the storage is dropped.
            return (long)System.Math.Floor(secretStorage);
        }
    }

    /// <summary>
    /// Same shape as SecretStorageCount but counts only the resource secret storage; the trade
    /// secret storage flat values are left out of both parts.
    /// </summary>
    public long ProtectResStorageCount
    {
        get
        {
            double protectStorage = 0;
            double tempStorage = GetBuffEffectValueBuildingTech(GLEnum.BuffEffectType.ResSecretStorageCount);
            double tempRate = GetBuffEffectValueBuildingTech(GLEnum.BuffEffectType.ResSecretRate);
            protectStorage = tempStorage + (m_ResStorageCount * tempRate);


            TerritoryHeroData lordHeroData = GetLordHero();
            tempStorage = GetBuffEffectValueLord(GLEnum.BuffEffectType.ResSecretStorageCount, lordHeroData);
            // The lord's rate comes straight from the hero's equipment effect, and it is 0 when
            // there is no lord hero.
            tempRate = lordHeroData != null ? lordHeroData.GetEquipEffectValue(GLEnum.BuffEffectType.ResSecretRate, true) : 0;
            protectStorage += tempStorage + (m_ResStorageCount * tempRate);

            return (long)System.Math.Floor(protectStorage);
        }
    }

    public double           ResStorageCount
    {
        get { return m_ResStorageCount; }
        set { m_ResStorageCount = value; }
    }

    /// <summary>
    /// Maximum storage from effects: the flat total scaled by one plus the percentage total. For
    /// example, a flat 50000 with a rate of 0.2 gives 60000.
    /// </summary>
    public double ResStorageCountFromEffectValue
    {
        get
        {
            double totBuffValue = GetBuffEffectValue(GLEnum.BuffEffectType.ResStorageMaxCount);            // 최대 저장량에 영향을 주는 효과치
            double totBuffRevValue = GetBuffEffectValue(GLEnum.BuffEffectType.IncreasingResStorage); // 최대 저장량에 % 수치로 영향을 주는 효과치

            double totCount = totBuffValue * (1 + totBuffRevValue);

            return totCount;
        }
    }

    /// <summary>
    /// Floors the stored capacity and clamps it at zero, so 1234.9 shows as 1234 and a negative
    /// value shows as 0.
    /// </summary>
    public long UIResStorageCount
    {
        get { return ((long)System.Math.Max(System.Math.Floor(m_ResStorageCount), 0)); }
    }
    
    /// <summary>
    /// The current stock is the stored base plus what GetGoldCalcCount returns for the current
    /// server time. The setter replaces the base and stamps the update time together, so a value
    /// read and then written back stores the time-adjusted amount as the new base.
    /// </summary>
    public double           GoldCount
    {
        get { return m_GoldCount + GetGoldCalcCount(GL.Inst.TimeMgr.ServerTime); }
        set 
        {
            m_GoldCount = value;            
            m_GoldCountUpdatedTime = GL.Inst.TimeMgr.ServerTime;
        }
    }

    /// <summary>
    /// Built from the time-adjusted GoldCount, not the raw field, then floored and clamped at zero.
    /// </summary>
    public long UIGoldCount
    {
        get { return ((long)System.Math.Max(System.Math.Floor(this.GoldCount), 0)); }
    }

    /// <summary>
    /// Same base-plus-time pattern as GoldCount, using the food calc and the food timestamp.
    /// </summary>
    public double           FoodCount
    {
        get { return m_FoodCount + GetFoodCalcCount(GL.Inst.TimeMgr.ServerTime); }
        set 
        {
            m_FoodCount = value;
            m_FoodCountUpdatedTime = GL.Inst.TimeMgr.ServerTime;
        }
    }
    
    public long UIFoodCount
    {
        get { return ((long)System.Math.Max(System.Math.Floor(this.FoodCount), 0)); }
    }

    /// <summary>
    /// Same base-plus-time pattern as GoldCount, for wood.
    /// </summary>
    public double           WoodCount
    {
        get { return m_WoodCount + GetWoodCalcCount(GL.Inst.TimeMgr.ServerTime); }
        set 
        {
            m_WoodCount = value;
            m_WoodCountUpdatedTime = GL.Inst.TimeMgr.ServerTime;
        }
    }

    public long UIWoodCount
    {
        get { return ((long)System.Math.Max(System.Math.Floor(this.WoodCount), 0)); }
    }
    
    /// <summary>
    /// Same base-plus-time pattern as GoldCount, for iron.
    /// </summary>
    public double           IronCount
    {
        get { return m_IronCount + GetIronCalcCount(GL.Inst.TimeMgr.ServerTime); }
        set 
        {
            m_IronCount = value;
            m_IronCountUpdatedTime = GL.Inst.TimeMgr.ServerTime;
        }
    }
    
    public long UIIronCount
    {
        get { return ((long)System.Math.Max(System.Math.Floor(this.IronCount), 0)); }
    }

    /// <summary>
    /// Same base-plus-time pattern as GoldCount, for trade goods.
    /// </summary>
    public double GoodsCount
    {
        get
        {
            return m_GoodsCount + GetGoodsCalcCount(GL.Inst.TimeMgr.ServerTime);
        }
        set
        {
            m_GoodsCount = value;
            m_GoodsCountUpdatedTime = GL.Inst.TimeMgr.ServerTime;
        }
    }

    public long UIGoodsCount
    {
        get { return ((long)System.Math.Max(System.Math.Floor(this.GoodsCount), 0)); }
    }

    /// <summary>
    /// Same base-plus-time pattern as GoldCount, for hero drill points.
    /// </summary>
    public double HeroDrillCount
    {
        get { return m_HeroDrillCount + GetHeroDrillCalcCount(GL.Inst.TimeMgr.ServerTime); }
        set 
        {
            m_HeroDrillCount = value;
            m_HeroDrillCountUpdatedTime = GL.Inst.TimeMgr.ServerTime;
        }
    }

    public long UIHeroDrillCount
    {
        get { return ((long)System.Math.Max(System.Math.Floor(this.HeroDrillCount), 0)); }
    }

    /// <summary>
    /// The stored gold rate, which is separate from GoldCountPerHourFromEffectValue; setting one
    /// does not change the other.
    /// </summary>
    public double           GoldCountPerHour
    {
        get { return m_GoldCountPerHour; }
        set { m_GoldCountPerHour = value; }
    }

    public long             UIGoldCountPerHour
    {
        get { return ((long)System.Math.Max(System.Math.Floor(this.GoldCountPerHour), 0)); }
    }

    /// <summary>
    /// Computes the rate for the current lord hero; GetLordHero may return null, and the method
    /// below handles that case.
    /// </summary>
    public double GoldCountPerHourFromEffectValue
    {
        get 
        {
            TerritoryHeroData heroData = GetLordHero();

            return GoldCountPerHourFromEffectValueWithHeroData(heroData);
        }
    }
    /// <summary>
    /// Returns 0 for a shrine. Otherwise the rate is built in three stages that compound: the land
    /// stage, the lord and deployed hero stage, and the item and VIP stage. Each stage adds its
    /// flat amount to the running total and then scales the sum by one plus its rate.
    /// </summary>
    public double GoldCountPerHourFromEffectValueWithHeroData(TerritoryHeroData heroData)
    {
        if (IsShrine)
            return 0;

        // 땅 버프
        double gold = 0.0;
        // Land stage, starting from zero: building and tech gold plus all-resource flat amounts,
        // scaled by their rates. For example, an amount of 100 with a rate of 0.2 gives 120.
        double plusAmount = GetBuffEffectValueBuildingTech(GLEnum.BuffEffectType.MakeResGoldPerHour);
        plusAmount += GetBuffEffectValueBuildingTech(GLEnum.BuffEffectType.MakeResAllPerHour);
        double plusRate  = GetBuffEffectValueBuildingTech(GLEnum.BuffEffectType.IncreasingResGold);
        plusRate  += GetBuffEffectValueBuildingTech(GLEnum.BuffEffectType.IncreasingResAll);
        gold = (gold + plusAmount) * (1.0 + plusRate);

        // 영주 버프
        plusAmount = GetLordItemBuffEffectValue(GLEnum.BuffEffectType.MakeResGoldPerHour, heroData);
        // The gold-specific lord value comes from the lord item buffs, while the all-resource
        // value comes from the general lord buffs. Buffs from deployed heroes add to both the
        // amount and the rate.
        plusAmount += GetBuffEffectValueLord(GLEnum.BuffEffectType.MakeResAllPerHour, heroData);        
        plusAmount += GetBuffEffectValueDeployedHero(GLEnum.BuffEffectType.MakeResGoldPerHour);
        plusAmount += GetBuffEffectValueDeployedHero(GLEnum.BuffEffectType.MakeResAllPerHour);
        plusRate  = GetLordItemBuffEffectValue(GLEnum.BuffEffectType.IncreasingResGold, heroData);
        plusRate  += GetBuffEffectValueLord(GLEnum.BuffEffectType.IncreasingResAll, heroData);
        plusRate  += GetBuffEffectValueDeployedHero(GLEnum.BuffEffectType.IncreasingResGold);
        plusRate  += GetBuffEffectValueDeployedHero(GLEnum.BuffEffectType.IncreasingResAll);
        if(heroData != null)        /// 내정관 추가 증가 내성
        {
            // The hero's domestic increase rate adds to this stage only, and only when a hero is
            // given.
            plusRate += heroData.DomesticIncRate;
        }
        // Continuing the example, a flat 30 and rates of 0.1 + 0.05 give (120 + 30) × 1.15 =
        // 172.5. The flat amount is added before scaling, so it is multiplied too.
        gold = (gold + plusAmount) * (1.0 + plusRate);      

        // 부수 효과
        plusRate = GetItemUsingCount(GLEnum.ShopItemType.IncreasingResGold, false);
        // The final stage has no flat amount. The active gold item count, the territory VIP buff
        // and the account VIP buff are summed as a single rate. UserInfoData must be set here.
        plusRate += GetVIPBuffEffectValue(GLEnum.VIPBuffEffectType.IncreasingResCountPerHour);
        plusRate += m_UserInfoData.GetUserVIPBuffEffectValue(GLEnum.VIPBuffEffectType.IncreasingResCountPerHour);
        // Continuing the example, a total rate of 0.1 gives 172.5 × 1.1 = 189.75.
        gold *= 1.0 + plusRate;

        return gold;
    }

    /// <summary>
    /// The stored food rate, which is separate from the buff-derived
    /// FoodCountPerHourFromEffectValue.
    /// </summary>
    public double FoodCountPerHour
    {
        get { return m_FoodCountPerHour; }
        set { m_FoodCountPerHour = value; }
    }

    /// <summary>
    /// Floored and clamped at zero, so a negative rate shows as 0.
    /// </summary>
    public long UIFoodCountPerHour
    {
        get { return ((long)System.Math.Max(System.Math.Floor(this.FoodCountPerHour), 0)); }
    }

    /// <summary>
    /// Computes the food rate for the current lord hero, which may be null.
    /// </summary>
    public double FoodCountPerHourFromEffectValue
    {
        get
        {
            TerritoryHeroData heroData = GetLordHero();

            return FoodCountPerHourFromEffectValueWithHeroData(heroData);
        }
    }

    /// <summary>
    /// Same three compounding stages as the gold rate, with food-specific buff and item types. A
    /// shrine returns 0.
    /// </summary>
    public double FoodCountPerHourFromEffectValueWithHeroData(TerritoryHeroData heroData)
    {
        if (IsShrine)
            return 0;

        // 땅 버프
        double food = 0.0;
        double plusAmount = GetBuffEffectValueBuildingTech(GLEnum.BuffEffectType.MakeResFoodPerHour);
        plusAmount += GetBuffEffectValueBuildingTech(GLEnum.BuffEffectType.MakeResAllPerHour);
        double plusRate  = GetBuffEffectValueBuildingTech(GLEnum.BuffEffectType.IncreasingResFood);
        plusRate  += GetBuffEffectValueBuildingTech(GLEnum.BuffEffectType.IncreasingResAll);
        // Land stage: food plus all-resource flat amounts, scaled by one plus the combined food
        // and all-resource rate.
        food = (food + plusAmount) * (1.0 + plusRate);

        // 영주 버프
        plusAmount = GetLordItemBuffEffectValue(GLEnum.BuffEffectType.MakeResFoodPerHour, heroData);
        plusAmount += GetBuffEffectValueLord(GLEnum.BuffEffectType.MakeResAllPerHour, heroData);
        plusAmount += GetBuffEffectValueDeployedHero(GLEnum.BuffEffectType.MakeResFoodPerHour);
        plusAmount += GetBuffEffectValueDeployedHero(GLEnum.BuffEffectType.MakeResAllPerHour);
        plusRate  = GetLordItemBuffEffectValue(GLEnum.BuffEffectType.IncreasingResFood, heroData);
        plusRate  += GetBuffEffectValueLord(GLEnum.BuffEffectType.IncreasingResAll, heroData);
        plusRate  += GetBuffEffectValueDeployedHero(GLEnum.BuffEffectType.IncreasingResFood);
        plusRate  += GetBuffEffectValueDeployedHero(GLEnum.BuffEffectType.IncreasingResAll);
        if (heroData != null)        /// 내정관 추가 증가 내성
        {
            plusRate += heroData.DomesticIncRate;
        }
        // Flat lord and deployed hero amounts are added before this stage's rate, so they are also
        // scaled by it.
        food = (food + plusAmount) * (1.0 + plusRate);

        // 부수 효과
        plusRate = GetItemUsingCount(GLEnum.ShopItemType.IncreasingResFood, false);
        plusRate += GetVIPBuffEffectValue(GLEnum.VIPBuffEffectType.IncreasingResCountPerHour);
        plusRate += m_UserInfoData.GetUserVIPBuffEffectValue(GLEnum.VIPBuffEffectType.IncreasingResCountPerHour);
        // The item and VIP rates multiply the whole total; UserInfoData must be set here.
        food *= 1.0 + plusRate;

        return food;
    }

    /// <summary>
    /// The stored wood rate, which is separate from the buff-derived
    /// WoodCountPerHourFromEffectValue.
    /// </summary>
    public double WoodCountPerHour
    {
        get { return m_WoodCountPerHour; }
        set { m_WoodCountPerHour = value; }
    }

    public long UIWoodCountPerHour
    {
        get { return ((long)System.Math.Max(System.Math.Floor(this.WoodCountPerHour), 0)); }
    }

    /// <summary>
    /// Computes the wood rate for the current lord hero, which may be null.
    /// </summary>
    public double WoodCountPerHourFromEffectValue
    {
        get
        {
            TerritoryHeroData heroData = GetLordHero();

            return WoodCountPerHourFromEffectValueWithHeroData (heroData);
        }
    }

    /// <summary>
    /// Same three compounding stages as the gold rate, with wood-specific buff and item types. A
    /// shrine returns 0.
    /// </summary>
    public double WoodCountPerHourFromEffectValueWithHeroData(TerritoryHeroData heroData)
    {
        if (IsShrine)
            return 0;

        // 땅 버프
        double wood = 0.0;
        double plusAmount = GetBuffEffectValueBuildingTech(GLEnum.BuffEffectType.MakeResWoodPerHour);
        plusAmount += GetBuffEffectValueBuildingTech(GLEnum.BuffEffectType.MakeResAllPerHour);
        double plusRate  = GetBuffEffectValueBuildingTech(GLEnum.BuffEffectType.IncreasingResWood);
        plusRate  += GetBuffEffectValueBuildingTech(GLEnum.BuffEffectType.IncreasingResAll);
        wood = (wood + plusAmount) * (1.0 + plusRate);

        // 영주 버프
        plusAmount = GetLordItemBuffEffectValue(GLEnum.BuffEffectType.MakeResWoodPerHour, heroData);
        plusAmount += GetBuffEffectValueLord(GLEnum.BuffEffectType.MakeResAllPerHour, heroData);
        plusAmount += GetBuffEffectValueDeployedHero(GLEnum.BuffEffectType.MakeResWoodPerHour);
        plusAmount += GetBuffEffectValueDeployedHero(GLEnum.BuffEffectType.MakeResAllPerHour);
        plusRate  = GetLordItemBuffEffectValue(GLEnum.BuffEffectType.IncreasingResWood, heroData);
        plusRate  += GetBuffEffectValueLord(GLEnum.BuffEffectType.IncreasingResAll, heroData);
        plusRate  += GetBuffEffectValueDeployedHero(GLEnum.BuffEffectType.IncreasingResWood);
        plusRate  += GetBuffEffectValueDeployedHero(GLEnum.BuffEffectType.IncreasingResAll);
        if (heroData != null)        /// 내정관 추가 증가 내성
        {
            plusRate += heroData.DomesticIncRate;
        }
        // The domestic increase rate is applied only at this stage, so it does not scale the final
        // item and VIP multiplier.
        wood = (wood + plusAmount) * (1.0 + plusRate);

        // 부수 효과
        plusRate = GetItemUsingCount(GLEnum.ShopItemType.IncreasingResWood, false);
        plusRate += GetVIPBuffEffectValue(GLEnum.VIPBuffEffectType.IncreasingResCountPerHour);
        plusRate += m_UserInfoData.GetUserVIPBuffEffectValue(GLEnum.VIPBuffEffectType.IncreasingResCountPerHour);
        // The item and VIP rates multiply the whole total; UserInfoData must be set here.
        wood *= 1.0 + plusRate;

        return wood;
    }

    /// <summary>
    /// The stored iron rate, set from outside; unlike gold, food and wood, no buff-derived
    /// counterpart for it is defined alongside here.
    /// </summary>
    public double IronCountPerHour
    {
        get { return m_IronCountPerHour; }
        set { m_IronCountPerHour = value; }
    }

    /// <summary>
    /// Floored and clamped at zero, like the other UI rates.
    /// </summary>
    public long UIIronCountPerHour
    {
        get { return ((long)System.Math.Max(System.Math.Floor(this.IronCountPerHour), 0)); }
    }
}
