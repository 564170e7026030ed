/// <summary>
/// ChangeResCode reply; the nested RESCODE names 0 OK, 1 LACK_DIAMOND and 2 FAIL.
/// </summary>
public class SetPrimaryTerritoryCBData : CommonCBData {
    public enum RESCODE {
        OK = 0,
        LACK_DIAMOND = 1,
        FAIL = 2,
    }

    public int ChangeResCode;
}
