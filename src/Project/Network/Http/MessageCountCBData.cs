/// <summary>
/// Adds nothing to CommonCBData; callers check only the shared result fields.
/// </summary>
public class MessageCountCBData : CommonCBData {
}
