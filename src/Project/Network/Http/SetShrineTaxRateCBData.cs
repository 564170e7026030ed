/// <summary>
/// Tax rate change reply with its own ChangeResCode field.
/// </summary>
public class SetShrineTaxRateCBData : CommonCBData {
    public int ChangeResCode;
}
