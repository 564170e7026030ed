/// <summary>
/// Reply to a Facebook login; it adds no fields to CommonCBData.
/// </summary>
public class FBLoginCBData : CommonCBData {
}
