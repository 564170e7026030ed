/// <summary>
/// Result codes of the guild name change (ChangeResCode) reply, as GuildManagerPopupContentsUI switches on them.
/// 0 is success, as the protocol classes test it.
/// </summary>
public static class GuildChangeNameReq
{
	public static class ResultCode
	{
		public const int OK = 0;
		public const int SK_WARD_WORD = 1;
		public const int INVALID_INPUT = 2;
		public const int SAME_NAME = 3;
		public const int LOW_GUILD_DIA = 4;
	}
}
