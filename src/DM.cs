/*
 * Holds one shared DM, created on first use of Inst, that stores the user's data and the code
 * tables and answers the screens' lookups. The table rows come in through the Clear and Add
 * methods; each Add keys a row by one of its fields, so a later row with the same key replaces the
 * earlier one. Each lookup returns null, 0 or an empty list when nothing matches, rather than
 * throwing. Each table's raw bytes are saved to and read from a file named after the table.
 * ManageData alone reads its saved file by itself when its table has not been set yet. The
 * inactive tech set raises TechInactiveChangedCallBack whenever it changes.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Data manager: holds the user's data, the code tables the login downloads (filled by
/// CodeDataExtractor) and the lookups the screens make into them. The tables' raw JSON is kept in
/// files under Application.persistentDataPath so that a later start can reuse them.
/// </summary>
public class DM
{
	/// <summary>
	/// Null until the first read of Inst, and null again after ResetInstance.
	/// </summary>
	private static DM m_Inst = null;

	/// <summary>
	/// The extractors are static, so they belong to no single DM instance and outlive any one of
	/// them.
	/// </summary>
	private static CodeDataExtractor m_CodeDataExtractor = new CodeDataExtractor();
	private static TerritoryDataExtractor m_TerritoryDataExtractor = new TerritoryDataExtractor();
	private static BattleLogDataExtractor m_BattleLogDataExtractor = new BattleLogDataExtractor();

	#region user data
	private UserInfoData m_UserInfoData;
	private GuildData m_GuildData;
	private ConfigData m_ConfigData;
	private VisualNovelDataMgr m_VNDataMgr;
	private BattleLogInfoData m_BattleLogInfoData;
	private HeroCommentData m_HeroCommentData;
	// Collected heroes (hero ID -> last level reached), from UserInfo's HeroCollectList.
	private Dictionary<int, int> m_CollectedHeroDict = new Dictionary<int, int>();
	/// <summary>
	/// Tech types the user has turned off. Change it only through SetTechnologyInactvie, so that
	/// listeners hear about the change; ClearUserInfoData empties it.
	/// </summary>
	private HashSet<int> m_InactiveTechSet = new HashSet<int>();
	#endregion

	#region code tables
	private ManageInfoData m_ManageData;
	private GuildData.GuildCodeData m_GuildCodeData;
	private EventData m_EventData;
	/// <summary>
	/// Each Add writes into these with the indexer, so a duplicate key overwrites the earlier row
	/// instead of throwing.
	/// </summary>
	private Dictionary<GLEnum.BuildingType, BuildingData> m_BuildingDataDict = new Dictionary<GLEnum.BuildingType, BuildingData>();
	private Dictionary<int, ShrineExplorationData> m_ShrineExplorationDataDict = new Dictionary<int, ShrineExplorationData>();
	private Dictionary<int, HeroUnitData> m_HeroUnitDataDict = new Dictionary<int, HeroUnitData>();
	private Dictionary<int, HeroItemData> m_HeroItemDataDict = new Dictionary<int, HeroItemData>();
	private Dictionary<int, HeroSkillData> m_HeroSkillDataDict = new Dictionary<int, HeroSkillData>();
	/// <summary>
	/// Kept as a list, not a dictionary, because it is searched by two fields at once; duplicate
	/// rows are kept, and GetHeroSectionData returns the first that matches.
	/// </summary>
	private List<HeroSectionData> m_HeroSectionDataList = new List<HeroSectionData>();
	/// <summary>
	/// The key is the pair (enchant value, grade), so the same enchant value can hold a different
	/// row for each grade.
	/// </summary>
	private Dictionary<HeroItemData.EnchantKey, HeroItemData.EnchantData> m_ItemEnchantDataDict = new Dictionary<HeroItemData.EnchantKey, HeroItemData.EnchantData>();
	private Dictionary<int, HeroItemData.EquipEffectData> m_ItemEquipEffectDataDict = new Dictionary<int, HeroItemData.EquipEffectData>();
	private Dictionary<int, ArmUnitData> m_ArmUnitDataDict = new Dictionary<int, ArmUnitData>();
	private Dictionary<GLEnum.ArmSectionType, ArmSectionData> m_ArmSectionDataDict = new Dictionary<GLEnum.ArmSectionType, ArmSectionData>();
	private Dictionary<GLEnum.ArmAttackType, ArmAttackData> m_ArmAttackDataDict = new Dictionary<GLEnum.ArmAttackType, ArmAttackData>();
	private Dictionary<GLEnum.HeroFormation, FormationData> m_FormationDataDict = new Dictionary<GLEnum.HeroFormation, FormationData>();
	private Dictionary<GLEnum.WeaponType, WeaponData> m_WeaponDataDict = new Dictionary<GLEnum.WeaponType, WeaponData>();
	private Dictionary<int, TechnologyData> m_TechDataDict = new Dictionary<int, TechnologyData>();
	private Dictionary<int, QuestData> m_QuestDataDict = new Dictionary<int, QuestData>();
	private Dictionary<int, ShopItemData> m_ShopItemDataDict = new Dictionary<int, ShopItemData>();
	private Dictionary<int, ShopItemCashData> m_ShopItemCashDataDict = new Dictionary<int, ShopItemCashData>();
	/// <summary>
	/// AddVIPInfoData keeps this sorted by VIPPoint, lowest first, and GetVIPInfoDataByPoint
	/// depends on that order.
	/// </summary>
	private List<VIPInfoData> m_VIPInfoDataList = new List<VIPInfoData>();
	#endregion

	/// <summary>
	/// Raised only when SetTechnologyInactvie really adds or removes a type. ClearUserInfoData
	/// empties the set without raising it.
	/// </summary>
	public event Action TechInactiveChangedCallBack;

	public static DM Inst
	{
		get
		{
			// Created on first access; every later call returns the same object until
			// ResetInstance.
			if (m_Inst == null)
			{
				m_Inst = new DM();
			}
			return m_Inst;
		}
	}

	/// <summary>
	/// Lets the next Inst start anew, as GL.ResetInstance does (tests start the game more than once).
	/// </summary>
	public static void ResetInstance()
	{
		m_Inst = null;
		// The extractors are replaced too; because they are static, clearing m_Inst alone would
		// leave them in place.
		m_CodeDataExtractor = new CodeDataExtractor();
		m_TerritoryDataExtractor = new TerritoryDataExtractor();
		m_BattleLogDataExtractor = new BattleLogDataExtractor();
	}

	/// <summary>
	/// Creates only the user-data containers. The table dictionaries start empty until the Add
	/// calls fill them, and m_ManageData, m_GuildCodeData and m_EventData stay null until they are
	/// set.
	/// </summary>
	public DM()
	{
		m_UserInfoData = new UserInfoData();
		m_GuildData = new GuildData();
		m_ConfigData = new ConfigData();
		m_VNDataMgr = new VisualNovelDataMgr();
		m_BattleLogInfoData = new BattleLogInfoData();
		m_HeroCommentData = new HeroCommentData();
	}

	#region properties
	public static CodeDataExtractor CodeDataExtractor { get { return m_CodeDataExtractor; } }
	public static TerritoryDataExtractor TerritoryDataExtractor { get { return m_TerritoryDataExtractor; } }
	public static BattleLogDataExtractor BattleLogDataExtractor { get { return m_BattleLogDataExtractor; } }

	public UserInfoData UserInfoData { get { return m_UserInfoData; } }
	public GuildData GuildData { get { return m_GuildData; } }
	public ConfigData ConfigData { get { return m_ConfigData; } }
	public VisualNovelDataMgr VNDataMgr { get { return m_VNDataMgr; } }
	/// <summary>
	/// This is the only user-data property with a setter, so a caller can swap in a whole new
	/// battle log object.
	/// </summary>
	public BattleLogInfoData BattleLogInfoData { get { return m_BattleLogInfoData; } set { m_BattleLogInfoData = value; } }
	public HeroCommentData HeroCommentData { get { return m_HeroCommentData; } }
	/// <summary>
	/// Until the ManageInfo table loads (CreateSession's version check reads it before), the table
	/// kept from the last start, else an empty one.
	/// </summary>
	public ManageInfoData ManageData
	{
		get
		{
			// Once a table is held, the file is not read again. Assigning null through the setter
			// makes the next get fall back to the saved file once more.
			if (m_ManageData == null)
			{
				byte[] kept = ReadManageInfoCodeData();
				// When no file is saved, as on a first start, "{}" is parsed instead, so callers
				// get an empty table rather than null.
				m_ManageData = m_CodeDataExtractor.ReadManageInfoData(kept != null ? System.Text.Encoding.UTF8.GetString(kept) : "{}");
			}
			return m_ManageData;
		}
		set { m_ManageData = value; }
	}
	public GuildData.GuildCodeData GuildCodeData { get { return m_GuildCodeData; } set { m_GuildCodeData = value; } }
	public EventData EventData { get { return m_EventData; } set { m_EventData = value; } }
	#endregion

	#region code table files
	private static string CodeDataPath(string name)
	{
		// For example, the name "Quest" gives QuestCodeData.json inside persistentDataPath.
		return Path.Combine(Application.persistentDataPath, name + "CodeData.json");
	}

	/// <summary>The saved copy of a code table, or null when there is none.</summary>
	private static byte[] ReadCodeData(string name)
	{
		string path = CodeDataPath(name);
		// A missing file gives null; other I/O errors from ReadAllBytes reach the caller as
		// exceptions.
		return File.Exists(path) ? File.ReadAllBytes(path) : null;
	}

	private static void SaveCodeData(string name, byte[] codeData)
	{
		// CreateDirectory does nothing when the folder already exists. WriteAllBytes replaces any
		// earlier copy whole.
		Directory.CreateDirectory(Application.persistentDataPath);
		File.WriteAllBytes(CodeDataPath(name), codeData);
	}

	/// <summary>
	/// The file names do not always match the method names: the hero table goes to "HeroUnit" and
	/// the arm table to "ArmUnit". Changing a name leaves the copies saved under the old one
	/// unread.
	/// </summary>
	public byte[] ReadFormatCodeData() { return ReadCodeData("Format"); }
	public void SaveFormatCodeData(byte[] codeData) { SaveCodeData("Format", codeData); }
	public byte[] ReadBuildingCodeData() { return ReadCodeData("Building"); }
	public void SaveBuildingCodeData(byte[] codeData) { SaveCodeData("Building", codeData); }
	public byte[] ReadHeroCodeData() { return ReadCodeData("HeroUnit"); }
	public void SaveHeroCodeData(byte[] codeData) { SaveCodeData("HeroUnit", codeData); }
	public byte[] ReadArmUnitCodeData() { return ReadCodeData("ArmUnit"); }
	public void SaveArmUnitCodeData(byte[] codeData) { SaveCodeData("ArmUnit", codeData); }
	public byte[] ReadTechCodeData() { return ReadCodeData("Tech"); }
	public void SaveTechCodeData(byte[] codeData) { SaveCodeData("Tech", codeData); }
	public byte[] ReadVisualNovelCodeData() { return ReadCodeData("VisualNovel"); }
	public void SaveVisualNovelCodeData(byte[] codeData) { SaveCodeData("VisualNovel", codeData); }
	public byte[] ReadQuestCodeData() { return ReadCodeData("Quest"); }
	public void SaveQuestCodeData(byte[] codeData) { SaveCodeData("Quest", codeData); }
	public byte[] ReadShopItemCodeData() { return ReadCodeData("ShopItem"); }
	public void SaveShopItemCodeData(byte[] codeData) { SaveCodeData("ShopItem", codeData); }
	public byte[] ReadBundleInfoCodeData() { return ReadCodeData("BundleInfo"); }
	public void SaveBundleInfoCodeData(byte[] codeData) { SaveCodeData("BundleInfo", codeData); }
	public byte[] ReadManageInfoCodeData() { return ReadCodeData("ManageInfo"); }
	public void SaveManageInfoCodeData(byte[] codeData) { SaveCodeData("ManageInfo", codeData); }
	public byte[] ReadVIPInfoCodeData() { return ReadCodeData("VIPInfo"); }
	public void SaveVIPInfoCodeData(byte[] codeData) { SaveCodeData("VIPInfo", codeData); }
	public byte[] ReadGuildCodeData() { return ReadCodeData("Guild"); }
	public void SaveGuildCodeData(byte[] codeData) { SaveCodeData("Guild", codeData); }
	public byte[] ReadEventCodeData() { return ReadCodeData("Event"); }
	public void SaveEventCodeData(byte[] codeData) { SaveCodeData("Event", codeData); }
	#endregion

	#region user data methods
	/// <summary>Starts the user's data anew, as before a fresh UserInfo reply.</summary>
	public void ClearUserInfoData()
	{
		// New objects replace the old ones rather than being emptied, so any reference kept
		// elsewhere still sees the old data. Collected heroes, config and visual novel data are
		// left alone; collected heroes have their own ClearCollectedHeroData.
		m_UserInfoData = new UserInfoData();
		m_GuildData = new GuildData();
		m_BattleLogInfoData = new BattleLogInfoData();
		m_HeroCommentData = new HeroCommentData();
		m_InactiveTechSet.Clear();
	}

	public void ClearCollectedHeroData()
	{
		m_CollectedHeroDict.Clear();
	}

	/// <summary>A hero already collected keeps the higher of its two levels.</summary>
	public void AddCollectedHero(int heroID, int level = 1)
	{
		int lastLevel;
		// A level that is not higher changes nothing. For example, with 3 stored, adding 2 returns
		// at once and adding 5 stores 5. A call with no level records 1.
		if (m_CollectedHeroDict.TryGetValue(heroID, out lastLevel) && lastLevel >= level)
		{
			return;
		}
		m_CollectedHeroDict[heroID] = level;
	}

	public bool IsCollectedHero(int heroID)
	{
		return m_CollectedHeroDict.ContainsKey(heroID);
	}

	/// <summary>0 for a hero not collected.</summary>
	public int GetCollectedHeroLevel(int heroID)
	{
		int level;
		return m_CollectedHeroDict.TryGetValue(heroID, out level) ? level : 0;
	}

	/// <summary>
	/// Returns the same value as GetCollectedHeroLevel.
	/// </summary>
	public int GetCollectionHeroLevel(int heroID)
	{
		return GetCollectedHeroLevel(heroID);
	}

	public int CollectedMaxHeroGrade
	{
		get
		{
			// Stays 0 when nothing is collected, or when no collected ID is found in the hero
			// table.
			int maxGrade = 0;
			foreach (int heroID in m_CollectedHeroDict.Keys)
			{
				HeroUnitData heroData = GetHeroUnitData(heroID);
				if (heroData != null && heroData.Grade > maxGrade)
				{
					maxGrade = heroData.Grade;
				}
			}
			return maxGrade;
		}
	}

	/// <summary>
	/// Collected IDs with no row in the hero table are skipped, not counted.
	/// </summary>
	private long CountCollectedHero(Predicate<HeroUnitData> match)
	{
		long count = 0;
		foreach (int heroID in m_CollectedHeroDict.Keys)
		{
			HeroUnitData heroData = GetHeroUnitData(heroID);
			if (heroData != null && match(heroData))
			{
				count++;
			}
		}
		return count;
	}

	public long GetCollectedGradeHeroCount(int grade)
	{
		return CountCollectedHero(heroData => heroData.Grade == grade);
	}

	public long GetCollectedRegionHeroCount(GLEnum.RegionType regionType)
	{
		return CountCollectedHero(heroData => heroData.RegionType == regionType);
	}

	public long GetCollectedPositionHeroCount(GLEnum.HeroLikePosition position)
	{
		return CountCollectedHero(heroData => heroData.LikePosition == position);
	}

	/// <summary>
	/// Every table hero of the grade (collected or not), in table order; totalCount is how many of
	/// them the user has collected.
	/// </summary>
	public List<HeroUnitData> GetCollectedGradeHeroList(int grade, out int totalCount)
	{
		List<HeroUnitData> list = new List<HeroUnitData>();
		totalCount = 0;
		foreach (HeroUnitData heroData in m_HeroUnitDataDict.Values)
		{
			// The player's own card never goes in the list, so totalCount counts only listed
			// heroes that are collected.
			if (heroData.Grade != grade || heroData.CardType == GLEnum.HeroCardType.Player)
			{
				continue;
			}
			list.Add(heroData);
			if (IsCollectedHero(heroData.ID))
			{
				totalCount++;
			}
		}
		return list;
	}

	/// <summary>The table heroes whose collection number is the collection type.</summary>
	public List<HeroUnitData> GetCollectionHeroUnitList(int collectionType)
	{
		List<HeroUnitData> list = new List<HeroUnitData>();
		foreach (HeroUnitData heroData in m_HeroUnitDataDict.Values)
		{
			if (heroData.Collection == collectionType)
			{
				list.Add(heroData);
			}
		}
		return list;
	}

	public bool GetTechnologyInactvie(int techType)
	{
		return m_InactiveTechSet.Contains(techType);
	}

	public void SetTechnologyInactvie(int techType, bool isInactive)
	{
		// HashSet Add and Remove return false when the set already has that state, so setting the
		// same value twice raises the event only once.
		bool changed = isInactive ? m_InactiveTechSet.Add(techType) : m_InactiveTechSet.Remove(techType);
		if (changed && TechInactiveChangedCallBack != null)
		{
			TechInactiveChangedCallBack();
		}
	}

	public int GetTechnologyInactvieCount(TerritoryData territoryData, GLEnum.TechCategory category)
	{
		int count = 0;
		foreach (int techType in m_InactiveTechSet)
		{
			// Inactive types with no row in the tech table are not counted.
			TechnologyData techData = GetTechData(techType);
			if (techData != null && techData.Category == category)
			{
				count++;
			}
		}
		return count;
	}

	/// <summary>
	/// Offers the share popup when the player is signed in with Facebook; false (nothing shown)
	/// otherwise, so the caller shows its own popup instead.
	/// </summary>
	public bool FacebookShare(GLEnum.FacebookShareType shareType, object subData, long subLongData = 0)
	{
		// Kakao builds and any social login other than FacebookSocial give false before a popup is
		// created.
		if (GL.Inst.IsKakao || !(GL.Inst.AccountMgr.SocialMgr is FacebookSocial))
		{
			return false;
		}
		FacebookSharePopup popup = GL.Inst.PopupMgr.ShowPopup<FacebookSharePopup>();
		popup.m_FBShareType = shareType;
		popup.m_SubData = subData;
		popup.m_SubLongData = subLongData;
		return true;
	}
	#endregion

	#region code table setters (CodeDataExtractor)
	/// <summary>
	/// Clearing the building table also clears the shrine table, so a reload must add both kinds of
	/// rows again.
	/// </summary>
	public void ClearBuildingData() { m_BuildingDataDict.Clear(); m_ShrineExplorationDataDict.Clear(); }
	public void AddBuildingData(BuildingData data) { m_BuildingDataDict[data.BuildingType] = data; }
	/// <summary>
	/// One row per hellgate building level; GetShrineExplorationData looks up by that level.
	/// </summary>
	public void AddShrineExplorationData(ShrineExplorationData data) { m_ShrineExplorationDataDict[data.HellgateBuildingLevel] = data; }

	/// <summary>
	/// Clears all six hero-related tables at once, so a reload must add back items, skills,
	/// sections, enchants and equip effects as well as units.
	/// </summary>
	public void ClearHeroUnitData()
	{
		m_HeroUnitDataDict.Clear();
		m_HeroItemDataDict.Clear();
		m_HeroSkillDataDict.Clear();
		m_HeroSectionDataList.Clear();
		m_ItemEnchantDataDict.Clear();
		m_ItemEquipEffectDataDict.Clear();
	}
	public void AddHeroUnitData(HeroUnitData data) { m_HeroUnitDataDict[data.ID] = data; }
	public void AddHeroItemData(HeroItemData data) { m_HeroItemDataDict[data.ID] = data; }
	public void AddHeroSkillData(HeroSkillData data) { m_HeroSkillDataDict[data.ID] = data; }
	public void AddHeroSectionData(HeroSectionData data) { m_HeroSectionDataList.Add(data); }
	public void AddItemEnchantData(HeroItemData.EnchantData data)
	{
		// Grade is cast to ItemGrade so that this key equals the one GetItemEnchantData builds.
		m_ItemEnchantDataDict[new HeroItemData.EnchantKey(data.EnchantValue, (GLEnum.ItemGrade)data.Grade)] = data;
	}
	public void AddItemEquipEffectData(HeroItemData.EquipEffectData data) { m_ItemEquipEffectDataDict[data.EquipEffectType] = data; }

	public void ClearArmUnitData()
	{
		m_ArmUnitDataDict.Clear();
		m_ArmSectionDataDict.Clear();
		m_ArmAttackDataDict.Clear();
		m_FormationDataDict.Clear();
		m_WeaponDataDict.Clear();
	}
	public void AddArmUnitData(ArmUnitData data) { m_ArmUnitDataDict[data.UnitType] = data; }
	public void AddArmSectionData(ArmSectionData data) { m_ArmSectionDataDict[data.ArmSection] = data; }
	public void AddArmAttackData(ArmAttackData data) { m_ArmAttackDataDict[data.ArmAttack] = data; }
	/// <summary>
	/// The ID is cast to the enum, so both GetFormationData overloads reach the same row.
	/// </summary>
	public void AddFormationData(FormationData data) { m_FormationDataDict[(GLEnum.HeroFormation)data.ID] = data; }
	public void AddWeaponData(WeaponData data) { m_WeaponDataDict[data.WeaponType] = data; }

	public void ClearTechData() { m_TechDataDict.Clear(); }
	public void AddTechData(TechnologyData data) { m_TechDataDict[data.TechType] = data; }

	public void ClearQuestData() { m_QuestDataDict.Clear(); }
	public void AddQuestData(QuestData data) { m_QuestDataDict[data.ID] = data; }

	public void ClearShopItemData() { m_ShopItemDataDict.Clear(); m_ShopItemCashDataDict.Clear(); }
	public void AddShopItemData(ShopItemData data) { m_ShopItemDataDict[data.ID] = data; }
	public void AddShopItemCashData(ShopItemCashData data) { m_ShopItemCashDataDict[data.ID] = data; }

	public void ClearVIPInfoData() { m_VIPInfoDataList.Clear(); }
	public void AddVIPInfoData(VIPInfoData data)
	{
		m_VIPInfoDataList.Add(data);
		// The list is sorted again after every add, so it is in order at each moment. List.Sort is
		// not stable, so rows with equal points may change places.
		m_VIPInfoDataList.Sort((a, b) => a.VIPPoint.CompareTo(b.VIPPoint));
	}
	#endregion

	#region lookups
	public BuildingData GetBuildingData(GLEnum.BuildingType buildingType)
	{
		BuildingData data;
		return m_BuildingDataDict.TryGetValue(buildingType, out data) ? data : null;
	}

	/// <summary>
	/// The buildings that go on the given kind of land, in table order. For an empty land, the ones
	/// that stand in the current territory already are left out.
	/// </summary>
	public List<BuildingData> GetBuildingList(GLEnum.TerritoryLandType landType, bool isEmptyLand)
	{
		List<BuildingData> list = new List<BuildingData>();
		foreach (BuildingData data in m_BuildingDataDict.Values)
		{
			// The territory is read only when isEmptyLand is true. For example, with isEmptyLand
			// false, every building of the land type is listed, even those already built.
			if (data.LandType == landType && !(isEmptyLand && UserInfoData.CurrTerritoryData.GetLandData(data.BuildingType) != null))
			{
				list.Add(data);
			}
		}
		return list;
	}

	public ShrineExplorationData GetShrineExplorationData(int hellgateBuildingLevel)
	{
		ShrineExplorationData data;
		return m_ShrineExplorationDataDict.TryGetValue(hellgateBuildingLevel, out data) ? data : null;
	}

	public HeroUnitData GetHeroUnitData(int heroID)
	{
		HeroUnitData data;
		return m_HeroUnitDataDict.TryGetValue(heroID, out data) ? data : null;
	}

	/// <summary>The player's own card (CardType Player) carries the user's nickname.</summary>
	public string GetHeroUnitName(HeroUnitData heroData, string nickName)
	{
		if (heroData == null)
		{
			return string.Empty;
		}
		// Null heroData gives an empty string rather than throwing.
		return heroData.CardType == GLEnum.HeroCardType.Player ? nickName : heroData.Name;
	}

	public HeroItemData GetHeroItemData(int itemID)
	{
		HeroItemData data;
		return m_HeroItemDataDict.TryGetValue(itemID, out data) ? data : null;
	}

	public HeroItemData.EquipEffectData GetHeroItemEquipEffectData(int equipEffectType)
	{
		HeroItemData.EquipEffectData data;
		return m_ItemEquipEffectDataDict.TryGetValue(equipEffectType, out data) ? data : null;
	}

	public HeroItemData.EnchantData GetItemEnchantData(int enchantValue, GLEnum.ItemGrade grade)
	{
		HeroItemData.EnchantData data;
		return m_ItemEnchantDataDict.TryGetValue(new HeroItemData.EnchantKey(enchantValue, grade), out data) ? data : null;
	}

	public HeroSkillData GetHeroSkillData(int skillID)
	{
		HeroSkillData data;
		return m_HeroSkillDataDict.TryGetValue(skillID, out data) ? data : null;
	}

	/// <summary>
	/// The empty skill (SkillType None) of a slot: the one whose SkillTransType is the slot ID,
	/// else the first empty skill.
	/// </summary>
	public HeroSkillData GetEmptySkillData(int slotID)
	{
		// A skill whose SkillTransType equals the slot ID is returned at once. Otherwise the first
		// empty skill met is used, or null when the table has none.
		HeroSkillData firstEmpty = null;
		foreach (HeroSkillData data in m_HeroSkillDataDict.Values)
		{
			if (data.SkillType != GLEnum.HeroSkillType.None)
			{
				continue;
			}
			if (data.SkillTransType == slotID)
			{
				return data;
			}
			if (firstEmpty == null)
			{
				firstEmpty = data;
			}
		}
		return firstEmpty;
	}

	public HeroSectionData GetHeroSectionData(GLEnum.ArmSectionType armSection, GLEnum.HeroStatCoefType coefType)
	{
		// Linear search; when rows repeat, the first match wins.
		foreach (HeroSectionData data in m_HeroSectionDataList)
		{
			if (data.HeroArmSection == armSection && data.HeroStatCoefType == coefType)
			{
				return data;
			}
		}
		return null;
	}

	public ArmUnitData GetArmUnitData(int unitType)
	{
		ArmUnitData data;
		return m_ArmUnitDataDict.TryGetValue(unitType, out data) ? data : null;
	}

	public List<ArmUnitData> GetArmUnitList(GLEnum.ArmCategoryType category)
	{
		List<ArmUnitData> list = new List<ArmUnitData>();
		foreach (ArmUnitData data in m_ArmUnitDataDict.Values)
		{
			if (data.ArmCategory == category)
			{
				list.Add(data);
			}
		}
		// Sort uses ArmUnitData's own comparison, so the order is whatever that type defines.
		list.Sort();
		return list;
	}

	public ArmSectionData GetArmSectionData(GLEnum.ArmSectionType armSection)
	{
		ArmSectionData data;
		return m_ArmSectionDataDict.TryGetValue(armSection, out data) ? data : null;
	}

	public ArmAttackData GetArmAttackData(GLEnum.ArmAttackType attackType)
	{
		ArmAttackData data;
		return m_ArmAttackDataDict.TryGetValue(attackType, out data) ? data : null;
	}

	public FormationData GetFormationData(GLEnum.HeroFormation formation)
	{
		FormationData data;
		return m_FormationDataDict.TryGetValue(formation, out data) ? data : null;
	}

	public FormationData GetFormationData(int formationID)
	{
		return GetFormationData((GLEnum.HeroFormation)formationID);
	}

	public WeaponData GetWeaponData(GLEnum.WeaponType weaponType)
	{
		WeaponData data;
		return m_WeaponDataDict.TryGetValue(weaponType, out data) ? data : null;
	}

	public TechnologyData GetTechData(int techType)
	{
		TechnologyData data;
		return m_TechDataDict.TryGetValue(techType, out data) ? data : null;
	}

	/// <summary>
	/// The techs of a category, sorted; with inactiveFlag only those the user has set inactive,
	/// otherwise the others.
	/// </summary>
	public List<TechnologyData> GetTechList(GLEnum.TechCategory category, bool inactiveFlag = false)
	{
		List<TechnologyData> list = new List<TechnologyData>();
		foreach (TechnologyData data in m_TechDataDict.Values)
		{
			// With inactiveFlag false, only the active techs are listed; the two calls together
			// split the category with no overlap.
			if (data.Category == category && GetTechnologyInactvie(data.TechType) == inactiveFlag)
			{
				list.Add(data);
			}
		}
		list.Sort();
		return list;
	}

	public QuestData GetQuestData(int questID)
	{
		QuestData data;
		return m_QuestDataDict.TryGetValue(questID, out data) ? data : null;
	}

	/// <summary>The chapter (VN category) that the main story has reached at a mission.</summary>
	public int GetMainStartIntro(int mainMissionID)
	{
		VisualNovelCategoryData data = m_VNDataMgr.GetLastMainQuestCategoryData(mainMissionID);
		// 0 when the mission has reached no category.
		return data == null ? 0 : data.CategoryID;
	}

	public ShopItemData GetShopItemData(int shopItemID)
	{
		ShopItemData data;
		return m_ShopItemDataDict.TryGetValue(shopItemID, out data) ? data : null;
	}

	/// <summary>The first shop item of the type.</summary>
	public ShopItemData GetShopItemData(GLEnum.ShopItemType itemType)
	{
		foreach (ShopItemData data in m_ShopItemDataDict.Values)
		{
			if (data.ItemType == itemType)
			{
				return data;
			}
		}
		return null;
	}

	public List<ShopItemData> GetShopItemList(GLEnum.ShopItemCategory category)
	{
		// A copy is filtered, so changing the returned list never touches the table.
		return new List<ShopItemData>(m_ShopItemDataDict.Values).FindAll(data => data.Category == category);
	}

	public List<ShopItemData> GetShopItemList(GLEnum.ShopItemType itemType)
	{
		return new List<ShopItemData>(m_ShopItemDataDict.Values).FindAll(data => data.ItemType == itemType);
	}

	/// <summary>Market rows: the category's items paid with the given way.</summary>
	public List<ShopItemData> GetMarketItemList(GLEnum.ShopItemCategory category, GLEnum.ShopItemPayType payType)
	{
		return new List<ShopItemData>(m_ShopItemDataDict.Values).FindAll(data => data.Category == category && data.PayType == payType);
	}

	/// <summary>Market rows: the category's items that give the given type.</summary>
	public List<ShopItemData> GetMarketItemList(GLEnum.ShopItemCategory category, GLEnum.ShopItemType itemType)
	{
		return new List<ShopItemData>(m_ShopItemDataDict.Values).FindAll(data => data.Category == category && data.ItemType == itemType);
	}

	public ShopItemCashData GetShopItemCashData(int shopItemID)
	{
		ShopItemCashData data;
		return m_ShopItemCashDataDict.TryGetValue(shopItemID, out data) ? data : null;
	}

	/// <summary>The in-app items of the market this build sells in.</summary>
	public List<ShopItemCashData> GetShopItemCashList()
	{
		// The market is read from GL on each call, so the filter follows ClientMarket as it is at
		// that moment.
		return new List<ShopItemCashData>(m_ShopItemCashDataDict.Values).FindAll(data => data.MarketType == GL.Inst.ClientMarket);
	}

	public List<string> GetShopItemMarketIDList()
	{
		List<string> list = new List<string>();
		foreach (ShopItemCashData data in GetShopItemCashList())
		{
			list.Add(data.MarketItemID);
		}
		return list;
	}

	/// <summary>The highest VIP level whose point is reached; the lowest level below them all.</summary>
	public VIPInfoData GetVIPInfoDataByPoint(long vipPoint)
	{
		// This depends on the ascending order. Example with points [0, 100, 500] and vipPoint 250:
		// the row at 0 is taken because result is null, then 100, while 500 fails the test, so 100
		// is returned. For vipPoint -5, only the first row is taken. An empty list gives null.
		VIPInfoData result = null;
		foreach (VIPInfoData data in m_VIPInfoDataList)
		{
			if (result == null || data.VIPPoint <= vipPoint)
			{
				result = data;
			}
		}
		return result;
	}
	#endregion
}
