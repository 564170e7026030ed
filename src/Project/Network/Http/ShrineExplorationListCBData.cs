/// <summary>
/// No own fields; only the shared CommonCBData result is passed.
/// </summary>
public class ShrineExplorationListCBData : CommonCBData {
}
