/*
 * Converts between the game's user, quest, message and reward objects and the string-keyed
 * dictionaries that carry them as JSON, using the private key constants as the field names.
 * DoJsonSerialize turns a UserInfoData and its territories into such a dictionary, while the
 * DoJsonDeserialize methods copy values from a dictionary into an existing object, or into a new
 * one for visual novel logs. The full user load rebuilds each list-valued part from scratch by
 * calling its clear or init method before adding entries. It then sets IsInitData, sends the
 * ranking point and initialises BuyItemManager, in that order. Timestamps go out through
 * TimeMgr.DateTimeString and come back through TimeMgr.ParseExact, so those two must agree on one
 * format. Territory entries are delegated to TerritoryDataSerializer in both directions.
 */
using System.Collections.Generic;
using UnityEngine;

public class UserInfoDataSerializer
{
    #region UserInfoData 와 PacketDataDictionary의 변환작업에 사용할 대응 상수 키

    /// <summary>
    /// Each constant is the exact JSON field name on the wire, so renaming a value changes what is
    /// written and looked up. Serialize and deserialize share the same constant for every field
    /// they both handle, which keeps the two directions matched.
    /// </summary>
    private const string KEY_ID = "UserID";
    private const string KEY_NICKNAME = "NickName";
    private const string KEY_EMAIL = "Email";
    private const string KEY_PRITERRITORYID = "PrimaryTerritoryID";
    private const string KEY_CURRTERRITORYID = "CurrTerritoryID";
    private const string KEY_DIA = "DiamondCount";
    private const string KEY_WATER = "WaterCount";
    private const string KEY_FIRE = "FireCount";
    private const string KEY_LIGHT = "LightCount";
    private const string KEY_WIND = "WindCount";
    private const string KEY_EARTH = "EarthCount";
    private const string KEY_VIP = "VIPPoint";
    private const string KEY_REPUTATIONVALUE = "ReputationValue";
    private const string KEY_REPUTATIONNAME = "ReputationNameFmID";
    private const string KEY_GOODSSTORAGE = "TradeGoodsStoragePlus";
    private const string KEY_QSCOUNT = "QuickSlotCount";
    private const string KEY_ADTIME = "ADTime";
    private const string KEY_ADINTERVAL = "ADInterval";
    private const string KEY_PTERRCOUNT = "PrimaryTerrCount";
    private const string KEY_PTERRTIME = "PrimaryTerrTime";
    private const string KEY_TEMPLETIME = "TempleHeroUpdateTime";
    private const string KEY_SHRINETIME = "ShrineActionTime";
    private const string KEY_DISTANCE_SCALE = "DistanceScaleRate";
    private const string KEY_RANKINGPOINT = "UserRankingPoint";
    private const string KEY_KINGDOMTYPE = "KingdomType";
    private const string KEY_DIACONATIONCOUNT = "TotalDiaDonationCount";
    private const string KEY_FAMILYREQCOUNT = "CurrFamilyReqCount";
    private const string KEY_SETTLEMENTACTIONTIME = "SettlementActionTime";
    private const string KEY_GUILDBANKRUPTCYSTARTTIME = "GuildBankruptcyStartTime";
    private const string KEY_KINGDOMCRACKSTARTTIME = "KingdomCrackStartTime";
    private const string KEY_KINGDOMSETTLEMAXCOUNT = "KingdomSettleMaxCount";

    /// <summary>
    /// Mark and flag keys are only read in DoJsonDeserialize; DoJsonSerialize writes no entry for
    /// them.
    /// </summary>
    private const string KEY_MARKID = "MarkID";
    private const string KEY_MARKCOLORID = "MarkColorID";
    private const string KEY_FLAGID = "FlagID";
    private const string KEY_FLAGCOLORID = "FlagColorID";

    /// <summary>
    /// Keys inside each element of the HeroCollectionRewardList array. CollectionType picks which
    /// UserInfoData method receives Value1.
    /// </summary>
    private const string KEY_HEROCOLLECTIONREWARD_TYPE  = "CollectionType";
    private const string KEY_HEROCOLLECTIONREWARD_VALUE = "Value1";

    /// <summary>
    /// NotifyList is the array key; the other four are looked up inside each array element.
    /// </summary>
    private const string KEY_NOTIFYLIST = "NotifyList";
    private const string KEY_NOTIFYTYPE = "NotifyType";
    private const string KEY_NOTIFYVARIABLE = "NotifyVariable";
    private const string KEY_NOTIFYTERRNAME = "NotifyTerritoryNameValue";
    private const string KEY_NOTIFYENDTIME = "NotifyEndTime";

