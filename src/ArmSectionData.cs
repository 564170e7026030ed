//--------------------------------------------------------------
public class ArmSectionData
{
	/// <summary>
	/// Section identity and the four TurnPriority values are copied from the code data record and
	/// have no setters, so they stay fixed after construction.
	/// </summary>
	private GLEnum.ArmSectionType m_ArmSection;
	private long m_SectionNameFmID;
	private int m_ATKTurnPriority;
	private int m_DEFTurnPriority;
	private int m_EXPATKTurnPriority;
	private int m_EXPDEFTurnPriority;
//------------------------------1
	private long m_ATKStrategyName1FmID;
	private GLEnum.ArmSectionType m_ATKTGSectionType1;
	private GLEnum.ArmATKTGPriorityType m_ATKTGPriorityType1;
	private float m_ATKPointCoef1;
	private GLEnum.ArmSectionType m_ATKCondASectionType1;
	private GLEnum.ArmSectionType m_ATKCondDSectionType1;
	private float m_ATKCondACoef1;
	private float m_ATKCondDCoef1;
	private GLEnum.ArmATKConditionType m_ATKConditionType1;
//------------------------------2
	private long m_ATKStrategyName2FmID;
	private long m_ATKStrategyEffectName2FmID;
	private GLEnum.ArmSectionType m_ATKTGSectionType2;
	private GLEnum.ArmATKTGPriorityType m_ATKTGPriorityType2;
	private float m_ATKPointCoef2;
	private GLEnum.ArmSectionType m_ATKCondASectionType2;
	private GLEnum.ArmSectionType m_ATKCondDSectionType2;
	private float m_ATKCondACoef2;
	private float m_ATKCondDCoef2;
	private GLEnum.ArmATKConditionType m_ATKConditionType2;
	//----------------------------------------------------------
	public ArmSectionData(JStruct.ArmUnitCodeData.ArmSectionData armSectionData)
	{
		// Every field is copied one-to-one from the matching member of the JStruct record, so no
		// reference to the record is kept.
		m_ArmSection = armSectionData.ArmSection;
		m_SectionNameFmID = armSectionData.SectionNameFmID;
		m_ATKTurnPriority = armSectionData.ATKTurnPriority;
		m_DEFTurnPriority = armSectionData.DEFTurnPriority;
		m_EXPATKTurnPriority = armSectionData.EXPATKTurnPriority;
		m_EXPDEFTurnPriority = armSectionData.EXPDEFTurnPriority;
//------------------------------1
		m_ATKStrategyName1FmID = armSectionData.ATKStrategyName1FmID;
		m_ATKTGSectionType1 = armSectionData.ATKTGSectionType1;
		m_ATKTGPriorityType1 = armSectionData.ATKTGPriorityType1;
		m_ATKPointCoef1 = armSectionData.ATKPointCoef1;
		m_ATKCondASectionType1 = armSectionData.ATKCondASectionType1;
		m_ATKCondDSectionType1 = armSectionData.ATKCondDSectionType1;
		m_ATKCondACoef1 = armSectionData.ATKCondACoef1;
		m_ATKCondDCoef1 = armSectionData.ATKCondDCoef1;
		m_ATKConditionType1 = armSectionData.ATKConditionType1;
//------------------------------2
		m_ATKStrategyName2FmID = armSectionData.ATKStrategyName2FmID;
		m_ATKStrategyEffectName2FmID = armSectionData.ATKStrategyEffectName2FmID;
		m_ATKTGSectionType2 = armSectionData.ATKTGSectionType2;
		m_ATKTGPriorityType2 = armSectionData.ATKTGPriorityType2;
		m_ATKPointCoef2 = armSectionData.ATKPointCoef2;
		m_ATKCondASectionType2 = armSectionData.ATKCondASectionType2;
		m_ATKCondDSectionType2 = armSectionData.ATKCondDSectionType2;
		m_ATKCondACoef2 = armSectionData.ATKCondACoef2;
		m_ATKCondDCoef2 = armSectionData.ATKCondDCoef2;
		m_ATKConditionType2 = armSectionData.ATKConditionType2;
	}
	//----------------------------------------------------------
	public GLEnum.ArmSectionType ArmSection { get { return m_ArmSection; } }
	/// <summary>
	/// Each name getter resolves its FmID through
	/// GL.Inst.LocalStringMgr.FormatCode.GetFormatContents on every read; nothing is cached. The
	/// matching FmID getter gives the raw key.
	/// </summary>
	public string SectionName { get { return GL.Inst.LocalStringMgr.FormatCode.GetFormatContents(m_SectionNameFmID); } }
	public long SectionNameFmID { get { return m_SectionNameFmID; } }
	/// <summary>
	/// The four priority values are returned exactly as read from the code data, with no defaulting
	/// or range check here.
	/// </summary>
	public int ATKTurnPriority { get { return m_ATKTurnPriority; } }
	public int DEFTurnPriority { get { return m_DEFTurnPriority; } }
	public int EXPATKTurnPriority { get { return m_EXPATKTurnPriority; } }
	public int EXPDEFTurnPriority { get { return m_EXPDEFTurnPriority; } }
//------------------------------1
	public long ATKStrategyName1FmID { get { return m_ATKStrategyName1FmID; } }
	public string ATKStrategyName1 { get { return GL.Inst.LocalStringMgr.FormatCode.GetFormatContents(m_ATKStrategyName1FmID); } }
	public GLEnum.ArmSectionType ATKTGSectionType1 { get { return m_ATKTGSectionType1; } }
	public GLEnum.ArmATKTGPriorityType ATKTGPriorityType1 { get { return m_ATKTGPriorityType1; } }
	/// <summary>
	/// Coefficients are returned as the stored floats, with no scaling or clamping in this class.
	/// </summary>
	public float ATKPointCoef1 { get { return m_ATKPointCoef1; } }
	public GLEnum.ArmSectionType ATKCondASectionType1 { get { return m_ATKCondASectionType1; } }
	public GLEnum.ArmSectionType ATKCondDSectionType1 { get { return m_ATKCondDSectionType1; } }
	public float ATKCondACoef1 { get { return m_ATKCondACoef1; } }
	public float ATKCondDCoef1 { get { return m_ATKCondDCoef1; } }
//------------------------------2
	public long ATKStrategyName2FmID { get { return m_ATKStrategyName2FmID; } }
	public string ATKStrategyName2 { get { return GL.Inst.LocalStringMgr.FormatCode.GetFormatContents(m_ATKStrategyName2FmID); } }
	public long ATKStrategyEffectName2FmID { get { return m_ATKStrategyEffectName2FmID; } }
	public string ATKStrategyEffectName2 { get { return GL.Inst.LocalStringMgr.FormatCode.GetFormatContents(m_ATKStrategyEffectName2FmID); } }
	/// <summary>
	/// Although it sits among the slot 2 getters, ATKConditionType1 returns the slot 1 field
	/// m_ATKConditionType1.
	/// </summary>
	public GLEnum.ArmATKConditionType ATKConditionType1 { get { return m_ATKConditionType1; } }
	public GLEnum.ArmSectionType ATKTGSectionType2 { get { return m_ATKTGSectionType2; } }
	public GLEnum.ArmATKTGPriorityType ATKTGPriorityType2 { get { return m_ATKTGPriorityType2; } }
	public float ATKPointCoef2 { get { return m_ATKPointCoef2; } }
	public GLEnum.ArmSectionType ATKCondASectionType2 { get { return m_ATKCondASectionType2; } }
	public GLEnum.ArmSectionType ATKCondDSectionType2 { get { return m_ATKCondDSectionType2; } }
	public float ATKCondACoef2 { get { return m_ATKCondACoef2; } }
	public float ATKCondDCoef2 { get { return m_ATKCondDCoef2; } }
	/// <summary>
	/// The slot 2 getters mirror slot 1 one-to-one, so code that reads both slots can pick the
	/// getter by the trailing digit.
	/// </summary>
	public GLEnum.ArmATKConditionType ATKConditionType2 { get { return m_ATKConditionType2; } }

	//----------------------------------------------------------
	public string GetATKStrategyName(int i)
	{
		// Any index other than 0 selects slot 2: 0 gives ATKStrategyName1, while 1, 2 or -1 all
		// give ATKStrategyName2.
		return( (i==0) ? ATKStrategyName1 : ATKStrategyName2 );
	}

	//------------------------------------------------------------
	public string GetATKStrategyEffectName()
	{
		// Always reads slot 2, because only that slot carries an effect-name ID; there is no index
		// parameter to choose a slot.
		return( ATKStrategyEffectName2 );
	}
	//--------------------------------------------------------------
}
//--------------------------------------------------------------
