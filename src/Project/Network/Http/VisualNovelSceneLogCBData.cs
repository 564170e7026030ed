/// <summary>
/// Scene log reply: SceneLogResCode and HiredLogID beside the common ResCode.
/// </summary>
public class VisualNovelSceneLogCBData : CommonCBData {
    public int SceneLogResCode;
    public long HiredLogID;
}
