/*
 * Shows the guild's resource counts in a popup row. Start looks up child widgets by fixed
 * hierarchy paths, sizes and places the backgrounds from m_StretchXWidth, sets a localized title,
 * then writes eight count labels from m_MyGuildData. UpdateUIData rewrites only the counts, and
 * does nothing until Start has finished, so an early call never reaches labels that are not yet
 * looked up. m_MyGuildData and m_StretchXWidth are read inside Start, so they need to be assigned
 * before it runs.
 */
using UnityEngine;

[AddComponentMenu("Project/Popup/GuildBuilingMngPopup/GuildBuildingStateUI")]
public class GuildBuildingStateUI : MonoBehaviour
{
    /// <summary>
    /// Horizontal margin taken off each side of both backgrounds, so it is subtracted twice from
    /// the stretch width.
    /// </summary>
    public float m_MarginOffset = 0.0f;

    /// <summary>
    /// Makes the main background 8 units narrower than its shadow, so the shadow background stays
    /// wider.
    /// </summary>
    private const float SHADOW_OFFSET = 8.0f;
    /// <summary>
    /// Limit passed together with every count to StringUtil.GetCountString, including both sides of
    /// the shrine label.
    /// </summary>
    private const long COUNT_MAX = 999999999L;

    public GuildData.MyGuildData m_MyGuildData = null;
    public float m_StretchXWidth = 0.0f;

    private GameObject m_BGSpriteObj = null;
    private GameObject m_ShadowBGSpriteObj = null;

    private GameObject m_AnchorLObj = null;
    private GameObject m_TitleLabelObj = null;

    private GameObject m_AnchorMObj = null;
    private GameObject m_ResourceUIObj = null;
    private GameObject m_ResourceBGSpriteObj = null;

    private GameObject m_FireLabelObj = null;
    private GameObject m_LightLabelObj = null;
    private GameObject m_DiamondLabelObj = null;
    private GameObject m_GoldLabelObj = null;
    private GameObject m_WindLabelObj = null;
    private GameObject m_EarthLabelObj = null;
    private GameObject m_WaterLabelObj = null;
    private GameObject m_ShrineLabelObj = null;

    private UISprite m_BGSprite = null;
    private UISprite m_ShadowBGSprite = null;

    private UILabel m_TitleLabel = null;

    private UISprite m_ResourceBGSprite = null;

    private UILabel m_FireLabel = null;
    private UILabel m_LightLabel = null;
    private UILabel m_DiamondLabel = null;
    private UILabel m_GoldLabel = null;
    private UILabel m_WindLabel = null;
    private UILabel m_EarthLabel = null;
    private UILabel m_WaterLabel = null;
    private UILabel m_ShrineLabel = null;

    /// <summary>
    /// Stays false until Start has run to the end; UpdateUIData checks it before touching any
    /// label.
    /// </summary>
    private bool m_IsInitial = false;

    /// <summary>
    /// FindGameObject has to run first because DoStretch, InitUIData and SetUIData all use the
    /// references it caches.
    /// </summary>
    void Start()
    {
        m_IsInitial = false;

        FindGameObject();
        DoStretch();
        InitUIData();

        SetUIData();

        m_IsInitial = true;
    }

    public void UpdateUIData()
    {
        if(m_IsInitial == true)
        {
            SetUIData();
        }
    }

