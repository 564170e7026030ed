/*
 * Runs a tabbed popup that loads its prefab, attaches a contents component to the ContentsUI
 * child, and passes tab changes to both the common frame and that component. During late load it
 * subscribes the contents component's refresh methods to the current territory's update callbacks,
 * and on destroy it removes the same set, so the two lists must stay matched. Tab enum values 0 to
 * 2 map to frame tab indices through m_TabIndexDict, which is filled when the frame data is set. A
 * tab chosen before loading finishes is stored and applied once the tab titles exist.
 */
using System.Collections.Generic;
using UnityEngine;

public class HeroActionPopup : TabbedFramePopupBase
{
    private GameObject m_ContentsUIObj = null;
    private HeroActionPopupContentsUI m_ContentsUI = null;

    private GLEnum.HeroActionType m_ActivatedTab = GLEnum.HeroActionType.None;
    private Dictionary<GLEnum.HeroActionType, int> m_TabIndexDict = new Dictionary<GLEnum.HeroActionType, int>();

    /// <summary>
    /// Read from the user info when the popup object is constructed; the contents component and
    /// every callback subscription use this same instance, so the removals in DestroyPopup match
    /// the additions.
    /// </summary>
    private TerritoryData m_TerritoryData = DM.Inst.UserInfoData.CurrTerritoryData;
    /// <summary>
    /// -1 means no hero to focus; the contents component scrolls to the matching hero and then sets
    /// this back to -1.
    /// </summary>
    private long m_TargetHiredID = -1;

    private bool m_IsOnlyReadyHero = false;

    public override void LoadPopup()
    {
        base.LoadPopup();
    }

    public override void LateLoadPopup()
    {
        // 영지영웅 데이터 업데이트 처리를 위한 콜백 연결
        m_TerritoryData.HeroDataUpdatedCallBack += m_ContentsUI.ResetHeroListItem;
        // m_ContentsUI must already exist from InitScripts. HeroStatResetCallBack is bound to the
        // single-hero update, which takes a hired ID.
        m_TerritoryData.DispatchDataUpdatedCallBack += m_ContentsUI.ResetDispatchListItem;
        m_TerritoryData.ArmUnitCountUpdatedCallBack += m_ContentsUI.UpdateItemUIStates;
        m_TerritoryData.HeroItemDataUpdatedCallBack += m_ContentsUI.UpdateItemUIStates;
        m_TerritoryData.HeroDeployBuildingUpdateCallBack += m_ContentsUI.UpdateItemUIStates;
        m_TerritoryData.HeroStatResetCallBack += m_ContentsUI.UpdateItemUIState;
        m_TerritoryData.HeroHealingDataUpdatedCallBack += m_ContentsUI.UpdateItemUIStates;

        base.LateLoadPopup();
    }

    public override void DestroyPopup()
    {
        // 영지영웅 데이터 업데이트 처리를 위한 콜백 연결 해제
        m_TerritoryData.HeroDataUpdatedCallBack -= m_ContentsUI.ResetHeroListItem;
        m_TerritoryData.DispatchDataUpdatedCallBack -= m_ContentsUI.ResetDispatchListItem;
        m_TerritoryData.HeroItemDataUpdatedCallBack -= m_ContentsUI.UpdateItemUIStates;
        m_TerritoryData.ArmUnitCountUpdatedCallBack -= m_ContentsUI.UpdateItemUIStates;
        m_TerritoryData.HeroDeployBuildingUpdateCallBack -= m_ContentsUI.UpdateItemUIStates;
        m_TerritoryData.HeroStatResetCallBack -= m_ContentsUI.UpdateItemUIState;
        m_TerritoryData.HeroHealingDataUpdatedCallBack -= m_ContentsUI.UpdateItemUIStates;

        base.DestroyPopup();
    }

    public GLEnum.HeroActionType ActiveTab
    {
        get { return m_ActivatedTab; }
        set
        {
            m_ActivatedTab = value;

            // Before loading completes only the value is stored; SetCommonFrameUIData reapplies it
            // once the tab titles and the index map exist.
            if (m_LoadPopupComplete == true)
            {
                int tabIndex;

                // A type missing from the map leaves tabIndex at 0, which selects the first frame
                // tab.
                m_TabIndexDict.TryGetValue(m_ActivatedTab, out tabIndex);

                m_CommonFrameUI.ActiveTab = tabIndex;
                m_ContentsUI.ActiveTab = m_ActivatedTab;

                // 툴팁 처리
                m_CommonFrameUI.TipSpace = 110.0f;
                m_CommonFrameUI.Tip = GL.Inst.LocalStringMgr.GetPopupTipString(GLEnum.PopupType.HeroActionPopup, (int)m_ActivatedTab);
            }
        }
    }

    public bool IsOnlyReadyHero
    {
        get { return m_IsOnlyReadyHero; }
        set { m_IsOnlyReadyHero = value; }
    }

    public long TargetHiredID
    {
        get { return m_TargetHiredID; }
        set { m_TargetHiredID = value; }
    }

    protected override void FindGameObjects()
    {
        // The prefab is parented under the game UI root; if a child path is missing, Find returns
        // null and the .gameObject access throws.
        m_PopupRootObj = Instantiate(Resources.Load("Prefabs/Popup/HeroActionPopup")) as GameObject;
        m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;

        m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;

        m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;

        base.FindGameObjects();
    }

    protected override void InitScripts()
    {
        // Fields are assigned here, before the component's Start runs, because its FindGameObjects
        // reads m_HeroPopupPanel.
        m_ContentsUI = m_ContentsUIObj.AddComponent<HeroActionPopupContentsUI>();
        m_ContentsUI.m_HeroPopup = this;
        m_ContentsUI.m_HeroPopupPanel = m_PopupPanel;
        m_ContentsUI.m_TerritoryData = m_TerritoryData;

        base.InitScripts();
    }

    protected override void SetCommonFrameUIData()
    {
        m_CommonFrameUI.Title = GL.Inst.LocalStringMgr.GetPopupTitle(GLEnum.PopupType.HeroActionPopup);
        m_CommonFrameUI.Tip = GL.Inst.LocalStringMgr.GetPopupTipString(GLEnum.PopupType.HeroActionPopup, 0);

        var tabCount = 3;
        string[] tabTitles = new string[tabCount];

        for (int i = 0; i < tabCount; ++i)
        {
            tabTitles[i] = GL.Inst.LocalStringMgr.GetPopupTabTitle(GLEnum.PopupType.HeroActionPopup, i);
            // Each index is cast directly, so frame tab i shows HeroActionType i; running this a
            // second time would throw on the duplicate key.
            m_TabIndexDict.Add((GLEnum.HeroActionType)i, i);
        }

        m_CommonFrameUI.TabTitles = tabTitles;

        // Reapplies a tab set before loading finished; the setter only acts if m_LoadPopupComplete
        // is already true.
        if (m_ActivatedTab != GLEnum.HeroActionType.None)
        {
            ActiveTab = m_ActivatedTab;
        }
    }

    protected override void OnTabBtnClick(int index)
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        // Reverse lookup from frame index to enum; an index with no entry changes nothing.
        foreach (var tabIndex in m_TabIndexDict.Keys)
        {
            if (m_TabIndexDict[tabIndex] == index)
            {
                ActiveTab = tabIndex;
                break;
            }
        }
    }
}
