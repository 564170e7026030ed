/*
 * Runs a settings panel for sound, chat channels, frame rate, notifications and effects. On Start
 * it looks up its child objects by fixed hierarchy paths and registers its click handlers by name.
 * It then widens the five section backgrounds to the UI camera width, fills in the localized
 * titles and the version label, and mirrors m_ConfigData into the check marks. Each click handler
 * changes one field of m_ConfigData, passes some changes on to other managers, and then calls
 * SetUpdateUIData so the marks follow the data. m_ConfigData is shared by every method and must be
 * assigned before Start runs, because no method checks it for null.
 */
using UnityEngine;

[AddComponentMenu("Project/Popup/GameOptionPopup/GameOptionGameUI")]
public class GameOptionGameUI : MonoBehaviour
{
    /// <summary>
    /// Never created here; the code that adds this component must set it, or Start throws at the
    /// first SetActive call in SetUpdateUIData.
    /// </summary>
    public ConfigData m_ConfigData = null;
    public UserInfoData m_UserInfoData = null;

    /// <summary>
    /// Each section has a root object, a BGSprite background, a title label and per-row objects;
    /// each row's BGSprite is the click target and its Check/FGSprite is the check mark that
    /// SetUpdateUIData turns on or off.
    /// </summary>
    GameObject m_SoundOptionObj = null;
    GameObject m_SoundBGSpriteObj = null;
    GameObject m_SoundTitleLabelObj = null;
    GameObject m_BGMBGSpriteObj = null;
    GameObject m_BGMCheckFGSpriteObj = null;
    GameObject m_BGMTitleLabelObj = null;
    GameObject m_EFMBGSpriteObj = null;
    GameObject m_EFMCheckFGSpriteObj = null;
    GameObject m_EFMTitleLabelObj = null;
    GameObject m_ChatOptionObj = null;
    GameObject m_ChatBGSpriteObj = null;
    GameObject m_ChatTitleLabelObj = null;
    GameObject m_CommonBGSpriteObj = null;
    GameObject m_CommonCheckFGSpriteObj = null;
    GameObject m_CommonTitleLabelObj = null;
    GameObject m_KingdomBGSpriteObj = null;
    GameObject m_KingdomCheckFGSpriteObj = null;
    GameObject m_KingdomTitleLabelObj = null;
    GameObject m_GuildBGSpriteObj = null;
    GameObject m_GuildCheckFGSpriteObj = null;
    GameObject m_GuildTitleLabelObj = null;
    GameObject m_CountryBGSpriteObj = null;
    GameObject m_CountryCheckFGSpriteObj = null;
    GameObject m_CountryTitleLabelObj = null;
    GameObject m_FrameOptionObj = null;
    GameObject m_FrameBGSpriteObj = null;
    GameObject m_FrameTitleLabelObj = null;
    GameObject m_FrameHighBGSpriteObj = null;
    GameObject m_FrameHighCheckFGSpriteObj = null;
    GameObject m_FrameHighTitleLabelObj = null;
    GameObject m_FrameMidBGSpriteObj = null;
    GameObject m_FrameMidCheckFGSpriteObj = null;
    GameObject m_FrameMidTitleLabelObj = null;
    GameObject m_FrameLowBGSpriteObj = null;
    GameObject m_FrameLowCheckFGSpriteObj = null;
    GameObject m_FrameLowTitleLabelObj = null;
    GameObject m_NotifyOptionObj = null;
    GameObject m_NotifyBGSpriteObj = null;
    GameObject m_NotifyTitleLabelObj = null;
    GameObject m_NotifyAlarmBGSpriteObj = null;
    /// <summary>
    /// Shown in place of the alarm check box when notifications are unsupported; the pair below it
    /// lets the whole box be hidden along with its mark.
    /// </summary>
    GameObject m_NotifyAlarmBlockSpriteObj = null;
    GameObject m_NotifyAlarmCheckObj = null;
    GameObject m_NotifyAlarmCheckFGSpriteObj = null;
    GameObject m_NotifyAlarmTitleLabelObj = null;
    /// <summary>
    /// Whole-row objects for notification sound and vibrate, so that SetUpdateUIData can hide each
    /// row completely rather than only its mark.
    /// </summary>
    GameObject m_NotifySoundObj = null;
    GameObject m_NotifySoundBGSpriteObj = null;
    GameObject m_NotifySoundCheckFGSpriteObj = null;
    GameObject m_NotifySoundTitleLabelObj = null;
    GameObject m_NotifyVibrateObj = null;
    GameObject m_NotifyVibrateBGSpriteObj = null;
    GameObject m_NotifyVibrateCheckFGSpriteObj = null;
    GameObject m_NotifyVibrateTitleLabelObj = null;
    GameObject m_EffectOptionObj = null;
    GameObject m_EffectBGSpriteObj = null;
    GameObject m_EffectTitleLabelObj = null;
    /// <summary>
    /// Touch, Vibrate and Scene rows of the Effect section; this Vibrate is a different row from
    /// the Notify section's Vibrate and is bound to ConfigData.VibrateOn.
    /// </summary>
    GameObject m_TouchBGSpriteObj = null;
    GameObject m_TouchCheckFGSpriteObj = null;
    GameObject m_TouchTitleLabelObj = null;
    GameObject m_VibrateBGSpriteObj = null;
    GameObject m_VibrateCheckFGSpriteObj = null;
    GameObject m_VibrateTitleLabelObj = null;
    GameObject m_SceneBGSpriteObj = null;
    GameObject m_SceneCheckFGSpriteObj = null;
    GameObject m_SceneTitleLabelObj = null;
    GameObject m_GameVersionLabelObj = null;

