public class QuestProgressOrderCBData : CommonCBData {
    public int QuestResCode;
    public GLEnum.QuestProgressType ProgressType;
}
