// Row of the HeroUnit code table as CodeDataExtractor reads it from the table's JSON (one property a field).
namespace JStruct.HeroUnitCodeData
{
	/// <summary>
	/// The eight int stats from Strength to Statesmanship line up by name with the eight
	/// coefficients in HeroSectionData. The combat fields from HitPoint to BattleReqFood repeat the
	/// names and int types of ArmUnitCodeData.ArmUnitData.
	/// </summary>
	public class HeroUnitData
	{
		public int HeroID { get; set; }
		public long NameFmID { get; set; }
		public long ModifierFmID { get; set; }
		public long FeatureInfoFmID { get; set; }
		public long GreetingFmID { get; set; }
		public long DescriptionFmID { get; set; }
		public int Importance { get; set; }
		public GLEnum.UnitSexType Sex { get; set; }
		public GLEnum.UnitPersonalityType Personality { get; set; }
		public GLEnum.HeroCardType CardType { get; set; }
		public long Collection { get; set; }
		public string CardSpriteName { get; set; }
		public string ProfileSpriteName { get; set; }
		public int Level { get; set; }
		public int Grade { get; set; }
		public int Strength { get; set; }
		public int Intelligence { get; set; }
		public int Dexterity { get; set; }
		public int Condition { get; set; }
		public int Charm { get; set; }
		public int Luck { get; set; }
		public int Leadership { get; set; }
		public int Statesmanship { get; set; }
		public long ExpPoint { get; set; }
		public float ExpIncRate { get; set; }
		/// <summary>
		/// Same enum as FormationData.PositionData.PositionType.
		/// </summary>
		public GLEnum.HeroLikePosition LikePosition { get; set; }
		/// <summary>
		/// An int, the same type as FormationData.FormationID.
		/// </summary>
		public int Formation { get; set; }
		public GLEnum.RegionType RegionType { get; set; }
		public int ProCourage { get; set; }
		public int ProIntellect { get; set; }
		public GLEnum.ArmSectionType ArmSection { get; set; }
		public GLEnum.ArmAttackType AttackType { get; set; }
		public int HitPoint { get; set; }
		public int AttackPoint { get; set; }
		public int LightArmorPoint { get; set; }
		public int HeavyArmorPoint { get; set; }
		public int MagicArmorPoint { get; set; }
		public int MovingPoint { get; set; }
		public int ConvoyPoint { get; set; }
		public int BattleReqFood { get; set; }
		public int DeploymentPoint { get; set; }
		public GLEnum.HeroSectionType[] ComingSectionList { get; set; }
		public Skill[] SkillList { get; set; }
		public Item[] ItemList { get; set; }

		/// <summary>
		/// SkillID is an int like HeroSkillData.SkillID, and each entry adds a slot and a hero
		/// level.
		/// </summary>
		public class Skill
		{
			public int SkillID { get; set; }
			public int SlotID { get; set; }
			public int HeroLevel { get; set; }
		}

		/// <summary>
		/// An item slot carries an ItemType rather than an ItemID.
		/// </summary>
		public class Item
		{
			public int SlotID { get; set; }
			public GLEnum.ItemType ItemType { get; set; }
		}
	}
}
