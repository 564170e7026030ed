/// <summary>
/// Healing list reply with only ResCode; the healings are kept in DM.
/// </summary>
public class TerritoryHealingListCBData : CommonCBData {
}
