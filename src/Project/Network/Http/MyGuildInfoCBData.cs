/// <summary>
/// No fields of its own; only the CommonCBData result is delivered.
/// </summary>
public class MyGuildInfoCBData : CommonCBData {
}
