/// <summary>
/// Exploration cancel reply; CancelResCode is separate from the common ResCode.
/// </summary>
public class ShrineExplorationCancelCBData : CommonCBData {
    public int CancelResCode;
}
