/// <summary>
/// Arm unit list reply: ArmUnitResCode, with a nested ErrorResCode enum for 0 and 1.
/// </summary>
public class TerrArmUnitListCBData : CommonCBData {
    public int ArmUnitResCode;

    public enum ErrorResCode {
        RESCODE_OK = 0,
        RESCODE_ERROR_KINGDOM_GAMESTATE = 1,
    }
}
