/// <summary>
/// Adds nothing; callers get only the common result fields.
/// </summary>
public class SetCurrentTerritoryCBData : CommonCBData {
}
