/*
 * Gathers the game's numeric code sets into enums that hold no logic and share no state: battle,
 * buffs, buildings, guilds, chat, messages, quests, shop, items, popups, scenes and sounds. The
 * sets relate to each other only through their numbers. Several mirror one another at fixed
 * offsets; for example, the ChattingMessageClass diplomacy codes sit 20 above
 * GuildDiplomacyReqType, and MessageItemResourceType sits 2 below MessageItemType. Many sets begin
 * with None = -1, which makes the first real member 0 and so the value of any unset field. A
 * member without a written number takes the previous value plus one, so its position is its value,
 * and written numbers leave gaps that cast to nameless values.
 */
using System;

/// <summary>
/// GLEnum has no fields, constructors or methods; every enum is nested and public, so callers write
/// GLEnum.BuffEffectType.PlusLuck. None of the enums carries the Flags attribute or declares an
/// underlying type, so each is int-backed. A cast from any int succeeds even when no member has
/// that number, and Enum.IsDefined is the check that separates named values from unnamed ones.
/// </summary>
public class GLEnum
{
	/// <summary>
	/// SelectHero is 0 and Commander is 1. Because None is -1, a field of this type left at its
	/// default reads as SelectHero, not None.
	/// </summary>
	public enum AllExplorePopupType
	{
		None = -1,
		SelectHero,
		Commander,
	}

	/// <summary>
	/// Two result families share this enum and each restarts at 0. FamilyBonusDiaReceive_Success
	/// and KingdomAddrInfo_Success are both 0, and FamilyBonusDiaReceive_AlreadyBonusReceived and
	/// KingdomAddrInfo_NotExist are both 1. A comparison by value cannot tell the families apart,
	/// and turning 0 or 1 back into a name with ToString may give either family's name. Only
	/// KingdomAddrInfo_BeginnerKingdom (2) is unique.
	/// </summary>
	public enum APIResultCode
	{
		FamilyBonusDiaReceive_Success = 0,
		FamilyBonusDiaReceive_AlreadyBonusReceived,
		/// <summary>
		/// The written 0 restarts numbering, so the next two members become 1 and 2 again. These
		/// are the same numbers KingdomAddrRes gives to Success, InvalidAddr and
		/// InvalidAddrBeginner.
		/// </summary>
		KingdomAddrInfo_Success = 0,
		KingdomAddrInfo_NotExist,
		KingdomAddrInfo_BeginnerKingdom,
	}

	/// <summary>
	/// Normal = 0 is the only member, and it is also the default value of the type.
	/// </summary>
	public enum AppType
	{
		Normal,
	}

	/// <summary>
	/// CNone is 0, so it, not None (-1), is what an unset field holds. LessEqual is 1 and
	/// GreaterThan is 2.
	/// </summary>
	public enum ArmATKConditionType
	{
		None = -1,
		CNone,
		LessEqual,
		GreaterThan,
	}

	/// <summary>
	/// Random takes 0 and is the default, Low is 1 and High is 2, so Low &lt; High holds when the
	/// values are compared as integers.
	/// </summary>
	public enum ArmATKTGPriorityType
	{
		None = -1,
		Random,
		Low,
		High,
	}

	/// <summary>
	/// Critical takes the -1 slot that many enums here give to None, so Normal is 0 and the
	/// default. Heavy is 1, Magic 2 and Light 3. A value &lt; 0 test written to find unset fields
	/// of this type would also match Critical.
	/// </summary>
	public enum ArmAttackType
	{
		Critical = -1,
		Normal,
		Heavy,
		Magic,
		Light,
	}

	/// <summary>
	/// Territory is 0 and the default, Mercenary is 1 and Monster is 2, with no Count.
	/// </summary>
	public enum ArmCategoryType
	{
		None = -1,
		Territory,
		Mercenary,
		Monster,
	}

	/// <summary>
	/// Count (1) equals the number of real members before it. HeroHealingType has the same
	/// one-member shape.
	/// </summary>
	public enum ArmHealingType
	{
		None = -1,
		ArmHealing,
		Count
	}

	/// <summary>
	/// Infantry 0 to Transport 6 match BattleStrategyType member for member, and Count is 7.
	/// TerrainEffect = 99 lies outside that range, so a loop from 0 to Count skips it and an array
	/// sized by Count has no slot for it.
	/// </summary>
	public enum ArmSectionType
	{
		None = -1,
		Infantry,
		Cavalry,
		Archery,
		Wizardry,
		SiegeUnit,
		SpecialForces,
		Transport,
		Count,
		TerrainEffect = 99,
	}

	/// <summary>
	/// TerritoryUnit 0 is the default and InjuredUnit is 1.
	/// </summary>
	public enum ArmUnitDeleteType
	{
		None = -1,
		TerritoryUnit,
		InjuredUnit,
	}

	/// <summary>
	/// State is 0 and Drill is 1, with Count 2 last, as in CastleInfoType and MarketInfoType where
	/// Count also equals the number of real members.
	/// </summary>
	public enum BarracksInfoType
	{
		None = -1,
		State,
		Drill,
		Count
	}

	/// <summary>
	/// The numbers differ from ArmSectionType after Archery. Here Archery2 is 3, SiegeUnit 4 and
	/// Wizard 5, while ArmSectionType has Wizardry 3 and SiegeUnit 4. So casting
	/// ArmSectionType.Wizardry to this type gives Archery2.
	/// </summary>
	public enum BattleArmStrategyType
	{
		None = -1,
		Infantry,
		Cavalry,
		Archery,
		Archery2,
		SiegeUnit,
		Wizard,
	}

	/// <summary>
	/// Defence is 0 and Attacker is 1. WarPosition reverses this (Attack 0, Defense 1), and
	/// BattleEliminateSide uses Defense 1 and Attack 2, so converting between the three needs an
	/// explicit mapping rather than a cast.
	/// </summary>
	public enum BattleAttackFlag
	{
		None = -1,
		Defence,
		Attacker,
	}

	/// <summary>
	/// None is 0 here, not -1, so the default value is None. Both (3) equals Defense | Attack
	/// numerically (1 | 2), but the enum has no Flags attribute, so the runtime treats 3 as its own
	/// name.
	/// </summary>
	public enum BattleEliminateSide
	{
		None,
		Defense,
		Attack,
		Both,
	}

	/// <summary>
	/// Normal is 0 and the default. The six formations run from 0 to 5, with no Count member.
	/// </summary>
	public enum BattleFormation
	{
		None = -1,
		Normal,
		WideNormal,
		Surround,
		DoubleArrow,
		Arrow,
		BackAmbush,
	}

	/// <summary>
	/// Draw 0, Win 1 and Lose 2 share their numbers with BattleDraw, BattleWin and BattleLose in
	/// MessageImageType. GreatWin to DisgracefulLose (3 to 6) do not line up, since
	/// MessageImageType puts BattleGreatWin at 22.
	/// </summary>
	public enum BattleResultType
	{
		None = -1,
		Draw,
		Win,
		Lose,
		GreatWin,
		TacticalWin,
		TacticalLose,
		DisgracefulLose,
	}

	/// <summary>
	/// Members run from 0 to 11 in list order, and Count is 12. The numeric suffixes in the names
	/// are unrelated to the values; for example, EFM_Sound_17 is 3 and EFM_Sound_08 is 4.
	/// </summary>
	public enum BattleSceneSound
	{
		None = -1,
		BGM_VisualNovel_02,
		BGM_VisualNovel_06,
		BGM_Battle_Replay,
		EFM_Sound_17,
		EFM_Sound_08,
		EFM_Sound_10,
		EFM_Sound_31,
		EFM_Sound_14,
		EFM_Sound_07,
		EFM_Sound_33,
		EFM_Battle_DrawLose,
		EFM_Battle_Win,
		Count
	}

	/// <summary>
	/// Shares Infantry 0 to Transport 6 with ArmSectionType, then jumps: Commander is 99 and
	/// DominationRound 100. Enum.IsDefined is false for 7 to 98.
	/// </summary>
	public enum BattleStrategyType
	{
		None = -1,
		Infantry,
		Cavalry,
		Archery,
		Wizardry,
		SiegeUnit,
		SpecialForces,
		Transport,

		Commander = 99,		
		DominationRound = 100,
	}

	/// <summary>
	/// Mountain is 0 and the default, Flatland is 1 and River is 2.
	/// </summary>
	public enum BattleTerrainType
	{
		None = -1,
		Mountain,
		Flatland,
		River,
	}

	/// <summary>
	/// Building is 0, Unit 1 and Hero 2. UnitType separately names CastleGate as 99, so numbers
	/// from the two enums mean different things.
	/// </summary>
	public enum BattleUnitType
	{
		None = -1,
		Building,
		Unit,
		Hero,
	}

	/// <summary>
	/// Sun is 0 and the default. The five weather kinds run from 0 to 4, with no Count.
	/// </summary>
	public enum BattleWeatherType
	{
		None = -1,
		Sun,
		Cloud,
		Rain,
		Fog,
		Snow,
	}

	/// <summary>
	/// Values are written by hand in blocks, with gaps between them. 0 to 64 run without a break,
	/// then come 69, 80 to 84, 90 to 91, 100 to 102, 105 to 108, 130 to 143, 150 to 157, 160 to
	/// 167, 200 to 203 and 300 to 301. A stored number in a gap, such as 65 or 120, casts to a
	/// value with no name. The same names appear in GuildBuffEffectType and ShopItemType with other
	/// numbers: IncreasingResGold is 20 here, 101 in the guild set and 203 in the shop set, so
	/// these enums cannot be cast into one another.
	/// </summary>
	public enum BuffEffectType
	{
		None = -1,

		//--------------------------------------------------------------
		// 주둔지 시설 효과.
		//--------------------------------------------------------------
		// 자원 획득
		MakeResGoldPerHour = 0,					// 시간당 금 생산량
		/// <summary>
		/// Every member carries a written number, so a new member needs a free number. Reusing a
		/// taken one would make the two names equal, because C# allows duplicate values without
		/// complaint.
		/// </summary>
		MakeResFoodPerHour = 1,					// 시간당 식량 생산량
		MakeResWoodPerHour = 2,					// 시간당 목재 생산량
		MakeResIronPerHour = 3,					// 시간당 철 생산량
		MakeResAllPerHour = 4,					// 시간당 전체 자원 생산량
		ResStorageMaxCount = 5,					// 자원 저장 최대 용량
		MakeTradeGoodsPerDay = 6,				// 1일 교역품 생산량
		TradeGoodsPrice = 7,					// 교역 판매 단가
		TradingTime = 8,						// 교역 소요 시간(h)

		// 인구
		TerritoryHeroMaxCount = 9,				// 인구 수용 최대 용량
		TempleHeroMaxCount = 10,				// 사원에 등장하는 인구 최대 수
		TempleHeroProbabilityCoef = 11,			// 사원 등급 배열 확률 계수
		TrainingHeroPerHour = 12,				// 인재 양성소 교육 인구 처리량

		/// <summary>
		/// Sits at 13 between the population block ending at 12 and the time-reduction block
		/// starting at 14, so the run from 0 stays unbroken.
		/// </summary>
		TerritoryWallHitPoint = 13,				// 성벽 내구도

		//--------------------------------------------------------------
		// 연구 시설 효과.
		//--------------------------------------------------------------
		// 시간 단축
		ReducingDrillTime = 14,					// 신병 훈련 시간 단축
		/// <summary>
		/// 14 to 19 are the time-reduction effects. GuildBuffEffectType names three of them again
		/// at different numbers, for example ReducingResearchTime 108.
		/// </summary>
		ReducingResearchTime = 15,				// 기술 연구 시간 단축
		ReducingBuildingTime = 16,				// 시설 건축 시간 단축
		ReducingDimMovementTime = 17,			// 차원 이동 시간 감소
		ReducingExplorationTime = 18,			// 탐색 소요 시간 감소
		ReducingTradingTime = 19,				// 교역 소요 시간 감소

		// 자원 획득 
		IncreasingResGold = 20,					// 금 생산		
		/// <summary>
		/// 20 to 27 are the production increases. IncreasingResGold (20) is the effect whose number
		/// differs in the guild and shop enums.
		/// </summary>
		IncreasingResFood = 21,					// 식량 생산
		IncreasingResWood = 22,					// 목재 생산
		IncreasingResIron = 23,					// 철광석 생산
		IncreasingResAll = 24,					// 전체 자원 생산
		IncreasingResStorage = 25,				// 자원 저장 창고 용량
		IncreasingTradeGoods = 26,				// 교역품 생산
		IncreasingTradeGoodsPrice = 27,			// 교역품 판매 가격

		//--------------------------------------------------------------
		// 군사 시설 효과.
		//--------------------------------------------------------------
		// 지능 (정보력)
		IntelligencePoint = 28,					// 탐색력(홍보력)

		// NPC 병력 보너스
		IncreasingHitPoint = 29,				// 주둔지 NPC 병력 체력
		/// <summary>
		/// From 29 to 46 each Increasing member is odd and its Plus partner sits one above it; for
		/// example, IncreasingArmorPoint is 33 and PlusArmorPoint is 34.
		/// </summary>
		PlusHitPoint = 30,						// 주둔지 NPC 병력 체력
		IncreasingATKPoint = 31,				// 주둔지 NPC 병력 공격력
		PlusATKPoint = 32,						// 주둔지 NPC 병력 공격력
		IncreasingArmorPoint = 33,				// 주둔지 NPC 병력 방어력
		PlusArmorPoint = 34,					// 주둔지 NPC 병력 방어력
		IncreasingLArmorPoint = 35,				// 주둔지 NPC 경장갑 방어력
		PlusLArmorPoint = 36,					// 주둔지 NPC 경장갑 방어력
		IncreasingHArmorPoint = 37,				// 주둔지 NPC 중장갑 방어력
		PlusHArmorPoint = 38,					// 주둔지 NPC 중장갑 방어력
		IncreasingMArmorPoint = 39,				// 주둔지 NPC 마법갑 방어력
		PlusMArmorPoint = 40,					// 주둔지 NPC 마법갑 방어력
		IncreasingMovingPoint = 41,				// 주둔지 NPC 병력 이동 속도
		PlusMovingPoint = 42,					// 주둔지 NPC 병력 이동 속도
		IncreasingConvoyPoint = 43,				// 주둔지 NPC 병력 수송력
		PlusConvoyPoint = 44,					// 주둔지 NPC 병력 수송력
		IncreasingATKTurnPoint = 45,			// 주둔지 NPC 병력 공격 횟수
		PlusATKTurnPoint = 46,					// 주둔지 NPC 병력 공격 횟수

		// 영웅 능력치 보너스
		PlusStrength = 47,						// 영웅 능력 보너스 (힘)
		/// <summary>
		/// PlusStrength 47 to PlusLuck 52 are six consecutive stat bonuses in the same stat order
		/// as the 150 and 160 blocks below.
		/// </summary>
		PlusIntelligence = 48,					// 영웅 능력 보너스 (지력)
		PlusDexterity = 49,						// 영웅 능력 보너스 (민첩)
		PlusCondition = 50,						// 영웅 능력 보너스 (통솔)
		PlusCharm = 51,							// 영웅 능력 보너스 (매력)
		PlusLuck = 52,							// 영웅 능력 보너스 (운)

		// 주둔지 영웅 공격 보너스 	
		IncreasingCriticalDamage = 53,			// 주둔지 NPC 치명타 공격 데미지
		/// <summary>
		/// The Increasing/Plus pairing continues from 53 to 62, again with the odd Increasing value
		/// first; for example, IncreasingSkillDamage is 55 and PlusSkillDamage is 56.
		/// </summary>
		PlusCriticalDamage = 54,				// 주둔지 NPC 치명타 공격 데미지
		IncreasingSkillDamage = 55,				// 주둔지 NPC 기술 공격 데미지
		PlusSkillDamage = 56,					// 주둔지 NPC 기술 공격 데미지

		// 주둔지 영웅 방어 보너스 	
		IncreasingReducingDamage = 57,			// 주둔지 NPC 데미지 경감
		PlusReducingDamage = 58,				// 주둔지 NPC 데미지 경감

		// 주둔지 영웅 확률 보너스 	
		IncreasingCriticalProbability = 59,		// 주둔지 NPC 치명타 발동 확률
		PlusCriticalProbability = 60,			// 주둔지 NPC 치명타 발동 확률
		IncreasingSkillProbability = 61,		// 주둔지 NPC 기술 발동 확률
		PlusSkillProbability = 62,				// 주둔지 NPC 기술 발동 확률

		// 영웅 전투력
		MultipleAttack = 63,					// 공격 명령당 공격 횟수

		// 전투 시 요구 식량량 감소
		ReducingBattleReqFood = 64,				// 전투 참여 시 요구 식량량 감소
		/// <summary>
		/// 69 sits five above ReducingBattleReqFood (64), not one above as the Increasing/Plus
		/// pairs do, and 65 to 68 have no name.
		/// </summary>
		PlusBattleReqFood = 69,

		//--------------------------------------------------------
		// 특수 효과
		HeroCaptureProbability = 80,			// 영웅 포획 확률(+)
		HeroCaptureEvasionProbability = 81,		// 영웅 도주 확률(-)
		HeroCapturePeriod = 82,					// 영웅 포획 구금 기간(+)
		HeroCaptureEvasionPeriod = 83,			// 영웅 도주 쿨타임(-)

		/// <summary>
		/// 84 ends the 80 to 84 block. GuildBuffEffectType has a similarly named
		/// PlusBattleAttackGroupCount at 127.
		/// </summary>
		PlusAttackGroupCount = 84,				// 전투 시 그룹 공격 수 증가량

		//--------------------------------------------------------
		// 문장 / 특성 효과
		PlusLeadership = 90,					// 통솔 추가분
		/// <summary>
		/// 90 and 91 share their stat names with IncreasingLeadership and IncreasingStatesmanship
		/// (156 and 157) and with their Commander forms (166 and 167).
		/// </summary>
		PlusStatesmanship = 91,					// 치세 추가분

		//--------------------------------------------------------
		// 영지 관리 효과
		SettlementMaxCount = 100,				// 개척지 설립 최대 수
		ResourceVilMaxCount = 101,				// 자원촌 설립 최대 수

		// 문장
		UnionExpPointRate = 102,				// 문장 경험치 감소 비율

		//--------------------------------------------------------
		PlusBigCrackProbability = 105,			// 대균열 등장 확률

		// 병종 모병비용 조정
		PlusArmUnitDrillResIncRate = 106,		// 병종 모병비용 증가율

		// 영웅 창조 확률
		PlusCreateCorpsPoint = 107,				// 영웅 창조 확률 추가분
		/// <summary>
		/// 105 to 108 continue after a gap, since 103 and 104 are unnamed.
		/// </summary>
		IncreasingDrillPrice = 108,				// 모병비용 증가율

		// 주둔지 NPC
		IncreasingHeroHitPoint = 130,			// 영지 NPC 병력 체력 (%)
		/// <summary>
		/// 130 to 143 pair each even member with a partner one above it; for example,
		/// IncreasingHeroMovingPoint is 140 and PlusHeroMovingPoint is 141.
		/// </summary>
		PlusHeroHitPoint = 131,					// 영지 NPC 병력 체력 (+Value)
		IncreasingHeroATKPoint = 132,			// 영지 NPC 병력 공격력 (%)
		PlusHeroATKPoint = 133,					// 영지 NPC 병력 공격력 (+Value)
		IncreasingHeroLArmorPoint = 134,		// 영지 NPC 병력 경갑 방어력 (%)
		PlusHeroLArmorPoint = 135,				// 영지 NPC 병력 경갑 방어력 (+Value)
		IncreasingHeroHArmorPoint = 136,		// 영지 NPC 병력 중갑 방어력 (%)
		PlusHeroHArmorPoint = 137,				// 영지 NPC 병력 중갑 방어력 (+Value)
		IncreasingHeroMArmorPoint = 138,		// 영지 NPC 병력 마갑 방어력 (%)
		PlusHeroMArmorPoint = 139,				// 영지 NPC 병력 마갑 방어력 (+Value)
		IncreasingHeroMovingPoint = 140,		// 영지 NPC 병력 이동 속도 (%)
		PlusHeroMovingPoint = 141,				// 영지 NPC 병력 이동 속도 (+Value)
		IncreasingHeroConvoyPoint = 142,		// 영지 NPC 병력 수송력 (%)
		PlusHeroConvoyPoint = 143,				// 영지 NPC 병력 수송력 (+Value)

		//----------------------------------------------
		// 점령지 영웅 (Style: Liner)
		//----------------------------------------------
		IncreasingStrength = 150,				// 영웅 능력 보너스 (힘)
		/// <summary>
		/// 150 to 157 and the Commander block 160 to 167 list the same eight stats in the same
		/// order. Each Commander value is its plain counterpart plus 10; for example,
		/// IncreasingCharm is 154 and IncreasingCharmCommander is 164.
		/// </summary>
		IncreasingIntelligence = 151,			// 영웅 능력 보너스 (지력)
		IncreasingDexterity = 152,				// 영웅 능력 보너스 (민첩)
		IncreasingCondition = 153,				// 영웅 능력 보너스 (통솔)
		IncreasingCharm = 154,					// 영웅 능력 보너스 (매력)
		IncreasingLuck = 155,					// 영웅 능력 보너스 (운)
		IncreasingLeadership = 156,				// 통솔 추가분
		IncreasingStatesmanship = 157,			// 치세 추가분

		//----------------------------------------------
		// 점령지 영주 방어 보너스 (Style: Liner)
		//----------------------------------------------
		IncreasingStrengthCommander = 160,		// 영웅 능력 보너스 (힘)
		IncreasingIntelligenceCommander = 161,	// 영웅 능력 보너스 (지력)
		IncreasingDexterityCommander = 162,		// 영웅 능력 보너스 (민첩)
		IncreasingConditionCommander = 163,		// 영웅 능력 보너스 (통솔)
		IncreasingCharmCommander = 164,			// 영웅 능력 보너스 (매력)
		IncreasingLuckCommander = 165,			// 영웅 능력 보너스 (운)
		IncreasingLeadershipCommander = 166,	// 통솔
		IncreasingStatesmanshipCommander = 167,	// 치세

		//----------------------------------------------
		// 비밀기술 관련
		//----------------------------------------------
		ResSecretStorageCount = 200,			// 자원 비밀창고 용량
		/// <summary>
		/// 200 to 203 are one unbroken run. 203 falls under the separate heading that follows but
		/// still continues the same numbers.
		/// </summary>
		ResSecretRate = 201,					// 비밀창고 보관량 비율
		TradeSecretStorageCount = 202,			// 교역소 비밀 교역소 포목량

		// 점령지 내 포목량
		PlusTerritoryItemStorageCount = 203,	// 주둔지 포목량

		/// <summary>
		/// 300 and 301 are the highest values in the enum, and 204 to 299 are unnamed.
		/// </summary>
		MinTradeTaxRate = 300,					// 최소 교역세율도달 효과 
		MaxTradeTaxRate = 301,					// 최대 교역세율도달 효과	


		// End
	}

	/// <summary>
	/// Detail is 0 and the default, and Upgrade is 1.
	/// </summary>
	public enum BuildingInfoTabType
	{
		None = -1,
		Detail,
		Upgrade,
	}

	/// <summary>
	/// None is 0 here rather than -1, so the default is None. Enable is 1, Doing 2 and Unable 3.
	/// DeployState starts the same way with None 0 and Enable 1.
	/// </summary>
	public enum BuildState
	{
		None = 0,
		Enable,
		Doing,
		Unable,
	}

	/// <summary>
	/// State is 0 and Count is 1, the number of real members.
	/// </summary>
	public enum BuildingInfoType
	{
		None = -1,
		State,
		Count,
	}

	/// <summary>
	/// Building 0 and Completed 1 have the same numbers in GuildBuildingStatus. Destroy 2 has no
	/// guild counterpart.
	/// </summary>
	public enum BuildingStatus
	{
		None = -1,
		Building,
		Completed,
		Destroy,
	}

	/// <summary>
	/// BarracksPrimary is 0 and Warehouse 11 by position. Shrine = 12 is written out but equals the
	/// next implicit value, so nothing is skipped up to AngelHoly 16. Patrol jumps to 99, leaving
	/// 17 to 98 unnamed. A member inserted before Shrine would also take 12 and equal Shrine.
	/// </summary>
	public enum BuildingType
	{
		None = -1,
		BarracksPrimary,
		BarracksSecondary,
		Castle,
		Farm,
		Laboratory,
		LoggingArea,
		Market,
		Mine,
		Temple,
		TradingPost,
		TrainingHero,
		Warehouse,

		Shrine = 12,
		HellGate = 13,
		TaxOffice = 14,
		Delphi = 15,
		AngelHoly = 16,

		// UI 전용 건물 ID
		Patrol = 99,
	}

	/// <summary>
	/// Windows is 0 and the default, Android is 1 and IPhone is 2.
	/// </summary>
	public enum BundlePlatform
	{
		None = -1,
		Windows,
		Android,
		IPhone,
	}

	/// <summary>
	/// Eighteen kinds are numbered by position from AudioClips 0 to FeedbackProfile 17, with no
	/// Count. The blank lines only group the source and do not affect numbering.
	/// </summary>
	public enum BundleType
	{
		None = -1,
		AudioClips,
		HeroProfile,
		ArmUnitProfile,
		TechProfile,
		ShopItemProfile,
		QuestProfile,

		VNCharacter,
		VNBG,
		VNEffect,
		VNMap,
		InGameBG,

		HeroSkillIcon,
		GuildMark,
		GuildBuildingProfile,
		EventProfile,
		ItemProfile,
		UserSymbol,
		FeedbackProfile,
	}

	/// <summary>
	/// Orange 1 and Red 2 have the same numbers in SignalLightType, whose 0 is Green rather than
	/// Yellow.
	/// </summary>
	public enum ButtonColorType
	{
		None = -1,
		Yellow,
		Orange,
		Red,
	}

	/// <summary>
	/// Every member after None is numbered implicitly, so each value is its position in this list
	/// minus one: Main_Territory is 0 and the values climb by one to the last member. Inserting,
	/// removing or reordering a member renumbers every member after it, which changes any value
	/// stored or compared as an integer. Names shared with other enums, such as NorthWest or
	/// FormationWedge, have numbers unrelated to those enums.
	/// </summary>
	public enum ButtonStringType
	{
		None = -1,
		/// <summary>
		/// Main_Territory 0 to Main_Collection 13 have the same numbers as MainButtonType Territory
		/// to Collection, member for member.
		/// </summary>
		Main_Territory,
		Main_Kingdom,
		Main_World,
		Main_Building,
		Main_Hero,
		Main_Military,
		Main_Trade,
		Main_Shop,
		Main_Option,
		Main_Guild,
		Main_Quick,
		Main_Ranking,
		Main_Kakao,
		Main_Collection,

