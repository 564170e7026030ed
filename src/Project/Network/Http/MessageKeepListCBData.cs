/// <summary>
/// Adds no fields; the callback gets only the inherited result data.
/// </summary>
public class MessageKeepListCBData : CommonCBData {
}
