/// <summary>
/// Reply to capturing a dispatched hero, with its CaptureResCode.
/// </summary>
public class DispatchedHeroCaptureCBData : CommonCBData {
    public int CaptureResCode;
}