		/// <summary>
		/// MainEvent_Quest is 14, one past Main_Collection and equal to MainButtonType.Count.
		/// </summary>
		MainEvent_Quest,
		MainEvent_Mail,
		MainEvent_Event,

		/// <summary>
		/// The MainQuick group runs from MainQuick_Hero 17 to MainQuick_TradeStore 30.
		/// </summary>
		MainQuick_Hero,
		MainQuick_Building,
		MainQuick_ArmMove,
		MainQuick_ArmDrill,
		MainQuick_Research,
		MainQuick_Trade,
		MainQuick_AutoTrade,
		MainQuick_InjuredHero,
		MainQuick_InjuredUnit,
		MainQuick_DispatchedHero,
		MainQuick_DispatchingHero,
		MainQuick_MilitaryCoord,
		MainQuick_Report,
		MainQuick_TradeStore,

		Server_Select,
		Server_Name,
		Server_Status,
		Server_Normal,
		Server_Check,
		Server_Busy,
		Server_Full,
		Server_Latency,
		Server_LatencyCheck,
		Server_Fast,
		Server_Slow,
		Server_NickName,
		Server_LastLogin,
		Server_Status_Message,

		/// <summary>
		/// Maintenance to Maintenance_Backup use the order of ServerState's Maintenance, Routine,
		/// Temporary, Emergency, Extension, Earthquake and Backup. Here they are consecutive (45 to
		/// 51), while ServerState jumps from Extension 5 to Earthquake 10, so one enum's number is
		/// not an offset into the other.
		/// </summary>
		Maintenance,
		Maintenance_Routine,
		Maintenance_Temporary,
		Maintenance_Emergency,
		Maintenance_Extension,
		Maintenance_Earthquake,
		Maintenance_Backup,
		Lang_Change,
		Lang_TitleSelect,
		Lang_TitleLanguage,

		Login,
		Login_Start,
		Login_IDChange,
		Login_ServerChange,
		Login_Server,
		Login_ID,
		Login_Guest,
		Login_Google,
		Login_GameCenter,
		Login_Brirevan,
		Login_Facebook,
		Login_Kakao,
		Login_Customer,
		Guest,
		Login_Help,
		Login_HelpTip,
		Login_Tip,

		Link_Brirevan,
		Link_Google,
		Link_GameCenter,
		Link_Kakao,
		Link_Facebook,
		Link_Tip,

		Kakao_FriendInvitation,
		Kakao_InviteFriend,

		LackCondition,
		OK,
		Cancel,
		Quit,
		Stop,
		Notice_Loading,
		Notice_ViewNextAgain,
		Notice_ViewDetail,

		CanBuild,
		ImmediateBuild,
		DestroyBuild,

		CanDrill,
		ImmediateDrill,

		CanResearch,
		ImmediateResearch,

		CanHealing,
		Drill,
		DrillCancel,

		SendTrade,
		ReceiveTrade,
		CancelTrade,
		IsTrading,
		ImmediateTrade,
		TradeGoods,
		TerritoryVisit,
		InviteCount,

		Move,
		CanHire,
		JustCollect,
		Fusion,
		HeroChange,
		UnHiring,
		Moving,
		Dispatching,
		DispatchBack,
		DispatchingTerritory,
		DispatchedTerritory,
		UnionTarget,
		UnionTargeting,
		UnionSelect,
		UnionSelecting,
		UnionTrainingPoint,
		UnionExpPoint,
		UnionExpPointMessage,
		Training,
		Hiring,
		HiringOver,
		Healing,
		HealingCount,
		ImmediateHealing,

		CanRecruit,
		CanLordHire,
		IsLordHiring,
		CanHeadHire,
		IsHeadHiring,
		DoLordHiring,

		LordDomesticSkill,
		HeroCountPlus,
		HeroVisit,
		UpdateList,
		TempleFreeUpdate,

		RewardReputation,
		RewardDiamond,
		RewardHeroDrillCard,
		RewardTradeGoods,
		RewardVIPPoint,
		RewardVIPPoint2,
		RewardGold,
		RewardRandomCard,

		HeroDrillCard,
		HeroDrillStart,
		HeroDrillCancel,
		HeroDrillReady,
		HeroDrillProcess,
		HeroDrillSuccess,
		HeroDrillAdd,
		HeroDrillEnd,
		HeroDrillCardName,
		HeroDrillReduce,
		HeroCollectionCounter,

		GradeCollectTitle,
		GradeCollectDesc,

		LordInfo,
		AffairsInfo,
		TerritoryInfo,
		GoogleAchievements,
		GoogleLeaderboard,

		BuildingBuff,
		BuildingDesc,
		BuildingCondition,
		TechnologyBuff,
		TechnologyDesc,
		TechnologyCondition,
		ArmUnitDesc,
		ArmUnitDelete,
		ArmUnitCondition,
		ConditionComplete,
		ConditionLack,

		/// <summary>
		/// These requirement names follow QuestEndType closely but not exactly. ReqBigCrack comes
		/// right after ReqCrack here, while QuestEndType puts BigCrackCount at 19, so a
		/// QuestEndType number is not an offset into this run.
		/// </summary>
		Prosperity,
		ReqBuilding,
		ReqTechnology,
		ReqArmUnit,
		ReqCrack,
		ReqBigCrack,
		ReqExploration,
		ReqTrade,
		ReqHero,
		ReqGameID,
		ReqGold,
		ReqFood,
		ReqWood,
		ReqIron,
		ReqDiamond,
		ReqWater,
		ReqFire,
		ReqLight,
		ReqWind,
		ReqEarth,
		ReqReview,
		ReqGuild,
		ReqArmUnitCount,
		ReqShrineCount,
		ReqTradeItemCount,
		ReqScoutingCount,
		ReqClearMainQuest,
		ReqReport,
		ReqPatrol,
		ReqDaily,
		ReqWeekly,
		ReqMainQuestCount,
		ReqDailyQuestCount,
		ReqCollectedHeroGrade,
		ReqCollectedHeroArea,
		ReqCollectedHeroPosition,
		ReqHiredHeroGrade,
		ReqHiredHeroArea,
		ReqHiredHeroPosition,
		ReqSpicialHiredHero,
		ReqHeroLevel,
		ReqHiredHeroMax,
		ReqHeroDrill,
		ReqSkillTrans,
		ReqConstructionCount,
		ReqAttackCount,
		ReqVillageCount,
		ReqSpicialBuyItem,
		ReqDailyQuestTotal,
		ReqWeeklyQuestTotal,
		ReqUnionHeroCount,
		ReqVideoAdViewCount,
		ReqMsgSendSameKingdomCount,

		/// <summary>
		/// ResGold, ResFood, ResWood and ResIron follow MessageItemResourceType's Gold, Food, Wood,
		/// Iron order. ReqResourceType orders them Gold, Wood, Food, Iron.
		/// </summary>
		ResGold,
		ResFood,
		ResWood,
		ResIron,
		ResBuy,
		ResCell,
		ResWater,
		ResFire,
		ResLight,
		ResWind,
		ResEarth,

		ResDiamond,
		ResUnit,

		ActionInfo,
		HeroCurTerritory,
		HeroSetArmUnit,
		HeroCurState,
		HeroInfo,
		HeroAtk,
		HeroArmor,
		HeroConvey,
		HeroMoving,
		HeroComment,
		HeroCommentBoard,
		HeroCommentEmpty,

		HeroLevel,
		HeroStatTitle,
		HeroSkillTitle,
		HeroPropertyTitle,
		HeroRetentionSkillTitle,
		HeroStoryTitle,
		HeroExpPoint,
		HeroHitPoint,
		HeroStrength,
		HeroIntelligence,
		HeroDexterity,
		HeroCondition,
		HeroCharm,
		HeroLuck,
		HeroStatReset,
		HeroProtect,

		/// <summary>
		/// TimeDay to TimeSecond run from the largest unit to the smallest as consecutive values.
		/// </summary>
		TimeDay,
		TimeHour,
		TimeMinute,
		TimeSecond,
		LevelMark,

		NullTextMark,

		MyInfo,
		RankUser,
		RankGuild,
		RankCastel,
		RankDiplomacy,
		RankWar,
		RankPlunder,
		RankScore,
		RankRaid,
		RankCollect,
		RankRanking,
		RankChangeRanking,
		RankGuildName,
		RankNickName,
		RankPoint,
		RankReputation,
		RankCastelCount,
		RankDiplomacyCount,
		RankWarCount,
		RankPlunderCount,
		RankScoreCount,
		RankRaidCount,

		GuildCreate,
		GuildCreateButton,
		GuildCreateMarkSelect,
		GuildMine,
		GuildSearch,
		GuildSearchEnd,
		GuildMaster,
		GuildDiplomacy,
		GuildDiplomacyDate,
		GuildAction,
		GuildTime,
		GuildLimitTime,
		GuildChoiceAlliance,
		GuildChoiceAllianceMsg,
		GuildChoiceAllianceConfirm,
		GuildName,
		GuildMember,
		GuildDesc,
		GuildNotice,
		GuildJoin,
		GuildCancel,
		GuildLeave,
		GuildEditDesc,
		GuildEditNotice,
		GuildRequested,
		GuildJoined,
		GuildApprove,
		GuildRefuse,
		GuildForceOff,
		GuildMenuOpen,
		GuildResourceInfo,
		GuildDonate,
		GuildDonateInfo,
		GuildDonateBtn,
		GuildDonateResources,
		GuildAuthorityResign,
		GuildMasterMandate,
		GuildMarkBuy,
		GuildMarkBuyBtn,
		GuildMarkChange,
		GuildMarkChangeBtn,
		GuildDismantling,
		GuildNameChange,
		GuildBankruptcy,
		GuildMemberManager,
		GuildJoinReq,
		GuildInfo,
		GuildBlockUser,
		GuildJoinFlag,
		GuildMarkBuyCategory,
		GuildLastLogin,
		GuildInfoTitle,
		GuildInfoMyInfo,
		GuildInfoDonate,
		GuildInfoRank,
		GuildInfoScore,
		GuildInfoMember,
		GuildInfoCreateDate,
		GuildInfoDiplomacyBreak,
		GuildInfoDeclarationWar,
		GuildInfoAuthority,
		GuildInfoContribution,
		GuildInfoShrine,
		GuildActionPersonTitle,
		GuildActionPersonTip,
		GuildActionPersonInfoTitle,
		GuildActionAppointTitle,
		GuildActionAppointTip,
		GuildActionAppointInfoTitle,
		GuildActionManagerTitle,
		GuildActionManagerTip,
		GuildActionManagerInfoTitle,
		GuildActionPersonnelTitle,
		GuildActionPersonnelTip,
		GuildActionPersonnelInfoTitle,
		GuildActionDiplomacyTitle,
		GuildActionDiplomacyTipNone,
		GuildActionDiplomacyTip,
		GuildActionDiplomacyInfoTitle,
		GuildActionDiplomacyStart,
		GuildActionDiplomacyAlliance,
		GuildActionDiplomacyPeace,
		GuildActionDiplomacyWar,
		GuildActionDiplomacyDependency,
		GuildActionDonateTitle,
		GuildActionDonateTip,
		GuildActionDonateInfoTitle,
		GuildActionDonateDiaCount,
		GuildActionDonateLackVIPPoint,
		GuildActionTextLordName,
		GuildActionTextAuthority,
		GuildActionTextJoinDate,
		GuildActionTextContribution,
		GuildActionTextGuildName,
		GuildActionTextGuildRanking,
		GuildActionTextShrine,
		GuildActionTextMember,
		GuildActionTextRequestMembert,
		GuildActionTextInactiveMember,
		GuildAppointInfoTitle,
		GuildAppointInput,
		GuildAppointManager,
		GuildAppointBuilding,
		GuildAppointDiplomacy,
		GuildAppointPersonnel,
		GuildAppointDismissBtn,
		GuildAppointBtn,
		GuildDiplomacyRequest,
		GuildDiplomacyMessage,
		GuildDiplomacyMsgSend,
		GuildDiplomacyNoInfo,
		/// <summary>
		/// These are named after GuildDiplomacyStatus states but start with Neutral, add Hold and
		/// use another order, so neither the order nor the numbers follow that enum.
		/// </summary>
		GuildStatusNeutral,
		GuildStatusAlliance,
		GuildStatusPeace,
		GuildStatusWar,
		GuildStatusBankruptcy,
		GuildStatusArmistice,
		GuildStatusDependency,
		GuildStatusMaster,
		GuildStatusHold,
		GuildStatusMyGuild,
		GuildStateBlock,
		GuildStateWait,
		GuildStateRun,
		GuildStateBankruptcy,
		GuildDiplomacyAlliance,
		GuildDiplomacyPeace,
		GuildDiplomacyWar,
		GuildDiplomacyDependency,
		GuildDiplomacyMaster,
		/// <summary>
		/// These name the first eight GuildDiplomacyReqType requests, but GuildArmistice comes
		/// after GuildRenounceAnAlliance here, while Armistice is 4 there, before
		/// CancelPeaceTreaty. The offsets therefore match only up to Dependency.
		/// </summary>
		GuildAskAlliance,
		GuildDemandPeace,
		GuildDeclarationWar,
		GuildDependency,
		GuildCancelPeaceTreaty,
		GuildRenounceAnAlliance,
		GuildArmistice,
		GuildRequestIndependence,
		GuildInviteCancel,
		GuildJoinApprove,
		GuildJoinRefuse,
		GuildJoinState,
		GuildInvite,
		GuildSetAppoint,
		GuildSetMasterDelegate,
		GuildForceLeave,
		GuildAllMessage,
		GuildInviteTitle,
		GuildTaxCount,
		GuildReceiveTax,
		GuildHistory,
		GuildCreateHistory,
		GuildResourceState,
		GuildBuildingConstuct,
		GuildBuildingImmediate,
		GuildBuildingLack,
		GuildBuildingConstInfo,
		GuildBuildingActiveInfo,
		GuildBuildingActiveSet,
		GuildBuildingState,
		GuildBuildingConstucting,
		GuildShrineActivity,
		GuildShrineDeactivity,
		GuildShrineDesc,
		GuildShrineReset,
		GuildShrineCancel,
		GuildShrineActive,
		GuildShrineChangeCount,
		GuildShrineSetPeriod,
		GuildShrineDiscount,
		GuildBuildingContribute,
		GuildBuildingActivated,
		GuildBuildingLevelMark,
		GuildBuildingLackCondition,
		GuildBuildingLackContribution,
		GuildBuildingActivatedReset,
		GuildBuildCraneState,
		GuildBlockUserRegister,
		GuildBlockUserRegisterButton,
		GuildDonateCurResource,
		GuildDonateInput,
		GuildDonateResource,
		GuildDonateButton,
		GuildDonateLackButton,
		GuildDonateDailyLimit,
		GuildDonateDiaLimit,
		GuildDonateGetCon,

		/// <summary>
		/// ChatCommon to ChatCountry follow ChattingType Common to Country (0 to 3). ChatNotice has
		/// no ChattingType counterpart.
		/// </summary>
		ChatCommon,
		ChatKingdom,
		ChatGuild,
		ChatCountry,
		ChatNotice,

		ADRewardRecv,
		ADRewardWait,

		VIP_Title,

		Next,
		Before,
		Close,
		Go,
		Max,
		Agree,
		Progress,
		Invalid,
		Reward,
		Rewarded,
		Replay,
		Accept,
		Abandon,
		Again,
		Pause,
		Refuse,

		Buy,
		ListView,
		Exchange,
		Extend,
		Use,
		CashMarkKR,
		CashMarkUS,

		ItemInfo,
		UsingBuff,
		ItemCurrentCount,
		Diamond,
		Bonus,
		ItemCount,
		VIPPoint,
		UseBuffTitle,
		UseBuffSub,
		UsingSubscription,
		UseSubscriptionTitle,
		UseSubscriptionMsg,
		BuyExtension,
		BuyUseDate,
		BuyPeriod,
		BuyOK,
		BuyCancel,
		BuyMax,
		BuyDiscountApply,
		BuyDiscountTitle,
		BuyInfo,
		BuyRequire,
		BuyExtenstionDate,

		Recruit,
		RecruitCancel,
		HeroArmUnit,
		AllSetArmUnit,
		ReleaseArmUnit,
		OKArmUnit,
		Deployment,
		DeploymentCancel,
		HeroExplore,
		SkillTrans,
		ResAmount,
		ResWarehouse,
		ResPerHour,
		ResPerHourMark,
		ResIncrease,
		KingdomAddr,
		KingdomPoint,
		KingdomLord,
		KingdomLordName,
		KingdomTerrName,
		KingdomPrefer,
		KingdomWaitTime,
		KingdomGuild,
		KingdomRepute,
		KingdomState,
		KingdomResvilState,
		KingdomStateNormal,
		KingdomStateAbnormal,
		KingdomCrackNormal,
		KingdomCrackAbnormal,
		KingdomEmpty,
		KingdomActionConvoy,
		KingdomActionMoving,
		KingdomActionVisit,
		KingdomActionEmpty,
		KingdomActionBack,
		KingdomActionImmediate,
		KingdomActionImmediateEscape,
		KingdomActionActive,
		KingdomActionInactive,
		KingdomActionAction,
		KingdomActionIntercept,
		KingdomActionInfoCorps,
		KingdomActionInfoDetail,
		KingdomActionResource,
		KingdomActionHarvest,
		KingdomActionRecruit,
		KingdomCurrTerritory,
		KingdomPrimTerritory,
		KingdomPrimTerritoryCH,
		KingdomLandHero,
		KingdomLandManage,
		KingdomLandAbandon,
		KingdomTradeSendWait,
		KingdomTradeNextWait,
		KingdomTradeProcHour,
		KingdomTradeProcDayHour,
		KingdomAddress,
		/// <summary>
		/// QuestMain, QuestDaily and the four QuestCond members follow the first six QuestType
		/// members in order, Main 0 to Premium 5.
		/// </summary>
		QuestMain,
		QuestDaily,
		QuestCondNormal,
		QuestCondSocial,
		QuestCondCheck,
		QuestCondPremium,
		CompletedResearchItem,
		ResearchableItem,
		MsgSender,
		MsgReceiver,
		MsgGuild,
		MsgFamily,
		MsgTime,
		MsgTitle,
		MsgContents,
		MsgKeep,
		MsgDelete,
		MsgGift,
		MsgLog,
		MsgSelectAll,
		MsgRecvSelected,
		MsgDelSelected,
		MsgSend,
		MsgInquire,
		MsgHero,
		MsgDiplomacy,
		/// <summary>
		/// The MsgType members do not follow MessageImageType order. BattleWin comes before
		/// BattleDraw here, while MessageImageType has BattleDraw 0 and BattleWin 1.
		/// </summary>
		MsgTypeBattleWin,
		MsgTypeBattleDraw,
		MsgTypeBattleLose,
		MsgTypeResource,
		MsgTypeArmUnitTake,
		MsgTypeReputation,
		MsgTypeArmUnitLost,
		MsgTypeRelaxation,
		MsgTypeExplorerFail,
		MsgTypeTrade,
		MsgTypeConvoy,
		MsgTypeMoving,
		MsgTypeSettleSuccess,
		MsgTypeSettleFail,
		MsgTypeCrackDestroyed,
		MsgTypeScoutingFail,
		MsgTypeScoutingSuccess,
		MsgTypeDispatch,
		MsgTypeAllExplore,
		MsgTypeBattleGreatWin,
		MsgTypeBattleTacticalWin,
		MsgTypeBattleTacticalLose,
		MsgTypeBattleDisgracefulLose,
		MsgTypeShrineExploreResult,
		MsgTypeTerritoryReport,
		MsgTypeDailyReward,
		MsgTypeInfoPlunderResource,
		MsgTypeInfoBattleResult,
		MsgTypeInfoBooty,
		MsgTypeInfoResource,
		MsgTypeInfoTradeResource,
		MsgTypeInfoMovingResource,
		MsgTypeInfoGetResource,
		MsgTypeInfoArmUnit,
		MsgTypeInfoMovingArmUnit,
		MsgTypeInfoDispatchArmUnit,
		MsgTypeInfoGetArmUnit,
		MsgTypeInfoLostArmUnit,
		OptSound,
		OptSoundBGM,
		OptSoundEFM,
		OptVibrate,
		OptChatting,
		OptCommon,
		OptKingdom,
		OptGuild,
		OptCountry,
		OptFrame,
		OptFrameHigh,
		OptFrameMid,
		OptFrameLow,
		OptNotify,
		OptNotifyAlarm,
		OptNotifySound,
		OptNotifyVibrate,
		OptEffect,
		OptTouch,
		OptVoice,
		OptScene,
		OptAdMob,
		OptTerritoryName,
		OptID,
		OptPW,
		OptPWRE,
		OptGameID,
		OptKakaoID,
		OptNickName,
		OptEmail,
		OptCreateGameID,
		OptEditGameIDInfo,
		OptChangeGameID,
		OptGameLogout,
		OptGameLeave,
		OptGameLeaveOK,
		OptGameLeaveCancel,
		OptGameServer,
		OptChangeServer,
		OptChangeLanguage,
		OptPropChange,
		OptPropSave,
		OptFacebookID,
		OptFacebookLogin,
		OptFacebookLogout,
		OptFacebookInvite,
		OptThanks,
		OptShowThanks,
		OptShowProvision,
		ShrineTaxRate,
		ShrineTaxRateCurrent,
		ShrineTaxCollection,
		ShrineNotice,
		ShrineNoticeEdit,
		ShrinePromo,
		ShrinePromoEdit,
		ShrinePromoStart,
		ShrinePromoCancel,
		ShrinePromoExtend,
		KingdomInfo,
		KingdomInfoName,
		KingdomInfoAddr,
		KingdomInfoEmpty,
		KingdomInfoGarrison,
		KingdomInfoSettleLand,
		KingdomInfoSettleUser,
		TerritoryAbandon,
		NewStart,
		FamilyManager,
		FamilyContribution,
		FamilyRanking,
		FamilyRank,
		FamilyReceive,
		FamilyReg,
		FamilyRegister,
		FamilyWait,
		FamilyDelete,
		FamilyMessage,
		FamilyRegTip,
		FamilyRegTitle,
		FamilyRegRegister,
		FamilyRegApprove,
		FamilyRegRefuse,
		FamilyRegCancel,
		FamilyTitleVIP,
		FamilyTitleRanking,
		FamilyTitleLordName,
		FamilyTitleReputation,
		FamilyTitleAction,
		FamilyTitleContribution,
		FamilyTitleLastLogin,
		FamilyDummyProfileName,
		FamilyAlphaGo,
		TradeLordName,
		LastTradeGoldCount,
		DailyTradingCount,
		TradeKingdomAddr,
		TradeGuildName,
		TradePrefer,
		TradeCollectInputCount,
		TradeCollectChoice,
		TradeCollectCount,
		TradeCollect,
		TradeUnable,
		TradeGold,
		TradeProtectGold,
		MilitatyMovementAllKingdom,
		MilitatyMovementCurKingdom,
		MilitatyMovementActive,
		MilitatyMovementInactive,
		DispatchHeroCapture,
		DispatchReturnRequest,
		ChangeGreetingMessage,
		HeroNewSkillAllClose,
		HeroNewSkillNexCheck,
		ChattingBlock,
		ChattingBlockCancel,
		ChattingBlackList,
		ChattingInviteFamily,
		ChattingCancelFamily,
		ChattingGuildInfo,
		ChattingSendMessage,
		ChattingSendPrivate,
		ChattingInviteGuild,
		ChattingCancelGuild,
		ChattingBlockDate,
		ChattingBlockCancelinGroup,
		ChattingPrivateFrom,
		ChattingPrivateTo,
		ChattingPrivateNickNameInputTitle,
		KingdomGoodsCount,
		KingdomHeroCount,
		KingdomUnitCount,
		KingdomWallHitPoint,
		KingdomRename,
		KingdomShieldUse,
		KingdomShieldUsing,
		KingdomShieldRestrict,
		KingdomMapOpen,
		SortTitle,
		SortSubTitle,
		SortTerritory,
		SortKingdomAddr,
		SortWorldAddr,
		SortTerrName,
		SortCreateDate,
		SortHero,
		SortHeroRank,
		SortHeroLevel,
		SortHeroType,
		SortHeroAction,
		AllHeroExplore,
		ChangeCommander,
		AllHeroExploreList,
		AllHeroExploreInfo,
		AllExploreHeroCnt,
		AllExploreHeroLevelAvg,
		AllExploreFoodTotal,
		AllExploreTime,
		AllExploreBigCrack,
		AllExploreAttackTotal,
		AllExploreDefenceTotal,
		AllExploreConveyTotal,
		HeroSkillTransSelectHero,
		HeroSkillTransSuccessProb,
		HeroSkillTransPerfect,
		HeroSkillTransSuccess,
		HeroSkillTransFail,
		CastleArmyUnit,
		CastleResTitle,
		CastleResGold,
		CastleResIron,
		CastleResTrade,
		CastleResFood,
		CastleResWood,
		CastleResEtc,
		CastleMilTitle,
		/// <summary>
		/// Wizardry comes before Archery here, whereas ArmSectionType has Archery 2 and Wizardry 3.
		/// The Military members further down keep the ArmSectionType order but list both
		/// MilitarySpecialForce and MilitarySpecialForces, giving eight names for seven sections.
		/// </summary>
		CastleMilInfantry,
		CastleMilCavalry,
		CastleMilWizardry,
		CastleMilArchery,
		CastleMilSiegeUnit,
		CastleMilSpecialForces,
		CastleMilTransport,
		CastleMilEtc,
		LordAffairsInfo,
		LordGoldPerHour,
		LordFoodPerHour,
		LordWoodPerHour,
		LordIronPerHour,
		LordTradeGoodsPerDay,
		LordReduceBuildTime,
		LordReduceResearchTime,
		LordReduceArmDrillTime,
		LordReduceTradeTime,
		ResearchHide,
		ResearchShowActive,
		ResearchShowInactive,
		GuildBlockRegDate,
		GuildBlockRegisterer,
		GuildBlockDelete,
		CancelConstruction,
		CancelArmUnitDrill,
		CancelTechResearch,
		DownTechLevel,
		Effect,
		ReducePeriod,
		HeroCollectReward,
		HeroCollectRewardInfo,
		HeroRewardDia,
		HeroRewardReputation,
		HeroRewardOpenInfo,
		BattleLogSpeed,
		BattleLogStart,
		BattleLogRestart,
		ArmUnitDetail,
		ArmUnitWeapon,
		ArmUnitAtkType,
		ArmUnitHeavyDef,
		ArmUnitMagicDef,
		ShowLordInfo,
		CloseLordInfo,
		MilitaryBatchHero,
		MilitarySummaryUnit,
		MilitaryInfantry,
		MilitaryCavalry,
		MilitaryArchery,
		MilitaryWizardry,
		MilitarySiegeUnit,
		MilitarySpecialForce,
		MilitarySpecialForces,
		MilitaryTransport,
		HeroAttrTransmission,
		HeroAttrTransHeroInfo,
		HeroAttrTransHeroSelect,
		HeroAttrTransUnable,
		HeroAttrTransProcess,
		AllTrade,
		GameMenuTitle,
		GameMenuReset,
		GameMenuSave,
		ArmPresetSave,
		ArmPresetList,
		ArmPresetDelete,
		ArmPresetSelect,
		Free,
		KakaoInviteUser,
		RewardHeroGrade,
		RewardHeroMoreGrade,
		FacebookShare,
		MessageForward,
		MessageFwUser,
		MessageFwGuild,
		EventDetail,
		EventGo,
		EventNextEarthquake,
		EventNextDiaDouble,
		EventRunning,
		EventStart,
		EventEnd,
		EventFinish,
		EventWeek,
		FBShareDefault,
		FBShareHireHero,
		FBShareCollectHero,
		FBShareCreateGuild,
		FBShareVIPLevel,
		FBShareChapterClear,
		FBShareGetHeroine,
		FBShareButton,
		TitleAndValueFormat,
		TitleAndValueFormatWithLightYellow,
		HeroStatAppendFormat,
		ChatMessageFormat,
		ChatMessageKingdomFormat,
		ChatMessageGuildFormat,
		ChatPrivateMessageFormat,
		ChatPrivateMessageKingdomFormat,
		ChatPrivateMessageGuildFormat,
		ChatMessagePreviewFormat,
		ChatPrivateMessagePreviewFormat,
		CrackInfo,
		CrackWaitTime,
		CrackExitBtn,
		CrackLogTitle,
		CrackLogContents,

