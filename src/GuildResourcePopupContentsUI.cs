/*
 * Shows the current guild's diamond and element resource counts inside a popup, and offers buttons
 * to close it or open a donation popup. Unity's Start wires everything in one pass: it finds the
 * child objects and their labels by fixed paths, hooks up the two buttons, writes the localized
 * static texts and then fills in the counts. The owner must assign m_GuildResourcePopup and
 * m_MyGuildData before Start runs, because closing goes through the first and every count is read
 * from the second. UpdateUIData is public so the counts can be written again later without
 * rebuilding the labels.
 */
using UnityEngine;

public class GuildResourcePopupContentsUI : MonoBehaviour
{
    /// <summary>
    /// Cap passed along with the diamond count to StringUtil.GetCountString; the six other
    /// resources share the larger cap below.
    /// </summary>
    const long MAX_DIA_COUNT = 999999;
    const long MAX_RESOURCE_COUNT = 999999999;
    public GuildResourcePopup m_GuildResourcePopup;
    public GuildData.GuildCodeData m_GuildCodeData = null;
    public GuildData.MyGuildData m_MyGuildData = null;

    GameObject m_AnchorMObj;

    GameObject m_TitleUIObj;
    GameObject m_TitleLabelObj;

    GameObject m_PopupUIObj;
    GameObject m_CloseBtnObj;
        
    GameObject m_TipUIObj;
    GameObject m_TipLabelObj;

    GameObject m_ContentsUIObj;

    GameObject m_InfoTitleUIObj;
    GameObject m_InfoTitleLabelObj;
    GameObject m_ResourceDiaUIObj;
    GameObject m_ResourceDiaLabelObj;
        
    GameObject m_DonateBtnObj;
    GameObject m_DonateBtnLabelObj;
        
    GameObject m_PropertiesUIObj;
    GameObject m_GoldLabelObj;
    GameObject m_FireLabelObj;
    GameObject m_WindLabelObj;
    GameObject m_LightLabelObj;
    GameObject m_EarthLabelObj;
    GameObject m_WaterLabelObj;


    UILabel m_TitleLabel;
    UILabel m_TipLabel;
    UILabel m_InfoTitleLabel;
    UILabel m_ResourceDiaLabel;
    UILabel m_DonateBtnLabel;
    UILabel m_GoldLabel;
    UILabel m_FireLabel;
    UILabel m_WindLabel;
    UILabel m_LightLabel;
    UILabel m_EarthLabel;
    UILabel m_WaterLabel;

    /// <summary>
    /// The order matters: InitScripts needs the button objects and SetUIData needs the label
    /// components, and both are set only by FindGameObjects.
    /// </summary>
    void Start()
    {
        FindGameObjects();
        InitScripts();

        SetUIData();
    }

    void FindGameObjects()
    {
        // Every lookup uses a fixed path under this object; if a prefab rename breaks one,
        // Transform.Find returns null and reading .gameObject throws, which stops the rest of
        // Start.
        m_AnchorMObj = transform.Find("Anchor_MM/Offset/Anchor_M").gameObject;

        m_TitleUIObj = m_AnchorMObj.transform.Find("TitleUI").gameObject;
        m_TitleLabelObj = m_TitleUIObj.transform.Find("LabelOffset/TitleLabel").gameObject;

        m_PopupUIObj = m_AnchorMObj.transform.Find("PopupUI").gameObject;
        m_CloseBtnObj = m_PopupUIObj.transform.Find("CloseBtn").gameObject;
        m_TipLabelObj = m_PopupUIObj.transform.Find("TipUI/LabelOffset/TipLabel").gameObject;

        m_ContentsUIObj = m_PopupUIObj.transform.Find("ContentsUI").gameObject;

        m_InfoTitleUIObj = m_ContentsUIObj.transform.Find("InfoTitleUI").gameObject;
        m_InfoTitleLabelObj = m_InfoTitleUIObj.transform.Find("LabelOffset/TitleLabel").gameObject;

        m_ResourceDiaUIObj = m_ContentsUIObj.transform.Find("GuildDiaUI").gameObject;
        m_ResourceDiaLabelObj = m_ResourceDiaUIObj.transform.Find("LabelOffset/CountLabel").gameObject;
            
        m_DonateBtnObj = m_ContentsUIObj.transform.Find("DonateBtn").gameObject;
        m_DonateBtnLabelObj = m_DonateBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;

        m_PropertiesUIObj = m_ContentsUIObj.transform.Find("PropertiesUI").gameObject;
        m_GoldLabelObj = m_PropertiesUIObj.transform.Find("LabelOffset/GoldCountLabel").gameObject;
        m_FireLabelObj = m_PropertiesUIObj.transform.Find("LabelOffset/FireCountLabel").gameObject;
        m_WindLabelObj = m_PropertiesUIObj.transform.Find("LabelOffset/WindCountLabel").gameObject;
        m_LightLabelObj = m_PropertiesUIObj.transform.Find("LabelOffset/LightCountLabel").gameObject;
        m_EarthLabelObj = m_PropertiesUIObj.transform.Find("LabelOffset/EarthCountLabel").gameObject;
        m_WaterLabelObj = m_PropertiesUIObj.transform.Find("LabelOffset/WaterCountLabel").gameObject;

        // 라벨 컴포넌트 연결.
        m_TitleLabel = m_TitleLabelObj.GetComponent<UILabel>();
        m_TipLabel = m_TipLabelObj.GetComponent<UILabel>();
        m_InfoTitleLabel = m_InfoTitleLabelObj.GetComponent<UILabel>();
        m_ResourceDiaLabel = m_ResourceDiaLabelObj.GetComponent<UILabel>();
        m_DonateBtnLabel = m_DonateBtnLabelObj.GetComponent<UILabel>();

        m_GoldLabel = m_GoldLabelObj.GetComponent<UILabel>();
        m_FireLabel = m_FireLabelObj.GetComponent<UILabel>();
        m_WindLabel = m_WindLabelObj.GetComponent<UILabel>();
        m_LightLabel = m_LightLabelObj.GetComponent<UILabel>();
        m_EarthLabel = m_EarthLabelObj.GetComponent<UILabel>();
        m_WaterLabel = m_WaterLabelObj.GetComponent<UILabel>();
    }

