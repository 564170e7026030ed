/// <summary>
/// Reply to the guild alliance info request; it adds no fields.
/// </summary>
public class GuildAllianceInfoCBData : CommonCBData {
}
