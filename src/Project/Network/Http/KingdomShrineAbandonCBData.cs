/// <summary>
/// Shrine abandon reply; its nested enum names the AbandonResCode values 0 to 2.
/// </summary>
public class KingdomShrineAbandonCBData : CommonCBData {
    public int AbandonResCode;

    public enum ErrorResCode {
        RESCODE_OK = 0,
        RESCODE_ERROR_KINGDOM_GAMESTATE = 1,
        RESCODE_LACK_DIAMOND = 2,
    }
}
