/// <summary>
/// Result codes of the guild authority appoint (AppointResCode) reply, as GuildManagerPopupContentsUI switches on them.
/// 0 is success, as the protocol classes test it.
/// </summary>
public static class GuildAuthorityAppointReq
{
	public static class ResultCode
	{
		public const int OK = 0;
		public const int SK_WARD_WORD = 1;
		public const int INVALID_INPUT = 2;
		public const int NOT_AUTHORITY_MEMBER = 3;
	}
}
