/*
 * Tabbed information popup for the building on a selected land plot. It creates its root from the
 * DelphiInfoPopup prefab under the game UI root and adds a DelphiInfoPopupContentsUI to the
 * ContentsUI child. That component gets the popup, panel, manage data and the land's territory.
 * SelectedLandData must be set before loading, because InitScripts and SetCommonFrameUIData
 * dereference it. m_TabIndexDict maps each DelphiInfoType to its tab index. A tab requested before
 * loading is finished is stored and applied once the tab titles are built.
 */
using UnityEngine;
using System.Collections.Generic;

public class DelphiInfoPopup : TabbedFramePopupBase
{
    // ContentsUI오브젝트
    private GameObject m_ContentsUIObj = null;
    // UI관리 클래스
    private DelphiInfoPopupContentsUI m_ContentsUI = null;

    //선택된 토지타입
    private TerritoryData.LandData m_SelectedLandData = null;

    // 건물 데이터 클래스
    private ManageInfoData m_ManageInfoData = null;

    private GLEnum.DelphiInfoType m_ActivatedTab = GLEnum.DelphiInfoType.None;

    private Dictionary<GLEnum.DelphiInfoType, int> m_TabIndexDict = null;
    ///////////////////////////////////////////// 생성자/////////////////////////////////////////////
    public DelphiInfoPopup()
        : base()
    {
        m_SelectedLandData = null;
        // Captures the manage data present when the popup is constructed.
        m_ManageInfoData = DM.Inst.ManageData;

        m_ActivatedTab = GLEnum.DelphiInfoType.None;

        m_TabIndexDict = new Dictionary<GLEnum.DelphiInfoType, int>();
    }
    ///////////////////////////////////////////// 팝업 공용함수/////////////////////////////////////////////
    public override void LoadPopup()
    {
        // 부모 호출
        base.LoadPopup();
    }
    public override void LateLoadPopup()
    {
        base.LateLoadPopup();
    }
    public override void DestroyPopup()
    {
        base.DestroyPopup();
    }
    ///////////////////////////////////////////// 멤버 프로퍼티/////////////////////////////////////////////
    public TerritoryData.LandData SelectedLandData
    {
        get { return m_SelectedLandData; }
        set { m_SelectedLandData = value; }
    }
    ////////////////////////////////////////////////////////////////////////////////////////
    public GLEnum.DelphiInfoType ActiveTab
    {
        get { return m_ActivatedTab; }
        set
        {
            m_ActivatedTab = value;

            // Before loading completes only the value is kept. SetCommonFrameUIData reapplies it
            // later. An unmapped type, such as None, leaves tab at 0.
            if (m_LoadPopupComplete)
            {
                int tab = 0;
                m_TabIndexDict.TryGetValue(m_ActivatedTab, out tab);

                m_CommonFrameUI.ActiveTab = tab;
                m_ContentsUI.ActiveTab = m_ActivatedTab;
            }
        }
    }
    ///////////////////////////////////////////// 팝업 가상함수/////////////////////////////////////////////
    protected override void FindGameObjects()
    {
        // 인스턴스 생성 (parent에 들어가지만 기존 transform값을 유지)
        m_PopupRootObj =
            Instantiate(Resources.Load("Prefabs/Popup/DelphiInfoPopup")) as GameObject;
        m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;
        // 오브젝트 캐싱
        m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;
        // 컨텐츠 UI 오브젝트 캐싱
        m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;
        // 부모 호출
        base.FindGameObjects();
    }

    // 2. 각종 스크립트를 캐싱, 초기화
    protected override void InitScripts()
    {
        //컨텐츠 UI 스크립트 캐싱
        m_ContentsUI = m_ContentsUIObj.AddComponent<DelphiInfoPopupContentsUI>();
        m_ContentsUI.m_InfoPopup = this;
        m_ContentsUI.m_InfoPopupPanel = m_PopupPanel;
        m_ContentsUI.m_ManageInfoData = m_ManageInfoData;
        // Throws if SelectedLandData was not assigned before the popup loaded.
        m_ContentsUI.m_TerritoryData = SelectedLandData.Territory;
        // 부모 호출
        base.InitScripts();
    }

    // 3. 미리 준비된 텍스트를 세팅 (1회용, 지역화 등)
    protected override void SetCommonFrameUIData()
    {
        // 정보
        m_CommonFrameUI.Title = m_SelectedLandData.Building.Name;
        m_CommonFrameUI.Tip = m_SelectedLandData.Building.Tip;

        // 탭
        int popupTabCount = 2;

        string[] tabTitles = new string[popupTabCount];

        for (int i = 0; i < popupTabCount; ++i)
        {
            // 탭 이름
            tabTitles[i] = GL.Inst.LocalStringMgr.GetPopupTabTitle(GLEnum.PopupType.DelphiInfoPopup, i);
            // Tab i maps to DelphiInfoType value i, so the enum's first two values must match the
            // tab order. Dictionary.Add throws on a repeated key, which depends on this step
            // running once.
            m_TabIndexDict.Add((GLEnum.DelphiInfoType)i, i);
        }

        m_CommonFrameUI.TabTitles = tabTitles;

        // Applies a tab requested before loading, which now reaches the frame and the contents UI.
        if (m_ActivatedTab != GLEnum.DelphiInfoType.None)
        {
            ActiveTab = m_ActivatedTab;
        }
    }

    ////////////////////////////////////////////////////////////////////////////////////////
    // 탭 버튼 클릭.
    protected override void OnTabBtnClick(int index)
    {
        GL.Inst.SoundMgr.PlayGlobalSound(
            GLEnum.SoundPlayType.OneShot,
            GLEnum.GlobalSound.EFM_ButtonNormal);

        // 키 값 찾기
        foreach (GLEnum.DelphiInfoType key in m_TabIndexDict.Keys)
        {
            if (m_TabIndexDict[key] == index)
            {
                ActiveTab = key;
                break;
            }
        }
    }
}
