/*
 * Builds sprite names by joining a prefix for each kind with an enum member name, a number or a
 * fixed suffix, mostly through Name and OnOff, while a few methods choose between fixed names by a
 * flag or a value. String concatenation turns an enum into its member name, so renaming an enum
 * member changes the sprite name asked for. GetFlagColor is the one method that returns a colour,
 * taken from a fixed table by ID. Two methods are extension methods on enum types and can be
 * called on the value itself.
 */
using UnityEngine;

/// <summary>
/// Sprite names of the UI atlases. A name is made of a prefix for its kind and the enum name or
/// number it stands for (e.g. "Icon_Popup_Hero", "BLDG_Castle_3"), so it stays the same wherever it is asked.
/// </summary>
public static class SNConst
{
	/// <summary>Suffix of a greyed-out (unavailable) button's sprite.</summary>
	private const string DISABLE_SUFFIX = "_Dis";

	/// <summary>Colours of the flag and mark colour IDs, in ID order.</summary>
	private static readonly Color[] FLAG_COLORS =
	{
		new Color(0.85f, 0.15f, 0.15f), new Color(0.95f, 0.55f, 0.1f), new Color(0.95f, 0.85f, 0.2f),
		new Color(0.3f, 0.75f, 0.25f), new Color(0.2f, 0.7f, 0.75f), new Color(0.2f, 0.4f, 0.85f),
		new Color(0.5f, 0.25f, 0.8f), new Color(0.85f, 0.35f, 0.65f), new Color(0.55f, 0.35f, 0.2f),
		Color.white, new Color(0.5f, 0.5f, 0.5f), new Color(0.12f, 0.12f, 0.12f),
	};

	/// <summary>
	/// Joins prefix and value with an underscore; concatenation turns the value into text, so an
	/// enum gives its member name, a number its decimal digits and null nothing, leaving a trailing
	/// underscore.
	/// </summary>
	private static string Name(string prefix, object value)
	{
		return prefix + "_" + value;
	}

	/// <summary>
	/// Appends "_On" or "_Off", e.g. OnOff("Bar_TerrShield", true) gives "Bar_TerrShield_On".
	/// </summary>
	private static string OnOff(string prefix, bool isOn)
	{
		return prefix + (isOn ? "_On" : "_Off");
	}

	#region territory, buildings
	/// <summary>
	/// The building type is part of the prefix and the level is the last part, e.g. level 3 gives
	/// "BLDG_&lt;type&gt;_3".
	/// </summary>
	public static string GetBLDGSpriteNameLV(GLEnum.BuildingType buildingType, int level)
	{
		return Name("BLDG_" + buildingType, level);
	}

	public static string GetBLDGProfileSpriteName(GLEnum.BuildingType buildingType)
	{
		return Name("Profile_BLDG", buildingType);
	}

	public static string GetLandDecoSpriteNameLV(GLEnum.TerritoryLandIndex landIndex, int level)
	{
		return Name("LandDeco_" + landIndex, level);
	}

	public static string GetTerritoryLandProfileSpriteName(GLEnum.KingdomLandType landType)
	{
		return Name("Profile_Terr", landType);
	}

	public static string GetTerrShieldProgressBarSpriteName(bool isShield)
	{
		return OnOff("Bar_TerrShield", isShield);
	}

	public static string GetVisitSpriteName(bool isCurrentTerritory)
	{
		// The current territory gets the disabled variant "Btn_Visit_Dis"; any other gets
		// "Btn_Visit".
		return isCurrentTerritory ? "Btn_Visit" + DISABLE_SUFFIX : "Btn_Visit";
	}

	public static string GetResourceIconSpriteName(GLEnum.ReqResourceType resType)
	{
		return Name("Icon_Res", resType);
	}

	public static string GetDrillUnitCountIconSpriteName(long unitPack)
	{
		// The pack size is written as a plain number, e.g. 10 gives "Icon_DrillUnit_10".
		return Name("Icon_DrillUnit", unitPack);
	}

	public static string GetHeroDrillCardCountIconSpriteName(long unitPack)
	{
		return Name("Icon_HeroDrillCard", unitPack);
	}
	#endregion

	#region kingdom
	public static string GetKingdomLandSpriteName(GLEnum.KingdomLandType landType, bool isEmpty, bool isNormalState)
	{
		// Suffixes go in a fixed order, "_Empty" then "_State", e.g. an empty land not in its
		// normal state gives "KLand_<type>_Empty_State" and a normal non-empty one just
		// "KLand_<type>".
		return "KLand_" + landType + (isEmpty ? "_Empty" : string.Empty) + (isNormalState ? string.Empty : "_State");
	}

