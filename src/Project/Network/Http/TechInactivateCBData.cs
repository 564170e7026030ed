/// <summary>
/// Callback data for a tech switch: its own InactivateResCode beside the common ResCode.
/// </summary>
public class TechInactivateCBData : CommonCBData {
    public int InactivateResCode;
}
