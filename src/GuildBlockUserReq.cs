/// <summary>
/// Result codes of the guild block user (BlockResCode) reply, as GuildManagerPopupContentsUI switches on them.
/// 0 is success, as the protocol classes test it.
/// </summary>
public static class GuildBlockUserReq
{
	public static class ResultCode
	{
		public const int OK = 0;
		public const int NO_DATA = 1;
		public const int WRONG_AUTHORITY = 2;
		public const int OVER_MAX_LIST_COUNT = 3;
		public const int WRONG_GUILD = 4;
		public const int EXIST_BLOCK_USER_LIST = 5;
		public const int NO_MONEY_DIA = 6;
		public const int FAIL_ABNORMAL = 7;
	}
}