    /// <summary>
    /// HeroCollectList elements carry HeroID and LastLevel. The reward list key shares this group
    /// but its element keys are the two constants above.
    /// </summary>
    private const string KEY_HEROCOLLECTLIST = "HeroCollectList";
    private const string KEY_HEROCOLLECTIONREWARD = "HeroCollectionRewardList";
    private const string KEY_HEROCOLLECT_HEROID = "HeroID";
    private const string KEY_HEROCOLLECT_LASTLEVEL = "LastLevel";

    /// <summary>
    /// Used both by DoJsonDeserialize and by DoJsonDeserializeUserVIPEffectData, so the two read
    /// the VIP effect array the same way.
    /// </summary>
    private const string KEY_USERVIPEFFECTLIST = "UserVIPEffectList";
    private const string KEY_EFFECTTYPE = "EffectType";
    private const string KEY_EFFECTVALUE = "EffectValue";

    /// <summary>
    /// The only list key that DoJsonSerialize writes as well as reads.
    /// </summary>
    private const string KEY_TERRITORYLIST = "TerritoryList";

    private const string KEY_LOGINREWARDTIME = "LoginRewardTime";
    
    /// <summary>
    /// Shared by the regular, shrine and guild quest deserializers. Only the guild one reads
    /// ConditionData; the other two read ID and ConditionCount1 per end condition.
    /// </summary>
    private const string KEY_QUEST_ORDERID = "OrderedID";
    private const string KEY_QUEST_ID = "QuestID";
    private const string KEY_QUEST_MISSIONID = "MissionID";
    private const string KEY_QUEST_PROGTYPE = "ProgressType";
    private const string KEY_QUEST_CREATEDTIME = "QuestCreatedTime";
    private const string KEY_QUEST_STARTTIME = "MissionStartTime";
    private const string KEY_QUEST_ENDTIME = "MissionEndTime";
    private const string KEY_QUEST_ENDCONDLIST = "EndConditionList";
    private const string KEY_QUEST_ENDCONDID = "ConditionID";
    private const string KEY_QUEST_ENDCONDCOUNT1 = "ConditionCount1";
    private const string KEY_QUEST_ENDCONDDATA = "ConditionData";

    /// <summary>
    /// Keys for DoJsonDeserializeVNLogData. LoadingTime is parsed as a timestamp.
    /// </summary>
    private const string KEY_VN_SCENEID = "SceneID";
    private const string KEY_VN_SCENEMODE = "SceneMode";
    private const string KEY_VN_BNODEID = "BranchNodeID";
    private const string KEY_VN_LOGTIME = "LoadingTime";

    /// <summary>
    /// Keys for the message header read by DoJsonDeserializeMessageData. MessageImageType and
    /// MessageState are also read by DoJsonDeserializeMessageDetailInfo.
    /// </summary>
    private const string KEY_MSG_MSGID = "MessageID";
    private const string KEY_MSG_MSGTYPE = "MessageType";
    private const string KEY_MSG_MSGIMGTYPE = "MessageImageType";
    private const string KEY_MSG_MSGSTATE = "MessageState";
    private const string KEY_MSG_SENDERID = "SenderID";
    private const string KEY_MSG_SENDERNICK = "SenderNickNameValue";
    private const string KEY_MSG_TARGETNICKNAME = "TargetNickName";
    private const string KEY_MSG_TITLEFMID = "TitleFmID";
    private const string KEY_MSG_TITLEVALUE = "TitleValue";
    private const string KEY_MSG_CREATEDTIME = "CreatedTime";

    /// <summary>
    /// LogID and the request keys belong to the detail response; the gift keys are looked up inside
    /// each MessageGiftList element.
    /// </summary>
    private const string KEY_MSG_LOGID = "LogID";
    private const string KEY_MSG_REQUESTTYPE = "RequestType";
    private const string KEY_MSG_REQUESTVALUE1 = "RequestValue1";
    private const string KEY_MSG_GIFTLIST = "MessageGiftList";
    private const string KEY_MSG_GIFTTYPE = "GiftType";
    private const string KEY_MSG_GIFTSTATE = "GiftState";
    private const string KEY_MSG_GIFTCOUNT = "GiftCount";
    private const string KEY_MSG_GIFTTARGET = "GiftTarget";
    private const string KEY_MSG_GIFTREPLACE = "GiftReplaceTarget";
    
    #endregion

    #region JSON 관련 함수들

