/*
 * Sets up the header row of a guild embassy list. FindGameObject looks up five column cells under
 * the left-anchored offset object. On Awake, after the base class, each cell gets an icon and a
 * label, and the background is stretched. Only the width changes in the stretch.
 */
using UnityEngine;

[AddComponentMenu("Project/Popup/GuildListPopup/GuildEmbassyListTitleUI")]
public class GuildEmbassyListTitleUI : PopupCommonTitleUIBase
{
    public GuildData.MyGuildData    m_MyGuildData;

    private GameObject              m_RankingObj;
    private GameObject              m_GuildNameObj;
    private GameObject              m_DiplomacyStatusObj;
    private GameObject              m_LimitTimeObj;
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

        m_RankingObj            = m_AnchorLOffsetObj.transform.Find("Ranking").gameObject;
        m_GuildNameObj          = m_AnchorLOffsetObj.transform.Find("GuildName").gameObject;
        m_DiplomacyStatusObj    = m_AnchorLOffsetObj.transform.Find("DiplomacyStatus").gameObject;
        m_LimitTimeObj          = m_AnchorLOffsetObj.transform.Find("LimitTime").gameObject;
        m_ActionObj             = m_AnchorLOffsetObj.transform.Find("Action").gameObject;
    }

    void SetUIData()
    {
        // Each call pairs a column object with its icon type and the string type for its label.
        SetIconTextUI(m_RankingObj,         GLEnum.PopupIconType.Ranking,                   GLEnum.ButtonStringType.RankRanking);
        SetIconTextUI(m_GuildNameObj,       GLEnum.PopupIconType.Guild,                     GLEnum.ButtonStringType.GuildName);
        SetIconTextUI(m_DiplomacyStatusObj, GLEnum.PopupIconType.DiplomaticManagement,      GLEnum.ButtonStringType.GuildDiplomacy);
        SetIconTextUI(m_LimitTimeObj,       GLEnum.PopupIconType.Timer,                     GLEnum.ButtonStringType.GuildLimitTime);
        SetIconTextUI(m_ActionObj,          GLEnum.PopupIconType.Action,                    GLEnum.ButtonStringType.GuildAction);
    }

    void DoStretch()
    {
        BoxCollider BGCollider = m_BGSpriteObj.GetComponent<BoxCollider>();
        // The collider size is saved before the base stretch, which may change it. Afterwards only
        // x is taken from the result, so y and z return to their earlier values, e.g. (100,40,1)
        // stretched to (900,60,1) ends as (900,40,1).
        Vector2 size = BGCollider.size;

        base.DoStretch();

        size.x = BGCollider.size.x;
        BGCollider.size = size;
    }
}
