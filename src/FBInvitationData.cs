/*
 * Holds one invitation record as settable properties and derives its progress and remaining time
 * from the time manager on every read.
 */
using System;
using static GLEnum;

public class FBInvitationData
{
	#region FamilyInvitationData
	private long m_InvitationID;
	private long m_UserFBID;
    private long m_InviteeFBID;
	private long m_RequestID;
    private DateTime m_InvitationTime;
    private long m_DurationTime;
    private int m_InvitationCount;
			
	//------------------------------------------------------------------------
	//! @brief 
	public FBInvitationData()
	{
	}

	//------------------------------------------------------------------------
	public long InvitationID { get { return m_InvitationID; } set { m_InvitationID = value; }}
	public long UserFacebookID { get { return m_UserFBID; } set { m_UserFBID = value; }}
    public long InviteeFacebookID { get { return m_InviteeFBID; } set { m_InviteeFBID = value; }}
	public long RequestID { get { return m_RequestID; } set { m_RequestID = value; }}
    public DateTime InvitationTime { get { return m_InvitationTime; } set { m_InvitationTime = value; }}
    public long DurationTime { get { return m_DurationTime; } set { m_DurationTime = value; }}
    public int InvitationCount { get { return m_InvitationCount; } set { m_InvitationCount = value; }}
    /// <summary>
    /// Computed from ProgressValue and rounded up. Example: DurationTime 3600 with progress 0.25
    /// gives (1 - 0.25) * 3600 = 2700. Progress 1 gives 0.
    /// </summary>
    public long RemainingSeconds { get { return (long)Math.Ceiling((1.0f - ProgressValue) * m_DurationTime); }}
    /// <summary>
    /// Not stored. The time manager recomputes it from InvitationTime and DurationTime on every
    /// read.
    /// </summary>
    public float ProgressValue { get { return GL.Inst.TimeMgr.GetTimeProgressValue(m_InvitationTime, m_DurationTime); }}
	#endregion 
}