	public static string GetKingdomLandProfileSpriteName(GLEnum.KingdomLandType landType, bool isEmpty, bool isNormalState)
	{
		// Reuses the land name whole, so every profile name is "Profile_KLand_" plus the same
		// suffixes.
		return "Profile_" + GetKingdomLandSpriteName(landType, isEmpty, isNormalState);
	}

	public static string GetCaptureLandProfileSpriteName()
	{
		return "Profile_KLand_Capture";
	}

	public static string GetLandLoserProfileSpriteName()
	{
		return "Profile_KLand_Loser";
	}

	public static string GetTotalExplorationLandProfileSpriteName()
	{
		return "Profile_KLand_TotalExploration";
	}

	/// <summary>
	/// The guild building type is an int here, so it appears as digits, e.g. "ShrineStatue_2".
	/// </summary>
	public static string GetKingdomShrineStatueSpriteName(int guildBuildingType)
	{
		return Name("ShrineStatue", guildBuildingType);
	}

	public static string GetKingdomActionButtonSpriteName(GLEnum.KingdomActionType actionType, bool isDisable)
	{
		// "_Dis" goes after the action type, e.g. "Btn_KAction_<type>_Dis".
		return Name("Btn_KAction", actionType) + (isDisable ? DISABLE_SUFFIX : string.Empty);
	}

	/// <summary>
	/// The action can be taken only on a land in its normal state in the current kingdom.
	/// </summary>
	public static string GetKingdomActionButtonSpriteName(GLEnum.KingdomActionType actionType, GLEnum.KingdomLandType landType, bool isNormal, bool isCurrentKingdom, out bool isDisable)
	{
		// Either a land out of its normal state or a kingdom other than the current one disables
		// the button; the out flag is set before the name is built from it.
		isDisable = !isNormal || !isCurrentKingdom;
		return GetKingdomActionButtonSpriteName(actionType, isDisable);
	}

	public static string GetKingdomActionArmIconSpriteName(GLEnum.KingdomActionType actionType)
	{
		return Name("Icon_KActionArm", actionType);
	}

	public static string GetKingdomActionMultiSpriteName(bool isMulti)
	{
		return isMulti ? "BG_KAction_Multi" : "BG_KAction";
	}

	public static string GetKingdomActionProgressBarSpriteName(GLEnum.KingdomActionType actionType)
	{
		return Name("Bar_KAction", actionType);
	}

	/// <summary>
	/// The plain bar name without an action type, the same prefix that
	/// GetKingdomActionProgressBarSpriteName extends.
	/// </summary>
	public static string GetKingdomActionProgressBarDefaultSpriteName()
	{
		return "Bar_KAction";
	}

	public static string GetPromoActSpriteName(bool isStart)
	{
		return isStart ? "Btn_PromoStart" : "Btn_PromoEdit";
	}
	#endregion

	#region symbols
	public static string GetFlagSpriteName(GLEnum.UserSymbolType symbolType, int flagID, int markID)
	{
		// Flag symbols take the flag ID and every other symbol type the mark ID, after the symbol
		// type's member name, e.g. flag ID 4 gives "Flag_4".
		return Name(symbolType.ToString(), (symbolType == GLEnum.UserSymbolType.Flag) ? flagID : markID);
	}

	public static Color GetFlagColor(GLEnum.UserSymbolType symbolType, int flagColorID, int markColorID)
	{
		int colorID = (symbolType == GLEnum.UserSymbolType.Flag) ? flagColorID : markColorID;
		// A negative ID gives white; any other ID wraps around the 12 colours, e.g. ID 13 gives 13
		// % 12 = 1, the second colour.
		if (colorID < 0)
		{
			return Color.white;
		}
		return FLAG_COLORS[colorID % FLAG_COLORS.Length];
	}

	public static string GetCorpFlagSpriteName(int corpsFlagID)
	{
		return Name("CorpFlag", corpsFlagID);
	}
	#endregion

	#region heroes, arm units
	public static string GetArmMarkSpriteName(GLEnum.ArmSectionType armSectionType)
	{
		return Name("Mark_Arm", armSectionType);
	}

	/// <summary>
	/// The slot ID is written as digits, e.g. 1 gives "Icon_SkillSlot_1".
	/// </summary>
	public static string GetSkillAttributeName(int slotID)
	{
		return Name("Icon_SkillSlot", slotID);
	}

	/// <summary>
	/// A hero lying hurt, away (dispatched), or at home.
	/// </summary>
	public static string GetHeroStateIconSpriteName(TerritoryHeroData heroData)
	{
		// Passes no territory info and no dispatch, so only the HitPoint test decides the icon.
		return GetHeroStateIconSpriteName(null, heroData, false);
	}

