/*
 * Hosts the arm unit healing popup in a tabbed frame. It instantiates the popup prefab, attaches
 * the contents component bound to the user's current territory, and builds the single tab. While
 * loaded, it subscribes the contents to the territory's arm unit count updates and unsubscribes on
 * destroy. ActiveTab stores the chosen tab and, once loading is complete, forwards it to the
 * frame, the contents and the tip text.
 */
using System.Collections.Generic;
using UnityEngine;

public class ArmHealingPopup : TabbedFramePopupBase
{
    private GameObject              m_ContentsUIObj                                         = null;     //  컨텐츠 UI 오브젝트
    private ArmHealingPopupContentsUI           m_ContentsUI                                = null;     //  컨텐츠 UI

    private GLEnum.ArmHealingType               m_ActivatedTab                              = GLEnum.ArmHealingType.None;    //  현재 활성화된 탭
    /// <summary>
    /// Maps each healing type to its tab index; filled in SetCommonFrameUIData and read in both
    /// directions.
    /// </summary>
    private Dictionary<GLEnum.ArmHealingType, int>  m_TabIndexDict                      = new Dictionary<GLEnum.ArmHealingType, int>();    //  탭 인덱스 딕셔너리

    private TerritoryData       m_TerritoryData;    //  유저의 영토 데이터

    public ArmHealingPopup() : base()
    {
        // The territory is captured once, at construction; a later change of current territory
        // does not change this popup.
        m_TerritoryData     = DM.Inst.UserInfoData.CurrTerritoryData;
    }

    public override void LoadPopup()
    {
        base.LoadPopup();
    }

    public override void LateLoadPopup()
    {
        // Subscribed here, after the contents exist; DestroyPopup removes the same handler so the
        // territory does not keep calling into the destroyed contents.
        m_TerritoryData.ArmUnitCountUpdatedCallBack += m_ContentsUI.UpdateItemUIStates;
        base.LateLoadPopup();
    }

    public override void DestroyPopup()
    {
        m_TerritoryData.ArmUnitCountUpdatedCallBack -= m_ContentsUI.UpdateItemUIStates;
        base.DestroyPopup();
    }

    //--------------------------------------------------
    // 프로퍼티
    //--------------------------------------------------
    public GLEnum.ArmHealingType ActiveTab
    {
        get { return m_ActivatedTab; }
        set
        {
            m_ActivatedTab              = value;

            // Before loading finishes, only the value is stored; SetCommonFrameUIData reapplies
            // it.
            if (m_LoadPopupComplete)
            {
                int         index       = 0;
                // A type with no tab leaves index at 0, which selects the first tab.
                m_TabIndexDict.TryGetValue(m_ActivatedTab, out index);
                m_CommonFrameUI.ActiveTab   = index;

                m_ContentsUI.ActiveTab      = m_ActivatedTab;
                m_CommonFrameUI.Tip         = GL.Inst.LocalStringMgr.GetPopupTipString(GLEnum.PopupType.ArmHealingPopup, (int)m_ActivatedTab);
            }
        }
    }

    //--------------------------------------------------
    // 초기화 관련
    //--------------------------------------------------
    protected override void FindGameObjects()
    {
        // The root and panel are assigned before base.FindGameObjects runs.
        m_PopupRootObj              = Instantiate(Resources.Load("Prefabs/Popup/ArmHealingPopup")) as GameObject;    
        m_PopupRootObj.transform.parent     = GL.Inst.GameUIRootObj.transform;

        m_PopupPanelObj             = m_PopupRootObj.transform.Find("PopupPanel").gameObject;
        m_ContentsUIObj             = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;

        base.FindGameObjects();
    }

    protected override void InitScripts()
    {
        // The contents get their popup, panel and territory references before base.InitScripts
        // runs.
        m_ContentsUI                        = m_ContentsUIObj.AddComponent<ArmHealingPopupContentsUI>();
        m_ContentsUI.m_HealingPopup         = this;
        m_ContentsUI.m_HealingPopupPanel    = m_PopupPanel;
        m_ContentsUI.m_TerritoryData        = m_TerritoryData;

        base.InitScripts();
    }

    protected override void SetCommonFrameUIData()
    {
        m_CommonFrameUI.Title               = GL.Inst.LocalStringMgr.GetPopupTitle(GLEnum.PopupType.ArmHealingPopup);
        m_CommonFrameUI.Tip                 = GL.Inst.LocalStringMgr.GetPopupTipString(GLEnum.PopupType.ArmHealingPopup, 0);

        // Only one tab: index 0 is mapped to healing type 0.
        int             tabCount            = 1;
        string[]        tabTitleList        = new string[tabCount];

        for (int index = 0; index < tabCount; index++)
        {
            tabTitleList[index]             = GL.Inst.LocalStringMgr.GetPopupTabTitle(GLEnum.PopupType.ArmHealingPopup, index);
            m_TabIndexDict.Add((GLEnum.ArmHealingType)index, index);
        }

        m_CommonFrameUI.TabTitles           = tabTitleList;

        // Reapplies a tab that was chosen before loading.
        if (m_ActivatedTab != GLEnum.ArmHealingType.None)
        ActiveTab               = m_ActivatedTab;
    }

    protected override void OnTabBtnClick(int index)
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        // Reverse lookup from button index to healing type; an index with no entry changes
        // nothing.
        foreach (GLEnum.ArmHealingType type in m_TabIndexDict.Keys)
        {
            if (m_TabIndexDict[type] == index)
            {
                ActiveTab                   = type;
                break;
            }
        }
    }
}
