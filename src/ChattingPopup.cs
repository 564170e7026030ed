/*
 * Opens the chat popup as a tabbed frame. It instantiates the popup prefab, attaches a
 * ChattingPopupContentsUI and builds one tab per chat channel enabled in ConfigData, with
 * m_TabIndexDict mapping each channel type to its tab position. LateLoadPopup subscribes the
 * contents UI to chat manager, user data and popup manager events, and DestroyPopup unsubscribes
 * the same set, so the two lists must stay matched. ActiveTab pushes a channel choice to the frame
 * tabs, the contents UI and the tip text. MessageTypeToTab and TabToMessageType translate between
 * message types and tab types while skipping disabled channels.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class ChattingPopup : TabbedFramePopupBase {
    // Public Delegate Property
    // 팝업의 Close시 콜백을 받기위해서 사용.
    public Action m_CloseCallBack = null;

    private GameObject m_ContentsUIObj = null;

    private ChattingPopupContentsUI m_ContentsUI = null;

    /// <summary>
    /// Stays None until a caller or a tab click picks a channel; SetCommonFrameUIData restores a
    /// saved channel only when this is already something other than None.
    /// </summary>
    private GLEnum.ChattingType m_ActivatedTab = GLEnum.ChattingType.None;

    /// <summary>
    /// Filled in SetCommonFrameUIData with the positions of enabled channels only, so a disabled
    /// channel has no entry.
    /// </summary>
    private Dictionary<GLEnum.ChattingType, int> m_TabIndexDict = null;

    private UserInfoData m_UserInfoData = null;
    private ConfigData m_ConfigData = null;
    private GuildData m_GuildData = null;

    /// <summary>
    /// The data objects are cached at construction, before any UI exists.
    /// </summary>
    public ChattingPopup()
    {
        m_TabIndexDict = new Dictionary<GLEnum.ChattingType, int>();
        m_UserInfoData = DM.Inst.UserInfoData;
        m_ConfigData = DM.Inst.ConfigData;
        m_GuildData = DM.Inst.GuildData;
    }

    public override void LoadPopup()
    {
        base.LoadPopup();
    }

    public override void LateLoadPopup()
    {
        // IsChatPopupOpened stays true until DestroyPopup clears it.
        GL.Inst.ChattingMgr.IsChatPopupOpened = true;
        GL.Inst.ChattingMgr.ChatMessageListUpdatedCallBack += m_ContentsUI.UpdateChatMessageList;

        GL.Inst.ChattingMgr.ChatMessageCountUpdatedCallBack += m_ContentsUI.ResetChatMessageNewMark;
        GL.Inst.ChattingMgr.ChatBlackListUpdatedCallBack += m_ContentsUI.UpdateBlackListUser;
        DM.Inst.UserInfoData.ChatAndMessageBlockUpdateCallBack += m_ContentsUI.UpdateChatUI;

        // ChattingPopup 진입시에 User 광고 정보 Update.
        m_UserInfoData.ADTimeUpdateCallBack += m_ContentsUI.UpdateADUIData;

        GL.Inst.PopupMgr.PopupUpdatedCallBack += PopupUpdateCallBack;

        base.LateLoadPopup();
    }

    void PopupUpdateCallBack(System.Object obj)
    {
        // Input is enabled only when the object reported by the popup manager has the same runtime
        // type name as this popup, and disabled for any other object.
        bool bResult = string.Equals(GetType().ToString(), obj.GetType().ToString());
        m_ContentsUI.EnableInput(bResult);
    }

    public override void DestroyPopup()
    {
        GL.Inst.ChattingMgr.IsChatPopupOpened = false;
        GL.Inst.ChattingMgr.ChatMessageListUpdatedCallBack -= m_ContentsUI.UpdateChatMessageList;

        GL.Inst.ChattingMgr.ChatMessageCountUpdatedCallBack -= m_ContentsUI.ResetChatMessageNewMark;
        GL.Inst.ChattingMgr.ChatBlackListUpdatedCallBack -= m_ContentsUI.UpdateBlackListUser;
        DM.Inst.UserInfoData.ChatAndMessageBlockUpdateCallBack -= m_ContentsUI.UpdateChatUI;

        m_UserInfoData.ADTimeUpdateCallBack -= m_ContentsUI.UpdateADUIData;

        GL.Inst.PopupMgr.PopupUpdatedCallBack -= PopupUpdateCallBack;

        // 해당 부분은 무조건 호출하지 않아야함.
        // ChattingPopup에 재진입 했을 경우 다른쪽 팝업 Close시 해당 항목이 Clear 된 상태이기 때문에, 해당 값을 입력하지 않을 수 있음.
        if(GL.Inst.ChattingMgr.GetCurrentMessageType() == GLEnum.ChattingMessageType.None) {
            GL.Inst.ChattingMgr.SetCurrentMessageType(GLEnum.ChattingMessageType.Common);
        }

        // 팝업의 종료시 연결하여 함수를 호출한다.
        if(m_CloseCallBack != null) {
            // Runs after every unsubscription and the message type reset, but before the base
            // class tears the popup down.
            m_CloseCallBack();
        }

        base.DestroyPopup();
    }

    public GLEnum.ChattingType ActiveTab
    {
        get
        {
            return m_ActivatedTab;
        }
        set
        {
            // The value is stored even before loading finishes; the frame, contents UI and tip are
            // updated only once m_LoadPopupComplete is set.
            m_ActivatedTab = value;

            if(m_LoadPopupComplete) {
                int index = 0;
                // A channel with no tab leaves index at 0, so the first visible tab is
                // highlighted.
                m_TabIndexDict.TryGetValue(m_ActivatedTab, out index);
                m_CommonFrameUI.ActiveTab = index;

                m_ContentsUI.ActiveTab = m_ActivatedTab;

                string tip = GL.Inst.LocalStringMgr.GetPopupTipString(GLEnum.PopupType.ChattingPopup, (int)m_ActivatedTab);
                // The Kingdom tip takes one format argument: the beginner message for a beginner
                // kingdom, otherwise the current territory address.
                if(m_ActivatedTab == GLEnum.ChattingType.Kingdom) {
                    m_CommonFrameUI.Tip = string.Format(tip, (m_UserInfoData.IsBeginnerKingdom ? GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.InvalidAddrBeginner) : StringUtil.GetKingdomLandAddressString(m_UserInfoData.CurrTerritoryData)));
                }else {
                    m_CommonFrameUI.Tip = tip;
                }
            }
        }
    }

    // Type 읽어서 Tab Type으로 변경해주기.
    public GLEnum.ChattingType MessageTypeToTab(GLEnum.ChattingMessageType type)
    {
        // Walks the channels in the fixed order Common, Kingdom, Guild, Country and advances
        // currentType only past enabled ones, so the result is the type's tab position. Example:
        // with Common off and Kingdom and Guild on, a Guild type returns Common advanced by one. A
        // disabled or unmatched type falls back to Common.
        GLEnum.ChattingType currentType = GLEnum.ChattingType.Common;

        // Common은 On/Off 여부를 System에서 입력하기 때문에 꺼져있으면 skip되게 세팅해야함.
        if(m_ConfigData.ChatCommonOn) {
            if(type == GLEnum.ChattingMessageType.Common) {
                return currentType;
            }
            ++currentType;
        }

        if(m_ConfigData.ChatKingdomOn) {
            if(type == GLEnum.ChattingMessageType.Kingdom) {
                return currentType;
            }
            ++currentType;
        }

        if(m_ConfigData.ChatGuildOn) {
            if(type == GLEnum.ChattingMessageType.Guild) {
                return currentType;
            }
            ++currentType;
        }

        if(m_ConfigData.ChatCountryOn) {
            if(type == GLEnum.ChattingMessageType.Country) {
                return currentType;
            }            
            ++currentType;
        }
        return GLEnum.ChattingType.Common;
    }

    // 채팅탭 타입을 읽어서 Mssage Type으로 변경.
    public GLEnum.ChattingMessageType TabToMessageType()
    {
        // Each tab resolves to the first enabled channel at or after it in the order Common,
        // Kingdom, Guild, Country; for example, Kingdom with Kingdom off and Guild on gives Guild.
        // Country always returns Country, and None is returned when nothing matches.
        GLEnum.ChattingType currentTab = ActiveTab;
        switch(currentTab) {
            case GLEnum.ChattingType.Common: {
                if(m_ConfigData.ChatCommonOn) {
                    return GLEnum.ChattingMessageType.Common;
                }else if(m_ConfigData.ChatKingdomOn) {
                    return GLEnum.ChattingMessageType.Kingdom;
                }else if(m_ConfigData.ChatGuildOn) {
                    return GLEnum.ChattingMessageType.Guild;
                }else if(m_ConfigData.ChatCountryOn) {
                    return GLEnum.ChattingMessageType.Country;
                }
                
                break;
            }
            case GLEnum.ChattingType.Kingdom: {
                if(m_ConfigData.ChatKingdomOn) {
                    return GLEnum.ChattingMessageType.Kingdom;
                }else if(m_ConfigData.ChatGuildOn) {
                    return GLEnum.ChattingMessageType.Guild;
                }else if(m_ConfigData.ChatCountryOn) {
                    return GLEnum.ChattingMessageType.Country;
                }
                
                break;
            }
            case GLEnum.ChattingType.Guild: {
                if(m_ConfigData.ChatGuildOn) {
                    return GLEnum.ChattingMessageType.Guild;
                }else if(m_ConfigData.ChatCountryOn) {
                    return GLEnum.ChattingMessageType.Country;
                }
                break;
            }
            case GLEnum.ChattingType.Country: {
                return GLEnum.ChattingMessageType.Country;
            }
            default:
                break;
        }

        return GLEnum.ChattingMessageType.None;
    }

    protected override void FindGameObjects()
    {
        // The prefab is loaded from Resources and parented under the game UI root;
        // base.FindGameObjects runs last, after the popup root and panel are set.
        m_PopupRootObj = Instantiate(Resources.Load("Prefabs/Popup/ChattingPopup")) as GameObject;
        m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;

        m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;

        m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;

        base.FindGameObjects();
    }

    protected override void InitScripts()
    {
        // The contents component receives the popup, the panel and the cached data before
        // base.InitScripts runs.
        m_ContentsUI = m_ContentsUIObj.AddComponent<ChattingPopupContentsUI>();
        m_ContentsUI.m_ChattingPopup = this;
        m_ContentsUI.m_ChattingPopupPanel = m_PopupPanel;
        m_ContentsUI.m_UserInfoData = m_UserInfoData;
        m_ContentsUI.m_ConfigData = m_ConfigData;
        m_ContentsUI.m_GuildData = m_GuildData;

        base.InitScripts();
    }

    protected override void SetCommonFrameUIData()
    {
        m_CommonFrameUI.Title = GL.Inst.LocalStringMgr.GetPopupTitle(GLEnum.PopupType.ChattingPopup);
        m_CommonFrameUI.Tip = GL.Inst.LocalStringMgr.GetPopupTipString(GLEnum.PopupType.ChattingPopup, 0);
        m_CommonFrameUI.TipSpace = 150f;

        // 탭 정보 생성
        ConfigData configData = DM.Inst.ConfigData;
        bool bCommonChatOn = configData.ChatCommonOn;
        bool bKingdomChatOn = configData.ChatKingdomOn;
        bool bGuildChatOn = configData.ChatGuildOn;
        bool bCountryChatOn = configData.ChatCountryOn;
        // The tab count equals the number of enabled channels, from 0 to 4, and sizes the title
        // array exactly.
        int allTabCount = 4 - (bCommonChatOn ? 0 : 1) - (bKingdomChatOn ? 0 : 1) - (bGuildChatOn ? 0 : 1) - (bCountryChatOn ? 0 : 1);


        string[] tabTitles = new string[allTabCount];

        int currentPosition = 0;
        // Titles and dictionary entries are added in the same fixed order, so with Common off and
        // the rest on, Kingdom gets tab 0, Guild tab 1 and Country tab 2.
        if(bCommonChatOn) {
            tabTitles[currentPosition] = GL.Inst.LocalStringMgr.GetPopupTabTitle(GLEnum.PopupType.ChattingPopup, 0);
            m_TabIndexDict.Add(GLEnum.ChattingType.Common, currentPosition);
            ++currentPosition;
        }

        if(bKingdomChatOn) {
            tabTitles[currentPosition] = GL.Inst.LocalStringMgr.GetPopupTabTitle(GLEnum.PopupType.ChattingPopup, 1);
            m_TabIndexDict.Add(GLEnum.ChattingType.Kingdom, currentPosition);
            ++currentPosition;
        }

        if(bGuildChatOn) {
            tabTitles[currentPosition] = GL.Inst.LocalStringMgr.GetPopupTabTitle(GLEnum.PopupType.ChattingPopup, 2);
            m_TabIndexDict.Add(GLEnum.ChattingType.Guild, currentPosition);
            ++currentPosition;
        }

        if(bCountryChatOn) {
            tabTitles[currentPosition] = GL.Inst.LocalStringMgr.GetPopupTabTitle(GLEnum.PopupType.ChattingPopup, 3);
            m_TabIndexDict.Add(GLEnum.ChattingType.Country, currentPosition);
            ++currentPosition;
        }
        m_CommonFrameUI.TabTitles = tabTitles;

        // 값이 세팅 되어있으면 초기 설정 시도.
        // @ 중요 : 해당 부분은, 채팅팝업 종료시, GL.Inst.ChattingMgr.SetCurrentMessageType로 셋팅하는데
        // 다른 팝업에서 ChattingPopup을 종료하는 방식을 취할경우, ChattingPopup의 Close시 해당 항목이 Clear된상태이기 때문에 Config로 불러오도록 한다.
        if(m_ActivatedTab != GLEnum.ChattingType.None) {
            GLEnum.ChattingMessageType currentType = GL.Inst.ChattingMgr.GetCurrentMessageType();
            if(currentType == GLEnum.ChattingMessageType.None) {
                currentType = m_ConfigData.ChatCurrentType;
            }
            // The message type value is cast numerically to a ChattingType and goes through the
            // ActiveTab setter.
            ActiveTab = (GLEnum.ChattingType)currentType;
        }
    }

    protected override void OnTabBtnClick(int index)
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        // Looks up the channel type from the clicked position; if no entry has that index,
        // ActiveTab is left unchanged.
        foreach(GLEnum.ChattingType tabType in m_TabIndexDict.Keys) {
            if(m_TabIndexDict[tabType] == index) {
                ActiveTab = tabType;
                break;
            }
        }
    }
}
