/// <summary>
/// Reply to the code data hash list, carrying the CodeDataVersion number.
/// </summary>
public class CodeDataHashListCBData : CommonCBData {
    public int CodeDataVersion;
}
