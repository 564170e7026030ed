/*
 * Fills the diplomacy state popup's contents. On Start it resolves which guild to show, builds its
 * UI, and requests the guild diplomacy list behind a loading popup. If the callback data passes
 * the check, the list component is rebuilt on the diplomacy state object. FailCallBack hides the
 * loading popup and closes the owning popup.
 */
using UnityEngine;

public class GuildDiplomacyStatePopupContentsUI : PopupCommonDiplomacyStateUI
{
    public GuildDiplomacyStatePopup         m_GuildDiplomacyStatePopup;
    public UIPanel                          m_GuildDiplomacyStatePopupPanel;
    public long                             m_GuildID;
    public GuildData.MyGuildData            m_MyGuildData;

    private bool                            m_IsSlaveGuild;

    void Start()
    {
        m_IsSlaveGuild = false;
        // With no chosen guild, a slave guild shows its master guild's diplomacy and any other
        // guild shows its own. When a guild ID was given, m_IsSlaveGuild stays false.
        if(m_GuildID == -1L)
        {
            m_IsSlaveGuild = m_MyGuildData.IsSlaveGuild;
            m_GuildID = m_IsSlaveGuild ? m_MyGuildData.MasterGuildID : m_MyGuildData.GuildID;
        }

        FindGameObjects();
        InitScripts();
        SetUIData();
        DoStretch();

        RequestList();
    }

    void RequestList()
    {
        GL.Inst.ShowLoadingPopup();
        GL.Inst.HttpNetMgr.GuildDiplomacyList(m_GuildID, m_IsSlaveGuild, GuildDiplomacyListCallBack);
    }

    void GuildDiplomacyListCallBack(CommonCBData cbData)
    {
        if(GL.Inst.CheckNTCommonCBData(cbData, FailCallBack))
        {
            GL.Inst.HideLoadingPopup();

            // 리스트 UI 리로드
            m_DiplomacyStateUIObj.SetActive(false);
            // The object is inactive while the new PopupCommonDiplomacyUI is added and configured,
            // so its Awake waits until SetActive(true) and sees the fields already set.
            PopupCommonDiplomacyUI popupCommonDiplomacyUI = m_DiplomacyStateUIObj.AddComponent<PopupCommonDiplomacyUI>();
            popupCommonDiplomacyUI.m_PopupPanel = m_GuildDiplomacyStatePopupPanel;
            // Width is the UI camera screen width less 40, e.g. 1280 gives 1240.
            popupCommonDiplomacyUI.m_StretchXWidth = GL.Inst.UICameraScreenSize.x - 40f;
            popupCommonDiplomacyUI.m_DiplomacyMenu = false;
            m_DiplomacyStateUIObj.SetActive(true);
        }
    }

    void FailCallBack(bool ok)
    {
        GL.Inst.HideLoadingPopup();
        m_GuildDiplomacyStatePopup.ClosePopup();
    }

    void OnHistoryClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        GuildHistoryPopup popup = GL.Inst.PopupMgr.ShowPopup<GuildHistoryPopup>();
        popup.m_GuildMasterBaseData = m_MyGuildData;
    }
}