    /// <summary>
    /// Each path must match the prefab exactly; if Transform.Find returns null, the .gameObject
    /// access throws and Start stops before m_IsInitial is set.
    /// </summary>
    void FindGameObject()
    {
        m_BGSpriteObj       = transform.Find("BGSprite").gameObject;
        m_ShadowBGSpriteObj = transform.Find("ShadowBGSprite").gameObject;

        m_AnchorLObj                = transform.Find("Anchor_L").gameObject;
        m_TitleLabelObj             = m_AnchorLObj.transform.Find("Offset/TitleUI/LabelOffset/TitleLabel").gameObject;

        m_AnchorMObj           = transform.Find("Anchor_M").gameObject;
        m_ResourceUIObj        = m_AnchorMObj.transform.Find("Offset/ResourceUI").gameObject;
        m_ResourceBGSpriteObj  = m_ResourceUIObj.transform.Find("BGSprite").gameObject;

        m_FireLabelObj          = m_ResourceUIObj.transform.Find("Fire/LabelOffset/CountLabel").gameObject;
        m_LightLabelObj         = m_ResourceUIObj.transform.Find("Light/LabelOffset/CountLabel").gameObject;
        m_DiamondLabelObj       = m_ResourceUIObj.transform.Find("Diamond/LabelOffset/CountLabel").gameObject;
        m_GoldLabelObj          = m_ResourceUIObj.transform.Find("Gold/LabelOffset/CountLabel").gameObject;
        m_WindLabelObj          = m_ResourceUIObj.transform.Find("Wind/LabelOffset/CountLabel").gameObject;
        m_EarthLabelObj         = m_ResourceUIObj.transform.Find("Earth/LabelOffset/CountLabel").gameObject;
        m_WaterLabelObj         = m_ResourceUIObj.transform.Find("Water/LabelOffset/CountLabel").gameObject;
        m_ShrineLabelObj        = m_ResourceUIObj.transform.Find("Shrine/LabelOffset/CountLabel").gameObject;

        m_BGSprite       = m_BGSpriteObj.GetComponent<UISprite>();
        m_ShadowBGSprite = m_ShadowBGSpriteObj.GetComponent<UISprite>();

        m_TitleLabel = m_TitleLabelObj.GetComponent<UILabel>();

        m_ResourceBGSprite = m_ResourceBGSpriteObj.GetComponent<UISprite>();

        m_FireLabel     = m_FireLabelObj.GetComponent<UILabel>();
        m_LightLabel    = m_LightLabelObj.GetComponent<UILabel>();
        m_DiamondLabel  = m_DiamondLabelObj.GetComponent<UILabel>();
        m_GoldLabel     = m_GoldLabelObj.GetComponent<UILabel>();
        m_WindLabel     = m_WindLabelObj.GetComponent<UILabel>();
        m_EarthLabel    = m_EarthLabelObj.GetComponent<UILabel>();
        m_WaterLabel    = m_WaterLabelObj.GetComponent<UILabel>();
        m_ShrineLabel   = m_ShrineLabelObj.GetComponent<UILabel>();
    }

    /// <summary>
    /// Worked example with width 600 and margin 10: root x = 300, Anchor_L x = -300, main
    /// background 600 - 20 - 8 = 572, shadow 580, resource background 560. The two offsets cancel,
    /// so at unit scale Anchor_L sits on the parent's origin.
    /// </summary>
    void DoStretch()
    {
        float stretchXWidth = m_StretchXWidth;

        Vector3 localPos;

        localPos = transform.localPosition;
        // Only x is replaced; the y and z already on the transform are kept.
        localPos.x = stretchXWidth / 2.0f;
        transform.localPosition = localPos;

        localPos = m_AnchorLObj.transform.localPosition;
        localPos.x = -(stretchXWidth / 2.0f);
        m_AnchorLObj.transform.localPosition = localPos;

        GL.Inst.StretchUIWidget(m_BGSprite, stretchXWidth - m_MarginOffset * 2.0f - SHADOW_OFFSET, true);
        GL.Inst.StretchUIWidget(m_ShadowBGSprite, stretchXWidth - m_MarginOffset * 2.0f);

        // The resource background ignores the margin and always loses a fixed 40 units from the
        // full width.
        GL.Inst.StretchUIWidget(m_ResourceBGSprite, stretchXWidth - 40.0f);
    }

    /// <summary>
    /// The title is written once here; UpdateUIData does not refresh it.
    /// </summary>
    void InitUIData()
    {
        m_TitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildResourceState);
    }

    /// <summary>
    /// Each label gets the current count of one guild resource type. The shrine label shows current
    /// over maximum, for example "3 / 5", with the maximum taken from ShrineBuildingMaxCount.
    /// </summary>
    void SetUIData()
    {
        m_FireLabel.text  = StringUtil.GetCountString(COUNT_MAX, m_MyGuildData.GetGuildResCount(GLEnum.GuildResourceType.Fire));
        m_LightLabel.text = StringUtil.GetCountString(COUNT_MAX, m_MyGuildData.GetGuildResCount(GLEnum.GuildResourceType.Light));
        m_DiamondLabel.text = StringUtil.GetCountString(COUNT_MAX, m_MyGuildData.GetGuildResCount(GLEnum.GuildResourceType.Diamond));
        m_GoldLabel.text  = StringUtil.GetCountString(COUNT_MAX, m_MyGuildData.GetGuildResCount(GLEnum.GuildResourceType.Gold));
        m_WindLabel.text  = StringUtil.GetCountString(COUNT_MAX, m_MyGuildData.GetGuildResCount(GLEnum.GuildResourceType.Wind));
        m_EarthLabel.text = StringUtil.GetCountString(COUNT_MAX, m_MyGuildData.GetGuildResCount(GLEnum.GuildResourceType.Earth));
        m_WaterLabel.text = StringUtil.GetCountString(COUNT_MAX, m_MyGuildData.GetGuildResCount(GLEnum.GuildResourceType.Water));
        m_ShrineLabel.text = string.Format("{0} / {1}", StringUtil.GetCountString(COUNT_MAX, m_MyGuildData.ShrineCount), StringUtil.GetCountString(COUNT_MAX, DM.Inst.GuildCodeData.ShrineBuildingMaxCount));
    }
}
