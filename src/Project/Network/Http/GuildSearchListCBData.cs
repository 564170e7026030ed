/// <summary>
/// Reply to a guild search; it adds no fields to CommonCBData.
/// </summary>
public class GuildSearchListCBData : CommonCBData {
}
