/// <summary>
/// Reply to choosing a guild alliance, with its ChooseResCode.
/// </summary>
public class GuildChooseAllianceCBData : CommonCBData {
    public int ChooseResCode;
}
