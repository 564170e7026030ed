/*
 * Converts a TerritoryData object to and from the nested Dictionary<string, object> and
 * List<object> shape used for JSON, with the string constants below as the field names.
 * DoJsonSerialize copies scalar fields into one dictionary, then calls the JsonSerialize* helpers,
 * each of which adds one list of per-entry dictionaries under its own key. DoJsonDeserialize reads
 * the same keys back through JsonUtil getters, resolves nested entries through DM.Inst lookups,
 * and passes them to TerritoryData's Add and Set methods. Times travel as strings made by
 * GL.Inst.TimeMgr.DateTimeString and read back with ParseExact. Load order matters: gained items
 * must be present before heroes, whose equipment and inventory look them up.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Holds only constants and static methods. The key strings are the contract between the write and
/// read paths, so changing a key on one side alone makes the other side miss that field.
/// </summary>
public class TerritoryDataSerializer {
    /// <summary>
    /// Top-level territory ID key. KEY_HEROTERRID has the same text, which causes no clash because
    /// hero entries are separate nested dictionaries.
    /// </summary>
    private const string KEY_ID = "TerritoryID";
    /// <summary>
    /// The serializer writes the Name property under this key, while the deserializer stores the
    /// value it finds here into NameValue.
    /// </summary>
    private const string KEY_NAME = "NameValue";
    /// <summary>
    /// World ID and world address are both read back with GetIntValue.
    /// </summary>
    private const string KEY_WID = "WorldID";
    private const string KEY_WADDR = "WorldAddress";

    /// <summary>
    /// Kingdom ID and kingdom address are read back as longs.
    /// </summary>
    private const string KEY_KID = "KingdomID";
    private const string KEY_KADDR = "KingdomAddress";
    /// <summary>
    /// The tax rate is read back with GetFloatValue, not as an integer or a double.
    /// </summary>
    private const string KEY_KTAXRATE = "KingdomTaxRate";
    private const string KEY_KNOTICE = "KingdomNotice";

    /// <summary>
    /// Not used by any method in this class.
    /// </summary>
    private const string KEY_KMESSAGE = "KingdomMessage";

    /// <summary>
    /// The kingdom land ID, type and state are written as enum values cast to int and cast back on
    /// read. Because of this, the numeric values of those enums are part of the stored format.
    /// </summary>
    private const string KEY_KLANDID = "KingdomLandID";
    private const string KEY_KLANDTYPE = "KingdomLandType";
    private const string KEY_KLANDADDRX = "KingdomLandAddrX";
    private const string KEY_KLANDADDRY = "KingdomLandAddrY";
    private const string KEY_KLANDSTATE = "KingdomLandState";
    /// <summary>
    /// The state start time travels as a TimeMgr-formatted string. The duration key next to it
    /// holds a plain long number.
    /// </summary>
    private const string KEY_KLANDSTATESTARTTIME = "StateStartTime";
    private const string KEY_KLANDSTATEDURATIIONTIME = "StateDurationTime";

    // 건설중 건물 큐 용량
    private const string KEY_CONSTRUCTCOUNT = "ConstructionLineCount";
    // 교련중 병력 큐 용량
    private const string KEY_ARMDRILLCOUNT = "ArmUnitDrillLineCount";
    // 연구중 기술 큐 용량
    private const string KEY_RESEARCHCOUNT = "TechResearchLineCount";
    // 거래 중인 물품 창고 용량
    private const string KEY_GOODSSTORAGECOUNT = "TradeGoodsStorageCount";
    // 교련중 영웅 큐 용량
    private const string KEY_HERODRILLSTORAGECOUNT = "HeroDrillStorageCount";
    // 거점 병영 수도 등에 의한 수용력 증가값
    private const string KEY_RESSTORAGECOUNT = "ResStorageCount";
    // 상점거래 금화 총량
    private const string KEY_TOTALTRADEGOLDCOUNT = "TotalTradeGoldCount";

    //보유자원
    private const string KEY_GOLDCOUNT = "GoldCount";
    /// <summary>
    /// Food, wood and iron work like gold. Each count is read as a double and passed to its own
    /// Set*Count method together with the update time stored under its matching key.
    /// </summary>
    private const string KEY_FOODCOUNT = "FoodCount";
    private const string KEY_WOODCOUNT = "WoodCount";
    private const string KEY_IRONCOUNT = "IronCount";
    // 보유상품수
    private const string KEY_GOODSCOUNT = "GoodsCount";
    // 보유 훈련(단련)영웅 수
    private const string KEY_HERODRILLCOUNT = "HeroDrillCount";

    // 자원 생산률 (시간당)
    private const string KEY_GOLDPERHOUR = "GoldCountPerHour";
    /// <summary>
    /// Hourly production rates are written as they are and read back with GetDoubleValue into the
    /// matching PerHour properties.
    /// </summary>
    private const string KEY_FOODPERHOUR = "FoodCountPerHour";
    private const string KEY_WOODPERHOUR = "WoodCountPerHour";
    private const string KEY_IRONPERHOUR = "IronCountPerHour";
    // 상품 생산률 (일당)
    private const string KEY_GOODSPERDAY = "GoodsCountPerDay";
    // 영웅단련 생산률(일당)
    private const string KEY_HERODRILLPERDAY = "HeroDrillCountPerDay";

    /// <summary>
    /// Each count has a matching update-time key. The serializer writes the same current server
    /// time into all six. The deserializer pairs each count with its own time when it calls the
    /// Set*Count methods.
    /// </summary>
    private const string KEY_GOLDCOUNTTIME = "GoldCountUpdatedTime";
    private const string KEY_FOODCOUNTTIME = "FoodCountUpdatedTime";
    private const string KEY_WOODCOUNTTIME = "WoodCountUpdatedTime";
    private const string KEY_IRONCOUNTTIME = "IronCountUpdatedTime";
    private const string KEY_GOODSCOUNTTIME = "GoodsCountUpdatedTime";
    private const string KEY_HERODRILLCOUNTTIME = "HeroDrillCountUpdatedTime";

    // 출사 영웅대기 큐 용량
    private const string KEY_HIREHEROLINECOUNT = "HiringHeroLineCount";
    // 상품 거래신청 큐용량
    private const string KEY_TRADEPOSSIBLECOUNT = "TradePossibleCount";
    // 상품자동거래여부
    private const string KEY_AUTOTRADEFLAG = "ShopItemAutoTradeFlag";
    // 고대신전수
    private const string KEY_SHRINECOUNT = "ShrineCount";
    // 도읍지수
    private const string KEY_CITYCOUNT = "KingdomMarketVilCurrCount";
    // 부락수
    private const string KEY_VILLAGECOUNT = "KingdomVilCurrCount";

    // 최근 배신자 모집신청 참여시간
    private const string KEY_LASTREQFAMILYTIME = "LastRequestedFamilyCreatedTime";

    // 더블 프리미엄 이벤트 리셋 시작시간
    private const string KEY_DOUBLEEVENTFLAGRESETSTARTTIME = "DoubleEventFlagResetStartTime";
    // 개조타겟 지역 ID
    private const string KEY_ATTRTRANSTERRITORYID = "AttrTransTerritoryID";
    // 개조타겟 영웅 ID
    private const string KEY_ATTRTARGETHIREDID = "AttrTargetHiredID";
    // 개조타겟 슬롯 ID
    private const string KEY_ATTRTARGETSLOTID = "AttrTargetSlotID";
    // 개조재료 영웅 ID
    private const string KEY_ATTRTRANSHIREDID = "AttrTransHiredID";
    // 개조재료 슬롯 ID
    private const string KEY_ATTRTRANSSLOTID = "AttrTransSlotID";
    // 거점장 영웅HiredID
    private const string KEY_LORDHEROID = "LordHeroHiredID";
    // 거점장 영웅 선물인사말
    private const string KEY_LORDHEROGREETING = "LordHeroGreeting";
    // 거점장 영웅 업데이트 시간
    private const string KEY_LORDHEROTIME = "LordHeroUpdateTime";
    // 리포트 갱신 시간
    private const string KEY_REPORTUPDATETIME = "ReportUpdateTime";

    // 추방 제한 시간
    private const string KEY_RESTRICTSTARTTIME = "RestrictStartTime";
    
#region KEY-EXT
    // 지역정보리스트
    private const string KEY_LANDLIST = "LandList";
    // 지역ID
    private const string KEY_LANDID = "LandID";
    // 지역분류
    private const string KEY_LANDTYPE = "LandType";
    // 건물유형
    private const string KEY_BUILDINGTYPE = "BuildingType";
    // 건물레벨
    private const string KEY_BUILDINGLEVEL = "BuildingLevel";
    // 건물상태
    private const string KEY_BUILDINGSTATUS = "BuildingStatus";
    // 건축건설시간
    private const string KEY_BUILDSTARTTIME = "BuildStartTime";
    // 건축요청시간
    private const string KEY_BUILDREQTIME = "BuildReqTime";

    // 지역정보총합 리스트
    private const string KEY_TOTALLANDLIST = "TotalLandList";

    // 병력정보리스트
    private const string KEY_ARMUNITLIST = "ArmUnitList";
    // 병력유형
    private const string KEY_ARMUNITTYPE = "UnitType";
    // 병력수
    private const string KEY_ARMUNITCOUNT = "UnitCount";

    // 병력교련정보리스트
    private const string KEY_ARMUNITDRILLLIST = "ArmUnitDrillList";
    // 교련유형
    private const string KEY_DRILLUNITTYPE = "DrillUnitType";
    // 교련수
    private const string KEY_DRILLCOUNT = "DrillCount";
    // 교련상태
    private const string KEY_DRILLSTATUS = "DrillStatus";
    // 교련시작시간
    private const string KEY_DRILLSTARTTIME = "DrillStartTime";
    // 교련
    private const string KEY_DRILLREQTIME = "DrillReqTime";

    // 부상병력정보리스트
    private const string KEY_ARMUNITINJLIST = "ArmUnitInjuredList";
    // 병력유형
    private const string KEY_ARMUNITINJTYPE = "UnitType";
    // 병력수
    private const string KEY_ARMUNITINJCOUNT = "UnitCount";

    // 병력정보총합 리스트
    private const string KEY_TOTALARMUNITLIST = "TotalArmUnitList";
    // 병력유형
    private const string KEY_TOTALARMUNITTYPE = "UnitType";
    // 병력수
    private const string KEY_TOTALARMUNITCOUNT = "UnitCount";

    // 기술레벨정보리스트
    private const string KEY_TECHLEVELLIST = "TechLevelList";
    // 기술유형
    private const string KEY_TECHTYPE = "TechType";
    // 기술레벨
    private const string KEY_TECHLEVEL = "TechLevel";
    // 기술비활성화기능
    private const string KEY_TECHINACTIVEFLAG = "InactiveFlag";

    // 기술연구정보리스트
    private const string KEY_TECHRESEARCHLIST = "TechResearchList";
    // 연구기술유형
    private const string KEY_RESEARCHTYPE = "TechType";
    // 연구상태
    private const string KEY_RESEARCHSTATUS = "ResearchStatus";
    // 연구시작시간
    private const string KEY_RESEARCHSTARTTIME = "ResearchStartTime";
    // 연구시간
    private const string KEY_RESEARCHREQTIME = "ResearchReqTime";

    // 거래정보리스트
    private const string KEY_TRADELIST = "TradeList";
    // 거래ID
    private const string KEY_TRADEID = "TradeID";
    // 송신지역ID
    private const string KEY_TRADESTERRID = "STerritoryID";
    // 수신지역ID
    private const string KEY_TRADERTERRID = "RTerritoryID";
    // 거래상태
    private const string KEY_TRADESTATUS = "TradeStatus";
    // 거래시작시간
    private const string KEY_TRADESTARTTIME = "TradeStartTime";
    // 거래시간
    private const string KEY_TRADEREQTIME = "TradeDurationTime";

    // 영웅치료정보리스트
    private const string KEY_HEALINGLIST = "HeroHealingList";
    // 신청ID
    private const string KEY_HEALINGID = "HeroHealingID";
    // 영웅ID
    private const string KEY_HEALINGHEROID = "HeroID";
    // 치료상태
    private const string KEY_HEALINGSTATUS = "HealingStatus";
    // 치료시작시간
    private const string KEY_HEALINGSTARTTIME = "HealingStartTime";
    // 치료시간
    private const string KEY_HEALINGREQTIME = "HealingReqTime";

    // 영웅출사파견정보리스트
    private const string KEY_DISPATCHLIST = "HeroDispatchList";
    // 출사파견ID
    private const string KEY_DISPATCHID = "DispatchID";
    // 영웅DID
    private const string KEY_DISPATCHHIREDID = "HiredID";
    // 대상영웅지역ID
    private const string KEY_DISPATCHTTID = "TargetTerritoryID";
    // 영웅출사파견시간
    private const string KEY_DISPATCHTIME = "DispatchTime";

    // 아이템사용정보리스트
    private const string KEY_ITEMUSELIST = "ItemUsingList";
    // 아이템사용신청ID
    private const string KEY_ITEMUSEID = "ItemUsingID";
    // 상점아이템ID
    private const string KEY_SHOPITEMID = "ShopItemID";
    // 아이템수
    private const string KEY_ITEMCOUNT = "ItemCount";
    // 사용시작시간
    private const string KEY_ITEMUSESTARTTIME = "UsingStartTime";
    // 사용시간
    private const string KEY_ITEMDURATIONTIME = "DurationTime";

    // 아이템숨김리스트
    private const string KEY_ITEMHIDELIST = "ItemHideList";
    // 아이템 미확인 리스트
    private const string KEY_ITEMUNPROCLIST = "ItemUnprocessedList";

    // 영웅정보리스트
    private const string KEY_HEROLIST = "HeroList";
    // 영웅DID
    private const string KEY_HEROHIREDID = "HiredID";
    // 유저ID
    private const string KEY_HEROUSERID = "UserID";
    // 영웅ID
    private const string KEY_HEROID = "HeroID";
    // 영웅지역ID
    private const string KEY_HEROTERRID = "TerritoryID";
    // 고용시간
    private const string KEY_HEROHIREDTIME = "HiredTime";
    // 레벨
    private const string KEY_HEROLEVEL = "Level";
    // 통솔력증감
    private const string KEY_HEROSTRPL = "StrengthPlus";
    // 무력증감
    private const string KEY_HEROINTPL = "IntelligencePlus";
    // 지력증감
    private const string KEY_HERODEXPL = "DexterityPlus";
    // 민첩증감
    private const string KEY_HEROCONPL = "ConditionPlus";
    // 매력증감
    private const string KEY_HEROCHAPL = "CharmPlus";
    // 활력증감
    private const string KEY_HEROLUCPL = "LuckPlus";
    // 위엄증감
    private const string KEY_HEROLEDPL = "LeadershipPlus";
    // 병법증감
    private const string KEY_HEROSTAPL = "StatesmanshipPlus";
    // 경험치
    private const string KEY_HEROEXP = "ExpPoint";
    // 부상자수
    private const string KEY_HEROHP = "HitPoint";
    // 영웅부대구분
    private const string KEY_HEROHIREDSECTION = "HiredSection";
    // 경험치락사용여부
    private const string KEY_HEROEXPLOCK = "ExpLockFlag";
    // 삭제락사용여부
    private const string KEY_HERODELETELOCK = "DeleteLockFlag";

    // 영웅훈련스킬정보리스트
    private const string KEY_HEROSKILLLIST = "SkillList";
    // 영웅스킬고유ID
    private const string KEY_HEROSKILLUNIQUEID = "HeroSkillID";
    // 영웅스킬ID
    private const string KEY_HEROSKILLID = "SkillID";
    // 영웅스킬슬롯번호
    private const string KEY_HEROSKILLSLOTID = "SlotID";
    // 영웅훈련레벨
    private const string KEY_HEROSKILLLEVEL = "HeroLevel";
    // 영웅훈련시간
    private const string KEY_HEROSKILLTIME = "SkillStartTime";

    // 영웅부대정보리스트
    private const string KEY_HEROARMUNITLIST = "ArmUnitList";
    // 병력유형
    private const string KEY_HEROARMUNITTYPE = "UnitType";
    // 병력수
    private const string KEY_HEROARMUNITCOUNT = "UnitCount";

    // 영웅부대 리스트
    private const string KEY_HEROCORPSLIST = "HeroCorpsList";

    // 영웅스킬알림리스트
    private const string KEY_HEROSKILLNOTIFYLIST = "HeroSkillNotifyList";
    // 스킬알림ID
    private const string KEY_SKILLNOTIFYID = "SkillNotifyID";
    // 스킬알림레벨
    private const string KEY_SKILLHEROLEVEL = "HeroLevel";

    // 영웅신전활동정보리스트
    private const string KEY_HEROSHRINEEXPLIST = "HeroShrineExpList";
    // 고대신전탐사정보ID
    private const string KEY_EXPLORATIONID = "ExplorationID";
    // 영웅DID
    private const string KEY_EXPHEROHIREDID = "HeroHiredID";
    // 탐사상태
    private const string KEY_EXPSTATUS = "ExplorationStatus";
    // 탐사종료시간
    private const string KEY_EXPENDTIME = "EndTime";

    // 순찰대장영웅의 HiredID
    private const string KEY_PATROLMASTERHIREDID = "PatrolMasterHiredID";
    // 순찰대장영웅의 출격시간
    private const string KEY_PATROLMASTERDEPLOYTIME = "PatrolMasterDeployTime";
    // 순찰영웅리스트
    private const string KEY_PATROLLIST = "PatrolList";

    // 훈련소영웅HID
    private const string KEY_TRAININGHIREDID = "TrainingHiredID";
    // 훈련소영웅출격시간
    private const string KEY_TRAININGDEPLOYTIME = "TrainingDeployTime";

    //아이템획득정보리스트
    private const string KEY_ITEMGAINEDLIST = "ItemGainedList";
    //아이템보관정보리스트
    private const string KEY_ITEMSTORAGELIST = "ItemStorageList";

    //영웅부착아이템리스트
    private const string KEY_HEROITEMLIST = "ItemList";
    //영웅보유아이템리스트
    private const string KEY_HEROINVENLIST = "InvenList";
    //영웅겸착아이템데이터ID
    private const string KEY_HEROITEMID = "HeroItemID";
    //아이템획득데이터ID
    private const string KEY_ITEMGAINEDID = "ItemGainedID";
    //아이템강화수치
    private const string KEY_ITEMENCHANTVALUE = "EnchantValue";
    //아이템심해방사완료여부
    private const string KEY_ITEMSTATE = "ItemState";
    //아이템슬롯ID
    private const string KEY_SLOTID = "SlotID";
    //영웅보유아이템데이터ID
    private const string KEY_HEROINVENID = "HeroInvenID";
    
    //아이템보관데이터ID
    private const string KEY_ITEMSTORAGEID = "ItemStorageID";
    //아이템ID
    private const string KEY_ITEMID = "ItemID";
    
    //부대ID
    private const string KEY_CORPSID = "CorpsID";
    //부대깃발ID
    private const string KEY_CORPSFLAGID = "CorpsFlagID";
    //부대영웅여부
    private const string KEY_CORPSMASTERFLAG = "CorpsMasterFlag";
    //출격 태워진 시간
    private const string KEY_DEPLOYTIME = "DeployTime";

    // 일일보상시간
    private const string KEY_PRESENTCOUNT = "PresentCount";
    // 출정 사령부 리포트 수
    private const string KEY_DEPLOYREPORTCOUNT = "DeployReportCount";
    // 순찰 사령부 리포트 수
    private const string KEY_PATROLREPORTCOUNT = "PatrolReportCount";
#endregion

    /// <summary>
    /// Has no state to set up. Every member is static, so callers use the class through its type
    /// and never need an instance.
    /// </summary>
    public TerritoryDataSerializer() {

    }

    /// <summary>
    /// Json 직렬화
    /// </summary>
    public static Dictionary<string, object> DoJsonSerialize(TerritoryData territoryData) {
        // Created fresh on each call. Dictionary.Add throws on a key that is already present, so
        // every key written at this level, including those added by the helpers, must be distinct.
        Dictionary<string, object> dataDict = new Dictionary<string, object>();
        dataDict.Add(KEY_ID, territoryData.TerritoryID);
        dataDict.Add(KEY_NAME, territoryData.Name);
        dataDict.Add(KEY_WID, territoryData.WorldID);
        dataDict.Add(KEY_WADDR, territoryData.WorldAddress);

        dataDict.Add(KEY_KID, territoryData.KingdomID);
        dataDict.Add(KEY_KADDR, territoryData.KingdomAddress);
        dataDict.Add(KEY_KTAXRATE, territoryData.KingdomTaxRate);
        dataDict.Add(KEY_KNOTICE, territoryData.KingdomNotice);

        // Enum values are stored as ints. The matching reads in DoJsonDeserialize cast them back
        // to GLEnum.KingdomLandIndex, KingdomLandType and KingdomLandState.
        dataDict.Add(KEY_KLANDID, (int)territoryData.KingdomLandID);
        dataDict.Add(KEY_KLANDTYPE, (int)territoryData.KingdomLandType);
        dataDict.Add(KEY_KLANDADDRX, territoryData.KingdomLandAddrX);
        dataDict.Add(KEY_KLANDADDRY, territoryData.KingdomLandAddrY);
        dataDict.Add(KEY_KLANDSTATE, (int)territoryData.KingdomLandState);
        // Converted with TimeMgr.DateTimeString so that TimeMgr.ParseExact in DoJsonDeserialize
        // can turn the string back into a time.
        dataDict.Add(KEY_KLANDSTATESTARTTIME, GL.Inst.TimeMgr.DateTimeString(territoryData.StateStartTime));
        dataDict.Add(KEY_KLANDSTATEDURATIIONTIME, territoryData.StateDurationTime);

        // 건설중 건물 큐 용량
        dataDict.Add(KEY_CONSTRUCTCOUNT, territoryData.ConstructionLineCount);
        // 교련중 병력 큐 용량
        dataDict.Add(KEY_ARMDRILLCOUNT, territoryData.ArmUnitDrillLineCount);
        // 연구중 기술 큐 용량
        dataDict.Add(KEY_RESEARCHCOUNT, territoryData.TechResearchLineCount);
        // 거래 중인 물품 창고 용량
        dataDict.Add(KEY_GOODSSTORAGECOUNT, territoryData.TradeGoodsStorageCount);
        // 교련중 영웅 큐 용량
        dataDict.Add(KEY_HERODRILLSTORAGECOUNT, territoryData.HeroDrillStorageCount);
        // 거점 병영 수도 등에 의한 수용력 증가값
        dataDict.Add(KEY_RESSTORAGECOUNT, territoryData.ResStorageCount);

        // 자원 / 상품 반영 갱신 처리
        territoryData.GoldCount = territoryData.GoldCount;
        // Each count, starting with GoldCount above, is assigned to itself. This runs the
        // property's getter and then its setter, so whatever those accessors do happens here. It
        // happens before the values below are copied out and stamped with the current server time.
        territoryData.FoodCount = territoryData.FoodCount;
        territoryData.WoodCount = territoryData.WoodCount;
        territoryData.IronCount = territoryData.IronCount;
        territoryData.GoodsCount = territoryData.GoodsCount;
        territoryData.HeroDrillCount = territoryData.HeroDrillCount;

        //보유자원
        dataDict.Add(KEY_GOLDCOUNT, territoryData.GoldCount);
        // Copied after the self-assignments, so the stored values are whatever the setters left.
        // HeroDrillCount and GoodsCount go through the same step as the four resources.
        dataDict.Add(KEY_FOODCOUNT, territoryData.FoodCount);
        dataDict.Add(KEY_WOODCOUNT, territoryData.WoodCount);
        dataDict.Add(KEY_IRONCOUNT, territoryData.IronCount);
        dataDict.Add(KEY_GOODSCOUNT, territoryData.GoodsCount);
        dataDict.Add(KEY_HERODRILLCOUNT, territoryData.HeroDrillCount);
        // 자원 사용 갱신 시간
        string sNowTime = GL.Inst.TimeMgr.DateTimeString(GL.Inst.TimeMgr.ServerTime);
        // sNowTime is formatted once and reused, so all six update times carry one identical
        // instant. For example, a save made at instant T writes T under every resource's
        // update-time key, even if each count changed at a different moment.
        dataDict.Add(KEY_GOLDCOUNTTIME, sNowTime);
        dataDict.Add(KEY_FOODCOUNTTIME, sNowTime);
        dataDict.Add(KEY_WOODCOUNTTIME, sNowTime);
        dataDict.Add(KEY_IRONCOUNTTIME, sNowTime);
        dataDict.Add(KEY_GOODSCOUNTTIME, sNowTime);
        dataDict.Add(KEY_HERODRILLCOUNTTIME, sNowTime);

        // 자원 생산률 (시간당)
        dataDict.Add(KEY_GOLDPERHOUR, territoryData.GoldCountPerHour);
        // Food, wood and iron rates sit beside gold's rate under their own PerHour keys.
        dataDict.Add(KEY_FOODPERHOUR, territoryData.FoodCountPerHour);
        dataDict.Add(KEY_WOODPERHOUR, territoryData.WoodCountPerHour);
        dataDict.Add(KEY_IRONPERHOUR, territoryData.IronCountPerHour);
        // 상품/ 영웅단련 생산률 (일당)
        dataDict.Add(KEY_GOODSPERDAY, territoryData.GoodsCountPerDay);
        // Hero drill production is written with the goods rate because both use per-day keys
        // rather than per-hour keys.
        dataDict.Add(KEY_HERODRILLPERDAY, territoryData.HeroDrillCountPerDay);

        // 출사 영웅대기 큐 용량
        dataDict.Add(KEY_HIREHEROLINECOUNT, territoryData.HiringHeroLineCount);
        // 상품 거래신청 큐용량
        dataDict.Add(KEY_TRADEPOSSIBLECOUNT, territoryData.TradePossibleCount);
        // 상품자동거래여부
        dataDict.Add(KEY_AUTOTRADEFLAG, territoryData.AutoTradeFlag);
        // 고대신전수
        dataDict.Add(KEY_SHRINECOUNT, territoryData.ShrineCount);
        // 도읍지수
        dataDict.Add(KEY_CITYCOUNT, territoryData.CityCount);
        // 부락수
        dataDict.Add(KEY_VILLAGECOUNT, territoryData.VilCount);

        // 최근 배신자 모집신청 참여시간
        dataDict.Add(KEY_LASTREQFAMILYTIME, GL.Inst.TimeMgr.DateTimeString(territoryData.LastReqFamilyTime));

        // 더블 프리미엄 이벤트 리셋 시작시간
        dataDict.Add(KEY_DOUBLEEVENTFLAGRESETSTARTTIME, GL.Inst.TimeMgr.DateTimeString(territoryData.DoubleEventFlagResetStartTime));
        // 개조타켓 지역ID
        dataDict.Add(KEY_ATTRTRANSTERRITORYID, territoryData.AttrTransTerritoryID);
        // 개조타켓 영웅ID
        dataDict.Add(KEY_ATTRTARGETHIREDID, territoryData.AttrTargetHiredID);
        // 개조타켓 슬롯ID
        dataDict.Add(KEY_ATTRTARGETSLOTID, territoryData.AttrTargetSlotID);
        // 개조재료 영웅ID
        dataDict.Add(KEY_ATTRTRANSHIREDID, territoryData.AttrTransHiredID);
        // 개조재료 슬롯ID
        dataDict.Add(KEY_ATTRTRANSSLOTID, territoryData.AttrTransSlotID);
        // 거점장 영웅HiredID
        dataDict.Add(KEY_LORDHEROID, territoryData.LordHeroHiredID);
        // 거점장 영웅 선물인사말
        dataDict.Add(KEY_LORDHEROGREETING, territoryData.LordHeroGreeting);
        // 거점장 영웅 업데이트 시간
        dataDict.Add(KEY_LORDHEROTIME, GL.Inst.TimeMgr.DateTimeString(territoryData.LordHeroUpdateTime));

        // 추방 제한 시간
        dataDict.Add(KEY_RESTRICTSTARTTIME, GL.Inst.TimeMgr.DateTimeString(territoryData.RestrictStartTime));

        // Each helper appends one list under a key of its own. Because the keys differ, their
        // order does not change the result. Calling any helper a second time on the same
        // dictionary throws, since Add rejects an existing key.
        JsonSerializeLandData(dataDict, territoryData);
        JsonSerializeArmUnitData(dataDict, territoryData);
        JsonSerializeArmUnitDrillData(dataDict, territoryData);
        JsonSerializeArmUnitInjuredData(dataDict, territoryData);
        JsonSerializeTechLevelData(dataDict, territoryData);
        JsonSerializeTechResearchData(dataDict, territoryData);
        JsonSerializeTradeData(dataDict, territoryData);
        JsonSerializeHeroHealingData(dataDict, territoryData);
        JsonSerializeTerritoryHeroData(dataDict, territoryData);
        JsonSerializeDispatchHeroData(dataDict, territoryData);
        JsonSerializeItemUsingData(dataDict, territoryData);
        JsonSerializeHeroSkillNotifyData(dataDict, territoryData);
        // The caller receives the finished dictionary. The only change made to territoryData is
        // the self-assignment of the counts above.
        return dataDict;
    }

    /// <summary>
    /// JSON 역직렬화 
    /// </summary>
    public static TerritoryData DoJsonDeserialize(Dictionary<string, object> dataDict) {
        // Starts from a new TerritoryData and delegates to the overload below. The result
        // therefore holds what dataDict supplies plus the new object's defaults.
        TerritoryData territoryData = new TerritoryData();
        // Returns the instance that the overload filled, which is the one created just above.
        return DoJsonDeserialize(territoryData, dataDict);
    }


    /// <summary>
    /// JSON 역직렬화 
    /// </summary>
    public static TerritoryData DoJsonDeserialize(TerritoryData territoryData, Dictionary<string, object> dataDict) {
        // Fills the given territoryData in place and returns that same instance. Scalar fields are
        // overwritten. Most list loaders called at the end add to the existing collections, and
        // only the total army units, hero corps and patrol loaders clear first.
        territoryData.TerritoryID = JsonUtil.GetLongValue(dataDict, KEY_ID);
        territoryData.NameValue = JsonUtil.GetStringValue(dataDict, KEY_NAME);
        // World fields are read as ints, while the territory and kingdom IDs around them are read
        // as longs.
        territoryData.WorldID = JsonUtil.GetIntValue(dataDict, KEY_WID);
        territoryData.WorldAddress = JsonUtil.GetIntValue(dataDict, KEY_WADDR);

        // Kingdom ID and address are read as longs.
        territoryData.KingdomID = JsonUtil.GetLongValue(dataDict, KEY_KID);
        territoryData.KingdomAddress = JsonUtil.GetLongValue(dataDict, KEY_KADDR);

        // Read as a float to match the type of KingdomTaxRate.
        territoryData.KingdomTaxRate = JsonUtil.GetFloatValue(dataDict, KEY_KTAXRATE);
        territoryData.KingdomNotice = JsonUtil.GetStringValue(dataDict, KEY_KNOTICE);
        // The ints read here are cast straight to their enums. A C# enum cast does not check
        // range, so a number with no matching member is kept without error.
        territoryData.KingdomLandID = (GLEnum.KingdomLandIndex)JsonUtil.GetIntValue(dataDict, KEY_KLANDID);
        territoryData.KingdomLandType = (GLEnum.KingdomLandType)JsonUtil.GetIntValue(dataDict, KEY_KLANDTYPE);
        territoryData.KingdomLandAddrX = JsonUtil.GetIntValue(dataDict, KEY_KLANDADDRX);
        territoryData.KingdomLandAddrY = JsonUtil.GetIntValue(dataDict, KEY_KLANDADDRY);
        territoryData.KingdomLandState = (GLEnum.KingdomLandState)JsonUtil.GetIntValue(dataDict, KEY_KLANDSTATE);
        // The stored string goes through TimeMgr.ParseExact, the counterpart of the DateTimeString
        // call used when writing.
        territoryData.StateStartTime = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(dataDict, KEY_KLANDSTATESTARTTIME));
        // The duration is a plain long with no time parsing, matching how the serializer writes
        // it.
        territoryData.StateDurationTime = JsonUtil.GetLongValue(dataDict, KEY_KLANDSTATEDURATIIONTIME);

        // 건설중 건물 큐 용량
        territoryData.ConstructionLineCount = JsonUtil.GetIntValue(dataDict, KEY_CONSTRUCTCOUNT);
        // 교련중 병력 큐 용량
        territoryData.ArmUnitDrillLineCount = JsonUtil.GetIntValue(dataDict, KEY_ARMDRILLCOUNT);
        // 연구중 기술 큐 용량
        territoryData.TechResearchLineCount = JsonUtil.GetIntValue(dataDict, KEY_RESEARCHCOUNT);
        // 거래 중인 물품 창고 용량
        territoryData.TradeGoodsStorageCount = JsonUtil.GetIntValue(dataDict, KEY_GOODSSTORAGECOUNT);
        // 교련중 영웅 큐 용량
        territoryData.HeroDrillStorageCount = JsonUtil.GetIntValue(dataDict, KEY_HERODRILLSTORAGECOUNT);
        // Unlike the int capacities above it, this value is read with GetDoubleValue.
        territoryData.ResStorageCount = JsonUtil.GetDoubleValue(dataDict, KEY_RESSTORAGECOUNT);
        // 상점거래 금화 총량
        territoryData.TotalTradeGoldCount = JsonUtil.GetLongValue(dataDict, KEY_TOTALTRADEGOLDCOUNT);

        // fValue and sUpateTime are reused for each resource below. Every count is paired with its
        // own update time and passed to a Set method rather than assigned directly, so the setter
        // gets both the amount and when it was stored.
        double fValue = 0;
        string sUpateTime = string.Empty;

        // For example, GoldCount 1500.5 with update string S results in SetGoldCount(1500.5,
        // ParseExact(S)).
        fValue = JsonUtil.GetDoubleValue(dataDict, KEY_GOLDCOUNT);
        sUpateTime = JsonUtil.GetStringValue(dataDict, KEY_GOLDCOUNTTIME);
        territoryData.SetGoldCount(fValue, GL.Inst.TimeMgr.ParseExact(sUpateTime));

        // Food follows the same read-count, read-time, set pattern as gold.
        fValue = JsonUtil.GetDoubleValue(dataDict, KEY_FOODCOUNT);
        sUpateTime = JsonUtil.GetStringValue(dataDict, KEY_FOODCOUNTTIME);
        territoryData.SetFoodCount(fValue, GL.Inst.TimeMgr.ParseExact(sUpateTime));

        // Wood follows the same pattern.
        fValue = JsonUtil.GetDoubleValue(dataDict, KEY_WOODCOUNT);
        sUpateTime = JsonUtil.GetStringValue(dataDict, KEY_WOODCOUNTTIME);
        territoryData.SetWoodCount(fValue, GL.Inst.TimeMgr.ParseExact(sUpateTime));

        // Iron follows the same pattern.
        fValue = JsonUtil.GetDoubleValue(dataDict, KEY_IRONCOUNT);
        sUpateTime = JsonUtil.GetStringValue(dataDict, KEY_IRONCOUNTTIME);
        territoryData.SetIronCount(fValue, GL.Inst.TimeMgr.ParseExact(sUpateTime));

        // Goods use the same pairing of count and update time as the resources.
        fValue = JsonUtil.GetDoubleValue(dataDict, KEY_GOODSCOUNT);
        sUpateTime = JsonUtil.GetStringValue(dataDict, KEY_GOODSCOUNTTIME);
        territoryData.SetGoodsCount(fValue, GL.Inst.TimeMgr.ParseExact(sUpateTime));

        // The hero drill count uses the same pairing.
        fValue = JsonUtil.GetDoubleValue(dataDict, KEY_HERODRILLCOUNT);
        sUpateTime = JsonUtil.GetStringValue(dataDict, KEY_HERODRILLCOUNTTIME);
        // This is the last count-and-time pair. After it, sUpateTime is no longer used.
        territoryData.SetHeroDrillCount(fValue, GL.Inst.TimeMgr.ParseExact(sUpateTime));

        // 자원 생산률 (시간당)
        territoryData.GoldCountPerHour = JsonUtil.GetDoubleValue(dataDict, KEY_GOLDPERHOUR);
        // Rates are read back as doubles into the same properties the serializer wrote from.
        territoryData.FoodCountPerHour = JsonUtil.GetDoubleValue(dataDict, KEY_FOODPERHOUR);
        territoryData.WoodCountPerHour = JsonUtil.GetDoubleValue(dataDict, KEY_WOODPERHOUR);
        territoryData.IronCountPerHour = JsonUtil.GetDoubleValue(dataDict, KEY_IRONPERHOUR);
        // 상품/영웅단련 생산률 (일당)
        territoryData.GoodsCountPerDay = JsonUtil.GetDoubleValue(dataDict, KEY_GOODSPERDAY);
        // The two per-day rates are read just like the hourly ones.
        territoryData.HeroDrillCountPerDay = JsonUtil.GetDoubleValue(dataDict, KEY_HERODRILLPERDAY);

        // 출사 영웅대기 큐 용량
        territoryData.HiringHeroLineCount = JsonUtil.GetIntValue(dataDict, KEY_HIREHEROLINECOUNT);
        // 상품 거래신청 큐용량
        territoryData.TradePossibleCount = JsonUtil.GetIntValue(dataDict, KEY_TRADEPOSSIBLECOUNT);
        // 상품자동거래여부
        territoryData.AutoTradeFlag = JsonUtil.GetIntValue(dataDict, KEY_AUTOTRADEFLAG) > 0;
        // 고대신전수
        territoryData.ShrineCount = JsonUtil.GetIntValue(dataDict, KEY_SHRINECOUNT);
        // 도읍지수
        territoryData.CityCount = JsonUtil.GetIntValue(dataDict, KEY_CITYCOUNT);
        // 부락수
        territoryData.VilCount = JsonUtil.GetIntValue(dataDict, KEY_VILLAGECOUNT);

        // 최근 배신자 모집신청 참여시간
        territoryData.LastReqFamilyTime = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(dataDict, KEY_LASTREQFAMILYTIME));

        // 더블 프리미엄 이벤트 리셋 시작시간
        territoryData.DoubleEventFlagResetStartTime = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(dataDict, KEY_DOUBLEEVENTFLAGRESETSTARTTIME));

        // 개조타켓 지역ID
        territoryData.AttrTransTerritoryID = JsonUtil.GetLongValue(dataDict, KEY_ATTRTRANSTERRITORYID);
        // 개조타켓 영웅ID
        territoryData.AttrTargetHiredID = JsonUtil.GetLongValue(dataDict, KEY_ATTRTARGETHIREDID);
        // 개조타켓 슬롯ID
        territoryData.AttrTargetSlotID = JsonUtil.GetIntValue(dataDict, KEY_ATTRTARGETSLOTID);
        // 개조재료 영웅ID
        territoryData.AttrTransHiredID = JsonUtil.GetLongValue(dataDict, KEY_ATTRTRANSHIREDID);
        // 개조재료 슬롯ID
        territoryData.AttrTransSlotID = JsonUtil.GetIntValue(dataDict, KEY_ATTRTRANSSLOTID);
        // 거점장 영웅HiredID
        territoryData.LordHeroHiredID = JsonUtil.GetLongValue(dataDict, KEY_LORDHEROID);
        // 거점장 영웅 선물인삿말
        territoryData.LordHeroGreeting = JsonUtil.GetStringValue(dataDict, KEY_LORDHEROGREETING);
        // 거점장 영웅 업데이트 시간
        territoryData.LordHeroUpdateTime = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(dataDict, KEY_LORDHEROTIME));

        // 리포트 갱신 시간
        territoryData.ReportUpdateTime = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(dataDict, KEY_REPORTUPDATETIME));

        // 추방 제한 시간
        territoryData.RestrictStartTime = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(dataDict, KEY_RESTRICTSTARTTIME));

        // List loaders run in this order. Each adds its entries to territoryData.
        JsonDeserializeLandData(dataDict, territoryData);
        // Total land entries go into their own collection through AddTotalLandData, separate from
        // the land entries loaded just before.
        JsonDeserializeTotalLandData(dataDict, territoryData);
        JsonDeserializeArmUnitData(dataDict, territoryData);
        JsonDeserializeArmUnitDrillData(dataDict, territoryData);
        JsonDeserializeArmUnitInjuredData(dataDict, territoryData);
        // This call resets the total army counts before reading, unlike the two army loaders
        // before it.
        JsonDeserializeTotalArmUnitData(dataDict, territoryData);
        JsonDeserializeTechLevelData(dataDict, territoryData);
        JsonDeserializeTechResearchData(dataDict, territoryData);
        JsonDeserializeTradeData(dataDict, territoryData);
        JsonDeserializeHeroHealingData(dataDict, territoryData);
        // Hero corps are cleared and rebuilt inside this call.
        JsonDeserializeTerritoryHeroCorpsData(dataDict, territoryData);
        JsonDeserializeDispatchHeroData(dataDict, territoryData);
        JsonDeserializeItemUsingData(dataDict, territoryData);
        // Hidden-item and unprocessed-item lists expect each element to be a number boxed as long.
        JsonDeserializeItemHideData(dataDict, territoryData);
        JsonDeserializeItemUnprocessData(dataDict, territoryData);
        JsonDeserializeHeroSkillNotifyData(dataDict, territoryData);
        JsonDeserializeHeroShrineExpData(dataDict, territoryData);
        // Must run before JsonDeserializeTerritoryHeroData, which is called at the end. Hero
        // equipment and inventory entries look up their gained-item record by ID, and an entry is
        // dropped with a warning when that record is missing.
        JsonDeserializeGainedItemData(dataDict, territoryData);
        JsonDeserializeStorageItemData(dataDict, territoryData);
        // Patrol data is cleared and rebuilt here, including the patrol master fields.
        JsonDeserializeHeroPatrolData(dataDict, territoryData);
        JsonDeserializeTrainingHeroData(dataDict, territoryData);

        // Reads the present count and the report counts from top-level keys.
        JsonDeserializeReportData(dataDict, territoryData);
        // Called last so that gained-item records already exist. It also invokes
        // HeroCountUpdatedCallBack, so any listener sees a territory with every other list already
        // loaded.
        JsonDeserializeTerritoryHeroData(dataDict, territoryData);

        // The returned object is the argument passed in, now filled.
        return territoryData;
    }

    /// <summary>
    /// Writes one dictionary per land entry under LandList. Enums are stored as ints, start times
    /// as TimeMgr strings and request times as plain numbers.
    /// </summary>
    public static void JsonSerializeLandData(Dictionary<string, object> dataDict, TerritoryData territoryData) {
        List<object> dsDataList = new List<object>();

        Dictionary<string, object> objDict = null;

        List<TerritoryData.LandData> landList = territoryData.GetLandDataList();
        foreach (TerritoryData.LandData objData in landList) {
            objDict = new Dictionary<string, object>();
            objDict.Add(KEY_LANDID, (int)objData.LandIndex);
            objDict.Add(KEY_LANDTYPE, (int)objData.LandType);
            // A land entry with no Building is written with building type -1. On reading,
            // JsonDeserializeLandData sets a null Building only for BuildingType.None and passes
            // any other value to DM.Inst.GetBuildingData.
            objDict.Add(KEY_BUILDINGTYPE, (objData.Building == null) ? -1 : (int)objData.Building.BuildingType);
            objDict.Add(KEY_BUILDINGLEVEL, objData.BuildingLevel);
            objDict.Add(KEY_BUILDINGSTATUS, (int)objData.BuildingStatus);
            // The build start time is formatted like every other time in this class, so the
            // reader's ParseExact can take it.
            objDict.Add(KEY_BUILDSTARTTIME, GL.Inst.TimeMgr.DateTimeString(objData.BuildStartTime));
            objDict.Add(KEY_BUILDREQTIME, objData.BuildReqTime);
            dsDataList.Add(objDict);
        }
        // The list is added even when there are no land entries, so LandList is present as an
        // empty list rather than absent. Every JsonSerialize* helper below follows the same rule.
        dataDict.Add(KEY_LANDLIST, dsDataList);
    }

    /// <summary>
    /// Stores army units as type-and-count pairs, asking the territory for each type's count
    /// through GetArmUnitCount instead of reading stored entries.
    /// </summary>
    public static void JsonSerializeArmUnitData(Dictionary<string, object> dataDict, TerritoryData territoryData) {
        List<object> dsDataList = new List<object>();

        Dictionary<string, object> objDict = null;

        List<int> typeList = territoryData.GetArmUnitTypeList();
        // The count is a long, and JsonDeserializeArmUnitData reads it back with GetLongValue.
        long unitCount = 0;
        foreach (int type in typeList) {
            unitCount = territoryData.GetArmUnitCount(type);
            objDict = new Dictionary<string, object>();
            objDict.Add(KEY_ARMUNITTYPE, type);
            objDict.Add(KEY_ARMUNITCOUNT, unitCount);
            dsDataList.Add(objDict);
        }
        dataDict.Add(KEY_ARMUNITLIST, dsDataList);
    }

    /// <summary>
    /// Each drill entry stores the unit type taken from its UnitData, so the reader can get the
    /// unit data back through DM.Inst.GetArmUnitData.
    /// </summary>
    public static void JsonSerializeArmUnitDrillData(Dictionary<string, object> dataDict, TerritoryData territoryData) {
        List<object> dsDataList = new List<object>();

        Dictionary<string, object> objDict = null;

        List<TerritoryData.ArmUnitDrillData> drillList = territoryData.GetArmUnitDrillDataList();
        foreach (TerritoryData.ArmUnitDrillData objData in drillList) {
            objDict = new Dictionary<string, object>();
            // UnitData must be non-null here, because its UnitType is read directly.
            objDict.Add(KEY_DRILLUNITTYPE, objData.UnitData.UnitType);
            objDict.Add(KEY_DRILLCOUNT, objData.DrillCount);
            objDict.Add(KEY_DRILLSTATUS, (int)objData.DrillStatus);
            // The drill start time is a TimeMgr string, and the required time beside it stays
            // numeric.
            objDict.Add(KEY_DRILLSTARTTIME, GL.Inst.TimeMgr.DateTimeString(objData.DrillStartTime));
            objDict.Add(KEY_DRILLREQTIME, objData.DrillReqTime);
            dsDataList.Add(objDict);
        }
        dataDict.Add(KEY_ARMUNITDRILLLIST, dsDataList);
    }

    /// <summary>
    /// Same type-and-count shape as the healthy army list, but the counts come from
    /// GetArmUnitInjuredCount and are stored under ArmUnitInjuredList.
    /// </summary>
    public static void JsonSerializeArmUnitInjuredData(Dictionary<string, object> dataDict, TerritoryData territoryData) {
        List<object> dsDataList = new List<object>();

        Dictionary<string, object> objDict = null;

        List<int> typeList = territoryData.GetArmUnitInjuredTypeList();
        long unitCount = 0;
        foreach (int type in typeList) {
            unitCount = territoryData.GetArmUnitInjuredCount(type);
            objDict = new Dictionary<string, object>();
            objDict.Add(KEY_ARMUNITINJTYPE, type);
            objDict.Add(KEY_ARMUNITINJCOUNT, unitCount);
            dsDataList.Add(objDict);
        }
        dataDict.Add(KEY_ARMUNITINJLIST, dsDataList);
    }

    /// <summary>
    /// Pairs each technology type from GetTechnologyList with its current level from
    /// GetTechnologyLevel.
    /// </summary>
    public static void JsonSerializeTechLevelData(Dictionary<string, object> dataDict, TerritoryData territoryData) {
        List<object> dsDataList = new List<object>();

        Dictionary<string, object> objDict = null;

        List<int> typeList = territoryData.GetTechnologyList();
        int techLevel = 0;
        foreach (int type in typeList) {
            techLevel = territoryData.GetTechnologyLevel(type);
            objDict = new Dictionary<string, object>();
            objDict.Add(KEY_TECHTYPE, type);
            objDict.Add(KEY_TECHLEVEL, techLevel);
            dsDataList.Add(objDict);
        }
        dataDict.Add(KEY_TECHLEVELLIST, dsDataList);
    }

    /// <summary>
    /// Written under the TechType key through KEY_RESEARCHTYPE. The reader uses KEY_TECHTYPE, which
    /// holds the same text, so the two constants must keep equal values.
    /// </summary>
    public static void JsonSerializeTechResearchData(Dictionary<string, object> dataDict, TerritoryData territoryData) {
        List<object> dsDataList = new List<object>();

        Dictionary<string, object> objDict = null;

        List<TerritoryData.TechResearchData> researchList = territoryData.GetResearchDataList();
        foreach (TerritoryData.TechResearchData objData in researchList) {
            objDict = new Dictionary<string, object>();
            // TechData must be non-null, because its TechType is read directly.
            objDict.Add(KEY_RESEARCHTYPE, objData.TechData.TechType);
            objDict.Add(KEY_RESEARCHSTATUS, (int)objData.ResearchStatus);
            objDict.Add(KEY_RESEARCHSTARTTIME, GL.Inst.TimeMgr.DateTimeString(objData.ResearchStartTime));
            objDict.Add(KEY_RESEARCHREQTIME, objData.ResearchReqTime);
            dsDataList.Add(objDict);
        }
        dataDict.Add(KEY_TECHRESEARCHLIST, dsDataList);
    }

    /// <summary>
    /// Writes the list from GetNeighborTradeDataList. Each entry keeps the sender and receiver
    /// territory IDs and the status as an int.
    /// </summary>
    public static void JsonSerializeTradeData(Dictionary<string, object> dataDict, TerritoryData territoryData) {
        List<object> dsDataList = new List<object>();

        Dictionary<string, object> objDict = null;

        List<TerritoryData.TradeData> tradeList = territoryData.GetNeighborTradeDataList();
        foreach (TerritoryData.TradeData objData in tradeList) {
            objDict = new Dictionary<string, object>();
            objDict.Add(KEY_TRADEID, objData.TradeID);
            objDict.Add(KEY_TRADESTERRID, objData.STerritoryID);
            objDict.Add(KEY_TRADERTERRID, objData.RTerritoryID);
            objDict.Add(KEY_TRADESTATUS, (int)objData.TradeStatus);
            objDict.Add(KEY_TRADESTARTTIME, GL.Inst.TimeMgr.DateTimeString(objData.TradeStartTime));
            objDict.Add(KEY_TRADEREQTIME, objData.TradeReqTime);
            dsDataList.Add(objDict);
        }
        dataDict.Add(KEY_TRADELIST, dsDataList);
    }
    
    /// <summary>
    /// The hero is stored by its unit-data ID, which JsonDeserializeHeroHealingData resolves
    /// through DM.Inst.GetHeroUnitData. HeroData must be non-null here.
    /// </summary>
    public static void JsonSerializeHeroHealingData(Dictionary<string, object> dataDict, TerritoryData territoryData) {
        List<object> dsDataList = new List<object>();

        Dictionary<string, object> objDict = null;

        List<TerritoryData.HeroHealingData> healingList = territoryData.GetHeroHealingDataList();
        foreach (TerritoryData.HeroHealingData objData in healingList) {
            objDict = new Dictionary<string, object>();
            objDict.Add(KEY_HEALINGID, objData.HealingID);
            objDict.Add(KEY_HEALINGHEROID, objData.HeroData.ID);
            objDict.Add(KEY_HEALINGSTATUS, (int)objData.HealingStatus);
            objDict.Add(KEY_HEALINGSTARTTIME, GL.Inst.TimeMgr.DateTimeString(objData.HealingStartTime));
            objDict.Add(KEY_HEALINGREQTIME, objData.HealingReqTime);
            dsDataList.Add(objDict);
        }
        dataDict.Add(KEY_HEALINGLIST, dsDataList);
    }

    /// <summary>
    /// Each hero becomes a dictionary of identity, stat bonuses, experience, hit points, section
    /// and lock flags. It also holds two nested lists: learned skills and the hero's own army
    /// units.
    /// </summary>
    public static void JsonSerializeTerritoryHeroData(Dictionary<string, object> dataDict, TerritoryData territoryData) {
        List<object> dsDataList = new List<object>();

        Dictionary<string, object> objDict = null;

        List<TerritoryHeroData> heroList = territoryData.GetUserHeroDataList(true);

        List<object> skillDataList = null;
        Dictionary<string, object> skillDataDict = null;
        // skillDataList and skillDataDict are reused for both nested lists. Each hero gets new
        // instances, so no list or entry is shared between heroes.
        List<TerritoryHeroData.LearnedSkillData> skillDataList_hardcoding = null;

        List<int> armUnitTypeList = null;
        foreach (TerritoryHeroData heroData in heroList) {
            objDict = new Dictionary<string, object>();
            objDict.Add(KEY_HEROHIREDID, heroData.HiredID);
            objDict.Add(KEY_HEROUSERID, heroData.UserID);
            objDict.Add(KEY_HEROID, heroData.ID);
            objDict.Add(KEY_HEROTERRID, heroData.TerritoryID);
            // The hire time is formatted with TimeMgr so the reader can pass it to the
            // TerritoryHeroData constructor after ParseExact.
            objDict.Add(KEY_HEROHIREDTIME, GL.Inst.TimeMgr.DateTimeString(heroData.HiredTime));
            objDict.Add(KEY_HEROLEVEL, heroData.Level);
            objDict.Add(KEY_HEROSTRPL, heroData.StrengthPlus);
            objDict.Add(KEY_HEROINTPL, heroData.IntelligencePlus);
            objDict.Add(KEY_HERODEXPL, heroData.DexterityPlus);
            objDict.Add(KEY_HEROCONPL, heroData.ConditionPlus);
            objDict.Add(KEY_HEROCHAPL, heroData.CharmPlus);
            objDict.Add(KEY_HEROLUCPL, heroData.LuckPlus);
            objDict.Add(KEY_HEROLEDPL, heroData.LeadershipPlus);
            objDict.Add(KEY_HEROSTAPL, heroData.StatesmanshipPlus);
            objDict.Add(KEY_HEROEXP, heroData.ExpPoint);
            objDict.Add(KEY_HEROHP, heroData.HitPoint);
            // The hero section is stored as an int and cast back to GLEnum.HeroSectionType on
            // read.
            objDict.Add(KEY_HEROHIREDSECTION, (int)heroData.HeroSection);
            // Lock flags are written as 1 or 0. JsonDeserializeTerritoryHeroData reads them as
            // true when the value is greater than zero.
            objDict.Add(KEY_HEROEXPLOCK, (heroData.IsExpLock) ? 1 : 0);
            objDict.Add(KEY_HERODELETELOCK, (heroData.IsDeleteLock) ? 1 : 0);
            skillDataList = new List<object>();
            // Each learned skill keeps its slot number. On reading, slots below 4 come back as
            // skills and the others as properties.
            skillDataList_hardcoding = heroData.GetLearnedSkillDataList(false);
            foreach (TerritoryHeroData.LearnedSkillData data in skillDataList_hardcoding) {
                skillDataDict = new Dictionary<string, object>();
                skillDataDict.Add(KEY_HEROSKILLUNIQUEID, data.LearnedSkillID);
                skillDataDict.Add(KEY_HEROSKILLID, data.SkillID);
                skillDataDict.Add(KEY_HEROSKILLSLOTID, data.SlotID);
                skillDataDict.Add(KEY_HEROSKILLLEVEL, data.HeroLevel);
                skillDataDict.Add(KEY_HEROSKILLTIME, GL.Inst.TimeMgr.DateTimeString(data.LearnedTime));
                skillDataList.Add(skillDataDict);
            }
            objDict.Add(KEY_HEROSKILLLIST, skillDataList);

            // The same variable now builds the army-unit list, stored under ArmUnitList inside the
            // hero entry. That key text matches the territory's own army list, but the two lists
            // sit in different dictionaries.
            skillDataList = new List<object>();
            armUnitTypeList = heroData.GetArmUnitTypeList();
            foreach (int unitType in armUnitTypeList) {
                long unitCount = heroData.GetArmUnitCount(unitType);
                skillDataDict = new Dictionary<string, object>();
                skillDataDict.Add(KEY_HEROARMUNITTYPE, unitType);
                skillDataDict.Add(KEY_HEROARMUNITCOUNT, unitCount);
                skillDataList.Add(skillDataDict);
            }
            // Added after the skill list. Both nested lists are always present, even when a hero
            // has no skills or units.
            objDict.Add(KEY_HEROARMUNITLIST, skillDataList);

            dsDataList.Add(objDict);
        }
        dataDict.Add(KEY_HEROLIST, dsDataList);
    }

    /// <summary>
    /// Writes the dispatch ID, the hero's hired ID, the target territory and the dispatch time.
    /// </summary>
    public static void JsonSerializeDispatchHeroData(Dictionary<string, object> dataDict, TerritoryData territoryData) {
        List<object> dsDataList = new List<object>();

        Dictionary<string, object> objDict = null;

        List<DispatchHeroData> dispatchList = territoryData.GetDispatchDataList();
        foreach (DispatchHeroData objData in dispatchList) {
            objDict = new Dictionary<string, object>();
            objDict.Add(KEY_DISPATCHID, objData.DispatchID);
            objDict.Add(KEY_DISPATCHHIREDID, objData.HiredID);
            objDict.Add(KEY_DISPATCHTTID, objData.TargetTerritoryID);
            objDict.Add(KEY_DISPATCHTIME, GL.Inst.TimeMgr.DateTimeString(objData.DispatchTime));
            dsDataList.Add(objDict);
        }
        dataDict.Add(KEY_DISPATCHLIST, dsDataList);
    }

    /// <summary>
    /// Writes the notification ID, the hero ID and the hero level for each skill notification.
    /// </summary>
    public static void JsonSerializeHeroSkillNotifyData(Dictionary<string, object> dataDict, TerritoryData territoryData) {
        List<object> dsDataList = new List<object>();

        Dictionary<string, object> objDict = null;

        List<HeroSkillNotifyData> skillList = territoryData.GetHeroSkillNotifyDataList();
        foreach (HeroSkillNotifyData objData in skillList) {
            objDict = new Dictionary<string, object>();
            objDict.Add(KEY_SKILLNOTIFYID, objData.SkillNotifyID);
            // Uses KEY_HEROID, the same constant JsonDeserializeHeroSkillNotifyData reads.
            objDict.Add(KEY_HEROID, objData.HeroID);
            objDict.Add(KEY_SKILLHEROLEVEL, objData.HeroLevel);
            dsDataList.Add(objDict);
        }
        dataDict.Add(KEY_HEROSKILLNOTIFYLIST, dsDataList);
    }

    /// <summary>
    /// The shop item is saved by its ID so the reader can resolve it through
    /// DM.Inst.GetShopItemData. ShopItemData must be non-null here.
    /// </summary>
    public static void JsonSerializeItemUsingData(Dictionary<string, object> dataDict, TerritoryData territoryData) {
        List<object> dsDataList = new List<object>();

        Dictionary<string, object> objDict = null;

        List<TerritoryData.ItemUsingData> itemUsingList = territoryData.GetItemUsingDataList();
        foreach (TerritoryData.ItemUsingData objData in itemUsingList) {
            objDict = new Dictionary<string, object>();
            objDict.Add(KEY_ITEMUSEID, objData.ItemUsingID);
            objDict.Add(KEY_SHOPITEMID, objData.ShopItemData.ID);
            // The item count is read back with GetDoubleValue, so fractional counts keep their
            // value.
            objDict.Add(KEY_ITEMCOUNT, objData.ItemCount);
            objDict.Add(KEY_ITEMUSESTARTTIME, GL.Inst.TimeMgr.DateTimeString(objData.UsingStartTime));
            objDict.Add(KEY_ITEMDURATIONTIME, objData.DurationTime);
            dsDataList.Add(objDict);
        }
        dataDict.Add(KEY_ITEMUSELIST, dsDataList);
    }

    /// <summary>
    /// Builds one LandData per entry, links it back to territoryData and resolves its building
    /// through DM.Inst. Entries go to AddLandData without clearing first, and AddLandData decides
    /// how repeats are handled.
    /// </summary>
    public static void JsonDeserializeLandData(Dictionary<string, object> dataDict, TerritoryData territoryData) {
        List<object> dsList = JsonUtil.GetListValue(dataDict, KEY_LANDLIST);
        TerritoryData.LandData landData = null;
        GLEnum.BuildingType basicBuildingType = GLEnum.BuildingType.None;
        // The foreach casts each list element to a dictionary, so an element of any other type
        // throws InvalidCastException. Every dictionary loop below has the same requirement.
        foreach (Dictionary<string, object> dict in dsList) {
            landData = new TerritoryData.LandData();
            landData.LandIndex = (GLEnum.TerritoryLandIndex)JsonUtil.GetIntValue(dict, KEY_LANDID);
            landData.LandType = (GLEnum.TerritoryLandType)JsonUtil.GetIntValue(dict, KEY_LANDTYPE);
            landData.Territory = territoryData;
            basicBuildingType = (GLEnum.BuildingType)JsonUtil.GetIntValue(dict, KEY_BUILDINGTYPE);
            // Example: a building type equal to BuildingType.None leaves Building null. Any other
            // value goes through GetBuildingData, whatever that returns for it.
            landData.Building = basicBuildingType == GLEnum.BuildingType.None ? null : DM.Inst.GetBuildingData(basicBuildingType);
            landData.BuildingLevel = JsonUtil.GetIntValue(dict, KEY_BUILDINGLEVEL);
            landData.BuildingStatus = (GLEnum.BuildingStatus)JsonUtil.GetIntValue(dict, KEY_BUILDINGSTATUS);
            landData.BuildStartTime = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(dict, KEY_BUILDSTARTTIME));
            landData.BuildReqTime = JsonUtil.GetLongValue(dict, KEY_BUILDREQTIME);
            // Land entries can also carry a hero hired ID and a deploy time. They are read with
            // the HiredID and DeployTime keys that hero and patrol entries also use.
            landData.HiredID = JsonUtil.GetLongValue(dict, KEY_HEROHIREDID);
            landData.DeployTime = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(dict, KEY_DEPLOYTIME));
            territoryData.AddLandData(landData);
        }
    }

    /// <summary>
    /// Keeps only the building and its level for each total-land entry. No land index or times are
    /// read.
    /// </summary>
    public static void JsonDeserializeTotalLandData(Dictionary<string, object> dataDict, TerritoryData territoryData) {
        List<object> dsList = JsonUtil.GetListValue(dataDict, KEY_TOTALLANDLIST);
        TerritoryData.TotalLandData landData = null;
        GLEnum.BuildingType tmpBuildingType = GLEnum.BuildingType.None;
        foreach (Dictionary<string, object> dict in dsList) {
            landData = new TerritoryData.TotalLandData();
            tmpBuildingType = (GLEnum.BuildingType)JsonUtil.GetIntValue(dict, KEY_BUILDINGTYPE);
            landData.Building = tmpBuildingType == GLEnum.BuildingType.None ? null : DM.Inst.GetBuildingData(tmpBuildingType);
            landData.BuildingLevel = JsonUtil.GetIntValue(dict, KEY_BUILDINGLEVEL);
            territoryData.AddTotalLandData(landData);
        }
    }

    /// <summary>
    /// Adds each type's count through AddArmUnitCount, which decides whether a repeated type adds
    /// up or replaces.
    /// </summary>
    public static void JsonDeserializeArmUnitData(Dictionary<string, object> dataDict, TerritoryData territoryData) {
        List<object> dsList = JsonUtil.GetListValue(dataDict, KEY_ARMUNITLIST);
        foreach (Dictionary<string, object> dict in dsList) {
            int unitType = JsonUtil.GetIntValue(dict, KEY_ARMUNITTYPE);
            long unitCount = JsonUtil.GetLongValue(dict, KEY_ARMUNITCOUNT);
            territoryData.AddArmUnitCount(unitType, unitCount);
        }
    }

    /// <summary>
    /// Each drill entry is linked to territoryData and gets its unit data through
    /// DM.Inst.GetArmUnitData using the stored type.
    /// </summary>
    public static void JsonDeserializeArmUnitDrillData(Dictionary<string, object> dataDict, TerritoryData territoryData) {
        List<object> dsList = JsonUtil.GetListValue(dataDict, KEY_ARMUNITDRILLLIST);
        TerritoryData.ArmUnitDrillData drillData = null;
        int armUnitType = -1;
        foreach (Dictionary<string, object> dict in dsList) {
            drillData = new TerritoryData.ArmUnitDrillData();
            armUnitType = JsonUtil.GetIntValue(dict, KEY_DRILLUNITTYPE);
            drillData.UnitData = DM.Inst.GetArmUnitData(armUnitType);
            drillData.Territory = territoryData;
            drillData.DrillCount = JsonUtil.GetLongValue(dict, KEY_DRILLCOUNT);
            // Drill, research, trade and healing statuses all use the BuildingStatus enum.
            drillData.DrillStatus = (GLEnum.BuildingStatus)JsonUtil.GetIntValue(dict, KEY_DRILLSTATUS);
            drillData.DrillStartTime = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(dict, KEY_DRILLSTARTTIME));
            drillData.DrillReqTime = JsonUtil.GetLongValue(dict, KEY_DRILLREQTIME);
            territoryData.AddArmUnitDrillData(drillData);
        }
    }

    /// <summary>
    /// Injured counts go through AddArmUnitInjuredCount, with the same shape as the healthy army
    /// list.
    /// </summary>
    public static void JsonDeserializeArmUnitInjuredData(Dictionary<string, object> dataDict, TerritoryData territoryData) {
        List<object> dsList = JsonUtil.GetListValue(dataDict, KEY_ARMUNITINJLIST);
        int armUnitType = -1;
        long unitCount = 0;
        foreach (Dictionary<string, object> dict in dsList) {
            armUnitType = JsonUtil.GetIntValue(dict, KEY_ARMUNITINJTYPE);
            unitCount = JsonUtil.GetLongValue(dict, KEY_ARMUNITINJCOUNT);
            territoryData.AddArmUnitInjuredCount(armUnitType, unitCount);
        }

    }

    /// <summary>
    /// Clears the territory's total army counts first, so a reload does not mix old totals with new
    /// ones.
    /// </summary>
    public static void JsonDeserializeTotalArmUnitData(Dictionary<string, object> dataDict, TerritoryData territoryData) {
        territoryData.ClearTotalArmUnitDataCount();
        // A new ArmUnitTypeData collects the same counts during the loop. SetTotalArmUnitData
        // installs it after the loop, so an empty list still installs an empty object.
        ArmUnitTypeData armUnitData = new ArmUnitTypeData();

        List<object> dsList = JsonUtil.GetListValue(dataDict, KEY_TOTALARMUNITLIST);
        foreach (Dictionary<string, object> dict in dsList) {
            int unitType = JsonUtil.GetIntValue(dict, KEY_TOTALARMUNITTYPE);
            long unitCount = JsonUtil.GetLongValue(dict, KEY_TOTALARMUNITCOUNT);
            territoryData.AddTotalArmUnitDataCount(unitType, unitCount);
            armUnitData.AddArmUnitCount(unitType, unitCount);
        }
        territoryData.SetTotalArmUnitData(armUnitData);
    }

    /// <summary>
    /// Besides setting levels on territoryData, passes each entry's inactive flag to
    /// DM.Inst.SetTechnologyInactvie. That part of the result is stored outside the territory
    /// object.
    /// </summary>
    public static void JsonDeserializeTechLevelData(Dictionary<string, object> dataDict, TerritoryData territoryData) {
        List<object> dsList = JsonUtil.GetListValue(dataDict, KEY_TECHLEVELLIST);
        int techLevel = 0;
        int techType = -1;
        foreach (Dictionary<string, object> dict in dsList) {
            techType = JsonUtil.GetIntValue(dict, KEY_TECHTYPE);
            techLevel = JsonUtil.GetIntValue(dict, KEY_TECHLEVEL);
            // Any flag above zero marks the technology inactive. A value of 0 or below marks it
            // active.
            int inactiveFlag = JsonUtil.GetIntValue(dict, KEY_TECHINACTIVEFLAG);
            DM.Inst.SetTechnologyInactvie(techType, inactiveFlag > 0);
            territoryData.SetTechnologyLevel(techType, techLevel);
        }
    }

    /// <summary>
    /// Research entries are linked to territoryData and resolve their technology through
    /// DM.Inst.GetTechData.
    /// </summary>
    public static void JsonDeserializeTechResearchData(Dictionary<string, object> dataDict, TerritoryData territoryData) {
        List<object> dsList = JsonUtil.GetListValue(dataDict, KEY_TECHRESEARCHLIST);
        TerritoryData.TechResearchData researchData = null;
        int techType = -1;
        foreach (Dictionary<string, object> dict in dsList) {
            researchData = new TerritoryData.TechResearchData();
            // Reads KEY_TECHTYPE, whose text equals the KEY_RESEARCHTYPE the serializer writes.
            techType = JsonUtil.GetIntValue(dict, KEY_TECHTYPE);
            researchData.TechData = DM.Inst.GetTechData(techType);
            researchData.Territory = territoryData;
            researchData.ResearchStatus = (GLEnum.BuildingStatus)JsonUtil.GetIntValue(dict, KEY_RESEARCHSTATUS);
            researchData.ResearchStartTime = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(dict, KEY_RESEARCHSTARTTIME));
            researchData.ResearchReqTime = JsonUtil.GetLongValue(dict, KEY_RESEARCHREQTIME);
            territoryData.AddResearchData(researchData);
        }
    }

    /// <summary>
    /// Trade entries keep sender and receiver territory IDs and are added through
    /// AddNeighborTradeData.
    /// </summary>
    public static void JsonDeserializeTradeData(Dictionary<string, object> dataDict, TerritoryData territoryData) {
        List<object> dsList = JsonUtil.GetListValue(dataDict, KEY_TRADELIST);
        TerritoryData.TradeData tradeData = null;
        foreach (Dictionary<string, object> dict in dsList) {
            tradeData = new TerritoryData.TradeData();
            tradeData.Territory = territoryData;
            tradeData.TradeID = JsonUtil.GetLongValue(dict, KEY_TRADEID);
            tradeData.STerritoryID = JsonUtil.GetLongValue(dict, KEY_TRADESTERRID);
            tradeData.RTerritoryID = JsonUtil.GetLongValue(dict, KEY_TRADERTERRID);
            tradeData.TradeStatus = (GLEnum.BuildingStatus)JsonUtil.GetIntValue(dict, KEY_TRADESTATUS);
            tradeData.TradeStartTime = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(dict, KEY_TRADESTARTTIME));
            tradeData.TradeReqTime = JsonUtil.GetLongValue(dict, KEY_TRADEREQTIME);
            territoryData.AddNeighborTradeData(tradeData);
        }

        // Runs after the loop even when the list is empty, recording a refresh time for trade data
        // in DataRefreshManager.
        GL.Inst.DataRefreshManager.SetUpdateDateTime(GLEnum.RefreshDataType.TradeData);
    }

    /// <summary>
    /// Each healing entry resolves its hero through DM.Inst.GetHeroUnitData and is linked back to
    /// territoryData.
    /// </summary>
    public static void JsonDeserializeHeroHealingData(Dictionary<string, object> dataDict, TerritoryData territoryData) {
        List<object> dsList = JsonUtil.GetListValue(dataDict, KEY_HEALINGLIST);
        TerritoryData.HeroHealingData healingData = null;
        int heroID = -1;
        foreach (Dictionary<string, object> dict in dsList) {
            healingData = new TerritoryData.HeroHealingData();
            healingData.HealingID = JsonUtil.GetLongValue(dict, KEY_HEALINGID);
            healingData.Territory = territoryData;
            heroID = JsonUtil.GetIntValue(dict, KEY_HEALINGHEROID);
            healingData.HeroData = DM.Inst.GetHeroUnitData(heroID);
            healingData.HealingStatus = (GLEnum.BuildingStatus)JsonUtil.GetIntValue(dict, KEY_HEALINGSTATUS);
            healingData.HealingStartTime = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(dict, KEY_HEALINGSTARTTIME));
            healingData.HealingReqTime = JsonUtil.GetLongValue(dict, KEY_HEALINGREQTIME);
            territoryData.AddHeroHealingData(healingData);
        }
    }

    /// <summary>
    /// Rebuilds every hero with stats, skills, army units, equipment and inventory, then calls
    /// HeroCountUpdatedCallBack. Equipment and inventory depend on gained-item records that must
    /// already be in territoryData.
    /// </summary>
    public static void JsonDeserializeTerritoryHeroData(Dictionary<string, object> dataDict, TerritoryData territoryData) {
        List<object> dsList = JsonUtil.GetListValue(dataDict, KEY_HEROLIST);
        List<object> listTemp = null;
        int heroID = -1;
        HeroUnitData heroData = null;
        long heroHiredID = -1;
        long heroUserID = -1;
        long heroTerritoryID = -1;
        GLEnum.HeroSectionType heroSection = GLEnum.HeroSectionType.None;
        DateTime heroHiredTime = DateTime.MinValue;
        bool heroIsExpLock = false;
        bool heroIsDeleteLock = false;
        TerritoryHeroData territoryHeroData = null;
        TerritoryHeroData.LearnedSkillData learnedSkill = null;

        foreach (Dictionary<string, object> dict in dsList) {
            heroID = JsonUtil.GetIntValue(dict, KEY_HEROID);
            heroData = DM.Inst.GetHeroUnitData(heroID);
            // A hero ID with no result from DM.Inst skips the whole entry, including its skills,
            // units and items, and nothing is logged.
            if (heroData == null) {
                continue;
            }
            heroHiredID = JsonUtil.GetLongValue(dict, KEY_HEROHIREDID);
            heroUserID = JsonUtil.GetLongValue(dict, KEY_HEROUSERID);
            heroTerritoryID = JsonUtil.GetLongValue(dict, KEY_HEROTERRID);
            heroSection = (GLEnum.HeroSectionType)JsonUtil.GetIntValue(dict, KEY_HEROHIREDSECTION);
            heroHiredTime = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(dict, KEY_HEROHIREDTIME));
            heroIsExpLock = JsonUtil.GetIntValue(dict, KEY_HEROEXPLOCK) > 0;
            heroIsDeleteLock = JsonUtil.GetIntValue(dict, KEY_HERODELETELOCK) > 0;
            // Identity, section, hire time and lock flags go through the constructor. Level, stat
            // bonuses, experience and hit points are set right after it.
            territoryHeroData = new TerritoryHeroData(heroHiredID, heroUserID, heroData, heroTerritoryID, heroSection, heroHiredTime, heroIsExpLock, heroIsDeleteLock);
            territoryHeroData.Level = JsonUtil.GetIntValue(dict, KEY_HEROLEVEL);
            territoryHeroData.StrengthPlus = JsonUtil.GetIntValue(dict, KEY_HEROSTRPL);
            territoryHeroData.IntelligencePlus = JsonUtil.GetIntValue(dict, KEY_HEROINTPL);
            territoryHeroData.DexterityPlus = JsonUtil.GetIntValue(dict, KEY_HERODEXPL);
            territoryHeroData.ConditionPlus = JsonUtil.GetIntValue(dict, KEY_HEROCONPL);
            territoryHeroData.CharmPlus = JsonUtil.GetIntValue(dict, KEY_HEROCHAPL);
            territoryHeroData.LuckPlus = JsonUtil.GetIntValue(dict, KEY_HEROLUCPL);
            territoryHeroData.LeadershipPlus = JsonUtil.GetIntValue(dict, KEY_HEROLEDPL);
            territoryHeroData.StatesmanshipPlus = JsonUtil.GetIntValue(dict, KEY_HEROSTAPL);
            territoryHeroData.ExpPoint = JsonUtil.GetLongValue(dict, KEY_HEROEXP);
            territoryHeroData.HitPoint = JsonUtil.GetIntValue(dict, KEY_HEROHP);

            listTemp = JsonUtil.GetListValue(dict, KEY_HEROSKILLLIST);
            foreach (Dictionary<string, object> learnedSkillDict in listTemp) {
                learnedSkill = new TerritoryHeroData.LearnedSkillData();
                learnedSkill.LearnedSkillID = JsonUtil.GetLongValue(learnedSkillDict, KEY_HEROSKILLUNIQUEID);
                learnedSkill.SkillID = JsonUtil.GetIntValue(learnedSkillDict, KEY_HEROSKILLID);
                learnedSkill.SlotID = JsonUtil.GetIntValue(learnedSkillDict, KEY_HEROSKILLSLOTID);
                learnedSkill.HeroLevel = JsonUtil.GetIntValue(learnedSkillDict, KEY_HEROSKILLLEVEL);
                learnedSkill.LearnedTime = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(learnedSkillDict, KEY_HEROSKILLTIME));
                // Example: SlotID 0 to 3, or any negative value, goes to AddLearnedSkillData.
                // SlotID 4 and above goes to AddLearnedPropertyData.
                if (learnedSkill.SlotID < 4) {
                    territoryHeroData.AddLearnedSkillData(learnedSkill);
                } else {
                    territoryHeroData.AddLearnedPropertyData(learnedSkill);
                }
            }

            listTemp = JsonUtil.GetListValue(dict, KEY_HEROARMUNITLIST);
            // The loop variable reuses the skill loop's name, but these entries are the hero's
            // army units, added through AddArmUnitCount.
            foreach (Dictionary<string, object> learnedSkillDict in listTemp) {
                int unitType = JsonUtil.GetIntValue(learnedSkillDict, KEY_HEROARMUNITTYPE);
                long unitCount = JsonUtil.GetLongValue(learnedSkillDict, KEY_HEROARMUNITCOUNT);
                territoryHeroData.AddArmUnitCount(unitType, unitCount);
            }

            // 부착 아이템 리스트
            listTemp = JsonUtil.GetListValue(dict, KEY_HEROITEMLIST);
            TerritoryHeroData.ItemData equipItem = null;
            TerritoryData.ItemGainedData gainedData = null;
            // Each equipped item must point to a gained-item record already loaded by
            // JsonDeserializeGainedItemData. If none is found, a warning is logged and only that
            // item is skipped.
            foreach (Dictionary<string, object> obj in listTemp) {
                long gainedID = JsonUtil.GetLongValue(obj, KEY_ITEMGAINEDID);
                gainedData = territoryData.GetItemGainedData(gainedID);
                if (gainedData == null) {
                    GL.Inst.DebugLogWarning("JsonDeserializeTerritoryHeroData::Equip Item Gained data not exist ItemGainedID" + gainedID);
                    continue;
                }

                equipItem = new TerritoryHeroData.ItemData();
                equipItem.ID = JsonUtil.GetLongValue(obj, KEY_HEROITEMID);
                equipItem.ItemGainedID = gainedID;
                equipItem.SlotID = JsonUtil.GetIntValue(obj, KEY_SLOTID);
                equipItem.ItemGainedData = gainedData;
                territoryHeroData.AddEquipItemData(equipItem);
            }
            // 보유 아이템 리스트
            listTemp = JsonUtil.GetListValue(dict, KEY_HEROINVENLIST);
            TerritoryHeroData.InvenData invenItem = null;
            // Inventory items follow the same gained-record lookup and skip rule as equipped
            // items, and also carry a count.
            foreach (Dictionary<string, object> obj in listTemp) {
                long gainedID = JsonUtil.GetLongValue(obj, KEY_ITEMGAINEDID);
                gainedData = territoryData.GetItemGainedData(gainedID);
                if (gainedData == null) {
                    GL.Inst.DebugLogWarning("JsonDeserializeTerritoryHeroData::Inventory Item Gained data not exist ItemGainedID" + gainedID);
                    continue;
                }

                invenItem = new TerritoryHeroData.InvenData();
                invenItem.ID = JsonUtil.GetLongValue(obj, KEY_HEROINVENID);
                invenItem.ItemGainedID = gainedID;
                invenItem.SlotID = JsonUtil.GetIntValue(obj, KEY_SLOTID);
                invenItem.ItemCount = JsonUtil.GetIntValue(obj, KEY_ITEMCOUNT);
                invenItem.ItemGainedData = gainedData;
                territoryHeroData.AddInvenItemData(invenItem);
            }

            // The hero is added only after all of its nested lists are filled.
            territoryData.AddHeroData(territoryHeroData);
        }

        // The null check lets a territory with no subscriber load without error. The callback
        // fires once after all heroes, even when none were added.
        if (territoryData.HeroCountUpdatedCallBack != null) {
            territoryData.HeroCountUpdatedCallBack();
        }
    }

    /// <summary>
    /// Clears existing corps first, so a reload replaces them instead of adding to them. Each
    /// entry's dictionary is passed whole to the HeroCorpsData constructor.
    /// </summary>
    public static void JsonDeserializeTerritoryHeroCorpsData(Dictionary<string, object> dataDict, TerritoryData territoryData) {
        List<object> dsList = JsonUtil.GetListValue(dataDict, KEY_HEROCORPSLIST);
        territoryData.ClearHeroCorpsData();
        foreach (Dictionary<string, object> dict in dsList) {
            territoryData.AddHeroCorpsData(new HeroCorpsData(dict));
        }
    }

    /// <summary>
    /// Dispatch entries carry corps fields and destination land data. KingdomDataSerializer parses
    /// that land data from the same entry dictionary.
    /// </summary>
    public static void JsonDeserializeDispatchHeroData(Dictionary<string, object> dataDict, TerritoryData territoryData) {
        List<object> dsList = JsonUtil.GetListValue(dataDict, KEY_DISPATCHLIST);
        DispatchHeroData dispatchData = null;
        foreach (Dictionary<string, object> dict in dsList) {
            dispatchData = new DispatchHeroData();
            dispatchData.DispatchID = JsonUtil.GetLongValue(dict, KEY_DISPATCHID);
            dispatchData.HiredID = JsonUtil.GetLongValue(dict, KEY_DISPATCHHIREDID);
            dispatchData.TargetTerritoryID = JsonUtil.GetLongValue(dict, KEY_DISPATCHTTID);
            dispatchData.DispatchTime = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(dict, KEY_DISPATCHTIME));
            dispatchData.CorpsID = JsonUtil.GetLongValue(dict, KEY_CORPSID);
            dispatchData.CorpsFlagID = JsonUtil.GetIntValue(dict, KEY_CORPSFLAGID);
            // CorpsMasterFlag is true only for exactly 1, so a value such as 2 gives false, unlike
            // the greater-than-zero checks used for other flags in this class.
            dispatchData.CorpsMasterFlag = JsonUtil.GetIntValue(dict, KEY_CORPSMASTERFLAG) == 1;
            dispatchData.CurrTerritory = territoryData;
            dispatchData.DispatchLandData = KingdomDataSerializer.DoJsonDeserializeNeighborKingdomLandData(dict, false);
            territoryData.AddDispatchData(dispatchData);
        }
    }

    /// <summary>
    /// Skill notifications are rebuilt from ID, hero ID and hero level and added without clearing
    /// first.
    /// </summary>
    public static void JsonDeserializeHeroSkillNotifyData(Dictionary<string, object> dataDict, TerritoryData territoryData) {
        List<object> dsList = JsonUtil.GetListValue(dataDict, KEY_HEROSKILLNOTIFYLIST);
        HeroSkillNotifyData skillNotifyData = null;
        foreach (Dictionary<string, object> dict in dsList) {
            skillNotifyData = new HeroSkillNotifyData();
            skillNotifyData.SkillNotifyID = JsonUtil.GetLongValue(dict, KEY_SKILLNOTIFYID);
            skillNotifyData.HeroID = JsonUtil.GetIntValue(dict, KEY_HEROID);
            skillNotifyData.HeroLevel = JsonUtil.GetIntValue(dict, KEY_SKILLHEROLEVEL);
            territoryData.AddHeroSkillNotifyData(skillNotifyData);
        }
    }

    /// <summary>
    /// Each exploration entry is linked to territoryData and gets its land data from
    /// KingdomDataSerializer, read from the same entry dictionary.
    /// </summary>
    public static void JsonDeserializeHeroShrineExpData(Dictionary<string, object> dataDict, TerritoryData territoryData) {
        List<object> dsList = JsonUtil.GetListValue(dataDict, KEY_HEROSHRINEEXPLIST);
        HeroShrineExpData expData = null;
        foreach (Dictionary<string, object> dict in dsList) {
            expData = new HeroShrineExpData();
            expData.ExplorationID = JsonUtil.GetLongValue(dict, KEY_EXPLORATIONID);
            expData.HeroHiredID = JsonUtil.GetLongValue(dict, KEY_EXPHEROHIREDID);
            expData.EndTime = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(dict, KEY_EXPENDTIME));
            // The status int is cast to GLEnum.ExplorationStatus without a range check.
            expData.ExplorationStatus = (GLEnum.ExplorationStatus)JsonUtil.GetIntValue(dict, KEY_EXPSTATUS);
            expData.CurrTerritory = territoryData;
            expData.DispatchLandData = KingdomDataSerializer.DoJsonDeserializeNeighborKingdomLandData(dict, false);
            territoryData.AddHeroShrineExpData(expData);
        }
    }

    /// <summary>
    /// Item-use entries resolve their shop item through DM.Inst.GetShopItemData and keep the count
    /// as a double.
    /// </summary>
    public static void JsonDeserializeItemUsingData(Dictionary<string, object> dataDict, TerritoryData territoryData) {
        List<object> dsList = JsonUtil.GetListValue(dataDict, KEY_ITEMUSELIST);
        TerritoryData.ItemUsingData itemUsingData = null;
        int shopItemID = -1;
        foreach (Dictionary<string, object> dict in dsList) {
            itemUsingData = new TerritoryData.ItemUsingData();
            itemUsingData.ItemUsingID = JsonUtil.GetLongValue(dict, KEY_ITEMUSEID);
            itemUsingData.Territory = territoryData;
            shopItemID = JsonUtil.GetIntValue(dict, KEY_SHOPITEMID);
            itemUsingData.ShopItemData = DM.Inst.GetShopItemData(shopItemID);
            itemUsingData.ItemCount = JsonUtil.GetDoubleValue(dict, KEY_ITEMCOUNT);
            itemUsingData.UsingStartTime = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(dict, KEY_ITEMUSESTARTTIME));
            itemUsingData.DurationTime = JsonUtil.GetLongValue(dict, KEY_ITEMDURATIONTIME);
            territoryData.AddItemUsingData(itemUsingData);
        }

        // Called once after all item-use entries are added, so it works on the complete set.
        territoryData.SetTempleFreeUpdateCount();
    }

    /// <summary>
    /// Each element is unboxed directly to long, so it must be a boxed long. A boxed int or double
    /// throws InvalidCastException. The value is then narrowed to int for AddHideItem.
    /// </summary>
    public static void JsonDeserializeItemHideData(Dictionary<string, object> dataDict, TerritoryData territoryData) {
        List<object> dsList = JsonUtil.GetListValue(dataDict, KEY_ITEMHIDELIST);
        foreach (long hideItem in dsList) {
            territoryData.AddHideItem((int)hideItem);
        }
    }

    /// <summary>
    /// Same unboxing rule as the hidden-item list, with each value passed to AddUnprocItem.
    /// </summary>
    public static void JsonDeserializeItemUnprocessData(Dictionary<string, object> dataDict, TerritoryData territoryData) {
        List<object> dsList = JsonUtil.GetListValue(dataDict, KEY_ITEMUNPROCLIST);
        foreach (long itemId in dsList) {
            territoryData.AddUnprocItem((int)itemId);
        }
    }

    /// <summary>
    /// Each gained item gets its hero item data through DM.Inst.GetHeroItemData using ItemID.
    /// ItemState is true only when the stored value is exactly 1.
    /// </summary>
    public static void JsonDeserializeGainedItemData(Dictionary<string, object> dataDict, TerritoryData territoryData) {
        List<object> dsList = JsonUtil.GetListValue(dataDict, KEY_ITEMGAINEDLIST);
        TerritoryData.ItemGainedData gainedItemData = null;
        foreach (Dictionary<string, object> dict in dsList) {
            gainedItemData = new TerritoryData.ItemGainedData();
            gainedItemData.ItemGainedID = JsonUtil.GetLongValue(dict, KEY_ITEMGAINEDID);
            gainedItemData.ItemID = JsonUtil.GetIntValue(dict, KEY_ITEMID);
            gainedItemData.HeroItemData = DM.Inst.GetHeroItemData(gainedItemData.ItemID);
            gainedItemData.EnchantValue = JsonUtil.GetIntValue(dict, KEY_ITEMENCHANTVALUE);
            gainedItemData.ItemState = JsonUtil.GetIntValue(dict, KEY_ITEMSTATE) == 1;
            territoryData.AddItemGainedData(gainedItemData);
        }
    }

    /// <summary>
    /// Storage entries keep only the gained-item ID. The gained record is not looked up here, so
    /// this loader does not depend on load order.
    /// </summary>
    public static void JsonDeserializeStorageItemData(Dictionary<string, object> dataDict, TerritoryData territoryData) {
        List<object> dsList = JsonUtil.GetListValue(dataDict, KEY_ITEMSTORAGELIST);
        TerritoryData.ItemStorageData storageItemData = null;
        foreach (Dictionary<string, object> dict in dsList) {
            storageItemData = new TerritoryData.ItemStorageData();
            storageItemData.ID = JsonUtil.GetLongValue(dict, KEY_ITEMSTORAGEID);
            storageItemData.ItemGainedID = JsonUtil.GetLongValue(dict, KEY_ITEMGAINEDID);
            storageItemData.SlotID = JsonUtil.GetIntValue(dict, KEY_SLOTID);
            storageItemData.ItemCount = JsonUtil.GetIntValue(dict, KEY_ITEMCOUNT);
            territoryData.AddItemStorageData(storageItemData);
        }
    }

    /// <summary>
    /// Replaces one hero's equipment and inventory from a smaller payload, clearing both lists
    /// first. Unlike the full hero load, ItemGainedData is not looked up, so every entry is added
    /// whether or not a matching gained record exists.
    /// </summary>
    public static void JsonDeserializeTerritoryHeroItemData(Dictionary<string, object> dataDict, TerritoryHeroData territoryHeroData) {
        // A null hero returns at once and reads nothing from dataDict.
        if (territoryHeroData == null) {
            return;
        }
        territoryHeroData.ClearEquipItemData();
        territoryHeroData.ClearInvenItemData();

        List<object> dsList = null;

        // 부착 아이템 리스트
        dsList = JsonUtil.GetListValue(dataDict, KEY_HEROITEMLIST);
        TerritoryHeroData.ItemData equipItem = null;
        foreach (Dictionary<string, object> obj in dsList) {
            equipItem = new TerritoryHeroData.ItemData();
            equipItem.ID = JsonUtil.GetLongValue(obj, KEY_HEROITEMID);
            equipItem.ItemGainedID = JsonUtil.GetLongValue(obj, KEY_ITEMGAINEDID);
            equipItem.SlotID = JsonUtil.GetIntValue(obj, KEY_SLOTID);
            territoryHeroData.AddEquipItemData(equipItem);
        }
        // 보유 아이템 리스트
        dsList = JsonUtil.GetListValue(dataDict, KEY_HEROINVENLIST);
        TerritoryHeroData.InvenData invenItem = null;
        foreach (Dictionary<string, object> obj in dsList) {
            invenItem = new TerritoryHeroData.InvenData();
            invenItem.ID = JsonUtil.GetLongValue(obj, KEY_HEROINVENID);
            invenItem.ItemGainedID = JsonUtil.GetLongValue(obj, KEY_ITEMGAINEDID);
            invenItem.SlotID = JsonUtil.GetIntValue(obj, KEY_SLOTID);
            invenItem.ItemCount = JsonUtil.GetIntValue(obj, KEY_ITEMCOUNT);
            territoryHeroData.AddInvenItemData(invenItem);
        }
    }

    /// <summary>
    /// Rebuilds only the inventory, leaving equipped items as they were.
    /// </summary>
    public static void JsonDeserializeTerritoryHeroInvenItemData(Dictionary<string, object> dataDict, TerritoryHeroData territoryHeroData) {
        if (territoryHeroData == null) {
            return;
        }

        territoryHeroData.ClearInvenItemData();

        List<object> dsList = null;

        // 보유 아이템 리스트
        dsList = JsonUtil.GetListValue(dataDict, KEY_HEROINVENLIST);
        TerritoryHeroData.InvenData invenItem = null;
        foreach (Dictionary<string, object> obj in dsList) {
            invenItem = new TerritoryHeroData.InvenData();
            invenItem.ID = JsonUtil.GetLongValue(obj, KEY_HEROINVENID);
            invenItem.ItemGainedID = JsonUtil.GetLongValue(obj, KEY_ITEMGAINEDID);
            invenItem.SlotID = JsonUtil.GetIntValue(obj, KEY_SLOTID);
            invenItem.ItemCount = JsonUtil.GetIntValue(obj, KEY_ITEMCOUNT);
            territoryHeroData.AddInvenItemData(invenItem);
        }
    }

    /// <summary>
    /// Clears stored explorations, then rebuilds each one together with its participating heroes.
    /// Several keys here are string literals rather than the constants above.
    /// </summary>
    public static void JsonDeserializeShrineExplorationData(Dictionary<string, object> dataDict, TerritoryData territoryData) {
        territoryData.ClearShrineExplorationData();

        List<object> dsList = JsonUtil.GetListValue(dataDict, "ShrineExplorationList");
        ShrineExplorationInfoData data = null;
        foreach (Dictionary<string, object> dict in dsList) {
            data = new ShrineExplorationInfoData();
            data.ExplorationID = JsonUtil.GetLongValue(dict, KEY_EXPLORATIONID);
            data.ExplorationStatus = (GLEnum.ExplorationStatus)JsonUtil.GetIntValue(dict, KEY_EXPSTATUS);
            data.StartTime = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(dict, "StartTime"));
            data.EndTime = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(dict, KEY_EXPENDTIME));
            data.InviteTime = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(dict, "InviteTime"));
            data.MasterHiredID = JsonUtil.GetLongValue(dict, "MasterHiredID");
            data.HellgateBuildingLevel = JsonUtil.GetIntValue(dict, "HellgateBuildingLevel");

            // Each exploration holds its own HeroList. It has the same key text as the territory's
            // hero list but sits one level deeper.
            List<object> heroDataList = JsonUtil.GetListValue(dict, KEY_HEROLIST);

            foreach (Dictionary<string, object> heroDict in heroDataList) {
                ShrineExplorationInfoData.ExploreHeroData exploreHeroData = new ShrineExplorationInfoData.ExploreHeroData();
                // The literals "HiredID" and "HeroID" have the same text as KEY_HEROHIREDID and
                // KEY_HEROID.
                exploreHeroData.HiredID = JsonUtil.GetLongValue(heroDict, "HiredID");
                exploreHeroData.HeroID = JsonUtil.GetIntValue(heroDict, "HeroID");
                exploreHeroData.Level = JsonUtil.GetIntValue(heroDict, KEY_HEROLEVEL);
                exploreHeroData.UserNickName = JsonUtil.GetStringValue(heroDict, "UserNickName");
                exploreHeroData.AttackPoint = JsonUtil.GetIntValue(heroDict, "AttackPoint");
                exploreHeroData.ArmorPoint = JsonUtil.GetIntValue(heroDict, "ArmorPoint");
                exploreHeroData.HitPoint = JsonUtil.GetIntValue(heroDict, KEY_HEROHP);

                data.AddExploreHeroData(exploreHeroData);
            }

            territoryData.AddShrineExplorationData(data);
        }

        // Fires after every exploration has been added, and only when a subscriber is set.
        if (territoryData.ShrineExplorationDataUpdateCallBack != null) {
            territoryData.ShrineExplorationDataUpdateCallBack();
        }
    }

    /// <summary>
    /// 파트롤 영웅 데이터 Deserialize
    /// </summary>
    public static void JsonDeserializeHeroPatrolData(Dictionary<string, object> dataDict, TerritoryData territoryData) {
        // Clearing first means patrol heroes missing from the new list do not remain from an
        // earlier load.
        territoryData.ClearHeroPatrolData();

        // The master's hired ID and deploy time come from top-level keys, separate from the
        // per-hero PatrolList entries.
        territoryData.PatrolMasterHiredID = JsonUtil.GetLongValue(dataDict, KEY_PATROLMASTERHIREDID);
        territoryData.PatrolMasterDeployTime = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(dataDict, KEY_PATROLMASTERDEPLOYTIME));

        List<object> dsList = JsonUtil.GetListValue(dataDict, KEY_PATROLLIST);
        foreach (Dictionary<string, object> dict in dsList) {
            long heroHiredID = JsonUtil.GetLongValue(dict, KEY_HEROHIREDID);
            DateTime deployTime = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(dict, KEY_DEPLOYTIME));
            // Each patrol entry contributes only a hired ID and a deploy time.
            territoryData.AddHeroPatrolData(heroHiredID, deployTime);
        }
    }

    /// <summary>
    /// Reads the same key with the same parsing that DoJsonDeserialize applies inline, for callers
    /// that only need to refresh this time.
    /// </summary>
    public static void JsonDeserializeReportUpdateTimeData(Dictionary<string, object> dataDict, TerritoryData territoryData) {
        territoryData.ReportUpdateTime = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(dataDict, KEY_REPORTUPDATETIME));
    }

    /// <summary>
    /// 훈련소 영웅 데이터 Decerialize
    /// </summary>
    public static void JsonDeserializeTrainingHeroData(Dictionary<string, object> dataDict, TerritoryData territoryData) {
        // Sets the training hero's hired ID and deploy time from top-level keys. Nothing is
        // cleared because these are single fields.
        territoryData.TrainingHiredID = JsonUtil.GetLongValue(dataDict, KEY_TRAININGHIREDID);
        territoryData.TrainingDeployTime = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(dataDict, KEY_TRAININGDEPLOYTIME));
    }

    /// <summary>
    /// 만들어진 리포트 개수 Decerialize
    /// </summary>
    public static void JsonDeserializeReportData(Dictionary<string, object> dataDict, TerritoryData territoryData) {
        // Reads three top-level integer counts with no time parsing.
        territoryData.PresentCount = JsonUtil.GetIntValue(dataDict, KEY_PRESENTCOUNT);
        territoryData.DeployReportCount = JsonUtil.GetIntValue(dataDict, KEY_DEPLOYREPORTCOUNT);
        territoryData.PatrolReportCount = JsonUtil.GetIntValue(dataDict, KEY_PATROLREPORTCOUNT);
    }
}
