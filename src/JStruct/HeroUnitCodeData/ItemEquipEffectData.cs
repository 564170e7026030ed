// Row of the HeroUnit code table as CodeDataExtractor reads it from the table's JSON (one property a field).
namespace JStruct.HeroUnitCodeData
{
	public class ItemEquipEffectData
	{
		public int EquipEffectType { get; set; }
		public float EnchantIncRate { get; set; }
		public string ProfileSpriteName { get; set; }
	}
}
