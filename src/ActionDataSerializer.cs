/*
 * Converts a KingdomActionData's own and enemy action records to and from string-keyed
 * dictionaries of plain values, which are read back through JsonUtil. DoJsonSerialize passes each
 * record of both lists to DoJsonSerializeActionData. That method flattens the record, its start
 * land and its target land into one flat dictionary, and tells the two lands' keys apart with the
 * S_ and T_ prefixes. DoJsonDeserialize works the other way. It first hands the two ID lists to
 * UpdateActionData, then decodes each record with DoJsonDeserializeActionData and appends it.
 * Enums travel as ints, times as strings from GL.Inst.TimeMgr, and heroes as IDs that are looked
 * up again through DM.Inst.
 */
using System.Collections.Generic;

public class ActionDataSerializer {
    #region KEY_DEFINE
    /// <summary>
    /// Each constant is a dictionary key, and the writer and the reader must use the same text for
    /// every one of them. Changing a value changes the stored format for both sides at once.
    /// </summary>
    private const string KEY_AIDLIST = "ActionIDList";
    private const string KEY_ALIST = "ActionList";
    /// <summary>
    /// ActionIDList and EnemyActionIDList are read only in DoJsonDeserialize. The serialize methods
    /// in this class write no entry under either key.
    /// </summary>
    private const string KEY_EIDLIST = "EnemyActionIDList";
    private const string KEY_ELIST = "ActionEnemyList";
    private const string KEY_ID = "ActionID";
    private const string KEY_TYPE = "ActionType";
    private const string KEY_FLAG = "ActionFlag";
    private const string KEY_SUBID = "SubActionID";
    private const string KEY_INACTIVE = "InactiveFlag";
    private const string KEY_STARTTIME = "StartTime";
    private const string KEY_REQTIME = "ReqTime";
    private const string KEY_REREQTIME = "RemainingReqTime";
    private const string KEY_GOLDCOUNT = "GoldCount";
    private const string KEY_FOODCOUNT = "FoodCount";
    private const string KEY_WOODCOUNT = "WoodCount";
    private const string KEY_IRONCOUNT = "IronCount";
    private const string KEY_HEROLIST = "CorpsHeroList";
    private const string KEY_HEROMASTER = "HeroMasterID";
    private const string KEY_CORPSFLAGID = "CorpsFlagID";
    private const string KEY_WID = "WorldID";
    private const string KEY_WADDR = "WorldAddress";
    private const string KEY_KID = "KingdomID";
    private const string KEY_KADDR = "KingdomAddress";
    private const string KEY_KNAME = "KingdomNameValue";
    private const string KEY_KLANDID = "KingdomLandID";
    private const string KEY_KLANDTYPE = "KingdomLandType";
    private const string KEY_USERID = "UserID";
    private const string KEY_USERNICK = "UserNickName";
    private const string KEY_MARKID = "MarkID";
    private const string KEY_MARKCOLORID = "MarkColorID";
    private const string KEY_FLAGID = "FlagID";
    private const string KEY_FLAGCOLORID = "FlagColorID";
    private const string KEY_USERGUILDID = "GuildID";
    private const string KEY_USERGUILD = "GuildName";
    private const string KEY_USERGUILDMARK = "GuildMarkID";
    private const string KEY_USERGUILDBANKRUPTCY = "GuildBankruptcyState";
    private const string KEY_REPUVALUE = "ReputationValue";
    private const string KEY_REPUNAME = "ReputationNameFmID";
    private const string KEY_FAMILYSTATE = "FamilyState";
    private const string KEY_TID = "TerritoryID";
    private const string KEY_KLANDNAME = "KingdomLandNameValue";
    private const string KEY_TNAME = "TerritoryNameValue";
    private const string KEY_LORDHEROID = "LordHeroID";
    private const string KEY_OCCUPYSTARTTIME = "OccupyStartTime";
    private const string KEY_STATE = "LandState";
    private const string KEY_STATESTARTTIME = "StateStartTime";
    private const string KEY_STATEDURATIIONTIME = "StateDurationTime";
    private const string KEY_ADDRX = "AddrX";
    private const string KEY_ADDRY = "AddrY";
    private const string KEY_VALUE1 = "Value1";
    /// <summary>
    /// Prefixes placed before the land keys. For example, the start land's world ID is stored as
    /// "S_WorldID" and the target's as "T_WorldID". Both lands share one dictionary, so without the
    /// prefixes the second Add of the same key would throw ArgumentException.
    /// </summary>
    private const string KEY_PRE_START = "S_";
    private const string KEY_PRE_TARGET = "T_";
    #endregion


