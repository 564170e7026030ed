/*
 * Converts a WorldData to and from a string-keyed dictionary in the shape JsonUtil reads. World
 * fields sit at the top level, with one dictionary per kingdom in a list under KingdomList. Both
 * directions use the same key constants, but serialization writes only kingdom ID, address, name,
 * tax rate, notice, message, shrine nickname and guild name. Deserialization also reads kingdom
 * type, shrine mark and flag IDs, guild ID, mark and bankruptcy state, lord hero and the three
 * counts. Kingdoms keep their list order both ways.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

///==========================================================================================
/// WorldData
///==========================================================================================
public class WorldDataSerializer
{
    /// <summary>
    /// These strings are the field names on both sides; changing one changes what incoming data
    /// must contain as well as what is written.
    /// </summary>
    private const string KEY_WID = "WorldID";
    private const string KEY_WADDR = "WorldAddress";
    private const string KEY_WNAME = "WorldName";
    private const string KEY_TKCOUNT = "TotalKingdomCount";

    private const string KEY_KLIST = "KingdomList";
    private const string KEY_KID = "KingdomID";
    private const string KEY_KADDR = "KingdomAddress";
    private const string KEY_KNAME = "KingdomNameValue";
    private const string KEY_KTAXRATE = "KingdomTaxRate";
    private const string KEY_KNOTICE = "KingdomNotice";
    private const string KEY_KMESSAGE = "KingdomMessage";
    private const string KEY_KTYPE = "KingdomType";

    private const string KEY_SNICKNAME = "ShrineNickName";
    private const string KEY_SHRINEMARKID = "ShrineMarkID";
    private const string KEY_SHRINEMARKCOLORID = "ShrineMarkColorID";
    private const string KEY_SHRINEFLAGID = "ShrineFlagID";
    private const string KEY_SHRINEFLAGCOLORID = "ShrineFlagColorID";

    private const string KEY_SGUILDNAME = "ShrineGuildName";
    private const string KEY_SGUILDID = "ShrineGuildID";
    private const string KEY_SGUILDMARK = "ShrineGuildMarkID";
    private const string KEY_SGUILDBANKRUPTCY = "ShrineGuildBankruptcyState";

    private const string KEY_SHEROID = "ShrineLordHeroID";
    private const string KEY_CREAKCOUNT = "CrackCount";
    private const string KEY_BCREAKCOUNT = "BigCrackCount";
    private const string KEY_ABANTERRCOUNT = "AbanTerrCount";

#region [Serialize & Deserialize]
    public static Dictionary<string, object> DoJsonSerialize(WorldData worldData)
    {
        Dictionary<string, object> dataDict = new Dictionary<string, object>();

        // Values are stored as WorldData's own types; because the dictionary is new, Add cannot
        // hit an existing key here.
        dataDict.Add(KEY_WID, worldData.WorldID);
        dataDict.Add(KEY_WADDR, worldData.WorldAddress);
        dataDict.Add(KEY_WNAME, worldData.Name);

        dataDict.Add(KEY_TKCOUNT, worldData.TotalKingdomCount);

        JsonSerializeKingdomData(dataDict, worldData);

        return dataDict;
    }

    public static WorldData DoJsonDeserialize(Dictionary<string, object> dataDict)
    {
        WorldData worldData = new WorldData();

        worldData.WorldID = JsonUtil.GetIntValue(dataDict, KEY_WID);
        // WorldAddress is read as int, while TotalKingdomCount is read as long.
        worldData.WorldAddress = JsonUtil.GetIntValue(dataDict, KEY_WADDR);
        worldData.Name = JsonUtil.GetStringValue(dataDict, KEY_WNAME);

        worldData.TotalKingdomCount = JsonUtil.GetLongValue(dataDict, KEY_TKCOUNT);

        JsonDeserializeKingdomData(dataDict, worldData);

        return worldData;
    }

    private static void JsonSerializeKingdomData(Dictionary<string, object> dataDict, WorldData worldData)
    {
        List<object> list = new List<object>();
        Dictionary<string, object> elementDict = null;

        List<WorldData.KingdomData> kingdomDataList = worldData.GetKingdomDataList();

        foreach(var data in kingdomDataList)
        {
            // Each kingdom gets its own fresh dictionary, so list entries share no state.
            elementDict = new Dictionary<string, object>();

            elementDict.Add(KEY_KID, data.KingdomID);
            elementDict.Add(KEY_KADDR, data.KingdomAddress);

            elementDict.Add(KEY_KNAME, data.NameValue);
            elementDict.Add(KEY_KTAXRATE, data.KingdomTaxRate);
            elementDict.Add(KEY_KNOTICE, data.KingdomNotice);
            elementDict.Add(KEY_KMESSAGE, data.KingdomMessage);

            elementDict.Add(KEY_SNICKNAME, data.ShrineNickName);
            elementDict.Add(KEY_SGUILDNAME, data.ShrineGuildName);

            list.Add(elementDict);
        }

        // The list is attached after the loop, so a world with no kingdoms still gets a
        // KingdomList key holding an empty list.
        dataDict.Add(KEY_KLIST, list);
    }

    private static void JsonDeserializeKingdomData(Dictionary<string, object> dataDict, WorldData worldData)
    {
        List<object> list = JsonUtil.GetListValue(dataDict, KEY_KLIST);
        Dictionary<string, object> elementDict = null;

        WorldData.KingdomData kingdomData = null;

        foreach(var element in list)
        {
            // Each element must be a Dictionary<string, object>; any other type makes this cast
            // throw InvalidCastException, leaving the kingdoms before it already added to
            // worldData.
            elementDict = (Dictionary<string, object>)element;

            kingdomData = new WorldData.KingdomData();

            // Kingdom ID and address are read as long, whereas the world's ID and address are read
            // as int.
            kingdomData.KingdomID = JsonUtil.GetLongValue(elementDict, KEY_KID);
            kingdomData.KingdomAddress = JsonUtil.GetLongValue(elementDict, KEY_KADDR);

            kingdomData.NameValue = JsonUtil.GetStringValue(elementDict, KEY_KNAME);
            kingdomData.KingdomTaxRate = JsonUtil.GetFloatValue(elementDict, KEY_KTAXRATE);
            kingdomData.KingdomNotice = JsonUtil.GetStringValue(elementDict, KEY_KNOTICE);
            kingdomData.KingdomMessage = JsonUtil.GetStringValue(elementDict, KEY_KMESSAGE);
            kingdomData.KingdomType = JsonUtil.GetIntValue(elementDict, KEY_KTYPE);

            kingdomData.ShrineNickName = JsonUtil.GetStringValue(elementDict, KEY_SNICKNAME);
            kingdomData.ShrineMarkID = JsonUtil.GetIntValue(elementDict, KEY_SHRINEMARKID);
            kingdomData.ShrineMarkColorID = JsonUtil.GetIntValue(elementDict, KEY_SHRINEMARKCOLORID);
            kingdomData.ShrineFlagID = JsonUtil.GetIntValue(elementDict, KEY_SHRINEFLAGID);
            kingdomData.ShrineFlagColorID = JsonUtil.GetIntValue(elementDict, KEY_SHRINEFLAGCOLORID);

            kingdomData.ShrineGuildName = JsonUtil.GetStringValue(elementDict, KEY_SGUILDNAME);
            kingdomData.ShrineGuildID = JsonUtil.GetLongValue(elementDict, KEY_SGUILDID);
            kingdomData.ShrineGuildMarkID = JsonUtil.GetIntValue(elementDict, KEY_SGUILDMARK);
            kingdomData.ShrineGuildBankruptcyState = JsonUtil.GetIntValue(elementDict, KEY_SGUILDBANKRUPTCY);

            kingdomData.ShrineLordHeroID = JsonUtil.GetIntValue(elementDict, KEY_SHEROID);
            kingdomData.CrackCount = JsonUtil.GetIntValue(elementDict, KEY_CREAKCOUNT);
            kingdomData.BigCrackCount = JsonUtil.GetIntValue(elementDict, KEY_BCREAKCOUNT);
            kingdomData.AbanTerrCount = JsonUtil.GetIntValue(elementDict, KEY_ABANTERRCOUNT);

            // Kingdoms are added in the order they appear in the list.
            worldData.AddKingdomData(kingdomData);
        }
    }
#endregion
}
