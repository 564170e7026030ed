//--------------------------------------------------------------
public class ArmAttackData
{
	/// <summary>
	/// All five values are copied once in the constructor and have no setters, so they stay fixed
	/// for the life of the object.
	/// </summary>
	private GLEnum.ArmAttackType m_AttackType;
	private long m_AttackTypeNameFmID;
	private float m_LightArmorCoef;
	private float m_HeavyArmorCoef;
	private float m_MagicArmorCoef;
	//----------------------------------------------------------
	public ArmAttackData(JStruct.ArmUnitCodeData.AttackTypeData attackTypeData)
	{
		// Each value is copied from the AttackTypeData record, so the object keeps no reference to
		// that record afterwards.
		m_AttackType = attackTypeData.AttackType;
		m_AttackTypeNameFmID = attackTypeData.AttackTypeNameFmID;
		m_LightArmorCoef = attackTypeData.LightArmorCoef;
		m_HeavyArmorCoef = attackTypeData.HeavyArmorCoef;
		m_MagicArmorCoef = attackTypeData.MagicArmorCoef;
	}
	//----------------------------------------------------------
	public GLEnum.ArmAttackType ArmAttack { get { return m_AttackType; } }
	public long AttackTypeNameFmID { get { return m_AttackTypeNameFmID; } }
	/// <summary>
	/// The name is not cached. Each read passes m_AttackTypeNameFmID to
	/// GL.Inst.LocalStringMgr.FormatCode.GetFormatContents, while AttackTypeNameFmID exposes the
	/// raw ID for callers that need the key.
	/// </summary>
	public string AttackTypeName { get { return GL.Inst.LocalStringMgr.FormatCode.GetFormatContents(m_AttackTypeNameFmID); } }
	public float LightArmorCoef { get { return m_LightArmorCoef; } }
	public float HeavyArmorCoef { get { return m_HeavyArmorCoef; } }
	public float MagicArmorCoef { get { return m_MagicArmorCoef; } }
	//----------------------------------------------------------
}
//--------------------------------------------------------------
