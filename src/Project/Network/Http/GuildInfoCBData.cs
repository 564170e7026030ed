/// <summary>
/// Reply to the guild info request; it adds no fields to CommonCBData.
/// </summary>
public class GuildInfoCBData : CommonCBData {
}
