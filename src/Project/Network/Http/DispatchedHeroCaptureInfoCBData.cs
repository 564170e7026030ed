/// <summary>
/// Capture info reply: result code, capture period and capture probability.
/// </summary>
public class DispatchedHeroCaptureInfoCBData : CommonCBData {
    public int InfoResCode;
    public long CapturePeriod;
    public double CaptureProbability;
}