		MoveEast,
		MoveWest,
		Commander,
		KingdomActionUnitDetail,

		VNComment,
		HeroCommentWrite,
		HeroCommentTip,
		HeroCommentEdit,
		HeroCommentDelete,
		HeroCommentLike,
		HeroCommentReport,
		HeroCommentUserInfo,

		Select,
		Deselect,
		Unable,

		ItemInventroy,
		ViewItemStorage,
		NoEquipedItem,
		EquipState,
		ItemEffect,
		ItemNoAttr,
		/// <summary>
		/// ItemNoAttr and then Light, Fire, Water, Earth and Wind follow ItemAttribute NoAttribute
		/// 0 to Wind 5 in the same order.
		/// </summary>
		ItemAttrLight,
		ItemAttrFire,
		ItemAttrWater,
		ItemAttrEarth,
		ItemAttrWind,
		ItemEquip,
		ItemUnequip,
		ItemStorage,
		ItemSendHero,
		ItemUse,
		ItemDrop,
		ItemEnchant,
		ItemDecompose,
		ItemSelectDrop,
		ItemSelectDecompose,
		ItemSelectSendHero,
		ItemStorageExtend,
		ItemMngDrop,
		ItemMngDecompose,
		ItemMngSelectHero,
		ItemStorageStatus,
		ItemSort,
		EquipedItem,
		SendItemList,
		SortItemDate,
		SortItemType,
		HeroItem,
		ItemEnchantResource,
		ItemEnchantNormal,
		ItemEnchantSpecial,
		ItemEnchantRate,
		HeroCardProfileBtn,
		HeroCardInventoryBtn,
		HeroItemProfileNewMark,
		/// <summary>
		/// These thirteen names repeat VIPBuffEffectType 0 to 13 in order, without HideChattingAd
		/// (10). From IncreasingHeroDril on, each position is one behind its VIP number.
		/// </summary>
		PlusHeroExpPoint,
		PlusTempleHeroProbability,
		PlusTempleHeroCount,
		IncreasingResCountPerHour,
		PlusTradeGoodsPrice,
		IncreasingTradeGoodsPrice,
		PlusConstructionLineCount,
		PlusTechResearchLineCount,
		PlusArmUnitDrillLineCount,
		PlusDailyQuestCount,
		IncreasingHeroDril,
		PlusFamilyRequestCount,
		PlusItemEnchantProbability,
		CoffeeADNextNotice,
		CoffeeADDetail,
		CoffeeADStart,
		KingdomTerrNameShort,
		KingdomAddrShort,
		HeroStateLord,
		HeroStateStandBy,
		HeroStateMove,
		HeroStateAttack,
		HeroStateConvey,
		HeroStateDispatch,
		HeroStateLostBase,
		HeroStateCapture,
		HeroStateExploration,
		HeroStateScouting,
		HeroStateSettlement,
		HeroStateShrineExploreReady,
		HeroStateShrineExplore,
		HeroStateTraining,
		HeroAllTerritory,
		HeroOrderWithTerrOrder,
		SendResourceMax,
		PartyMembers,
		ExploreLeader,
		SelectLeader,
		ChangeLeader,
		SelectExplore,
		UnableExplore,
		CancelExplore,
		CancelSelection,
		PreapareingToExplore,
		Exploring,
		ExploreResult,
		ExploreMembers,
		ExploreDiscoverableReward,
		RemoveSelectMember,
		SendExploreInvitation,
		InviteSelectedFamily,
		InviteAllFamily,
		SelectHero,
		SelectedHero,
		SendHero,
		ShrineExpRewardEssence,
		ShrineExpRewardItem,
		CallHellArmUnitAllShrine,
		AddrWorld,
		AddrKingdom,
		AddrTerritory,
		UnableGo,
		DiaDouble,
		DiaDoubleDesc,
		DiaDoubleDescWithBonus,
		MilitaryInfo,
		MilitaryCorps,
		QuestRewardNameFormat,
		ArmUnitType,
		HeroName,
		HeroState,
		HeroHeal,
		PreferredPosition,
		HeroRetainedFormation,
		/// <summary>
		/// FormationNoFormation to FormationDelivery follow HeroFormation NoFormation 0 to Delivery
		/// 9 in the same order. HeroFormation's Siege and RandomEnemy have no match here.
		/// </summary>
		FormationNoFormation,
		FormationWedge,
		FormationLure,
		FormationCross,
		FormationWing,
		FormationMallet,
		FormationSniper,
		FormationQuick,
		FormationGuard,
		FormationDelivery,
		/// <summary>
		/// Same order as HeroLikePosition, Spearhead 0 to Back 3.
		/// </summary>
		PositionSpearhead,
		PositionFront,
		PositionMiddle,
		PositionBack,
		/// <summary>
		/// Same order as RegionType, NorthWest 0 to SouthEast 3.
		/// </summary>
		NorthWest,
		NorthEast,
		SouthWest,
		SouthEast,
		HeroLead,
		HeroPolitics,
		/// <summary>
		/// HeroBuildingDomestic is five members after HeroLordDomesticBuff here, which matches
		/// HeroSkillType's HeroBuildingDomesticBuff = 5. The members in the 3 and 4 positions have
		/// no HeroSkillType value, since that enum skips 3 and 4.
		/// </summary>
		HeroLordDomesticBuff,
		HeroCommanderBuff,
		HeroOwnPassive,
		HeroCollaboPassive,
		HeroOwnActive,
		HeroBuildingDomestic,
		CreateCorps,
		EditCorps,
		SetCorps,
		ChangeCorpsCommander,
		SelectCorpsFlag,
		ChangeCorpsFlag,
		SelectCorpsHero,
		SelectFormation,
		DescFormation,
		RandomSelect,
		NotBelongCorps,
		CorpsName,
		CorpsHeroAssign,
		CorpsHeroDismiss,
		HeroPenNameFormat,
		SetHero,
		ChangeHero,
		ChangeLord,
		ChangeHead,
		ReleaseAll,
		DeployedHero,
		DeployEffect,
		PatrolBuilding,
		ReportVilResource,
		DailyVilResource,
		ArmUnitCount,
		BuildingName,
		VisitBuilding,
		DeployBuilding,
		VNYear,
		VNMonth,
		ActionLord,
		ActionLordBtn,
		SelectActionLord,
		CorpsHero,
		FormationAtkSiege,
		FormationDefSiege,
		FormationDestroy,
		FormationAtk,
		FormationDef,
		ChangePatrolHero,
		ScheduledReport,
		ReportUpdateTime,
		PatrolReport,
		BuildingReport,
		ReportSubInfo,
		TradeUpdateTime,
		TempleUpdateTime,
		TrainingUpdateTime,
		ShieldExpireTime,
		ConstructUpdateTime,
		ArmUnitUpdateTime,
		TechUpdateTime,
		TempleGoTitle,
		TempleGoBtn,
		ReadyPatrol,
		ReadyDeploy,
		PreparePatrol,
		NormalRes,
		SpecialRes,
		SellHero,
		LandTerritory,
		LandShrine,
		LandResVillage,
		LandAbandonTerr,
		CorpsAvgLevel,
		CorpsHeroCount,
		ReuseItem,
		GuildShrineCount,
		GuildShrineCountOver,
		ActiveCorps,
		TradeQuickSale,
		ExtintTime,
		RunOutLord,
		AbandonTerritoryState,
		AttackLimitCount,
		HeroCollectComplete,
		HeroCollectIncomplete,
		HeroCollectPoint,
		HeroCollectState,
		HeroCollectFinish,

		RemoveCorps,
		ReportReadyHero,
		ReportDeploy,
		ReportPatrol,
		ReportAttack,
		ReportTraining,
		ReportSTraining,
		DoBuild,
		DoingBuild,
		UnableBuild,

		TrainingExpTrans,
		TrainingSkillTrans,
		TrainingCardUp,
		TrainingCenter,
		LevelFormat,
		TransExpPoint,
		FeedReportBuilding,
		FeedReportPatrol,
		FeedReportGift,
		FeedReportCntFormat,
		FeedReportCntFormat2,
		ChangeQuest,
		GuildTogetherness,
		GuildQuestMember,
		GuildQuestTrade,
		GuildQuestArmUnit,
		GuildQuestDailyQuest,
		GuildQuestCrack,
		GuildQuestBigCrack,
		GuildQuestShrine,
		GuildQuestVillage,
		GuildQuestNoTarget,
		GuildQuestScout,
		GuildQuestAlliance,
		GuildQuestPeace,
		GuildQuestWar,
		GuildQuestArmistice,
		GuildQuestDiamond,
		GuildQuestGold,
		GuildQuestWater,
		GuildQuestFire,
		GuildQuestLight,
		GuildQuestWind,
		GuildQuestEarth,
		GuildQuestMemeberContribution,
		GuildQuestMemeberContribution2,
		GuildMemberContribution,
		TrainingRefresh,
		SpecialTraining,
		CancelSpecialTraining,
		AreaMerge_ActionCancle,
		Back,
		CastleChange,
		ShirneChange,
		CastleMilitary,
		CastleResearch,
		ChangeShrineManager,
		CityInfoHeroLabel009,
		CityInfoHeroLabel016,
		FormationAmbushAttack,
		FormationAmbushDefence,
		FormationHiddenAttack,
		FormationHiddenDefence,
		FormationTwinDragon,
		FormationWildBeast,
		FormationGrandMaster,
		FormationGodOfWar,
		GuildBuildingActivatedState,
		GuildBuildingAbleActiveState,
		KingdomAddOwner,
		KingdomAddLord,
		LordAppointment,
		LordHiring,
		LordActivated,
		LordResource,
		LordMilitary,
		MsgSendTo,
		StartExplore,
		NeedExploreLeader,
		VisitTerritoryInfo,
		/// <summary>
		/// Last member, so a new string added after it leaves every existing value unchanged.
		/// </summary>
		VisitTerritoryMain,
	}

	/// <summary>
	/// State is 0 to Setting 3, and Count is 4.
	/// </summary>
	public enum CastleInfoType
	{
		None = -1,
		State,
		BuildingHero,
		LordInfo,
		Setting,
		Count
	}

	/// <summary>
	/// Five members numbered 0 to 4 in list order, and Count is 5.
	/// </summary>
	public enum ChattingChannel
	{
		None = -1,
		C,		// Common
		K,		// Kingdom
		G,		// Guild
		P,		// Private
		F,		// Family
		Count
	}

	/// <summary>
	/// Notice 0 to BigCrack_Broken 13 are implicit, and 14 to 19 are unused. The diplomacy block
	/// AskAlliance 20 to GuildDonate 30 is each GuildDiplomacyReqType value plus 20; for example,
	/// Armistice 4 becomes 24 and Donate 10 becomes 30. WorldMap follows ActionCheck 100 and is
	/// 101.
	/// </summary>
	public enum ChattingMessageClass
	{
		None = -1,
		Notice,
		User,
		Battle_Territory,
		Battle_MilitaryGarrison,
		Shrine_Attack_Start,
		Shrine_Attack_Back,
		Shrine_Win_Defense,
		Shrine_Win_NPC,
		Shrine_Win_Attack,
		Settle_Start,
		Settle_Back,
		Settle_Success,
		BigCrack,
		BigCrack_Broken,
		AskAlliance = 20,			// 동맹 요청
		DemandPeace = 21,			// 종전 요구
		DeclarationWar = 22,		// 선전 포고
		Dependency = 23,			// 속국 요청
		Armistice = 24,				// 정전 제안
		CancelPeaceTreaty = 25,		// 종전 협정 파기
		RenounceAnAlliance = 26,	// 동맹 파기
		RequestIndependence = 27,   // 독립 요청
		GuildBankruptcy = 28,		// 길드 파산
		GuildBlockUser = 29,		// 길드 가입금지
		GuildDonate = 30,			// 길드 기부
		ActionCheck = 100,
		WorldMap,
	}

	/// <summary>
	/// New is 0 and Old is 1. MessageState puts Listed between them, so Old is 2 there.
	/// </summary>
	public enum ChattingMessageState
	{
		None = -1,
		New,
		Old,
	}

	/// <summary>
	/// Common to Country (0 to 3) match ChattingType. Personal 4 and TimeSplit 5 extend the list,
	/// so Count is 6 here but 4 in ChattingType. The written Common = 0 equals what implicit
	/// numbering would give.
	/// </summary>
	public enum ChattingMessageType
	{
		None = -1,
		Common = 0, 
		Kingdom,    
		Guild,      
		Country,	
		Personal,
		TimeSplit,
		Count
	}

	/// <summary>
	/// Common 0 is the only real member, and Count is 1.
	/// </summary>
	public enum ChattingPrivateType
	{
		None = -1,
		Common,
		Count
	}

	public enum ChattingType
	{
		None = -1,
		Common,
		Kingdom,
		Guild,
		Country,
		Count
	}

	/// <summary>
	/// HeroGradeCollect 0 is the only real member, so an unset field already holds it.
	/// </summary>
	public enum CollectType
	{
		None = -1,
		HeroGradeCollect,
	}

	/// <summary>
	/// HeroLevel 0 and Collect 1, with Count 2.
	/// </summary>
	public enum CollectionType
	{
		None = -1,
		HeroLevel,
		Collect,
		Count
	}

	/// <summary>
	/// HeroExplore is 0, Build 1, Research 2 and UnitDrill 3, with no Count member.
	/// </summary>
	public enum CommmonPopupEffectType
	{
		None = -1,
		HeroExplore,
		Build,
		Research,
		UnitDrill
	}

	/// <summary>
	/// No member is 0, so a default value has no name, and 3 to 10 are unnamed as well. Maintenance
	/// 1 matches ServerState, but Earthquake is 2 here and 10 there, so values from the two enums
	/// cannot be compared as integers.
	/// </summary>
	public enum CommonState
	{
		// Maintenance : 점검
		Maintenance = 1,

		// Earthquake : 지진
		Earthquake = 2,

		// Banned User
		BannedUserTemporary = 11,
		BannedUserPermanent = 12,
	}

	/// <summary>
	/// Building 0, Research 1 and ArmUnitDrill 2 line up with QuickTaskType Build, Tech and
	/// ArmUnit. HeroAction 3 has no quick-task counterpart, and Count is 4.
	/// </summary>
	public enum CompleteType
	{
		None = -1,
		Building,
		Research,
		ArmUnitDrill,
		HeroAction,
		Count,
	}

	/// <summary>
	/// Corp 0, Hero 1 and Count 2.
	/// </summary>
	public enum CorpsCreatePopupType
	{
		None = -1,
		Corp,
		Hero,
		Count
	}

	/// <summary>
	/// There is no None member, so Default 0 is also the C# default.
	/// </summary>
	public enum CustomerMessagePopupType
	{
		Default,
		VNovel,
		Guest,
	}

	/// <summary>
	/// Normal 0 is the default, Merchant is 1 and AllComplete is 2.
	/// </summary>
	public enum DailyQuestType
	{
		None = -1,
		Normal,
		Merchant,
		AllComplete,
	}

	/// <summary>
	/// Three orderings numbered 0 to 2, and the default is YMD.
	/// </summary>
	public enum DateFormatType
	{
		None = -1,
		YMD,
		DMY,
		MDY,
	}

	/// <summary>
	/// Date 0 to ShortDateTime 4, with no Count.
	/// </summary>
	public enum DateFormatUIType
	{
		None = -1,
		Date,
		Time,
		DateTime,
		ShortDate,
		ShortDateTime,
	}

	/// <summary>
	/// Notice 0 and Promotion 1, with Count 2.
	/// </summary>
	public enum DelphiInfoType
	{
		None = -1,
		Notice,
		Promotion,
		Count,
	}

	/// <summary>
	/// Starts like BuildState with None 0 and Enable 1, then Setted 2.
	/// </summary>
	public enum DeployState
	{
		None = 0,
		Enable,
		Setted,
	}

	/// <summary>
	/// TradeList 0 to Community 3, with Count 4.
	/// </summary>
	public enum DiplomacyType
	{
		None = -1,
		TradeList,
		TradePromo,
		Family,
		Community,
		Count
	}

	/// <summary>
	/// MapCloudEffect 0 to ExploreEffect 8, with Count 9.
	/// </summary>
	public enum EffectType
	{
		None = -1,
		MapCloudEffect,
		MapRealCloudEffect,
		MapBirdEffect,
		CommonRewardEffect,
		InstantMessageEffect,
		ShineEffect,
		BackShineEffect,
		CommonPopupEffect,
		ExploreEffect,
		Count
	}

	// indices mean event periods in order of day of week
	public enum EventSeasonType
	{
		None = -1,
		/// <summary>
		/// None is -1, so the default value 0 is Spring. Bonus (4) comes after the four seasons.
		/// </summary>
		Spring,
		Summer,
		Fall,
		Winter,
		Bonus,
	}

	/// <summary>
	/// Weekly 0 is the default, Purchase is 1 and TimeLimit is 2.
	/// </summary>
	public enum EventType
	{
		None = -1,
		Weekly,
		Purchase,
		TimeLimit
	}

	/// <summary>
	/// Ready 0 and Exploring 1 are implicit, then Compelte jumps to 10 and Clear to 99, leaving 2
	/// to 9 unnamed. A status &gt;= Compelte comparison therefore also matches Clear.
	/// </summary>
	public enum ExplorationStatus
	{
		None = -1,
		Ready,
		Exploring,
		Compelte = 10,
		Clear = 99,
	}

	/// <summary>
	/// There is no None member, so InviteSuccess 0 is the default. The nine failure codes follow
	/// from 1 to 9 in list order.
	/// </summary>
	public enum ExploreInviteResCode
	{
		InviteSuccess,
		ShrineInspect,
		BeginnerCannotInvite,
		TargetIsBeginner,
		AlreadyInvited,
		ExploreStarted,
		ExploreRestartCooltime,
		AlreadyParticipation,
		InviteCooltime,
		FullMemeber,
	}

	/// <summary>
	/// InviteAllFamily is 0 and InviteSelectedFamily 1. ButtonStringType lists the same pair in the
	/// reverse order.
	/// </summary>
	public enum ExploreInviteTargetType
	{
		InviteAllFamily,
		InviteSelectedFamily,
	}

	/// <summary>
	/// HireHero 0 to GetHeroine 5. ButtonStringType lists six share strings in this order right
	/// after FBShareDefault.
	/// </summary>
	public enum FacebookShareType
	{
		None = -1,
		HireHero,
		CollectHero,
		CreateGuild,
		LevelupVIP,
		MainQuest,
		GetHeroine
	}

	/// <summary>
	/// FamilyReg 0, with Count 1.
	/// </summary>
	public enum FamilyRegType
	{
		None = -1,
		FamilyReg,
		Count
	}

	/// <summary>
	/// Success 0 and FamilyNoInfo 1 have the same numbers in FamilyRequestResultCode, which adds
	/// four failures from 2 to 5.
	/// </summary>
	public enum FamilyRequestCancelResultCode
	{
		Success,
		FamilyNoInfo,
	}

	public enum FamilyRequestResultCode
	{
		Success,
		FamilyNoInfo,
		FamilyFull,
		FamilyAlreadyJoin,
		FamilyAlreadyReq,
		FamilyReqMySelf,
	}

	/// <summary>
	/// Wait 0 is the default and Family is 1.
	/// </summary>
	public enum FamilyState
	{
		None = -1,
		Wait,
		Family
	}

	/// <summary>
	/// FamilyList 0 and FamilyRegister 1, with Count 2.
	/// </summary>
	public enum FamilyType
	{
		None = -1,
		FamilyList,
		FamilyRegister,
		Count
	}

	/// <summary>
	/// Every value is written out from None 0 to Deploy 7, so the written numbers, not the order,
	/// fix each value, and None is the default.
	/// </summary>
	public enum FeedbackType
	{
		None = 0,
		CrackAttack = 1,
		BigCrackAttack = 2,
		VilAttack = 3,
		Scout = 4,
		Patrol = 5,
		Action = 6,
		Deploy = 7
	}

	/// <summary>
	/// FlagUI 0 to MarkColor 3, with Count 4.
	/// </summary>
	public enum FlagCreateType
	{
		None = -1,
		FlagUI,
		FlagColor,
		MarkUI,
		MarkColor,
		Count
	}

	/// <summary>
	/// LandSearch 0 is the only member.
	/// </summary>
	public enum FuncType
	{
		LandSearch = 0
	}

	/// <summary>
	/// Territory 0, Shrine 1, Kingdom 2 and World 3, with Count 4.
	/// </summary>
	public enum GameMenuMngPopupType
	{
		None = -1,
		Territory,
		Shrine,
		Kingdom,
		World,
		Count
	}

	/// <summary>
	/// Game 0 to Customer 3, with Count 4.
	/// </summary>
	public enum GameOptionType
	{
		None = -1,
		Game,
		Profile,
		MenuMng,
		Customer,
		Count
	}

	/// <summary>
	/// BGM_KingdomWorldScene 0 to EFM_Action_NewHero 13 in list order, and Count is 14. The suffix
	/// in EFM_Sound_02 is not its value, which is 8.
	/// </summary>
	public enum GlobalSound
	{
		None = -1,
		BGM_KingdomWorldScene,
		EFM_ButtonNormal,
		EFM_PopupNormal,
		EFM_TypingNormal,
		EFM_Action_Normal,
		EFM_Action_Attack,
		EFM_Action_Crack,
		EFM_Action_Exploration,
		EFM_Sound_02,
		EFM_Action_HealHero,
		EFM_PopupClose,
		EFM_NPC_PreferUP,
		EFM_NPC_PreferDown,
		EFM_Action_NewHero,
		Count
	}

	/// <summary>
	/// Numbering is written by hand from 1, so the default 0 has no name. Person 1 to Building 6
	/// equal GuildManageType's values, and JoinRequest 7 to DonateInfo 15 extend past it.
	/// </summary>
	public enum GuildActionType
	{
		None = -1,
		Person = 1,
		Manager = 2,
		Appoint = 3,
		Personnel = 4,
		Diplomacy = 5,
		Building = 6,
		JoinRequest = 7,
		Member = 8,
		MasterDelegate = 9,
		Leave = 10,
		NameChange = 11,
		MarkChange = 12,
		Delete = 13,
		MarkBuy = 14,
		DonateInfo = 15,
	}

	/// <summary>
	/// Normal 0 is the only member.
	/// </summary>
	public enum GuildAuthority
	{
		Normal = 0,
	}

	/// <summary>
	/// Manager 0, Building 1, Diplomacy 2 and Personnel 3. GuildManageType uses another order, with
	/// Manager 2, Personnel 4, Diplomacy 5 and Building 6.
	/// </summary>
	public enum GuildAuthorityType
	{
		None = -1,
		Manager,		// 길드 경영 권한
		Building,		// 길드 건축 권한
		Diplomacy,		// 길드 외교 권한
		Personnel,		// 길드 인사 권한
	}

	/// <summary>
	/// Common 0, with Count 1.
	/// </summary>
	public enum GuildBlockUserPopupType
	{
		None = -1,
		Common,
		Count
	}

	/// <summary>
	/// Numbers are written in two ranges: 0 to 4 for guild-wide effects and 100 to 132 for
	/// facilities, which leaves 5 to 99 unnamed. Names overlap with BuffEffectType but the values
	/// do not; ReducingDrillTime is 107 here and 14 there.
	/// </summary>
	public enum GuildBuffEffectType
	{
		None = -1,

		//--------------------------------------------------------------
		// 길드 효과
		//--------------------------------------------------------------
		// 길드원 수
		PlusGuildMemberCount = 0,				// 길드원 추가 수용량
		PlusDailyDonationCount = 1,				// 일일 길드 기부 가능 수
		PlusBlockUserCount = 2,					// 길드원 가입 금지 추가 수		

		ReducingGuildBuildingTime = 3,			// 길드 건설 시간 단축

		PlusGuildConstructionLineCount = 4,		// 길드 건설 라인 추가


		//--------------------------------------------------------------
		// 길드 시설 효과.
		//--------------------------------------------------------------
		// 자원 획득 
		IncreasingResCountPerHour = 100,		// 각 자원별 시간당 자원 획득량 증가

		IncreasingResGold = 101,				// 금 생산		
		IncreasingResFood = 102,				// 식량 생산
		IncreasingResWood = 103,				// 목재 생산
		IncreasingResIron = 104,				// 철광석 생산

		IncreasingTradeGoods = 105,				// 교역품 생산

		IncreasingResStorage = 106,				// 자원 저장 창고 용량

		//--------------------------------------------------------------
		// 연구 시설 효과.
		//--------------------------------------------------------------
		// 시간 단축
		ReducingDrillTime = 107,				// 신병 훈련 시간 단축
		ReducingResearchTime = 108,				// 기술 연구 시간 단축
		ReducingBuildingTime = 109,				// 시설 건축 시간 단축
		IncreasingMovingPoint = 110,			// 이동 속도 증가

