/*
 * Holds the UI's fixed colours, grouped by use, and a few methods that pick one of them from a
 * hero stat, a waiting flag, a guild diplomacy status, a chat message's type and class, or a quest
 * type. Most of these methods return the shared fields and don't build their own colours. So a
 * change to TEXT_YELLOW_COLOR also recolours high hero stats, Dependency and Master statuses and
 * kingdom chat titles, and GUILD_DIPLOMACY_ALLIANCE also colours guild chat titles. Only the quest
 * outline colours are built inside their method.
 */
using UnityEngine;

/// <summary>
/// Colour constants of the UI: label and sprite colours, and the colours chosen by a state.
/// </summary>
public static class CLConst
{
	#region text
	public static readonly Color DEFAULT_RESOURCES_COLOR		= Color.white;
	/// <summary>
	/// LACK_RESOURCES_COLOR, LACK_CONDITION_COLOR, TEXT_RED_COLOR and GUILD_DIPLOMACY_WAR have
	/// equal values but are separate fields, so changing one leaves the others as they are.
	/// </summary>
	public static readonly Color LACK_RESOURCES_COLOR			= new Color(1f, 0.24f, 0.24f);
	public static readonly Color DEFAULT_CONDITION_COLOR		= new Color(0.6f, 1f, 0.4f);
	public static readonly Color LACK_CONDITION_COLOR			= new Color(1f, 0.24f, 0.24f);

	public static readonly Color TEXT_RED_COLOR					= new Color(1f, 0.24f, 0.24f);
	public static readonly Color TEXT_BLUE_COLOR				= new Color(0.35f, 0.7f, 1f);
	public static readonly Color TEXT_YELLOW_COLOR				= new Color(1f, 0.85f, 0.3f);
	public static readonly Color TERR_ABANDON_TEXT_COLOR		= new Color(0.55f, 0.55f, 0.55f);
	public static readonly Color BNAMELABEL_LEVELTEXT_COLOR		= new Color(1f, 0.85f, 0.3f);
	#endregion

	#region buttons
	public static readonly Color TABBTN_ENABLED_COLOR			= Color.white;
	public static readonly Color TABBTN_ENABLEDOUTLINE_COLOR	= new Color(0.3f, 0.18f, 0.05f);
	public static readonly Color TABBTN_DISABLED_COLOR			= new Color(0.6f, 0.6f, 0.6f);
	public static readonly Color TABBTN_DISABLEDOUTLINE_COLOR	= new Color(0.15f, 0.15f, 0.15f);

	public static readonly Color BUTTON_COLOR_ACTIVE			= Color.white;
	public static readonly Color BUTTON_COLOR_DEACTIVE			= new Color(0.5f, 0.5f, 0.5f);
	#endregion

	#region chatting
	public static readonly Color CHATTING_TEXT_COLOR			= Color.white;
	public static readonly Color CHATTING_TEXT_COLOR_MINE		= new Color(1f, 0.85f, 0.3f);
	public static readonly Color CHATTING_TEXT_COLOR_NOTICE		= new Color(1f, 0.5f, 0.2f);
	public static readonly Color CHATTING_TEXT_COLOR_PRIVATE	= new Color(0.9f, 0.5f, 1f);
	public static readonly Color CHATTING_TEXT_TIME_COLOR		= new Color(0.6f, 0.6f, 0.6f);
	#endregion

	#region guild
	public static readonly Color GUILD_DIPLOMACY_ALLIANCE		= new Color(0.35f, 0.7f, 1f);
	public static readonly Color GUILD_DIPLOMACY_WAR			= new Color(1f, 0.24f, 0.24f);
	#endregion

	/// <summary>
	/// A hero's basic stat: 120 and over (drawn bold by the callers) yellow, 100 and over blue.
	/// </summary>
	public static Color GetHeroStatColor(int statValue)
	{
		// The higher bound is checked first, so 120 gives yellow and not blue; 119 gives blue, 100
		// gives blue and 99 gives white.
		if (statValue >= 120)
		{
			return TEXT_YELLOW_COLOR;
		}
		return (statValue >= 100) ? TEXT_BLUE_COLOR : Color.white;
	}

	public static Color GetHeroStateLabelColor(bool isWaiting)
	{
		// True gives the green condition colour; false gives the shared text red.
		return isWaiting ? DEFAULT_CONDITION_COLOR : TEXT_RED_COLOR;
	}

	public static Color GetDiplomacyStatusColor(GLEnum.GuildDiplomacyStatus status)
	{
		// Alliance and MyGuild share the alliance blue, Dependency and Master share the text
		// yellow, and any status not listed is white.
		switch (status)
		{
			case GLEnum.GuildDiplomacyStatus.Alliance:
			case GLEnum.GuildDiplomacyStatus.MyGuild:
				return GUILD_DIPLOMACY_ALLIANCE;
			case GLEnum.GuildDiplomacyStatus.War:
				return GUILD_DIPLOMACY_WAR;
			case GLEnum.GuildDiplomacyStatus.Dependency:
			case GLEnum.GuildDiplomacyStatus.Master:
				return TEXT_YELLOW_COLOR;
			default:
				return Color.white;
		}
	}

	public static Color GetChattingTitleColor(GLEnum.ChattingMessageType messageType, GLEnum.ChattingMessageClass messageClass)
	{
		// The class is tested before the type, so any message not of the User class gets the
		// notice colour, whatever its type.
		if (messageClass != GLEnum.ChattingMessageClass.User)
		{
			return CHATTING_TEXT_COLOR_NOTICE;
		}
		switch (messageType)
		{
			case GLEnum.ChattingMessageType.Personal:
				return CHATTING_TEXT_COLOR_PRIVATE;
			case GLEnum.ChattingMessageType.Guild:
				return GUILD_DIPLOMACY_ALLIANCE;
			case GLEnum.ChattingMessageType.Kingdom:
				return TEXT_YELLOW_COLOR;
			default:
				return CHATTING_TEXT_COLOR;
		}
	}

	/// <summary>
	/// The outline of a quest's type name.
	/// </summary>
	public static Color GetQuestTypeStringOutlineColor(GLEnum.QuestType questType)
	{
		// Each call builds a new Color here, because no field holds these outline colours; any
		// quest type not listed gets the dark grey.
		switch (questType)
		{
			case GLEnum.QuestType.Main:
				return new Color(0.45f, 0.2f, 0.05f);
			case GLEnum.QuestType.Premium:
				return new Color(0.35f, 0.1f, 0.45f);
			case GLEnum.QuestType.Shrine:
				return new Color(0.1f, 0.25f, 0.45f);
			default:
				return new Color(0.15f, 0.15f, 0.15f);
		}
	}
}
