/// <summary>
/// Result codes of the guild delete (DeleteResCode) reply, as GuildManagerPopupContentsUI switches on them.
/// 0 is success, as the protocol classes test it.
/// </summary>
public static class GuildDeleteReq
{
	public static class ResultCode
	{
		public const int OK = 0;
		public const int NO_DATA = 1;
		public const int OTHERS_MEMBER = 2;
	}
}
