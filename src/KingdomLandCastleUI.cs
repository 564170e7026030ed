/*
 * Fills in a castle land tile of the kingdom map. FindGameObjects caches the notice box, the
 * shrine statue sprite and its name label, and the hellgate sprite and its name label.
 * UpdateLandUI then rewrites all of these from m_LandData. FindGameObjects must run before
 * UpdateLandUI, because UpdateLandUI dereferences every cached reference.
 */
using UnityEngine;

public class KingdomLandCastleUI : KingdomLandUI 
{
    // Member Varialbes
    protected GameObject m_NoticeUIObj;
    protected GameObject m_NoticeLabelObj;

    protected GameObject m_StatueSpriteObj;
    protected GameObject m_StatueNameLabeObj;
    protected GameObject m_HellgateSpriteObj;
    protected GameObject m_HellgateNameLabelObj;

    protected UILabel m_NoticeLabel;
    protected UISprite m_StatueSprite;
    protected UILabel m_StatueLabel;
    protected UILabel m_HellgateLabel;
    
    public KingdomLandCastleUI()
    {
    }

    // Methods
    protected override void FindGameObjects()
    {
        base.FindGameObjects();
        m_NoticeUIObj = transform.Find("NoticeUI").gameObject;
        m_NoticeLabelObj = m_NoticeUIObj.transform.Find("LabelOffset/NoticeLabel").gameObject;
        m_NoticeLabel = m_NoticeLabelObj.GetComponent<UILabel>();

        m_StatueSpriteObj = transform.Find("StatueSprite").gameObject;
        m_StatueSprite = m_StatueSpriteObj.GetComponent<UISprite>();
        m_StatueNameLabeObj = transform.Find("StatueSprite/NameLabel").gameObject;

        m_HellgateSpriteObj = transform.Find("HellgateSprite").gameObject;
        m_HellgateNameLabelObj = transform.Find("HellgateSprite/NameLabel").gameObject;

        m_StatueLabel = m_StatueNameLabeObj.GetComponent<UILabel>();
        m_HellgateLabel = m_HellgateNameLabelObj.GetComponent<UILabel>();

        // The hellgate starts hidden, and UpdateLandUI decides its visibility on each refresh.
        m_HellgateSpriteObj.SetActive(false);
    }

    protected override void UpdateLandUI()
    {
        base.UpdateLandUI();

        // The notice box shows only while the kingdom has a notice. Its text is written only then,
        // so a hidden box keeps its old text.
        m_NoticeUIObj.SetActive(m_LandData.Kingdom.HasNotice);
        if (m_LandData.Kingdom.HasNotice)
        {
            m_NoticeLabel.text = m_LandData.Kingdom.KingdomNotice;
        }

        string shrineStatueSpriteName = SNConst.GetKingdomShrineStatueSpriteName(m_LandData.UserGuildBuildingType);
        m_StatueSprite.spriteName = shrineStatueSpriteName;
        m_StatueLabel.text = StringUtil.GetKingdomShrineStatueName(m_LandData.UserGuildBuildingType);
        // Resizes the widget to the sprite just assigned, so statues of different building types
        // keep their native pixel size.
        m_StatueSprite.MakePixelPerfect();

        // Shown only for an owned land (UserID other than -1) whose kingdom has a hellgate level
        // above 0.
        m_HellgateSpriteObj.SetActive((m_LandData.UserID != -1) && (m_LandData.Kingdom.HellgateBuildingLevel > 0));
        BuildingData data = DM.Inst.GetBuildingData(GLEnum.BuildingType.HellGate);
        // Produces the hellgate name, two spaces, then the level (for example 3) wrapped in NGUI
        // colour markers. The label is written even while the sprite is hidden.
        m_HellgateLabel.text = string.Format("{0}  {1}{2}{3}", data.Name, StringUtil.NGUIColorStartSimbol(CLConst.BNAMELABEL_LEVELTEXT_COLOR), m_LandData.Kingdom.HellgateBuildingLevel, StringUtil.NGUIColorEndSimbol());
    }
}
