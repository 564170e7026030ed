/// <summary>
/// Message delay reply; DelayResCode is separate from ResCode.
/// </summary>
public class ShrineMessageDelayCBData : CommonCBData {
    public int DelayResCode;
}
