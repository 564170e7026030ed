// Row of the HeroUnit code table as CodeDataExtractor reads it from the table's JSON (one property a field).
namespace JStruct.HeroUnitCodeData
{
	public class HeroSkillData
	{
		public int SkillID { get; set; }
		public GLEnum.HeroSkillCategory SkillCategory { get; set; }
		public GLEnum.HeroSkillType SkillType { get; set; }
		public int SkillTransType { get; set; }
		public GLEnum.BuildingType DeployBuilding { get; set; }
		public long NameFmID { get; set; }
		public long DescriptionFmID { get; set; }
		public string ProfileSpriteName { get; set; }
		public double Probability { get; set; }
		public Effect[] EffectList { get; set; }
		public int[] EffectArmUnitList { get; set; }

		public class Effect
		{
			public GLEnum.BuffEffectType EffectType { get; set; }
			public double EffectValue { get; set; }
		}
	}
}
