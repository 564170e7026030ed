// Row of the HeroUnit code table as CodeDataExtractor reads it from the table's JSON (one property a field).
namespace JStruct.HeroUnitCodeData
{
	public class HeroSectionData
	{
		public GLEnum.ArmSectionType ArmSection { get; set; }
		public GLEnum.HeroStatCoefType StatCoefType { get; set; }
		public float StrengthCoef { get; set; }
		public float IntelligenceCoef { get; set; }
		public float DexterityCoef { get; set; }
		public float ConditionCoef { get; set; }
		public float CharmCoef { get; set; }
		public float LuckCoef { get; set; }
		public float LeadershipCoef { get; set; }
		public float StatesmanshipCoef { get; set; }
	}
}
