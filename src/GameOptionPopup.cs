/*
 * Builds the game-options popup: loads the prefab, attaches the contents component with the shared
 * config, user and manage data, and fills the frame with four localized tabs. Clicks and code both
 * select a tab through the ActiveTab setter, which maps the option type to a frame tab index and
 * updates the highlight, the tip and the contents together. The three notification flags are
 * captured at construction and compared with the config on close, so notification settings are
 * saved only when one of them changed.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameOptionPopup : TabbedFramePopupBase
{
    GameObject      m_ContentsUIObj;
    GameOptionPopupContentsUI m_ContentsUI;

    GLEnum.GameOptionType m_ActivatedTab = GLEnum.GameOptionType.None;
    /// <summary>
    /// Maps each option type to its frame tab index; OnTabBtnClick searches it in reverse to turn a
    /// clicked index back into a type.
    /// </summary>
    Dictionary<GLEnum.GameOptionType, int> m_TabIndexDict = new Dictionary<GLEnum.GameOptionType, int>(); // tabIndex
    ConfigData m_ConfigData;
    UserInfoData m_UserInfoData;
    ManageInfoData m_ManageInfoData;

    /// <summary>
    /// Values of the config flags when the popup was built, kept only for the change check in
    /// DestroyPopup.
    /// </summary>
    bool m_NotifyAlarmOn;   // 알림 on / off
    bool m_NotifySoundOn;   // 음향 on / off
    bool m_NotifyVibrateOn; // 진동 on / off

    //---------------------------------------------------------------------------------------------
    public GameOptionPopup()
    {
        m_ConfigData = DM.Inst.ConfigData;
        m_UserInfoData = DM.Inst.UserInfoData;
        m_ManageInfoData = DM.Inst.ManageData;

        // 초기화.
        m_NotifyAlarmOn = m_ConfigData.NotifyAlarmOn;
        m_NotifySoundOn = m_ConfigData.NotifySoundOn;
        m_NotifyVibrateOn = m_ConfigData.NotifyVibrateOn;
    }

    //---------------------------------------------------------------------------------------------
    public override void LoadPopup()
    {
        base.LoadPopup();
    }

    //---------------------------------------------------------------------------------------------
    public override void LateLoadPopup()
    {
        // Refreshes the profile contents whenever user info changes; m_ContentsUI must already
        // exist, since InitScripts creates it.
        m_UserInfoData.UserInfoDataUpdatedCallBack += m_ContentsUI.UpdateUserInfoUIDate;

        base.LateLoadPopup();
    }

    //---------------------------------------------------------------------------------------------
    public override void DestroyPopup()
    {
        // Removes the handler added in LateLoadPopup. The comparison below sees the config after
        // the options UI may have edited it, so UpdateNotifySetting runs only if at least one flag
        // differs from its starting value.
        m_UserInfoData.UserInfoDataUpdatedCallBack -= m_ContentsUI.UpdateUserInfoUIDate;

        // 팝업 변경사항 발생시 저장 작업.
        if (m_NotifyAlarmOn != m_ConfigData.NotifyAlarmOn
            || m_NotifySoundOn != m_ConfigData.NotifySoundOn
            || m_NotifyVibrateOn != m_ConfigData.NotifyVibrateOn)
        {
            // PlayerPrefs에 푸쉬 알림 설정값 저장.
            GL.Inst.NotifyMgr.UpdateNotifySetting();
        }

        base.DestroyPopup();
    }

    //---------------------------------------------------------------------------------------------
    public GLEnum.GameOptionType ActiveTab
    {
        get { return m_ActivatedTab; }
        set
        {
            m_ActivatedTab = value;
            // Before loading completes the value is only stored; SetCommonFrameUIData passes it
            // through this setter again once the tab map is filled.
            if (m_LoadPopupComplete)
            {
                int tabIndex = 0;
                // A value with no entry, such as None, leaves tabIndex at 0, so the first frame
                // tab is highlighted.
                m_TabIndexDict.TryGetValue(m_ActivatedTab, out tabIndex);
                m_CommonFrameUI.ActiveTab = tabIndex;
                m_ContentsUI.ActiveTab = m_ActivatedTab;
                // The tip is picked by the enum's integer value, so option type 1 shows tip string
                // 1.
                m_CommonFrameUI.Tip = GL.Inst.LocalStringMgr.GetPopupTipString(GLEnum.PopupType.GameOptionPopup, (int)m_ActivatedTab);
            }
        }
    }

    //---------------------------------------------------------------------------------------------
    protected override void FindGameObjects()
    {
        // The prefab is instantiated and parented under the game UI root before the base class
        // does its own lookups.
        m_PopupRootObj = Instantiate(Resources.Load("Prefabs/Popup/GameOptionPopup")) as GameObject;
        m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;

        m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;
        m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;

        base.FindGameObjects();
    }

    //---------------------------------------------------------------------------------------------
    protected override void InitScripts()
    {
        m_ContentsUI = m_ContentsUIObj.AddComponent<GameOptionPopupContentsUI>();
        m_ContentsUI.m_OptionPopup = this;

        m_ContentsUI.m_ConfigData = m_ConfigData;
        m_ContentsUI.m_UserInfoData = m_UserInfoData;
        m_ContentsUI.m_ManageInfoData = m_ManageInfoData;
        m_ContentsUI.m_OptionPopupPanel = m_PopupPanel;

        base.InitScripts();
    }

    //---------------------------------------------------------------------------------------------
    protected override void SetCommonFrameUIData()
    {
        m_CommonFrameUI.Title = GL.Inst.LocalStringMgr.GetPopupTitle(GLEnum.PopupType.GameOptionPopup);
        // 초기 설명글
        m_CommonFrameUI.Tip = GL.Inst.LocalStringMgr.GetPopupTipString(GLEnum.PopupType.GameOptionPopup, 0);

        // Tab 설정
        int tabCount = 4;
        // Four tabs: enum values 0 to 3 each map to the tab index with the same number and take
        // that index's localized title.
        string[] tabTitles = new string[tabCount];
        for (int i = 0; i < tabCount; ++i)
        {
            tabTitles[i] = GL.Inst.LocalStringMgr.GetPopupTabTitle(GLEnum.PopupType.GameOptionPopup, i);

            m_TabIndexDict.Add((GLEnum.GameOptionType)i, i);
        }

        m_CommonFrameUI.TabTitles = tabTitles;

        // A tab requested before setup is re-applied through the setter now that the index map
        // exists.
        if (m_ActivatedTab != GLEnum.GameOptionType.None)
        {
            ActiveTab = m_ActivatedTab;
        }
    }

    //---------------------------------------------------------------------------------------------
    protected override void OnTabBtnClick(int index)
    {
        // 버튼 클릭사운드
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        // Find tab
        foreach (var key in m_TabIndexDict.Keys)
        {
            // If no key matches the clicked index, the active tab stays unchanged.
            if (m_TabIndexDict[key] == index)
            {
                ActiveTab = key;
                break;
            }
        }
    }
}
