/// <summary>
/// ResCode values of the chat server's replies that ChattingManager handles by name. CommandDelayed
/// is the answer to a message sent again before the send interval passed; its number is chosen
/// here, clear of the codes ProtocolBase handles (1, 2, 3, 4, 10, 99, 100, 101).
/// </summary>
public enum ErrorCode
{
	None			= 0,
	CommandDelayed	= 5,
}
