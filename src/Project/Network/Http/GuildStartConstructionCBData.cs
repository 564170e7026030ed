/// <summary>
/// Reply to starting a guild construction, with its ConstResCode.
/// </summary>
public class GuildStartConstructionCBData : CommonCBData {
    public int ConstResCode;
}
