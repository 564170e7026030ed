/// <summary>
/// Reply to deleting a guild diplomacy relation, with its DeleteResCode.
/// </summary>
public class GuildDiplomacyDeleteCBData : CommonCBData {
    public int DeleteResCode;
}
