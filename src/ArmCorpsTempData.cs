/*
 * A corps unit table that keeps negative counts instead of dropping them, overriding how the base
 * class stores each new total.
 */
using System.Collections.Generic;
//--------------------------------------------------------------
public class ArmCorpsTempData : ArmCorpsData
{
	public ArmCorpsTempData()
	{
	}
	//----------------------------------------------------------
	protected override void AddArmUnitCountSafely(int unitType, long count)
	{
		// Only zero removes an entry. For example, 2 plus -5 stores -3, which GetAllArmUnitCount
		// then adds as a negative.
		if(count == 0)
		{
			m_ArmUnitDict.Remove(unitType);
		}
		else
		{
			m_ArmUnitDict[unitType] = count;
		}
	}
	//----------------------------------------------------------
}
//--------------------------------------------------------------
