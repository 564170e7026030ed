/*
 * Holds one shrine exploration entry, copied from a JStruct.BuildingCodeData.ShrineExplorationData
 * record by the second constructor. Each reward entry of that record becomes a RewardData, which
 * is a CommonRewardBase filled field by field. Title and Description are not stored as text. They
 * resolve their format IDs through GL.Inst.LocalStringMgr.FormatCode each time they are read.
 */
using System.Collections.Generic;
using UnityEngine.Events;

public class ShrineExplorationData
{
    #region Member Variables
    int m_HellgateBuildingLevel;
    long m_TitleFmID = 0L;
    long m_DescriptionFmID = 0L;
    string m_ProfileSpriteName;
    string m_EssenceIconSpriteName;
    string m_ItemIconSpriteName;
    double m_HellItemProb = 0f;
    int m_MemberMaxCount = 0;
    List<RewardData> m_RewardList = null;
    #endregion

    #region Inner Classes
    /// <summary>
    /// Copies the four reward fields straight into the inherited CommonRewardBase members, with no
    /// check or conversion.
    /// </summary>
    public class RewardData : CommonRewardBase
    {
        public RewardData(JStruct.BuildingCodeData.ShrineExplorationData.RewardData missionReward)
        {
            m_RewardType = missionReward.RewardType;
            m_RewardCount = missionReward.RewardCount;
            m_RewardTarget = missionReward.RewardTarget;
            m_ReplaceTarget = missionReward.ReplaceTarget;
        }
    }
    #endregion

    #region Constructors
    /// <summary>
    /// Only the reward list is created here. The sprite names stay null, the format IDs,
    /// probability and counts stay zero, and RewardList stays empty until it is filled or replaced.
    /// </summary>
    public ShrineExplorationData()
    {
        m_RewardList = new List<RewardData>();
    }

    public ShrineExplorationData(JStruct.BuildingCodeData.ShrineExplorationData explorationData)
    {
        m_HellgateBuildingLevel = explorationData.HellgateBuildingLevel;
        m_TitleFmID = explorationData.TitleFmID;
        m_DescriptionFmID = explorationData.DescriptionFmID;
        m_ProfileSpriteName = explorationData.ProfileSpriteName;
        m_EssenceIconSpriteName = explorationData.EssenceIconSpriteName;
        m_ItemIconSpriteName = explorationData.ItemIconSpriteName;
        m_HellItemProb = explorationData.HellItemProb;
        m_MemberMaxCount = explorationData.MemberMaxCount;
        m_RewardList = new List<RewardData>();

        // The list is built fresh from the record rather than shared, so later changes to
        // RewardList do not touch the record's own reward list.
        foreach (var rewardData in explorationData.RewardList)
            m_RewardList.Add(new RewardData(rewardData));
    }
    #endregion

    #region Properties
    public int HellgateBuildingLevel
    {
        get { return m_HellgateBuildingLevel; }
        set { m_HellgateBuildingLevel = value; }
    }
    public long TitleFmID
    {
        get { return m_TitleFmID; }
        set { m_TitleFmID = value; }
    }
    /// <summary>
    /// The text is looked up again on each read, so setting TitleFmID changes what Title returns
    /// next time. Description works the same way with DescriptionFmID.
    /// </summary>
    public string Title {
        get { return GL.Inst.LocalStringMgr.FormatCode.GetFormatContents(m_TitleFmID); }
    }
    public long DescriptionFmID
    {
        get { return m_DescriptionFmID; }
        set { m_DescriptionFmID = value; }
    }
    public string Description {
        get { return GL.Inst.LocalStringMgr.FormatCode.GetFormatContents(m_DescriptionFmID); }
    }
    public string ProfileSpriteName
    {
        get { return m_ProfileSpriteName; }
        set { m_ProfileSpriteName = value; }
    }
    public string EssenceIconSpriteName
    {
        get { return m_EssenceIconSpriteName; }
        set { m_EssenceIconSpriteName = value; }
    }
    public string ItemIconSpriteName
    {
        get { return m_ItemIconSpriteName; }
        set { m_ItemIconSpriteName = value; }
    }
    public double HellItemProb
    {
        get { return m_HellItemProb; }
        set { m_HellItemProb = value; }
    }
    public int MemberMaxCount
    {
        get { return m_MemberMaxCount; }
        set { m_MemberMaxCount = value; }
    }
    public List<RewardData> RewardList
    {
        get { return m_RewardList; }
        set { m_RewardList = value; }
    }
    #endregion
}
