/// <summary>
/// Result codes of the guild description change (ChangeResCode) reply, as GuildManagerPopupContentsUI switches on them.
/// 0 is success, as the protocol classes test it.
/// </summary>
public static class GuildChangeDescReq
{
	public static class ResultCode
	{
		public const int OK = 0;
		public const int NO_DATA = 1;
		public const int INVALID_INPUT = 2;
	}
}
