/// <summary>
/// Item-in-use list reply with only ResCode; the items are kept in DM.
/// </summary>
public class TerritoryItemUsingListCBData : CommonCBData {
}
