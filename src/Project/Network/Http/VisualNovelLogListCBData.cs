/// <summary>
/// Visual novel log list reply carrying only the common ResCode.
/// </summary>
public class VisualNovelLogListCBData : CommonCBData {
}
