/// <summary>
/// Result codes shared by replies that carry no code list of their own (the guild active building
/// reset's ResetResCode). 0 is success.
/// </summary>
public static class DefaultCSErrorCode
{
	public const int OK = 0;
	public const int NO_GUILD = 1;
	public const int LACK_DIAMOND = 2;
	public const int GUILD_BUILDING_TARGET_NO_EXIST = 3;
}
