/// <summary>
/// Read-only copy of one mission end condition from the quest code table: its ID, its end type and
/// up to five condition values, all taken from the table entry once at construction and exposed
/// only through getters. Condition1 is kept as a long, the other four as int.
/// </summary>
public class MissionEndCondition 
{
	#region variable
	protected int m_ID;										// 종료 조건 아이디
	protected GLEnum.QuestEndType m_EndType;				// 종료 조건 타입
	protected long m_Condition1;                            // 조건 1 
	protected int m_Condition2;                             // 조건 2 
	protected int m_Condition3;                             // 조건 3
    protected int m_Condition4;                             // 조건 4
    protected int m_Condition5;                             // 조건 5
	#endregion //variable

	#region property
	public int ID { get { return m_ID; } }
	public GLEnum.QuestEndType EndType { get { return m_EndType; } }
	public long Condition1 { get { return m_Condition1; } }
	public int Condition2 { get { return m_Condition2; } }
	public int Condition3 { get { return m_Condition3; } }
    public int Condition4 { get { return m_Condition4; } }
    public int Condition5 { get { return m_Condition5; } }    
	#endregion //property

	#region method
	// 생성자
	public MissionEndCondition(JStruct.QuestCodeData.QuestData.MissionData.EndCondition endCondition)
	{
		// Values are copied field by field; nothing here checks or converts them.
		m_ID = endCondition.ConditionID;
		m_EndType = endCondition.ConditionType;
		m_Condition1 = endCondition.Condition1;
		m_Condition2 = endCondition.Condition2;
		m_Condition3 = endCondition.Condition3;
        m_Condition4 = endCondition.Condition4;
        m_Condition5 = endCondition.Condition5;
	}
	#endregion //method
}
