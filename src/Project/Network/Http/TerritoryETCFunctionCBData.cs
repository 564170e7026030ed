/// <summary>
/// Reply data for a miscellaneous function: ResCode plus the function's own FuncResCode.
/// </summary>
public class TerritoryETCFunctionCBData : CommonCBData {
    public int FuncResCode;
}
