/// <summary>
/// Reply to the guild diplomacy list; it adds no fields to CommonCBData.
/// </summary>
public class GuildDiplomacyListCBData : CommonCBData {
}
