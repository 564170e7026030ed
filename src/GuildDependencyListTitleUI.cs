/*
 * Header row for the dependency list: Awake runs the base setup, labels the five column cells
 * (ranking, guild name, master, tax, action) with an icon and text, and then stretches the
 * background. SetUIData relies on the cell objects that FindGameObject finds under the left offset
 * anchor.
 */
using UnityEngine;

/// <summary>
/// Column titles of the dependency (vassal guild) rows (GuildDependencyListItemUI).
/// </summary>
public class GuildDependencyListTitleUI : PopupCommonTitleUIBase
{
    public GuildData.MyGuildData    m_MyGuildData;

    private GameObject              m_RankingObj;
    private GameObject              m_GuildNameObj;
    private GameObject              m_MasterObj;
    private GameObject              m_TaxObj;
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

        // Each column cell is a direct child of the left offset anchor and is found by its fixed
        // name.
        m_RankingObj = m_AnchorLOffsetObj.transform.Find("Ranking").gameObject;
        m_GuildNameObj = m_AnchorLOffsetObj.transform.Find("GuildName").gameObject;
        m_MasterObj = m_AnchorLOffsetObj.transform.Find("Master").gameObject;
        m_TaxObj = m_AnchorLOffsetObj.transform.Find("Tax").gameObject;
        m_ActionObj = m_AnchorLOffsetObj.transform.Find("Action").gameObject;
    }

    void SetUIData()
    {
        SetIconTextUI(m_RankingObj, GLEnum.PopupIconType.Ranking, GLEnum.ButtonStringType.RankRanking);
        SetIconTextUI(m_GuildNameObj, GLEnum.PopupIconType.Guild, GLEnum.ButtonStringType.GuildName);
        SetIconTextUI(m_MasterObj, GLEnum.PopupIconType.Master, GLEnum.ButtonStringType.GuildMaster);
        SetIconTextUI(m_TaxObj, GLEnum.PopupIconType.TradeGold, GLEnum.ButtonStringType.GuildTaxCount);
        SetIconTextUI(m_ActionObj, GLEnum.PopupIconType.Action, GLEnum.ButtonStringType.GuildAction);
    }

    /// <summary>
    /// Declared with new rather than override, so it hides the base method. Only calls made through
    /// this class's own type, such as the one in Awake, reach it; a call through the base type runs
    /// only the base stretch.
    /// </summary>
    new void DoStretch()
    {
        BoxCollider BGCollider = m_BGSpriteObj.GetComponent<BoxCollider>();
        // The size is read before the base stretch, so it still holds the collider's height from
        // before the stretch.
        Vector2 size = BGCollider.size;

        base.DoStretch();

        // Only the stretched width is written back; for example, a 100 by 40 collider stretched to
        // 300 by 60 ends as 300 by 40.
        size.x = BGCollider.size.x;
        BGCollider.size = size;
    }
}
