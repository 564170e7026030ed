/// <summary>
/// Result codes of the guild diplomacy request (RequestResCode) reply, as GuildManagerPopupContentsUI switches on them.
/// 0 is success, as the protocol classes test it.
/// </summary>
public static class GuildDiplomacyRequestReq
{
	public static class ResultCode
	{
		public const int OK = 0;
		public const int NO_DATA = 1;
		public const int COOL_DOWN = 2;
		public const int NOT_MASTER = 3;
		public const int ALREADY = 4;
		public const int ALREADY_COMPLETE = 5;
		public const int OTHER_SLAVE = 6;
		public const int IS_SLAVE = 7;
		public const int OTHER_BANKRUPTCY = 8;
		public const int MY_BANKRUPTCY = 9;
	}
}
