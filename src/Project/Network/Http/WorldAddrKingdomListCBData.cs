/// <summary>
/// Reply data with its own AddrResCode beside the common ResCode.
/// </summary>
public class WorldAddrKingdomListCBData : CommonCBData {
    public int AddrResCode;
}
