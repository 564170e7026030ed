/// <summary>
/// Carries DeleteResCode alongside the result fields inherited from CommonCBData.
/// </summary>
public class MessageDeleteCBData : CommonCBData {
    public int DeleteResCode;
}
