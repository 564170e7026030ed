/// <summary>
/// Reply to a session check; it adds nothing to CommonCBData.
/// </summary>
public class CheckSessionCBData : CommonCBData {
}