    /// <summary>
    /// Returns a dictionary with exactly two entries, ActionList and ActionEnemyList. Each is a
    /// list of per-action dictionaries in the order GetActionDataList and GetEnemyDataList return
    /// them. An empty source list still produces its key, holding an empty list.
    /// </summary>
    public static Dictionary<string, object> DoJsonSerialize(KingdomActionData kingdomActionData) {
        Dictionary<string, object> dataDict = new Dictionary<string, object>();

        List<KingdomActionData.ActionData> aDataList = kingdomActionData.GetActionDataList();
        List<Dictionary<string, object>> aDictData = new List<Dictionary<string, object>>();
        foreach(KingdomActionData.ActionData actionData in aDataList) {
            aDictData.Add(DoJsonSerializeActionData(actionData));
        }
        dataDict.Add(KEY_ALIST, aDictData);

        // aDictData must be a new list here. The first list is already stored under ActionList, so
        // reusing it would put the enemy entries into ActionList as well.
        aDataList = kingdomActionData.GetEnemyDataList();
        aDictData = new List<Dictionary<string, object>>();
        foreach(KingdomActionData.ActionData actionData in aDataList) {
            aDictData.Add(DoJsonSerializeActionData(actionData));
        }
        dataDict.Add(KEY_ELIST, aDictData);
        return dataDict;
    }

    /// <summary>
    /// Fills an existing KingdomActionData in three steps. UpdateActionData receives both ID lists
    /// before any record is added. Own records then go through AddActionData and enemy records
    /// through AddEnemyData, each decoded with a matching isEnemyData. This method only appends and
    /// removes nothing itself.
    /// </summary>
    public static void DoJsonDeserialize(KingdomActionData kingdomActionData, Dictionary<string, object> dataDict) {
        List<object> aJsonList = JsonUtil.GetListValue(dataDict, KEY_AIDLIST);
        List<object> eJsonList = JsonUtil.GetListValue(dataDict, KEY_EIDLIST);
        // ConvertAll unboxes each element with a (long) cast. An element boxed as int or double
        // instead of long throws InvalidCastException, so the parsed lists must hold whole numbers
        // as long.
        kingdomActionData.UpdateActionData(aJsonList.ConvertAll(value => (long)value), eJsonList.ConvertAll(value => (long)value));

        aJsonList = JsonUtil.GetListValue(dataDict, KEY_ALIST);
        KingdomActionData.ActionData aData;
        // foreach casts each list element to Dictionary<string, object>, and any other element
        // type throws InvalidCastException. A fresh ActionData is created for each element, so no
        // two decoded records share an instance.
        foreach(Dictionary<string, object> actionDict in aJsonList) {
            aData = new KingdomActionData.ActionData();
            DoJsonDeserializeActionData(aData, actionDict, false);
            kingdomActionData.AddActionData(aData);
        }

        aJsonList = JsonUtil.GetListValue(dataDict, KEY_ELIST);
        foreach(Dictionary<string, object> actionDict in aJsonList) {
            aData = new KingdomActionData.ActionData();
            DoJsonDeserializeActionData(aData, actionDict, true);
            kingdomActionData.AddEnemyData(aData);
        }
    }

