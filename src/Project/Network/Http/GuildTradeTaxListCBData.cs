/// <summary>
/// Reply to the guild trade tax list; it adds no fields.
/// </summary>
public class GuildTradeTaxListCBData : CommonCBData {
}