	public static string GetHeroStateIconSpriteName(TerritorySimpleData.TerrInfoData terrInfoData, TerritoryHeroData heroData, bool isDispatch)
	{
		// Dispatch is checked first, so a dispatched lord shows the dispatch icon; the lord test
		// needs territory info whose lord hired ID matches the hero's.
		if (isDispatch)
		{
			return "Icon_HeroState_Dispatch";
		}
		if (terrInfoData != null && terrInfoData.LordHeroHiredID == heroData.HiredID)
		{
			return "Icon_HeroState_Lord";
		}
		return (heroData.HitPoint > 0) ? "Icon_HeroState_Hurt" : "Icon_HeroState_Normal";
	}

	public static string GetFormationExceptionType(bool isException)
	{
		return OnOff("Icon_FormationException", isException);
	}
	#endregion

	#region battle
	public static string GetBattleFieldBGSpriteName(BattleLogInfoData battleLogInfoData, bool isBrokenGate)
	{
		// Terrain type, then "_Broken" when the gate is broken.
		return "BG_Battle_" + battleLogInfoData.TerrainType + (isBrokenGate ? "_Broken" : string.Empty);
	}

	public static string GetBattleFieldTypeSpriteName(BattleLogInfoData battleLogInfoData)
	{
		return Name("Icon_BattleField", battleLogInfoData.TerrainType);
	}

	public static string GetBattleFieldWeatherSpriteName(GLEnum.BattleWeatherType weatherType)
	{
		return Name("Icon_Weather", weatherType);
	}

	public static string GetBattleFieldFlag(int corpsFlagID)
	{
		return Name("BattleFlag", corpsFlagID);
	}

	public static string GetBattleLandProfileSpriteName(GLEnum.KingdomLandType landType, GLEnum.BattleAttackFlag attackFlag)
	{
		// Joins the land type and attack flag member names, e.g. "Profile_Battle_<land>_<flag>".
		return "Profile_Battle_" + landType + "_" + attackFlag;
	}

	public static string GetBattleCorpsSprite(int side, long armUnitCount)
	{
		// The side is written as a number; "_Empty" is added when the unit count is 0 or less.
		return "BattleCorps_" + side + (armUnitCount > 0 ? string.Empty : "_Empty");
	}

	public static string GetBattleEffectSpriteName(int armSectionType)
	{
		return Name("Effect_Battle", armSectionType);
	}

	public static string GetBattleEffectFGSpriteName(int armSectionType)
	{
		return Name("Effect_BattleFG", armSectionType);
	}

	public static string GetBattleStrategyIconSpriteName(GLEnum.BattleStrategyType strategyType)
	{
		return Name("Icon_Strategy", strategyType);
	}

	public static string GetBattleResultBannerName(GLEnum.BattleResultType resultType)
	{
		return Name("Banner_Battle", resultType);
	}
	#endregion

	#region items, shop
	public static string GetItemSpriteName(GLEnum.ItemType itemType)
	{
		return Name("Item", itemType);
	}

	public static string GetItemIconSpriteName(GLEnum.ItemCategory itemCategory, GLEnum.ItemType itemType)
	{
		return "Icon_Item_" + itemCategory + "_" + itemType;
	}

	public static string GetItemGradeSpriteName(GLEnum.ItemGrade itemGrade)
	{
		return Name("ItemGrade", itemGrade);
	}

	public static string GetItemBGSpriteSpriteName(GLEnum.ItemAttribute itemAttribute, GLEnum.ItemGrade itemGrade)
	{
		return "BG_Item_" + itemAttribute + "_" + itemGrade;
	}

	public static string GetItemEnchantIconSpriteName(GLEnum.ItemEnchantResourceType resourceType)
	{
		return Name("Icon_Enchant", resourceType);
	}

	public static void GetItemButtonSpriteName(GLEnum.ItemButtonType buttonType, out string iconSpriteName, out string bgSpriteName)
	{
		// Both names come from the same button type and differ only in prefix.
		iconSpriteName = Name("Icon_ItemBtn", buttonType);
		bgSpriteName = Name("BG_ItemBtn", buttonType);
	}

	/// <summary>
	/// This is an extension method, so it can also be called as
	/// payType.GetShopPriceIconSpriteName().
	/// </summary>
	public static string GetShopPriceIconSpriteName(this GLEnum.ShopItemPayType payType)
	{
		return Name("Icon_Price", payType);
	}

	public static string GetShopIconSpriteName(this GLEnum.ShopItemType itemType)
	{
		return Name("Icon_Shop", itemType);
	}
	#endregion

	#region popups, buttons
	public static string GetPopupIconSpriteName(GLEnum.PopupIconType iconType)
	{
		return Name("Icon_Popup", iconType);
	}