    #region SERIALIZE_DATA
    /// <summary>
    /// Flattens one record: action fields first, then the start land under S_ keys, then the target
    /// land under T_ keys. MasterHeroData and each land's LordHeroData are read through .ID. For
    /// that reason they, StartLandData, TargetLandData and each land's Kingdom must all be non-null
    /// before this is called.
    /// </summary>
    public static Dictionary<string, object> DoJsonSerializeActionData(KingdomActionData.ActionData actionData) {
        Dictionary<string, object> dataDict = new Dictionary<string, object>();

        dataDict.Add(KEY_ID, actionData.ActionID);
        dataDict.Add(KEY_TYPE, (int)(actionData.ActionType));
        dataDict.Add(KEY_FLAG, (int)(actionData.ActionFlag));
        dataDict.Add(KEY_SUBID, actionData.SubActionID);
        dataDict.Add(KEY_INACTIVE, (int)(actionData.InactiveFlag));
        // Times are written as strings from GL.Inst.TimeMgr.DateTimeString.
        // DoJsonDeserializeActionData reads them back with TimeMgr.ParseExact, so both must agree
        // on one format.
        dataDict.Add(KEY_STARTTIME, GL.Inst.TimeMgr.DateTimeString(actionData.StartTime));
        dataDict.Add(KEY_REQTIME, actionData.ReqTime);
        dataDict.Add(KEY_REREQTIME, actionData.RemainingReqTime);
        dataDict.Add(KEY_GOLDCOUNT, actionData.GoldCount);
        dataDict.Add(KEY_FOODCOUNT, actionData.FoodCount);
        dataDict.Add(KEY_WOODCOUNT, actionData.WoodCount);
        dataDict.Add(KEY_IRONCOUNT, actionData.IronCount);
        // The list object itself is stored, not a copy. Changes made to HeroHiredIDList before the
        // dictionary is written out therefore appear in it.
        dataDict.Add(KEY_HEROLIST, actionData.HeroHiredIDList);
        // Only the hero's ID is stored. The reader rebuilds the hero object from that ID through
        // DM.Inst.GetHeroUnitData.
        dataDict.Add(KEY_HEROMASTER, actionData.MasterHeroData.ID);
        dataDict.Add(KEY_CORPSFLAGID, actionData.CorpsFlagID);

        // Start land. Unlike the target block below, it also writes MarkID, MarkColorID, FlagID
        // and FlagColorID.
        KingdomData.LandData cmpData = actionData.StartLandData;
        dataDict.Add(KEY_PRE_START + KEY_WID, cmpData.Kingdom.WorldID);
        dataDict.Add(KEY_PRE_START + KEY_WADDR, cmpData.Kingdom.WorldAddress);
        dataDict.Add(KEY_PRE_START + KEY_KID, cmpData.Kingdom.KingdomID);
        dataDict.Add(KEY_PRE_START + KEY_KADDR, cmpData.Kingdom.KingdomAddress);
        dataDict.Add(KEY_PRE_START + KEY_KNAME, cmpData.Kingdom.NameValue);
        dataDict.Add(KEY_PRE_START + KEY_KLANDID, (int)(cmpData.LandIndex));
        dataDict.Add(KEY_PRE_START + KEY_KLANDTYPE, (int)(cmpData.LandType));
        dataDict.Add(KEY_PRE_START + KEY_USERID, cmpData.UserID);
        dataDict.Add(KEY_PRE_START + KEY_USERNICK, cmpData.UserNickName);
        dataDict.Add(KEY_PRE_START + KEY_MARKID, cmpData.MarkID);
        dataDict.Add(KEY_PRE_START + KEY_MARKCOLORID, cmpData.MarkColorID);
        dataDict.Add(KEY_PRE_START + KEY_FLAGID, cmpData.FlagID);
        dataDict.Add(KEY_PRE_START + KEY_FLAGCOLORID, cmpData.FlagColorID);
        dataDict.Add(KEY_PRE_START + KEY_USERGUILDID, cmpData.UserGuildID);
        dataDict.Add(KEY_PRE_START + KEY_USERGUILD, cmpData.UserGuildName);
        dataDict.Add(KEY_PRE_START + KEY_USERGUILDMARK, cmpData.UserGuildMarkID);
        dataDict.Add(KEY_PRE_START + KEY_USERGUILDBANKRUPTCY, cmpData.UserGuildBankruptcy);
        dataDict.Add(KEY_PRE_START + KEY_REPUVALUE, cmpData.ReputationValue);
        dataDict.Add(KEY_PRE_START + KEY_REPUNAME, cmpData.ReputationNameFmID);
        dataDict.Add(KEY_PRE_START + KEY_FAMILYSTATE, (int)(cmpData.FamilyState));
        dataDict.Add(KEY_PRE_START + KEY_TID, cmpData.TerritoryID);
        dataDict.Add(KEY_PRE_START + KEY_KLANDNAME, cmpData.LandNameValue);
        dataDict.Add(KEY_PRE_START + KEY_TNAME, cmpData.TerritoryName);
        dataDict.Add(KEY_PRE_START + KEY_LORDHEROID, cmpData.LordHeroData.ID);
        dataDict.Add(KEY_PRE_START + KEY_OCCUPYSTARTTIME, GL.Inst.TimeMgr.DateTimeString(cmpData.OccupyStartTime));
        dataDict.Add(KEY_PRE_START + KEY_STATE, (int)(cmpData.LandState));
        dataDict.Add(KEY_PRE_START + KEY_STATESTARTTIME, GL.Inst.TimeMgr.DateTimeString(cmpData.StateStartTime));
        dataDict.Add(KEY_PRE_START + KEY_STATEDURATIIONTIME, cmpData.StateDurationTime);
        dataDict.Add(KEY_PRE_START + KEY_ADDRX, cmpData.AddrX);
        dataDict.Add(KEY_PRE_START + KEY_ADDRY, cmpData.AddrY);
        dataDict.Add(KEY_PRE_START + KEY_VALUE1, cmpData.Value1);

        // cmpData now points to the target land. The keys follow the start block with the T_
        // prefix, minus the four mark and flag IDs.
        cmpData = actionData.TargetLandData;
        dataDict.Add(KEY_PRE_TARGET + KEY_WID, cmpData.Kingdom.WorldID);
        dataDict.Add(KEY_PRE_TARGET + KEY_WADDR, cmpData.Kingdom.WorldAddress);
        dataDict.Add(KEY_PRE_TARGET + KEY_KID, cmpData.Kingdom.KingdomID);
        dataDict.Add(KEY_PRE_TARGET + KEY_KADDR, cmpData.Kingdom.KingdomAddress);
        dataDict.Add(KEY_PRE_TARGET + KEY_KNAME, cmpData.Kingdom.NameValue);
        dataDict.Add(KEY_PRE_TARGET + KEY_KLANDID, (int)(cmpData.LandIndex));
        dataDict.Add(KEY_PRE_TARGET + KEY_KLANDTYPE, (int)(cmpData.LandType));
        dataDict.Add(KEY_PRE_TARGET + KEY_USERID, cmpData.UserID);
        dataDict.Add(KEY_PRE_TARGET + KEY_USERNICK, cmpData.UserNickName);
        dataDict.Add(KEY_PRE_TARGET + KEY_USERGUILDID, cmpData.UserGuildID);
        dataDict.Add(KEY_PRE_TARGET + KEY_USERGUILD, cmpData.UserGuildName);
        dataDict.Add(KEY_PRE_TARGET + KEY_USERGUILDMARK, cmpData.UserGuildMarkID);
        dataDict.Add(KEY_PRE_TARGET + KEY_USERGUILDBANKRUPTCY, cmpData.UserGuildBankruptcy);
        dataDict.Add(KEY_PRE_TARGET + KEY_REPUVALUE, cmpData.ReputationValue);
        dataDict.Add(KEY_PRE_TARGET + KEY_REPUNAME, cmpData.ReputationNameFmID);
        // FamilyState is written for both the start land and the target land.
        dataDict.Add(KEY_PRE_TARGET + KEY_FAMILYSTATE, (int)(cmpData.FamilyState));
        dataDict.Add(KEY_PRE_TARGET + KEY_TID, cmpData.TerritoryID);
        dataDict.Add(KEY_PRE_TARGET + KEY_KLANDNAME, cmpData.LandNameValue);
        dataDict.Add(KEY_PRE_TARGET + KEY_TNAME, cmpData.TerritoryName);
        dataDict.Add(KEY_PRE_TARGET + KEY_LORDHEROID, cmpData.LordHeroData.ID);
        dataDict.Add(KEY_PRE_TARGET + KEY_OCCUPYSTARTTIME, GL.Inst.TimeMgr.DateTimeString(cmpData.OccupyStartTime));
        dataDict.Add(KEY_PRE_TARGET + KEY_STATE, (int)(cmpData.LandState));
        dataDict.Add(KEY_PRE_TARGET + KEY_STATESTARTTIME, GL.Inst.TimeMgr.DateTimeString(cmpData.StateStartTime));
        dataDict.Add(KEY_PRE_TARGET + KEY_STATEDURATIIONTIME, cmpData.StateDurationTime);
        dataDict.Add(KEY_PRE_TARGET + KEY_ADDRX, cmpData.AddrX);
        dataDict.Add(KEY_PRE_TARGET + KEY_ADDRY, cmpData.AddrY);
        dataDict.Add(KEY_PRE_TARGET + KEY_VALUE1, cmpData.Value1);
        return dataDict;
    }