    /// <summary>
    /// Component references taken from the objects above; m_VibrateTitleLabel is declared among the
    /// sound labels but comes from the Effect section's Vibrate row.
    /// </summary>
    UISprite m_SoundBGSprite = null;
    UILabel m_SoundTitleLabel = null;
    UILabel m_BGMTitleLabel = null;
    UILabel m_EFMTitleLabel = null;
    UILabel m_VibrateTitleLabel = null;
    UISprite m_ChatBGSprite = null;
    UILabel m_ChatTitleLabel = null;
    UILabel m_CommonTitleLabel = null;
    UILabel m_KingdomTitleLabel = null;
    UILabel m_GuildTitleLabel = null;
    UILabel m_CountryTitleLabel = null;
    UISprite m_FrameBGSprite = null;
    UILabel m_FrameTitleLabel = null;
    UILabel m_FrameHighTitleLabel = null;
    UILabel m_FrameLowTitleLabel = null;
    UILabel m_FrameMidTitleLabel = null;
    UISprite m_NotifyBGSprite = null;
    UILabel m_NotifyTitleLabel = null;
    UILabel m_NotifyAlarmTitleLabel = null;
    UILabel m_NotifySoundTitleLabel = null;
    UILabel m_NotifyVibrateTitleLabel = null;
    UISprite m_EffectBGSprite = null;
    UILabel m_EffectTitleLabel = null;
    UILabel m_TouchTitleLabel = null;
    UILabel m_SceneTitleLabel = null;
    UILabel m_GameVersionLabel = null;

    /// <summary>
    /// Order matters: every later step dereferences fields that FindGameObjects fills, and
    /// SetUIData ends by calling SetUpdateUIData, which needs m_ConfigData already assigned.
    /// </summary>
    void Start()
    {
        FindGameObjects();
        InitScripts();
        DoStretch();
        SetUIData();
    }

    /// <summary>
    /// Reapplies only the check marks and row visibility from m_ConfigData, not the texts or
    /// widths; calling it before Start has run reaches null fields and throws.
    /// </summary>
    public void UpdateUIData()
    {
        SetUpdateUIData();
    }

