/// <summary>
/// Holds one arm section's weights for the eight hero stats, copied from a loaded JStruct record,
/// and combines them with a hero's stats into one score. The constructor only copies fields and the
/// properties expose them read-only; GetStatValue is the only method that uses the weights
/// together.
/// </summary>
public class HeroSectionData
	{
		private GLEnum.ArmSectionType m_HeroArmSection;
		private GLEnum.HeroStatCoefType m_HeroStatCoefType;
		private float m_StrengthCoef;
		private float m_IntelligenceCoef;
		private float m_DexterityCoef;
		private float m_ConditionCoef;
		private float m_CharmCoef;
		private float m_LuckCoef;
		private float m_LeadershipCoef;
		private float m_StatesmanshipCoef;
		
		public HeroSectionData( JStruct.HeroUnitCodeData.HeroSectionData heroSectionData )
		{
			m_HeroArmSection = heroSectionData.ArmSection;
			m_HeroStatCoefType = heroSectionData.StatCoefType;
			m_StrengthCoef = heroSectionData.StrengthCoef;
			m_IntelligenceCoef = heroSectionData.IntelligenceCoef;
			m_DexterityCoef = heroSectionData.DexterityCoef;
			m_ConditionCoef = heroSectionData.ConditionCoef;
			m_CharmCoef = heroSectionData.CharmCoef;
			m_LuckCoef = heroSectionData.LuckCoef;
			m_LeadershipCoef = heroSectionData.LeadershipCoef;
			m_StatesmanshipCoef = heroSectionData.StatesmanshipCoef;
		}
		
	 	public GLEnum.ArmSectionType HeroArmSection
	 	{
	 		get{ return m_HeroArmSection; }
	 	}
	 	
	 	public GLEnum.HeroStatCoefType HeroStatCoefType
	 	{
	 		get{ return m_HeroStatCoefType; }
	 	}
	 	
	 	public float StrengthCoef
	 	{
	 		get{ return m_StrengthCoef; }
	 	}
	 	
	 	public float IntelligenceCoef
	 	{
	 		get{ return m_IntelligenceCoef; }
	 	}
	 	
	 	public float DexterityCoef
	 	{
	 		get{ return m_DexterityCoef; }
	 	}
	 	
	 	public float ConditionCoef
	 	{
	 		get{ return m_ConditionCoef; }
	 	}
	 	
	 	public float CharmCoef
	 	{
	 		get{ return m_CharmCoef; }
	 	}
	 	
	 	public float LuckCoef
	 	{
	 		get{ return m_LuckCoef; }
	 	}
	 	
	 	public float LeadershipCoef
	 	{
	 		get{ return m_LeadershipCoef; }
	 	}
	 	
	 	public float StatesmanshipCoef
	 	{
	 		get{ return m_StatesmanshipCoef; }
	 	}
	 	
	 	/// <summary>
	 	/// Weighted sum of the eight stats; unitData must be non-null. Example: Strength 50 at 0.4
	 	/// and Intelligence 30 at 0.2, with all other weights 0, give 20 + 6 = 26.
	 	/// </summary>
	 	public float GetStatValue( HeroUnitData unitData )
	 	{
	 		float value = 0f;

			value += unitData.Strength * m_StrengthCoef;
			value += unitData.Intelligence * m_IntelligenceCoef;
			value += unitData.Dexterity * m_DexterityCoef;
			value += unitData.Condition * m_ConditionCoef;
			value += unitData.Charm * m_CharmCoef;
			value += unitData.Luck * m_LuckCoef;
			value += unitData.Leadership * m_LeadershipCoef;
			value += unitData.Statesmanship * m_StatesmanshipCoef;
			
			return value;
	 	}
	}
