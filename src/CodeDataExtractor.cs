/*
 * Turns downloaded code-table JSON into the game's data classes. Each Extract method either
 * converts the whole table into its JStruct type through Read, or reads named row lists one by one
 * through ReadList. It then clears the matching store in DM or another manager, adds one data
 * object per row, and sets its load flag last. ReadObject and ReadValue fill JStruct objects by
 * reflection: they match dictionary keys to public property names, convert each value to the
 * property's type, and recurse into nested objects and arrays.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

/// <summary>
/// Reads the code tables that the login downloads (reached as DM.CodeDataExtractor). Each table
/// arrives as JSON text: an object whose keys are the properties of the table's JStruct type, each
/// array a list of rows whose keys are the row type's properties (/work/briefs/code-tables.md).
/// The rows are turned into the data classes and handed to DM; Is*DataLoad reports a table as read.
/// </summary>
public class CodeDataExtractor
{
	/// <summary>
	/// Each flag is set only at the end of its Extract method; nothing here resets it, so once set
	/// it stays true across later calls.
	/// </summary>
	private bool m_IsFormatDataLoad;
	private bool m_IsBuildingDataLoad;
	private bool m_IsHeroUnitDataLoad;
	private bool m_IsArmUnitDataLoad;
	private bool m_IsTechDataLoad;
	private bool m_IsVisualNovelDataLoad;
	private bool m_IsQuestDataLoad;
	private bool m_IsShopItemDataLoad;
	private bool m_IsBundleInfoDataLoad;
	private bool m_IsManageInfoDataLoad;
	private bool m_IsVIPInfoDataLoad;
	private bool m_IsGuildDataLoad;
	private bool m_IsEventDataLoad;

	#region properties
	public bool IsFormatDataLoad { get { return m_IsFormatDataLoad; } }
	public bool IsBuildingDataLoad { get { return m_IsBuildingDataLoad; } }
	public bool IsHeroUnitDataLoad { get { return m_IsHeroUnitDataLoad; } }
	public bool IsArmUnitDataLoad { get { return m_IsArmUnitDataLoad; } }
	public bool IsTechDataLoad { get { return m_IsTechDataLoad; } }
	public bool IsVisualNovelDataLoad { get { return m_IsVisualNovelDataLoad; } }
	public bool IsQuestDataLoad { get { return m_IsQuestDataLoad; } }
	public bool IsShopItemDataLoad { get { return m_IsShopItemDataLoad; } }
	public bool IsBundleInfoDataLoad { get { return m_IsBundleInfoDataLoad; } }
	public bool IsManageInfoDataLoad { get { return m_IsManageInfoDataLoad; } }
	public bool IsVIPInfoDataLoad { get { return m_IsVIPInfoDataLoad; } }
	public bool IsGuildDataLoad { get { return m_IsGuildDataLoad; } }
	public bool IsEventDataLoad { get { return m_IsEventDataLoad; } }
	#endregion

	#region extract
	/// <summary>FormatList: [{FormatID, Contents}] into the local string manager's format code.</summary>
	public void ExtractFormatData(string jsonStr)
	{
		Dictionary<string, object> dataDict = JsonUtil.JsonDeserialize(jsonStr);
		Formatting.CodeFomatting formatCode = GL.Inst.LocalStringMgr.FormatCode;
		// Cleared first so a second download replaces the formats instead of adding to them; each
		// row must be a JSON object, as the cast throws otherwise.
		formatCode.Clear();
		foreach (object row in JsonUtil.GetListValue(dataDict, "FormatList"))
		{
			Dictionary<string, object> rowDict = (Dictionary<string, object>)row;
			formatCode.AddFormatData(JsonUtil.GetLongValue(rowDict, "FormatID"), JsonUtil.GetStringValue(rowDict, "Contents"));
		}
		m_IsFormatDataLoad = true;
	}

	public void ExtractBuildingData(string jsonStr)
	{
		JStruct.BuildingCodeData codeData = Read<JStruct.BuildingCodeData>(jsonStr);
		// The whole table is converted before DM is cleared, so JSON that fails to convert leaves
		// the old building data in place.
		DM.Inst.ClearBuildingData();
		foreach (JStruct.BuildingCodeData.BuildingData row in codeData.BuildingDataList)
		{
			DM.Inst.AddBuildingData(new BuildingData(row));
		}
		foreach (JStruct.BuildingCodeData.ShrineExplorationData row in codeData.ShrineExplorationDataList)
		{
			DM.Inst.AddShrineExplorationData(new ShrineExplorationData(row));
		}
		m_IsBuildingDataLoad = true;
	}

	/// <summary>
	/// Keys HeroUnitDataList, HeroItemDataList, HeroSkillDataList, HeroSectionDataList,
	/// ItemEnchantDataList, ItemEquipEffectDataList (rows of the JStruct.HeroUnitCodeData types).
	/// </summary>
	public void ExtractHeroUnitData(string jsonStr)
	{
		Dictionary<string, object> dataDict = JsonUtil.JsonDeserialize(jsonStr);
		// Unlike the Read-based methods, DM is cleared before any list is read here, and each list
		// is converted only when its loop starts, so a failure in a later list leaves the earlier
		// ones added.
		DM.Inst.ClearHeroUnitData();
		// Section rows first: a new HeroUnitData reads its section coefficients (HitPointMax).
		foreach (JStruct.HeroUnitCodeData.HeroSectionData row in ReadList<JStruct.HeroUnitCodeData.HeroSectionData>(dataDict, "HeroSectionDataList"))
		{
			DM.Inst.AddHeroSectionData(new HeroSectionData(row));
		}
		foreach (JStruct.HeroUnitCodeData.HeroUnitData row in ReadList<JStruct.HeroUnitCodeData.HeroUnitData>(dataDict, "HeroUnitDataList"))
		{
			DM.Inst.AddHeroUnitData(new HeroUnitData(row));
		}
		foreach (JStruct.HeroUnitCodeData.HeroItemData row in ReadList<JStruct.HeroUnitCodeData.HeroItemData>(dataDict, "HeroItemDataList"))
		{
			DM.Inst.AddHeroItemData(new HeroItemData(row));
		}
		foreach (JStruct.HeroUnitCodeData.HeroSkillData row in ReadList<JStruct.HeroUnitCodeData.HeroSkillData>(dataDict, "HeroSkillDataList"))
		{
			DM.Inst.AddHeroSkillData(new HeroSkillData(row));
		}
		foreach (JStruct.HeroUnitCodeData.ItemEnchantData row in ReadList<JStruct.HeroUnitCodeData.ItemEnchantData>(dataDict, "ItemEnchantDataList"))
		{
			DM.Inst.AddItemEnchantData(new HeroItemData.EnchantData(row));
		}
		foreach (JStruct.HeroUnitCodeData.ItemEquipEffectData row in ReadList<JStruct.HeroUnitCodeData.ItemEquipEffectData>(dataDict, "ItemEquipEffectDataList"))
		{
			DM.Inst.AddItemEquipEffectData(new HeroItemData.EquipEffectData(row));
		}
		m_IsHeroUnitDataLoad = true;
	}

	public void ExtractArmUnitData(string jsonStr)
	{
		JStruct.ArmUnitCodeData codeData = Read<JStruct.ArmUnitCodeData>(jsonStr);
		DM.Inst.ClearArmUnitData();
		foreach (JStruct.ArmUnitCodeData.ArmUnitData row in codeData.ArmUnitDataList)
		{
			DM.Inst.AddArmUnitData(new ArmUnitData(row));
		}
		foreach (JStruct.ArmUnitCodeData.ArmSectionData row in codeData.ArmSectionDataList)
		{
			DM.Inst.AddArmSectionData(new ArmSectionData(row));
		}
		foreach (JStruct.ArmUnitCodeData.AttackTypeData row in codeData.AttackTypeDataList)
		{
			DM.Inst.AddArmAttackData(new ArmAttackData(row));
		}
		foreach (JStruct.ArmUnitCodeData.FormationData row in codeData.FormationDataList)
		{
			DM.Inst.AddFormationData(new FormationData(row));
		}
		foreach (JStruct.ArmUnitCodeData.WeaponData row in codeData.WeaponDataList)
		{
			DM.Inst.AddWeaponData(new WeaponData(row));
		}
		m_IsArmUnitDataLoad = true;
	}

	public void ExtractTechData(string jsonStr)
	{
		JStruct.TechCodeData codeData = Read<JStruct.TechCodeData>(jsonStr);
		DM.Inst.ClearTechData();
		foreach (JStruct.TechCodeData.TechData row in codeData.TechDataList)
		{
			DM.Inst.AddTechData(new TechnologyData(row));
		}
		m_IsTechDataLoad = true;
	}

	public void ExtractVisualNovelData(string jsonStr)
	{
		JStruct.VisualNovelCodeData codeData = Read<JStruct.VisualNovelCodeData>(jsonStr);
		VisualNovelDataMgr vnDataMgr = DM.Inst.VNDataMgr;
		vnDataMgr.Clear();
		foreach (JStruct.VisualNovelCodeData.Category row in codeData.CategoryList)
		{
			vnDataMgr.AddCategoryData(new VisualNovelCategoryData(row));
		}
		foreach (JStruct.VisualNovelCodeData.VisualNovelData row in codeData.VisualNovelDataList)
		{
			vnDataMgr.AddVisualNovelData(new VisualNovelData(row));
		}
		foreach (JStruct.VisualNovelCodeData.Character row in codeData.CharacterList)
		{
			vnDataMgr.AddCharacterData(new VisualNovelCharData(row));
		}
		foreach (JStruct.VisualNovelCodeData.NPC row in codeData.NPCList)
		{
			vnDataMgr.AddNPCData(new VisualNovelNPCData(row));
		}
		foreach (JStruct.VisualNovelCodeData.MapType row in codeData.MapTypeList)
		{
			// Map types are passed as their two fields rather than wrapped in a data object.
			vnDataMgr.AddMapTypeData(row.Type, row.ColorValue);
		}
		// Runs only after every list has been added to the manager; it is the last step before the
		// flag.
		vnDataMgr.CreatCategoryVNNoData();
		m_IsVisualNovelDataLoad = true;
	}

	/// <summary>Key QuestDataList (rows of JStruct.QuestCodeData.QuestData).</summary>
	public void ExtractQuestData(string jsonStr)
	{
		Dictionary<string, object> dataDict = JsonUtil.JsonDeserialize(jsonStr);
		DM.Inst.ClearQuestData();
		foreach (JStruct.QuestCodeData.QuestData row in ReadList<JStruct.QuestCodeData.QuestData>(dataDict, "QuestDataList"))
		{
			DM.Inst.AddQuestData(new QuestData(row));
		}
		m_IsQuestDataLoad = true;
	}

	public void ExtractShopItemData(string jsonStr)
	{
		JStruct.ShopItemCodeData codeData = Read<JStruct.ShopItemCodeData>(jsonStr);
		DM.Inst.ClearShopItemData();
		foreach (JStruct.ShopItemCodeData.ShopItemData row in codeData.ShopItemDataList)
		{
			DM.Inst.AddShopItemData(new ShopItemData(row));
		}
		foreach (JStruct.ShopItemCodeData.ShopItemCashData row in codeData.ShopItemCashDataList)
		{
			DM.Inst.AddShopItemCashData(new ShopItemCashData(row));
		}
		m_IsShopItemDataLoad = true;
	}

	/// <summary>The bundle list goes to the resource manager with the bundle server's address.</summary>
	public void ExtractBundleInfoData(string bundleUrl, long bundleMaxSize, string jsonStr)
	{
		// Nothing is cleared here: the whole table goes to the resource manager in one call,
		// together with the address and maximum size.
		GL.Inst.ResourceMgr.InitResourceInfo(bundleUrl, bundleMaxSize, Read<JStruct.BundleInfoCodeData>(jsonStr));
		m_IsBundleInfoDataLoad = true;
	}

	public void ExtractManageInfoData(string jsonStr)
	{
		DM.Inst.ManageData = ReadManageInfoData(jsonStr);
		m_IsManageInfoDataLoad = true;
	}

	/// <summary>
	/// Converts without storing, so a ManageInfo table can be read without replacing DM.ManageData;
	/// ExtractManageInfoData stores the result.
	/// </summary>
	public ManageInfoData ReadManageInfoData(string jsonStr)
	{
		return new ManageInfoData(Read<JStruct.ManageInfoCodeData>(jsonStr));
	}

	public void ExtractVIPInfoData(string jsonStr)
	{
		JStruct.VIPInfoCodeData codeData = Read<JStruct.VIPInfoCodeData>(jsonStr);
		DM.Inst.ClearVIPInfoData();
		foreach (JStruct.VIPInfoCodeData.VIPData row in codeData.VIPDataList)
		{
			DM.Inst.AddVIPInfoData(new VIPInfoData(row));
		}
		m_IsVIPInfoDataLoad = true;
	}

	public void ExtractGuildData(string jsonStr)
	{
		// Guild and event data are replaced as whole objects rather than cleared and refilled.
		DM.Inst.GuildCodeData = new GuildData.GuildCodeData(Read<JStruct.GuildCodeData>(jsonStr));
		m_IsGuildDataLoad = true;
	}

	public void ExtractEventData(string jsonStr)
	{
		DM.Inst.EventData = new EventData(Read<JStruct.EventCodeData>(jsonStr));
		m_IsEventDataLoad = true;
	}
	#endregion

	#region JSON to JStruct
	/// <summary>
	/// The new() constraint matches ReadObject's need for a public parameterless constructor; the
	/// keys of the top-level object fill T's properties.
	/// </summary>
	private static T Read<T>(string jsonStr) where T : new()
	{
		return (T)ReadObject(typeof(T), JsonUtil.JsonDeserialize(jsonStr));
	}

	/// <summary>
	/// There is no new() constraint here, but a class row type still needs a parameterless
	/// constructor, because ReadValue builds it through ReadObject.
	/// </summary>
	private static List<T> ReadList<T>(Dictionary<string, object> dataDict, string key)
	{
		List<T> list = new List<T>();
		foreach (object row in JsonUtil.GetListValue(dataDict, key))
		{
			list.Add((T)ReadValue(typeof(T), row));
		}
		return list;
	}

	/// <summary>
	/// Fills each property of the type from the key of its name. An absent array becomes empty,
	/// any other absent key leaves the property at its default.
	/// </summary>
	private static object ReadObject(Type type, Dictionary<string, object> dataDict)
	{
		// Activator.CreateInstance needs a public parameterless constructor and throws otherwise;
		// structs always have one.
		object result = Activator.CreateInstance(type);
		foreach (PropertyInfo property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
		{
			object value;
			// A key holding JSON null counts as absent. A null dictionary, which ReadValue passes
			// for a non-object value, leaves every property at its default and every array empty.
			if (dataDict != null && dataDict.TryGetValue(property.Name, out value) && value != null)
			{
				property.SetValue(result, ReadValue(property.PropertyType, value));
			}
			else if (property.PropertyType.IsArray)
			{
				// Absent arrays become empty so the Extract loops can iterate them without a null
				// check.
				property.SetValue(result, Array.CreateInstance(property.PropertyType.GetElementType(), 0));
			}
		}
		return result;
	}

	private static object ReadValue(Type type, object value)
	{
		if (type.IsArray)
		{
			// The value must be a list; each element is converted to the element type, so [1,2]
			// becomes an int[] of length 2.
			IList list = (IList)value;
			Type elementType = type.GetElementType();
			Array array = Array.CreateInstance(elementType, list.Count);
			for (int i = 0; i < list.Count; i++)
			{
				array.SetValue(ReadValue(elementType, list[i]), i);
			}
			return array;
		}
		if (type.IsEnum)
		{
			// A string is parsed by member name, case-sensitive, and an unknown name throws. A
			// number is taken as the underlying value, so 3 becomes the member whose value is 3,
			// even if no member has that value.
			return (value is string) ? Enum.Parse(type, (string)value) : Enum.ToObject(type, Convert.ToInt64(value));
		}
		if (type == typeof(string))
		{
			// Any value is accepted as text and formatted with the invariant culture, so the
			// number 1.5 becomes 1.5 as text on every device.
			return Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
		}
		if (type == typeof(bool) && !(value is bool))
		{
			// Numbers and numeric strings stand for flags: nonzero is true, so 1 gives true and 0
			// false, while a text such as true throws.
			return Convert.ToInt64(value) != 0;
		}
		if (type.IsPrimitive)
		{
			// Numeric conversion uses Convert, which rounds fractions (2.7 into an int gives 3)
			// and throws OverflowException when the value doesn't fit, as 3000000000 into an int.
			return Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
		}
		// Every other type, including structs and nested classes, is read as an object; a value
		// that isn't a dictionary becomes null here and yields an instance with default
		// properties.
		return ReadObject(type, value as Dictionary<string, object>);
	}
	#endregion
}