    /// <summary>
    /// Transform.Find returns null for a missing path, and reading .gameObject on that null throws,
    /// so renaming or moving any child in the hierarchy stops Start at this point. Row paths are
    /// resolved under their section root, so each root must be found before its rows.
    /// </summary>
    void FindGameObjects()
    {
        // Sound section: the BGM and EFM rows, each with a background, a check mark and a label.
        m_SoundOptionObj = transform.Find("ItemPanel/Sound").gameObject;
        m_SoundBGSpriteObj = m_SoundOptionObj.transform.Find("BGSprite").gameObject;
        m_SoundTitleLabelObj = m_SoundOptionObj.transform.Find("Title/LabelOffset/TitleLabel").gameObject;

        m_BGMBGSpriteObj = m_SoundOptionObj.transform.Find("BGM/BGSprite").gameObject;
        m_BGMCheckFGSpriteObj = m_SoundOptionObj.transform.Find("BGM/Check/FGSprite").gameObject;
        m_BGMTitleLabelObj = m_SoundOptionObj.transform.Find("BGM/LabelOffset/TitleLabel").gameObject;
        m_EFMBGSpriteObj = m_SoundOptionObj.transform.Find("EFM/BGSprite").gameObject;
        m_EFMCheckFGSpriteObj = m_SoundOptionObj.transform.Find("EFM/Check/FGSprite").gameObject;
        m_EFMTitleLabelObj = m_SoundOptionObj.transform.Find("EFM/LabelOffset/TitleLabel").gameObject;

        // Chatting section: the Common, Kingdom, Guild and Country channel rows.
        m_ChatOptionObj = transform.Find("ItemPanel/Chatting").gameObject;
        m_ChatBGSpriteObj = m_ChatOptionObj.transform.Find("BGSprite").gameObject;
        m_ChatTitleLabelObj = m_ChatOptionObj.transform.Find("Title/LabelOffset/TitleLabel").gameObject;

        m_CommonBGSpriteObj = m_ChatOptionObj.transform.Find("Common/BGSprite").gameObject;
        m_CommonCheckFGSpriteObj = m_ChatOptionObj.transform.Find("Common/Check/FGSprite").gameObject;
        m_CommonTitleLabelObj = m_ChatOptionObj.transform.Find("Common/LabelOffset/TitleLabel").gameObject;
        m_KingdomBGSpriteObj = m_ChatOptionObj.transform.Find("Kingdom/BGSprite").gameObject;
        m_KingdomCheckFGSpriteObj = m_ChatOptionObj.transform.Find("Kingdom/Check/FGSprite").gameObject;
        m_KingdomTitleLabelObj = m_ChatOptionObj.transform.Find("Kingdom/LabelOffset/TitleLabel").gameObject;
        m_GuildBGSpriteObj = m_ChatOptionObj.transform.Find("Guild/BGSprite").gameObject;
        m_GuildCheckFGSpriteObj = m_ChatOptionObj.transform.Find("Guild/Check/FGSprite").gameObject;
        m_GuildTitleLabelObj = m_ChatOptionObj.transform.Find("Guild/LabelOffset/TitleLabel").gameObject;
        m_CountryBGSpriteObj = m_ChatOptionObj.transform.Find("Country/BGSprite").gameObject;
        m_CountryCheckFGSpriteObj = m_ChatOptionObj.transform.Find("Country/Check/FGSprite").gameObject;
        m_CountryTitleLabelObj = m_ChatOptionObj.transform.Find("Country/LabelOffset/TitleLabel").gameObject;

        // Frame section: the High, Mid and Low rows, which act as a single choice among three.
        m_FrameOptionObj = transform.Find("ItemPanel/Frame").gameObject;
        m_FrameBGSpriteObj = m_FrameOptionObj.transform.Find("BGSprite").gameObject;
        m_FrameTitleLabelObj = m_FrameOptionObj.transform.Find("Title/LabelOffset/TitleLabel").gameObject;

        m_FrameHighBGSpriteObj = m_FrameOptionObj.transform.Find("High/BGSprite").gameObject;
        m_FrameHighCheckFGSpriteObj = m_FrameOptionObj.transform.Find("High/Check/FGSprite").gameObject;
        m_FrameHighTitleLabelObj = m_FrameOptionObj.transform.Find("High/LabelOffset/TitleLabel").gameObject;
        m_FrameMidBGSpriteObj = m_FrameOptionObj.transform.Find("Mid/BGSprite").gameObject;
        m_FrameMidCheckFGSpriteObj = m_FrameOptionObj.transform.Find("Mid/Check/FGSprite").gameObject;
        m_FrameMidTitleLabelObj = m_FrameOptionObj.transform.Find("Mid/LabelOffset/TitleLabel").gameObject;
        m_FrameLowBGSpriteObj = m_FrameOptionObj.transform.Find("Low/BGSprite").gameObject;
        m_FrameLowCheckFGSpriteObj = m_FrameOptionObj.transform.Find("Low/Check/FGSprite").gameObject;
        m_FrameLowTitleLabelObj = m_FrameOptionObj.transform.Find("Low/LabelOffset/TitleLabel").gameObject;

        // Notify section: the Alarm row also keeps its Check parent and a BlockSprite, so that an
        // unsupported platform can swap the check box for the block image.
        m_NotifyOptionObj = transform.Find("ItemPanel/Notify").gameObject;
        m_NotifyBGSpriteObj = m_NotifyOptionObj.transform.Find("BGSprite").gameObject;
        m_NotifyTitleLabelObj = m_NotifyOptionObj.transform.Find("Title/LabelOffset/TitleLabel").gameObject;

        m_NotifyAlarmBGSpriteObj = m_NotifyOptionObj.transform.Find("Alarm/BGSprite").gameObject;
        m_NotifyAlarmBlockSpriteObj = m_NotifyOptionObj.transform.Find("Alarm/BlockSprite").gameObject;
        m_NotifyAlarmCheckObj = m_NotifyOptionObj.transform.Find("Alarm/Check").gameObject;
        m_NotifyAlarmCheckFGSpriteObj = m_NotifyOptionObj.transform.Find("Alarm/Check/FGSprite").gameObject;
        m_NotifyAlarmTitleLabelObj = m_NotifyOptionObj.transform.Find("Alarm/LabelOffset/TitleLabel").gameObject;

        m_NotifySoundObj = m_NotifyOptionObj.transform.Find("Sound").gameObject;
        m_NotifySoundBGSpriteObj = m_NotifyOptionObj.transform.Find("Sound/BGSprite").gameObject;
        m_NotifySoundCheckFGSpriteObj = m_NotifyOptionObj.transform.Find("Sound/Check/FGSprite").gameObject;
        m_NotifySoundTitleLabelObj = m_NotifyOptionObj.transform.Find("Sound/LabelOffset/TitleLabel").gameObject;

        m_NotifyVibrateObj = m_NotifyOptionObj.transform.Find("Vibrate").gameObject;
        m_NotifyVibrateBGSpriteObj = m_NotifyOptionObj.transform.Find("Vibrate/BGSprite").gameObject;
        m_NotifyVibrateCheckFGSpriteObj = m_NotifyOptionObj.transform.Find("Vibrate/Check/FGSprite").gameObject;
        m_NotifyVibrateTitleLabelObj = m_NotifyOptionObj.transform.Find("Vibrate/LabelOffset/TitleLabel").gameObject;

        // Effect section: the Touch, Vibrate and Scene rows.
        m_EffectOptionObj = transform.Find("ItemPanel/Effect").gameObject;
        m_EffectBGSpriteObj = m_EffectOptionObj.transform.Find("BGSprite").gameObject;
        m_EffectTitleLabelObj = m_EffectOptionObj.transform.Find("Title/LabelOffset/TitleLabel").gameObject;

        m_TouchBGSpriteObj = m_EffectOptionObj.transform.Find("Touch/BGSprite").gameObject;
        m_TouchCheckFGSpriteObj = m_EffectOptionObj.transform.Find("Touch/Check/FGSprite").gameObject;
        m_TouchTitleLabelObj = m_EffectOptionObj.transform.Find("Touch/LabelOffset/TitleLabel").gameObject;
        m_VibrateBGSpriteObj = m_EffectOptionObj.transform.Find("Vibrate/BGSprite").gameObject;
        m_VibrateCheckFGSpriteObj = m_EffectOptionObj.transform.Find("Vibrate/Check/FGSprite").gameObject;
        m_VibrateTitleLabelObj = m_EffectOptionObj.transform.Find("Vibrate/LabelOffset/TitleLabel").gameObject;
        m_SceneBGSpriteObj = m_EffectOptionObj.transform.Find("Scene/BGSprite").gameObject;
        m_SceneCheckFGSpriteObj = m_EffectOptionObj.transform.Find("Scene/Check/FGSprite").gameObject;
        m_SceneTitleLabelObj = m_EffectOptionObj.transform.Find("Scene/LabelOffset/TitleLabel").gameObject;

        // The version label is looked up from this object's own transform rather than under
        // ItemPanel.
        m_GameVersionLabelObj = transform.Find("Version/LabelOffset/VersionLabel").gameObject;

        // If a component is missing, GetComponent returns null here, and the failure only surfaces
        // later when DoStretch or SetUIData uses it.
        m_SoundBGSprite = m_SoundBGSpriteObj.GetComponent<UISprite>();
        m_SoundTitleLabel = m_SoundTitleLabelObj.GetComponent<UILabel>();
        m_BGMTitleLabel = m_BGMTitleLabelObj.GetComponent<UILabel>();
        m_EFMTitleLabel = m_EFMTitleLabelObj.GetComponent<UILabel>();
        m_VibrateTitleLabel = m_VibrateTitleLabelObj.GetComponent<UILabel>();
        m_ChatBGSprite = m_ChatBGSpriteObj.GetComponent<UISprite>();
        m_ChatTitleLabel = m_ChatTitleLabelObj.GetComponent<UILabel>();
        m_CommonTitleLabel = m_CommonTitleLabelObj.GetComponent<UILabel>();
        m_KingdomTitleLabel = m_KingdomTitleLabelObj.GetComponent<UILabel>();
        m_GuildTitleLabel = m_GuildTitleLabelObj.GetComponent<UILabel>();
        m_CountryTitleLabel = m_CountryTitleLabelObj.GetComponent<UILabel>();
        m_FrameBGSprite = m_FrameBGSpriteObj.GetComponent<UISprite>();
        m_FrameTitleLabel = m_FrameTitleLabelObj.GetComponent<UILabel>();
        m_FrameHighTitleLabel = m_FrameHighTitleLabelObj.GetComponent<UILabel>();
        m_FrameMidTitleLabel = m_FrameMidTitleLabelObj.GetComponent<UILabel>();
        m_FrameLowTitleLabel = m_FrameLowTitleLabelObj.GetComponent<UILabel>();
        m_NotifyBGSprite = m_NotifyBGSpriteObj.GetComponent<UISprite>();
        m_NotifyTitleLabel = m_NotifyTitleLabelObj.GetComponent<UILabel>();
        m_NotifyAlarmTitleLabel = m_NotifyAlarmTitleLabelObj.GetComponent<UILabel>();
        m_NotifySoundTitleLabel = m_NotifySoundTitleLabelObj.GetComponent<UILabel>();
        m_NotifyVibrateTitleLabel = m_NotifyVibrateTitleLabelObj.GetComponent<UILabel>();
        m_EffectBGSprite = m_EffectBGSpriteObj.GetComponent<UISprite>();
        m_EffectTitleLabel = m_EffectTitleLabelObj.GetComponent<UILabel>();
        m_TouchTitleLabel = m_TouchTitleLabelObj.GetComponent<UILabel>();
        m_SceneTitleLabel = m_SceneTitleLabelObj.GetComponent<UILabel>();
        m_GameVersionLabel = m_GameVersionLabelObj.GetComponent<UILabel>();
    }