		IncreasingTerritoryWallHitPoint = 111,	// 성벽 내구도 증가
		IncreasingArmUnitDrillResIncRate = 112,	// 병종 모병비용
		IncreasingBigCrackProbability = 113,	// 대균열 등장 확률


		//--------------------------------------------------------------
		// 군사 시설 효과.
		//--------------------------------------------------------------
		PlusArmUnitDrillLineCount = 114,		// 병영 모병 라인 추가
		/// <summary>
		/// Three line-count effects run consecutively from 114 to 116, in the order drill,
		/// research, construction.
		/// </summary>
		PlusTechResearchLineCount = 115,		// 혜안의 전당
		PlusConstructionLineCount = 116,		// 시설 건축 라인 추가

		ReducingShrineActionInterval = 117,		// 성지 행동 가능 시간 단축
		ReducingTradingTime = 118,				// 교역 소요 시간 감소
		IncreasingAllianceTradeGoodsPrice = 119,// 동맹 교역 추가분



		//--------------------------------------------------------
		// 특수 효과		
		ReducingExplorationTime = 120,			// 탐색 소요 시간 감소
		IncreasingTempleHeroCount = 121,		// 주점에 등장하는 인구 최대 수
		ReducingTempleHeroUpdateInterval = 122,	// 주점 업데이트 주기 짧게
		ReducingBattleReqFood = 123,			// 전투 참여 시 요구 식량량 감소
		ReducingDimMovementTime = 124,			// 차원 이동 시간 감소

		IncreasingATKPoint = 125,				// 주둔지 NPC 병력 공격력
		IncreasingHitPoint = 126,				// 주둔지 NPC 병력 체력

		PlusBattleAttackGroupCount = 127,		// 전투 시 그룹 공격 수 증가량
		PlusIntelligencePoint = 128,			// 정보력

		IncreasingHeroExpPoint = 129,			// 영웅 경험치 증가
		PlusNoneDiplomacyReputationPoint = 130,	// 외교 관계 없는 길드 축하포인트 추가

		InvalidityNoneDiplomacyReputationPoint = 131,	// 외교 관계 없는 길드 축하포인트 무효화
		ReducingGuildDiplomacyReqInterval = 132,	// 외교 신청 가능 시간 단축

		// End
	}

	/// <summary>
	/// Active 0, SetPeriod 1 and ShrineCountChange 2.
	/// </summary>
	public enum GuildBuildingActiveType
	{
		None = -1,
		Active,	            // 활성화
		SetPeriod,				// 기간 설정
		ShrineCountChange,			// 사원 수
	}

	/// <summary>
	/// Passive 0, Active 1 and Shrine 2. Each is one below the same name in GuildBuildingMngType,
	/// where State takes 0.
	/// </summary>
	public enum GuildBuildingCategory
	{
		None = -1,
		Passive,				// 수동 건물
		Active,						// 능동 건물
		Shrine,						// 사원
	}

	/// <summary>
	/// State takes 0, which pushes the building kinds to 1 to 3, and Count is 4.
	/// </summary>
	public enum GuildBuildingMngType
	{
		None = -1,
		State,				// 시설 상태
		Passive,			// 활성 건물 설정
		Active,						// 비활성 건물 설정
		Shrine,						// 사원 설정
		Count,
	}

	/// <summary>
	/// State 0 and Active 1, with Count 2.
	/// </summary>
	public enum GuildBuildingPopupType
	{
		None = -1,
		State,
		Active,
		Count,
	}
	
	public enum GuildBuildingStatus
	{
		None = -1,
		Building,
		Completed,
	}

	/// <summary>
	/// AskAlliance 0 to Donate 10 in list order, with no Count. ChattingMessageClass holds the same
	/// eleven kinds at these values plus 20.
	/// </summary>
	public enum GuildDiplomacyReqType
	{
		None = -1,
		AskAlliance,		// 동맹 요청
		DemandPeace,		// 종전 요구
		DeclarationWar,		// 선전 포고
		Dependency,			// 속국 요청
		Armistice,			// 정전 제안
		CancelPeaceTreaty,	// 종전 협정 파기
		RenounceAnAlliance,	// 동맹 파기
		RequestIndependence,// 독립 요청
		Bankruptcy,			// 길드 파산
		BlockUser,			// 길드원 가입금지
		Donate,				// 기부

	}

	/// <summary>
	/// Alliance 0 to Bankruptcy 5 are implicit. MyGuild 100, Master 101 and Stop 102 are written
	/// out, so 6 to 99 are unnamed and Alliance is the default.
	/// </summary>
	public enum GuildDiplomacyStatus
	{
		None = -1,
		Alliance,		// 동맹
		Peace,			// 종전
		War,			// 전쟁
		Dependency,		// 속국
		Armistice,		// 정전
		Bankruptcy,		// 길드 파산
		MyGuild = 100,		// 자신이 속한 길드
		Master = 101,		// 지배적 우위
		Stop = 102,			// 아직 결정 유보
	}

	/// <summary>
	/// GuildList 0 to Dependency 3, with Count 4.
	/// </summary>
	public enum GuildDiplomacyType
	{
		None = -1,
		GuildList,				// 길드 리스트
		Embassy,				// 대사관 팝업 길드 리스트
		Diplomacy,				// 외교 
		Dependency,				// 속국화
		Count,
	}

	/// <summary>
	/// None is 0 and the default. The eleven error kinds run from NoGuild 1 to NoTarget 11.
	/// </summary>
	public enum GuildErrorType
	{
		None,
		NoGuild,
		NoAuth,
		LackResource,
		LackConstCondition,
		ExceedActiveCount,
		ExceedActiveMaxCount,
		ShrineCountExceed,
		AlreadyStartConstrunction,
		LackMaxLevel,
		LackGuildPoint,
		NoTarget,
	}

	/// <summary>
	/// GuildInfo 0 and Diplomacy 1, with Count 2.
	/// </summary>
	public enum GuildInfoType
	{
		None = -1,
		GuildInfo,				// 길드 정보
		Diplomacy,				// 외교
		Count,
	}

	/// <summary>
	/// Success 0 is the default, and the two dismiss codes are 1 and 2.
	/// </summary>
	public enum GuildInviteCancelResCode
	{
		Success,
		DismissRequestedTeam,
		DismissRequestedPlayer,
	}

	/// <summary>
	/// Success 0 and Error 1 come first, and the specific failures run from
	/// DismissRequestedGuildMaster 2 to WrongTeam 8.
	/// </summary>
	public enum GuildInviteMemberResCode
	{
		Success,
		Error,
		DismissRequestedGuildMaster,
		ReqSent,
		AlreadyJoin,
		AlreadyMember,
		MyBankruptcy,
		TargetBankruptcy,
		WrongTeam,
	}

	/// <summary>
	/// GuildInvite 0, with Count 1.
	/// </summary>
	public enum GuildInviteType
	{
		None = -1,
		GuildInvite,			// 길드 초대
		Count,
	}

	/// <summary>
	/// Requested 0 is the default and Joined is 1.
	/// </summary>
	public enum GuildJoinState
	{
		None = -1,
		Requested,
		Joined,
	}

	/// <summary>
	/// GuildList 0 to GuildManage 5, with Count 6.
	/// </summary>
	public enum GuildListType
	{
		None = -1,
		GuildList,				// 리스트
		GuildInvite,			// 길드 초대
		GuildInfo,				// 길드 소개
		GuildMember,			// 길드원
		GuildStatus,			// 길드 현황
		GuildManage,			// 길드 관리
		Count,
	}

	/// <summary>
	/// Numbered by hand from 1 like GuildActionType, whose first six members have the same values,
	/// and no member has 0.
	/// </summary>
	public enum GuildManageType
	{
		None = -1,
		Person = 1,					// 담당자
		Manager = 2,				// 경영
		Appoint = 3,				// 임명
		Personnel = 4,				// 인사
		Diplomacy = 5,				// 외교
		Building = 6,				// 건축
	}

	/// <summary>
	/// GuildInfo 0 is the default and GuildDiplomacyPopup is 1.
	/// </summary>
	public enum GuildMarkStyle
	{
		None = -1,
		GuildInfo,          // 길드 정보
		GuildDiplomacyPopup	// 외교 팝업
	}

	/// <summary>
	/// New 0 to Finish 3 match ShrineQuestProgressType but not QuestProgressType. That enum puts
	/// Abandon at 2, so its Reward is 3 and its Finish 4. EndMission is written as 99, which leaves
	/// 4 to 98 unnamed.
	/// </summary>
	public enum GuildQuestProgressType
	{
		None = -1,
		New = 0,	// 신규
		Ordered,	// 수주 
		Reward,		// 보상
		Finish,		// 종료
		EndMission = 99,// 미션 종료 ( 아이템)
	}

	/// <summary>
	/// Water 2 to Earth 6 have the same numbers in MessageItemBootyType, but 0 and 1 differ there
	/// (Reputation and Dia). ItemEnchantResourceType orders the five elements differently, as Fire
	/// 0, Light 1, Water 2, Wind 3 and Earth 4.
	/// </summary>
	public enum GuildResourceType
	{
		None = -1,
		Diamond,	//다이아
		Gold,		//금
		Water,		//물
		Fire,		//불
		Light,		//빛
		Wind,		//바람
		Earth,		//땅
	}

	/// <summary>
	/// Quest 0 to DeathNote 4, with no Count.
	/// </summary>
	public enum GuildStatusType
	{
		None = -1,
		Quest,			// 길드 퀘스트
		Resource,       // 길드 자원
		Diplomacy,      // 길드 외교
		Building,       // 길드 시설
		DeathNote      // 블록 유저
	}

	/// <summary>
	/// Commander 0 is written out and is the default, and Member is 1.
	/// </summary>
	public enum HellgateHeroMngType
	{
		Commander = 0, 
		Member
	}

	/// <summary>
	/// State 0 to Explore 2, with Count 3.
	/// </summary>
	public enum HellgateInfoType
	{
		None = -1,
		State,
		Quest,
		Explore,
		Count
	}

	/// <summary>
	/// Hero 0, HeroAndCorps 1 and HeroOnly 2.
	/// </summary>
	public enum HeroActionListType
	{
		None = -1,
		Hero,
		HeroAndCorps,
		HeroOnly
	}

	/// <summary>
	/// MultiSelect 0 is the default, not OneSelect.
	/// </summary>
	public enum HeroActionSelectionType
	{
		None = -1,
		MultiSelect,
		OneSelect,
	}

	/// <summary>
	/// Management 0 to Dispatched 2, with Count 3.
	/// </summary>
	public enum HeroActionType
	{
		None = -1,
		Management,
		Dispatching,
		Dispatched,
		Count,
	}

	/// <summary>
	/// SelectHero 0, SelectProperty 1 and TransProperty 2, with Count 3.
	/// </summary>
	public enum HeroAttrTransPopupType
	{
		None = -1,
		SelectHero,
		SelectProperty,
		TransProperty,
		Count,
	}

	/// <summary>
	/// Random 0 is the default, SelectOne is 1 and SelectBoth is 2.
	/// </summary>
	public enum HeroAttrTransType
	{
		None = -1,
		Random,				
		SelectOne,	
		SelectBoth,		
	}

	/// <summary>
	/// Info 0 and Item 1, with Count 2.
	/// </summary>
	public enum HeroCardMainPopupType
	{
		None = -1,
		Info,
		Item,
		Count
	}

	/// <summary>
	/// Info 0, Skill 1 and Detail 2, with Count 3.
	/// </summary>
	public enum HeroCardPopupType
	{
		None = -1,
		Info,
		Skill,
		Detail,
		Count
	}

	/// <summary>
	/// Normal 0, Player 1 and Random 2.
	/// </summary>
	public enum HeroCardType
	{
		None = -1,
		Normal,
		Player,
		Random
	}

	/// <summary>
	/// Like 0 is the default and Report is 1.
	/// </summary>
	public enum HeroCommentActionType
	{
		None = -1,
		Like,	// 좋아요
		Report,	// 신고
	}

	/// <summary>
	/// Success 0 is the default, and the five failures follow from 1 to 5.
	/// </summary>
	public enum HeroDrillPopupResCode
	{
		Success,
		CantUnhireState,
		NoHero,
		LackGold,
		LackHeroDrill,
		NoTerritory,
	}

	/// <summary>
	/// NoFormation 0 to Delivery 9 are written out, and Count 10 equals that number of formations.
	/// Siege 11 and RandomEnemy (implicitly 12) lie past Count, so a loop bounded by Count skips
	/// them, and the number 10 itself names Count.
	/// </summary>
	public enum HeroFormation
	{
		None = -1,
		NoFormation = 0,    // 진형 없음
		Wedge = 1,          // 쐐기진
		Lure = 2,           // 유인진
		Cross = 3,          // 완구진
		Wing = 4,           // 윙진
		Mallet = 5,         // 망치진
		Sniper = 6,         // 저격진
		Quick = 7,          // 급습진
		Guard = 8,          // 보호진
		Delivery = 9,          // 수송진
		Count = 10,
		Siege = 11,
		RandomEnemy,
	}

	/// <summary>
	/// Only Rare 5 and Heroic 7 are named. The default 0 and values such as 6 have no name, and
	/// Enum.IsDefined is false for them.
	/// </summary>
	public enum HeroGradeType
	{
		Rare = 5,
		Heroic = 7,
	}

	public enum HeroHealingType
	{
		None = -1,
		HeroHealing,
		Count
	}

	/// <summary>
	/// Domestic 0 and Milittary 1 match HeroSkillCategory, but the next two differ: Passive 2 and
	/// Common 3 here, Etc 2 and Resource 3 there.
	/// </summary>
	public enum HeroItemEffectCategory
	{
		None = -1,
		Domestic,
		Milittary,
		Passive,
		Common,
	}

	/// <summary>
	/// Move 0 and Delete 1, with Count 2.
	/// </summary>
	public enum HeroItemMovePopupType
	{
		None = -1,
		Move,
		Delete,
		Count
	}

	/// <summary>
	/// Spearhead 0 to Back 3 in list order, and the default is Spearhead.
	/// </summary>
	public enum HeroLikePosition
	{
		None = -1,
		Spearhead,	// 최선봉
		Front,		// 전열
		Middle,		// 중열
		Back,		// 후퇴직
	}

	/// <summary>
	/// Explore 0 is the default and Hero is 1.
	/// </summary>
	public enum HeroLockType
	{
		None = -1,
		Explore,
		Hero
	}

	public enum HeroSectionType
	{
		// don't change order
		None = -1,
		/// <summary>
		/// Temple is 0, Draw 1, NPC 2 and Unique 3. As these are implicit values, any reorder
		/// changes the number of each moved member.
		/// </summary>
		Temple,
		Draw,
		NPC,
		Unique
	}

	/// <summary>
	/// NoArmCorp 0, CorpsComdHero 1 and ArmUnit 2.
	/// </summary>
	public enum HeroSelectionType
	{
		None = -1,
		NoArmCorp,
		CorpsComdHero,
		ArmUnit,
	}

	public enum HeroSkillCategory
	{
		None = -1,
		Domestic,
		Milittary,
		Etc,
		Resource,
	}

	/// <summary>
	/// Base 0 is the default and Advance is 1.
	/// </summary>
	public enum HeroSkillTransPopupType
	{
		None = -1,
		Base,
		Advance
	}

	/// <summary>
	/// Ready 0 comes before the outcomes Perfect 1, Success 2 and Fail 3, which follow the order of
	/// ButtonStringType's HeroSkillTransPerfect, HeroSkillTransSuccess and HeroSkillTransFail.
	/// </summary>
	public enum HeroSkillTransState
	{
		None = -1,
		Ready,
		Perfect	,
		Success,
		Fail
	}

	/// <summary>
	/// The written values 0, 1, 2 and 5 leave 3 and 4 unnamed. PManagerialAbilityUp has no number
	/// and takes 6, one after HeroBuildingDomesticBuff.
	/// </summary>
	public enum HeroSkillType
	{
		None = -1,
		HeroLordDomesticBuff = 0,
		HeroCommanderBuff = 1,
		HeroOwnPassive = 2,
		HeroBuildingDomesticBuff = 5,
		PManagerialAbilityUp,
	}

	/// <summary>
	/// All ten are written out, from HitPointCoef 0 to HeroCorpsAtkCoef 9, with no gap and no
	/// Count.
	/// </summary>
	public enum HeroStatCoefType
	{
		None = -1,
		HitPointCoef = 0,
		AttackPointCoef = 1,
		LightArmorPointCoef = 2,
		HeavyArmorPointCoef = 3,
		MagicArmorPointCoef = 4,
		MovingPointCoef = 5,
		DomesticPointCoef = 6,
		BattlePassiveCoef = 7,
		ConveyPassiveCoef = 8,
		HeroCorpsAtkCoef = 9,
	}

	/// <summary>
	/// String 0 is the default, FmIDFormat is 1 and MessageFormat is 2.
	/// </summary>
	public enum HistoryNameType
	{
		String,
		FmIDFormat,
		MessageFormat
	}

	/// <summary>
	/// ShopItem 0 to Message 8, with no Count.
	/// </summary>
	public enum InfoUpdateType
	{
		None = -1,
		ShopItem,
		TerrResource,
		Quest,
		UserInfo,
		RandomHero,
		UserVIPEffect,
		TerrArmUnit,
		RandomItem,
		Message
	}

	/// <summary>
	/// NoAttribute = 0 is written out, so the default is NoAttribute, not None. Light 1 to Wind 5
	/// follow.
	/// </summary>
	public enum ItemAttribute
	{
		None = -1,

		NoAttribute = 0,
		Light,
		Fire,
		Water,
		Earth,
		Wind,
	}

	public enum ItemButtonOption
	{
		None = -1,
		WareHouse,
	}

	/// <summary>
	/// Equip 0 to Decomp 8 in list order.
	/// </summary>
	public enum ItemButtonType
	{
		None = -1,
		Equip,
		Unequip,
		Storage,
		SendHero,
		Use,
		Drop,
		Close,
		Enchant,
		Decomp,
	}

	/// <summary>
	/// Equipment 0 to Ring 4. ItemType also has a Ring, valued 5, so the two enums cannot be cast
	/// into each other.
	/// </summary>
	public enum ItemCategory
	{
		None = -1,
		Equipment,
		Item,
		Material,
		Permanently,
		Ring,
	}

	/// <summary>
	/// Fire 0, Light 1, Water 2, Wind 3, Earth 4, Diamond 5 and Count 6. The elements are in a
	/// different order from ItemAttribute, where Light is 1 and Fire 2.
	/// </summary>
	public enum ItemEnchantResourceType
	{
		None = -1,
		Fire,
		Light,
		Water,
		Wind,
		Earth,
		Diamond,
		Count
	}

	/// <summary>
	/// There is no None member, so Normal 0 is the default. The grades rise to Legend 4, so
	/// comparing grades as integers orders them as listed.
	/// </summary>
	public enum ItemGrade
	{
		Normal = 0,
		Special,
		Rare,
		Unique,
		Legend,
	}

	/// <summary>
	/// Drop 0, Decompose 1 and SendHero 2, with Count 3.
	/// </summary>
	public enum ItemManagePopupType
	{
		None = -1,
		Drop,
		Decompose,
		SendHero,
		Count
	}

	/// <summary>
	/// Item 0 to Essence 4. MessageStringType lists ItemRewardItem to ItemRewardEssence in the same
	/// order as consecutive members.
	/// </summary>
	public enum ItemRewardItemType
	{
		Item = 0,
		Point,
		Unit,
		Resource,
		Essence,
	}

	/// <summary>
	/// Item 0 to Message 4. MessageStringType lists ItemRewardInStorage, ItemRewardInTerritory,
	/// ItemRewardInAllTerritory, ItemRewardToUser and ItemRewardByMessage in the matching order.
	/// </summary>
	public enum ItemRewardPosition
	{
		Item = 0,
		Territory,
		AllTerritory,
		UserInfo,
		Message
	}

	/// <summary>
	/// Equiped 0 is written out and is the default, Inventory is 1 and Storage is 2.
	/// </summary>
	public enum ItemStoreType
	{
		None = -1,
		Equiped = 0,
		Inventory,
		Storage,
	}

	/// <summary>
	/// Kinds are written out from Helmet 0 to Pet 32 with no gap. Message jumps to 100 and the
	/// members after it take 101 to 105 (CallSpecial is 105), so 33 to 99 are unnamed.
	/// </summary>
	public enum ItemType
	{
		None = -1,

		Helmet = 0,
		Cap = 1,
		Necklace = 2,
		Cape = 3,
		Earring = 4,
		Ring = 5,
		LightArmor = 6,
		Armor = 7,
		Clothes = 8,
		Gloves = 9,
		Vehicle = 10,
		Belt = 11,

		Sword = 12,
		Spear = 13,
		Bow = 14,
		Club = 15,
		Magic = 16,
		Shield = 17,
		Arrow = 18,
		Shoes = 19,
		Dagger = 20,
		Horse = 21,
		Rock = 22,
		Axe = 23,
		Fan = 24,
		Brush = 25,
		IronMace = 26,
		LongBow = 27,
		LongSpear = 28,
		LongSword = 29,
		Whip = 30,
		Music = 31,
		Pet = 32,

		Message = 100,
		Period,
		InfinityBuff,
		RandomItem,
		RandomHero,
		CallSpecial,
	}

	/// <summary>
	/// Invite 0, with Count 1.
	/// </summary>
	public enum KakaoFriendsType
	{
		None = -1,
		Invite,
		Count
	}

	/// <summary>
	/// Only SUCCESS is 0. Every other code is a written-out negative number, in no numeric order,
	/// so the default reads as SUCCESS and any unlisted code casts to an unnamed value.
	/// </summary>
	public enum KakaoSendPaymentCode
	{
		SUCCESS = 0,
		SERVER_ERROR = -500,


		NOT_EXIST_USER = -10,
		MAINTENANCE = -9798,

		PARAMETER = -300,
		WRONG_FORMAT = -401
	}

	/// <summary>
	/// SUCCESS 0 is again the default. The failure codes mix signs: UNAUTHORIZED is positive and
	/// the other two are negative. SERVER_ERROR carries the same number here as in the payment
	/// codes above.
	/// </summary>
	public enum KakaoTokenCheckCode
	{
		SUCCESS = 0,

		UNAUTHORIZED = 401,
		UNREGISTERED_USER = -13,
		SERVER_ERROR = -500,
	}

	/// <summary>
	/// Incoming 0 is the default and Outgoing is 1.
	/// </summary>
	public enum KingdomActionFlag
	{
		None = -1,
		Incoming,
		Outgoing,
	}

	/// <summary>
	/// Corps 0, Resource 1 and Lord 2.
	/// </summary>
	public enum KingdomActionPopupType
	{
		None = -1,
		Corps,
		Resource,
		Lord
	}

	/// <summary>
	/// Attack 0 to ReAttack 21 in list order, and Count 22 equals the number of action kinds, so an
	/// array indexed by action needs 22 slots.
	/// </summary>
	public enum KingdomActionType
	{
		None = -1,
		Attack,
		Scouting,
		Convoy,
		Moving,
		Settlement,
		Dispatch,
		Visit,
		Trade,
		Recruiting,
		Harvest,
		QuickSlot,
		Exploration,
		Training,
		ResVilAbandon,
		TerritoryAbandon,
		DispatchBack,
		CallHellArmUnit,
		Capture,
		TotalExploration,
		LostBase,
		Intercept,
		ReAttack,

		Count
	}

	/// <summary>
	/// Success 0, InvalidAddr 1 and InvalidAddrBeginner 2, the same numbers as the KingdomAddrInfo
	/// results in APIResultCode.
	/// </summary>
	public enum KingdomAddrRes
	{
		Success,
		InvalidAddr,
		InvalidAddrBeginner,
	}

	/// <summary>
	/// Active 0 is the default and InActive is 1.
	/// </summary>
	public enum KingdomInactiveFlag
	{
		Active,
		InActive,
	}

	/// <summary>
	/// All takes -1 where other enums put None, so Territory 0 is the default. Territory, Shrine,
	/// ResVillage and AbandonTerr follow the order of ButtonStringType's LandTerritory to
	/// LandAbandonTerr.
	/// </summary>
	public enum KingdomLandGroup
	{
		All = -1,
		Territory,
		Shrine,
		ResVillage,
		AbandonTerr,
	}

	/// <summary>
	/// Empty 0, Mine 1, Other 2 and Curr 3, with Count 4.
	/// </summary>
	public enum KingdomLandHoldingType
	{
		None = -1,
		Empty,
		Mine,
		Other,
		Curr,
		Count
	}

	/// <summary>
	/// Land00 0 to Land40 40, and Count 41 is the number of these slots. Land100 and Land101 lie
	/// past Count, so a loop from 0 to Count never reaches them.
	/// </summary>
	public enum KingdomLandIndex
	{
		None = -1,
		Land00 = 0,
		Land01,
		Land02,
		Land03,
		Land04,
		Land05,
		Land06,
		Land07,
		Land08,
		Land09,

		Land10,
		Land11,
		Land12,
		Land13,
		Land14,
		Land15,
		Land16,
		Land17,
		Land18,
		Land19,

		Land20,
		Land21,
		Land22,
		Land23,
		Land24,
		Land25,
		Land26,
		Land27,
		Land28,
		Land29,

		Land30,
		Land31,
		Land32,
		Land33,
		Land34,
		Land35,
		Land36,
		Land37,
		Land38,
		Land39,

		Land40,
		Count,

		Land100 = 100,
		Land101 = 101,
	}

	/// <summary>
	/// Territory states take 0 to 4 and shrine states 5 to 9 in the same order, so each shrine
	/// value is its territory twin plus 5; for example, ShrineOtherAbnormal 8 is
	/// TerritoryOtherAbnormal 3 plus 5. Crack takes 10 and 11, then single states fill 12 to 16.
	/// The Empty/Mine/Other/Current order follows KingdomLandHoldingType, but OtherAbnormal sits in
	/// between, so Curr is 3 there and TerritoryCurrentNormal is 4 here.
	/// </summary>
	public enum KingdomLandInfoType
	{
		None = -1,

		TerritoryEmptyNormal = 0,
		TerritoryMineNormal,
		TerritoryOtherNormal,
		TerritoryOtherAbnormal,
		TerritoryCurrentNormal,

		ShrineEmptyNormal,
		ShrineMineNormal,
		ShrineOtherNormal,
		ShrineOtherAbnormal,
		ShrineCurrentNormal,

		CrackNormal,
		CrackAbnormal,

