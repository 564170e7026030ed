/*
 * Holds one entry of a ranking list: the user, display name, points and point change, reputation,
 * guild, country and ranking data type. Every value is a plain get/set field except
 * ReputationName, which resolves ReputationNameFmID through the localized string formatter on each
 * read.
 */
using UnityEngine;

public class UserRankingData
{
    private long m_ID;
    private long m_UserID;
    private string m_NickName;
    private long m_Point;
    private int m_ReputationValue;
    private long m_ReputationNameFmID;
    private GLEnum.RankingDataType m_DataType;
    private string m_GuildName;
    private long m_ChangePoint;
    private string m_Country;

    public UserRankingData()
    {
    }

    /// <summary>
    /// Exposes m_ID under the name RankingID.
    /// </summary>
    public long RankingID
    {
        get { return m_ID; }
        set { m_ID = value; }
    }

    public long UserID
    {
        get { return m_UserID; }
        set { m_UserID = value; }
    }

    public string NickName
    {
        get { return m_NickName; }
        set { m_NickName = value; }
    }

    public long ChangePoint
    {
        get { return m_ChangePoint; }
        set { m_ChangePoint = value; }
    }

    public string GuildName
    {
        get { return m_GuildName; }
        set { m_GuildName = value; }
    }

    /// <summary>
    /// Exposes m_Point under the name RankingPoint.
    /// </summary>
    public long RankingPoint
    {
        get { return m_Point; }
        set { m_Point = value; }
    }

    public int ReputationValue
    {
        get { return m_ReputationValue; }
        set { m_ReputationValue = value; }
    }

    public long ReputationNameFmID
    {
        get { return m_ReputationNameFmID; }
        set { m_ReputationNameFmID = value; }
    }

    public string ReputationName
    {
        get { return GL.Inst.LocalStringMgr.FormatCode.GetFormatContents(m_ReputationNameFmID); }
    }

    public GLEnum.RankingDataType RankingDataType
    {
        get { return m_DataType; }
        set { m_DataType = value; }
    }

    public string Country {
        get{return this.m_Country;}
        set{this.m_Country = value;}
    }

}