    /// <summary>
    /// UserInfoData. Serialize with user's territory list
    /// </summary>
    /// <param name="userInfoData"></param>
    /// <returns></returns>
    public static Dictionary<string, object> DoJsonSerialize(UserInfoData userInfoData)
    {
        // Dictionary.Add throws ArgumentException on a repeated key, so each new field added here
        // needs its own distinct constant.
        Dictionary<string, object> dataDict = new Dictionary<string, object>();

        dataDict.Add(KEY_ID, userInfoData.UserID);
        dataDict.Add(KEY_NICKNAME, userInfoData.NickName);
        dataDict.Add(KEY_EMAIL, userInfoData.EmailAddr);
        dataDict.Add(KEY_PRITERRITORYID, userInfoData.PrimaryTerritoryID);
        dataDict.Add(KEY_CURRTERRITORYID, userInfoData.CurrTerritoryID);
        dataDict.Add(KEY_DIA, userInfoData.DiamondCount);
        dataDict.Add(KEY_WATER, userInfoData.WaterCount);
        dataDict.Add(KEY_FIRE, userInfoData.FireCount);
        dataDict.Add(KEY_LIGHT, userInfoData.LightCount);
        dataDict.Add(KEY_WIND, userInfoData.WindCount);
        dataDict.Add(KEY_EARTH, userInfoData.EarthCount);
        dataDict.Add(KEY_VIP, userInfoData.VIPPoint);
        dataDict.Add(KEY_REPUTATIONVALUE, userInfoData.ReputationValue);
        dataDict.Add(KEY_REPUTATIONNAME, userInfoData.ReputationNameFmID);
        dataDict.Add(KEY_GOODSSTORAGE, userInfoData.TradeGoodsStoragePlus);
        dataDict.Add(KEY_QSCOUNT, userInfoData.QuickSlotCount);
        // DateTime values are written as strings from TimeMgr.DateTimeString, which
        // DoJsonDeserialize later reads back with ParseExact.
        dataDict.Add(KEY_ADTIME, GL.Inst.TimeMgr.DateTimeString(userInfoData.ADTime));
        dataDict.Add(KEY_ADINTERVAL, userInfoData.ADInterval);
        dataDict.Add(KEY_PTERRCOUNT, userInfoData.PrimaryTerrCount);
        dataDict.Add(KEY_PTERRTIME, GL.Inst.TimeMgr.DateTimeString(userInfoData.PrimaryTerrTime));
        dataDict.Add(KEY_TEMPLETIME, GL.Inst.TimeMgr.DateTimeString(userInfoData.TempleHeroUpdateTime));
        dataDict.Add(KEY_SHRINETIME, GL.Inst.TimeMgr.DateTimeString(userInfoData.ShrineActionTime));
        dataDict.Add(KEY_DISTANCE_SCALE, userInfoData.DistanceScaleRate);
        dataDict.Add(KEY_RANKINGPOINT, userInfoData.UserRankingPoint);
        // The enum goes out as its int value; DoJsonDeserialize casts that int straight back to
        // GLEnum.KingdomType.
        dataDict.Add(KEY_KINGDOMTYPE, (int)userInfoData.KingdomType);
        dataDict.Add(KEY_DIACONATIONCOUNT, userInfoData.TotalDiaDonationCount);
        dataDict.Add(KEY_FAMILYREQCOUNT, userInfoData.CurrFamilyReqCount);
        dataDict.Add(KEY_SETTLEMENTACTIONTIME, GL.Inst.TimeMgr.DateTimeString(userInfoData.SettlementActionTime));
        dataDict.Add(KEY_GUILDBANKRUPTCYSTARTTIME, GL.Inst.TimeMgr.DateTimeString(userInfoData.GuildBankruptcyStartTime));
        dataDict.Add(KEY_KINGDOMCRACKSTARTTIME, GL.Inst.TimeMgr.DateTimeString(userInfoData.KingdomCrackStartTime));
        dataDict.Add(KEY_KINGDOMSETTLEMAXCOUNT, userInfoData.KingdomSettleMaxCount);

        // Territories become a nested array of dictionaries, one per territory, each built by
        // TerritoryDataSerializer. An empty territory list still writes the key with an empty
        // array.
        var territoryList = userInfoData.GetTerritoryList();
        List<Dictionary<string, object>> territoryJsonList = new List<Dictionary<string, object>>();
        foreach (var t in territoryList)
        {
            territoryJsonList.Add(TerritoryDataSerializer.DoJsonSerialize(t));
        }
        dataDict.Add(KEY_TERRITORYLIST, territoryJsonList);
        
        return dataDict;
    }

