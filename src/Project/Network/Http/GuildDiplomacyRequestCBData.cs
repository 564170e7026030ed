/// <summary>
/// Reply to sending a guild diplomacy request, with its RequestResCode.
/// </summary>
public class GuildDiplomacyRequestCBData : CommonCBData {
    public int RequestResCode;
}