    /// <summary>
    /// Binds each row's background object to a handler on this object by its method name as a
    /// string; those handlers are private and are referenced nowhere else in this class, so
    /// renaming one requires changing the matching string here too.
    /// </summary>
    void InitScripts()
    {
        GL.Inst.InstallButtonMsg(m_BGMBGSpriteObj, gameObject, "OnBGMBGClick");
        GL.Inst.InstallButtonMsg(m_EFMBGSpriteObj, gameObject, "OnEFMBGClick");
        GL.Inst.InstallButtonMsg(m_VibrateBGSpriteObj, gameObject, "OnVibrateClick");
        GL.Inst.InstallButtonMsg(m_CommonBGSpriteObj, gameObject, "OnChatCommonBGClick");
        GL.Inst.InstallButtonMsg(m_KingdomBGSpriteObj, gameObject, "OnChatKingdomBGClick");
        GL.Inst.InstallButtonMsg(m_GuildBGSpriteObj, gameObject, "OnChatGuildBGClick");
        GL.Inst.InstallButtonMsg(m_CountryBGSpriteObj, gameObject, "OnChatCountryBGClick");
        GL.Inst.InstallButtonMsg(m_FrameHighBGSpriteObj, gameObject, "OnFrameHighBGClick");
        GL.Inst.InstallButtonMsg(m_FrameMidBGSpriteObj, gameObject, "OnFrameMidBGClick");
        GL.Inst.InstallButtonMsg(m_FrameLowBGSpriteObj, gameObject, "OnFrameLowBGClick");
        GL.Inst.InstallButtonMsg(m_NotifyAlarmBGSpriteObj, gameObject, "OnNotifyAlarmBGClick");
        GL.Inst.InstallButtonMsg(m_NotifySoundBGSpriteObj, gameObject, "OnNotifySoundBGClick");
        GL.Inst.InstallButtonMsg(m_NotifyVibrateBGSpriteObj, gameObject, "OnNotifyVibrateBGClick");
        GL.Inst.InstallButtonMsg(m_TouchBGSpriteObj, gameObject, "OnTouchBGClick");
        GL.Inst.InstallButtonMsg(m_SceneBGSpriteObj, gameObject, "OnSceneBGClick");
    }

