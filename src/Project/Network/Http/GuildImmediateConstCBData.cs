/// <summary>
/// Reply to an immediate guild construction, with its ConstResCode.
/// </summary>
public class GuildImmediateConstCBData : CommonCBData {
    public int ConstResCode;
}
