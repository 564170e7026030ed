/// <summary>
/// Empty subclass; handlers read only the shared CommonCBData fields.
/// </summary>
public class NotifyInfoCBData : CommonCBData {
}
