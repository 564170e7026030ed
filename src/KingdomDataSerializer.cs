/*
 * Converts kingdom state between game objects and the string-keyed dictionaries a JSON layer
 * produces and consumes, using the KEY_ constants as the wire names. DoJsonSerialize and
 * DoJsonDeserialize handle a whole KingdomData and pass its land list to JsonSerializeLandData and
 * JsonDeserializeLandData. The other public methods each build or refresh one land record of a
 * particular subtype from one flat dictionary. Every land builder except the update method first
 * fills a fresh KingdomData with the five identity fields and attaches it as the land's Kingdom.
 * Values are read through JsonUtil getters, enums come from plain integer casts, lord heroes are
 * looked up by id through DM.Inst, and times pass through GL.Inst.TimeMgr as strings; the class
 * keeps no state of its own.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Everything here is static apart from the empty constructor, so the class works as a namespace
/// for key names and conversion routines and holds nothing between calls.
/// </summary>
public class KingdomDataSerializer {
    // kingdom data
    private const string KEY_WID            = "WorldID";
    private const string KEY_WADDR          = "WorldAddress";
    private const string KEY_KID            = "KingdomID";
    private const string KEY_KADDR          = "KingdomAddress";
    private const string KEY_KNAME          = "KingdomNameValue";
    private const string KEY_KTAXRATE       = "KingdomTaxRate";
    private const string KEY_KNOTICE        = "KingdomNotice";
    /// <summary>
    /// "KingdomMessage" is also the value of KEY_KINGDOMMESSAGE further down, so both constants
    /// name one dictionary entry; changing one string alone would split them.
    /// </summary>
    private const string KEY_KMESSAGE       = "KingdomMessage";
    private const string KEY_HELLGATEBUILDINGLEVEL = "HellgateBuildingLevel";

    // kingdom data - land object DTO(s)
    private const string KEY_LANDLIST       = "LandList";
    /// <summary>
    /// The wire name says LandID, but the value is cast to GLEnum.KingdomLandIndex and stored in
    /// LandIndex rather than in an id field.
    /// </summary>
    private const string KEY_LANDID         = "LandID";
	private const string KEY_LANDTYPE		= "LandType";
	private const string KEY_USERID         = "UserID";
    private const string KEY_USERNICK       = "UserNickName";
	private const string KEY_USERGUILDID    = "GuildID";
	private const string KEY_USERGUILD      = "GuildName";
    private const string KEY_USERGUILDMARK  = "GuildMarkID";
    /// <summary>
    /// The bankruptcy state travels as an int and is kept as an int in UserGuildBankruptcy, not
    /// converted to a bool or an enum.
    /// </summary>
    private const string KEY_USERGUILDBANKRUPTCY  = "GuildBankruptcyState";
	/// <summary>
	/// Read only by JsonDeserializeLandData; no other method here reads or writes this key.
	/// </summary>
	private const string KEY_USERGUILDBUILDINGTYPE  = "GuildBuildingType";
    /// <summary>
    /// The mark and flag keys below are read by DoJsonDeserializeKingdomLandData and
    /// JsonDeserializeLandData, but JsonSerializeLandData does not write them, so a dictionary
    /// produced by DoJsonSerialize carries none of them.
    /// </summary>
    private const string KEY_USERMARKID     = "UserMarkID";
    private const string KEY_USERMARKCOLORID= "UserMarkColorID";
    private const string KEY_USERFLAGID     = "UserFlagID";
    private const string KEY_USERFLAGCOLORID= "UserFlagColorID";
	private const string KEY_VIPPOINT       = "VIPPoint";
	private const string KEY_REPUVALUE      = "ReputationValue";
	private const string KEY_REPUNAME       = "ReputationNameFmID";
	private const string KEY_FAMILYSTATE    = "FamilyState";
    private const string KEY_LNAME          = "LandNameValue";
	private const string KEY_TID            = "TerritoryID";
	private const string KEY_TNAME          = "TerritoryNameValue";
	private const string KEY_LORDHEROHIREDID    = "LordHeroHiredID";
    /// <summary>
    /// This id is resolved through DM.Inst.GetHeroUnitData. Every reader passes -1 as the default,
    /// which is also the value JsonSerializeLandData writes when a land has no LordHeroData.
    /// </summary>
    private const string KEY_LORDHEROID     = "LordHeroID";
	private const string KEY_LORDHEROGREETING   = "LordHeroGreeting";
	/// <summary>
	/// Read only by the two territory-land builders. The string goes through TimeMgr.ParseExact
	/// like every other time field here.
	/// </summary>
	private const string KEY_RESTRICTSTARTTIME       = "RestrictStartTime";
	private const string KEY_OCCUPYSTARTTIME       = "OccupyStartTime";
    private const string KEY_STATE          = "LandState";
    private const string KEY_STATESTARTTIME = "StateStartTime";
    /// <summary>
    /// The duration is stored as a long, as read, with no conversion, while the matching start time
    /// is parsed from a string.
    /// </summary>
    private const string KEY_STATEDURATIIONTIME = "StateDurationTime";
    private const string KEY_ADDRX          = "AddrX";
    private const string KEY_ADDRY          = "AddrY";
    /// <summary>
    /// Read into Value1 by DoJsonDeserializeKingdomLandData and JsonDeserializeLandData; the
    /// serializer does not write it.
    /// </summary>
    private const string KEY_VALUE1         = "Value1";

    // kingdom terrriory land data
    private const string KEY_BLDGCOUNT      = "BuildingCount";
    private const string KEY_DRILLCOUNT     = "DrillCount";
    private const string KEY_TRADECOUNT     = "TradeCount";
    private const string KEY_TRADEPOSSIBLECOUNT= "TradePossibleCount";
    /// <summary>
    /// GoodsCount is the only value in this class read with GetDoubleValue; the other counts are
    /// int or long.
    /// </summary>
    private const string KEY_GOODSCOUNT     = "GoodsCount";
    private const string KEY_WALLHITPOINT   = "WallHitPoint";
    private const string KEY_ITEMSTORAGECOUNT   = "ItemStorageCount";

    // kingdom terrriory land army unit data
    private const string KEY_DISPATCHEDARMUNITLIST   = "DispatchedArmUnitList";
    /// <summary>
    /// "HiredID" is also read from the building entries in
    /// DoJsonDeserializeTerrKingdomLandDeployedAndPatrolHero, where it names the hero deployed to a
    /// building.
    /// </summary>
    private const string KEY_DISPATCHEDHIREDID       = "HiredID";
    /// <summary>
    /// Shares the string "UnitCount" with KEY_ARMUNITCOUNT; the two are used in different lists and
    /// never in one dictionary.
    /// </summary>
    private const string KEY_DISPATCHEDUNITCOUNT     = "UnitCount";
    private const string KEY_ARMUNITLIST     = "ArmUnitList";
    private const string KEY_ARMUNITTYPE     = "UnitType";
    private const string KEY_ARMUNITCOUNT    = "UnitCount";

	// kingdom neighbor land data
	private const string KEY_PREFER		     = "PreferPoint";
    // kingdom land data (kingdom's gold mine)
    private const string KEY_TAXGOLD         = "TaxGoldCount";
    // kingdom land data (kingdom's trade post)
    private const string KEY_SHOPGOLDUPFLAG     = "ShopItemIncGoldFlag";
    private const string KEY_SHOPAUTOTRADEFLAG  = "ShopItemAutoTradeFlag";
    private const string KEY_TERRITORYFLAG      = "PrimaryTerritoryFlag";
    // kingdom land data (last trading gold)
    private const string KEY_LASTTRADEGOLDCOUNT = "LastTradeGoldCount";
    private const string KEY_DAILYTRADINGCOUNT  = "PrevDailyTradingCount";
    // kingdom land data (kingdom's diplomacy building)
    private const string KEY_KINGDOMMESSAGE = "KingdomMessage";
    // kingdom land data (family)
    private const string KEY_CONTRIBUTION    = "Contribution";
    private const string KEY_RANKINGID       = "RankingID";
    private const string KEY_BONUSDIACOUNT   = "BonusDiaCount";
    /// <summary>
    /// Read as an integer flag, true when greater than zero.
    /// </summary>
    private const string KEY_BEGINNERFLAG    = "IsBeginnerFlag";
    /// <summary>
    /// Read with the opposite test from the other flags: IsReqFamilyFlag is true when the value
    /// equals 0 and false for any other value, so 0 gives true and 1 gives false.
    /// </summary>
    private const string KEY_REQFAMILYFLAG   = "ReqFamilyFlag";

    // kingdom lord hero patrol and deployed building data
    private const string KEY_HEROPATROLLIST  = "HeroPatrolList";
    private const string KEY_HEROTRAININGHIREDID = "HeroTrainingHiredID";
    /// <summary>
    /// Read from the entries of the list stored under "LandList" in the hero payload. There each
    /// entry pairs a building type with a hired hero id.
    /// </summary>
    private const string KEY_BUILDINGTYPE    = "BuildingType";

    // Json serialize/deserialize
    public KingdomDataSerializer() {
    }

    /// <summary>
    /// Builds the kingdom-level keys first and then appends the land list under "LandList".
    /// Dictionary.Add throws on a repeated key, so each key may be added only once per call; the
    /// constants used here are all distinct strings.
    /// </summary>
    public static Dictionary<string, System.Object> DoJsonSerialize(KingdomData kingdomData) {
        Dictionary<string, System.Object> retDataDict = new Dictionary<string, System.Object>();

        // kingdom data
        retDataDict.Add(KEY_WID, kingdomData.WorldID);
        retDataDict.Add(KEY_WADDR, kingdomData.WorldAddress);
        retDataDict.Add(KEY_KID, kingdomData.KingdomID);
        // KingdomAddress is read back with GetLongValue, so a change to its type here must be
        // matched in DoJsonDeserialize.
        retDataDict.Add(KEY_KADDR, kingdomData.KingdomAddress);
        retDataDict.Add(KEY_KNAME, kingdomData.NameValue);
        retDataDict.Add(KEY_KTAXRATE, kingdomData.KingdomTaxRate);
        retDataDict.Add(KEY_KNOTICE, kingdomData.KingdomNotice);
        retDataDict.Add(KEY_KMESSAGE, kingdomData.KingdomMessage);
        retDataDict.Add(KEY_HELLGATEBUILDINGLEVEL, kingdomData.HellgateBuildingLevel);

        // kungdom data - land data
        JsonSerializeLandData(retDataDict, kingdomData);

        // The returned dictionary is new on each call and keeps no link to kingdomData, apart from
        // any reference-typed values stored in it.
        return retDataDict;
    }

    /// <summary>
    /// Mirrors DoJsonSerialize key for key at kingdom level, then reads the land list, which may
    /// contain keys the serializer never writes.
    /// </summary>
    public static KingdomData DoJsonDeserialize(Dictionary<string, System.Object> dataDict) {
        KingdomData kingdomData = new KingdomData();

        // kingdom data
        kingdomData.WorldID       = JsonUtil.GetIntValue(dataDict, KEY_WID);
        kingdomData.WorldAddress  = JsonUtil.GetIntValue(dataDict, KEY_WADDR);
        kingdomData.KingdomID     = JsonUtil.GetLongValue(dataDict, KEY_KID);
        kingdomData.KingdomAddress= JsonUtil.GetLongValue(dataDict, KEY_KADDR);
        kingdomData.NameValue     = JsonUtil.GetStringValue(dataDict, KEY_KNAME);
        // The tax rate is the only float read here; the serializer stores it as whatever type
        // KingdomData.KingdomTaxRate has.
        kingdomData.KingdomTaxRate= JsonUtil.GetFloatValue(dataDict, KEY_KTAXRATE);
        kingdomData.KingdomNotice = JsonUtil.GetStringValue(dataDict, KEY_KNOTICE);
        kingdomData.KingdomMessage = JsonUtil.GetStringValue(dataDict, KEY_KMESSAGE);
        kingdomData.HellgateBuildingLevel = JsonUtil.GetIntValue(dataDict, KEY_HELLGATEBUILDINGLEVEL);

        // kingdom data - land data
        JsonDeserializeLandData(dataDict, kingdomData);

        // Lands have already been added to kingdomData through AddLandData, each pointing back to
        // this same object as its Kingdom.
        return kingdomData;
    }

    /// <summary>
    /// Appends one dispatched unit per list entry. Unlike the arm-unit reader below, it clears
    /// nothing first, so what happens to entries already on landData depends on
    /// AddDispathedArmUnit.
    /// </summary>
    public static void DoJsonDeserializeTerrKingdomLandDispatchedArmUnitData(KingdomData.LandData landData, Dictionary<string, System.Object> dataDict) {
        // The foreach below walks this list directly, so a null return from GetListValue would
        // fail at the start of the loop.
        List<System.Object> dataList = JsonUtil.GetListValue(dataDict, KEY_DISPATCHEDARMUNITLIST);

        // A typed foreach over List<object> casts each element to Dictionary<string, object>; an
        // element of any other type throws InvalidCastException partway through, after earlier
        // units have been added.
        foreach (Dictionary<string, System.Object> unitDataDict in dataList) {
            long hiredID = JsonUtil.GetLongValue(unitDataDict, KEY_DISPATCHEDHIREDID);
            long unitCount = JsonUtil.GetLongValue(unitDataDict, KEY_DISPATCHEDUNITCOUNT);
            // Both the hired id and the count are read as long, with no range check, and passed
            // straight to the land.
            landData.AddDispathedArmUnit(hiredID, unitCount);
        }
    }

    /// <summary>
    /// Replaces the land's unit list: it is cleared first, then refilled from the payload, so an
    /// empty list in the payload leaves the land with no units.
    /// </summary>
    public static void DoJsonDeserializeTerrKingdomLandArmUnitData(KingdomData.LandData landData, Dictionary<string, System.Object> dataDict) {
        // Clearing happens before the list is read, so if reading fails, the land is left with no
        // units rather than the old ones.
        landData.ClearArmUnitList();
        
        List<System.Object> dataList = JsonUtil.GetListValue(dataDict, KEY_ARMUNITLIST);

        // Each entry supplies a unit type as int and a count as long. Whether a repeated unit type
        // adds up or replaces the earlier count is decided by AddArmUnitCount.
        foreach (Dictionary<string, System.Object> unitDataDict in dataList) {
            int unitType = JsonUtil.GetIntValue(unitDataDict, KEY_ARMUNITTYPE);
            long unitCount = JsonUtil.GetLongValue(unitDataDict, KEY_ARMUNITCOUNT);
            landData.AddArmUnitCount(unitType, unitCount);
        }
    }

    /// <summary>
    /// Resets the land's patrol heroes, building deployments and training hero, then rebuilds all
    /// three from one payload. The three clears run first, so any data missing from the payload
    /// ends up empty, not stale.
    /// </summary>
    public static void DoJsonDeserializeTerrKingdomLandDeployedAndPatrolHero(KingdomData.LandData landData, Dictionary<string, System.Object> dataDict) {
        landData.ClearHeroPatrolData();
        landData.ClearDeployedHeroData();
        landData.ClearHeroTrainingHiredID();

        // The patrol list is a plain list of hired ids, not of dictionaries.
        List<System.Object> dataList1 = JsonUtil.GetListValue(dataDict, KEY_HEROPATROLLIST);
        // Unboxing with a typed foreach requires each element to be a boxed long exactly; a boxed
        // int would throw InvalidCastException even though the number fits.
        foreach (long hiredID in dataList1) {
            landData.AddHeroPartolData(hiredID);
        }

        // In this payload "LandList" holds building entries, each with a BuildingType and a
        // HiredID, not the land records the kingdom serializer writes under the same key.
        List<System.Object> dataList2 = JsonUtil.GetListValue(dataDict, KEY_LANDLIST);
        foreach (Dictionary<string, System.Object> unitDataDict in dataList2) {
            // The integer is cast to the enum without validation, so an unknown number becomes an
            // unnamed BuildingType value rather than an error.
            GLEnum.BuildingType bType = (GLEnum.BuildingType) JsonUtil.GetIntValue(unitDataDict, KEY_BUILDINGTYPE);
            long hiredID = JsonUtil.GetLongValue(unitDataDict, KEY_DISPATCHEDHIREDID);
            landData.AddDeployedHeroData(bType, hiredID);
        }

        // Read even when the key may be absent; the land then receives whatever GetLongValue
        // returns for a missing key.
        long heroTrainingHiredID = JsonUtil.GetLongValue(dataDict, KEY_HEROTRAININGHIREDID);
        landData.SetHeroTrainingHiredID(heroTrainingHiredID);
    }

    /// <summary>
    /// Builds a new LandData for a territory land from one flat dictionary, together with a new
    /// KingdomData holding only the five identity fields. The same field set is applied in place by
    /// DoJsonDeserializeTerrKingdomLandDataForUpdate, so a key added here must be added there too.
    /// </summary>
    public static KingdomData.LandData DoJsonDeserializeTerrKingdomLandData(Dictionary<string, System.Object> dataDict) {
        // This kingdom object belongs to this land alone; it is not looked up or shared with lands
        // built by other calls.
        KingdomData kingdomData = new KingdomData();
        kingdomData.WorldID       = JsonUtil.GetIntValue(dataDict, KEY_WID);
        kingdomData.WorldAddress  = JsonUtil.GetIntValue(dataDict, KEY_WADDR);
        kingdomData.KingdomID     = JsonUtil.GetLongValue(dataDict, KEY_KID);
        kingdomData.KingdomAddress= JsonUtil.GetLongValue(dataDict, KEY_KADDR);
        kingdomData.NameValue     = JsonUtil.GetStringValue(dataDict, KEY_KNAME);
 
        // Initializer members run in the order written, so the hero lookup and the three time
        // parses happen during construction; an exception from any of them means no LandData is
        // returned.
        KingdomData.LandData landData = new KingdomData.LandData() {
            Kingdom   = kingdomData,
            LandIndex = (GLEnum.KingdomLandIndex)JsonUtil.GetIntValue(dataDict, KEY_LANDID),
            LandType  = (GLEnum.KingdomLandType)JsonUtil.GetIntValue(dataDict, KEY_LANDTYPE),
            UserID    = JsonUtil.GetLongValue(dataDict, KEY_USERID),
            UserGuildID = JsonUtil.GetLongValue(dataDict, KEY_USERGUILDID),
            UserGuildName = JsonUtil.GetStringValue(dataDict, KEY_USERGUILD),
            UserGuildMarkID = JsonUtil.GetIntValue(dataDict, KEY_USERGUILDMARK),
            UserGuildBankruptcy = JsonUtil.GetIntValue(dataDict, KEY_USERGUILDBANKRUPTCY),
            LandNameValue = JsonUtil.GetStringValue(dataDict, KEY_LNAME),
            TerritoryID = JsonUtil.GetLongValue(dataDict, KEY_TID),
            TerritoryNameValue = JsonUtil.GetStringValue(dataDict, KEY_TNAME),
            LordHeroHiredID = JsonUtil.GetLongValue(dataDict, KEY_LORDHEROHIREDID),
            LordHeroData= DM.Inst.GetHeroUnitData(JsonUtil.GetIntValue(dataDict, KEY_LORDHEROID, -1)),
            RestrictStartTime  = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(dataDict, KEY_RESTRICTSTARTTIME)),
            OccupyStartTime  = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(dataDict, KEY_OCCUPYSTARTTIME)),
            LandState = (GLEnum.KingdomLandState)JsonUtil.GetIntValue(dataDict, KEY_STATE),
            StateStartTime = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(dataDict, KEY_STATESTARTTIME)),
            StateDurationTime = JsonUtil.GetLongValue(dataDict, KEY_STATEDURATIIONTIME),
            AddrX  = JsonUtil.GetIntValue(dataDict, KEY_ADDRX),
            AddrY  = JsonUtil.GetIntValue(dataDict, KEY_ADDRY),
            BuildingCount = JsonUtil.GetIntValue(dataDict, KEY_BLDGCOUNT),
            DrillCount    = JsonUtil.GetIntValue(dataDict, KEY_DRILLCOUNT),
            TradeCount    = JsonUtil.GetIntValue(dataDict, KEY_TRADECOUNT),
            TradePossibleCount= JsonUtil.GetIntValue(dataDict, KEY_TRADEPOSSIBLECOUNT),
            GoodsCount    = JsonUtil.GetDoubleValue(dataDict, KEY_GOODSCOUNT),
            WallHitPoint  = JsonUtil.GetIntValue(dataDict, KEY_WALLHITPOINT),
            ItemStorageCount = JsonUtil.GetIntValue(dataDict, KEY_ITEMSTORAGECOUNT),
        };

        // Lists such as arm units and patrol heroes are not filled here; the separate
        // TerrKingdomLand readers above do that.
        return landData;
    }

    /// <summary>
    /// Refreshes an existing territory land in place and returns the same object, so callers
    /// holding a reference see the new values without reassigning. With null it falls back to
    /// building a new land, so the return value must be used in that case.
    /// </summary>
    public static KingdomData.LandData DoJsonDeserializeTerrKingdomLandDataForUpdate(KingdomData.LandData landData, Dictionary<string, System.Object> dataDict) {
        // The null case is the only path that creates objects; every other path mutates landData
        // and its Kingdom.
        if (landData == null) {
            return DoJsonDeserializeTerrKingdomLandData(dataDict);
        }

        // The Kingdom object is overwritten, not replaced, so any other land that shares this
        // KingdomData sees the new identity fields too. landData.Kingdom must be non-null on this
        // path.
        KingdomData kingdomData   = landData.Kingdom;
        kingdomData.WorldID       = JsonUtil.GetIntValue(dataDict, KEY_WID);
        kingdomData.WorldAddress  = JsonUtil.GetIntValue(dataDict, KEY_WADDR);
        kingdomData.KingdomID     = JsonUtil.GetLongValue(dataDict, KEY_KID);
        kingdomData.KingdomAddress= JsonUtil.GetLongValue(dataDict, KEY_KADDR);
        kingdomData.NameValue     = JsonUtil.GetStringValue(dataDict, KEY_KNAME);

        // Every field is assigned, so a key missing from dataDict resets that field to JsonUtil's
        // default rather than keeping the old value.
        landData.LandIndex = (GLEnum.KingdomLandIndex)JsonUtil.GetIntValue(dataDict, KEY_LANDID);
        landData.LandType  = (GLEnum.KingdomLandType)JsonUtil.GetIntValue(dataDict, KEY_LANDTYPE);
        landData.UserID    = JsonUtil.GetLongValue(dataDict, KEY_USERID);
        landData.UserGuildID = JsonUtil.GetLongValue(dataDict, KEY_USERGUILDID);
        landData.UserGuildName = JsonUtil.GetStringValue(dataDict, KEY_USERGUILD);
        landData.UserGuildMarkID = JsonUtil.GetIntValue(dataDict, KEY_USERGUILDMARK);
        landData.UserGuildBankruptcy = JsonUtil.GetIntValue(dataDict, KEY_USERGUILDBANKRUPTCY);
        landData.LandNameValue = JsonUtil.GetStringValue(dataDict, KEY_LNAME);
        landData.TerritoryID = JsonUtil.GetLongValue(dataDict, KEY_TID);
        landData.TerritoryNameValue = JsonUtil.GetStringValue(dataDict, KEY_TNAME);
        landData.LordHeroHiredID = JsonUtil.GetLongValue(dataDict, KEY_LORDHEROHIREDID);
        // With no lord hero id present, -1 is passed to the lookup, the same value the serializer
        // writes for a land without a hero.
        landData.LordHeroData = DM.Inst.GetHeroUnitData(JsonUtil.GetIntValue(dataDict, KEY_LORDHEROID, -1));
        // Each of the three time fields goes through TimeMgr.ParseExact, the counterpart of the
        // DateTimeString calls in JsonSerializeLandData.
        landData.RestrictStartTime  = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(dataDict, KEY_RESTRICTSTARTTIME));
        landData.OccupyStartTime  = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(dataDict, KEY_OCCUPYSTARTTIME));
        landData.LandState = (GLEnum.KingdomLandState)JsonUtil.GetIntValue(dataDict, KEY_STATE);
        landData.StateStartTime = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(dataDict, KEY_STATESTARTTIME));
        landData.StateDurationTime = JsonUtil.GetLongValue(dataDict, KEY_STATEDURATIIONTIME);
        landData.AddrX            = JsonUtil.GetIntValue(dataDict, KEY_ADDRX);
        landData.AddrY            = JsonUtil.GetIntValue(dataDict, KEY_ADDRY);
        landData.BuildingCount = JsonUtil.GetIntValue(dataDict, KEY_BLDGCOUNT);
        landData.DrillCount    = JsonUtil.GetIntValue(dataDict, KEY_DRILLCOUNT);
        landData.TradeCount    = JsonUtil.GetIntValue(dataDict, KEY_TRADECOUNT);
        landData.TradePossibleCount= JsonUtil.GetIntValue(dataDict, KEY_TRADEPOSSIBLECOUNT);
        landData.GoodsCount    = JsonUtil.GetDoubleValue(dataDict, KEY_GOODSCOUNT);
        landData.WallHitPoint  = JsonUtil.GetIntValue(dataDict, KEY_WALLHITPOINT);
        landData.ItemStorageCount  = JsonUtil.GetIntValue(dataDict, KEY_ITEMSTORAGECOUNT);

        // Returns the argument itself; it is the same reference the caller passed in.
        return landData;
    }

    /// <summary>
    /// Builds a neighbour land view. isNeighborData decides whether the extra fields are read: when
    /// true, VIPPoint, PreferPoint, the three shop and territory flags and the lord hero greeting
    /// come from the payload; when false, VIPPoint and PreferPoint are set to 0 and the rest keep
    /// the values NeighborLandData starts with.
    /// </summary>
    public static KingdomData.NeighborLandData DoJsonDeserializeNeighborKingdomLandData(Dictionary<string, System.Object> dataDict, bool isNeighborData) {
        // create kingdom data object
        KingdomData kingdomData = new KingdomData();
        // As in the other builders, a new KingdomData is filled with the identity fields and
        // belongs only to this land.
        kingdomData.WorldID       = JsonUtil.GetIntValue(dataDict, KEY_WID);
        kingdomData.WorldAddress  = JsonUtil.GetIntValue(dataDict, KEY_WADDR);
        kingdomData.KingdomID     = JsonUtil.GetLongValue(dataDict, KEY_KID);
        kingdomData.KingdomAddress= JsonUtil.GetLongValue(dataDict, KEY_KADDR);
        kingdomData.NameValue     = JsonUtil.GetStringValue(dataDict, KEY_KNAME);
 
        // Unlike the territory builders, this record carries the owner's nickname, reputation and
        // family state, and no counts or restrict time.
        KingdomData.NeighborLandData landData = new KingdomData.NeighborLandData() {
            Kingdom   = kingdomData,
            LandIndex = (GLEnum.KingdomLandIndex)JsonUtil.GetIntValue(dataDict, KEY_LANDID),
            LandType  = (GLEnum.KingdomLandType)JsonUtil.GetIntValue(dataDict, KEY_LANDTYPE),
            UserID    = JsonUtil.GetLongValue(dataDict, KEY_USERID),
            UserNickName = JsonUtil.GetStringValue(dataDict, KEY_USERNICK),
            UserGuildID = JsonUtil.GetLongValue(dataDict, KEY_USERGUILDID),
            UserGuildName = JsonUtil.GetStringValue(dataDict, KEY_USERGUILD),
            UserGuildMarkID = JsonUtil.GetIntValue(dataDict, KEY_USERGUILDMARK),
            UserGuildBankruptcy = JsonUtil.GetIntValue(dataDict, KEY_USERGUILDBANKRUPTCY),
            VIPPoint = (isNeighborData == true) ? JsonUtil.GetIntValue(dataDict, KEY_VIPPOINT) : 0,
            ReputationValue= JsonUtil.GetIntValue(dataDict, KEY_REPUVALUE),
            ReputationNameFmID = JsonUtil.GetLongValue(dataDict, KEY_REPUNAME),
            FamilyState = (GLEnum.FamilyState)JsonUtil.GetIntValue(dataDict, KEY_FAMILYSTATE),
            LandNameValue = JsonUtil.GetStringValue(dataDict, KEY_LNAME),
            TerritoryID = JsonUtil.GetLongValue(dataDict, KEY_TID),
            TerritoryNameValue = JsonUtil.GetStringValue(dataDict, KEY_TNAME),
            LordHeroData= DM.Inst.GetHeroUnitData(JsonUtil.GetIntValue(dataDict, KEY_LORDHEROID, -1)),
            OccupyStartTime  = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(dataDict, KEY_OCCUPYSTARTTIME)),
            LandState = (GLEnum.KingdomLandState)JsonUtil.GetIntValue(dataDict, KEY_STATE),
            StateStartTime = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(dataDict, KEY_STATESTARTTIME)),
            StateDurationTime = JsonUtil.GetLongValue(dataDict, KEY_STATEDURATIIONTIME),
            AddrX  = JsonUtil.GetIntValue(dataDict, KEY_ADDRX),
            AddrY  = JsonUtil.GetIntValue(dataDict, KEY_ADDRY),
			PreferPoint = (isNeighborData == true) ? JsonUtil.GetIntValue(dataDict, KEY_PREFER) : 0,
        };

        // These four fields are assigned after construction, inside this branch, so with
        // isNeighborData false they are never touched here.
        if (isNeighborData == true) {
		    // Each flag is true only for a value above zero; for example 3 gives true while 0 and
		    // negatives give false.
		    landData.ShopItemIncGoldFlag = JsonUtil.GetIntValue(dataDict, KEY_SHOPGOLDUPFLAG) > 0;
		    landData.ShopItemAutoTradeFlag = JsonUtil.GetIntValue(dataDict, KEY_SHOPAUTOTRADEFLAG) > 0;
		    landData.PrimaryTerritoryFlag = JsonUtil.GetIntValue(dataDict, KEY_TERRITORYFLAG) > 0;
		    // The greeting is read as a string with no parsing and only in the neighbour case.
		    landData.LordHeroGreeting = JsonUtil.GetStringValue(dataDict, KEY_LORDHEROGREETING);
        }

        // The returned object has its own KingdomData; nothing here links it to an existing
        // kingdom or land.
        return landData;
    }


    /// <summary>
    /// Builds a trade promotion record with the common land fields plus the kingdom message.
    /// VIPPoint is always read here, with no neighbour switch.
    /// </summary>
    public static KingdomData.TradePromotionData DoJsonDeserializeTradePromotionData(Dictionary<string, System.Object> dataDict) {
        // create kingdom data object
        KingdomData kingdomData = new KingdomData();
        kingdomData.WorldID       = JsonUtil.GetIntValue(dataDict, KEY_WID);
        kingdomData.WorldAddress  = JsonUtil.GetIntValue(dataDict, KEY_WADDR);
        kingdomData.KingdomID     = JsonUtil.GetLongValue(dataDict, KEY_KID);
        kingdomData.KingdomAddress= JsonUtil.GetLongValue(dataDict, KEY_KADDR);
        kingdomData.NameValue     = JsonUtil.GetStringValue(dataDict, KEY_KNAME);
 
        // KingdomMessage is read with KEY_KINGDOMMESSAGE, whose string equals that of
        // KEY_KMESSAGE, so it takes the same entry a kingdom-level dictionary would use.
        KingdomData.TradePromotionData landData = new KingdomData.TradePromotionData(){
            Kingdom   = kingdomData,
            LandIndex = (GLEnum.KingdomLandIndex)JsonUtil.GetIntValue(dataDict, KEY_LANDID),
            LandType  = (GLEnum.KingdomLandType)JsonUtil.GetIntValue(dataDict, KEY_LANDTYPE),
            UserID    = JsonUtil.GetLongValue(dataDict, KEY_USERID),
            UserNickName = JsonUtil.GetStringValue(dataDict, KEY_USERNICK),
            UserGuildID = JsonUtil.GetLongValue(dataDict, KEY_USERGUILDID),
            UserGuildName = JsonUtil.GetStringValue(dataDict, KEY_USERGUILD),
            UserGuildMarkID = JsonUtil.GetIntValue(dataDict, KEY_USERGUILDMARK),
            UserGuildBankruptcy = JsonUtil.GetIntValue(dataDict, KEY_USERGUILDBANKRUPTCY),
            VIPPoint = JsonUtil.GetIntValue(dataDict, KEY_VIPPOINT),
            ReputationValue= JsonUtil.GetIntValue(dataDict, KEY_REPUVALUE),
            ReputationNameFmID = JsonUtil.GetLongValue(dataDict, KEY_REPUNAME),
            FamilyState = (GLEnum.FamilyState)JsonUtil.GetIntValue(dataDict, KEY_FAMILYSTATE),
            LandNameValue = JsonUtil.GetStringValue(dataDict, KEY_LNAME),
            TerritoryID = JsonUtil.GetLongValue(dataDict, KEY_TID),
            TerritoryNameValue = JsonUtil.GetStringValue(dataDict, KEY_TNAME),
            LordHeroData= DM.Inst.GetHeroUnitData(JsonUtil.GetIntValue(dataDict, KEY_LORDHEROID, -1)),
            OccupyStartTime  = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(dataDict, KEY_OCCUPYSTARTTIME)),
            LandState = (GLEnum.KingdomLandState)JsonUtil.GetIntValue(dataDict, KEY_STATE),
            StateStartTime = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(dataDict, KEY_STATESTARTTIME)),
            StateDurationTime = JsonUtil.GetLongValue(dataDict, KEY_STATEDURATIIONTIME),
            AddrX  = JsonUtil.GetIntValue(dataDict, KEY_ADDRX),
            AddrY  = JsonUtil.GetIntValue(dataDict, KEY_ADDRY),
            KingdomMessage = JsonUtil.GetStringValue(dataDict, KEY_KINGDOMMESSAGE),
        };

        // No flags or trade counters are read for this record type.
        return landData;
    }

    /// <summary>
    /// Builds a trade status record with the common land fields plus preference, last trade gold,
    /// daily trading count and the three shop and territory flags, all read unconditionally.
    /// </summary>
    public static KingdomData.TradeStatusData DoJsonDeserializeTradeStatusData(Dictionary<string, System.Object> dataDict) {
        // create kingdom data object
        KingdomData kingdomData = new KingdomData();
        kingdomData.WorldID       = JsonUtil.GetIntValue(dataDict, KEY_WID);
        kingdomData.WorldAddress  = JsonUtil.GetIntValue(dataDict, KEY_WADDR);
        kingdomData.KingdomID     = JsonUtil.GetLongValue(dataDict, KEY_KID);
        kingdomData.KingdomAddress= JsonUtil.GetLongValue(dataDict, KEY_KADDR);
        kingdomData.NameValue     = JsonUtil.GetStringValue(dataDict, KEY_KNAME);
 
        // LastTradeGoldCount is read as long and DailyTradingCount as int, each with no range
        // check.
        KingdomData.TradeStatusData landData = new KingdomData.TradeStatusData() {
            Kingdom   = kingdomData,
            LandIndex = (GLEnum.KingdomLandIndex)JsonUtil.GetIntValue(dataDict, KEY_LANDID),
            LandType  = (GLEnum.KingdomLandType)JsonUtil.GetIntValue(dataDict, KEY_LANDTYPE),
            UserID    = JsonUtil.GetLongValue(dataDict, KEY_USERID),
            UserNickName = JsonUtil.GetStringValue(dataDict, KEY_USERNICK),
            UserGuildID = JsonUtil.GetLongValue(dataDict, KEY_USERGUILDID),
            UserGuildName = JsonUtil.GetStringValue(dataDict, KEY_USERGUILD),
            UserGuildMarkID = JsonUtil.GetIntValue(dataDict, KEY_USERGUILDMARK),
            UserGuildBankruptcy = JsonUtil.GetIntValue(dataDict, KEY_USERGUILDBANKRUPTCY),
            VIPPoint = JsonUtil.GetIntValue(dataDict, KEY_VIPPOINT),
            ReputationValue= JsonUtil.GetIntValue(dataDict, KEY_REPUVALUE),
            ReputationNameFmID = JsonUtil.GetLongValue(dataDict, KEY_REPUNAME),
            FamilyState = (GLEnum.FamilyState)JsonUtil.GetIntValue(dataDict, KEY_FAMILYSTATE),
            LandNameValue = JsonUtil.GetStringValue(dataDict, KEY_LNAME),
            TerritoryID = JsonUtil.GetLongValue(dataDict, KEY_TID),
            TerritoryNameValue = JsonUtil.GetStringValue(dataDict, KEY_TNAME),
            LordHeroData= DM.Inst.GetHeroUnitData(JsonUtil.GetIntValue(dataDict, KEY_LORDHEROID, -1)),
            OccupyStartTime  = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(dataDict, KEY_OCCUPYSTARTTIME)),
            LandState = (GLEnum.KingdomLandState)JsonUtil.GetIntValue(dataDict, KEY_STATE),
            StateStartTime = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(dataDict, KEY_STATESTARTTIME)),
            StateDurationTime = JsonUtil.GetLongValue(dataDict, KEY_STATEDURATIIONTIME),
            AddrX  = JsonUtil.GetIntValue(dataDict, KEY_ADDRX),
            AddrY  = JsonUtil.GetIntValue(dataDict, KEY_ADDRY),
            PreferPoint = JsonUtil.GetIntValue(dataDict, KEY_PREFER),
            LastTradeGoldCount = JsonUtil.GetLongValue(dataDict, KEY_LASTTRADEGOLDCOUNT),
            DailyTradingCount  = JsonUtil.GetIntValue(dataDict, KEY_DAILYTRADINGCOUNT),
            ShopItemIncGoldFlag = JsonUtil.GetIntValue(dataDict, KEY_SHOPGOLDUPFLAG) > 0,
            ShopItemAutoTradeFlag = JsonUtil.GetIntValue(dataDict, KEY_SHOPAUTOTRADEFLAG) > 0,
            PrimaryTerritoryFlag = JsonUtil.GetIntValue(dataDict, KEY_TERRITORYFLAG) > 0,
        };

        return landData;
    }

    /// <summary>
    /// Builds a family record. FamilyState is fixed to Family rather than read, guild id, mark and
    /// bankruptcy are not read, and the lord hero is assigned after construction so that its level
    /// can be reset.
    /// </summary>
    public static KingdomData.FamilyData DoJsonDeserializeFamilyData(Dictionary<string, System.Object> dataDict) {
        // create kingdom data object
        KingdomData kingdomData = new KingdomData();
        kingdomData.WorldID       = JsonUtil.GetIntValue(dataDict, KEY_WID);
        kingdomData.WorldAddress  = JsonUtil.GetIntValue(dataDict, KEY_WADDR);
        kingdomData.KingdomID     = JsonUtil.GetLongValue(dataDict, KEY_KID);
        kingdomData.KingdomAddress= JsonUtil.GetLongValue(dataDict, KEY_KADDR);
        kingdomData.NameValue     = JsonUtil.GetStringValue(dataDict, KEY_KNAME);
 
        // Only the guild name is taken from the guild keys; the other guild fields keep the values
        // FamilyData starts with.
        KingdomData.FamilyData landData = new KingdomData.FamilyData() {
            Kingdom   = kingdomData,
            LandIndex = (GLEnum.KingdomLandIndex)JsonUtil.GetIntValue(dataDict, KEY_LANDID),
            LandType  = (GLEnum.KingdomLandType)JsonUtil.GetIntValue(dataDict, KEY_LANDTYPE),
            UserID    = JsonUtil.GetLongValue(dataDict, KEY_USERID),
            UserNickName = JsonUtil.GetStringValue(dataDict, KEY_USERNICK),
            UserGuildName = JsonUtil.GetStringValue(dataDict, KEY_USERGUILD),
            VIPPoint = JsonUtil.GetIntValue(dataDict, KEY_VIPPOINT),
            ReputationValue= JsonUtil.GetIntValue(dataDict, KEY_REPUVALUE),
            ReputationNameFmID = JsonUtil.GetLongValue(dataDict, KEY_REPUNAME),
            FamilyState = GLEnum.FamilyState.Family,
            LandNameValue = JsonUtil.GetStringValue(dataDict, KEY_LNAME),
            TerritoryID = JsonUtil.GetLongValue(dataDict, KEY_TID),
            TerritoryNameValue = JsonUtil.GetStringValue(dataDict, KEY_TNAME),
            OccupyStartTime  = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(dataDict, KEY_OCCUPYSTARTTIME)),
            LandState = (GLEnum.KingdomLandState)JsonUtil.GetIntValue(dataDict, KEY_STATE),
            StateStartTime = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(dataDict, KEY_STATESTARTTIME)),
            StateDurationTime = JsonUtil.GetLongValue(dataDict, KEY_STATEDURATIIONTIME),
            AddrX  = JsonUtil.GetIntValue(dataDict, KEY_ADDRX),
            AddrY  = JsonUtil.GetIntValue(dataDict, KEY_ADDRY),
            Contribution = JsonUtil.GetIntValue(dataDict, KEY_CONTRIBUTION),
            RankingID = JsonUtil.GetLongValue(dataDict, KEY_RANKINGID),
            BonusDiaCount = JsonUtil.GetIntValue(dataDict, KEY_BONUSDIACOUNT),
            IsBeginnerFlag = JsonUtil.GetIntValue(dataDict, KEY_BEGINNERFLAG) > 0,
            IsReqFamilyFlag = JsonUtil.GetIntValue(dataDict, KEY_REQFAMILYFLAG) == 0,
        };

        // The lookup uses -1 as the default id, as elsewhere in this class.
        landData.LordHeroData = DM.Inst.GetHeroUnitData(JsonUtil.GetIntValue(dataDict, KEY_LORDHEROID, -1));
        // Level is set on whatever object the lookup returns and is dereferenced with no null
        // check, so the hero id must resolve to an object for this line to succeed.
        landData.LordHeroData.Level = 0;

        // Returns the record with its level already reset, so callers never see the level that
        // came from the lookup.
        return landData;
    }

    /// <summary>
    /// Builds a neighbour tax record with the common land fields plus TaxGoldCount, read as long.
    /// Unlike the neighbour builder, it has no switch and reads VIPPoint unconditionally.
    /// </summary>
    public static KingdomData.NeighborTaxLandData DoJsonDeserializeNeighborTaxKingdomLandData(Dictionary<string, System.Object> dataDict) {
        // create kingdom data object
        KingdomData kingdomData = new KingdomData();
        kingdomData.WorldID       = JsonUtil.GetIntValue(dataDict, KEY_WID);
        kingdomData.WorldAddress  = JsonUtil.GetIntValue(dataDict, KEY_WADDR);
        kingdomData.KingdomID     = JsonUtil.GetLongValue(dataDict, KEY_KID);
        kingdomData.KingdomAddress= JsonUtil.GetLongValue(dataDict, KEY_KADDR);
        kingdomData.NameValue     = JsonUtil.GetStringValue(dataDict, KEY_KNAME);
 
        // All fields are set in the initializer; there are no post-construction assignments in
        // this builder.
        KingdomData.NeighborTaxLandData landData = new KingdomData.NeighborTaxLandData() {
            Kingdom   = kingdomData,
            LandIndex = (GLEnum.KingdomLandIndex)JsonUtil.GetIntValue(dataDict, KEY_LANDID),
            LandType  = (GLEnum.KingdomLandType)JsonUtil.GetIntValue(dataDict, KEY_LANDTYPE),
            UserID    = JsonUtil.GetLongValue(dataDict, KEY_USERID),
            UserNickName = JsonUtil.GetStringValue(dataDict, KEY_USERNICK),
            UserGuildID = JsonUtil.GetLongValue(dataDict, KEY_USERGUILDID),
            UserGuildName = JsonUtil.GetStringValue(dataDict, KEY_USERGUILD),
            UserGuildMarkID = JsonUtil.GetIntValue(dataDict, KEY_USERGUILDMARK),
            UserGuildBankruptcy = JsonUtil.GetIntValue(dataDict, KEY_USERGUILDBANKRUPTCY),
            VIPPoint = JsonUtil.GetIntValue(dataDict, KEY_VIPPOINT),
            ReputationValue= JsonUtil.GetIntValue(dataDict, KEY_REPUVALUE),
            ReputationNameFmID = JsonUtil.GetLongValue(dataDict, KEY_REPUNAME),
            FamilyState = (GLEnum.FamilyState)JsonUtil.GetIntValue(dataDict, KEY_FAMILYSTATE),
            LandNameValue = JsonUtil.GetStringValue(dataDict, KEY_LNAME),
            TerritoryID = JsonUtil.GetLongValue(dataDict, KEY_TID),
            TerritoryNameValue = JsonUtil.GetStringValue(dataDict, KEY_TNAME),
            LordHeroData= DM.Inst.GetHeroUnitData(JsonUtil.GetIntValue(dataDict, KEY_LORDHEROID, -1)),
            OccupyStartTime  = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(dataDict, KEY_OCCUPYSTARTTIME)),
            LandState = (GLEnum.KingdomLandState)JsonUtil.GetIntValue(dataDict, KEY_STATE),
            StateStartTime = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(dataDict, KEY_STATESTARTTIME)),
            StateDurationTime = JsonUtil.GetLongValue(dataDict, KEY_STATEDURATIIONTIME),
            AddrX  = JsonUtil.GetIntValue(dataDict, KEY_ADDRX),
            AddrY  = JsonUtil.GetIntValue(dataDict, KEY_ADDRY),
            TaxGoldCount  = JsonUtil.GetLongValue(dataDict, KEY_TAXGOLD),
        };

        return landData;
    }

    /// <summary>
    /// Overwrites the fields of an existing land in place and returns nothing. It does not touch
    /// LandIndex, Kingdom or the territory counts, so those keep their current values.
    /// </summary>
    public static void DoJsonDeserializeKingdomLandData(KingdomData.LandData landData, Dictionary<string, System.Object> dataDict) {
        // LandType is reassigned even though the land's index is left alone, so one land slot can
        // change type through this call.
        landData.LandType = (GLEnum.KingdomLandType)JsonUtil.GetIntValue(dataDict, KEY_LANDTYPE);
        landData.UserID   = JsonUtil.GetLongValue(dataDict, KEY_USERID);
        landData.UserNickName = JsonUtil.GetStringValue(dataDict, KEY_USERNICK);
        landData.UserGuildID = JsonUtil.GetLongValue(dataDict, KEY_USERGUILDID);
        landData.UserGuildName = JsonUtil.GetStringValue(dataDict, KEY_USERGUILD);
        landData.UserGuildMarkID = JsonUtil.GetIntValue(dataDict, KEY_USERGUILDMARK);
        landData.UserGuildBankruptcy = JsonUtil.GetIntValue(dataDict, KEY_USERGUILDBANKRUPTCY);
        // The mark and flag ids and colours are read only here and in JsonDeserializeLandData.
        landData.MarkID = JsonUtil.GetIntValue(dataDict, KEY_USERMARKID);
        landData.MarkColorID = JsonUtil.GetIntValue(dataDict, KEY_USERMARKCOLORID);
        landData.FlagID = JsonUtil.GetIntValue(dataDict, KEY_USERFLAGID);
        landData.FlagColorID = JsonUtil.GetIntValue(dataDict, KEY_USERFLAGCOLORID);
        landData.ReputationValue= JsonUtil.GetIntValue(dataDict, KEY_REPUVALUE);
        landData.ReputationNameFmID = JsonUtil.GetLongValue(dataDict, KEY_REPUNAME);
        landData.LandNameValue  = JsonUtil.GetStringValue(dataDict, KEY_LNAME);
        landData.TerritoryID = JsonUtil.GetLongValue(dataDict, KEY_TID);
        landData.TerritoryNameValue = JsonUtil.GetStringValue(dataDict, KEY_TNAME);
        // The hero reference is replaced on every call, becoming whatever the lookup returns for
        // the id or for the -1 default.
        landData.LordHeroData = DM.Inst.GetHeroUnitData(JsonUtil.GetIntValue(dataDict, KEY_LORDHEROID, -1));
        landData.OccupyStartTime= GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(dataDict, KEY_OCCUPYSTARTTIME));
        landData.LandState = (GLEnum.KingdomLandState)JsonUtil.GetIntValue(dataDict, KEY_STATE);
        landData.StateStartTime = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(dataDict, KEY_STATESTARTTIME));
        landData.StateDurationTime = JsonUtil.GetLongValue(dataDict, KEY_STATEDURATIIONTIME);
        landData.AddrX          = JsonUtil.GetIntValue(dataDict, KEY_ADDRX);
        landData.AddrY          = JsonUtil.GetIntValue(dataDict, KEY_ADDRY);
        // Value1 is read as an int with no range check; which land type uses it is not decided
        // here.
        landData.Value1         = JsonUtil.GetIntValue(dataDict, KEY_VALUE1);
    }

    /// <summary>
    /// Writes one dictionary per land into a new list and stores that list under "LandList" in
    /// dataDict. Calling it twice on the same dataDict would throw, because Add rejects the
    /// repeated key.
    /// </summary>
    private static void JsonSerializeLandData(Dictionary<string, System.Object> dataDict, KingdomData kingdomData) {
        List<System.Object> dataList = new List<System.Object>();
        // Declared outside the loop but replaced with a new dictionary each pass, so every land
        // gets its own entry and none share a dictionary.
        Dictionary<string, System.Object> targetDataDict = null;
        // Lands are written in the order GetLandDataList returns them, and JsonDeserializeLandData
        // adds them back in list order.
        List<KingdomData.LandData> landDataList = kingdomData.GetLandDataList();
        foreach (KingdomData.LandData landData in landDataList) {
            targetDataDict = new Dictionary<string, System.Object>();
            // Enums are written as their integer values, matching the integer casts used when they
            // are read back.
            targetDataDict.Add(KEY_LANDID, (int)landData.LandIndex);
            targetDataDict.Add(KEY_LANDTYPE, (int)landData.LandType);
            targetDataDict.Add(KEY_USERID, landData.UserID);
            targetDataDict.Add(KEY_USERNICK, landData.UserNickName);
            targetDataDict.Add(KEY_USERGUILDID, landData.UserGuildID);
            targetDataDict.Add(KEY_USERGUILD, landData.UserGuildName);
            targetDataDict.Add(KEY_USERGUILDMARK, landData.UserGuildMarkID);
            targetDataDict.Add(KEY_USERGUILDBANKRUPTCY, landData.UserGuildBankruptcy);
            targetDataDict.Add(KEY_REPUVALUE, landData.ReputationValue);
            targetDataDict.Add(KEY_REPUNAME, landData.ReputationNameFmID);
            targetDataDict.Add(KEY_LNAME, landData.LandNameValue);
            targetDataDict.Add(KEY_TID, landData.TerritoryID);
            targetDataDict.Add(KEY_TNAME, landData.TerritoryNameValue);
            // Writes -1 when there is no lord hero, which the readers pass back to GetHeroUnitData
            // as the same -1.
            targetDataDict.Add(KEY_LORDHEROID, (landData.LordHeroData == null) ? -1 : landData.LordHeroData.ID);
            // Times are turned into strings with TimeMgr.DateTimeString; they must stay in the
            // format TimeMgr.ParseExact expects, or reading them back fails.
            targetDataDict.Add(KEY_OCCUPYSTARTTIME, GL.Inst.TimeMgr.DateTimeString(landData.OccupyStartTime));
            targetDataDict.Add(KEY_STATE, (int)landData.LandState);
            targetDataDict.Add(KEY_STATESTARTTIME, GL.Inst.TimeMgr.DateTimeString(landData.StateStartTime));
            targetDataDict.Add(KEY_STATEDURATIIONTIME, landData.StateDurationTime);
            targetDataDict.Add(KEY_ADDRX, landData.AddrX);
            targetDataDict.Add(KEY_ADDRY, landData.AddrY);
            dataList.Add(targetDataDict);
        }

        // The list is added even when the kingdom has no lands, so an empty kingdom still produces
        // an empty "LandList" entry.
        dataDict.Add(KEY_LANDLIST, dataList);
    }

    /// <summary>
    /// Reads each entry of "LandList" into a new LandData, points it at kingdomData and adds it
    /// with AddLandData. Several keys read here, such as FamilyState, the marks and Value1, are not
    /// written by JsonSerializeLandData.
    /// </summary>
    private static void JsonDeserializeLandData(Dictionary<string, System.Object> dataDict, KingdomData kingdomData) {
        // landlist data
        List<System.Object> dataList = JsonUtil.GetListValue(dataDict, KEY_LANDLIST);
        // The count is taken once before the loop; the list is not changed while it is read.
        int count = dataList.Count;
        Dictionary<string, System.Object> targetDataDict = null;
 
        KingdomData.LandData landData = null;
        // An index loop is used, with each element cast explicitly below; a non-dictionary element
        // throws InvalidCastException, and lands added before it stay on the kingdom.
        for (int i = 0; i < count; i++) {
            // The explicit cast assumes each list element is a Dictionary<string, object> as
            // JsonSerializeLandData writes it.
            targetDataDict = (Dictionary<string, System.Object>)dataList[i];

            // A new LandData is made for every entry, so no two lands share an object, even when
            // their data is identical.
            landData = new KingdomData.LandData();

            landData.LandIndex = (GLEnum.KingdomLandIndex)JsonUtil.GetIntValue(targetDataDict, KEY_LANDID);
            landData.LandType = (GLEnum.KingdomLandType)JsonUtil.GetIntValue(targetDataDict, KEY_LANDTYPE);
            // Every land points back to the same kingdomData, the one this method is filling, not
            // to a separate copy.
            landData.Kingdom = kingdomData;
            landData.UserID = JsonUtil.GetLongValue(targetDataDict, KEY_USERID);
            landData.UserNickName = JsonUtil.GetStringValue(targetDataDict, KEY_USERNICK);
            landData.UserGuildID = JsonUtil.GetLongValue(targetDataDict, KEY_USERGUILDID);
            landData.UserGuildName = JsonUtil.GetStringValue(targetDataDict, KEY_USERGUILD);
            landData.UserGuildMarkID = JsonUtil.GetIntValue(targetDataDict, KEY_USERGUILDMARK);
            landData.UserGuildBankruptcy = JsonUtil.GetIntValue(targetDataDict, KEY_USERGUILDBANKRUPTCY);
			landData.UserGuildBuildingType = JsonUtil.GetIntValue(targetDataDict, KEY_USERGUILDBUILDINGTYPE);
            landData.MarkID = JsonUtil.GetIntValue(targetDataDict, KEY_USERMARKID);
            landData.MarkColorID = JsonUtil.GetIntValue(targetDataDict, KEY_USERMARKCOLORID);
            landData.FlagID = JsonUtil.GetIntValue(targetDataDict, KEY_USERFLAGID);
            landData.FlagColorID = JsonUtil.GetIntValue(targetDataDict, KEY_USERFLAGCOLORID);
            landData.ReputationValue = JsonUtil.GetIntValue(targetDataDict, KEY_REPUVALUE);
            landData.ReputationNameFmID = JsonUtil.GetLongValue(targetDataDict, KEY_REPUNAME);
			landData.FamilyState = (GLEnum.FamilyState)JsonUtil.GetIntValue(targetDataDict, KEY_FAMILYSTATE);
            landData.LandNameValue = JsonUtil.GetStringValue(targetDataDict, KEY_LNAME);
            landData.TerritoryID = JsonUtil.GetLongValue(targetDataDict, KEY_TID);
            landData.TerritoryNameValue = JsonUtil.GetStringValue(targetDataDict, KEY_TNAME);
            // -1 is the default id when the key is missing, matching what the serializer writes
            // for a land without a lord hero.
            landData.LordHeroData = DM.Inst.GetHeroUnitData(JsonUtil.GetIntValue(targetDataDict, KEY_LORDHEROID, -1));
			landData.OccupyStartTime  = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(targetDataDict, KEY_OCCUPYSTARTTIME));
            landData.LandState = (GLEnum.KingdomLandState)JsonUtil.GetIntValue(targetDataDict, KEY_STATE);
            landData.StateStartTime = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(targetDataDict, KEY_STATESTARTTIME));
            landData.StateDurationTime = JsonUtil.GetLongValue(targetDataDict, KEY_STATEDURATIIONTIME);
            landData.AddrX  = JsonUtil.GetIntValue(targetDataDict, KEY_ADDRX);
            landData.AddrY  = JsonUtil.GetIntValue(targetDataDict, KEY_ADDRY);
            landData.Value1 = JsonUtil.GetIntValue(targetDataDict, KEY_VALUE1);

            // Each land is added as soon as it is filled, so AddLandData decides how duplicate
            // LandIndex values are handled.
            kingdomData.AddLandData(landData);
        }
    }
}
