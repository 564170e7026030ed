/*
 * Builds the two-tab guild building popup from a prefab and passes the shared guild data objects
 * from DM.Inst to its contents component. FindGameObjects locates the contents object, InitScripts
 * attaches and fills the contents component, and SetCommonFrameUIData fills the frame's title and
 * tabs, then applies the stored tab. ActiveTab is the single path that syncs the frame tab, the
 * contents tab and the tip text. Guild building updates reach the contents UI through a callback
 * that is subscribed at late load and removed on destroy.
 */
using System.Collections.Generic;
using UnityEngine;

public class GuildBuildingPopup : TabbedFramePopupBase
{
    private GuildData.GuildCodeData m_GuildCodeData;
    private GuildData m_GuildData;
    private GuildData.MyGuildData m_MyGuildData;

    private GameObject m_ContentsUIObj;
    private GuildBuildingPopupContentsUI m_ContentsUI;
    private GLEnum.GuildBuildingPopupType m_ActivatedTab;
    /// <summary>
    /// Maps each tab type to its frame tab index; filled in SetCommonFrameUIData and searched in
    /// reverse by OnTabBtnClick.
    /// </summary>
    readonly private Dictionary<GLEnum.GuildBuildingPopupType, int> m_TabIndexDict;


    public GuildBuildingPopup()
    {
        m_GuildCodeData = DM.Inst.GuildCodeData;
        m_GuildData = DM.Inst.GuildData;
        m_MyGuildData = DM.Inst.GuildData.MyGuild;
        m_ActivatedTab = GLEnum.GuildBuildingPopupType.State;
        m_TabIndexDict = new Dictionary<GLEnum.GuildBuildingPopupType, int>();
    }

    public override void LateLoadPopup()
    {
        // m_ContentsUI must already exist from InitScripts; DestroyPopup removes this same
        // handler, so guild data stops calling into the closed popup.
        m_GuildData.MyGuildBuildingUpdateCallBack += m_ContentsUI.UpdateItemUIStates;
        base.LateLoadPopup();
    }

    public override void DestroyPopup()
    {
        m_GuildData.MyGuildBuildingUpdateCallBack -= m_ContentsUI.UpdateItemUIStates;
        base.DestroyPopup();
    }

    public GLEnum.GuildBuildingPopupType ActiveTab
    {
        set
        {
            m_ActivatedTab = value;
            // Before loading completes, only the value is stored; SetCommonFrameUIData applies it
            // later.
            if (m_LoadPopupComplete)
            {
                int index = 0;
                // An unmapped tab leaves index at 0, so the frame falls back to the first tab.
                m_TabIndexDict.TryGetValue(m_ActivatedTab, out index);
                m_CommonFrameUI.ActiveTab = index;
                m_ContentsUI.ActiveTab = m_ActivatedTab;
                // TIP: set TipSpace
                switch (m_ActivatedTab)
                {
                    // 첫 번째 탭인 길드건물보기 탭
                    case GLEnum.GuildBuildingPopupType.State:
                        m_CommonFrameUI.TipSpace = 160f;
                        break;
                    // 두 번째 탭인 길드건물 활성화 탭
                    case GLEnum.GuildBuildingPopupType.Active:
                        m_CommonFrameUI.TipSpace = 470f;
                        break;
                    default:
                        m_CommonFrameUI.TipSpace = 0f;
                        break;
                }

                // TIP: set Tip
                m_CommonFrameUI.Tip = GL.Inst.LocalStringMgr.GetPopupTipString(GLEnum.PopupType.GuildBuildingPopup, (int)m_ActivatedTab);
            }
        }
        get
        {
            return m_ActivatedTab;
        }
    }

    protected override void FindGameObjects()
    {
        // The panel and ContentsUI must be found before base.FindGameObjects runs.
        m_PopupRootObj = Object.Instantiate(Resources.Load("Prefabs/Popup/GuildBuildingPopup")) as GameObject;
        m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;
        m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;

        m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;
        base.FindGameObjects();
    }

    protected override void InitScripts()
    {
        // ContentsUI init
        m_ContentsUI = m_ContentsUIObj.AddComponent<GuildBuildingPopupContentsUI>();
        m_ContentsUI.m_GuildBuildingPopup = this;
        m_ContentsUI.m_GuildBuildingPopupPanel = m_PopupPanel;
        m_ContentsUI.m_GuildCodeData = m_GuildCodeData;
        m_ContentsUI.m_GuildData = m_GuildData;
        m_ContentsUI.m_MyGuildData = m_MyGuildData;

        base.InitScripts();
    }

    protected override void SetCommonFrameUIData()
    {
        m_CommonFrameUI.Title = GL.Inst.LocalStringMgr.GetPopupTitle(GLEnum.PopupType.GuildBuildingPopup);

        int tabCount = 2;
        string[] titles = new string[tabCount];
        for (int i = 0; i < tabCount; i++)
        {
            titles[i] = GL.Inst.LocalStringMgr.GetPopupTabTitle(GLEnum.PopupType.GuildBuildingPopup, i);
            // Casts 0 and 1 to tab types; Dictionary.Add throws if this runs twice on the same
            // popup.
            m_TabIndexDict.Add((GLEnum.GuildBuildingPopupType)i, i);
        }
        m_CommonFrameUI.TabTitles = titles;

        if (m_ActivatedTab != GLEnum.GuildBuildingPopupType.None)
        {
            // Re-applies a tab set before loading, so the frame, contents and tip match it.
            ActiveTab = m_ActivatedTab;     // ContentsUI의 옵션 출력 갱신을 위한 조치.
        }
    }

    protected override void OnTabBtnClick(int index)
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
        // An index with no mapped tab changes nothing, although the sound still plays.
        foreach(var pair in m_TabIndexDict)
        {
            if (pair.Value == index)
            {
                ActiveTab = pair.Key;
                break;
            }
        }
    }
}
