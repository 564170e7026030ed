/// <summary>
/// Holds a chat participant's profile: identity, reputation, guild, family state, block and invite
/// flags, kingdom, bankruptcy and guild master data. Every member is a plain get and set over its
/// field, except ReputationName, which is computed on each read.
/// </summary>
public class ChattingUserData
{
    /// <summary>
    /// Leaves every field at its default: IDs and numbers are 0, strings and GuildMasterBaseData
    /// are null, and flags are false.
    /// </summary>
    public ChattingUserData()
    {        
    }

    public long UserID
    {
        get
        {
            return m_UserID;
        }
        set
        {
            m_UserID = value;
        }
    }

    public string UserNickName
    {
        get
        {
            return m_UserNickName;
        }
        set
        {
            m_UserNickName = value;
        }
    }

    public int ReputationValue
    {
        get
        {
            return m_ReputationValue;
        }
        set
        {
            m_ReputationValue = value;
        }
    }

    public long ReputationNameFmID
    {
        get
        {
            return m_ReputationNameFmID;
        }
        set
        {
            m_ReputationNameFmID = value;
        }
    }

    /// <summary>
    /// Read-only. It resolves m_ReputationNameFmID through FormatCode.GetFormatContents on every
    /// access, so the way to change the name is to change ReputationNameFmID.
    /// </summary>
    public string ReputationName
    {
        get
        {
            return GL.Inst.LocalStringMgr.FormatCode.GetFormatContents(m_ReputationNameFmID);
        }
    }

    public long GuildID
    {
        get
        {
            return m_GuildID;
        }
        set
        {
            m_GuildID = value;
        }
    }

    public int GuildMarkID
    {
        get
        {
            return m_GuildMarkID;
        }
        set
        {
            m_GuildMarkID = value;
        }
    }

    public int FamilyState
    {
        get
        {
            return m_FamilyState;
        }
        set
        {
            m_FamilyState = value;
        }
    }

    public bool BlockFlag
    {
        get
        {
            return m_BlockFlag;
        }
        set
        {
            m_BlockFlag = value;
        }
    }

    public GLEnum.KingdomType KingdomType
    {
        get
        {
            return m_KingdomType;
        }
        set
        {
            m_KingdomType = value;
        }
    }

    public bool InviteGuildFlag
    {
        get
        {
            return m_InviteGuildFlag; 
        }
        set
        {
            m_InviteGuildFlag = value; 
        }
    }

    public bool IsBankruptcy
    {
        get { return m_IsBankruptcy; }
        set { m_IsBankruptcy = value; }
    }

	public GuildData.GuildMasterBaseData GuildMasterBaseData 
	{
		get { return m_GuildMasterBaseData; } 
		set { m_GuildMasterBaseData = value; }
	}



    /// <summary>
    /// FamilyState is a plain int, and nothing here limits it to these three values. A new instance
    /// starts at 0, which equals FAMILY_ING rather than FAMILY_NOT, until a caller sets it.
    /// </summary>
    public const int FAMILY_NOT = -1;       // 가족없음
    public const int FAMILY_ING = 0;        // 가족찾는 중
    public const int FAMILY_IS = 1;         // 가족있음
    
	long m_UserID;										
	string m_UserNickName;							
	int m_ReputationValue;							
	long m_ReputationNameFmID;						
	long m_GuildID;									
	int m_GuildMarkID;								
	int m_FamilyState;								//가족상태
	bool m_BlockFlag;								//차단 여부
	GLEnum.KingdomType m_KingdomType;
	bool m_InviteGuildFlag;
	GuildData.GuildMasterBaseData m_GuildMasterBaseData;	// spectator, 추방될 유저 길드장 정보
    bool m_IsBankruptcy;//파산여부
}