    /// <summary>
    /// Copies values from dataDict into actionData, and isEnemyData chooses which optional keys are
    /// read. Enemy records read the start land's mark, flag and FamilyState, but skip the hired
    /// hero list, both Value1 entries and the target FamilyState. Own records read the hero list,
    /// both Value1 entries and the target FamilyState, but none of the start land's mark, flag or
    /// FamilyState keys.
    /// </summary>
    public static void DoJsonDeserializeActionData(KingdomActionData.ActionData actionData, Dictionary<string, object> dataDict, bool isEnemyData) {
        actionData.ActionID = JsonUtil.GetLongValue(dataDict, KEY_ID);
        // Enums are stored as ints, and casting back accepts any int, including one that matches
        // no named member.
        actionData.ActionType = (GLEnum.KingdomActionType)JsonUtil.GetIntValue(dataDict, KEY_TYPE);
        actionData.ActionFlag = (GLEnum.KingdomActionFlag)JsonUtil.GetIntValue(dataDict, KEY_FLAG);
        actionData.SubActionID = JsonUtil.GetLongValue(dataDict, KEY_SUBID);
        actionData.InactiveFlag = (GLEnum.KingdomInactiveFlag)JsonUtil.GetIntValue(dataDict, KEY_INACTIVE);
        // ParseExact reverses the DateTimeString output written by DoJsonSerializeActionData.
        actionData.StartTime = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(dataDict, KEY_STARTTIME));
        actionData.ReqTime = JsonUtil.GetLongValue(dataDict, KEY_REQTIME);
        actionData.RemainingReqTime = JsonUtil.GetLongValue(dataDict, KEY_REREQTIME);
        // Resource counts are read as double, whatever numeric form they were written in.
        actionData.GoldCount = JsonUtil.GetDoubleValue(dataDict, KEY_GOLDCOUNT);
        actionData.FoodCount = JsonUtil.GetDoubleValue(dataDict, KEY_FOODCOUNT);
        actionData.WoodCount = JsonUtil.GetDoubleValue(dataDict, KEY_WOODCOUNT);
        actionData.IronCount = JsonUtil.GetDoubleValue(dataDict, KEY_IRONCOUNT);
        // Only the ID is stored in the dictionary. The hero object comes from
        // DM.Inst.GetHeroUnitData at read time, so it reflects the data loaded now, not the data
        // present when the record was written.
        actionData.MasterHeroData = DM.Inst.GetHeroUnitData(JsonUtil.GetIntValue(dataDict, KEY_HEROMASTER));
        actionData.CorpsFlagID = JsonUtil.GetIntValue(dataDict, KEY_CORPSFLAGID);

