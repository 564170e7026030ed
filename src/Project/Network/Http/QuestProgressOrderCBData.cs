/// <summary>
/// Inherits QuestResCode from ShrineQuestProgressOrderCBData and adds ProgressType.
/// </summary>
public class QuestProgressOrderCBData : ShrineQuestProgressOrderCBData {
    public GLEnum.QuestProgressType ProgressType;
}
