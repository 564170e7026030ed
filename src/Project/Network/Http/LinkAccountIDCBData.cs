/// <summary>
/// Link reply; LinkResCode is passed through, and the handler interprets each value.
/// </summary>
public class LinkAccountIDCBData : CommonCBData {
    public int LinkResCode;
}
