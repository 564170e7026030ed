/// <summary>
/// Reply to hiring a temple hero: result code and the hired log ID.
/// </summary>
public class HireTempleHeroCBData : CommonCBData {
    public int HireResCode;
    public long HiredLogID;
}