    void InitScripts()
    {
        // The handlers are passed as method-name strings that match OnCloseClick and
        // OnDonationBtnClick below, so renaming either method means changing these strings too.
        GL.Inst.InstallButtonMsg(m_CloseBtnObj, gameObject, "OnCloseClick");
        GL.Inst.InstallButtonMsg(m_DonateBtnObj, gameObject, "OnDonationBtnClick");
    }

    // UI에 Data 값 뿌리기.
    void SetUIData()
    {
        // Set Title.
        m_TitleLabel.text = GL.Inst.LocalStringMgr.GetPopupTitle(GLEnum.PopupType.GuildResourcePopup);
        // Set Tip.
        m_TipLabel.text = GL.Inst.LocalStringMgr.GetPopupTipString(GLEnum.PopupType.GuildResourcePopup, 0);

        // Set Info Title.
        m_InfoTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildResourceInfo);
        // Set Donate Button.
        m_DonateBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildDonateBtn);


        // Static texts are set once here, while the counts go through UpdateUIData so they can be
        // refreshed on their own later.
        UpdateUIData();
    }

    // UI Data 업데이트.
    public void UpdateUIData()
    {
        // Set Dia.
        m_ResourceDiaLabel.text = StringUtil.GetCountString(MAX_DIA_COUNT, m_MyGuildData.GetGuildResCount(GLEnum.GuildResourceType.Diamond));
        // Set Resources.
        m_GoldLabel.text = StringUtil.GetCountString(MAX_RESOURCE_COUNT, m_MyGuildData.GetGuildResCount(GLEnum.GuildResourceType.Gold));
        m_FireLabel.text = StringUtil.GetCountString(MAX_RESOURCE_COUNT, m_MyGuildData.GetGuildResCount(GLEnum.GuildResourceType.Fire));
        m_WindLabel.text = StringUtil.GetCountString(MAX_RESOURCE_COUNT, m_MyGuildData.GetGuildResCount(GLEnum.GuildResourceType.Wind));
        m_LightLabel.text = StringUtil.GetCountString(MAX_RESOURCE_COUNT, m_MyGuildData.GetGuildResCount(GLEnum.GuildResourceType.Light));
        m_EarthLabel.text = StringUtil.GetCountString(MAX_RESOURCE_COUNT, m_MyGuildData.GetGuildResCount(GLEnum.GuildResourceType.Earth));
        m_WaterLabel.text = StringUtil.GetCountString(MAX_RESOURCE_COUNT, m_MyGuildData.GetGuildResCount(GLEnum.GuildResourceType.Water));
    }

    void OnDonationBtnClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
        // 기부하기 팝업
        GuildDonatePopup popup = GL.Inst.PopupMgr.ShowPopup<GuildDonatePopup>();
        // The donate popup gets the same guild data reference that this panel reads its counts
        // from.
        popup.m_MyGuildData = m_MyGuildData;
    }

    void OnCloseClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
        ClosePopup();
    }

    void ClosePopup()
    {
        // Closing is handed to the owning popup, so m_GuildResourcePopup must be assigned before a
        // close click arrives.
        m_GuildResourcePopup.ClosePopup();
    }
}
