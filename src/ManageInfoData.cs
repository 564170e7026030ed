/*
 * Holds one snapshot of management settings sent as a JStruct.ManageInfoCodeData. The constructor
 * copies every scalar into a private field and turns each source array into a keyed lookup table;
 * after that no table gains or loses entries. Most tables go through private Add helpers that log
 * a warning on a repeated key and keep the first entry. The attribute-transfer table calls
 * Dictionary.Add directly, so a repeated key throws; the temple-hero table overwrites; the boast
 * list keeps every entry. Text settings are stored as format IDs and resolved through
 * GL.Inst.LocalStringMgr on each read. The hero-collection query also reads DM.Inst and sets flags
 * on cached entries, so its result depends on the current user's progress.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Built once from one ManageInfoCodeData. Scalar fields have no setters, so they keep their
/// constructor values. Lookup methods return null, 0 or empty collections for unknown keys, as
/// noted on each method.
/// </summary>
public class ManageInfoData
{
	/// <summary>
	/// Copies the scalars first, then fills each table from its source array in array order. Every
	/// array is read through Length or foreach, so a null array ends construction with a
	/// NullReferenceException. Source order matters for the boast list and the per-key action
	/// lists, because later lookups scan them and return the first match.
	/// </summary>
	public ManageInfoData(JStruct.ManageInfoCodeData manageInfoCodeData)
	{
		// Only the format IDs are kept. The PolicyTitle-style properties resolve them to text on
		// every read, so the text follows the string manager's state at read time, not at
		// construction.
		m_PolicyTitleFmID = manageInfoCodeData.PolicyTitleFmID;
		m_PolicyContentsFmID = manageInfoCodeData.PolicyContentsFmID;
		m_PrivacyTitleFmID = manageInfoCodeData.PrivacyTitleFmID;
		m_PrivacyContentsFmID = manageInfoCodeData.PrivacyContentsFmID;
		m_PolicyVersion = manageInfoCodeData.PolicyVersion;
		m_NameFilterTextFmID = manageInfoCodeData.NameFilterTextFmID;
		m_ChatFilterTextFmID = manageInfoCodeData.ChattingFilterTextFmID;
		m_MinCharGameID = manageInfoCodeData.MinCharGameID;
		m_MaxCharGameID = manageInfoCodeData.MaxCharGameID;
		m_MinCharPassword = manageInfoCodeData.MinCharPassword;
		m_MaxCharPassword = manageInfoCodeData.MaxCharPassword;
		m_MinCharNickName = manageInfoCodeData.MinCharNickName;
		m_MaxCharNickName = manageInfoCodeData.MaxCharNickName;
		m_MinCharTerrName = manageInfoCodeData.MinCharTerrName;
		m_MaxCharTerrName = manageInfoCodeData.MaxCharTerrName;
		m_MinCharHeroGreeting = manageInfoCodeData.MinCharHeroGreeting;
		m_MaxCharHeroGreeting = manageInfoCodeData.MaxCharHeroGreeting;
		m_MinCharHeroComment = manageInfoCodeData.MinCharHeroComment;
		m_MaxCharHeroComment = manageInfoCodeData.MaxCharHeroComment;

		m_DiscountReqDiaCount = manageInfoCodeData.DiscountReqDiaCount;

		m_TaskSecondsPerDiamond = manageInfoCodeData.TaskSecondsPerDiamond;
		m_ActionSecondsPerDiamond = manageInfoCodeData.ActionSecondsPerDiamond;
		m_ETCSecondsPerDiamond = manageInfoCodeData.ETCSecondsPerDiamond;
		m_TempleSecondsPerDiamond = manageInfoCodeData.TempleSecondsPerDiamond;
		m_SettlementSecondsPerDiamond = manageInfoCodeData.SettlementSecondsPerDiamond;

		m_TaskSecondsRedDefaultDiaCount = manageInfoCodeData.TaskSecondsRedDefaultDiaCount;
		m_TaskSecondsRedDiaCount = manageInfoCodeData.TaskSecondsRedDiaCount;
		m_TaskSecondsRedRate = manageInfoCodeData.TaskSecondsRedRate;

		m_QuickSlotDiaCount = manageInfoCodeData.QuickSlotDiaCount;


		m_HeroStatResetDiaCount = manageInfoCodeData.HeroStatResetDiaCount;

		m_AbandonTerritoryDiaCount = manageInfoCodeData.AbandonTerritoryDiaCount;
		m_GuildActiveBuildingResetDiaCount = manageInfoCodeData.GuildActiveBuildingResetDiaCount;

		m_HeroMaxPlusDiaCount = manageInfoCodeData.HeroMaxPlusDiaCount;
		m_HeroMaxPlusDiaIncRate = manageInfoCodeData.HeroMaxPlusDiaIncRate;

		m_HeroDrillExpPointRate = manageInfoCodeData.HeroDrillExpPointRate;
		m_HeroDrillReqGoldCoef = manageInfoCodeData.HeroDrillReqGoldCoef;
		m_HeroAttrTransExpPointRedRate = manageInfoCodeData.HeroAttrTransExpPointRedRate;
		m_PatrolHeroMaxCount = manageInfoCodeData.PatrolHeroMaxCount;
		m_AllHeroHealingDiaCount = manageInfoCodeData.AllHeroHealingDiaCount;

		m_PrimaryTerrInterval = manageInfoCodeData.PrimaryTerrInterval;
		m_PrimaryTerrDiaCount = manageInfoCodeData.PrimaryTerrDiaCount;
		m_PrimaryTerrDiaIncRate = manageInfoCodeData.PrimaryTerrDiaIncRate;

		m_AllTradeDiaCount = manageInfoCodeData.AllTradeDiaCount;
		m_AllTradeReqTechType = manageInfoCodeData.AllTradeReqTechType;

		m_ArmUnitDrillResIncRate = manageInfoCodeData.ArmUnitDrillResIncRate;

		m_SettlementActionInterval = manageInfoCodeData.SettlementActionInterval;

		m_TotalLoginRewardListCount = manageInfoCodeData.TotalLoginRewardListCount;
		m_VIPNextLevelListCount = manageInfoCodeData.VIPNextLevelListCount;

		m_BuyDiaBonusRate = manageInfoCodeData.BuyDiaBonusRate;

		m_KingdomDistance = manageInfoCodeData.KingdomDistance;
		m_WorldDistance = manageInfoCodeData.WorldDistance;
		m_ExploreDistance = manageInfoCodeData.ExploreDistance;

		m_ActionReqFoodRate = manageInfoCodeData.ActionReqFoodRate;

		m_CreateBigCrackProb = manageInfoCodeData.CreateBigCrackProb;

		m_AllExpReqTechType = manageInfoCodeData.AllExpReqTechType;
		m_KingdomTerritoryPoint = manageInfoCodeData.KingdomTerritoryPoint;

		m_TerrProtectionRestrictInterval = manageInfoCodeData.TerrProtectionRestrictInterval;
		m_HeroCaptureUnitRedRate = manageInfoCodeData.HeroCaptureUnitRedRate;
		m_ATKRedKingdomDiff = manageInfoCodeData.ATKRedKingdomDiff;
		m_ATKRedRatePerKingdom = manageInfoCodeData.ATKRedRatePerKingdom;

		m_ShrineTempBattleKingdomDiff = manageInfoCodeData.ShrineTempBattleKingdomDiff;

		m_DailyQuestTime = manageInfoCodeData.DailyQuestTime;
		m_BkcyGuildMerchantQuestRewardIncRate = manageInfoCodeData.BkcyGuildMerchantQuestRewardIncRate;

		m_PrimaryQuestID = manageInfoCodeData.PrimaryQuestID;
		m_PrimaryQuestMissionID = manageInfoCodeData.PrimaryQuestMissionID;

		// Kept as plain strings, not format IDs, and exposed under the VNNickNameAlias and
		// VNTerrNameAlias property names.
		m_NickNameAliasString = manageInfoCodeData.NickNameAliasString;
		m_TerrNameAliasString = manageInfoCodeData.TerrNameAliasString;

		m_MessageMaxCountToKeep = manageInfoCodeData.MessageMaxCountToKeep;
		m_UserMessageDurationTime = manageInfoCodeData.UserMessageDurationTime;

		m_FBInvitationLimitCount = manageInfoCodeData.FBInvitationLimitCount;
		m_FBInvitationDurationTime = manageInfoCodeData.FBInvitationDurationTime;

		m_AbandonShrineDiaCount = manageInfoCodeData.AbandonShrineDiaCount;
		m_ShrineActionInterval = manageInfoCodeData.ShrineActionInterval;
		m_ShrineExpDurationTime = manageInfoCodeData.ShrineExpDurationTime;
		m_ShrineExpInterval = manageInfoCodeData.ShrineExpInterval;
		m_ShrineExpInviteInterval = manageInfoCodeData.ShrineExpInviteInterval;
		m_ShrineExpHellItemID = manageInfoCodeData.ShrineExpHellItemID;

		m_ShrineNoticeDiaCount = manageInfoCodeData.ShrineNoticeDiaCount;
		m_ShrineMessageDiaCount = manageInfoCodeData.ShrineMessageDiaCount;
		m_ShrineMessageChangeDiaCount = manageInfoCodeData.ShrineMessageChangeDiaCount;
		m_ShrineMessageDelayDiaCount = manageInfoCodeData.ShrineMessageDelayDiaCount;

		m_ShrineMessageDurationTime = manageInfoCodeData.ShrineMessageDurationTime;
		m_ShrineNoticeMinChar = manageInfoCodeData.ShrineNoticeMinChar;
		m_ShrineNoticeMaxChar = manageInfoCodeData.ShrineNoticeMaxChar;
		m_ShrineMessageMinChar = manageInfoCodeData.ShrineMessageMinChar;
		m_ShrineMessageMaxChar = manageInfoCodeData.ShrineMessageMaxChar;

		m_ArmUnitHealingResRate = manageInfoCodeData.ArmUnitHealingResRate;
		m_MasterHeroArmSectionATKBuff = manageInfoCodeData.MasterHeroArmSectionATKBuff;

		m_HeroMaxLevel = manageInfoCodeData.HeroMaxLevel;
		m_ItemEnchantReqDiaRate = manageInfoCodeData.ItemEnchantReqDiaRate;
		m_ItemBreakReturnRate = manageInfoCodeData.ItemBreakReturnRate;
		m_ItemBreakReturnRateMin = manageInfoCodeData.ItemBreakReturnRateMin;
		m_ItemBreakReturnRateMax = manageInfoCodeData.ItemBreakReturnRateMax;
		m_HeroCorpsAssignInterval = manageInfoCodeData.HeroCorpsAssignInterval;

		m_SameArmSectionATKBuff = manageInfoCodeData.SameArmSectionATKBuff;
		m_SameLikePositionATKBuff = manageInfoCodeData.SameLikePositionATKBuff;
		m_SameMasterRegionATKBuff = manageInfoCodeData.SameMasterRegionATKBuff;
		m_DifferentMasterRegionATKDeBuff = manageInfoCodeData.DifferentMasterRegionATKDeBuff;
		m_SameHeroRegionATKBuff = manageInfoCodeData.SameHeroRegionATKBuff;
		m_DifferentHeroRegionATKDeBuff = manageInfoCodeData.DifferentHeroRegionATKDeBuff;

		m_ProCourageCoef = manageInfoCodeData.ProCourageCoef;
		m_ExpBigCrackProb = manageInfoCodeData.ExpBigCrackProb;
		m_SkillTransSuccessProb = manageInfoCodeData.SkillTransSuccessProb;

		m_RequestFamilyMaxCount = manageInfoCodeData.RequestFamilyMaxCount;

		// Unlike the board URLs, which are format IDs resolved on read, this link is a plain
		// string returned unchanged.
		m_FBBoastLinkURL = manageInfoCodeData.FBBoastLinkURL;

		m_ShrineCorpsCallDiaCount = manageInfoCodeData.ShrineCorpsCallDiaCount;
		m_ShrineCorpsCallReputationValue = manageInfoCodeData.ShrineCorpsCallReputationValue;
		m_ShrineCorpsCallHeroID = manageInfoCodeData.ShrineCorpsCallHeroID;

		m_NPCActionEndInterval = manageInfoCodeData.NPCActionEndInterval;

		m_ClientVersionCheckIntervalDay = manageInfoCodeData.ClientVersionCheckIntervalDay;

		m_NoticeIntervalDay = manageInfoCodeData.NoticeIntervalDay;
		m_ShopItemCoffeeIntervalDay = manageInfoCodeData.ShopItemCoffeeIntervalDay;
		m_ShopItemSubscRemindingDay = manageInfoCodeData.ShopItemSubscRemindingDay;

		m_TradeQuickSaleInterval = manageInfoCodeData.TradeQuickSaleInterval;
		m_TradeQuickSaleRedRate = manageInfoCodeData.TradeQuickSaleRedRate;

		m_ReportRewardItemID = manageInfoCodeData.ReportRewardItemID;

		// Each entry appends one action to the list for its land type and holding type pair.
		// AddActionTypeData does no duplicate check, so a repeated triple appears twice in that
		// list.
		for (int i = 0; i < manageInfoCodeData.KingdomActionTypeList.Length; i++)
		{
			JStruct.ManageInfoCodeData.KingdomActionType data = manageInfoCodeData.KingdomActionTypeList[i];
			AddActionTypeData(data.KingdomLandType, data.LandHoldingType, data.ActionType);
		}

		// Boards are keyed by BoardID. A repeated ID is logged and the later board is dropped.
		for (int i = 0; i < manageInfoCodeData.BoardDataList.Length; i++)
		{
			JStruct.ManageInfoCodeData.BoardData data = manageInfoCodeData.BoardDataList[i];
			AddBoardData(new BoardData(data));
		}

		// Signal lights are keyed by SignalLightType, so at most one entry per type survives, the
		// first one.
		for (int i = 0; i < manageInfoCodeData.SignalLightDataList.Length; i++)
		{
			JStruct.ManageInfoCodeData.SignalLightData data = manageInfoCodeData.SignalLightDataList[i];
			AddLightData(new SignalLightData(data));
		}
	
		// Payments are grouped first by hero grade, then by skill slot. A repeated grade and slot
		// pair is logged and skipped.
		for (int i = 0; i < manageInfoCodeData.SkillTransPaymentList.Length; i++)
		{
			JStruct.ManageInfoCodeData.SkillTransPayment data = manageInfoCodeData.SkillTransPaymentList[i];
			AddSkillTransPaymentData(new SkillTransPaymentData(data));
		}

		// This table calls Dictionary.Add directly instead of going through a helper. A repeated
		// TransType therefore throws ArgumentException out of the constructor instead of logging a
		// warning.
		for (int i = 0; i < manageInfoCodeData.AttributeTransPaymentList.Length; i++)
		{
			JStruct.ManageInfoCodeData.AttributeTransPayment data = manageInfoCodeData.AttributeTransPaymentList[i];
			m_AttributeTransPaymentDict.Add(data.TransType, data.DiamondCount);
		}

		// One value per BuffEffectType. A later duplicate is logged and ignored.
		for (int i = 0; i < manageInfoCodeData.PrimaryTerrEffectList.Length; i++)
		{
			JStruct.ManageInfoCodeData.PrimaryTerrEffect data = manageInfoCodeData.PrimaryTerrEffectList[i];
			AddPrimaryTerrEffectData(data.EffectType, data.EffectValue);
		}

		// AddChangeTempleHeroData assigns through the indexer, so a repeated HeroGrade silently
		// replaces the earlier diamond count and the last entry wins.
		for (int i = 0; i < manageInfoCodeData.ChangeTempleHeroList.Length; i++)
		{
			JStruct.ManageInfoCodeData.ChangeTempleHero data = manageInfoCodeData.ChangeTempleHeroList[i];
			AddChangeTempleHeroData(data.HeroGrade, data.DiamondCount);
		}

		// Keyed by hero level; duplicates are logged and the first probability is kept.
		// GetBigCrackProbIncData scans these keys in the dictionary's enumeration order and stops
		// at the first key above the requested level.
		for (int i = 0; i < manageInfoCodeData.BigCrackProbIncList.Length; i++)
		{
			JStruct.ManageInfoCodeData.BigCrackProbInc data = manageInfoCodeData.BigCrackProbIncList[i];
			AddBigCrackProbIncData(data.HeroLevel, data.Probability);
		}

		// Grouped by grade and then reward type. A repeated pair is logged and dropped.
		for (int i = 0; i < manageInfoCodeData.HeroGradeCollectRewardList.Length; i++)
		{
			JStruct.ManageInfoCodeData.HeroGradeCollectReward data = manageInfoCodeData.HeroGradeCollectRewardList[i];
			AddHeroGradeCollectRewardData(new HeroGradeCollectRewardData(data));
		}

		// Keyed by invitation count. The first entry for a count wins.
		for (int i = 0; i < manageInfoCodeData.KakaoInvitationRewardList.Length; i++)
		{
			JStruct.ManageInfoCodeData.KakaoInvitationReward data = manageInfoCodeData.KakaoInvitationRewardList[i];
			AddKakaoRewardData(new KakaoRewardData(data));
		}

		// Boast entries go straight into a list with no key check. Duplicates are all kept, and
		// GetFacebookBoastData returns the earliest match in this order.
		for (int i = 0; i < manageInfoCodeData.FaceBookBoastList.Length; i++)
		{
			JStruct.ManageInfoCodeData.FaceBookBoast data = manageInfoCodeData.FaceBookBoastList[i];
			m_FacebookBoastList.Add(new FacebookBoastData(data));
		}

		// Symbols are keyed by SymbolID and colors, in the next loop, by SymbolColorID. Each table
		// logs and skips a repeated ID.
		for (int i = 0; i < manageInfoCodeData.UserSymbolList.Length; i++)
		{
			JStruct.ManageInfoCodeData.UserSymbol data = manageInfoCodeData.UserSymbolList[i];
			AddUserSymbolDataData(new UserSymbolData(data));
		}

		// Each UserSymbolColorData parses its hex string inside its constructor. A malformed color
		// is therefore logged during this load and stored as transparent black.
		for (int i = 0; i < manageInfoCodeData.UserSymbolColorList.Length; i++)
		{
			JStruct.ManageInfoCodeData.UserSymbolColor data = manageInfoCodeData.UserSymbolColorList[i];
			AddUserSymbolColorDataData(new UserSymbolColorData(data));
		}
		// Keys are floats compared exactly, so two thresholds that differ only in the last bits
		// count as separate keys. An exact repeat is logged and the first RelativeValue kept.
		foreach (JStruct.ManageInfoCodeData.HeroStatRelative heroStatRelative in manageInfoCodeData.HeroStatRelativeList)
		{
			if (m_HeroStatRelativeDict.ContainsKey(heroStatRelative.HeroStatValue))
			{
				GL.Inst.DebugLogWarning("ManageInfoData::HeroStatRelative(" + heroStatRelative.HeroStatValue + ") key has already existed!");
			}
			else
			{
				m_HeroStatRelativeDict.Add(heroStatRelative.HeroStatValue, heroStatRelative.RelativeValue);
			}
		}
		// World IDs map to name format IDs. The name text is resolved only when RealWorldName is
		// called.
		foreach (JStruct.ManageInfoCodeData.RealWorld realWorld in manageInfoCodeData.RealWorldList)
		{
			if (m_RealWorldDataDict.ContainsKey(realWorld.WorldID))
			{
				GL.Inst.DebugLogWarning("ManageInfoData::RealWorld(" + realWorld.WorldID + ") key has already existed!");
			}
			else
			{
				m_RealWorldDataDict.Add(realWorld.WorldID, realWorld.WorldNameFmID);
			}
		}

		// One TerritoryInfoData per KingdomLandType. A repeat is logged and skipped.
		foreach (JStruct.ManageInfoCodeData.TerritoryInfoData infoData in manageInfoCodeData.TerritoryInfoList)
		{
			if (m_TerritoryInfoDataDict.ContainsKey(infoData.KingdomLandType))
			{
				GL.Inst.DebugLogWarning("ManageInfoData::TerritoryInfoData(" + infoData.KingdomLandType + ") key has already existed!");
			}
			else
			{
				m_TerritoryInfoDataDict.Add(infoData.KingdomLandType, new TerritoryInfoData(infoData));
			}
		}

		// Steps are grouped into one list per CollectionType. ourData is built only to read that
		// type; the element actually stored is a separate new instance made from the same source
		// entry.
		foreach (JStruct.ManageInfoCodeData.HeroCollectionData collectionData in manageInfoCodeData.HeroCollectionList)
		{
			List<HeroCollectionData> collectionDataList = null;
			HeroCollectionData ourData = new HeroCollectionData(collectionData);
			// Each insert into an existing list re-sorts it with List.Sort, so every list stays in
			// HeroCollectionData's own ordering. GetHeroCollectionDataList walks the lists in this
			// order to find the first step the user has not collected.
			if (m_HeroCollectionDataDict.TryGetValue(ourData.CollectionType, out collectionDataList))
			{
				collectionDataList.Add(new HeroCollectionData(collectionData));
				collectionDataList.Sort();
			}
			else
			{
				// A new list holds a single item, so it needs no sort until a second item for the
				// same type arrives.
				m_HeroCollectionDataDict.Add(ourData.CollectionType, new List<HeroCollectionData>() { new HeroCollectionData(collectionData) });
			}
		}
	}

	/// <summary>
	/// A board entry: numeric ID, board type, three format IDs and a sprite name. Nothing changes
	/// after construction. The title, URL and description properties call the string manager on
	/// every read instead of caching the text.
	/// </summary>
	public class BoardData
	{
		public BoardData(JStruct.ManageInfoCodeData.BoardData boardData)
		{
			m_BoardID = boardData.BoardID;
			m_BoardType = boardData.BoardType;
			m_BoardTitleFmID = boardData.BoardTitleFmID;
			m_BoardURLFmID = boardData.BoardURLFmID;
			m_DescriptionFmID = boardData.DescriptionFmID;
			m_ProfileSpriteName = boardData.ProfileSpriteName;
		}

		public int BoardID
		{
			get { return m_BoardID; }
		}

		public GLEnum.ManageBoardType BoardType
		{
			get { return m_BoardType; }
		}

		public long BoardTitleFmID
		{
			get { return m_BoardTitleFmID; }
		}

		/// <summary>
		/// Looked up again on every read, so a loop that reads it many times repeats the format
		/// lookup each time.
		/// </summary>
		public string BoardTitle
		{
			get
			{
				return GL.Inst.LocalStringMgr.FormatCode.GetFormatContents(m_BoardTitleFmID);
			}
		}

		public long BoardURLFmID
		{
			get { return m_BoardURLFmID; }
		}

		/// <summary>
		/// The URL is itself text looked up by format ID, so it can differ per language like any
		/// other string.
		/// </summary>
		public string BoardURL
		{
			get
			{
				return GL.Inst.LocalStringMgr.FormatCode.GetFormatContents(m_BoardURLFmID);
			}
		}

		public long DescriptionFmID
		{
			get { return m_DescriptionFmID; }
		}

		public string Description
		{
			get
			{
				return GL.Inst.LocalStringMgr.FormatCode.GetFormatContents(m_DescriptionFmID);
			}
		}

		/// <summary>
		/// The property name differs from the field; it returns the raw sprite name exactly as
		/// received.
		/// </summary>
		public string ProfileSprite
		{
			get { return m_ProfileSpriteName; }
		}

		private int m_BoardID;
		private GLEnum.ManageBoardType m_BoardType;
		private long m_BoardTitleFmID;
		private long m_BoardURLFmID;
		private long m_DescriptionFmID;
		private string m_ProfileSpriteName;
	}

	/// <summary>
	/// A struct with private fields set only by this constructor. Every copy, including the ones in
	/// the list GetLightList returns, is an independent value.
	/// </summary>
	public struct SignalLightData
	{
		public SignalLightData(JStruct.ManageInfoCodeData.SignalLightData signalLightData)
		{
			m_SignalLightType = signalLightData.SignalLightType;
			m_LoginMinDurationTime = signalLightData.LoginMinDurationTime;
			m_LoginMaxDurationTime = signalLightData.LoginMaxDurationTime;
		}

		public GLEnum.SignalLightType SignalLightType
		{
			get { return m_SignalLightType; }
		}

		public long LoginMinDurationTime
		{
			get { return m_LoginMinDurationTime; }
		}

		public long LoginMaxDurationTime
		{
			get { return m_LoginMaxDurationTime; }
		}

		private GLEnum.SignalLightType m_SignalLightType;
		private long m_LoginMinDurationTime;
		private long m_LoginMaxDurationTime;
	}

	// 장군 스킬변경 비용
	public class SkillTransPaymentData
	{
		/// <summary>
		/// Gold and diamond cost of changing a hero skill for one grade and slot. That grade and
		/// slot pair is its key in m_SkillTransPaymentDataDict.
		/// </summary>
		public SkillTransPaymentData(JStruct.ManageInfoCodeData.SkillTransPayment skillTransPayment)
		{
			m_HeroGrade = skillTransPayment.HeroGrade;
			m_SkillSlotID = skillTransPayment.SkillSlotID;
			m_GoldCount = skillTransPayment.GoldCount;
			m_DiamondCount = skillTransPayment.DiamondCount;
		}

		public int HeroGrade
		{
			get { return m_HeroGrade; }
		}

		public int SkillSlotID
		{
			get { return m_SkillSlotID; }
		}

		public long GoldCount
		{
			get { return m_GoldCount; }
		}

		public int DiamondCount
		{
			get { return m_DiamondCount; }
		}

		private int m_HeroGrade;
		private int m_SkillSlotID;
		private long m_GoldCount;
		private int m_DiamondCount;
	}

	// 장군 진화 수집
	public class HeroGradeCollectRewardData
	{
		/// <summary>
		/// One reward line for a grade. RewardType, RewardTarget and ReplaceTarget are raw ints
		/// copied from the code data with no conversion. The grade and RewardType pair is the
		/// entry's key.
		/// </summary>
		public HeroGradeCollectRewardData(JStruct.ManageInfoCodeData.HeroGradeCollectReward heroGradeCollectReward)
		{
			m_Grade = heroGradeCollectReward.Grade;
			m_RewardType = heroGradeCollectReward.RewardType;
			m_RewardCount = heroGradeCollectReward.RewardCount;
			m_RewardTarget = heroGradeCollectReward.RewardTarget;
			m_ReplaceTarget = heroGradeCollectReward.ReplaceTarget;
		}

		public int Grade
		{
			get { return m_Grade; }
		}

		public int RewardType
		{
			get { return m_RewardType; }
		}

		public int RewardCount
		{
			get { return m_RewardCount; }
		}

		public int RewardTarget
		{
			get { return m_RewardTarget; }
		}

		public int ReplaceTarget
		{
			get { return m_ReplaceTarget; }
		}

		private int m_Grade;
		private int m_RewardType;
		private int m_RewardCount;
		private int m_RewardTarget;
		private int m_ReplaceTarget;
	}

	// 카카오 초대하기
	public class KakaoRewardData
	{
		/// <summary>
		/// Reward tied to an exact invitation count. That count is also its key in
		/// m_KakaoRewardDict.
		/// </summary>
		public KakaoRewardData(JStruct.ManageInfoCodeData.KakaoInvitationReward kakaoInvitationReward)
		{
			m_InvitationCount = kakaoInvitationReward.InvitationCount;
			m_RewardType = kakaoInvitationReward.RewardType;
			m_RewardCount = kakaoInvitationReward.RewardCount;
			m_RewardTarget = kakaoInvitationReward.RewardTarget;
			m_ReplaceTarget = kakaoInvitationReward.ReplaceTarget;
		}

		public int InvitationCount
		{
			get { return m_InvitationCount; }
		}

		public int RewardType
		{
			get { return m_RewardType; }
		}

		public int RewardCount
		{
			get { return m_RewardCount; }
		}

		public int RewardTarget
		{
			get { return m_RewardTarget; }
		}

		public int ReplaceTarget
		{
			get { return m_ReplaceTarget; }
		}

		private int m_InvitationCount;
		private int m_RewardType;
		private int m_RewardCount;
		private int m_RewardTarget;
		private int m_ReplaceTarget;
	}

	// 페이스북 자랑하기
	public class FacebookBoastData
	{
		/// <summary>
		/// A boast entry with a share condition type, three condition ints and a reward. Only
		/// ConditionType and Condition1 take part in the match made by GetFacebookBoastData.
		/// </summary>
		public FacebookBoastData(JStruct.ManageInfoCodeData.FaceBookBoast faceBookBoast)
		{
			m_FBBoastID = faceBookBoast.FBBoastID;
			m_ImageURL = faceBookBoast.ImageURL;
			m_ConditionType = faceBookBoast.ConditionType;
			m_Condition1 = faceBookBoast.Condition1;
			m_Condition2 = faceBookBoast.Condition2;
			m_Condition3 = faceBookBoast.Condition3;
			m_RewardType = faceBookBoast.RewardType;
			m_RewardCount = faceBookBoast.RewardCount;
			m_RewardTarget = faceBookBoast.RewardTarget;
			m_ReplaceTarget = faceBookBoast.ReplaceTarget;
		}

		public int FBBoastID
		{
			get { return m_FBBoastID; }
		}

		public string ImageURL
		{
			get { return m_ImageURL; }
		}

		public GLEnum.FacebookShareType ConditionType
		{
			get { return m_ConditionType; }
		}

		public int Condition1
		{
			get { return m_Condition1; }
		}

		public int Condition2
		{
			get { return m_Condition2; }
		}

		public int Condition3
		{
			get { return m_Condition3; }
		}

		public int RewardType
		{
			get { return m_RewardType; }
		}

		public int RewardCount
		{
			get { return m_RewardCount; }
		}

		public int RewardTarget
		{
			get { return m_RewardTarget; }
		}

		public int ReplaceTarget
		{
			get { return m_ReplaceTarget; }
		}

		private int m_FBBoastID;
		private string m_ImageURL;
		private GLEnum.FacebookShareType m_ConditionType;
		private int m_Condition1;
		private int m_Condition2;
		private int m_Condition3;
		private int m_RewardType;
		private int m_RewardCount;
		private int m_RewardTarget;
		private int m_ReplaceTarget;
	}

	// 유저 정보 아이콘 정보
	public class UserSymbolData
	{
		/// <summary>
		/// Icon entry holding ID, type and sprite name, all copied as given. The ID is its key in
		/// m_UserSymbolDataDict.
		/// </summary>
		public UserSymbolData(JStruct.ManageInfoCodeData.UserSymbol symbolData)
		{
			m_SymbolID = symbolData.SymbolID;
			m_SymbolType = symbolData.SymbolType;
			m_ProfileSpriteName = symbolData.ProfileSpriteName;
		}

		public int SymbolID
		{
			get { return m_SymbolID; }
		}

		public GLEnum.UserSymbolType SymbolType
		{
			get { return m_SymbolType; }
		}

		public string ProfileSpriteName
		{
			get { return m_ProfileSpriteName; }
		}

		private int m_SymbolID;
		private GLEnum.UserSymbolType m_SymbolType;
		private string m_ProfileSpriteName;
	}

	// 유저 정보 아이콘 색상 정보
	public class UserSymbolColorData
	{
		/// <summary>
		/// The hex string is parsed once, here, into a Color. The string field is kept but has no
		/// getter, so callers only ever see the parsed result.
		/// </summary>
		public UserSymbolColorData(JStruct.ManageInfoCodeData.UserSymbolColor symbolColor)
		{
			m_SymbolColorID = symbolColor.SymbolColorID;
			m_SymbolType = symbolColor.SymbolType;
			m_ColorValue = symbolColor.ColorValue;
			m_Color = MakeColor(m_ColorValue);
		}

		public int SymbolColorID
		{
			get { return m_SymbolColorID; }
		}

		public GLEnum.UserSymbolType SymbolType
		{
			get { return m_SymbolType; }
		}

		public Color Color
		{
			get { return m_Color; }
		}

		/// <summary>
		/// Parses RRGGBB or RRGGBBAA hex into a Unity Color with channels in 0 to 1. Null or empty
		/// input returns transparent black with all four channels 0. Alpha is read only when the
		/// string is exactly 8 characters; any other length of 6 or more gets alpha 1 and extra
		/// characters are ignored. Example: "FF8000" gives r 1, g 128/255 ≈ 0.502, b 0, a 1.
		/// </summary>
		Color MakeColor( string aStr )
		{
			Color ourColor = new Color32(0, 0, 0, 0);

			if(null != aStr && 0 < aStr.Length)
			{
				// A string shorter than 6 characters makes Substring throw
				// ArgumentOutOfRangeException, and a non-hex pair makes int.Parse throw
				// FormatException. Both are caught below.
				try
				{
					ourColor.r = int.Parse(aStr.Substring(0, 2), System.Globalization.NumberStyles.HexNumber) / 255.0f;
					ourColor.g = int.Parse(aStr.Substring(2, 2), System.Globalization.NumberStyles.HexNumber) / 255.0f;
					ourColor.b = int.Parse(aStr.Substring(4, 2), System.Globalization.NumberStyles.HexNumber) / 255.0f;

					if(8 == aStr.Length)
					{
						ourColor.a = int.Parse(aStr.Substring(6, 2), System.Globalization.NumberStyles.HexNumber) / 255.0f;
					}
					else
					{
						ourColor.a = 1.0f;
					}

				}
				catch(System.Exception ex)
				{
					GL.Inst.DebugLogWarning("VNSceneMapEffectData color change exception " + ex.ToString());
					// Any failure gives transparent black, the same as null or empty input, and
					// channels already parsed before the failure are discarded. A bad string
					// cannot be told apart from a missing one by the color alone.
					return new Color(0.0f, 0.0f, 0.0f, 0.0f);
				}
			}

			return ourColor;
		}

		private int m_SymbolColorID;
		private GLEnum.UserSymbolType m_SymbolType;
		private string m_ColorValue;
		private Color m_Color;
	}

	/// <summary>
	/// Per-land-type amounts: four values counted per report and five per day. Stored one per
	/// KingdomLandType in m_TerritoryInfoDataDict and fetched through GetTerritoryInfoData.
	/// </summary>
	public class TerritoryInfoData
	{
		public TerritoryInfoData(JStruct.ManageInfoCodeData.TerritoryInfoData infoData)
		{
			m_KingdomLandType = infoData.KingdomLandType;
			m_GoldCountPerReport = infoData.GoldCountPerReport;
			m_FoodCountPerReport = infoData.FoodCountPerReport;
			m_WoodCountPerReport = infoData.WoodCountPerReport;
			m_IronCountPerReport = infoData.IronCountPerReport;
			m_WaterCountPerDay = infoData.WaterCountPerDay;
			m_FireCountPerDay = infoData.FireCountPerDay;
			m_LightCountPerDay = infoData.LightCountPerDay;
			m_WindCountPerDay = infoData.WindCountPerDay;
			m_EarthCountPerDay = infoData.EarthCountPerDay;
		}

		public GLEnum.KingdomLandType KingdomLandType
		{
			get { return m_KingdomLandType; }
		}

		public int GoldCountPerReport
		{
			get { return m_GoldCountPerReport; }
		}

		public int FoodCountPerReport
		{
			get { return m_FoodCountPerReport; }
		}

		public int WoodCountPerReport
		{
			get { return m_WoodCountPerReport; }
		}

		public int IronCountPerReport
		{
			get { return m_IronCountPerReport; }
		}

		public int WaterCountPerDay
		{
			get { return m_WaterCountPerDay; }
		}

		public int FireCountPerDay
		{
			get { return m_FireCountPerDay; }
		}

		public int LightCountPerDay
		{
			get { return m_LightCountPerDay; }
		}

		public int WindCountPerDay
		{
			get { return m_WindCountPerDay; }
		}

		public int EarthCountPerDay
		{
			get { return m_EarthCountPerDay; }
		}

		private GLEnum.KingdomLandType m_KingdomLandType;
		private int m_GoldCountPerReport;
		private int m_FoodCountPerReport;
		private int m_WoodCountPerReport;
		private int m_IronCountPerReport;
		private int m_WaterCountPerDay;
		private int m_FireCountPerDay;
		private int m_LightCountPerDay;
		private int m_WindCountPerDay;
		private int m_EarthCountPerDay;
	}

	/// <summary>
	/// These text properties store no string. Each read calls GetFormatContents with the stored
	/// format ID, so two reads can differ if the string manager changes between them.
	/// </summary>
	public string PolicyTitle
	{
		get
		{
			return GL.Inst.LocalStringMgr.FormatCode.GetFormatContents(m_PolicyTitleFmID);
		}
	}

	public string PolicyContents
	{
		get
		{
			return GL.Inst.LocalStringMgr.FormatCode.GetFormatContents(m_PolicyContentsFmID);
		}
	}

	public string PrivacyTitle
	{
		get
		{
			return GL.Inst.LocalStringMgr.FormatCode.GetFormatContents(m_PrivacyTitleFmID);
		}
	}

	public string PrivacyContents
	{
		get
		{
			return GL.Inst.LocalStringMgr.FormatCode.GetFormatContents(m_PrivacyContentsFmID);
		}
	}

	public int PolicyVersion
	{
		get { return m_PolicyVersion; }
	}

	public string NameFilterText
	{
		get
		{
			return GL.Inst.LocalStringMgr.FormatCode.GetFormatContents(m_NameFilterTextFmID);
		}
	}

	public string ChatFilterText
	{
		get
		{
			return GL.Inst.LocalStringMgr.FormatCode.GetFormatContents(m_ChatFilterTextFmID);
		}
	}

	public int MinCharGameID
	{
		get { return m_MinCharGameID; }
	}

	public int MaxCharGameID
	{
		get { return m_MaxCharGameID; }
	}

	public int MinCharPassword
	{
		get { return m_MinCharPassword; }
	}

	public int MaxCharPassword
	{
		get { return m_MaxCharPassword; }
	}

	public int MinCharNickName
	{
		get { return m_MinCharNickName; }
	}

	public int MaxCharNickName
	{
		get { return m_MaxCharNickName; }
	}

	public int MinCharTerrName
	{
		get { return m_MinCharTerrName; }
	}

	public int MaxCharTerrName
	{
		get { return m_MaxCharTerrName; }
	}

	public int MinCharHeroGreeting
	{
		get { return m_MinCharHeroGreeting; }
	}

	public int MaxCharHeroGreeting
	{
		get { return m_MaxCharHeroGreeting; }
	}

	public int MinCharHeroComment
	{
		get { return m_MinCharHeroComment; }
	}

	public int MaxCharHeroComment
	{
		get { return m_MaxCharHeroComment; }
	}

	public int DiscountReqDiaCount
	{
		get { return m_DiscountReqDiaCount; }
	}

	public int TaskSecondsPerDiamond
	{
		get { return m_TaskSecondsPerDiamond; }
	}

	public int ActionSecondsPerDiamond
	{
		get { return m_ActionSecondsPerDiamond; }
	}

	public int ETCSecondsPerDiamond
	{
		get { return m_ETCSecondsPerDiamond; }
	}

	public int TempleSecondsPerDiamond
	{
		get { return m_TempleSecondsPerDiamond; }
	}

	public int SettlementSecondsPerDiamond
	{
		get { return m_SettlementSecondsPerDiamond; }
	}

	public int TaskSecondsRedDefaultDiaCount
	{
		get { return m_TaskSecondsRedDefaultDiaCount; }
	}

	public int TaskSecondsRedDiaCount
	{
		get { return m_TaskSecondsRedDiaCount; }
	}

	public float TaskSecondsRedRate
	{
		get { return m_TaskSecondsRedRate; }
	}

	public int QuickSlotDiaCount
	{
		get { return m_QuickSlotDiaCount; }
	}

	public int HeroStatResetDiaCount
	{
		get { return m_HeroStatResetDiaCount; }
	}

	public int AbandonTerritoryDiaCount
	{
		get { return m_AbandonTerritoryDiaCount; }
	}

	public int GuildActiveBuildingResetDiaCount
	{
		get { return m_GuildActiveBuildingResetDiaCount; }
	}

	public int HeroMaxPlusDiaCount
	{
		get { return m_HeroMaxPlusDiaCount; }
	}

	public float HeroMaxPlusDiaIncRate
	{
		get { return m_HeroMaxPlusDiaIncRate; }
	}

	public float HeroDrillExpPointRate
	{
		get { return m_HeroDrillExpPointRate; }
	}

	public float HeroDrillReqGoldCoef
	{
		get { return m_HeroDrillReqGoldCoef; }
	}

	public float HeroAttrTransExpPointRedRate
	{
		get { return m_HeroAttrTransExpPointRedRate; }
	}

	public int PatrolHeroMaxCount
	{
		get { return m_PatrolHeroMaxCount; }
	}

	public int AllHeroHealingDiaCount
	{
		get { return m_AllHeroHealingDiaCount; }
	}

	public long PrimaryTerrInterval
	{
		get { return m_PrimaryTerrInterval; }
	}

	public int PrimaryTerrDiaCount
	{
		get { return m_PrimaryTerrDiaCount; }
	}

	public float PrimaryTerrDiaIncRate
	{
		get { return m_PrimaryTerrDiaIncRate; }
	}

	public int AllTradeDiaCount
	{
		get { return m_AllTradeDiaCount; }
	}

	public int AllTradeReqTechType
	{
		get { return m_AllTradeReqTechType; }
	}

	public float ArmUnitDrillResIncRate
	{
		get { return m_ArmUnitDrillResIncRate; }
	}

	public long SettlementActionInterval
	{
		get { return m_SettlementActionInterval; }
	}

	public int TotalLoginRewardListCount
	{
		get { return m_TotalLoginRewardListCount; }
	}

	public int VIPNextLevelListCount
	{
		get { return m_VIPNextLevelListCount; }
	}

	public float BuyDiaBonusRate
	{
		get { return m_BuyDiaBonusRate; }
	}

	public double KingdomDistance
	{
		get { return m_KingdomDistance; }
	}

	public double WorldDistance
	{
		get { return m_WorldDistance; }
	}

	public double ExploreDistance
	{
		get { return m_ExploreDistance; }
	}

	public float ActionReqFoodRate
	{
		get { return m_ActionReqFoodRate; }
	}

	public float CreateBigCrackProb
	{
		get { return m_CreateBigCrackProb; }
	}

	public int AllExpReqTechType
	{
		get { return m_AllExpReqTechType; }
	}

	public int KingdomTerritoryPoint
	{
		get { return m_KingdomTerritoryPoint; }
	}

	public long TerrProtectionRestrictInterval
	{
		get { return m_TerrProtectionRestrictInterval; }
	}

	public float HeroCaptureUnitRedRate
	{
		get { return m_HeroCaptureUnitRedRate; }
	}

	public int ATKRedKingdomDiff
	{
		get { return m_ATKRedKingdomDiff; }
	}

	public float ATKRedRatePerKingdom
	{
		get { return m_ATKRedRatePerKingdom; }
	}

	public int ShrineTempBattleKingdomDiff
	{
		get { return m_ShrineTempBattleKingdomDiff; }
	}

	public string DailyQuestTime
	{
		get { return m_DailyQuestTime; }
	}

	public long ShrineExpDurationTime
	{
		get { return m_ShrineExpDurationTime; }
	}

	public long ShrineExpInterval
	{
		get { return m_ShrineExpInterval; }
	}

	public long ShrineExpInviteInterval
	{
		get { return m_ShrineExpInviteInterval; }
	}

	public int ShrineExpHellItemID
	{
		get { return m_ShrineExpHellItemID; }
	}

	public float BkcyGuildMerchantQuestRewardIncRate
	{
		get { return m_BkcyGuildMerchantQuestRewardIncRate; }
	}

	public int PrimaryQuestID
	{
		get { return m_PrimaryQuestID; }
	}

	public int PrimaryQuestMissionID
	{
		get { return m_PrimaryQuestMissionID; }
	}

	public string VNNickNameAlias
	{
		get { return m_NickNameAliasString; }
	}

	public string VNTerrNameAlias
	{
		get { return m_TerrNameAliasString; }
	}

	public int MessageMaxCountToKeep
	{
		get { return m_MessageMaxCountToKeep; }
	}

	public long MessageDurationTime
	{
		get { return m_UserMessageDurationTime; }
	}

	public int FBInvitationLimitCount
	{
		get { return m_FBInvitationLimitCount; }
	}

	public long FBInvitationDurationTime
	{
		get { return m_FBInvitationDurationTime; }
	}

	public int AbandonShrineDiaCount
	{
		get { return m_AbandonShrineDiaCount; }
	}

	public long ShrineActionInterval
	{
		get { return m_ShrineActionInterval; }
	}

	public int ShrineNoticeDiaCount
	{
		get { return m_ShrineNoticeDiaCount; }
	}

	public int ShrineMessageDiaCount
	{
		get { return m_ShrineMessageDiaCount; }
	}

	public int ShrineMessageChangeDiaCount
	{
		get { return m_ShrineMessageChangeDiaCount; }
	}

	public int ShrineMessageDelayDiaCount
	{
		get { return m_ShrineMessageDelayDiaCount; }
	}

	public long ShrineMessageDurationTime
	{
		get { return m_ShrineMessageDurationTime; }
	}

	public int ShrineNoticeMinChar
	{
		get { return m_ShrineNoticeMinChar; }
	}

	public int ShrineNoticeMaxChar
	{
		get { return m_ShrineNoticeMaxChar; }
	}

	public int ShrineMessageMinChar
	{
		get { return m_ShrineMessageMinChar; }
	}

	public int ShrineMessageMaxChar
	{
		get { return m_ShrineMessageMaxChar; }
	}

	public float ArmUnitHealingResRate
	{
		get { return m_ArmUnitHealingResRate; }
	}

	public float MasterHeroArmSectionATKBuff
	{
		get { return m_MasterHeroArmSectionATKBuff; }
	}

	public int HeroMaxLevel
	{
		get { return m_HeroMaxLevel; }
	}

	public float ItemEnchantReqDiaRate
	{
		get { return m_ItemEnchantReqDiaRate; }
	}

	public float ItemBreakReturnRate
	{
		get { return m_ItemBreakReturnRate; }
	}

	public float ItemBreakReturnRateMin
	{
		get { return m_ItemBreakReturnRateMin; }
	}

	public float ItemBreakReturnRateMax
	{
		get { return m_ItemBreakReturnRateMax; }
	}

	public long HeroCorpsAssignInterval
	{
		get { return m_HeroCorpsAssignInterval; }
	}

	public float SameArmSectionATKBuff
	{
		get { return m_SameArmSectionATKBuff; }
	}

	public float SameLikePositionATKBuff
	{
		get { return m_SameLikePositionATKBuff; }
	}

	public float SameMasterRegionATKBuff
	{
		get { return m_SameMasterRegionATKBuff; }
	}

	public float DifferentMasterRegionATKDeBuff
	{
		get { return m_DifferentMasterRegionATKDeBuff; }
	}

	public float SameHeroRegionATKBuff
	{
		get { return m_SameHeroRegionATKBuff; }
	}

	public float DifferentHeroRegionATKDeBuff
	{
		get { return m_DifferentHeroRegionATKDeBuff; }
	}

	public float ProCourageCoef
	{
		get { return m_ProCourageCoef; }
	}

	public float ExpBigCrackProb
	{
		get { return m_ExpBigCrackProb; }
	}

	public float SkillTransSuccessProb
	{
		get { return m_SkillTransSuccessProb; }
	}

	public int RequestFamilyMaxCount
	{
		get { return m_RequestFamilyMaxCount; }
	}

	public string FBBoastLinkURL
	{
		get { return m_FBBoastLinkURL; }
	}
	public int ShrineCorpsCallDiaCount
	{
		get { return m_ShrineCorpsCallDiaCount; }
	}

	public int ShrineCorpsCallReputationValue
	{
		get { return m_ShrineCorpsCallReputationValue; }
	}

	public int ShrineCorpsCallHeroID
	{
		get { return m_ShrineCorpsCallHeroID; }
	}

	public long NPCActionEndInterval
	{
		get { return m_NPCActionEndInterval; }
	}

	/// <summary>
	/// Counts distinct world IDs after the constructor dropped duplicates, not the length of the
	/// source array.
	/// </summary>
	public int RealWorldCount
	{
		get { return m_RealWorldDataDict.Count; }
	}
	
	/// <summary>
	/// A fresh copy of the keys on every call, so editing it does not touch the table. Order
	/// follows the dictionary's enumeration order.
	/// </summary>
	public List<int> RealWorldIDList
	{
		get { return new List<int>(m_RealWorldDataDict.Keys); }
	}

	/// <summary>
	/// An unknown world ID returns string.Empty rather than null. A known ID resolves its name
	/// format ID at call time.
	/// </summary>
	public string RealWorldName(int worldID)
	{
		long worldNameFmID = -1;
		if(m_RealWorldDataDict.TryGetValue(worldID, out worldNameFmID))
		{
			return GL.Inst.LocalStringMgr.FormatCode.GetFormatContents(worldNameFmID);
		}
		return string.Empty;
	}

	/// <summary>
	/// Returns null when the land type had no entry in the code data, so callers must check before
	/// reading any amount.
	/// </summary>
	public TerritoryInfoData GetTerritoryInfoData(GLEnum.KingdomLandType landType)
	{
		TerritoryInfoData infoData = null;
		m_TerritoryInfoDataDict.TryGetValue(landType, out infoData);
		return infoData;
	}

	public int ClientVerCheckInterval
	{
		get { return m_ClientVersionCheckIntervalDay; }
	}

	public int NoticeInterval
	{
		get { return m_NoticeIntervalDay; }
	}

	public int ShopItemCoffeeInterval
	{
		get { return m_ShopItemCoffeeIntervalDay; }
	}

	public int ShopItemSubReminding
	{
		get { return m_ShopItemSubscRemindingDay; }
	}

	public long TradeQuickSaleInterval
	{
		get { return m_TradeQuickSaleInterval; }
	}

	public float TradeQuickSaleRedRate
	{
		get { return m_TradeQuickSaleRedRate; }
	}

	public int ReportRewardItemID
	{
		get { return m_ReportRewardItemID; }
	}

	/// <summary>
	/// Builds the two-level table lazily: the land-type level and then the holding-type level are
	/// created on first use, then the action is appended. No duplicate check is made, so the same
	/// action can appear twice in one list.
	/// </summary>
	private void AddActionTypeData(GLEnum.KingdomLandType landType, GLEnum.KingdomLandHoldingType holdingType, GLEnum.KingdomActionType actionType)
	{
		Dictionary<GLEnum.KingdomLandHoldingType, List<GLEnum.KingdomActionType>> landHoldingDict = null;
		List<GLEnum.KingdomActionType> actionTypeList = null;

		if (!m_ActionTypeDict.TryGetValue(landType, out landHoldingDict))
		{
			landHoldingDict = new Dictionary<GLEnum.KingdomLandHoldingType, List<GLEnum.KingdomActionType>>();
			m_ActionTypeDict.Add(landType, landHoldingDict);
		}

		if (!landHoldingDict.TryGetValue(holdingType, out actionTypeList))
		{
			actionTypeList = new List<GLEnum.KingdomActionType>();
			landHoldingDict.Add(holdingType, actionTypeList);
		}

		actionTypeList.Add(actionType);
	}

	/// <summary>
	/// Returns the stored list itself, not a copy, so a caller that adds or removes items changes
	/// the table for every later caller. Returns null when either the land type or the holding type
	/// has no entries.
	/// </summary>
	public List<GLEnum.KingdomActionType> GetActionTypeList(GLEnum.KingdomLandType landType, GLEnum.KingdomLandHoldingType holdingType)
	{
		Dictionary<GLEnum.KingdomLandHoldingType, List<GLEnum.KingdomActionType>> landHoldingDict = null;
		List<GLEnum.KingdomActionType> resultList = null;

		if (m_ActionTypeDict.TryGetValue(landType, out landHoldingDict))
		{
			landHoldingDict.TryGetValue(holdingType, out resultList);
		}

		return resultList;
	}

	/// <summary>
	/// Checked in order: empty land first, then own land, then anyone else's. Own land maps to
	/// Curr only when it is the current territory. Otherwise it maps to Mine.
	/// </summary>
	public List<GLEnum.KingdomActionType> GetActionTypeList(KingdomData.LandData landData)
	{
		// The result follows the rules of the two-key overload: the shared stored list, or null
		// when nothing was configured for that land and holding pair.
		GLEnum.KingdomLandType landType = landData.LandType;

		if (landData.IsEmpty)
		{
			return GetActionTypeList(landType, GLEnum.KingdomLandHoldingType.Empty);
		}
		else if (landData.IsMine)
		{
			return GetActionTypeList(landType, landData.IsCurrentTerritory ? GLEnum.KingdomLandHoldingType.Curr : GLEnum.KingdomLandHoldingType.Mine);
		}
		else
		{
			return GetActionTypeList(landType, GLEnum.KingdomLandHoldingType.Other);
		}
	}

	/// <summary>
	/// The first board with a given ID wins; later ones only produce a warning.
	/// </summary>
	private void AddBoardData(BoardData data)
	{
		if (m_BoardDataDict.ContainsKey(data.BoardID))
		{
			GL.Inst.DebugLogWarning("ManageInfoData::AddBoardData(" + data.BoardID + ") key has already existed!");
		}
		else
		{
			m_BoardDataDict.Add(data.BoardID, data);
		}
	}

	/// <summary>
	/// Returns null for an unknown ID.
	/// </summary>
	public BoardData GetBoardData(int boardID)
	{
		BoardData data = null;
		m_BoardDataDict.TryGetValue(boardID, out data);
		return data;
	}

	/// <summary>
	/// Returns the first board of that type in the dictionary's enumeration order, or null if none
	/// exists. When several boards share a type, only GetBoardList(boardType) reaches the rest.
	/// </summary>
	public BoardData GetBoardData(GLEnum.ManageBoardType boardType)
	{
		List<BoardData> list = GetBoardList(boardType);
		if (list.Count > 0)
			return list[0];
		else
			return null;
	}

	/// <summary>
	/// A fresh list holding the shared BoardData references. The list belongs to the caller, but
	/// the board objects are the same instances the table holds.
	/// </summary>
	public List<BoardData> GetBoardList()
	{
		return new List<BoardData>(m_BoardDataDict.Values);
	}

	/// <summary>
	/// Scans every board on each call. Returns an empty list, never null, when no board has the
	/// type.
	/// </summary>
	public List<BoardData> GetBoardList(GLEnum.ManageBoardType boardType)
	{
		List<BoardData> list = new List<BoardData>();
		foreach (BoardData data in m_BoardDataDict.Values)
		{
			if (data.BoardType == boardType)
			{
				list.Add(data);
			}
		}

		return list;
	}

	/// <summary>
	/// Keyed by light type, so the table never holds two SignalLightData values of the same type.
	/// </summary>
	private void AddLightData(SignalLightData data)
	{
		if (m_LightDataDict.ContainsKey(data.SignalLightType))
		{
			GL.Inst.DebugLogWarning("ManageInfoData::AddLightData(" + data.SignalLightType + ") key has already existed!");
		}
		else
		{
			m_LightDataDict.Add(data.SignalLightType, data);
		}
	}

	/// <summary>
	/// Because SignalLightData is a struct, the returned list holds value copies independent of the
	/// table.
	/// </summary>
	public List<SignalLightData> GetLightList()
	{
		return new List<SignalLightData>(m_LightDataDict.Values);
	}

	/// <summary>
	/// Two-level table mapping grade to a per-slot dictionary. For a new grade, the inner
	/// dictionary is created with this entry already in it before it is registered.
	/// </summary>
	private void AddSkillTransPaymentData(SkillTransPaymentData data)
	{
		int grade = data.HeroGrade;
		int slotID = data.SkillSlotID;

		Dictionary<int, SkillTransPaymentData> dataDict = null;

		if (m_SkillTransPaymentDataDict.TryGetValue(grade, out dataDict))
		{
			if (dataDict.ContainsKey(slotID))
			{
				GL.Inst.DebugLogWarning("UserInfoData::AddSkillTransPaymentData(" + grade + ", " + slotID + ") key has already existed!");
			}
			else
			{
				dataDict.Add(slotID, data);
			}
		}
		else
		{
			dataDict = new Dictionary<int, SkillTransPaymentData>();
			dataDict.Add(slotID, data);
			m_SkillTransPaymentDataDict.Add(grade, dataDict);
		}
	}

	/// <summary>
	/// The || short-circuits, so the slot lookup runs only when the grade exists. Either miss logs
	/// a warning and returns null. Example: grade 3 present but without slot 2 gives a warning and
	/// null.
	/// </summary>
	public SkillTransPaymentData GetSkillTransPaymentData(int grade, int slotID)
	{
		Dictionary<int, SkillTransPaymentData> dataDict = null;
		SkillTransPaymentData data = null;

		if (!m_SkillTransPaymentDataDict.TryGetValue(grade, out dataDict) ||
			!dataDict.TryGetValue(slotID, out data))
		{
			GL.Inst.DebugLogWarning("UserInfoData::GetSkillTransPaymentData(" + grade + ", " + slotID + "): key has not found!");
		}

		return data;
	}

	/// <summary>
	/// Returns the inner per-slot dictionaries themselves, not copies, so changing one alters the
	/// stored costs. The grade keys are not included, but each payment still carries its own
	/// HeroGrade.
	/// </summary>
	public List<Dictionary<int, SkillTransPaymentData>> GetSkillTransPaymentDataList()
	{
		return new List<Dictionary<int, SkillTransPaymentData>>(m_SkillTransPaymentDataDict.Values);
	}

	/// <summary>
	/// An unknown transType returns 0, because TryGetValue sets its out argument to default(int)
	/// when the key is missing.
	/// </summary>
	public int GetAttributeTransDiaCount(GLEnum.HeroAttrTransType transType)
	{
		int diaCount = -1;
		m_AttributeTransPaymentDict.TryGetValue(transType, out diaCount);
		return diaCount;
	}

	/// <summary>
	/// The first value for a buff type is kept; repeats are logged.
	/// </summary>
	private void AddPrimaryTerrEffectData(GLEnum.BuffEffectType type, double data)
	{
		if (m_PrimaryTerritoryEffectDict.ContainsKey(type))
		{
			GL.Inst.DebugLogWarning("UserInfoData::AddPrimaryTerrEffectData(" + type + ") key has already existed!");
		}
		else
		{
			m_PrimaryTerritoryEffectDict.Add(type, data);
		}
	}

	/// <summary>
	/// A missing buff type reads as 0, with no warning, the same as a configured value of 0.
	/// </summary>
	public double GetPrimaryTerrEffectData(GLEnum.BuffEffectType type)
	{
		double value = 0;
		m_PrimaryTerritoryEffectDict.TryGetValue(type, out value);
		return value;
	}

	/// <summary>
	/// A fresh list of only the configured effect types. Pair each with GetPrimaryTerrEffectData to
	/// read its value.
	/// </summary>
	public List<GLEnum.BuffEffectType> GetPrimaryTerrEffectDataList()
	{
		return new List<GLEnum.BuffEffectType>(m_PrimaryTerritoryEffectDict.Keys);
	}

	/// <summary>
	/// Indexer assignment adds a new grade or overwrites an existing one, so the last entry from
	/// the code data wins.
	/// </summary>
	private void AddChangeTempleHeroData(int grade, int diamond)
	{
		m_ChangeTempleHeroDataDict[grade] = diamond;
	}

	/// <summary>
	/// An unknown grade logs a warning and returns 0, which callers cannot tell apart from a
	/// configured cost of 0 without checking the key list.
	/// </summary>
	public int GetChangeTempleHeroData(int grade)
	{
		int value = 0;
		if (!m_ChangeTempleHeroDataDict.TryGetValue(grade, out value))
		{
			GL.Inst.DebugLogWarning("UserInfoData::GetChangeTempleHeroData(" + grade + "): key has not found!");
		}
		return value;
	}

	/// <summary>
	/// A fresh copy of the configured grades in enumeration order.
	/// </summary>
	public List<int> GetChangeTempleHeroDataList()
	{
		return new List<int>(m_ChangeTempleHeroDataDict.Keys);
	}

	/// <summary>
	/// The first probability for a level is kept; a repeated level is logged.
	/// </summary>
	private void AddBigCrackProbIncData(int level, float probability)
	{
		if (m_BigCrackProbIncDataDict.ContainsKey(level))
		{
			GL.Inst.DebugLogWarning("UserInfoData::AddBigCrackProbIncData(" + level + ") key has already existed!");
		}
		else
		{
			m_BigCrackProbIncDataDict.Add(level, probability);
		}
	}

	/// <summary>
	/// Returns the highest probability among levels at or below level, or 0 if none. It scans keys
	/// in enumeration order and stops at the first key above level, so entries after that key are
	/// never examined. Example: with entries enumerated as 10→0.1, 20→0.3, 30→0.2 and level 25, 10
	/// gives 0.1, 20 raises it to 0.3, 30 stops the scan, and the result is 0.3.
	/// </summary>
	public float GetBigCrackProbIncData(int level)
	{
		float value = 0;
		// The keys are copied into a list but not sorted before the scan.
		List<int> listProbIncs = new List<int>(m_BigCrackProbIncDataDict.Keys);
		for (int i = 0, icount = listProbIncs.Count; i < icount; ++i)
		{
			int probLevel = listProbIncs[i];
			if (probLevel > level)
				break;

			float probValue = m_BigCrackProbIncDataDict[probLevel];
			if (probValue > value)
				value = probValue;
		}

		return value;
	}

	/// <summary>
	/// Grouped by grade, then reward type. For a new grade, the inner dictionary is created holding
	/// this entry before it is registered; a repeated pair is logged.
	/// </summary>
	private void AddHeroGradeCollectRewardData(HeroGradeCollectRewardData data)
	{
		int grade = data.Grade;
		int rewardType = data.RewardType;

		Dictionary<int, HeroGradeCollectRewardData> dataDict = null;

		if (m_HeroGradeCollectRewardDict.TryGetValue(grade, out dataDict))
		{
			if (dataDict.ContainsKey(rewardType))
			{
				GL.Inst.DebugLogWarning("UserInfoData::AddHeroGradeCollectRewardData(" + grade + ", " + rewardType + ") key has already existed!");
			}
			else
			{
				dataDict.Add(rewardType, data);
			}
		}
		else
		{
			dataDict = new Dictionary<int, HeroGradeCollectRewardData>();
			dataDict.Add(rewardType, data);
			m_HeroGradeCollectRewardDict.Add(grade, dataDict);
		}
	}

	/// <summary>
	/// Returns a new list, empty when the grade has no rewards. Order within a grade is the inner
	/// dictionary's enumeration order.
	/// </summary>
	public List<HeroGradeCollectRewardData> GetHeroGradeCollectRewardDataList(int grade)
	{
		List<HeroGradeCollectRewardData> list = new List<HeroGradeCollectRewardData>();

		Dictionary<int, HeroGradeCollectRewardData> dataDict = null;
		if (m_HeroGradeCollectRewardDict.TryGetValue(grade, out dataDict))
		{
			foreach (HeroGradeCollectRewardData data in dataDict.Values)
			{
				list.Add(data);
			}
		}

		return list;
	}

	/// <summary>
	/// Keyed by exact invitation count. A repeated count is logged and the earlier reward kept.
	/// </summary>
	private void AddKakaoRewardData(KakaoRewardData data)
	{
		int invitationCount = data.InvitationCount;
		if (m_KakaoRewardDict.ContainsKey(invitationCount))
		{
			GL.Inst.DebugLogWarning("UserInfoData::AddKakaoRewardData(" + invitationCount + ") key has already existed!");
		}
		else
		{
			m_KakaoRewardDict.Add(invitationCount, data);
		}
	}

	/// <summary>
	/// A fresh copy of the invitation counts that carry a reward.
	/// </summary>
	public List<int> GetKakaoRewardInvitationList()
	{
		return new List<int>(m_KakaoRewardDict.Keys);
	}

	/// <summary>
	/// Returns null when no reward exists for that exact count; there is no fallback to a nearby
	/// count.
	/// </summary>
	public KakaoRewardData GetKakaoRewardData(int invitationCount)
	{
		KakaoRewardData data = null;
		m_KakaoRewardDict.TryGetValue(invitationCount, out data);
		return data;
	}

	/// <summary>
	/// Linear search in source order. Only ConditionType and Condition1 are compared, so Condition2
	/// and Condition3 never affect which entry is found. Returns null when nothing matches.
	/// </summary>
	public FacebookBoastData GetFacebookBoastData(GLEnum.FacebookShareType conditionType, int condition)
	{
		FacebookBoastData data = null;
		foreach (FacebookBoastData boastData in m_FacebookBoastList)
		{
			if (boastData.ConditionType == conditionType && boastData.Condition1 == condition)
			{
				data = boastData;
				break;
			}
		}

		return data;
	}


	// 유저 정보 아이콘 정보
	private void AddUserSymbolDataData(UserSymbolData data)
	{
		// Keyed by SymbolID. A repeated ID is logged and the first symbol kept.
		if (m_UserSymbolDataDict.ContainsKey(data.SymbolID))
		{
			GL.Inst.DebugLogWarning("ManageInfoData::AddUserSymbolDataData(" + data.SymbolID + ") key has already existed!");
		}
		else
		{
			m_UserSymbolDataDict.Add(data.SymbolID, data);
		}
	}

	/// <summary>
	/// Scans every symbol on each call. Returns an empty list when no symbol has the type.
	/// </summary>
	public List<UserSymbolData> GetUserSymbolDataList(GLEnum.UserSymbolType symbolType)
	{
		List<ManageInfoData.UserSymbolData> list = new List<ManageInfoData.UserSymbolData>();

		foreach (ManageInfoData.UserSymbolData data in m_UserSymbolDataDict.Values)
		{
			if (data.SymbolType == symbolType)
			{
				list.Add(data);
			}
		}

		return list;
	}

	/// <summary>
	/// Same scan as GetUserSymbolDataList, but returns only the IDs.
	/// </summary>
	public List<int> GetUserSymbolDataIDList(GLEnum.UserSymbolType symbolType)
	{
		List<int> list = new List<int>();

		foreach (ManageInfoData.UserSymbolData data in m_UserSymbolDataDict.Values)
		{
			if (data.SymbolType == symbolType)
			{
				list.Add(data.SymbolID);
			}
		}

		return list;
	}

	/// <summary>
	/// Returns null for an unknown ID.
	/// </summary>
	public UserSymbolData GetUserSymbolData(int symbolID)
	{
		ManageInfoData.UserSymbolData data = null;

		if (!m_UserSymbolDataDict.TryGetValue(symbolID, out data))
		{
		}

		return data;
	}

	/// <summary>
	/// Returns the first symbol of that type in enumeration order, or null if none exists.
	/// </summary>
	public UserSymbolData GetUserSymbolData(GLEnum.UserSymbolType symbolType)
	{
		foreach (ManageInfoData.UserSymbolData data in m_UserSymbolDataDict.Values)
		{
			if (data.SymbolType == symbolType)
			{
				return data;
			}
		}

		return null;
	}

	// 유저 정보 아이콘 색상 정보
	private void AddUserSymbolColorDataData(UserSymbolColorData data)
	{
		// Keyed by SymbolColorID. A repeated ID is logged and the first color kept.
		if (m_UserSymbolColorDataDict.ContainsKey(data.SymbolColorID))
		{
			GL.Inst.DebugLogWarning("ManageInfoData::AddUserSymbolColorDataData(" + data.SymbolColorID + ") key has already existed!");
		}
		else
		{
			m_UserSymbolColorDataDict.Add(data.SymbolColorID, data);
		}
	}

	/// <summary>
	/// Scans every color on each call. Returns an empty list when no color has the type.
	/// </summary>
	public List<UserSymbolColorData> GetUserSymbolColorDataList(GLEnum.UserSymbolType symbolType)
	{
		List<ManageInfoData.UserSymbolColorData> list = new List<ManageInfoData.UserSymbolColorData>();

		foreach (ManageInfoData.UserSymbolColorData data in m_UserSymbolColorDataDict.Values)
		{
			if (data.SymbolType == symbolType)
			{
				list.Add(data);
			}
		}

		return list;
	}

	public List<int> GetUserSymbolColorDataIDList(GLEnum.UserSymbolType symbolType)
	{
		List<int> list = new List<int>();

		foreach (ManageInfoData.UserSymbolColorData data in m_UserSymbolColorDataDict.Values)
		{
			if (data.SymbolType == symbolType)
			{
				list.Add(data.SymbolColorID);
			}
		}

		return list;
	}

	/// <summary>
	/// Returns null for an unknown color ID.
	/// </summary>
	public UserSymbolColorData GetUserSymbolColorData(int colorID)
	{
		ManageInfoData.UserSymbolColorData data = null;

		if (!m_UserSymbolColorDataDict.TryGetValue(colorID, out data))
		{
		}

		return data;
	}

	/// <summary>
	/// Returns the first color of that type in enumeration order, or null if none exists.
	/// </summary>
	public UserSymbolColorData GetUserSymbolColorData(GLEnum.UserSymbolType symbolType)
	{
		foreach (ManageInfoData.UserSymbolColorData data in m_UserSymbolColorDataDict.Values)
		{
			if (data.SymbolType == symbolType)
			{
				return data;
			}
		}

		return null;
	}

	/// <summary>
	/// Threshold lookup: sorts the float keys ascending and returns the value of the largest key
	/// not above relativeValue. If relativeValue is below every key, the smallest key's value is
	/// returned, not 0; only an empty table returns 0. Example: with {0→1.0, 50→1.2, 100→1.5}, 70
	/// gives 1.2, 100 gives 1.5 and −5 gives 1.0.
	/// </summary>
	public float GetHeroStatRelativeValue(float relativeValue)
	{
		List<float> orderedHeroStatKeys = new List<float>(m_HeroStatRelativeDict.Keys);
		if (orderedHeroStatKeys.Count == 0)
			return 0;
		orderedHeroStatKeys.Sort();
		float priorStatMinimum = m_HeroStatRelativeDict[orderedHeroStatKeys[0]];

		// Keys are ascending, so each match overwrites the previous one and the last assignment is
		// the largest qualifying key. The loop never breaks early, so every key is visited.
		foreach (float heroStatRange in orderedHeroStatKeys)
		{
			if (heroStatRange <= relativeValue)
			{
				priorStatMinimum = m_HeroStatRelativeDict[heroStatRange];
			}
		}
		return priorStatMinimum;
	}

	/// <summary>
	/// Builds one entry per collection type, showing that type's next step for the current user.
	/// Types with no heroes listed by DM.Inst are skipped with a warning. For the rest, the sorted
	/// step list is walked and the first step the user has not collected is returned; if every step
	/// is collected, the last step is returned with Complete set. Example: steps 1, 2, 3 with 1 and
	/// 2 collected returns step 3 not complete; with all three collected, step 3 marked complete.
	/// </summary>
	public List<HeroCollectionData> GetHeroCollectionDataList()
	{
		List<HeroCollectionData> result = new List<HeroCollectionData>();

		UserInfoData userData = DM.Inst.UserInfoData;
		foreach (int collectionType in m_HeroCollectionDataDict.Keys)
		{
			List<HeroCollectionData> collectionDataList = null;

			List<HeroUnitData> collectionHeroUnitList = DM.Inst.GetCollectionHeroUnitList(collectionType);
			if (collectionHeroUnitList.Count == 0)
			{
				Debug.LogWarning("ManageInfoData::GetHeroCollectionDataList " + collectionType + " is not listed heros.");
				continue;
			}

			// This lookup succeeds for every key in the loop, since the key comes from the same
			// dictionary's key set.
			if (m_HeroCollectionDataDict.TryGetValue(collectionType, out collectionDataList))
			{
				int collectionDataCount = collectionDataList.Count;
				for(int i = 0; i < collectionDataCount; i++)
				{
					HeroCollectionData data = collectionDataList[i];
					if (!userData.IsCollectionCollectionData(collectionType, data.CollectionStep))
					{
						result.Add(data);
						break;
					}
					else if (i == collectionDataCount - 1)
					{
						// Setting Complete changes the cached instance stored in
						// m_HeroCollectionDataDict, so the flag stays set across calls. No code in
						// this class sets it back to false.
						data.Complete = true;
						result.Add(data);
					}
				}
			}
		}

		// The final order comes from HeroCollectionData's own comparison, not from the order of
		// the collection types.
		result.Sort();
		return result;
	}

	private long	m_PolicyTitleFmID;		// 약관 제목
	private long	m_PolicyContentsFmID;	// 약관 내용
	private long	m_PrivacyTitleFmID;		// 개인 정보 보호 정책 제목
	private long	m_PrivacyContentsFmID;	// 개인 정보 보호 정책 내용
	private int		m_PolicyVersion;		// 정책 버전

	private long	m_NameFilterTextFmID;	// 이름 필터 텍스트
	private long	m_ChatFilterTextFmID;	// 채팅 필터 텍스트
	private int		m_MinCharGameID;		// ID 최소입력 문자수
	private int		m_MaxCharGameID;		// ID 최대입력 문자수
	private int		m_MinCharPassword;		// 비밀번호 최소입력 문자수
	private int		m_MaxCharPassword;		// 비밀번호 최대입력 문자수
	private int		m_MinCharNickName;		// 닉네임 최소입력 문자수
	private int		m_MaxCharNickName;		// 닉네임 최대입력 문자수
	private int		m_MinCharTerrName;		// 영지이름 최소입력 문자수
	private int		m_MaxCharTerrName;		// 영지이름 최대입력 문자수
	private int		m_MinCharHeroGreeting;	// 장군 인사말 최소입력 문자수
	private int		m_MaxCharHeroGreeting;	// 장군 인사말 최대입력 문자수
	private int		m_MinCharHeroComment;	// 장군 상세정보 최소입력 문자수
	private int		m_MaxCharHeroComment;	// 장군 상세정보 최대입력 문자수

	private int		m_DiscountReqDiaCount;	// 작업시간(건설,업그레이드) 할인 시 필요 다이아 수량

	/// <summary>
	/// Five per-category values with no conversion in this class; each is exposed unchanged through
	/// its property.
	/// </summary>
	private int		m_TaskSecondsPerDiamond;
	private int		m_ActionSecondsPerDiamond;
	private int		m_ETCSecondsPerDiamond;
	private int		m_TempleSecondsPerDiamond;
	private int		m_SettlementSecondsPerDiamond;

	private int		m_TaskSecondsRedDefaultDiaCount;	// 작업시간(건설,업그레이드,단련) 다이아몬드 기본비용
	private int		m_TaskSecondsRedDiaCount;	// 작업시간(건설,업그레이드,단련) 다이아몬드 소모 수량
	private float	m_TaskSecondsRedRate;		// 작업시간(건설,업그레이드,단련) 지불 비율 (1이면 규정비용, 0이면 무료)

	private int		m_QuickSlotDiaCount;		// 부부대기 생산슬롯 해방 다이아 소모 수량

	private int		m_HeroStatResetDiaCount;	// 장군능력치초기화 다이아 소모 수량
	private int		m_AbandonTerritoryDiaCount;	// 영지양도비용
	private int		m_GuildActiveBuildingResetDiaCount;	// 길드Active 건물 보상 수령시 소모 다이아 수량
	private int		m_HeroMaxPlusDiaCount;		// 장군의MaxPlus 변경 기본 소모 재화 수량
	private float	m_HeroMaxPlusDiaIncRate;	// 장군의MaxPlus 변경 소모 재화 증가비율
	private float	m_HeroDrillExpPointRate;	// 장군 단련시 해당 부대 스텟은 지급경험치 인상
	private float	m_HeroDrillReqGoldCoef;		// 장군 단련시 골드소모량 보정값
	private float	m_HeroAttrTransExpPointRedRate;	// 속성변경시 지급경험치 인상
	private int		m_PatrolHeroMaxCount;		// 원정가능 장군 수
	private int		m_AllHeroHealingDiaCount; // 모든장군 치료 및 부상해제시 필요 다이아 수량
	private long	m_PrimaryTerrInterval;		// 1차 건국 이후 시간 수정가능한 시간
	private int		m_PrimaryTerrDiaCount;		// 1차 건국 이후 시간 수정 재화 소모량
	private float	m_PrimaryTerrDiaIncRate;	// 1차 건국 이후 시간 수정 재화 소모량 증가 비율
	private int		m_AllTradeDiaCount;	// 교역 재화 보급시 소모량 (1골드에 필요 다이아 수량)
	private int		m_AllTradeReqTechType;	// 교역 필요 기술 ID
	private float	m_ArmUnitDrillResIncRate;	// 부대 단련시 재화 지급 보정치
	private long	m_SettlementActionInterval;	// 공성전 수호실패시 점령불가 시간

	private int	m_TotalLoginRewardListCount;	// 총 로그인 보상 리스트 카운트
	private int	m_VIPNextLevelListCount;		// VIP 리스트 카운트

	private float	m_BuyDiaBonusRate;	// 보너스 다이아 구매시 보너스 증가율

	private double	m_KingdomDistance;	// 거리 1을 나타내는 화면상의 픽셀 거리
	private double	m_WorldDistance;	// 맵 월드 이동시 거리 1을 나타내는 화면상의 픽셀 거리
	private double	m_ExploreDistance;	// 탐색 시작시 거리 1을 나타내는 화면상의 픽셀 거리

	private float	m_ActionReqFoodRate;	// 영지 점령 필요식량 보정치

	private float	m_CreateBigCrackProb; // 대단위 균열 생성 확률 (0 ~ 1)

	private int		m_AllExpReqTechType;	// 경험치 보급 필요 기술 ID
	private int		m_KingdomTerritoryPoint;	// 영지 세력 포인트

	private long	m_TerrProtectionRestrictInterval;	// 다른 영지 공격권 방어후 재방어 안하는 시간
	private float	m_HeroCaptureUnitRedRate;	// 장군 생포 실패시 부대스텟 감소비율
	private int		m_ATKRedKingdomDiff;	// 영지 공격시 방어 보정 세력판정 단계
	private float	m_ATKRedRatePerKingdom;	// 영지 공격시 방어 보정 세력 단계당 보정치

	private int		m_ShrineTempBattleKingdomDiff;	// 임시 보너스존 세력값 차이

	private string	m_DailyQuestTime;	// 정기 퀘스트 리스트 리셋 시간

	private float	m_BkcyGuildMerchantQuestRewardIncRate;	// 길드상단(소) 퀘스트 보상 보정치

	private int		m_PrimaryQuestID;	// 조건초기화-1차건국 퀘스트ID
	private int		m_PrimaryQuestMissionID;	// 조건초기화-1차건국 퀘스트MissionID

	private string m_NickNameAliasString;
	private string m_TerrNameAliasString;

	private int m_MessageMaxCountToKeep;
	private long m_UserMessageDurationTime;

	private int m_FBInvitationLimitCount;
	private long m_FBInvitationDurationTime;

	private int m_AbandonShrineDiaCount;
	private long m_ShrineActionInterval;
	private long m_ShrineExpDurationTime;
	private long m_ShrineExpInterval;
	private long m_ShrineExpInviteInterval;
	private int m_ShrineExpHellItemID;

	private int m_ShrineNoticeDiaCount;
	private int m_ShrineMessageDiaCount;
	private int m_ShrineMessageChangeDiaCount;
	private int m_ShrineMessageDelayDiaCount;
	private long m_ShrineMessageDurationTime;
	private int m_ShrineNoticeMinChar;
	private int m_ShrineNoticeMaxChar;
	private int m_ShrineMessageMinChar;
	private int m_ShrineMessageMaxChar;

	private float m_ArmUnitHealingResRate;		// 부대치료시 재소모량 정도

	private float m_MasterHeroArmSectionATKBuff;	// 책사 진영별 공격 보정

	private int	m_HeroMaxLevel;	// 유저 장군 최대레벨
	private float	m_ItemEnchantReqDiaRate;	// 다이아 구입비 장비 강화 소모 다이아 보정
	private float m_ItemBreakReturnRate;	// 장비 해체 보상 보정
	private float m_ItemBreakReturnRateMin;	// 장비 해체 보상 보정 최소
	private float m_ItemBreakReturnRateMax;	// 장비 해체 보상 보정 최대
	private long	m_HeroCorpsAssignInterval;	// 부대 편성 지연시간

	private float m_SameArmSectionATKBuff;	// 같은 진영별 공격 보정
	private float	m_SameLikePositionATKBuff;	// 유사 진영별 공격 보정
	private float	m_SameMasterRegionATKBuff;	// 장군, 책사 같은 지역별 공격 보정
	private float	m_DifferentMasterRegionATKDeBuff;	// 장군, 책사 다른 지역별 공격 보정
	private float	m_SameHeroRegionATKBuff;	// 장군 같은 지역별 공격 보정
	private float	m_DifferentHeroRegionATKDeBuff;	// 장군 다른 지역별 공격 보정
	private float	m_ProCourageCoef;
	private float	m_ExpBigCrackProb;

	private float	m_SkillTransSuccessProb;	// 장군 스킬변경 성공 비율

	private int m_RequestFamilyMaxCount;	// 혈맹 가입신청 최대 수

	private string m_FBBoastLinkURL;			// 페이스북 자랑하기 공유 URL

	private int		m_ShrineCorpsCallDiaCount;	// 지원 요청 다이아 비용
	private int		m_ShrineCorpsCallReputationValue;	// 지원 요청 평판치
	private int		m_ShrineCorpsCallHeroID;	// 지원 대상 장군

	private long	m_NPCActionEndInterval;	// NPC 점령 작전시간 종료후 대기시간

	private int		m_ClientVersionCheckIntervalDay;	// 클라이언트 버전 체크 인터벌 (일)

	private int		m_NoticeIntervalDay;	// 게임 공지사항 인터벌 (일 / 접속후 바로 체크)

	private int		m_ShopItemCoffeeIntervalDay;	// 아이템 커피값화 지우기 인터벌
	private int 		m_ShopItemSubscRemindingDay;	// 저택 구독권 대기시간 도래 알림 시간

	private long		m_TradeQuickSaleInterval;	// 교역소 빠른 판매 제한 시간
	private float	m_TradeQuickSaleRedRate;	// 교역소 빠른 판매 지급량 정도

	private int		m_ReportRewardItemID;	// 첩보 보상 아이템ID

	/// <summary>
	/// Maps land type to holding type to an ordered action list, filled by AddActionTypeData. The
	/// inner lists are handed out directly by GetActionTypeList.
	/// </summary>
	private	Dictionary<GLEnum.KingdomLandType, Dictionary<GLEnum.KingdomLandHoldingType, List<GLEnum.KingdomActionType>>> m_ActionTypeDict = new Dictionary<GLEnum.KingdomLandType, Dictionary<GLEnum.KingdomLandHoldingType, List<GLEnum.KingdomActionType>>>();
	private Dictionary<int, BoardData> m_BoardDataDict = new Dictionary<int, BoardData>();         // 게임 보드
	private Dictionary<GLEnum.SignalLightType, SignalLightData> m_LightDataDict = new Dictionary<GLEnum.SignalLightType, SignalLightData>();
	/// <summary>
	/// Maps grade to skill slot to cost.
	/// </summary>
	private Dictionary<int, Dictionary<int, SkillTransPaymentData>> m_SkillTransPaymentDataDict = new Dictionary<int, Dictionary<int, SkillTransPaymentData>>();
	/// <summary>
	/// Filled with Dictionary.Add in the constructor, so every TransType in the source must be
	/// unique.
	/// </summary>
	private Dictionary<GLEnum.HeroAttrTransType, int> m_AttributeTransPaymentDict = new Dictionary<GLEnum.HeroAttrTransType, int>();
	private Dictionary<GLEnum.BuffEffectType, double> m_PrimaryTerritoryEffectDict = new Dictionary<GLEnum.BuffEffectType, double>();
	/// <summary>
	/// Maps grade to diamond count; the last duplicate wins.
	/// </summary>
	private Dictionary<int, int> m_ChangeTempleHeroDataDict = new Dictionary<int, int>();
	/// <summary>
	/// Maps hero level to probability; scanned without sorting by GetBigCrackProbIncData.
	/// </summary>
	private Dictionary<int, float> m_BigCrackProbIncDataDict = new Dictionary<int, float>();
	/// <summary>
	/// Maps grade to reward type to reward.
	/// </summary>
	private Dictionary<int, Dictionary<int, HeroGradeCollectRewardData>> m_HeroGradeCollectRewardDict = new Dictionary<int, Dictionary<int, HeroGradeCollectRewardData>>();
	private Dictionary<int, KakaoRewardData> m_KakaoRewardDict = new Dictionary<int, KakaoRewardData>();
	/// <summary>
	/// Kept in source order with duplicates, which decides the first-match result of
	/// GetFacebookBoastData.
	/// </summary>
	private List<FacebookBoastData> m_FacebookBoastList = new List<FacebookBoastData>();
	private Dictionary<int, UserSymbolData> m_UserSymbolDataDict = new Dictionary<int, UserSymbolData>();
	private Dictionary<int, UserSymbolColorData> m_UserSymbolColorDataDict = new Dictionary<int, UserSymbolColorData>();
	/// <summary>
	/// Float threshold to value, with exact float keys; GetHeroStatRelativeValue sorts the keys
	/// itself.
	/// </summary>
	private Dictionary<float, float> m_HeroStatRelativeDict = new Dictionary<float, float>();
	/// <summary>
	/// Maps world ID to the format ID of the world's name.
	/// </summary>
	private Dictionary<int, long> m_RealWorldDataDict = new Dictionary<int, long>();
	private Dictionary<GLEnum.KingdomLandType, TerritoryInfoData> m_TerritoryInfoDataDict = new Dictionary<GLEnum.KingdomLandType, TerritoryInfoData>();
	/// <summary>
	/// Maps collection type to its steps. Each list is kept sorted on insert, and its elements are
	/// mutated by GetHeroCollectionDataList.
	/// </summary>
	private Dictionary<int, List<HeroCollectionData>> m_HeroCollectionDataDict = new Dictionary<int, List<HeroCollectionData>>();
}
