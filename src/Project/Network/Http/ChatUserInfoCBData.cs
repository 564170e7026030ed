/// <summary>
/// Reply to the chat user info request: InfoResCode and the chatting user data.
/// </summary>
public class ChatUserInfoCBData : CommonCBData {
    public int InfoResCode;
    public ChattingUserData chattingUserData;
}