		VilsNormal,

		ExplorationNormal,
		MilitaryGarrisonNormal,
		BeginnerNormal,

		AbandonTerritoryAbnormal,
	}

	/// <summary>
	/// Normal 0 is the default and Abnormal is 1.
	/// </summary>
	public enum KingdomLandState
	{
		None = -1,
		Normal,
		Abnormal,
	}

	/// <summary>
	/// Territory 0 to AbandonTerritory 15 in list order, with no Count. TradingVil is 6 and
	/// TradingVil2 is 14.
	/// </summary>
	public enum KingdomLandType
	{
		None = -1,
		Territory,
		Shrine,
		Crack,
		MarketVil,
		MineVil,
		LoggingVil,
		TradingVil,
		FarmVil,
		Exploration,
		Training,
		ResVilAbandon,
		MilitaryGarrison,
		Hell,
		BigCrack,
		TradingVil2,
		AbandonTerritory,
	}

	/// <summary>
	/// Beginner 0 is the default and Real is 1.
	/// </summary>
	public enum KingdomType
	{
		None = -1,
		Beginner, 
		Real
	}

	/// <summary>
	/// BasicTech 1, IndustrialTech 2 and MilitaryTech 3 have the same numbers in TechCategory,
	/// where 0 is QuestTech instead of State. Count is 4 in both.
	/// </summary>
	public enum LaboratoryInfoType
	{
		None = -1,
		State,
		BasicTech,
		IndustrialTech,
		MilitaryTech,
		Count
	}

	/// <summary>
	/// BGM_LoginScene 0 is the only sound, and Count is 1.
	/// </summary>
	public enum LoginSceneSound
	{
		None = -1,
		BGM_LoginScene,
		Count
	}

	/// <summary>
	/// Six login kinds numbered 0 to 5, and GuestID 0 is the default.
	/// </summary>
	public enum LoginType
	{
		None = -1,
		GuestID,
		BrirevanID,
		KakaoID,
		GooglePlayID,
		GameCenterID,
		FacebookID,
	}

	/// <summary>
	/// EFM_Logo 0 is the only sound, and Count is 1.
	/// </summary>
	public enum LogoSceneSound
	{
		None = -1,
		EFM_Logo,
		Count
	}

	/// <summary>
	/// Territory 0 to Collection 13 are written out and Count is 14. The numbers equal
	/// ButtonStringType's Main_Territory to Main_Collection.
	/// </summary>
	public enum MainButtonType
	{
		None = -1,
		Territory = 0,
		Kingdom = 1,
		World = 2,
		Building = 3,
		Hero = 4,
		Military = 5,
		Trade = 6,
		Shop = 7,
		Option = 8,
		Guild = 9,
		Quick = 10,
		Ranking = 11,
		Kakao = 12,
		Collection = 13,
		Count,
	}

	/// <summary>
	/// Common 0 is the default, Event is 1 and CRM is 2.
	/// </summary>
	public enum ManageBoardType
	{
		None = -1,
		Common,
		Event,
		CRM,
	}

	/// <summary>
	/// State 0 to MarketResource 3, with Count 4.
	/// </summary>
	public enum MarketInfoType
	{
		None = -1,
		State,
		BuyResource,
		SellResource,
		MarketResource,
		Count
	}

	/// <summary>
	/// Values are written out, and 2 is unnamed between GooglePlay 1 and OneStore 3. AppleStore 0
	/// is the default.
	/// </summary>
	public enum MarketType
	{
		None = -1,
		AppleStore = 0,
		GooglePlay,
		OneStore = 3,
		Gameroom = 4,
		Amazon = 5,
	}

	/// <summary>
	/// Recruit 0, with Count 1.
	/// </summary>
	public enum MercenaryRecruitType
	{
		None = -1,
		Recruit,
		Count
	}

	/// <summary>
	/// Before 0 is the default and After is 1.
	/// </summary>
	public enum MessageGiftState
	{
		None = -1,
		Before,
		After
	}

	/// <summary>
	/// Only None (-1) is named, so any other value, the default 0 included, has no name.
	/// </summary>
	public enum MessageGiftType
	{
		None = -1,
	}

	/// <summary>
	/// Normal 0 and Important 1 are each one below the same name in MessageListType, where Write
	/// takes 0.
	/// </summary>
	public enum MessageGroupType
	{
		None = -1,
		Normal,
		Important,
	}

	// don't change order
	public enum MessageImageType
	{
		/// <summary>
		/// Numbers are implicit from BattleDraw 0 to DailyReward 28. BattleDraw, BattleWin and
		/// BattleLose line up with BattleResultType's Draw, Win and Lose, while BattleGreatWin to
		/// BattleDisgracefulLose take 22 to 25 here against 3 to 6 there.
		/// </summary>
		None = -1,
		BattleDraw,
		BattleWin,
		BattleLose,
		Resource,
		ArmTake,
		Relaxation,
		Reputation,		
		ExplorerFail,
		ArmLost,
		Trade,
		Convoy,
		Moving,
		SettlementSuccess,
		SettlementFail,
		CrackDestroyed,
		ScoutingFail,
		ScoutingSuccessMore,
		ScoutingSuccessNormal,
		ScoutingSuccessGreat,
		ScoutingSuccessPerfect,
		Dispatch,
		AllExplore,
		BattleGreatWin,
		BattleTacticalWin,
		BattleTacticalLose,
		BattleDisgracefulLose,
		ShrineExploreResult,
		TerritoryReport,
		DailyReward
	}

	/// <summary>
	/// ArmUnit 0 and Exp 1 equal the same names in MessageItemType.
	/// </summary>
	public enum MessageItemArmType
	{
		ArmUnit = 0,
		Exp,
	}

	/// <summary>
	/// Reputation 0 to HeroItem 7 are MessageItemType's Reputation 6 to HeroItem 13 less 6; for
	/// example, Fire is 3 here and 9 there.
	/// </summary>
	public enum MessageItemBootyType
	{
		Reputation = 0,
		Dia,
		Water,
		Fire,
		Light,
		Wind,
		Earth,
		HeroItem
	}

	/// <summary>
	/// Gold 0 to Iron 3 are MessageItemType's Gold 2 to Iron 5 less 2; for example, Food is 1 here
	/// and 3 there.
	/// </summary>
	public enum MessageItemResourceType
	{
		Gold = 0,
		Food,
		Wood,
		Iron,
	}

	/// <summary>
	/// ArmUnit = 0 is written out and the rest are implicit up to HeroItem 13. The Arm, Resource
	/// and Booty enums above are slices of this list at offsets 0, 2 and 6.
	/// </summary>
	public enum MessageItemType
	{
		None = -1,
		ArmUnit = 0,
		Exp,
		Gold,
		Food,
		Wood,
		Iron,
		Reputation,
		Dia,
		Water,
		Fire,
		Light,
		Wind,
		Earth,
		HeroItem
	}

	/// <summary>
	/// Normal 0 is the default and Keep is 1.
	/// </summary>
	public enum MessageKeepFlag
	{
		Normal = 0,
		Keep
	}

	/// <summary>
	/// Write 0, Normal 1, Important 2 and Keep 3, with Count 4.
	/// </summary>
	public enum MessageListType
	{
		None = -1,
		Write = 0,
		Normal,
		Important,
		Keep,
		Count
	}

	/// <summary>
	/// ShrineExplore 0 is written out and is the default. ReqFamily is 1, InviteGuild 2 and
	/// DiplomacyGuild 3.
	/// </summary>
	public enum MessageReqType
	{
		None = -1,
		ShrineExplore = 0,
		ReqFamily,
		InviteGuild,
		DiplomacyGuild
	}

	/// <summary>
	/// New 0, Listed 1 and Old 2.
	/// </summary>
	public enum MessageState
	{
		None = -1,
		New,
		Listed,
		Old
	}

	/// <summary>
	/// Numbers are implicit throughout: TutorialMainMessage is 0 and each member is one above the
	/// one before it, across the blank-line groups. Inserting or removing a member renumbers
	/// everything after it. Names shared with ButtonStringType, such as GuildChoiceAlliance,
	/// GuildReceiveTax and ArmPresetDelete, have unrelated values in the two enums.
	/// </summary>
	public enum MessageStringType
	{
		None = -1,

		TutorialMainMessage,
		TutorialSubMessage,

		LoadingInitGameMessage,
		LoadingServerInfoMessage,
		ConnectServerMessage,
		LoadingCodeDataMessage,
		LoadingBundleDataMessage,
		LoadingGameDataMessage,
		LoadingKakaoInitialize,
		LoadingKakaoLogin,
		LoadingKakaoGetMyInfo,
		LoadingKakaoGetFriendInfo,
		LoadingGoogleLogin,

		/// <summary>
		/// Title and Message members mostly come in adjacent pairs, so a message value is its title
		/// plus one wherever nothing sits between them, as with NewVersionCheckTitle and
		/// NewVersionCheckMessage.
		/// </summary>
		NewVersionCheckTitle,
		NewVersionCheckMessage,
		DownloadBundleDataTitle,
		DownloadBundleDataMessage,
		DownloadingBundleDataMessage,

		WelcomeToMessage,

		ProvisionAgreeTitle,
		ProvisionAgreeMessage,
		ServerSelectionTitle,
		ServerSelectionMessage,

		CreateIDInfoTipMessage,
		CreateIDInfoEmailMessage,
		CreateIDInfoPasswordMessage,

		CustomerTipMessage,

		CantFoundResCodeTitle,
		CantFoundResCodeMessage,

		LoginErrorTitle,
		LoginEmptyID,
		LoginEmptyPW,
		LoginNOID,
		LoginNOPW,
		LoginNONEWID,
		LoginServerError,
		LoginTokenError,

		LogoutConfirmTitle,
		LogoutConfirmMessage,
		LogoutErrorTitle,

		OptAlarmSupportAlertTitle,
		OptAlarmSupportAlertMessage,
		ChangeServerConfirmTitle,
		ChangeServerConfirmMessage,

		CantLoadLanguageTitle,
		CantLoadLanguageMessage,
		CantChangeLanguageTitle,
		CantChangeLanguageMessage,
		FailChangeLanguageTitle,
		FailChangeLanguageMessage,

		QuitGameConfirmTitle,
		QuitGameConfirmMessage,

		LeaveGameConfirmTitle,
		LeaveGameConfirmMessage,
		LeaveValidateMessage,
		LeaveValidateTip,
		LeaveValidate,
		LeaveValidateFailMessage,
		LeaveGameLastConfirmMessage,
		LeaveGameConfirmDetail,
		LeaveGameSuccessTitle,
		LeaveGameSuccessMessage,
		LeaveErrorTitle,

		InvalidInputTitle,
		InvalidInputMessage,
		InvalidInputFilterTitle,
		InvalidInputFilterMessage,
		InvalidAddrTitle,
		InvalidAddrMessage,
		InvalidAddrBeginnerTitle,
		InvalidAddrBeginnerMessage,
		InvalidAddrBeginner,
		InvalidNickNameTitle,
		InvalidNickNameMessage,
		InputCharLengthMessage,
		InputContentsMessage,
		AlreadyExistedIDTitle,
		AlreadyExistedIDMessage,
		AlreadyExistedNickTitle,
		AlreadyExistedNickMessage,
		CantSameNickTitle,
		CantSameNickMessage,
		CantSameTerrTitle,
		CantSameTerrMessage,
		ChangeNickSuccessTitle,
		ChangeNickSuccessMessage,
		ChangeTerrSuccessTitle,
		ChangeTerrSuccessMessage,
		CreateGameIDSuccessTitle,
		CreateGameIDSuccessMessage,
		ChangeGameIDInfoSuccessTitle,
		ChangeGameIDInfoSuccessMessage,
		AccountLinkSuccessTitle,
		AccountLinkSuccessMessage,

		FacebookInvitationTitle,
		FacebookInvitationMessage,
		FacebookInvitationMaxCountTitle,
		FacebookInvitationMaxCountMessage,
		FacebookInvitationNotLoginTitle,
		FacebookInvitationNotLoginMessage,
		FacebookInviteSuccessMessage,
		FacebookLoginErrorMessage,
		FacebookInviteErrorMessage,

		GuestLoginTitle,
		GuestLoginMessage,

		KakaoGuestModeTitle,
		KakaoGuestModeMessage,
		
		KakaoErrorMessage,

		/// <summary>
		/// The run of error messages from here to KakaoMessageAuthorizationFailed is unbroken, with
		/// each name one above the previous.
		/// </summary>
		KakaoMessageSuccess,
		KakaoMessageInternalError,
		KakaoMessageInvalidParam,
		KakaoMessageNotSupportedAPI,
		KakaoMessageBlockedAction,
		KakaoMessageAccessDenied,
		KakaoMessageExceedLimit,
		KakaoMessageNotExistApp,
		KakaoMessageInvalidToken,
		KakaoMessageInvalidScope,
		KakaoMessageNotRegisteredOrigin,
		KakaoMessageNeedToAgeAuthentication,
		KakaoMessageUnderAgeLimit,
		KakaoMessageNotExistDeveloper,
		KakaoMessageAuthError,
		KakaoMessageClientError,
		KakaoMessageUndifinedError,
		KakaoMessageMaintenance,
		KakaoMessageNotRegisteredUser,			
		KakaoMessageAlreadyRegisteredUser,		
		KakaoMessageNotExistKakaoAccount,
		KakaoMessageNotRegisteredPropertyKey,	
		KakaoMessageNotExistKakaotalkUser,
		KakaoMessageNotFriend,					
		KakaoMessageNotSupportedOS,
		KakaoMessageMsgDisabled,
		KakaoMessageMsgSenderReceiverMonthly,
		KakaoMessageMsgSenderDaily,
		KakaoMessageNotExistKakaoStoryUser,
		KakaoMessageExceedMaxUploadSize,
		KakaoMessageExecutionTimedOut,
		KakaoMessageExceedMaxUploadNumber,
		KakaoMessageNotExistPushToken,
		KakaoMessageIllegalArgument,
		KakaoMessageMissConfiguration,			
		KakaoMessageCanceledOperation,			
		KakaoMessageAuthorizationFailed,		

		KakaoInviteFriendTitle,
		KakaoInviteFriendNotSelectedMessage,
		KakaoInviteFriendSendMessage,
		KakaoInviteFriendsSendMessage,
		KakaoInviteFriendTodayLimitMessage,
		KakaoInviteFriendNoFriendsMessage,
		KakaoInviteFriendSendSuccessMessage,
		KakaoInviteFriendsSendSuccessMessage,
		KakaoInviteFriendSendBlockedMessage,
		KakaoInviteFriendSendAlreadyMessage,
		KakaoInviteFriendRewardMessage,
	
		KakaoCantMoreInviteFriendsMessage,
		KakaoCantDailyLimitInviteFriendsMessage,
		KakaoEmptyInviteFriendsMessage,

		CodeDataErrorTitle,
		CodeDataErrorMessage,

		QuestNoConditionMessage,
		QuestNoRewardMessage,

		BuyItemConfirmTitle,
		BuyItemConfirmMessage,
		BuyItemBuilding1,
		BuyItemResearch1,
		BuyItemArmUnitDrill1,
		BuyItemBuilding2,
		BuyItemResearch2,
		BuyItemArmUnitDrill2,


		BuySpecialItemConfirmMessage,

		BuyItemDiaConfirmTitle,
		BuyItemDiaConfirmMessage,
		BuyItemAlreadyBoughtTitle,
		BuyItemAlreadyBoughtMessage,
		BuyItemSucceedMessage,
		BuyItemLackDiamondTitle,
		BuyItemLackDiamondMessage,
		BuyItemLackBuyDiamondTitle,
		BuyItemLackBuyDiamondMessage,

		BuyItemFailShieldTitle,
		BuyItemFailShieldMessage,
		BuyItemFailShieldRestrictMessage,
		BuyItemFailShieldRestrict2Message,
		BuyItemFailAlreadyTitle,
		BuyItemFailAlreadyMessage,
		BuyItemFailCountOverTitle,
		BuyItemFailCountOverMessage,
		BuyItemFailBeginnerTitle,			  
		BuyItemFailBeginnerMessage,			
		BuyItemFailPremiumQuestTitle,
		BuyItemFailPremiumQuestMessage,
		BuyItemFailShrineTitle,
		BuyItemFailShrineMessage,
		BuyItemFailShrinePkgMessage,

		BuyResourceConfirmTitle,
		BuyResourceConfirmMessage,
		BuyResourceSucceedMessage,
		BuyResourceLackResourceTitle,
		BuyResourceLackResourceMessage,

		BuyCashItemDoubleEventTitle,
		BuyCashItemDoubleEventMessage,
		BuyCashItemInvalidTitle,
		BuyCashItemInvalidMessage,
		BuyCashItemServerErrorTitle,
		BuyCashItemServerErrorMessage,
		BuyCashItemNTErrorTitle,
		BuyCashItemNTErrorMessage,
		BuyCashItemCanceledMessage,
		BuyCashItemInfoFailMessage,
		BuyCashItemNaverNotInitTitle,
		BuyCashItemNaverNotInitMessage,
		BuyCashItemNaverNotLoginTitle,
		BuyCashItemNaverNotLoginMessage,

		ExceedMsgKeepCountTitle,
		ExceedMsgKeepCountMessage,
		MessageSendSucceededMessage,
		MessageListGiftSucceededMessage,

		NoInfoArmUnitMessage,
		NoInfoArmHealingMessage,
		NoInfoHeroMessage,
		NoInfoTempleHeroMessage,
		NoInfoHealingHeroMessage,
		NoInfoExplorationHeroMessage,
		NoInfoDispatchedHeroMessage,
		NoInfoDispatchingHeroMessage,
		NoInfoMovableHeroMessage,
		NoInfoTechnologyMessage,
		NoInfoCompTechnologyMessage,
		NoInfoInactiveTechnologyMessage,
		NoInfoTerritoryMessage,
		NoInfoResVilMessage,
		NoInfoShrineMessage,
		NoInfoTradeMessage,
		NoInfoTradePromoMessage,
		NoInfoTradeTaxMessage,
		NoInfoTradeHistoryMessage,
		NoInfoCommunityMessage,
		NoInfoFamilyDataMessage,
		NoInfoFacebookMessage,
		NoInfoShopItemMessage,
		NoInfoMarketItemMessage,

		NoInfoMovingCorpsMessage,
		NoInfoUserMessageMessage,
		NoInfoKeepMessageMessage,

		NoInfoGuildDataMessage,
		NoInfoMyGuildDataMessage,
		NoInfoMyGuildRankingMessage,
		NoInfoGuildSearchDataMessage,
		NoInfoGuildMemberDataMessage,
		NoInfoGuildMemberRequestDataMessage,
		NoInfoGuildDiplomacyDataMessage,
		NoInfoGuildDependencyDataMessage,
		NoInfoGuildInviteDataMessage,

		NoInfoRankingDataMessage,

		NoInfoPrevMessage,
		NoInfoNextMessage,

		NoInfoQuestListMessage,

		NoInfoReplayListMessage,

		UserRecvMessageTitleNickname,
		UserSendedMessageTitleNickname,

		BeginnerGoingWorldTitle,
		BeginnerGoingWorldMessage,

		UnderConstruction,
		UnderConstructionInfo,
		UnderConstructionInfoWithTitle,
		UnderDrilling,
		UnderDrillingInfo,
		UnderResearching,
		UnderResearchingInfo,
		UnderResearchingInfoWithTitle,
		UnderHealing,
		UnderHealingInfo,
		UnderTrading,
		UnderItemUsing,

		DoDrill,
		DoRecruit,
		DoDeployment,

		ImmediateTaskConfirmTitle,
		ImmediateTastConfirmMessage,

		DestroyBuildingTitle,
		DestroyBuildingMessage,
		DestroyBuilding2Message,

		LackResourcesTitle,
		LackResourcesMessage,
		LackResourcesConfirmTitle,
		LackResourcesConfirmMessage,
		CantBuyResourcesTitle,
		CantBuyResourcesMessage,
		LackTradeGoodsTitle,
		LackTradeGoodsMessage,
		CollectTradeGoldTitle,
		NoTradePostMessage,
		LackCollectTradeGoldMessage,
		LackDiamondTitle,
		LackDiamondMessage,
		LackDiamondConfirmTitle,
		LackDiamondConfirmMessage,
		LackTempleFreeUpdateTitle,
		LackTempleFreeUpdateMessage,
		LackHeroDrillTitle,
		LackHeroDrillMessage,
		LackItemTitle,
		LackItemMessage,
		
		LackConditionsTitle,
		LackConditionsMessage,
		LackReputationCallHellArmUnitTitle,
		LackReputationCallHellArmUnitMessage,
		LackBuildingCondition,
		LackResearchCondition,

		NotStartNextLevel,
		NotStartBuilding,
		NotStartResearch,

		MaxLevelBuilding,
		MaxLevelResearch,
		MaxLevelResearchDesc,

		InvalidTargetTitle,
		InvalidTargetMessage,
		DuplicateHeroMessage,
		CantShrineRecevedPostMessage,

		AlreadyExistedTitle,
		AlreadyExistedMessage,
		ExceedMaxLevelTitle,
		ExceedMaxLevelMessage,
		ExceedConstructionLineTitle,
		ExceedConstructionLineMessage,
		ExceedConstructionLineConfirmTitle,
		ExceedConstructionLineConfirmMessage,
		ExceedArmUnitDrillLineTitle,
		ExceedArmUnitDrillLineMessage,
		ExceedArmUnitDrillLineConfirmTitle,
		ExceedArmUnitDrillLineConfirmMessage,
		ExceedResearchLineTitle,
		ExceedResearchLineMessage,
		ExceedResearchLineConfirmTitle,
		ExceedResearchLineConfirmMessage,
		ExceedHealingLineTitle,
		ExceedHealingLineMessage,

		ArmHealingSucceedMessage,

		AlreadyHiredHeroTitle,
		AlreadyHiredHeroMessage,
		NewHeroMessage,
		NewHeroTip,

		HeroChangeConfirmTitle,
		HeroChangeConfirmMessage,
		HeroCountPlusConfirmTitle,
		HeroCountPlusConfirmMessage,
		HeroCountPlusSuccessMessage,

		ExceedHiringHeroCountTitle,
		ExceedHiringHeroCountMessage,
		CantUnhireLordHeroTitle,
		CantUnhireLordHeroMessage,
		CantUnhireDefaultHeroTitle,
		CantUnhireDefaultHeroMessage,
		TradeSkillOnlyDiaHeroMessage,
		CantUnhireUniqueHeroTitle,
		CantUnhireUniqueHeroMessage,
		TradeSkillOnlyDiaUniqueHeroMessage,
		CantLockHeroTitle,
		CantLockHeroMessage,
		UnhireHeroConfirmTitle,
		UnhireHeroConfirmMessage,
		UnhireHeroSuccessMessage,

		UnionHeroConfirmTitle,
		UnionHeroConfirmMessage,
		UnionHeroSuccessMessage,

		HeroListUpdateTitle,
		HeroListUpdateMessage,
		TempleHighGradeHeroTitle,
		TempleHighGradeHeroMessage,
		TempleFreeUpdateTitle,
		TempleFreeUpdateMessage,

		HeroStatResetTitle,
		HeroStatResetMessage,
		HeroStatResetSuccessTitle,
		HeroStatResetSuccessMessage,
		MovingHeroStatResetTitle,
		MovingHeroStatResetMessage,

		HeroSkillSelectTitle,
		HeroSkillTransSelectMessage,
		HeroSkillTargetSelectMessage,
		HeroSkillInvalidEmptyTitle,
		HeroSkillInvalidEmptyMessage,
		HeroSkillInvalidTransTypeTitle,
		HeroSkillInvalidTransTypeMessage,
		HeroSkillTransGreateTitle,
		HeroSkillTransGreateMessage,
		HeroSkillTransGoodTitle,
		HeroSkillTransGoodMessage,
		HeroSkillTransBadTitle,
		HeroSkillTransBadMessage,
		HeroSkillTransConfirmTitle,
		HeroSkillTransConfirmMessage,
		HeroSkillTransConfirmGoldMessage,
		HeroSkillTransConfirmDiaMessage,

		HiringLordWaitingTitle,
		HiringLordWaitingMessage,

		CancelTradeConfirmTitle,
		CancelTradeConfirmMessage,

		AbandonResVilConfirmTitle,
		AbandonResVilConfirmMessage,
		AbandonTerritoryConfirmTitle,
		AbandonTerritoryConfirmMessage,
		AbandonShrineConfirmTitle,
		AbandonShrineConfirmMessage,
		AbandonConfirm2Message,
		AbandonPrimaryTerritoryTitle,
		AbandonPrimaryTerritoryMessage,

		ChangePrimaryTerritoryConfirmTitle,
		ChangePrimaryTerritoryConfirmMessage,
		ChangePrimaryTerritorySuccessTitle,
		ChangePrimaryTerritorySuccessMessage,
		ChangePrimaryTerritoryWaitingTitle,
		ChangePrimaryTerritoryWaitingMessage,

		QuestRewardDiaConfirmTitle,
		QuestRewardDiaConfirmMessage,
		QuestAbandonConfirmTitle,
		QuestAbandonConfirmMessage,

		ActionAlreadyConfirmTitle,
		ActionAlreadyConfirmMessage,
		ActionAttackNeighborConfirmTitle,
		ActionAttackNeighborConfirmMessage,
		ActionAttackShieldConfirmTitle,
		ActionAttackShieldConfirmMessage,
		ActionAttackShieldConfirmNewMessage,
		ActionAttackAllianceGuildConfirmTitle,
		ActionAttackAllianceGuildConfirmMessage,
		ActionAttackPeaceGuildConfirmTitle,
		ActionAttackPeaceGuildConfirmMessage,
		ActionAttackDependencyGuildAlertTitle,
		ActionAttackDependencyGuildAlertMessage,
		ActionAttackMasterGuildAlertTitle,
		ActionAttackMasterGuildAlertMessage,
		ActionAttackGuildMemberAlertTitle,
		ActionAttackGuildMemberAlertMessage,
		ActionBackConfirmTitle,
		ActionBackConfirmMessage,
		DispatchBackConfirmTitle,
		DispatchBackConfirmMessage,

		SettlementIntervalConfirmTitle,
		SettlementIntervalConfirmMessage,
		SettlementIntervalResetConfirmTitle,
		SettlementIntervalResetConfirmMessage,
		SettlementIntervalResetSuccessMessage,

		ShrineIntervalConfirmTitle,
		ShrineIntervalConfirmMessage,
		ShrineIntervalResetConfirmTitle,
		ShrineIntervalResetConfirmMessage,
		ShrineIntervalResetSuccessMessage,

