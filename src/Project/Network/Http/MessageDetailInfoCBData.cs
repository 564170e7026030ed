/// <summary>
/// No fields of its own; only the common result fields are passed.
/// </summary>
public class MessageDetailInfoCBData : CommonCBData {
}
