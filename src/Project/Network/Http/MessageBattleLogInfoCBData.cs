/// <summary>
/// Adds no fields; only the inherited common result reaches the callback.
/// </summary>
public class MessageBattleLogInfoCBData : CommonCBData {
}