		ShrineTaxRateInvalidTitle,
		ShrineTaxRateInvalidMessage,
		ShrineTaxRateSuccessMessage,
		ShrineNoticeConfirmTitle,
		ShrineNoticeConfirmMessage,
		ShrineNoticeSuccessMessage,
		ShrinePromoConfirmTitle,
		ShrinePromoConfirmMessage,
		ShrinePromoAlreadyMessage,
		ShrinePromoSuccessMessage,
		ShrinePromoExtensionConfirmTitle,
		ShrinePromoExtensionConfirmMessage,
		ShrinePromoExtensionSuccessMessage,
		ShrinePromoEditConfirmTitle,
		ShrinePromoEditConfirmMessage,
		ShrinePromoEditSuccessMessage,
		ShrinePromoEditFailMessage,
		ShrinePromoCancelConfirmTitle,
		ShrinePromoCancelConfirmMessage,
		ShrinePromoCancelSuccessMessage,

		CantActionLordHeroTitle,
		CantActionLordHeroMessage,
		CantActionMultipleHeroTitle,
		CantActionMultipleHeroMessage,
		CantActionNoHeroTitle,
		CantActionNoHeroMessage,
		CantActionOwnAttackTitle,
		CantActionOwnAttackMessage,
		CantActionAttackTitle,
		CantActionAttackMessage,
		CantActionScoutingTitle,
		CantActionScoutingMessage,
		CantActionOthersTitle,
		CantActionOthersMessage,
		CantActionSelfTitle,
		CantActionSelfMessage,
		CantActionNotEmptyTitle,
		CantActionNotEmptyMessage,
		CantActionSettleShrineTitle,
		CantActionSettleShrineMessage,
		CantActionSettleCountTitle,
		CantActionSettleCountMessage,
		CantActionSettleStrongTitle,
		CantActionSettleStrongMessage,
		CantActionResVilCountTitle,
		CantActionResVilCountMessage,
		CantActionLackResourcesTitle,
		CantActionLackResourcesMessage,
		CantActionLackGoldTitle,
		CantActionLackGoldMessage,
		CantActionLackConvoyTitle,
		CantActionLackConvoyMessage,
		CantActionDispatchResTitle,
		CantActionDispatchResMessage,

		CantActionAllExploreResearchTitle,
		CantActionAllExploreResearchMessage,

		CantActionLockHeroTitle,
		CantActionLockHeroMessage,

		CantActionBankruptcyTitle,
		CantActionBankruptcyMessage,
		CantActionBankruptcyDispatchMessage,

		CantActionSettlementIntervalTitle,
		CantActionSettlementIntervalMessage,
		CantActionShrineIntervalTitle,
		CantActionShrineIntervalMessage,

		CantActionAttackDispatchTitle,
		CantActionAttackDispatchMessage,

		CantActionAttackDestroyedCrackTitle,
		CantActionAttackDestroyedCrackMessage,

		CantActionAttackDependencyTitle,
		CantActionAttackDependencyMessage,

		CantActionAttackGuildMemberTitle,
		CantActionAttackGuildMemberMessage,

		CantActionAbnormalDataTitle,
		CantActionAbnormalDataMessage,

		CantActionAlreadyInterceptTitle,
		CantActionAlreadyInterceptMessage,

		GuildCreateNotSelectMarkTitle,
		GuildCreateNotSelectMarkMessage,
		GuildCreateAlreadyTitle,
		GuildCreateAlreadyMessage,
		GuildCreateConfirmTitle,
		GuildCreateConfirmMessage,
		GuildCreateSuccessMessage,
		GuildCreateExistedNameTitle,
		GuildCreateExistedNameMessage,
		GuildCreateBankruptcyDetailMessage,
		GuildCreateBankruptcyMessage,
		GuildCreateMarkInvalidMessage,

		GuildJoinAlreadyTitle,
		GuildJoinAlreadyMessage,
		GuildJoinMaxMemberTitle,
		GuildJoinMaxMemberMessage,
		GuildCantJoinHold,
		GuildCantJoinAlreadyInvite,

		GuildCantJoinBankruptcy,
		GuildCantJoinBankruptcyUser,
		GuildCantJoinBankruptcyUserDetail,

		GuildJoinConfirmTitle,
		GuildJoinConfirmMessage,
		GuildJoinCancelConfirmTitle,
		GuildJoinCancelConfirmMessage,
		GuildApproveMaxMemberTitle,
		GuildApproveMaxMemberMessage,
		GuildLeaveConfirmTitle,
		GuildLeaveConfirmMessage,
		GuildForceOffConfirmTitle,
		GuildForceOffConfirmMessage,

		GuildJoinSuccessMessage,
		GuildJoinCancelSuccessMessage,
		GuildLeaveSuccessMessage,
		GuildJoinApproveSuccessMessage,
		GuildJoinRefuseSuccessMessage,
		GuildForceOffSuccessMessage,
		GuildChangeInfoSuccessMessage,

		GuildErrorAbnormalTitle,
		GuildErrorAbnormalMessage,

		GuildSetAppointTitle,
		GuildCantAppointChoice,
		GuildCantAppointMaster,
		GuildCantAppointMyself,
		GuildCantAppointManager,

		GuildSetMasterDelegateTitle,
		GuildSetMasterDelegateConfirm,
		GuildSetMasterDelegateSuccess,
		GuildCantMasterDelegateChoice,
		GuildCantMasterDelegateMyself,

		GuildMemberForceLeaveTitle,
		GuildMemberForceLeaveConfirm,
		GuildCantMemberForceLeaveChoice,
		GuildCantMemberForceLeaveMaster,
		GuildCantMemberForceLeaveMyself,
		GuildCantMemberForceLeaveManager,

		GuildInviteTitle,
		GuildInviteSuccess,
		GuildCantInviteNoLoad,
		GuildCantInviteAlreadyJoinReq,
		GuildCantInviteAlreadyJoin,
		GuildCantInviteAlreadyMember,
		GuildCantInviteInvalid,
		GuildCantInviteBankruptcy,
		GuildCantInviteBankruptcyUser,

		GuildAuthorityResignTitle,
		GuildAuthorityResignMessage,
		GuildAuthorityResignConfirm,
		GuildDismantlingTitle,
		GuildDismantlingMessage,
		GuildDismantlingConfirm,
		GuildCantDismantlingMember,

		GuildBankruptcyTitle,
		GuildBankruptcyMessage,
		GuildBankruptcyConfirm,
		GuildBankruptcyFailCoolDownWithLeftTime,
		GuildBankruptcyFailFirstWithLeftTime,

		GuildWithdrawalTitle,
		GuildWithdrawalConfirm,
		GuildWithdrawalConfirmDelegate,
		GuildWithdrawalConfirmDismantling,

		GuildNameChangeTitle,
		GuildNameChangeMessage,
		GuildNameChangeConfirm,
		GuildCantNameChangeSameName,
		GuildCantNameChangeAlreadyName,
		GuildCantNameChangeLackDia,

		GuildBuyMarkTitle,
		GuildBuyMarkConfirmTitle,
		GuildBuyMarkConfirmMessage,
		GuildBuyMarkConfirmMessage2,
		GuildBuyMarkSuccess,
		GuildBuyMarkUnknow,
		GuildBuyMarkAlready,
		GuildBuyMarkLackDia,

		GuildChangeMarkTitle,
		GuildChangeMarkConfirmTitle,
		GuildChangeMarkConfirmMessage,
		GuildChangeMarkSuccess,
		GuildChangeMarkCantBuy,
		GuildChangeMarkLackDia,
		GuildCantNoBuyMarkTitle,
		GuildCantNoBuyMarkMessage,

		GuildAuthorityDismissTitle,
		GuildAuthorityDismissMessage,
		GuildAuthorityDismissConfirm,
		GuildCantAuthorityDismissNoMember,

		GuildAuthorityAppoint,
		GuildAuthorityAppointManagerCheck,
		GuildAuthorityAppointTitle,
		GuildAuthorityAppointMessage,
		GuildCantAuthorityAppointInputName,
		GuildCantAuthorityAppointChoice,
		GuildCantAuthorityAppointNoChange,
		GuildCantAuthorityAppointNoMember,

		GuildJoinTitle,
		GuildJoinConfirmStart,
		GuildJoinConfirmStop,

		GuildActionTextFormatNormal,
		GuildActionTextFormatMember,
		GuildActionTextFormatUserCount,
		GuildActionTextEmpty,
		GuildActionTextRank,

		GuildCancelJoinTitle,
		GuildCancelJoinMessage,

		GuildInviteApproveTitle,
		GuildInviteApproveSuccess,
		GuildInviteApproveMessage,
		GuildCantInviteApproveInfo,
		GuildCantInviteApproveMaxMember,
		GuildCantInviteApproveAlreadyReq,
		GuildCantInviteApproveAlreadyJoin,

		GuildInviteRefuseTitle,
		GuildInviteRefuseSuccess,
		GuildInviteRefuseMessage,
		GuildInviteCancelTitle,
		GuildInviteCancelConfirm,

		GuildJoinApproveTitle,
		GuildJoinApproveConfirm,
		GuildJoinRefuseTitle,
		GuildJoinRefuseConfirm,

		GuildDonateTitle,
		GuildDonateInputResource,
		GuildDonateLackGoldMessage,
		GuildDonateConfirm,
		GuildDonateWithDiaConfirm,
		GuildDonateWithResConfirm,
		GuildDonateGoldConfirm,
		GuildDonateSuccess,
		GuildCantDonateDayOver,
		GuildCantDonateResource,

		GuildInviteFromChatTitle,
		GuildInviteFromChatMessage,

		/// <summary>
		/// Info, send, receive and refuse messages are grouped per diplomacy request. The groups
		/// differ in size: AskAlliance has five members, DeclarationWar two and Dependency six, so
		/// no fixed stride maps a GuildDiplomacyReqType value to its group.
		/// </summary>
		GuildAskAllianceInfo,
		GuildAskAllianceSendMsg,
		GuildAskAllianceRecvMsg,
		GuildAskAllianceRefuseTitle,
		GuildAskAllianceRefuseMsg,
		GuildDemandPeaceInfo,
		GuildDemandPeaceSendMsg,
		GuildDemandPeaceRecvMsg,
		GuildDemandPeaceRefuseTitle,
		GuildDemandPeaceRefuseMsg,
		GuildDeclarationWarInfo,
		GuildDeclarationWarMsg,
		GuildDependencySendInfo,
		GuildDependencyRecvInfo,
		GuildDependencySendMsg,
		GuildDependencyRecvMsg,
		GuildDependencyRefuseTitle,
		GuildDependencyRefuseMsg,
		GuildCancelPeaceTreatyInfo,
		GuildCancelPeaceTreatyMsg,
		GuildRenounceAnAllianceInfo,
		GuildRenounceAnAllianceMsg,
		GuildArmisticeInfo,
		GuildArmisticeSendMsg,
		GuildArmisticeRecvMsg,
		GuildArmisticeRefuseTitle,
		GuildArmisticeRefuseMsg,
		GuildRequestIndependenceInfo,
		GuildRequestIndependenceMsg,

		GuildInvalidGuild,
		GuildInvalidDiplomacy,
		GuildDiplomacyTitle,
		GuildDiplomacySuccess,
		GuildDiplomacyReqSuccess,
		GuildDiplomacyReqRefucseSuccess,
		GuildDiplomacyFailCollDown,
		GuildDiplomacyFailAuthorized,
		GuildDiplomacyFailAlready,
		GuildDiplomacyFailDone,
		GuildDiplomacyFailOtherSlave,
		GuildDiplomacyFailSlave,
		GuildDiplomacyFailBankruptcy,
		GuildDiplomacyFailOtherBankruptcy,
		GuildDiplomacyChoiceMsg,
		GuildDiplomacyChoiceWait,
		GuildDiplomacyChoiceGuild,
		GuildDiplomacyLackGoldTitle,
		GuildDiplomacyLackGoldMsg,

		GuildChoiceAlliance,

		GuildReceiveTax,

		GuildBankruptcySuccess,
		GuildBankruptcyInvalid,
		GuildBankruptcyFailCoolDown,
		GuildBankruptcyFailAlready,
		GuildBankruptcyFailLackDia,

		GuildShrineActiveTitle,
		GuildShrineActiveName,
		GuildShrineActiveExtension,
		GuildShrineExtensionExtension,
		GuildShrineExtensionDiscount,
		GuildShrineActiveConfirmTitle,
		GuildShrineActiveConfirmMessage,
		GuildShrineSetPeriodConfirmTitle,
		GuildShrineSetPeriodConfirmMessage,
		GuildShrineStopConfirmTitle,
		GuildShrineStopConfirmMessage,
		GuildShrineCancelConfirmTitle,
		GuildShrineCancelConfirmMessage,
		GuildShrineResetSameTitle,
		GuildShrineResetSameMessage,

		GuildBuildingActiveConfirmTitle,
		GuildBuildingActiveConfirmMessage,
		GuildBuildingActiveLackCondition,
		GuildBuildingActiveLackContribution,
		NoGuildBuildingDataMessage,

		GuildBuildingLackTitle,
		GuildBuildingLackResourceMessage,
		GuildBuildingLackShrineMessage,
		GuildExceedConstructionLineTitle,
		GuildExceedConstructionLineMessage,
		GuildBuildingActiveResetTitle,
		GuildBuildingActiveResetMessage,
		NoGuildBuildingMessage,
		GuildBuildingErrorTitle,
		GuildBuildingErrorNoGuild,
		GuildBuildingErrorAuth,
		GuildBuildingErrorLackResource,
		GuildBuildingErrorLackCondition,
		GuildBuildingErrorExceedConsturction,
		GuildBuildingErrorExceedActive,
		GuildBuildingErrorExceedShrine,
		GuildBuildingErrorAlearyConstuct,
		GuildBuildingErrorMaxLevel,
		GuildBuildingErrorLackGuildDiamond,
		GuildBuildingErrorLackDiamond,
		GuildBuildingErrorNoTarget,
		GuildBuildingErrorAlreadyActive,
		GuildBuildingErrorExpired,
		GuildBuildingErrorConstucting,
		GuildBuildingErrorContribution,
		GuildBuildingErrorOverLevel,

		GuildBlockUserTitle,
		GuildBlockUserDeleteTitle,
		GuildBlockUserConfirmMessage,
		GuildBlockUserSuccessMessage,
		GuildBlockUserDeleteConfirmMessage,
		GuildBlockUserDeleteSuccessMessage,
		GuildBlockUserFailInvalid,
		GuildBlockUserFailAuth,
		GuildBlockUserFailLimit,
		GuildBlockUserFailMember,
		GuildBlockUserFailAlready,
		GuildBlockUserFailLackDiamond,
		GuildBlockUserFailAbnormal,
		GuildBlockUserNoDataMessage,

		LordInfoLordName,
		LordInfoGuildName,
		LordInfoRanking,
		LordInfoRankingPoint,
		LordInfoReputation,
		LordInfoKingdomShrineCurrCount,
		LordInfoHiringHeroMaxCount,
		LordInfoConstructionMaxCount,
		LordInfoTechResearchMaxCount,
		LordInfoKingdomResvilMaxCount,
		LordInfoKingdomSettleMaxCount,
		LordInfoHiringHeroLeftCount,
		LordInfoKingdomResvilLeftCount,
		LordInfoKingdomSettleLeftCount,
		LordInfoTerritoryName,
		LordInfoKingdomLandAddress,
		LordInfoTerritoryCurrProsperity,
		LordInfoTerritoryWallHitPoint,
		LordInfoTerritoryHeroAllCount,
		LordInfoTerritoryHeroWaitCount,
		LordInfoTerritoryArmUnitCount,
		/// <summary>
		/// Archery comes before Cavalry here, unlike ArmSectionType (Cavalry 1, Archery 2).
		/// SiegeUnit, SpecialForces and Transport keep that enum's order.
		/// </summary>
		LordInfoArmUnitInfantry,
		LordInfoArmUnitArchery,
		LordInfoArmUnitCavalry,
		LordInfoArmUnitWizardry,
		LordInfoArmUnitSiegeUnit,
		LordInfoArmUnitSpecialForces,
		LordInfoArmUnitTransport,

		ChatServerLoggedInMessage,
		ChatServerNotAvailableMessage,

		ShowGoogleAdMobMessage,
		ShowADVideoTitle,
		ShowADVideoTip,
		ShowADVideoMessage,
		FailShowADVideoTitle,
		FailShowADVideoMessage,
		AlreadyRewardADTitle,
		AlreadyRewardADMessage,
		WaitRewardADTitle,
		WaitRewardADMessage,

		DeployMilitaryCorpsTitle,
		DeployMilitaryCorpsMessage,
		DeployMilitaryCorpsSuccess,

		GoogleGameVideoCaptureTitle,
		GoogleGameVideoCaptureAlready,
		GoogleGameVideoCaptureFail,

		BuildingComplete,
		ResearchComplete,
		ArmUnitDrillComplete,
		BuildingCancelComplete,
		ResearchCancelComplete,
		ArmUnitDrillCancelComplete,

		GPG_Title,
		GPG_SuccessCached,
		GPG_Success,
		GPG_ServiceMissing,
		GPG_ServiceVersionUpdateRequired,
		GPG_ServiceDisabled,
		GPG_SignInRequired,
		GPG_InvalidAccount,
		GPG_ResolutionRequired,
		GPG_NetworkError,
		GPG_InternalError,
		GPG_ServiceInvalid,
		GPG_DeveloperError,
		GPG_LicenseCheckFailed,
		GPG_Error,
		GPG_Interrupted,
		GPG_Timeout,
		GPG_Canceled,
		GPG_ApiNotConnected,
		GPG_AuthApiInvalidCredentials,
		GPG_AuthApiAccessForbidden,
		GPG_AuthApiClientError,
		GPG_AuthApiServerError,
		GPG_AuthTokenError,
		GPG_AuthUrlResolution,

		GPG_Res_Success,
		GPG_Res_SuccessWithStale,
		GPG_Res_LicenseCheckFailed,
		GPG_Res_InternalError,
		GPG_Res_NotAuthorized,
		GPG_Res_VersionUpdateRequired,
		GPG_Res_Timeout,

		ReplayContinueTitle,
		ReplayContinueMessage,

		TerritoryAbandonTitle,
		TerritoryAbandonMessage,
		TerritoryAbandonArmUnit,
		NewStartTitle,
		NewStartMessage,
		NewStartDetail,
		NewStartCompleteTitle,
		NewStartCompleteMessage,

		NoInfoFamilyList,
		NoInfoFamilyRegList,
		NoInfoFamilyTitle,
		NoInfoFamilyMessage,
		UnknowFamilyMessage,
		MaxReqFamilyMessage,
		AlreadyFamilyMessage,
		AlreadyReqFamilyMessage,
		NotReqMySelfFamilyMessage,
		FamilyDeleteTitle,
		FamilyDeleteMessage,
		FamilyRequestTitle,
		FamilyRequestMessage,
		FamilyReqTitle,
		FamilyReqCancelMessage,
		FamilyReqApproveMessage,
		FamilyReqRefuseMessage,
		FamilyCanceledMessage,
		ChoiceFailFamilyAlphaGoMessage,

		HellCallTitle,
		HellCallSubTitle,
		HellCallSuccess,
		HellCallSuccess2,

		DispatchTipMessage,
		DispatchMessage,
		Dispatch2Message,
		DispatchCatchMessage,
		DispatchCatchNewMessage,
		DispatchReturnMessage,
		DispatchReturn2Message,

		DispatchCaptureTitle,
		DispatchCaptureSuccessMessage,
		DispatchCaptureFailMessage,

		HeroCaptureField,

		GreetingTip,

		GreetingTitle,
		GreetingMessage,

		NotifyBuildingTitle,
		NotifyBuildingMessage,
		NotifyResearchTitle,
		NotifyResearchNotifyMessage,
		NotifyArmUnitDrillTitle,
		NotifyArmUnitDrillNotifyMessage,
		NotifyHeroActionTitle,
		NotifyHeroActionNotifyMessage,

		HeroNewSkillTitle,
		HeroNewPropertyMessage,
		HeroNewSkillMessage,
		HeroNewSkillSkipTitle,
		HeroNewSkillSkipMessage,

		ChattingUserNotExistTitle,
		ChattingUserNotExistMessage,
		ChattingUserInfo,
		ChattingUserManage,
		ChattingUserMngTipMessage,

		ChattingUserBlockSuccessMessage,
		ChattingUserBlockCancelSuccessMessage,
		ChattingUserBlockFailTitle,
		ChattingUserBlockNotExistUserMessage,
		ChattingUserBlockAlreadyBlockMessage,
		ChattingUserBlockFailMyselfMessage,
		ChattingUserBlockIsNothingMessage,

		ChattingBlackListPopupTipMessage,

		ChattingPrivateMyselfMessage,
		ChattingPrivateErrorTitle,
		ChattingPrivateErrorCommonMessage,
		ChattingPrivateErrorKingdomMessage,
		ChattingPrivateErrorGuildMessage,

		LordHeroGreetingResetTitle,
		LordHeroGreetingResetMessage,

		SortTerritoryListTipMessage,
		SortHeroActionTipMessage,
		AllHeroExploreSelectTip,
		AllHeroExploreInfoTip,
		AllHeroExploreCommanderTip,

		HeroUnionTipMessage,
		HeroUnionDescriptionMessage,
		HeroUnionSucccessMessage,

		HeroSkillTransDescMessage,
		HeroSkillTransWarningMessage,

		HeroSkillTransUseGoldMessage,
		HeroSkillTransUseDiaMessage,
		HeroSkillTransGoldMessage,
		HeroSkillTransDiaMessage,

		HeroSkillTransPerfectMessage,
		HeroSkillTransSuccessMessage,
		HeroSkillTransFailMessage,

		HeroSkillTransHeroCardRemoveMessage,
		HeroSkillTransHeroCardRemainMessage,

		WarehouseItemTitle,
		WarehouseDescTitle,
		WarehouseDescDescription,

		ResearchInactiveTitle,
		ResearchInactiveMesssage,

		ShrineTaxBankruptcyMessage,

		ArmUnitDeleteTitle,
		ArmUnitDeleteMessage,
		ArmUnitDeleteSucceedMessage,

		UnknownErrorTitle,
		UnknownErrorMessage,

		OverOneMonthWarningTitle,
		OverOneMonthWarningMesaage,
		OverOneMonthTypeDrill,
		OverOneMonthTypeBuild,
		OverOneMonthTypeResearch,

		CancelConstructionTitle,
		CancelConstructionMessage,
		CancelArmUnitDrillTitle,
		CancelArmUnitDrillMessage,
		CancelTechResearchTitle,
		CancelTechResearchMessage,

		DownTechConfirmTitle,
		DownTechConfirmMessage,
		DownTechFinalConfirmMessage,
		DownTechCompleteMessage,

		ReduceTitle,
		ReduceConstructionMessage,
		ReduceDrillMessage,
		ReduceResearchMessage,

		HeroCollectTitle,
		HeroCollectConfirmReward,
		HeroCollectConfirmMessage,
		HeroCollectConfirmMessageResource,
		HeroCollectRewardFailAlready,
		HeroCollectRewardFailIncomplete,
		HeroCollectRewardNotComplete,
		HeroCollectRewardComplete,

		BattleCommanderEmpty,
		BattleStrategyInfantry,
		BattleStrategyCavalry,
		BattleStrategyArchery,
		BattleStrategySiegeUnit,
		BattleStrategyWizard,
		BattleStrategyRound,
		BattleStrategyCommander,
		BattleStrategyNoAppendRound,
		BattleStrategyAppendRound,
		BattleResultWin,
		BattleResultLose,
		BattleResultDraw,
		BattleWinTitle,
		BattleWinMessage,
		BattleLoseTitle,
		BattleLoseMessage,

		BattleDamageBlock,

		NoLordAbleHeroMessage,
		NoMilitaryActionArmUnitMessage,
		NoInfoConsumableHeroMessage,

		HeroAttrTransUnable,
		HeroAttrTransNotice,
		HeroAttrTransRandom,
		HeroAttrTransSelect,
		HeroAttrTargetRandom,
		HeroAttrTargetSelect,
		HeroAttrRandomRandom,
		HeroAttrRandomSelect,
		HeroAttrSelectRandom,
		HeroAttrSelectSelect,
		HeroAttrTransConfirmTitle,
		HeroAttrTransConfirm,
		HeroAttrTransProcessConfirm,
		HeroAttrTransProcessComplete,
		HeroAttrTransInfo,
		HeroAttrTransCancelTitle,
		HeroAttrTransCancel,
		HeroAttrTransFailTitle,
		HeroAttrTransFailLord,
		HeroAttrTransFailTerritory,
		HeroAttrTransFailInvalidHero,
		HeroAttrTransFailLockHero,
		HeroAttrTransFailNoUnique,
		HeroAttrTransFailInvalidSlot,
		HeroAttrTransFailSkillTransType,
		HeroAttrTransFailAlearyProperty,
		HeroAttrTransFailLackDia,
		HeroAttrTransFailInvalidProperty,
		HeroAttrTransErrorInvaildTerritory,

		AllTradeTitle,
		AllTradeUnableMessage,
		AllTradeFailResearch,
		AllTradeFailLackDia,
		AllTradeDescription,
		AllTradeTerritory,
		AllTradeEnableTradeCount,
		AllTradeDiaInfo,
		AllTradeConfirm,

		GameCenterLoginTitle,
		GameCenterLoginMessage,

		GameMenuSaveTitle,
		GameMenuSaveMessage,
		GameMenuResetTitle,
		GameMenuResetMessage,

		MessagePageInfo,

		SpecialThanksMessage,

		PremiumQuestConfirmMessage,
		PremiumQuestConfirmMessageConfirm,
		PremiumQuestMessage,
		PremiumQuestAbandonConfirmTitle,
		PremiumQuestAbandonConfirmMessage,

		ArmPreset,
		ArmPresetSaveSuccess,
		ArmPresetSaveFail,
		ArmPresetRenameFail,
		ArmPresetDelete,
		ArmPresetEmpty,
		ArmPresetNoUnit,

		RestrictedIAP,

		HeroMaxLevelTitle,
		HeroMaxLevelMessage,

		FBSocialErrorTitle,
		FBSocialInitError,
		FBSocialRewardErrorInvalid,
		FBSocialRewardErrorAlready,
		FBSocialRewardErrorUnknown,
		FBSocialShareCancel,

		FBHireHeroMainMessage,
		FBHiretHeroSubMessage,
		FBHiretHeroRewardMessage,

		FBCollectHeroMainMessage,
		FBCollectHeroSubFormMailMessage,
		FBCollectHeroSubCheckMessage,
		FBCollectHeroRewardMessage,

