/*
 * Fills the diplomacy guild list's column headers with an icon and a localized caption each,
 * stretches the background in Awake, and keeps a label for the diplomacy wait. UpdateUIData reads
 * m_MyGuildData on each call, so it follows whatever guild data the owner has assigned.
 */
using UnityEngine;

/// <summary>
/// Column titles of the diplomacy guild list rows (GuildDiplomacyListItemUI). UpdateUIData shows the
/// time left before the player's guild may make its next diplomacy request.
/// </summary>
public class GuildDiplomacyListTitleUI : PopupCommonTitleUIBase
{
    public GuildData.MyGuildData    m_MyGuildData;

    private UILabel                 m_LimitTimeLabel;
    private GameObject              m_RankingObj;
    private GameObject              m_GuildNameObj;
    private GameObject              m_DiplomacyStatusObj;
    private GameObject              m_ActionObj;

    protected override void Awake()
    {
        base.Awake();

        SetUIData();
        DoStretch();
    }

    protected override void FindGameObject()
    {
        base.FindGameObject();

        m_RankingObj = m_AnchorLOffsetObj.transform.Find("Ranking").gameObject;
        m_GuildNameObj = m_AnchorLOffsetObj.transform.Find("GuildName").gameObject;
        m_DiplomacyStatusObj = m_AnchorLOffsetObj.transform.Find("DiplomacyStatus").gameObject;
        m_ActionObj = m_AnchorLOffsetObj.transform.Find("Action").gameObject;
        m_LimitTimeLabel = m_AnchorLOffsetObj.transform.Find("LimitTime/LimitTimeLabel").GetComponent<UILabel>();
    }

    void SetUIData()
    {
        SetIconTextUI(m_RankingObj, GLEnum.PopupIconType.Ranking, GLEnum.ButtonStringType.RankRanking);
        SetIconTextUI(m_GuildNameObj, GLEnum.PopupIconType.Guild, GLEnum.ButtonStringType.GuildName);
        SetIconTextUI(m_DiplomacyStatusObj, GLEnum.PopupIconType.DiplomaticManagement, GLEnum.ButtonStringType.GuildDiplomacy);
        SetIconTextUI(m_ActionObj, GLEnum.PopupIconType.Action, GLEnum.ButtonStringType.GuildAction);
    }

    /// <summary>
    /// Called by the contents' diplomacy timer; the label is empty while no wait remains.
    /// </summary>
    public void UpdateUIData()
    {
        // Null guild data counts as zero seconds; for example, 3725 seconds becomes a TimeSpan of
        // 1:02:05 before StringUtil formats it.
        long remainSeconds = (m_MyGuildData != null) ? m_MyGuildData.DiplomacyRemainingSeconds : 0;
        m_LimitTimeLabel.text = (remainSeconds > 0) ? StringUtil.GetTextTime(System.TimeSpan.FromSeconds(remainSeconds)) : string.Empty;
    }

    /// <summary>
    /// Declared new rather than override, so the call in Awake reaches this version, while calls
    /// made through the base type run the base one.
    /// </summary>
    new void DoStretch()
    {
        BoxCollider BGCollider = m_BGSpriteObj.GetComponent<BoxCollider>();
        // The size taken before stretching keeps the height: 100 by 40 stretched to 300 by 60 ends
        // at 300 by 40. Held as a Vector2, it also sets the collider's depth to 0 when written
        // back.
        Vector2 size = BGCollider.size;

        base.DoStretch();

        size.x = BGCollider.size.x;
        BGCollider.size = size;
    }
}
