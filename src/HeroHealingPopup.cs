/*
 * The frame makes one tab for each HeroHealingType value below Count and maps each type to the tab
 * with the same index. The ActiveTab setter always stores the tab. Once loading is complete, it
 * also moves the frame's tab, the contents and the tip to match, and a tab click maps its index
 * back to a type. TerritoryData must be set before InitScripts, because that is when it is copied
 * into the contents. LateLoadPopup hooks the contents' list rebuild to two territory callbacks,
 * and DestroyPopup removes both.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Tabbed frame that hosts the injured-hero healing contents of a territory. The opener sets the
/// territory, the tab and, to point at one hero, TargetHiredID (-1: none).
/// </summary>
public class HeroHealingPopup : TabbedFramePopupBase
{
    private GameObject              m_ContentsUIObj                                         = null;     //  컨텐츠 UI 오브젝트
    private HeroHealingPopupContentsUI          m_ContentsUI                                = null;     //  컨텐츠 UI

    private GLEnum.HeroHealingType              m_ActivatedTab                              = GLEnum.HeroHealingType.None;    //  현재 활성화된 탭
    /// <summary>
    /// SetCommonFrameUIData fills this with Add, which throws on a repeated key, so that method
    /// must run only once per popup.
    /// </summary>
    private Dictionary<GLEnum.HeroHealingType, int> m_TabIndexDict                      = new Dictionary<GLEnum.HeroHealingType, int>();    //  탭 인덱스 딕셔너리

    private TerritoryData       m_TerritoryData;    //  유저의 영토 데이터
    private long                m_TargetHiredID     = -1;

    public HeroHealingPopup() : base()
    {
    }

    public override void LoadPopup()
    {
        base.LoadPopup();
    }

    public override void LateLoadPopup()
    {
        // Injuries, healings and their ends refresh the rows while the popup is open.
        m_TerritoryData.HeroDataUpdatedCallBack += m_ContentsUI.ResetHealingListItem;
        // Both events use the same handler, so an update that raises both rebuilds the list twice.
        m_TerritoryData.HeroHealingDataUpdatedCallBack += m_ContentsUI.ResetHealingListItem;
        base.LateLoadPopup();
    }

    public override void DestroyPopup()
    {
        // These removals must match the two additions in LateLoadPopup one for one, so the
        // territory data keeps no handler of a destroyed contents.
        m_TerritoryData.HeroDataUpdatedCallBack -= m_ContentsUI.ResetHealingListItem;
        m_TerritoryData.HeroHealingDataUpdatedCallBack -= m_ContentsUI.ResetHealingListItem;
        base.DestroyPopup();
    }

    //--------------------------------------------------
    // 프로퍼티
    //--------------------------------------------------
    public TerritoryData TerritoryData
    {
        get { return m_TerritoryData; }
        set { m_TerritoryData = value; }
    }

    public long TargetHiredID
    {
        get { return m_TargetHiredID; }
        set { m_TargetHiredID = value; }
    }

    public GLEnum.HeroHealingType ActiveTab
    {
        get { return m_ActivatedTab; }
        set
        {
            m_ActivatedTab              = value;

            // Before loading is complete the value is only stored; SetCommonFrameUIData applies it
            // again later.
            if (m_LoadPopupComplete)
            {
                int         index       = 0;
                // A missing type, such as None, leaves index at 0, so the frame falls back to the
                // first tab.
                m_TabIndexDict.TryGetValue(m_ActivatedTab, out index);
                m_CommonFrameUI.ActiveTab   = index;

                m_ContentsUI.ActiveTab      = m_ActivatedTab;
                // The tip index is the enum value itself, which equals the tab index under the
                // identity map; for example, tab 1 gets tip 1.
                m_CommonFrameUI.Tip         = GL.Inst.LocalStringMgr.GetPopupTipString(GLEnum.PopupType.HeroHealingPopup, (int)m_ActivatedTab);
            }
        }
    }

    //--------------------------------------------------
    // 초기화 관련
    //--------------------------------------------------
    protected override void FindGameObjects()
    {
        m_PopupRootObj              = Instantiate(Resources.Load("Prefabs/Popup/HeroHealingPopup")) as GameObject;
        m_PopupRootObj.transform.parent     = GL.Inst.GameUIRootObj.transform;

        m_PopupPanelObj             = m_PopupRootObj.transform.Find("PopupPanel").gameObject;
        m_ContentsUIObj             = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;

        base.FindGameObjects();
    }

    protected override void InitScripts()
    {
        // The territory is copied here once, so setting TerritoryData after this point does not
        // reach the contents.
        m_ContentsUI                        = m_ContentsUIObj.AddComponent<HeroHealingPopupContentsUI>();
        m_ContentsUI.m_HealingPopup         = this;
        m_ContentsUI.m_HealingPopupPanel    = m_PopupPanel;
        m_ContentsUI.m_TerritoryData        = m_TerritoryData;

        base.InitScripts();
    }

    protected override void SetCommonFrameUIData()
    {
        m_CommonFrameUI.Title               = GL.Inst.LocalStringMgr.GetPopupTitle(GLEnum.PopupType.HeroHealingPopup);
        m_CommonFrameUI.Tip                 = GL.Inst.LocalStringMgr.GetPopupTipString(GLEnum.PopupType.HeroHealingPopup, 0);

        // Values 0 to Count-1 each become a tab; with a Count of 2, that gives tabs 0 and 1 and
        // the dictionary entries 0→0 and 1→1.
        int             tabCount            = (int)GLEnum.HeroHealingType.Count;
        string[]        tabTitleList        = new string[tabCount];

        for (int index = 0; index < tabCount; index++)
        {
            tabTitleList[index]             = GL.Inst.LocalStringMgr.GetPopupTabTitle(GLEnum.PopupType.HeroHealingPopup, index);
            m_TabIndexDict.Add((GLEnum.HeroHealingType)index, index);
        }

        m_CommonFrameUI.TabTitles           = tabTitleList;

        // This applies a tab the opener chose before the frame existed; None keeps the frame's own
        // default tab and tip 0.
        if (m_ActivatedTab != GLEnum.HeroHealingType.None)
            ActiveTab               = m_ActivatedTab;
    }

    protected override void OnTabBtnClick(int index)
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        // This is a reverse lookup by value; an index that matches no entry changes nothing.
        foreach (GLEnum.HeroHealingType type in m_TabIndexDict.Keys)
        {
            if (m_TabIndexDict[type] == index)
            {
                ActiveTab                   = type;
                break;
            }
        }
    }
}