		FBGuildMainMessage,
		FBGuildSubMessage,
		FBGuildRewardMessage,

		FBVIPMainMessage,
		FBVIPSubMessage,
		FBVIPRewardMessage,

		FBChapterMainMessage,
		FBChapterSubMessage,
		FBChapterRewardMessage,

		FBHeroineMainMessage,
		FBHeroineSubMessage,
		FBHeroineRewardMessage,

		FBRewardMessage,

		FBShareHireHeroTitle,
		FBShareHireHeroMessage,
		FBShareCollectHeroTitle,
		FBShareCollectHeroMessage,
		FBShareCreateGuildTitle,
		FBShareCreateGuildMessage,
		FBShareVIPTitle,
		FBShareVIPMessage,
		FBShareChapterClearTitle,
		FBShareChapterClearMessage,
		FBShareHeroineTitle,
		FBShareHeroineMessage,
		FBShareUserGrade2Title,
		FBShareUserGrade2Message,
		FBShareUserGrade3Title,
		FBShareUserGrade3Message,
		FBShareUserGrade4Title,
		FBShareUserGrade4Message,

		MessageForwardDescription,
		MessageForwardTitle,
		MessageForwardConfirm,
		MessageForwardSuccess,

		MessageForwardInvalidMyself,
		MessageForwardInvalidTarget,
		MessageForwardInvalidMessage,
		MessageForwardUnable,

		BattleLogAttaker,
		BattleLogDefender,
		BattleLogRound,
		BattleLogSectionTitle,
		BattleLogSectionMessage,
		BattleLogCastleGate,
		BattleLogAttackGateMessage,
		BattleLogAttackHeroMessage,
		BattleLogAttackMessage,
		BattleLogHeroName,
		BattleLogHeroNormalAtk,
		BattleLogHeroSkillAtk,
		BattleLogNoMorePrevInfo,
		BattleLogNoMoreNextInfo,

		ExceedHiringHeroCountJustCollectMessage,

		TradeRequestOverThreeDays,
		TradeRequestOverOneWeek,

		ConvoyEmptyTitle,
		ConvoyEmptyMessage,

		KingdomActionNoArmUnitMessage,

		VNCommentTip,

		HeroMentDeleteTitle,
		HeroMentDeleteMessage,
		HeroMentReportTitle,
		HeroMentReportMessage,
		HeroMentLikeTitle,
		HeroMentLikeMessage,

		HeroMentWriteSuccess,
		HeroMentDeleteSuccess,
		HeroMentReportSuccess,
		HeroMentLikeSuccess,

		HeroMentAlreadyReport,
		HeroMentAlreadyLike,
		HeroMentNotMyselfLike,

		ItemEnchantFormat,
		ItemEnchantProfileFormat,

		ItemTransFailInvenFull,
		ItemTransFailStorageFull,
		ItemTransFailNotExistStorage,
		ItemTransFailFindEquipSlot,
		ItemTransSuccess,
		ItemTransFailTitle,
		ItemTransFailLord,
		ItemTransFailInvalidHero,
		ItemTransFailInvalidSlot,
		ItemTransFailLackSpace,
		ItemTransFailInvaidCount,
		ItemTransFailSamePosition,
		ItemTransFailNotTerritory,
		ItemTransFailDeployHero,

		ItemDeleteConfirmTitle,
		ItemDeleteConfirmMessage,
		ItemDeleteConfirmLastMessage,
		ItemDeleteFailTitle,
		ItemDeleteFailLord,
		ItemDeleteFailInvalidHero,
		ItemDeleteFailInvalidCount,

		ItemDropTitle,
		ItemDecomposeTitle,
		ItemSendHeroTitle,
		ItemNoSelectableItem,
		ItemNoSelectedItem,
		ItemSendNoSelectedItem,
		ItemSendLackHeroInventory,

		ItemUseTitle,
		ItemUseSuccess,
		ItemUseFailTitle,
		ItemUseFailOnlyConsumable,
		ItemUseFailLackCount,
		ItemUseFailUnable,
		ItemUseFailShield,
		ItemUseFailPremiumQuest,
		ItemUseFailLackStorage,
		ItemUseFailNotExistStorage,
		ItemUseFailHireHero,
		ItemUseFailShrine,

		ItemWarningTitle,
		ItemHeroInventoryFull,
		ItemWarningHeroItem,
		ItemWarningStorageItem,
		ItemUntouchableEquip,

		ItemMessageFormat,
		ItemSummaryFormat,

		LoginRewardTitle,
		LoginRewardMessage,
		LoginRewardCompMessage,
		LoginRewardState,

		ItemEnchantTitle,
		ItemEnchantConfirmMessage,
		ItemEnchantUnable,
		ItemEnchantFailLord,
		ItemEnchantFailInvalidHero,
		ItemEnchantFailInvalidItem,
		ItemEnchantFailNotEquipItem,
		ItemEnchantFailLackRes,

		ItemBreakTitle,
		ItemBreakMessage,
		ItemBreak2Message,
		ItemBreakCompleteMessage,
		ItemBreakComplete2Message,
		ItemBreakCompleteNoResMessage,
		ItemBreakCompleteNoRes2Message,
		ItemBreakResTitle,
		ItemBreakResultMessage,
		ItemBreakConfirmMessage,
		ItemBreakConfirmHighGradeMessage,
		ItemBreakEndMessage,
		ItemBreakNoResMessage,
		ItemBreakNoResResult,
		ItemBreakFailLord,
		ItemBreakFailInvalidHero,
		ItemBreakFailInvalidItem,
		ItemBreakFailNotEquipItem,
		ItemBreakResFormat,
		ItemBreakResResultFormat,
		ItemBreakNextInfoFormat,
		ItemBreakNextNotChangeFormat,

		CoffeePackageConfirmMessage,
		CoffeePackageComplete,
		CoffeePackageThanks,

		GetHeroByMessage,
		ClickHeroProfileForInfo,
	
		ItemUseResultMessage,
		ItemRewardItem,
		ItemRewardPoint,
		ItemRewardUnit,
		ItemRewardRes,
		ItemRewardEssence,
		ItemRewardInStorage,
		ItemRewardInTerritory,
		ItemRewardInAllTerritory,
		ItemRewardToUser,
		ItemRewardByMessage,

		LoginRewardTodayItemMessage,
		LoginRewardAttendTitle,
		LoginRewardAttendItemMessage,

		ItemEffectPlusFormat,
		ItemEffectMinusFormat,

		CoffeeADMessage,
		CoffeeADOpenURL,
		NextRollBookItemIsFree,
		NextRollBookItemMessage,

		HeroInfoTitle,
		HeroInfoMessage,
		HeroUnhireTitle,
		HeroUnhireMessage,

		ExtendSubscriptionTitle,
		ExtendSubscriptionMainMsg,
		ExtendSubscriptionSubMsg,
		ExtendSubscriptionInfoMsg,
		ExtendSubscriptionShopLink,

		InjuredHeroCantHealTitle,
		InjuredHeroCantHealMessage,

		VisualNovelMent,

		NoInfoExplorationListMessage,
		HeroSelectTitle,
		HeroSelectRequireNoArmUnit,
		HeroSelectInventoryFull,

		HeroInviteTitle,
		HeroInviteSuccess,
		HeroInviteFailBeginner,
		HeroInviteFailExplorationAlreadyStart,
		HeroInviteFailExplorationRestartCooltime,
		HeroInviteFailExplorationAlreadyJoin,
		HeroInviteFailExplorationInviteCooltime,
		HeroInviteFailFullMemeber,
		HeroInviteAllFamilyConfirm,
		HeroInviteSelectedFamilyConfirm,
		HeroInviteCoolTime,
		NoPartyMemeber,

		HeroApproveTitle,
		HeroApproveSuccess,
		HeroApproveRefuseSuccess,
		HeroApproveFailBeginner,
		HeroApproveFailExplorationAlreadyStart,
		HeroApproveFailExplorationAlreadyJoin,
		HeroApproveFailMaxMember,
		HeroApproveFailMoveableHero,
		HeroApproveFailArmunit,
		HeroApproveFailCooltime,

		ShrineExplorationAcceptTitle,
		ShrineExplorationAcceptMessage,
		ShrineExplorationRefuseTitle,
		ShrineExplorationRefuseMessage,
		DeleteExplorationMemberTitle,
		DeleteExplorationMemberTitleConfirm,
		ShrineExplorationStartTitle,
		ShrineExplorationStartConfirm,
		ShrineExplorationNotLeader,
		ShrineExplorationCancelTitle,
		ShrineExplorationCancelConfirm,
		ShrineExplorationCancelHeroConfirm,
		ShrineExplorationCancelLeader,

		ShrineExplorationCancelFailAlreadyStart,

		AllHeroHealTitle,
		AllHeroHealConfirm,

		QuestCallHellArmUnitTitle,
		QuestCallHellArmUnitConfirm,

		ShrineExploreCompleteMessage,

		NoNeedHealHeros,
		HeroNoSkillNoProp,
		HeroNoProp,

		HireHeroFailInMessage,

		VisitTimeFormat,
		WorldNameFormat,
		KingdomNameFormat,
		TerritoryNameFormat,
		WorldAddressFormat,
		KingdomAddressFormat,
		LordNameFormat,
		HistoryAddressFormat,

		AddrMoveName,
		AddrMoveDescription,

		ResInfoTitle,
		ResInfoTip,
		ResInfoCurRes,
		ResInfoProtectRes,
		ResInfoUnprotectRes,
		ResInfoProtectFormat,
		ResInfoUnprotectFormat,

		NoticeCanGoKingdom,
		NoticeRemainShield,
		VNReportDescription,

		AttackPenaltyTitle,
		AttackPenaltyMessage,
		ShrineAttackPenaltyTitle,
		ShrineAttackPenaltyMessage,

		SettlementInputNameTip,

		HeroStateNormal,
		HeroStateInjury,

		/// <summary>
		/// Ten formation names run consecutively here. Only the first and last share names with
		/// HeroFormation, whose Count is also 10.
		/// </summary>
		FormationNoFormation,
		FormationPointer,
		FormationCraneWing,
		FormationFishScales,
		FormationGoose,
		FormationSpear,
		FormationWinnowBasket,
		FormationLongSnake,
		FormationSquareCircle,
		FormationDelivery,

		OpenLevelMessage,

		CreateCorpsTitle,
		CreateCorpsNotCommander,
		CreateCorpsResetConfirm,

		/// <summary>
		/// The seven buff lines follow ArmSectionType's order, Infantry 0 to Transport 6, so while
		/// the run stays unbroken each one is InfantryCorpsAtkBuff plus the section number.
		/// </summary>
		InfantryCorpsAtkBuff,
		CavalryCorpsAtkBuff,
		ArcheryCorpsAtkBuff,
		WizardryCorpsAtkBuff,
		SiegeUnitCorpsAtkBuff,
		SpecialForcesCorpsAtkBuff,
		TransperCorpsConvoyBuff,

		HeroCorpsNoHero,
		HeroCorpsConfirm,
		HeroCorpsSuccess,

		HeroCorpsErrorNotExistCorps,
		HeroCorpsErrorLord,
		HeroCorpsErrorInvalidHero,
		HeroCorpsErrorAlreadyCorpHero,
		HeroCorpsErrorInvalidFlag,
		HeroCorsErrorInvalidFormation,
		HeroCorsErrorInvalidPositionHero,
		HeroCorpsErrorExceedCorps,
		HeroCorpsErrorCooltime,
		HeroCorpsErrorNotChanged,

		HeroCorpsArmunitMoveToCommander,
		HeroCorpsArmunitOnlyCommander,

		NoDrillableArmUnit,

		CantunhireHeroInCorps,
		CantselectHeroInCorps,

		HeroReleaseBuildingTitle,
		HeroReleaseBuildingMessage,

		CanDeployHeroMessage,
		CanDeploy2HeroMessage,
		CantLordOrDeployedHeroMessage,

		CorpsHeroUnableMessage,

		NoSelectableHero,
		NoSelectableBuilding,

		PatrolDeployCancelTitle,
		PatrolDeployCancelMessage,

		NoEffectDeployHeroMsg,

		DeployBuffFormat,
		DailyItemFormat,
		NoVilItemResource,

		HeroIsLord,
		HeroIsHead,
		HeroIsInBuilding,
		HeroIsCorpsMember,
		HeroIsWaiting,
		HeroIsMoving,
		HeroIsNotThisTerr,
		HeroIsDispatched,
		HeroIsPatrol,
		HeroIsExploreReady,
		HeroIsExplore,
		HeroIsHurt,
		HeroIsTraining,

		ReportTitle,
		ReportMessage,

		ActionLordHeroTitle,
		ActionLordHeroNoArmUnitMessage,

		LackElementTitle,
		LackElementMessagse,

		CorpsMemberIsHurtTitle,
		CorpsMemberIsHurtMessage,

		HeroDeployPatrolNoArmUnit,

		HeroPatrolDesc,
		HeroPatrolMax,
		NoReportInfoMessage,

		BlockSendMessage,
		BlockSendChatting,

		HeroResellTitle,
		HeroResellMessage,
		HeroResellFailNoTarget,
		HeroResellFailAlready,
		HeroResellFailUnhireHero,

		TradeShopMessage,
		TradeShopRefreshTime,
		TradeShopConfirmTitle,

		TradeNoItemMessage,

		CorpsHeroTitle,
		CorpsHeroSkillTransErrorMessage,
		ResetSelectedHeroMessage,

		CorpsMemberIsEmpty,
		NoCorpsMessage,
		
		CorpsInfoTitle,
		CorpsInfoUnableChangeInfo,

		NewCollectHeroTitle,
		NewCollectHeroMessage,

		KingdomTradeCanQuickSale,
		TradeQuickSaleTitle,
		TradeQuickSaleMessage,
		NoHeroCollectMessage,

		HeroCorpsRemoveConfirm,
		HeroCorpsRemoveCooltime,

		ArmUnitHealingTitle,
		ArmUnitHealingConfirmMessage,

		SelectableHeroCountIsOver,
		SelectExpTargetHero,
		SourceHeroNotSkill,

		HeroUnionDescriptionMessage2,

		WaitHeroTraininig,
		HeroTraininging,
		NewHeroTraininging,

		NoHeroTraininig,

		ActionInfoCrack,
		ActionInfoBigCrack,
		ActionInfoVillage,
		ActionInfoScout,

		FeedbackBuildingDeploy,
		FeedbackPatrol,
		FeedbackAttack,
		FeedbackReport,

		GuildQuestResetTitle,
		GuildQuestResetMessage,

		GuildQuestMemeberContributionTitle,
		GuildQuestMemeberContributionMsg,
		GuildQuestAuthFailTitle,
		GuildQuestAuthFailMessage,
		GuildQuestRefreshFailMessage,
		GuildQuestEndConfirmMessage,

		ResponceFailTitle,
		ResponceFailLandSearch,

		BundleDownReqTitle,
		BundleDownReqMessage,

		NTMSG_ErrorTitle,
		NTMSG_ErrorNetwork,
		NTMSG_ErrorTimeout,
		NTMSG_ErrorServer,
		NTMSG_ErrorService,
		NTMSG_ErrorSession,
		NTMSG_ErrorClientVersion,
		NTMSG_ErrorCodeDataVersion,
		/// <summary>
		/// The Temporary and Permanent ban errors are adjacent here, as BannedUserTemporary 11 and
		/// BannedUserPermanent 12 are in CommonState.
		/// </summary>
		NTMSG_ErrorBannedUser_Temporary,
		NTMSG_ErrorBannedUser_Permanent,
		NTMSG_ErrorBundleDataVersion,
		NTMSG_ErrorBundleDataVersionWithPoint,
		NTMSG_ErrorNotReadyFunction,
		NTMSG_ErrorClientVersionConfirm,
		BattleDefenderArm,
		BattleAttackerArm,
		CollectCompleteMessage,
		DispatchActionMessage,
		DispatchBackMessage,
		DispatchActionCancelMessage,
		GuildBuildingActiveMaxOn,
		GuildBuildingActiveMaxOff,
		GuildDiplomacyApproveSuccess,
		GuildDiplomacyApproveRefuseSuccess,
		GuildDiplomacyDoneMsg,
		GuildDiplomacyFailMsg,
		HeroAttrTransSelectTransY,
		HeroAttrTransSelectTransN,
		HeroAttrTransSelectTargetY,
		HeroAttrTransSelectTargetN,
		HeroDeployBuildingMessage,
		HeroPatrolMessage,
		HeroLordOfStatue,
		HeroLordOfCastle,
		ItemBreakResMessage,
		ItemBreak2ResultMessage,
		ItemBreak2ResMessage,
		LoginRewardGifitemMessage,
		LoginRewardGetItemMessage,
		/// <summary>
		/// ValPlus and ValMinus are the last values, so strings appended after them leave all
		/// earlier numbers unchanged.
		/// </summary>
		ValPlus,
		ValMinus,
	}

	/// <summary>
	/// User = 0 is written out, Guild is 1 and Family is 2.
	/// </summary>
	public enum MessageTarget
	{
		None = -1,
		User = 0,
		Guild,
		Family,
	}

	/// <summary>
	/// Notice 0 to DateSplite 18 in list order, with no Count.
	/// </summary>
	public enum MessageType
	{
		None = -1,
		Notice = 0,
		User,
		AttackSelf,
		AttackEnemy,
		ScoutingSelf,
		ScoutingEnemy,
		Convoy,
		Moving,
		Settlement,
		Dispatch,
		Trade,
		Exploration,
		Sended,
		AllExplore,
		Foward,
		RequestSubmit,
		Report,
		Old,
		DateSplite
	}

	/// <summary>
	/// AllMove 0 to MilitaryMove 3, with Count 4.
	/// </summary>
	public enum MilitaryMovementType
	{
		None = -1,
		AllMove,
		NormalMove,
		SpecialMove,
		MilitaryMove,
		Count
	}

	/// <summary>
	/// ArmUnitInfo 0 to CorpsInfo 3, with Count 4.
	/// </summary>
	public enum MilitaryType
	{
		None = -1,
		ArmUnitInfo,
		CorpsForm,
		CorpsDetail,
		CorpsInfo,
		Count
	}

	// reference: UserMessage structure
	public enum MoveItemError
	{
		/// <summary>
		/// None 0 is the default, and the six errors take 1 to 6 in list order, from NotFoundUnit
		/// to SamePosition.
		/// </summary>
		None,
		NotFoundUnit,
		NotFoundHero,
		NotFoundItem,
		NotFoundSlot,
		NotMatchItemCount,
		SamePosition,
	}

	/// <summary>
	/// All 0 to Diplomacy 3 are written out. All takes 0, so the default value is All.
	/// </summary>
	public enum NormalMessageType
	{
		None = -1,
		All = 0,
		Notice = 1,
		HeroAction = 2,
		Diplomacy = 3
	}

	/// <summary>
	/// SUCCESS 0 is the default, and the six failure codes follow from 1 to 6.
	/// </summary>
	public enum NT_ResultCode
	{
		SUCCESS,
		LANDDATA_INVALIDATE_ERROR,
		NOT_FOUND_RELATION_DATA,
		RELATION_DATA_INVALIDATE,
		NOT_ENOUGH_TRADEGOODS,
		NOT_ENOUGH_DIAMOND,
		QUICKSALE_AVAILIABLE_OVER,
	}

	/// <summary>
	/// Normal 0 is the default and IconButton is 1.
	/// </summary>
	public enum PopButtonType
	{
		None = -1,
		Normal,
		IconButton,
	}

	public enum PopupIconType
	{
		None = -1,
		/// <summary>
		/// Admin is 0 and each icon after it is one higher, across the whole list, with no Count.
		/// </summary>
		Admin, // 관리사무실
		Authority, // 권한위임
		BuildingManagement, // 건축관리
		Contribution, // 기여도
		DiplomaticManagement, // 외교관리
		Donate, // 기부
		Guild, // 길드
		Dismantling, // 해산
		Master, // 길드장
		MasterMandate, // 길드장 위임
		MemberManager, // 가입 관리
		NameChange, // 길드명 변경
		Withdrawal, // 길드 탙어
		HRManagement, // 인사 관리
		Invite, // 초대
		JoinReq, // 가입 요청
		Info, // 정보 보기
		Bankruptcy, // 파산
		AuthorityResign, // 권한 사퇴
		MarkChange, // 마크 변경
		Alliance, // 동맹
		Armistice, // 정전
		CancelPeace, // 종전 협정 파기
		DemandPeace, // 종전 요구
		Dependency, // 속국
		DiplomacyHistory, // 외교 역사
		Independence, // 독립
		RenounceAnAlliance, // 동맹 파기
		War, // 전투
		Ranking, // 랭킹
		Action, // 행동
		DiplomacyMaster, // 지배적 우위
		Timer, // 타이머
		Date, // 날짜
		TradeGold, // 교역 금
		Appoint, // 임명
		Dia, // 다이아
		CashDia, // 캐쉬 다이아
		VIP, // VIP
		BlockUser, // 블록 유저
		FamilyAction, // 가문 행동
		Up, // Up
		Down, // Down
		Stay, // Stay
		Hero, // 영웅
		Reputation, // 축하포인트
		GuildDonate, // 길드기부
		LordName, // 영주 이름
		Point, // 포인트
		FamilyReputation, // 가문 축하포인트
		TakenShrine, // 성지 점령
		Research, // 연구
		AbleVil, // 개척지
		AbleTerr, // 영지
		VilNotice, // 개척지 알림
		Terrname, // 영지명
		KingdomAddr, // 왕국 좌표
		TerrContribution, // 영지 기여도
		CastleDef, // 주성 병력 표시
		TerriReadyHero, // 주둔지 대기 영웅 표시
		TerriReadyArmy, // 주둔지 병력 표시
		/// <summary>
		/// ArmMarkInfantry to ArmMarkTransport put Archery before Cavalry, unlike ArmSectionType,
		/// so an icon cannot be found by adding a section number to ArmMarkInfantry.
		/// </summary>
		ArmMarkInfantry,
		ArmMarkArchery,
		ArmMarkCavalry,
		ArmMarkWizardry,
		ArmMarkSiegeUnit,
		ArmMarkSpecialForces,
		ArmMarkTransport,
		Change,
		Water, // 물
		Fire, // 불
		Light,// 빛
		Wind, // 바람
		Earth,// 땅
		MiniArrow_Up,
		MiniArrow_Down,
	}

	public enum PopupType
	{
		/// <summary>
		/// LoadingPopup is 0 and each popup after it is one higher, across the blank-line groups,
		/// with no Count. A popup added mid-list renumbers all later ones.
		/// </summary>
		None = -1,
		LoadingPopup,
		AlertPopup,

		BuildingPopup,
		BuildingProfilePopup,
		BuildingInfoPopup,
		CastleInfoPopup,
		BarracksInfoPopup,
		TempleInfoPopup,
		MarketInfoPopup,
		TrainingHeroInfoPopup,

		MilitaryPopup,
		MilitaryMovementPopup,
		MilitaryCorpsPopup,
		ArmHealingPopup,
		ArmUnitProfilePopup,
		ArmUnitDrillPopup,
		ArmUnitDeployPopup,
		HeroActionPopup,
		HeroCardProfileMainPopup,
		HeroCardProfilePopup,
		HeroSkillTransPopup,
		HeroTrainingPopup,

		LaboratoryPopup,
		TechProfilePopup,

		DiplomacyPopup,
		QuestListPopup,
		VNReplayListPopup,
		QuestProfilePopup,
		ShopItemListPopup,
		MessageListPopup,
		MessageDetailPopup,
		ChattingPopup,

		TerritoryListPopup,
		KingdomLandInfoPopup,
		KingdomActionPopup,
		KingdomActionResPopup,

		MercenaryRecruitPopup,

		RankingListPopup,

		GuildListPopup,
		GuildInfoPopup,
		GuildCreatePopup,

		GameOptionPopup,
		CustomerMessagePopup,
		ResourceInfoPopup,

		ServerListPopup,
		LanguageListPopup,
		LoginPopup,
		GameIDCreationPopup,
		GameIDChangePopup,
		AccountPopup,
		InputPopup,
		InputContentsPopup,
		ProvisionPopup,

		VIPInfoPopup,
		ShrineBuildingInfoPopup,
		ShrineInfoPopup,
		TaxOfficeInfoPopup,
		DelphiInfoPopup,
		KakaoFriendsPopup,
		ShopItemExtensionPopup,
		VisualNovelReplayPopup,

		FamilyPopup,
		FamilyRegPopup,

		HeroMessagePopup,

		GuildDiplomacyPopup,
		GuildManagerPopup,
		GuildManagerListPopup,
		GuildInvitePopup,
		GuildDonatePopup,
		GuildDiplomacyStatePopup,
		GuildHistoryPopup,
		GuildResourcePopup,

		NewHeroPopup,

		TradePostInfoPopup,
		DispatchActionPopup,

		HeroNewSkillInfoPopup,

		ChattingUserMngPopup,
		ChattingBlackListPopup,
		ChattingPrivateNickNameInputPopup,

		HeroHealingPopup,

		AllExplorePopup,
		HeroUnionPopup,

		WarehouseInfoPopup,
		GuildBuildingPopup,
		GuildBuildingMngPopup,
		GuildShrineActivePopup,
		GuildBlockUserPopup,
		GuildBlockUserListPopup,
		MilitaryDetailPopup,

		HeroAttrTransPopup,
		AllTradePopup,
		LoginServerPopup,
		GameMenuMngPopup,

		ArmSettingPopup,
		PremiumQuestConfirmPopup,
		PremiumQuestPopup,
		ForwardInputPopup,

		EventMainPopup,
		WeekEventPopup,
		WeekEventDetailPopup,
		CrackInfoPopup,
		CrackLogPopup,

		HeroCommentListPopup,
		HeroCommentPopup,

		MiniItemStoragePopup,
		HeroItemProfilePopup,
		HeroItemMovePopup,
		ItemManagePopup,
		HeroItemActionPopup,
		RollBookPopup,

		HeroItemEnchantPopup,
		HeroItemBreakPopup,
		ShopItemInfoPopup,
		CoffeeCompletePopup,
		NewHeroInfoPopup,
		ItemUseResultPopup,
		CoffeeAdPopup,
		NextRollbookItemPopup,
		ItemNoticePopup,

		HellgateInfoPopup,
		HellgateUserMngPopup,
		HellgateUserInvitePopup,

		// Exploration
		HeroSelectPopup,

		CorpsCreatePopup,
		FlagCreatePopup,
		CorpsFlagSelectPopup,

		LordSelectPopup,

		HeroDeployBuildingPopup,
		HeroPatrolPopup,

		ReportInfoPopup,

