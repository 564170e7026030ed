/// <summary>
/// Visual novel scene data reply carrying only the common ResCode.
/// </summary>
public class VisualNovelSceneDataListCBData : CommonCBData {
}