    /// <summary>
    /// UserInfoData. Deserialize
    /// </summary>
    /// <param name="userInfoData"></param>
    /// <param name="dataDict"></param>
    public static void DoJsonDeserialize(UserInfoData userInfoData, Dictionary<string, object> dataDict, bool hasTerritoryList)
    {
        // Each field is overwritten from its key through the JsonUtil getter for its type: long,
        // int, string, float or double. The result is whatever that helper returns for the key.
        userInfoData.UserID                 = JsonUtil.GetLongValue(dataDict, KEY_ID);
        userInfoData.NickName               = JsonUtil.GetStringValue(dataDict, KEY_NICKNAME);
        userInfoData.EmailAddr              = JsonUtil.GetStringValue(dataDict, KEY_EMAIL);
        userInfoData.PrimaryTerritoryID     = JsonUtil.GetLongValue(dataDict, KEY_PRITERRITORYID);
        userInfoData.CurrTerritoryID        = JsonUtil.GetLongValue(dataDict, KEY_CURRTERRITORYID);
        userInfoData.DiamondCount           = JsonUtil.GetIntValue(dataDict, KEY_DIA);
        userInfoData.WaterCount             = JsonUtil.GetIntValue(dataDict, KEY_WATER);
        userInfoData.FireCount              = JsonUtil.GetIntValue(dataDict, KEY_FIRE);
        userInfoData.LightCount             = JsonUtil.GetIntValue(dataDict, KEY_LIGHT);
        userInfoData.WindCount              = JsonUtil.GetIntValue(dataDict, KEY_WIND);
        userInfoData.EarthCount             = JsonUtil.GetIntValue(dataDict, KEY_EARTH);
        userInfoData.VIPPoint               = JsonUtil.GetIntValue(dataDict, KEY_VIP);
        userInfoData.ReputationValue        = JsonUtil.GetIntValue(dataDict, KEY_REPUTATIONVALUE);
        userInfoData.ReputationNameFmID     = JsonUtil.GetLongValue(dataDict, KEY_REPUTATIONNAME);
        userInfoData.TradeGoodsStoragePlus  = JsonUtil.GetIntValue(dataDict, KEY_GOODSSTORAGE);
        userInfoData.QuickSlotCount         = JsonUtil.GetIntValue(dataDict, KEY_QSCOUNT);
        userInfoData.PrimaryTerrCount       = JsonUtil.GetIntValue(dataDict, KEY_PTERRCOUNT);
        // Time fields arrive as strings and are turned into DateTime by TimeMgr.ParseExact,
        // matching the DateTimeString format that DoJsonSerialize writes.
        userInfoData.PrimaryTerrTime        = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(dataDict, KEY_PTERRTIME));
        userInfoData.TempleHeroUpdateTime   = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(dataDict, KEY_TEMPLETIME));
        userInfoData.ShrineActionTime       = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(dataDict, KEY_SHRINETIME));
        userInfoData.ADTime                 = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(dataDict, KEY_ADTIME));
        userInfoData.ADInterval             = JsonUtil.GetLongValue(dataDict, KEY_ADINTERVAL);
        userInfoData.DistanceScaleRate      = JsonUtil.GetFloatValue(dataDict, KEY_DISTANCE_SCALE);
        userInfoData.UserRankingPoint       = JsonUtil.GetLongValue(dataDict, KEY_RANKINGPOINT);
        // The int is cast straight to the enum. A number with no matching member is still stored,
        // as an unnamed value of that type.
        userInfoData.KingdomType            = (GLEnum.KingdomType)JsonUtil.GetIntValue(dataDict, KEY_KINGDOMTYPE);
        userInfoData.TotalDiaDonationCount  = JsonUtil.GetIntValue(dataDict, KEY_DIACONATIONCOUNT);
        userInfoData.CurrFamilyReqCount     = JsonUtil.GetIntValue(dataDict, KEY_FAMILYREQCOUNT);
        userInfoData.SettlementActionTime   = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(dataDict, KEY_SETTLEMENTACTIONTIME));
        userInfoData.GuildBankruptcyStartTime = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(dataDict, KEY_GUILDBANKRUPTCYSTARTTIME));
        userInfoData.KingdomCrackStartTime  = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(dataDict, KEY_KINGDOMCRACKSTARTTIME));
        userInfoData.KingdomSettleMaxCount  = JsonUtil.GetIntValue(dataDict, KEY_KINGDOMSETTLEMAXCOUNT);

        // These four fields are read here but are not among the keys DoJsonSerialize writes.
        userInfoData.MarkID                 = JsonUtil.GetIntValue(dataDict, KEY_MARKID);
        userInfoData.MarkColorID            = JsonUtil.GetIntValue(dataDict, KEY_MARKCOLORID);
        userInfoData.FlagID                 = JsonUtil.GetIntValue(dataDict, KEY_FLAGID);
        userInfoData.FlagColorID            = JsonUtil.GetIntValue(dataDict, KEY_FLAGCOLORID);
        
        // Notify data is reset before the array is read, so the user ends up with only the entries
        // in this payload.
        userInfoData.InitNotifyData();
        List<object> notifyList = JsonUtil.GetListValue(dataDict, KEY_NOTIFYLIST);
        if (notifyList.Count > 0)
        {
            GLEnum.CompleteType notifyType;
            int notifyVariable;
            string notifyTerrName;
            string notifyEndTime;

            // The foreach casts each array element to Dictionary<string, object>. An element of
            // any other type throws InvalidCastException and stops the rest of the load, including
            // IsInitData.
            foreach (Dictionary<string, object> notifyData in notifyList)
            {
                // The end time is passed on as the raw string. Unlike the user-level time fields,
                // it is not parsed here.
                notifyType      = (GLEnum.CompleteType)JsonUtil.GetIntValue(notifyData, KEY_NOTIFYTYPE);
                notifyVariable  = JsonUtil.GetIntValue(notifyData, KEY_NOTIFYVARIABLE);
                notifyTerrName  = JsonUtil.GetStringValue(notifyData, KEY_NOTIFYTERRNAME);
                notifyEndTime   = JsonUtil.GetStringValue(notifyData, KEY_NOTIFYENDTIME);
                userInfoData.AddNotifyData(notifyType, notifyVariable, notifyTerrName, notifyEndTime);
            }
        }


        // Collected heroes are stored on DM.Inst rather than on userInfoData. That shared store is
        // cleared and refilled with one AddCollectedHero call per HeroID and LastLevel pair.
        DM.Inst.ClearCollectedHeroData();
        List<object> heroCollectList = JsonUtil.GetListValue(dataDict, KEY_HEROCOLLECTLIST);
        foreach (Dictionary<string, object> heroCollectData in heroCollectList)
        {
            int heroID = JsonUtil.GetIntValue(heroCollectData, KEY_HEROCOLLECT_HEROID);
            int lastLevel = JsonUtil.GetIntValue(heroCollectData, KEY_HEROCOLLECT_LASTLEVEL);
            DM.Inst.AddCollectedHero(heroID, lastLevel);
        }

        // Both kinds of collection reward share one array and are told apart by CollectionType.
        // For example, {CollectionType: 0, Value1: 5} calls AddHeroCollectionRewardData(5), while
        // {CollectionType: 2, Value1: 7} calls AddCollectionCollectionData(2, 7).
        userInfoData.ClearHeroCollectionRewardData();
        List<object> heroCollectionRewardList = JsonUtil.GetListValue(dataDict, KEY_HEROCOLLECTIONREWARD);
        foreach (Dictionary<string, object> heroCollectionRewardData in heroCollectionRewardList)
        {
            int collectionType  = JsonUtil.GetIntValue(heroCollectionRewardData, KEY_HEROCOLLECTIONREWARD_TYPE);
            int value           = JsonUtil.GetIntValue(heroCollectionRewardData, KEY_HEROCOLLECTIONREWARD_VALUE);
            if (collectionType == 0)
            {
                userInfoData.AddHeroCollectionRewardData(value);
            }
            else
            {
                userInfoData.AddCollectionCollectionData(collectionType, value);
            }
        }
        // Same clear-then-add loop as DoJsonDeserializeUserVIPEffectData. Effect values are read
        // as double, while effect types are read as int.
        userInfoData.ClearUserVIPEffectData();
        List<object> userVIPEffectList = JsonUtil.GetListValue(dataDict, KEY_USERVIPEFFECTLIST);
        if(userVIPEffectList.Count > 0)
        {            
            foreach (Dictionary<string, object> userVIPEffectData in userVIPEffectList)
            {
                int effectType = JsonUtil.GetIntValue(userVIPEffectData, KEY_EFFECTTYPE);
                double value = JsonUtil.GetDoubleValue(userVIPEffectData, KEY_EFFECTVALUE);
                userInfoData.AddUserVIPEffectData(effectType, value);
            }

        }
        // 영지를 가지고 있지 않은 상태의 로그인 유저에 대한 처리는 별도로 해준다.
        if(hasTerritoryList)
        {
            // Only runs when the caller says the payload includes territories. When
            // hasTerritoryList is false, the territories already on userInfoData are neither
            // cleared nor added to here.
            List<object> territoryJsonList = JsonUtil.GetListValue(dataDict, KEY_TERRITORYLIST);
            foreach (Dictionary<string, object> territoryData in territoryJsonList)
            {
                // Each element is built into territory data by TerritoryDataSerializer and
                // appended through AddTerritoryData. No clear call comes before this loop.
                userInfoData.AddTerritoryData(TerritoryDataSerializer.DoJsonDeserialize(territoryData));
            }
        }

        // LoginRewardTime is parsed here, but DoJsonSerialize does not write it.
        userInfoData.LoginRewardTime = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(dataDict, KEY_LOGINREWARDTIME));
            
        // IsInitData is set only after every field and list above has been filled. The two calls
        // after it therefore run against a fully loaded user.
        userInfoData.IsInitData = true;
        
        userInfoData.SendUserRankingPoint();

        BuyItemManager.Inst.Init();
    }

    /// <summary>
    /// Fills a regular quest in place. When hasOrderedID is false, OrderedID keeps whatever value
    /// questData already had. The quest definition comes from DM.Inst.GetQuestData using the
    /// QuestID, so the quest table on DM must already be loaded.
    /// </summary>
    public static void DoJsonDeserializeQuestData(UserQuestData questData, Dictionary<string, object> dataDict,
        bool hasOrderedID)
    {
        if (hasOrderedID)
        {
            questData.OrderedID             = JsonUtil.GetLongValue(dataDict, KEY_QUEST_ORDERID);
        }
        
        questData.QuestData             = DM.Inst.GetQuestData(JsonUtil.GetIntValue(dataDict, KEY_QUEST_ID));
        questData.MissionID             = JsonUtil.GetIntValue(dataDict, KEY_QUEST_MISSIONID);
        // ProgressType is a direct int-to-enum cast, unlike the shrine variant, which maps by
        // member name.
        questData.ProgressType          = (GLEnum.QuestProgressType)JsonUtil.GetIntValue(dataDict, KEY_QUEST_PROGTYPE);
        questData.QuestCreatedTime      = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(dataDict, KEY_QUEST_CREATEDTIME));
        questData.MissionStartTime      = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(dataDict, KEY_QUEST_STARTTIME));
        questData.MissionEndTime        = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(dataDict, KEY_QUEST_ENDTIME));

        // Condition counts are cleared before the loop, so after the call only the conditions in
        // this payload remain, each as a ConditionID and ConditionCount1 pair.
        questData.ClearConditionCount();
        List<object> endCondList = JsonUtil.GetListValue(dataDict, KEY_QUEST_ENDCONDLIST);
        foreach (Dictionary<string, object> endCondData in endCondList)
        {
            var conditionID = JsonUtil.GetIntValue(endCondData, KEY_QUEST_ENDCONDID);
            var conditionCount = JsonUtil.GetIntValue(endCondData, KEY_QUEST_ENDCONDCOUNT1);
            questData.AddConditionCount(conditionID, conditionCount);
        }
    }
    
    /// <summary>
    /// Same steps as DoJsonDeserializeQuestData except for how ProgressType is converted. The
    /// shrine progress value is first read as GLEnum.ShrineQuestProgressType.
    /// </summary>
    public static void DoJsonDeserializeShrineQuestData(UserQuestData questData, Dictionary<string, object> dataDict,
        bool hasOrderedID)
    {
        if (hasOrderedID)
        {
            questData.OrderedID             = JsonUtil.GetLongValue(dataDict, KEY_QUEST_ORDERID);
        }

        questData.QuestData             = DM.Inst.GetQuestData(JsonUtil.GetIntValue(dataDict, KEY_QUEST_ID));
        questData.MissionID             = JsonUtil.GetIntValue(dataDict, KEY_QUEST_MISSIONID);
        
        var progressType = (GLEnum.ShrineQuestProgressType)JsonUtil.GetIntValue(dataDict, KEY_QUEST_PROGTYPE);
        // The conversion goes by member name, not by number. ToString gives the shrine member's
        // name, and Enum.Parse looks up the QuestProgressType member with that same name, so a
        // shared name can map to a different number. If the shrine type has no member for the int,
        // ToString gives the digits and Enum.Parse takes them as a number. A name that
        // QuestProgressType lacks makes Enum.Parse throw ArgumentException.
        var newProgressType = (GLEnum.QuestProgressType)System.Enum.Parse(typeof(GLEnum.QuestProgressType), progressType.ToString());
        questData.ProgressType          = newProgressType;
        
        questData.QuestCreatedTime      = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(dataDict, KEY_QUEST_CREATEDTIME));
        questData.MissionStartTime      = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(dataDict, KEY_QUEST_STARTTIME));
        questData.MissionEndTime        = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(dataDict, KEY_QUEST_ENDTIME));

        questData.ClearConditionCount();
        List<object> endCondList = JsonUtil.GetListValue(dataDict, KEY_QUEST_ENDCONDLIST);
        foreach (Dictionary<string, object> endCondData in endCondList)
        {
            var conditionID = JsonUtil.GetIntValue(endCondData, KEY_QUEST_ENDCONDID);
            var conditionCount = JsonUtil.GetIntValue(endCondData, KEY_QUEST_ENDCONDCOUNT1);
            questData.AddConditionCount(conditionID, conditionCount);
        }
    }


    /// <summary>
    /// GuildSubQuestData의 정보를 갱신해 User Quest List에 반영함. 
    /// </summary>
    /// <param name="questData"></param>
    /// <param name="dataDict"></param>
    /// <param name="hasOrderedID"></param>
    public static void DoJsonDeserializeGuildQuestData(GuildSubQuestData questData, Dictionary<string, object> dataDict,
        bool hasOrderedID)
    {
        if (hasOrderedID)
        {
            questData.OrderedID             = JsonUtil.GetLongValue(dataDict, KEY_QUEST_ORDERID);
        }

        questData.QuestData             = DM.Inst.GetQuestData(JsonUtil.GetIntValue(dataDict, KEY_QUEST_ID));
        questData.MissionID             = JsonUtil.GetIntValue(dataDict, KEY_QUEST_MISSIONID);
        questData.ProgressType          = (GLEnum.GuildQuestProgressType)JsonUtil.GetIntValue(dataDict, KEY_QUEST_PROGTYPE);
        questData.QuestCreatedTime      = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(dataDict, KEY_QUEST_CREATEDTIME));
        questData.MissionStartTime      = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(dataDict, KEY_QUEST_STARTTIME));
        questData.MissionEndTime        = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(dataDict, KEY_QUEST_ENDTIME));

        questData.ClearConditionCount();
        // Both the counts and the data strings are cleared before the loop, so the two stay filled
        // from the same set of conditions.
        questData.ClearConditionData();
        List<object> endCondList = JsonUtil.GetListValue(dataDict, KEY_QUEST_ENDCONDLIST);
        foreach (Dictionary<string, object> endCondData in endCondList)
        {
            var conditionID = JsonUtil.GetIntValue(endCondData, KEY_QUEST_ENDCONDID);
            var conditionCount = JsonUtil.GetIntValue(endCondData, KEY_QUEST_ENDCONDCOUNT1);
            string conditionData = JsonUtil.GetStringValue(endCondData, KEY_QUEST_ENDCONDDATA);
            
            questData.AddConditionCount(conditionID, conditionCount);
            questData.AddConditionData(conditionID, conditionData);
        }
    }

    /// <summary>
    /// Unlike the other deserializers, this one builds and returns a new VisualNovelLogData on each
    /// call instead of filling one passed in.
    /// </summary>
    public static VisualNovelLogData DoJsonDeserializeVNLogData(Dictionary<string, object> dataDict)
    {
        VisualNovelLogData textLogData = new VisualNovelLogData();
        textLogData.SceneID          = JsonUtil.GetIntValue(dataDict, KEY_VN_SCENEID);
        textLogData.SceneMode        = (GLEnum.VNSceneMode)JsonUtil.GetIntValue(dataDict, KEY_VN_SCENEMODE);
        textLogData.BranchNodeID     = JsonUtil.GetIntValue(dataDict, KEY_VN_BNODEID);
        textLogData.LoadingTime      = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(dataDict, KEY_VN_LOGTIME));

        return textLogData;
    }

    /// <summary>
    /// Fills the header fields of a message and appends one MessageGiftData per element of
    /// MessageGiftList. Image type, request fields and contents are left to
    /// DoJsonDeserializeMessageDetailInfo.
    /// </summary>
    public static void DoJsonDeserializeMessageData(UserMessageData messageData, Dictionary<string, object> dataDict)
    {
        messageData.MessageID = JsonUtil.GetLongValue(dataDict, KEY_MSG_MSGID);
        messageData.MessageType = (GLEnum.MessageType)JsonUtil.GetIntValue(dataDict, KEY_MSG_MSGTYPE);
        messageData.MessageState = (GLEnum.MessageState)JsonUtil.GetIntValue(dataDict, KEY_MSG_MSGSTATE);
        messageData.SenderID = JsonUtil.GetLongValue(dataDict, KEY_MSG_SENDERID);
        messageData.SenderNickNameValue = JsonUtil.GetStringValue(dataDict, KEY_MSG_SENDERNICK);
        messageData.TargetNickName = JsonUtil.GetStringValue(dataDict, KEY_MSG_TARGETNICKNAME);
        messageData.TitleFmID = JsonUtil.GetLongValue(dataDict, KEY_MSG_TITLEFMID);
        messageData.TitleValue = JsonUtil.GetStringValue(dataDict, KEY_MSG_TITLEVALUE);
        messageData.CreatedTime = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(dataDict, KEY_MSG_CREATEDTIME));

        List<object> giftDataList = JsonUtil.GetListValue(dataDict, KEY_MSG_GIFTLIST);
        MessageGiftData messageGiftData = null;
        foreach (Dictionary<string, object> giftData in giftDataList)
        {
            // A new gift object is made for each element. Each AddGiftData call therefore gets its
            // own instance, even though the variable is declared outside the loop.
            messageGiftData = new MessageGiftData();
            messageGiftData.RewardType = (GLEnum.QuestRewardType)JsonUtil.GetIntValue(giftData, KEY_MSG_GIFTTYPE);
            // The gift count is read as long, while the gift type, target, replace target and
            // state are read as int.
            messageGiftData.RewardCount = JsonUtil.GetLongValue(giftData, KEY_MSG_GIFTCOUNT);
            messageGiftData.RewardTarget = JsonUtil.GetIntValue(giftData, KEY_MSG_GIFTTARGET);
            messageGiftData.ReplaceTarget = JsonUtil.GetIntValue(giftData, KEY_MSG_GIFTREPLACE);
            messageGiftData.GiftState = (GLEnum.MessageGiftState)JsonUtil.GetIntValue(giftData, KEY_MSG_GIFTSTATE);

            messageData.AddGiftData(messageGiftData);
        }
    }

    /// <summary>
    /// Deserialize Message data request by API
    /// </summary>
    /// <param name="messageData"></param>
    /// <param name="dataDict"></param>
    public static void DoJsonDeserializeMessageDetailInfo(UserMessageData messageData, Dictionary<string, object> dataDict)
    {
        // 같이 온 경우(getMessageDetail)
        messageData.MessageImageType = (GLEnum.MessageImageType)JsonUtil.GetIntValue(dataDict, KEY_MSG_MSGIMGTYPE);
        // MessageState is read again here, so the detail response overwrites the state set by
        // DoJsonDeserializeMessageData.
        messageData.MessageState = (GLEnum.MessageState)JsonUtil.GetIntValue(dataDict, KEY_MSG_MSGSTATE);
        
        messageData.LogID = JsonUtil.GetLongValue(dataDict, KEY_MSG_LOGID);
        messageData.RequestType = (GLEnum.MessageReqType)JsonUtil.GetIntValue(dataDict, KEY_MSG_REQUESTTYPE);
        messageData.RequestValue1 = JsonUtil.GetLongValue(dataDict, KEY_MSG_REQUESTVALUE1);

        // The contents and item list keys are inline literals rather than class constants. Each
        // ContentsFmList element supplies an FmID and an FmValue.
        List<object> fmDataList = JsonUtil.GetListValue(dataDict, "ContentsFmList");
        foreach (Dictionary<string, object> fmData in fmDataList)
        {
            long fmid = JsonUtil.GetLongValue(fmData, "FmID");
            string fmValue  = JsonUtil.GetStringValue(fmData, "FmValue");
            messageData.AddContentsFmData(fmid, fmValue);
        }
        // IsContentsLoaded is set only after the contents loop ends. An InvalidCastException on a
        // bad element leaves it unset.
        messageData.IsContentsLoaded = true;

        List<object> messageItemList = JsonUtil.GetListValue(dataDict, "MessageItemList");
        // Both variables are reassigned on every pass, so their starting values of None and 0 are
        // used only if nothing reads them before the loop.
        GLEnum.MessageItemType itemType = GLEnum.MessageItemType.None;
        long itemAmount = 0;
        foreach (Dictionary<string, object> itemData in messageItemList)
        {
            itemType    = (GLEnum.MessageItemType)JsonUtil.GetIntValue(itemData, "MessageItemType");
            itemAmount  = JsonUtil.GetLongValue(itemData, "MessageItemCount");

            // Each item type and amount pair is appended as read. No clear call comes before this
            // loop.
            messageData.AddItemData(itemType, itemAmount);
        }
    }

    /// <summary>
    /// Overwrites the four reward fields of rewardData from inline literal keys. The count is read
    /// as long and the type, target and replace target as int.
    /// </summary>
    public static void DoJsonDeserializeADRewardData(MissionRewardData rewardData, Dictionary<string, object> dataDict)
    {
        rewardData.RewardType    = (GLEnum.QuestRewardType)JsonUtil.GetIntValue(dataDict, "RewardType");
        rewardData.RewardCount   = JsonUtil.GetLongValue(dataDict, "RewardCount");
        rewardData.RewardTarget  = JsonUtil.GetIntValue(dataDict, "RewardTarget");
        rewardData.ReplaceTarget = JsonUtil.GetIntValue(dataDict, "ReplaceTarget");
    }

    /// <summary>
    /// Rebuilds only the VIP effect list, for payloads that carry that array on its own. It uses
    /// the same keys and clear-then-add steps as the block inside DoJsonDeserialize.
    /// </summary>
    public static void DoJsonDeserializeUserVIPEffectData(UserInfoData userInfoData, Dictionary<string, object> dataDict)
    {
        userInfoData.ClearUserVIPEffectData();
        List<object> userVIPEffectList = JsonUtil.GetListValue(dataDict, KEY_USERVIPEFFECTLIST);
        if (userVIPEffectList.Count > 0)
        {
            foreach (Dictionary<string, object> userVIPEffectData in userVIPEffectList)
            {
                int effectType = JsonUtil.GetIntValue(userVIPEffectData, KEY_EFFECTTYPE);
                double value = JsonUtil.GetDoubleValue(userVIPEffectData, KEY_EFFECTVALUE);
                userInfoData.AddUserVIPEffectData(effectType, value);
            }
        }
    }

    #endregion
}
