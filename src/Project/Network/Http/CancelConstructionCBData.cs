/// <summary>
/// Reply to cancelling a construction, with its own CancelResCode.
/// </summary>
public class CancelConstructionCBData : CommonCBData {
    public int CancelResCode;
}
