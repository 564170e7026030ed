/// <summary>
/// Deployed hero list reply with only ResCode; the heroes are kept in DM.
/// </summary>
public class TerritoryHeroListCBData : CommonCBData {
}
