/// <summary>
/// Dispatch list reply with only ResCode; the heroes themselves are kept in DM.
/// </summary>
public class TerritoryDispatchListCBData : CommonCBData {
}
