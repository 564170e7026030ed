// Row of the HeroUnit code table as CodeDataExtractor reads it from the table's JSON (one property a field).
namespace JStruct.HeroUnitCodeData
{
	public class ItemEnchantData
	{
		public int EnchantValue { get; set; }
		public int Grade { get; set; }
		public int ReqEssence { get; set; }
		public float Probability { get; set; }
		public int PlusReqDiamond { get; set; }
		public float PlusProbability { get; set; }
	}
}
