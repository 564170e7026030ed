/// <summary>
/// Reply to the chat message list request; it adds no fields to CommonCBData.
/// </summary>
public class ChatMessageListCBData : CommonCBData {
}
