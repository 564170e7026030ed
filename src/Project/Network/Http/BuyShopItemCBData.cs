/// <summary>
/// Callback data for a shop purchase: a result code, a string value, item use data and quest data.
/// ERRORCODE defines the codes 0 to 5, 10 and 11.
/// </summary>
public class BuyShopItemCBData : CommonCBData {
    public enum ERRORCODE {
        OK = 0,
        ERROR_INVALID_TARGET = 1,
        ERROR_LACK_DIAMOND = 2,
        ERROR_NO_ABNORMAL_STATE = 3,
        ERROR_INVALID_INPUT = 4,
        ERROR_NOT_FOUND_WORD = 5,
        RESON_KINGDOM_STATE_RESTRICT_PROTECT = 10,
        ERROR_WRONG_UUID_CLASS = 11,
    }

    public int BuyItemResCode;
    public string StringValue;
    public TerritoryData.ItemUsingData ItemUsingData;
    public UserQuestData userQuestData;
}
