/// <summary>
/// Reply to creating a guild, with its CreateResCode.
/// </summary>
public class CreateGuildCBData : CommonCBData {
    public int CreateResCode;
}
