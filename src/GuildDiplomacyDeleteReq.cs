/// <summary>
/// Result codes of the guild diplomacy delete (DeleteResCode) reply, as GuildManagerPopupContentsUI switches on them.
/// 0 is success, as the protocol classes test it.
/// </summary>
public static class GuildDiplomacyDeleteReq
{
	public static class ResultCode
	{
		public const int OK = 0;
		public const int NO_DATA = 1;
		public const int COOL_DOWN = 2;
		public const int NOT_MASTER = 3;
		public const int NO_REPEAT = 4;
	}
}