    /// <summary>
    /// Every section background gets the same width, the UI camera width minus a 90-unit margin;
    /// for example, a width of 1280 gives 1190. This runs once, so a later change in screen size is
    /// not reflected.
    /// </summary>
    void DoStretch()
    {
        float newWidth = GL.Inst.UICameraScreenSize.x;

        GL.Inst.StretchUIWidget(m_SoundBGSprite, newWidth - 90.0f);
        GL.Inst.StretchUIWidget(m_ChatBGSprite, newWidth - 90.0f);
        GL.Inst.StretchUIWidget(m_FrameBGSprite, newWidth - 90.0f);
        GL.Inst.StretchUIWidget(m_NotifyBGSprite, newWidth - 90.0f);
        GL.Inst.StretchUIWidget(m_EffectBGSprite, newWidth - 90.0f);
    }

    /// <summary>
    /// Each title gets exactly one localized button string; the section titles and row labels are
    /// set once here and are not refreshed by UpdateUIData.
    /// </summary>
    void SetUIData()
    {
        m_SoundTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.OptSound);
        m_BGMTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.OptSoundBGM);
        m_EFMTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.OptSoundEFM);
        m_VibrateTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.OptVibrate);
        m_ChatTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.OptChatting);
        m_CommonTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.OptCommon);
        m_KingdomTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.OptKingdom);
        m_GuildTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.OptGuild);
        m_CountryTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.OptCountry);
        m_FrameTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.OptFrame);
        m_FrameHighTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.OptFrameHigh);
        m_FrameMidTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.OptFrameMid);
        m_FrameLowTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.OptFrameLow);
        m_NotifyTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.OptNotify);
        m_NotifyAlarmTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.OptNotifyAlarm);
        m_NotifySoundTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.OptNotifySound);
        m_NotifyVibrateTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.OptNotifyVibrate);
        m_EffectTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.OptEffect);
        m_TouchTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.OptTouch);
        m_SceneTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.OptScene);

        m_GameVersionLabel.text = GL.Inst.ClientVersionForUI;

        // Called last so that the check marks match m_ConfigData as soon as the texts are in
        // place.
        SetUpdateUIData();
    }

    /// <summary>
    /// Recomputes every mark and row from the current data on each call and keeps no state of its
    /// own, so handlers only change the data and then call this method.
    /// </summary>
    void SetUpdateUIData()
    {
        m_BGMCheckFGSpriteObj.SetActive(m_ConfigData.BGMOn);
        m_EFMCheckFGSpriteObj.SetActive(m_ConfigData.EFMOn);
        m_VibrateCheckFGSpriteObj.SetActive(m_ConfigData.VibrateOn);

        m_CommonCheckFGSpriteObj.SetActive(m_ConfigData.ChatCommonOn);
        m_KingdomCheckFGSpriteObj.SetActive(m_ConfigData.ChatKingdomOn);
        m_GuildCheckFGSpriteObj.SetActive(m_ConfigData.ChatGuildOn);
        m_CountryCheckFGSpriteObj.SetActive(m_ConfigData.ChatCountryOn);

        m_TouchCheckFGSpriteObj.SetActive(m_ConfigData.TouchEffectOn);
        m_SceneCheckFGSpriteObj.SetActive(m_ConfigData.SceneEffectOn);

        // Works as a radio group by exact equality: FrameRate 60, 30 or 15 lights one mark, while
        // any other stored value, such as 45, lights none. The handlers below only ever write
        // these three values.
        m_FrameHighCheckFGSpriteObj.SetActive(m_ConfigData.FrameRate == 60);
        m_FrameMidCheckFGSpriteObj.SetActive(m_ConfigData.FrameRate == 30);
        m_FrameLowCheckFGSpriteObj.SetActive(m_ConfigData.FrameRate == 15);

        // When notifications are unsupported, the check box is hidden, the block sprite is shown
        // and isAbleAlarm is forced to false, whatever NotifyAlarmOn holds; the stored flag itself
        // is left unchanged.
        bool isAbleAlarm;
        if (GL.Inst.NotifyMgr.IsNotifySupport)
        {
            m_NotifyAlarmCheckObj.SetActive(true);
            m_NotifyAlarmBlockSpriteObj.SetActive(false);
            isAbleAlarm = m_ConfigData.NotifyAlarmOn;
        }
        else
        {
            m_NotifyAlarmCheckObj.SetActive(false);
            m_NotifyAlarmBlockSpriteObj.SetActive(true);
            isAbleAlarm = false;
        }
        m_NotifyAlarmCheckFGSpriteObj.SetActive(isAbleAlarm);

        // The sound and vibrate rows appear only while the alarm is effectively on, and each also
        // needs its own support flag. For example, with the alarm on, sound supported and vibrate
        // unsupported, the sound row shows a mark equal to NotifySoundOn while the vibrate row is
        // hidden.
        if (isAbleAlarm)
        {
            bool isSoundSupport = GL.Inst.NotifyMgr.IsSoundSupport;
            bool isVibrateSupport = GL.Inst.NotifyMgr.IsVibrateSupport;
            m_NotifySoundObj.SetActive(isSoundSupport);
            m_NotifyVibrateObj.SetActive(isVibrateSupport);

            m_NotifySoundCheckFGSpriteObj.SetActive(m_ConfigData.NotifySoundOn && isSoundSupport);
            m_NotifyVibrateCheckFGSpriteObj.SetActive(m_ConfigData.NotifyVibrateOn && isVibrateSupport);
        }
        else
        {
            // The stored NotifySoundOn and NotifyVibrateOn are kept; their marks stay in their
            // last state, hidden inside the inactive rows, and are recomputed once the alarm is
            // enabled again.
            m_NotifySoundObj.SetActive(false);
            m_NotifyVibrateObj.SetActive(false);
        }
    }

    /// <summary>
    /// Plays the click sound, flips BGMOn, then calls UpdateSoundState after the flag has already
    /// changed, and finally refreshes the marks.
    /// </summary>
    void OnBGMBGClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
        m_ConfigData.BGMOn = !m_ConfigData.BGMOn;

        GL.Inst.SoundMgr.UpdateSoundState();

        SetUpdateUIData();
    }

    /// <summary>
    /// Same sequence as the BGM handler, applied to EFMOn.
    /// </summary>
    void OnEFMBGClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
        m_ConfigData.EFMOn = !m_ConfigData.EFMOn;

        GL.Inst.SoundMgr.UpdateSoundState();

        SetUpdateUIData();
    }

    /// <summary>
    /// The chained assignment writes the flipped value to both ConfigData.VibrateOn and
    /// GL.Inst.VibrateOn, so the two always leave this method equal; no sound-state update is made
    /// here.
    /// </summary>
    void OnVibrateClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
        GL.Inst.VibrateOn = m_ConfigData.VibrateOn = !m_ConfigData.VibrateOn;

        SetUpdateUIData();
    }

    /// <summary>
    /// Flips one channel flag and then calls UpdateChattingStateFromConfig, so that call runs after
    /// the config already holds the new value; the Kingdom, Guild and Country handlers follow the
    /// same pattern.
    /// </summary>
    void OnChatCommonBGClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
        m_ConfigData.ChatCommonOn = !m_ConfigData.ChatCommonOn;

        GL.Inst.ChattingMgr.UpdateChattingStateFromConfig();

        SetUpdateUIData();
    }

    void OnChatKingdomBGClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
        m_ConfigData.ChatKingdomOn = !m_ConfigData.ChatKingdomOn;

        GL.Inst.ChattingMgr.UpdateChattingStateFromConfig();

        SetUpdateUIData();
    }

    void OnChatGuildBGClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
        m_ConfigData.ChatGuildOn = !m_ConfigData.ChatGuildOn;

        GL.Inst.ChattingMgr.UpdateChattingStateFromConfig();

        SetUpdateUIData();
    }

    void OnChatCountryBGClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
        m_ConfigData.ChatCountryOn = !m_ConfigData.ChatCountryOn;

        GL.Inst.ChattingMgr.UpdateChattingStateFromConfig();

        SetUpdateUIData();
    }

    /// <summary>
    /// Writes the same rate to both ConfigData.FrameRate and GL.Inst.FrameRate. Clicking the row
    /// that is already selected writes the same value again and changes nothing, so a frame option
    /// cannot be unselected.
    /// </summary>
    void OnFrameHighBGClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
        m_ConfigData.FrameRate = 60;
        GL.Inst.FrameRate = 60;

        SetUpdateUIData();
    }

    /// <summary>
    /// Mid choice: 30, which matches the comparison in SetUpdateUIData.
    /// </summary>
    void OnFrameMidBGClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
        m_ConfigData.FrameRate = 30;
        GL.Inst.FrameRate = 30;

        SetUpdateUIData();
    }

    /// <summary>
    /// Low choice: 15; any new frame option needs a matching equality check in SetUpdateUIData, or
    /// it would light no mark.
    /// </summary>
    void OnFrameLowBGClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
        m_ConfigData.FrameRate = 15;
        GL.Inst.FrameRate = 15;

        SetUpdateUIData();
    }

    /// <summary>
    /// On an unsupported platform, this shows an alert and returns before the flip, so
    /// NotifyAlarmOn and the display both stay as they were.
    /// </summary>
    void OnNotifyAlarmBGClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        if (!GL.Inst.NotifyMgr.IsNotifySupport)
        {
            GL.Inst.ShowAlertPopup(
                GLEnum.MessageStringType.OptAlarmSupportAlertTitle,
                GLEnum.MessageStringType.OptAlarmSupportAlertMessage);
            return;
        }

        m_ConfigData.NotifyAlarmOn = !m_ConfigData.NotifyAlarmOn;

        SetUpdateUIData();
    }

    /// <summary>
    /// Only the stored flag changes, with no other manager called. The row can be clicked only
    /// while it is visible, which requires the alarm to be on and sound to be supported.
    /// </summary>
    void OnNotifySoundBGClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
        m_ConfigData.NotifySoundOn = !m_ConfigData.NotifySoundOn;

        SetUpdateUIData();
    }

    /// <summary>
    /// Same as the notification sound handler, applied to NotifyVibrateOn; this is separate from
    /// the Effect section's VibrateOn.
    /// </summary>
    void OnNotifyVibrateBGClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
        m_ConfigData.NotifyVibrateOn = !m_ConfigData.NotifyVibrateOn;

        SetUpdateUIData();
    }

    /// <summary>
    /// Only m_ConfigData.TouchEffectOn changes here; no other manager is called before the marks
    /// are refreshed.
    /// </summary>
    void OnTouchBGClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
        m_ConfigData.TouchEffectOn = !m_ConfigData.TouchEffectOn;

        SetUpdateUIData();
    }

    /// <summary>
    /// Same as the touch handler, applied to SceneEffectOn.
    /// </summary>
    void OnSceneBGClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
        m_ConfigData.SceneEffectOn = !m_ConfigData.SceneEffectOn;

        SetUpdateUIData();
    }
}