	public static string GetMidBtnSpriteName(GLEnum.ButtonColorType colorType)
	{
		return Name("Btn_Mid", colorType);
	}

	public static string GetMainButtonSpriteName(GLEnum.MainButtonType buttonType)
	{
		return Name("Btn_Main", buttonType);
	}

	public static string GetMailEventBtnSpriteName(bool hasMail)
	{
		return OnOff("Btn_EventMail", hasMail);
	}

	public static string GetFeedbackSpriteName(GLEnum.FeedbackType feedbackType)
	{
		return Name("Feedback", feedbackType);
	}

	public static string GetFacebookShareBG(GLEnum.FacebookShareType shareType)
	{
		return Name("BG_FBShare", shareType);
	}

	public static string MapSphereSpriteName(int effectPosition)
	{
		// The effect position is written as a number, e.g. 2 gives "MapSphere_2".
		return Name("MapSphere", effectPosition);
	}
	#endregion

	#region quests, rewards
	public static string GetQuestRewardIconSpriteName(GLEnum.QuestRewardType rewardType)
	{
		return Name("Icon_Reward", rewardType);
	}

	/// <summary>
	/// Scale of a reward icon set in a chat line: the reputation icon is drawn larger.
	/// </summary>
	public static float GetQuestRewardIconSpriteScale(GLEnum.QuestRewardType rewardType)
	{
		return (rewardType == GLEnum.QuestRewardType.Reputation) ? 0.8f : 0.5f;
	}

	public static string GetQuestProfileRibbonSpriteName(GLEnum.QuestType questType)
	{
		return Name("Ribbon_Quest", questType);
	}

	public static string GetQuestEventBtnNewMarkSpriteName(GLEnum.QuestProgressType progressType)
	{
		return Name("Mark_QuestNew", progressType);
	}

	public static string GetMessageIconSpriteName(GLEnum.MessageType messageType)
	{
		return Name("Icon_Message", messageType);
	}

	public static string GetMessageItemSpriteName(GLEnum.MessageItemType itemType)
	{
		return Name("Icon_MessageItem", itemType);
	}
	#endregion

	#region ranking, chatting
	public static string GetRankIconSpriteName(long ranking)
	{
		// Ranks 1 to 3 get their own icon, e.g. "Icon_Rank_2"; every other value, 0 and negatives
		// included, gets the plain "Icon_Rank".
		return (ranking >= 1 && ranking <= 3) ? Name("Icon_Rank", ranking) : "Icon_Rank";
	}

	public static string GetRankChangeIconSpriteName(long changePoint)
	{
		// Zero maps to the same-rank icon, a positive change to up and a negative one to down.
		if (changePoint == 0)
		{
			return "Icon_RankChange_Same";
		}
		return (changePoint > 0) ? "Icon_RankChange_Up" : "Icon_RankChange_Down";
	}

	public static string GetChatIconName(GLEnum.ChattingMessageClass messageClass)
	{
		return Name("Icon_Chat", messageClass);
	}

	public static string GetChatPrivateIconName()
	{
		return "Icon_Chat_Private";
	}
	#endregion

	#region guild
	public static string GetGuildResourceIconSpriteName(GLEnum.GuildResourceType resourceType)
	{
		return Name("Icon_GuildRes", resourceType);
	}

	public static string GetGuildBuildingResourceIconSpriteName(GLEnum.GuildResourceType resourceType)
	{
		// Uses the same enum as GetGuildResourceIconSpriteName with a different prefix, so the two
		// icon sets are named apart.
		return Name("Icon_GuildBLDGRes", resourceType);
	}

	/// <summary>
	/// The master's mark, a manager's (a member with any authority), or none.
	/// </summary>
	public static string GetGuildAuthorityName(GuildData.MemberBaseData memberData, long guildMasterID)
	{
		// The master is checked first, so a master who also has authority gets the master icon; a
		// member with neither gets an empty name.
		if (memberData.UserID == guildMasterID)
		{
			return "Icon_Guild_Master";
		}
		return memberData.IsAuthority ? "Icon_Guild_Manager" : string.Empty;
	}

	public static string GetGuildDiplomacyIconSpriteName(GLEnum.GuildDiplomacyReqType reqType)
	{
		return Name("Icon_Diplomacy", reqType);
	}

	public static string GetGuildDiplomacyReqSpriteName(GLEnum.GuildDiplomacyReqType reqType)
	{
		return Name("Icon_DiplomacyReq", reqType);
	}

	public static string GetGuildDiplomacyChoiceName()
	{
		return "Icon_DiplomacyChoice";
	}

	public static string GetSignalLightName(GLEnum.SignalLightType signalLightType)
	{
		return Name("Icon_SignalLight", signalLightType);
	}
	#endregion
}
