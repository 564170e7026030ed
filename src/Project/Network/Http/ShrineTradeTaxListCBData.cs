/// <summary>
/// No own members; only the shared result data reaches the callback.
/// </summary>
public class ShrineTradeTaxListCBData : CommonCBData {
}