        if(!isEnemyData) {
            List<object> heroJsonList = JsonUtil.GetListValue(dataDict, KEY_HEROLIST);
            // foreach unboxes each element as long. The IDs are appended to whatever
            // HeroHiredIDList already holds, so decoding twice into the same ActionData would add
            // them twice.
            foreach(long heroJsonValue in heroJsonList) {
                actionData.HeroHiredIDList.Add(heroJsonValue);
            }
        }
        
        // A separate KingdomData is built for each land. Each one is given the current
        // DM.Inst.UserInfoData, which is not part of the stored dictionary.
        KingdomData.LandData cmpData = actionData.StartLandData;
        KingdomData kingdomData = new KingdomData();
        kingdomData.UserInfoData = DM.Inst.UserInfoData;
        kingdomData.WorldID = JsonUtil.GetIntValue(dataDict, KEY_PRE_START + KEY_WID);
        kingdomData.WorldAddress = JsonUtil.GetIntValue(dataDict, KEY_PRE_START + KEY_WADDR);
        kingdomData.KingdomID = JsonUtil.GetLongValue(dataDict, KEY_PRE_START + KEY_KID);
        kingdomData.KingdomAddress = JsonUtil.GetLongValue(dataDict, KEY_PRE_START + KEY_KADDR);
        kingdomData.NameValue = JsonUtil.GetStringValue(dataDict, KEY_PRE_START + KEY_KNAME);
        cmpData.Kingdom = kingdomData;
        cmpData.LandIndex = (GLEnum.KingdomLandIndex)JsonUtil.GetIntValue(dataDict, KEY_PRE_START + KEY_KLANDID);
        cmpData.LandType = (GLEnum.KingdomLandType)JsonUtil.GetIntValue(dataDict, KEY_PRE_START + KEY_KLANDTYPE);
        cmpData.UserID = JsonUtil.GetLongValue(dataDict, KEY_PRE_START + KEY_USERID);
        cmpData.UserNickName = JsonUtil.GetStringValue(dataDict, KEY_PRE_START + KEY_USERNICK);
        cmpData.UserGuildID = JsonUtil.GetLongValue(dataDict, KEY_PRE_START + KEY_USERGUILDID);
        cmpData.UserGuildName = JsonUtil.GetStringValue(dataDict, KEY_PRE_START + KEY_USERGUILD);
        cmpData.UserGuildMarkID = JsonUtil.GetIntValue(dataDict, KEY_PRE_START + KEY_USERGUILDMARK);
        cmpData.UserGuildBankruptcy = JsonUtil.GetIntValue(dataDict, KEY_PRE_START + KEY_USERGUILDBANKRUPTCY);
        cmpData.ReputationValue = JsonUtil.GetIntValue(dataDict, KEY_PRE_START + KEY_REPUVALUE);
        cmpData.ReputationNameFmID = JsonUtil.GetLongValue(dataDict, KEY_PRE_START + KEY_REPUNAME);
        cmpData.TerritoryID = JsonUtil.GetLongValue(dataDict, KEY_PRE_START + KEY_TID);
        cmpData.LandNameValue = JsonUtil.GetStringValue(dataDict, KEY_PRE_START + KEY_KLANDNAME);
        cmpData.TerritoryNameValue = JsonUtil.GetStringValue(dataDict, KEY_PRE_START + KEY_TNAME);
        cmpData.LordHeroData = DM.Inst.GetHeroUnitData(JsonUtil.GetIntValue(dataDict, KEY_PRE_START + KEY_LORDHEROID));
        cmpData.OccupyStartTime = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(dataDict, KEY_PRE_START + KEY_OCCUPYSTARTTIME));
        cmpData.LandState = (GLEnum.KingdomLandState)JsonUtil.GetIntValue(dataDict, KEY_PRE_START + KEY_STATE);
        cmpData.StateStartTime = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(dataDict, KEY_PRE_START + KEY_STATESTARTTIME));
        cmpData.StateDurationTime = JsonUtil.GetLongValue(dataDict, KEY_PRE_START + KEY_STATEDURATIIONTIME);
        cmpData.AddrX = JsonUtil.GetIntValue(dataDict, KEY_PRE_START + KEY_ADDRX);
        cmpData.AddrY = JsonUtil.GetIntValue(dataDict, KEY_PRE_START + KEY_ADDRY);
        // The mark, flag and FamilyState keys are read for enemy records' start land only. For own
        // records, those members keep whatever the new ActionData already held.
        if (isEnemyData) {
            cmpData.MarkID = JsonUtil.GetIntValue(dataDict, KEY_PRE_START + KEY_MARKID);
            cmpData.MarkColorID = JsonUtil.GetIntValue(dataDict, KEY_PRE_START + KEY_MARKCOLORID);
            cmpData.FlagID = JsonUtil.GetIntValue(dataDict, KEY_PRE_START + KEY_FLAGID);
            cmpData.FlagColorID = JsonUtil.GetIntValue(dataDict, KEY_PRE_START + KEY_FLAGCOLORID);
            cmpData.FamilyState = (GLEnum.FamilyState)JsonUtil.GetIntValue(dataDict, KEY_PRE_START + KEY_FAMILYSTATE);
        }
        else
        {
            // Value1 is read for the start land of own records only.
            cmpData.Value1 = JsonUtil.GetIntValue(dataDict, KEY_PRE_START + KEY_VALUE1);
        }

        // Repeats the start-land steps for the target land using T_ keys, with a new KingdomData
        // of its own. No mark or flag keys are read here.
        cmpData = actionData.TargetLandData;
        kingdomData = new KingdomData();
        kingdomData.UserInfoData = DM.Inst.UserInfoData;
        kingdomData.WorldID = JsonUtil.GetIntValue(dataDict, KEY_PRE_TARGET + KEY_WID);
        kingdomData.WorldAddress = JsonUtil.GetIntValue(dataDict, KEY_PRE_TARGET + KEY_WADDR);
        kingdomData.KingdomID = JsonUtil.GetLongValue(dataDict, KEY_PRE_TARGET + KEY_KID);
        kingdomData.KingdomAddress = JsonUtil.GetLongValue(dataDict, KEY_PRE_TARGET + KEY_KADDR);
        kingdomData.NameValue = JsonUtil.GetStringValue(dataDict, KEY_PRE_TARGET + KEY_KNAME);
        cmpData.Kingdom = kingdomData;
        cmpData.LandIndex = (GLEnum.KingdomLandIndex)JsonUtil.GetIntValue(dataDict, KEY_PRE_TARGET + KEY_KLANDID);
        cmpData.LandType = (GLEnum.KingdomLandType)JsonUtil.GetIntValue(dataDict, KEY_PRE_TARGET + KEY_KLANDTYPE);
        cmpData.UserID = JsonUtil.GetLongValue(dataDict, KEY_PRE_TARGET + KEY_USERID);
        cmpData.UserNickName = JsonUtil.GetStringValue(dataDict, KEY_PRE_TARGET + KEY_USERNICK);
        cmpData.UserGuildID = JsonUtil.GetLongValue(dataDict, KEY_PRE_TARGET + KEY_USERGUILDID);
        cmpData.UserGuildName = JsonUtil.GetStringValue(dataDict, KEY_PRE_TARGET + KEY_USERGUILD);
        cmpData.UserGuildMarkID = JsonUtil.GetIntValue(dataDict, KEY_PRE_TARGET + KEY_USERGUILDMARK);
        cmpData.UserGuildBankruptcy = JsonUtil.GetIntValue(dataDict, KEY_PRE_TARGET + KEY_USERGUILDBANKRUPTCY);
        cmpData.ReputationValue = JsonUtil.GetIntValue(dataDict, KEY_PRE_TARGET + KEY_REPUVALUE);
        cmpData.ReputationNameFmID = JsonUtil.GetLongValue(dataDict, KEY_PRE_TARGET + KEY_REPUNAME);
        cmpData.TerritoryID = JsonUtil.GetLongValue(dataDict, KEY_PRE_TARGET + KEY_TID);
        cmpData.LandNameValue = JsonUtil.GetStringValue(dataDict, KEY_PRE_TARGET + KEY_KLANDNAME);
        cmpData.TerritoryNameValue = JsonUtil.GetStringValue(dataDict, KEY_PRE_TARGET + KEY_TNAME);
        cmpData.LordHeroData = DM.Inst.GetHeroUnitData(JsonUtil.GetIntValue(dataDict, KEY_PRE_TARGET + KEY_LORDHEROID));
        cmpData.OccupyStartTime = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(dataDict, KEY_PRE_TARGET + KEY_OCCUPYSTARTTIME));
        cmpData.LandState = (GLEnum.KingdomLandState)JsonUtil.GetIntValue(dataDict, KEY_PRE_TARGET + KEY_STATE);
        cmpData.StateStartTime = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(dataDict, KEY_PRE_TARGET + KEY_STATESTARTTIME));
        cmpData.StateDurationTime = JsonUtil.GetLongValue(dataDict, KEY_PRE_TARGET + KEY_STATEDURATIIONTIME);
        cmpData.AddrX = JsonUtil.GetIntValue(dataDict, KEY_PRE_TARGET + KEY_ADDRX);
        cmpData.AddrY = JsonUtil.GetIntValue(dataDict, KEY_PRE_TARGET + KEY_ADDRY);
        // Own records only: the target land's Value1 and FamilyState are read. Enemy records leave
        // both members as they were.
        if (!isEnemyData)
        {
            cmpData.Value1 = JsonUtil.GetIntValue(dataDict, KEY_PRE_TARGET + KEY_VALUE1);
            cmpData.FamilyState = (GLEnum.FamilyState)JsonUtil.GetIntValue(dataDict, KEY_PRE_TARGET + KEY_FAMILYSTATE);
        }
    }
    #endregion
}