		SpecialQuestPopup,

		CollectionPopup,

		// Large Map
		DispatchDetailPopup,
		QuickMovePopup,

		GuildQuestListPopup
	}

	/// <summary>
	/// Consumable 0, NonConsumable 1 and Subscription 2 are all written out, and Consumable is the
	/// default.
	/// </summary>
	public enum ProductType
	{
		// 소모성
		Consumable = 0,
		// 비소모성
		NonConsumable = 1,
		// 정기 결제소모성
		Subscription = 2,
	}

	/// <summary>
	/// None 0 is the default, Normal is 1 and the last member is 2.
	/// </summary>
	public enum Publisher
	{
		None = 0,
		Normal,
		Kakao,
	}

	/// <summary>
	/// Members up to Earth are implicit (Prosperity 0 to Earth 25), and MainQuest = 26 is written
	/// to continue that run, so a member inserted before MainQuest would also be 26 and equal it.
	/// From 26 to 53 every value is written out, and the guild block restarts at 100 and runs to
	/// 120.
	/// </summary>
	public enum QuestEndType
	{
		None = -1,
		Prosperity = 0,
		BuildingLevel,
		TechLevel,
		ArmUnit,
		CrackCount,
		ExplorationCount,
		TradeCount,
		HeroCount,
		CreateGameID,

		Gold,
		Food,
		Wood,
		Iron,
		Diamond,
		
		Review,
		Guild,
		ArmUseCount,
		ShrineCount,
		TradeItemCount,
		BigCrackCount,
		ScoutingCount,
		Water,
		Fire,
		Light,
		Wind,
		Earth,

		MainQuest = 26,
		CallHellArmUnit = 27,
		ReceiveReport = 28,
		Patrol	= 29,

		Daily = 30,
		Weekly = 31,

		MainQuestCount = 32,
		DailyQuestCount = 33,

		CollectedHeroGrade = 34,
		CollectedHeroArea = 35,
		CollectedHeroPosition = 36,
		SpicialHiredHero = 37,

		HeroLevel = 38,
		HiredHeroMax = 39,

		HeroDrill = 40,
		SkillTrans = 41,

		ConstructionCount = 42,
		AttackCount = 43,
		VillageCount = 44,
		SpicialBuyItem = 45,

		DailyQuestTotal = 46,
		WeeklyQuestTotal = 47,

		UnionHeroCount = 48,

		HiredHeroGrade = 49,
		HiredHeroArea = 50,
		HiredHeroPosition = 51,

		VideoAdViewCount = 52,
		MsgSendSameKingdomCount = 53,

		// 길드
		GuildMember = 100,
		GuildTrade = 101,
		GuildArmUnit = 102,
		GuildDailyQuest = 103,
		GuildDailyCrack = 104,
		GuildDailyBigCrack = 105,
		GuildShrineCount = 106,
		GuildVillageCount = 107,
		GuildScout = 108,
		GuildAlliance = 109,
		GuildPeace = 110,
		GuildWar = 111,
		GuildArmistice = 112,
		GuildDiamond = 113,
		GuildGold = 114,
		GuildWater = 115,
		GuildFire = 116,
		GuildLight = 117,
		GuildWind = 118,
		GuildEarth = 119,
		GuildMemberContribution = 120,
	}

	/// <summary>
	/// Main 0, Daily 1 and Weekly 2, with Count 3. QuestType has Weekly at 7, so list types and
	/// quest types are not interchangeable by number.
	/// </summary>
	public enum QuestListType
	{
		None = -1,
		Main,
		Daily,
		Weekly,
		Count,
	}

	/// <summary>
	/// Abandon 2 sits between Ordered and Reward, which pushes Reward to 3, Finish to 4 and Again
	/// to 5.
	/// </summary>
	public enum QuestProgressType
	{
		None = -1,
		New,
		Ordered,
		Abandon,
		Reward,
		Finish,
		Again,
	}

	/// <summary>
	/// Reputation 0 to HeroItem 19 run on from the written 0, so Reputation is the default rather
	/// than None. The written values 100, 101 and 200 and the guild rewards 500 to 508 leave wide
	/// unnamed gaps.
	/// </summary>
	public enum QuestRewardType
	{
		None = -1,
		Reputation = 0,
		PreferPoint,
		Gold,
		Food,
		Wood,
		Iron,
		Diamond,
		ArmUnit,
		TradeGoods,
		TakeHeroCard,
		ExchangeHeroCard,
		VIPPoint,
		TempleFreeUpdate,
		HeroDrillCard,
		Water,
		Fire,
		Light,
		Wind,
		Earth,
		HeroItem,
		RandomHeroCard = 100,
		RandomHeroCardMoreGrade = 101,
		OpenCollectHeroSkill = 200,

		GuildDiamond = 500,
		GuildGold = 501,
		GuildWater = 502,
		GuildFire = 503,
		GuildLight = 504,
		GuildWind = 505,
		GuildEarth = 506,
		GuildMemberContribution = 507,
		GuildTogetherness = 508,
	}

	/// <summary>
	/// PreferPoint = 0 is written out, and TradeUnderCount is 5.
	/// </summary>
	public enum QuestStartType
	{
		None = -1,
		PreferPoint = 0,
		BuildingLevel,
		TechLevel,
		MainQuestMissionRange,
		HeroLevel,
		TradeUnderCount,
	}

	/// <summary>
	/// Self 0 is the default and Other is 1.
	/// </summary>
	public enum QuestTargetType
	{
		None = -1,
		Self = 0,
		Other,
	}

	/// <summary>
	/// Main 0 to Guild 9 in list order, with no Count.
	/// </summary>
	public enum QuestType
	{
		None = -1,
		Main,
		Daily,
		CondNormal,
		CondSocial,
		CondCheck,
		Premium,
		Shrine,
		Weekly,
		Achievements,
		Guild
	}

	/// <summary>
	/// Build 0, Tech 1 and ArmUnit 2.
	/// </summary>
	public enum QuickTaskType
	{
		None = -1,
		Build,
		Tech,
		ArmUnit,
	}

	/// <summary>
	/// List 0 is the default and Mine is 1.
	/// </summary>
	public enum RankingDataType
	{
		None = -1,
		List,
		Mine
	}

	/// <summary>
	/// Day 0 and Week 1, with Count 2.
	/// </summary>
	public enum RankingListType
	{
		None = -1,
		Day,
		Week,
		Count
	}

	/// <summary>
	/// User 0 to Collect 3, then Diplomacy 100 to Raid 104, leaving 4 to 99 unnamed.
	/// </summary>
	public enum RankingType
	{
		None = -1,
		User,
		Guild,
		Castel,
		Collect,

		Diplomacy = 100,
		War,
		Plunder,
		Score,
		Raid,
	}

	/// <summary>
	/// KingdomAction 0 and TradeData 1 are both written out.
	/// </summary>
	public enum RefreshDataType
	{
		KingdomAction = 0,
		TradeData = 1,
	}

	public enum RegionType
	{
		None = -1,
		NorthWest,
		NorthEast,
		SouthWest,
		SouthEast,
	}

	/// <summary>
	/// Trade 0 to Tech 6. ButtonStringType lists TradeUpdateTime to TechUpdateTime in this order,
	/// with ShieldExpireTime in the Shield position.
	/// </summary>
	public enum ReportInfoType
	{
		None = -1,
		Trade,
		Temple,
		Training,
		Shield,
		Construct,
		ArmUnit,
		Tech,
	}

	/// <summary>
	/// Diamond 0, Gold 1, Wood 2, Food 3, Iron 4, then Water 5 to Earth 9. Wood comes before Food
	/// here, unlike MessageItemResourceType, and Water is 5 here but 2 in GuildResourceType.
	/// </summary>
	public enum ReqResourceType
	{
		None = -1,
		Diamond,
		Gold,
		Wood,
		Food,
		Iron,
		Water,
		Fire,
		Light,
		Wind,
		Earth,
	}

	/// <summary>
	/// IncludeBundle 0 is the default and Download is 1.
	/// </summary>
	public enum ResBundleType
	{
		IncludeBundle = 0,
		Download,
	}

	/// <summary>
	/// SUCCESS 0 is the default and INVALID_ARGUMENT is 1.
	/// </summary>
	public enum ResultCode
	{
		SUCCESS,
		INVALID_ARGUMENT,
	}

	/// <summary>
	/// LogoScene 0 to BattleFieldScene 8 in list order.
	/// </summary>
	public enum SceneType
	{
		None = -1,
		LogoScene,
		LoginScene,
		TerritoryScene,
		KingdomScene,
		WorldScene,
		VisualNovelScene,
		ShrineScene,
		BattleScene,
		BattleFieldScene,
	}

	/// <summary>
	/// Numbering starts at 1, so the default 0 has no name. AllCrack (3) equals Crack | BigCrack
	/// numerically, but without a Flags attribute it is a separate name, not a combination the
	/// runtime recognizes.
	/// </summary>
	public enum SearchLandType
	{
		Crack = 1,
		BigCrack = 2,
		AllCrack = 3,
		Shrine = 4,
	}

	/// <summary>
	/// Full -2 and Busy -1 are the only negatives. Normal 0 is the default, Maintenance to
	/// Extension take 1 to 5, then Earthquake is 10 and Backup 11.
	/// </summary>
	public enum ServerState
	{
		Full	=	-2,
		Busy	=	-1,
		Normal	=	0,
		Maintenance = 1,
		Routine	= 2,
		Temporary = 3,
		Emergency = 4,
		Extension = 5,
		Earthquake	= 10,
		Backup = 11,
	}

	/// <summary>
	/// Cash 0 to Event 4, with Count 5. ShopItemTabType shares Cash 0 but has Event at 3.
	/// </summary>
	public enum ShopItemCategory
	{
		None = -1,
		Cash,
		Resource,
		Period,
		ETC,
		Event,
		Count
	}

	/// <summary>
	/// Cash 0 to Iron 5, then ETC is written as 99. Diamond is 1 here, while ReqResourceType and
	/// SkillTransPayType both have Diamond 0.
	/// </summary>
	public enum ShopItemPayType
	{
		None = -1,
		Cash,
		Diamond,
		Gold,
		Food,
		Wood,
		Iron,
		ETC = 99,
	}

	/// <summary>
	/// CurrTerritory 0 is the default, AllTerritory is 1 and User is 2.
	/// </summary>
	public enum ShopItemRangeType
	{
		None = -1,
		CurrTerritory,
		AllTerritory,
		User,
	}

	/// <summary>
	/// Cash 0, Buff 1, Special 2 and Event 3, with Count 4.
	/// </summary>
	public enum ShopItemTabType
	{
		None = -1,
		Cash,
		Buff,
		Special,
		Event,
		Count
	}

	/// <summary>
	/// Values are written in hundred blocks: Diamond 0, then 100 to 103, 200 to 222 and 300 to 303.
	/// They continue with 400, 401, 403, 405 and 406, where 402 and 404 are unnamed, then 501 to
	/// 503 and HeroItem 900.
	/// </summary>
	public enum ShopItemType
	{
		None = -1,

		Diamond = 0,

		Gold = 100,
		Food = 101,
		Wood = 102,
		Iron = 103,

		// 효과 Buff 상품들
		ConstructionLineCount = 200,
		TechResearchLineCount = 201,
		ArmUnitDrillLineCount = 202,
		IncreasingResGold = 203,
		IncreasingResFood = 204,
		IncreasingResWood = 205,
		IncreasingResIron = 206,
		IncreasingTradeGoods = 207,
		ReducingDrillTime = 208,
		TerritoryProtection = 209,
		IncreasingMovSpeed = 210,
		IncreasingUnitAttackPoint = 211,
		IncreasingUnitArmorPoint = 212,
		IncreasingUnitHitPoint = 213,
		IncreasingHeroExpPoint = 214,
		IncreasingHeroUnionPoint = 215,
		TempleHeroCount = 216,
		AutoTrade = 217,
		HiringHeroLineCount = 218,
		FamilyLineCount = 219,

		TempleHeroFreeUpdate = 220,
		PremiumQuest = 221,
		ScoutPointPlus = 222,
		ChangeNickName = 300,
		ChangeTerrName = 301,
		NewStart = 302,
		ChangeUserSymbol = 303,
		BeginnerPackage = 400,
		DiaDouble = 401,
		TempleHero	= 403,
		CoffeePackage	=	405,
		EveryDayDia = 406,

		HireHero = 501,
		BattlePack = 502,
		TradePack = 503,
		HeroItem = 900
	}

	/// <summary>
	/// SquareRoot 0 is the default and Fibo is 1.
	/// </summary>
	public enum ShopPayCalcType
	{
		None = -1,
		SquareRoot,
		Fibo,
	}

	/// <summary>
	/// Info 0 is the only real member, with no Count.
	/// </summary>
	public enum ShrineBuildingInfoType
	{
		None = -1,
		Info,
	}

	/// <summary>
	/// Info 0, LordManage 1 and LordInfo 2, with Count 3.
	/// </summary>
	public enum ShrineInfoType
	{
		None = -1,
		Info,
		LordManage,
		LordInfo,
		Count,
	}

	public enum ShrineQuestProgressType
	{
		None = -1,
		New = 0,	// 신규
		Ordered,	// 수주 
		Reward,		// 보상
		Finish,		// 종료
	}

	/// <summary>
	/// BGM_TerritoryScene 0 and EFM_Drill_SH 1, with Count 2. The same BGM name is also 0 in
	/// TerritorySceneSound.
	/// </summary>
	public enum ShrineSceneSound
	{
		None = -1,
		BGM_TerritoryScene,
		EFM_Drill_SH,
		Count
	}

	/// <summary>
	/// Green 0, Orange 1 and Red 2, with Count 3.
	/// </summary>
	public enum SignalLightType
	{
		None = -1,
		Green,
		Orange,
		Red,
		Count
	}

	/// <summary>
	/// Diamond 0 and Gold 1, with TotalPayTypeCount 2 in the Count role.
	/// </summary>
	public enum SkillTransPayType
	{
		None = -1,
		Diamond,
		Gold,
		TotalPayTypeCount,
	}

	/// <summary>
	/// ItemDate 0 is the default and ItemType is 1.
	/// </summary>
	public enum SortOrderItem
	{
		None = -1,
		ItemDate,
		ItemType,
	}

	/// <summary>
	/// KingdomAddress 0 to CreateDate 3.
	/// </summary>
	public enum SortOrderKingdom
	{
		None = -1,
		KingdomAddress,
		WorldAddress,
		TerritoryName,
		CreateDate,
	}

	/// <summary>
	/// HeroRank 0 to HeroActionSeq 3.
	/// </summary>
	public enum SortOrderTerritoryHero
	{
		None = -1,
		HeroRank,
		HeroLevel,
		HeroType,
		HeroActionSeq,
	}

	/// <summary>
	/// Kingdom 0, TerritoryHero 1 and Item 2 match the three sort enums SortOrderKingdom,
	/// SortOrderTerritoryHero and SortOrderItem by name.
	/// </summary>
	public enum SortOrderType
	{
		None = -1,
		Kingdom,
		TerritoryHero,
		Item,
	}

	/// <summary>
	/// OneShot 0 is the default and Loop is 1.
	/// </summary>
	public enum SoundPlayType
	{
		OneShot,
		Loop
	}

	/// <summary>
	/// Quest 0, with Count 1.
	/// </summary>
	public enum SpecialQuestPopupType
	{
		None = -1,
		Quest,
		Count
	}

	/// <summary>
	/// TaxRate 0 to SellResource 3, with Count 4. BuyResource and SellResource are 2 and 3 here but
	/// 1 and 2 in MarketInfoType.
	/// </summary>
	public enum TaxOfficeInfoType
	{
		None = -1,
		TaxRate,
		Collection,
		BuyResource,
		SellResource,
		Count
	}

	/// <summary>
	/// QuestTech 0 to MilitaryTech 3, with Count 4.
	/// </summary>
	public enum TechCategory 
	{
		None = -1,
		QuestTech,
		BasicTech,
		IndustrialTech,
		MilitaryTech,
		Count
	}

	/// <summary>
	/// Values are written out in thousand blocks: 1001 to 1003, 2001 to 2011, 3001 to 3011 and 4001
	/// to 4018. The thousands digit is one above the TechCategory number of the matching category;
	/// for example, Weapon 4001 / 1000 is 4 and MilitaryTech is 3. The default 0 and the numbers
	/// between blocks have no name.
	/// </summary>
	public enum TechnologyType
	{
		// Quest Tech
		None = -1,

		BlackFog = 1001,
		BlackStone = 1002,
		SilentCock = 1003,
		
		//Basic Tech
		Agriculture = 2001,
		Commerce = 2002,
		Mathematics = 2003,
		Science = 2004,
		Alchemy = 2005,
		Metalworking = 2006,
		Physics = 2007,
		MagicalPowers = 2008,
		HorseRiding = 2009,
		AppliedMath = 2010,
		Mithril     = 2011,

		// Industrial Tech
		AgriculturalTech = 3001,
		AccountingTech = 3002,
		LoggingTech = 3003,
		MiningTech = 3004,
		CropImprovement = 3005,
		LocalGoods = 3006,
		TradingGroups = 3007,
		ResearchEfficiency = 3008,
		ConstructionTech = 3009,
		LoadingAbility = 3010,
		MagicFountain = 3011,

		// Military Tech
		Weapon = 4001,
		Armor = 4002,
		ArrowHead = 4003,
		Shield = 4004,
		SpellCasting = 4005,
		Spear = 4006,
		WagonWheel = 4007,
		Horseshoe = 4008,
		HorseStirrup = 4009,
		Intelligence = 4010,
		Exploration = 4011,
		DimensionalMovement = 4012,
		MithrilWeapon   = 4013,
		MithrilArmor    = 4014,
		MithrilArrowHead= 4015,
		MithrilShield   = 4016,
		AncientSpellCasting = 4017,
		MithrilSpear    = 4018,
	}

	/// <summary>
	/// State 0 and Employ 1, with Count 2.
	/// </summary>
	public enum TempleInfoType
	{
		None = -1,
		State,
		Employ,
		Count
	}

	/// <summary>
	/// FreeUpdate 0 is the default and Diamond is 1.
	/// </summary>
	public enum TempleUpdateType
	{
		None = -1, 
		FreeUpdate, 
		Diamond
	}

	/// <summary>
	/// Land00 0 to Land11 11, and Count 12 is the number of land slots.
	/// </summary>
	public enum TerritoryLandIndex
	{
		None = -1,
		Land00 = 0,
		Land01,
		Land02,
		Land03,
		Land04,
		Land05,
		Land06,
		Land07,
		Land08,
		Land09,
		Land10,
		Land11,
		Count
	}

	/// <summary>
	/// Each member's number is its slot, matching TerritoryLandIndex (_10_Ricefield is 10, like
	/// Land10), not its land kind. _01_Hill is 1 although TerritoryLandType.Hill is 3, and
	/// _02_Forest is 2 while TerritoryLandType.Forest is 1.
	/// </summary>
	public enum TerritoryLandIndexType
	{
		None = -1,
		_00_Grassland = 0,
		_01_Hill = 1,
		_02_Forest = 2,
		_03_Grassland = 3,
		_04_Grassland = 4,
		_05_Grassland = 5,
		_06_Grassland = 6,
		_07_Grassland = 7,
		_08_Grassland = 8,
		_09_Grassland = 9,
		_10_Ricefield = 10,
		_11_Grassland = 11,
	}

	/// <summary>
	/// Grassland 0 to Hill 3, then All 4 and Count 5. All sits below Count, so a loop up to Count
	/// includes it.
	/// </summary>
	public enum TerritoryLandType
	{
		None = -1,
		Grassland = 0,
		Forest = 1,
		Ricefield = 2,
		Hill = 3,
		All = 4,

		Count
	}

	/// <summary>
	/// TerritoryList 0 and ResVilList 1, with Count 2.
	/// </summary>
	public enum TerritoryListType
	{
		None = -1,
		TerritoryList,
		ResVilList,
		Count
	}

	/// <summary>
	/// BGM_TerritoryScene 0 to EFM_Research 5, with Count 6.
	/// </summary>
	public enum TerritorySceneSound
	{
		None = -1,
		BGM_TerritoryScene,
		EFM_BuildingNoise,
		EFM_BuildingHammer,
		EFM_BuildingComplete,
		EFM_Drill,
		EFM_Research,
		Count
	}

	/// <summary>
	/// State 0 to TradeInfo 3, with Count 4.
	/// </summary>
	public enum TradePostInfoType
	{
		None = -1,
		State,
		TradeManage,
		TradeList,
		TradeInfo,
		Count
	}

	/// <summary>
	/// State 0 to ExpOrSkillTrans 2, with Count 3.
	/// </summary>
	public enum TrainingHeroInfoType
	{
		None = -1,
		State,
		Training,
		ExpOrSkillTrans,
		Count
	}

	/// <summary>
	/// Fresh 0 to Monster 7 in list order.
	/// </summary>
	public enum UnitPersonalityType
	{
		None = -1,
		Fresh,
		Normal,
		Calm,
		Lively,
		Haggard,
		Militant,
		Old,
		Monster
	}

	/// <summary>
	/// Male 0 is the default and Female is 1.
	/// </summary>
	public enum UnitSexType
	{
		None = -1,
		Male,
		Female
	}

	/// <summary>
	/// CastleGate is the only name besides None, so every value from 0 to 98, the default 0
	/// included, has no name.
	/// </summary>
	public enum UnitType
	{
		None = -1,
		CastleGate = 99,
	}

	/// <summary>
	/// Mark 0 and Flag 1. FlagCreateType puts its Flag members (0 and 1) before its Mark members (2
	/// and 3).
	/// </summary>
	public enum UserSymbolType
	{
		Mark,
		Flag,
	}

	/// <summary>
	/// Every value from 0 to 13 is written out, so there is no gap and no Count. HideChattingAd 10
	/// is the one name with no same-named ButtonStringType member.
	/// </summary>
	public enum VIPBuffEffectType
	{
		None = -1,

		PlusHeroExpPoint = 0,
		PlusTempleHeroProbability = 1,
		PlusTempleHeroCount = 2,
		IncreasingResCountPerHour = 3,
		PlusTradeGoodsPrice = 4,
		IncreasingTradeGoodsPrice = 5,
		PlusConstructionLineCount = 6,
		PlusTechResearchLineCount = 7,
		PlusArmUnitDrillLineCount = 8,
		PlusDailyQuestCount = 9,
		HideChattingAd = 10,
		IncreasingHeroDril = 11,
		PlusFamilyRequestCount = 12,
		PlusItemEnchantProbability = 13,

		// End
	}

	/// <summary>
	/// Farmer 0 to Angel 4 are written out, so integer order follows list order.
	/// </summary>
	public enum VIPClassType
	{
		None = -1,
		Farmer = 0,
		Merchant = 1,
		Noble = 2,
		King = 3,
		Angel = 4,
	}

	/// <summary>
	/// VNMap 0 is the default and IntroImage is 1.
	/// </summary>
	public enum VNMapResType
	{
		VNMap = 0,
		IntroImage,
	}

	/// <summary>
	/// Replay 0 and VisualNovel 1, with Count 2.
	/// </summary>
	public enum VNReplayListType
	{
		None = -1,
		Replay,
		VisualNovel,
		Count
	}

	/// <summary>
	/// Only None is named, as in MessageGiftType, so every other number, the default 0 included, is
	/// unnamed.
	/// </summary>
	public enum VNRewardType
	{
		None = -1,


	}

	/// <summary>
	/// Left 0 is the default, Center is 1 and Right is 2.
	/// </summary>
	public enum VNSceneCharPos
	{
		None = -1,
		Left,
		Center,
		Right,
	}

	/// <summary>
	/// Narrator 0 is the default and Normal is 1.
	/// </summary>
	public enum VNSceneCharType
	{
		None = -1,
		Narrator,
		Normal
	}

	/// <summary>
	/// Normal 0 to FullScreen 3.
	/// </summary>
	public enum VNSceneEffectStretch
	{
		None = -1,
		Normal,
		Fill,
		Fit,
		FullScreen,
	}

	/// <summary>
	/// Three members numbered 0 to 2 in list order.
	/// </summary>
	public enum VNSceneEffectType
	{
		None = -1,
		BG,
		FG,
		MAP,
	}

	/// <summary>
	/// Default 0, SlowShiver 1 and Shiver 2.
	/// </summary>
	public enum VNSceneHeroShowEffectType
	{
		None = -1,
		Default,
		SlowShiver,
		Shiver,
	}

	/// <summary>
	/// MoveNext 0 is the default, and Branch is 7.
	/// </summary>
	public enum VNSceneMode
	{
		None = -1,
		MoveNext,
		Finish,
		Reward,
		InputPlayerName,
		InputTerritoryName,
		InputUserSymbol,
		HiddenReward,
		Branch,
	}

	/// <summary>
	/// Normal 0 to ZoomInFadeIn 20, twenty-one members in list order with no Count.
	/// </summary>
	public enum VNSpriteFadeType
	{
		None = -1,
		Normal,
		Shake,
		LeftIn,
		RightIn,
		FadeIn,
		LeftOut,
		RightOut,
		FadeOut,
		Invert,
		ShakeOut,
		TopIn,
		BottomIn,
		TopOut,
		BottomOut,
		Vibrate,
		DoubleFadeOut,
		FadeInOut,
		ZoomOutFadeOut,
		ZoomOutFadeIn,
		ZoomInFadeOut,
		ZoomInFadeIn
	}

	/// <summary>
	/// Count is written as 0 and there is no sound member, so a loop bounded by Count runs zero
	/// times.
	/// </summary>
	public enum VisualNovelSceneSound
	{
		None = -1,
		Count = 0
	}

	/// <summary>
	/// Attack 0 is the default and Defense is 1.
	/// </summary>
	public enum WarPosition
	{
		None = -1,
		Attack,
		Defense
	}

	/// <summary>
	/// State 0 to Protect 3, with Count 4.
	/// </summary>
	public enum WarehouseInfoType
	{
		None = -1,
		State,
		Resource,
		Item,
		Protect,
		Count
	}

	/// <summary>
	/// Attack 0 is the default and Defence is 1.
	/// </summary>
	public enum WeaponCategory
	{
		None = -1,

		Attack,
		Defence,
	}

	/// <summary>
	/// Values are written from ShortSword 1 to Shield 10, so the default 0 has no name.
	/// </summary>
	public enum WeaponType
	{
		None = -1,
		ShortSword = 1,
		Spear = 2,
		LongSword = 3,
		Catapult = 4,
		Bow = 5,
		CrossBow = 6,
		Stone = 7,
		MagicBolt = 8,
		Titan = 9,
		Shield = 10,
	}
}
