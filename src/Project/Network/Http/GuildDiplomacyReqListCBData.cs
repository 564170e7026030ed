/// <summary>
/// Reply to the guild diplomacy request list; it adds no fields.
/// </summary>
public class GuildDiplomacyReqListCBData : CommonCBData {
}
