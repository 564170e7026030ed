/// <summary>Troop totals per arm section (a territory's or the user's), added up unit type by unit type.</summary>
public class ArmUnitTypeData
{
	private long m_ArmUnitInfantryCount;
	private long m_ArmUnitCavalryCount;
	private long m_ArmUnitArcheryCount;
	private long m_ArmUnitWizardryCount;
	private long m_ArmUnitSiegeUnitCount;
	private long m_ArmUnitSpecialForcesUnitCount;
	private long m_ArmUnitTransportUnitCount;

	public long ArmUnitInfantryCount { get { return m_ArmUnitInfantryCount; } }
	public long ArmUnitCavalryCount { get { return m_ArmUnitCavalryCount; } }
	public long ArmUnitArcheryCount { get { return m_ArmUnitArcheryCount; } }
	public long ArmUnitWizardryCount { get { return m_ArmUnitWizardryCount; } }
	public long ArmUnitSiegeUnitCount { get { return m_ArmUnitSiegeUnitCount; } }
	public long ArmUnitSpecialForcesUnitCount { get { return m_ArmUnitSpecialForcesUnitCount; } }
	public long ArmUnitTransportUnitCount { get { return m_ArmUnitTransportUnitCount; } }

	/// <summary>Adds unitCount to the total of the unit type's section (as LordInfoData does).</summary>
	public void AddArmUnitCount(int unitType, long unitCount)
	{
		switch (DM.Inst.GetArmUnitData(unitType).SectionType)
		{
			case GLEnum.ArmSectionType.Infantry: m_ArmUnitInfantryCount += unitCount; break;
			case GLEnum.ArmSectionType.Cavalry: m_ArmUnitCavalryCount += unitCount; break;
			case GLEnum.ArmSectionType.Archery: m_ArmUnitArcheryCount += unitCount; break;
			case GLEnum.ArmSectionType.Wizardry: m_ArmUnitWizardryCount += unitCount; break;
			case GLEnum.ArmSectionType.SiegeUnit: m_ArmUnitSiegeUnitCount += unitCount; break;
			case GLEnum.ArmSectionType.SpecialForces: m_ArmUnitSpecialForcesUnitCount += unitCount; break;
			case GLEnum.ArmSectionType.Transport: m_ArmUnitTransportUnitCount += unitCount; break;
		}
	}
}
