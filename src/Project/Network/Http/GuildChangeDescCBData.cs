/// <summary>
/// Reply to changing a guild description: result code and the stored Description.
/// </summary>
public class GuildChangeDescCBData : CommonCBData {
    public int ChangeResCode;
    public string Description;
}
