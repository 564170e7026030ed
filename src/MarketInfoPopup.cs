/*
 * Builds the market-info popup for the selected land tile. It loads the prefab, attaches
 * MarketInfoPopupContentsUI, fills the frame's title, tip and four tab titles from the tile's
 * building, and relays button presses from the building-state UI to callbacks the opener assigns.
 * SelectedLandData has to be set before loading, because InitScripts, SetCommonFrameUIData and
 * LateLoadPopup all dereference its Territory or Building. Every tab change, from a tab click, a
 * refresh or the opener, goes through the ActiveTab setter. That setter keeps the frame's tab
 * index and the contents UI in step.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 건물 정보. 생산자, 콜로니는 해당 산출자원으로 시장가를 보여주고 체결할 물량을 선착순으로 어부바.
/// 생산자는 건물 상태, 레벨별 기존 정보
/// </summary>
public class MarketInfoPopup : TabbedFramePopupBase
{
    /// <summary> 내용 UI 객체 </summary>
    private GameObject m_ContentsUIObj = null;
    /// <summary> 내용 UI 스크립트 </summary>
    private MarketInfoPopupContentsUI m_ContentsUI = null;
    /// <summary> 건설버튼 클릭 콜백 </summary>
    private Action<TerritoryData.LandData, PopupBase> m_BuildBtnClickCallBack = null;
    /// <summary> 즉시건설버튼 클릭 콜백 </summary>
    private Action<TerritoryData.LandData> m_ImmediateBtnClickCallBack = null;
    /// <summary> 건설/만들기 취소버튼 클릭 콜백 </summary>
    private Action<TerritoryData.LandData, PopupBase> m_CancelBtnClickCallBack = null;
    /// <summary> 생산량 감소버튼 클릭 콜백 </summary>
    private Action<TerritoryData.LandData> m_ReduceBtnClickCallBack = null;
    /// <summary> 철거버튼 클릭 콜백 </summary>
    private Action<TerritoryData.LandData, PopupBase> m_DestroyBtnClickCallBack = null;
    /// <summary> 현재 선택한 타일 </summary>
    private TerritoryData.LandData m_SelectedLandData = null;
    /// <summary> 활성화된 탭 </summary>
    private GLEnum.MarketInfoType m_ActivatedTab = GLEnum.MarketInfoType.None;
    /// <summary> Key : 탭 이름, Value : 인덱스 </summary>
    private Dictionary<GLEnum.MarketInfoType, int> m_TabIndexDict = new Dictionary<GLEnum.MarketInfoType, int>();

    public override void LoadPopup()
    {
        base.LoadPopup();
    }

    public override void LateLoadPopup()
    {
        // Hooks the contents UI's refresh to the territory's resource-count change, so an open
        // popup redraws its current tab when counts change. DestroyPopup removes the same handler,
        // so the territory stops calling into a destroyed UI.
        m_SelectedLandData.Territory.ResCountUpdatedCallBack += m_ContentsUI.UpdateMarketItem;

        base.LateLoadPopup();
    }

    public override void DestroyPopup()
    {
        m_SelectedLandData.Territory.ResCountUpdatedCallBack -= m_ContentsUI.UpdateMarketItem;

        base.DestroyPopup();
    }

    #region Properties
    public Action<TerritoryData.LandData, PopupBase> BuildBtnClickCallBack
    {
        get { return m_BuildBtnClickCallBack; }
        set { m_BuildBtnClickCallBack = value; }
    }

    public Action<TerritoryData.LandData> ImmediateBtnClickCallBack
    {
        get { return m_ImmediateBtnClickCallBack; }
        set { m_ImmediateBtnClickCallBack = value; }
    }

    public Action<TerritoryData.LandData, PopupBase> CancelBtnClickCallBack
    {
        get { return m_CancelBtnClickCallBack; }
        set { m_CancelBtnClickCallBack = value; }
    }

    public Action<TerritoryData.LandData> ReduceBtnClickCallBack
    {
        get { return m_ReduceBtnClickCallBack; }
        set { m_ReduceBtnClickCallBack = value; }
    }

    public Action<TerritoryData.LandData, PopupBase> DestroyBtnClickCallBack
    {
        get { return m_DestroyBtnClickCallBack; }
        set { m_DestroyBtnClickCallBack = value; }
    }

    /// <summary>
    /// 선택한 타일 설정
    /// </summary>
    public TerritoryData.LandData SelectedLandData
    {
        set { m_SelectedLandData = value; }
        get { return m_SelectedLandData; }
    }

    /// <summary>
    /// 활성화된 탭 프로퍼티
    /// </summary>
    public GLEnum.MarketInfoType ActiveTab
    {
        get { return m_ActivatedTab; }
        set
        {
            m_ActivatedTab = value;
            // Before loading completes, the setter only stores the tab. SetCommonFrameUIData
            // applies the stored tab later.
            if (m_LoadPopupComplete)
            {
                int tabIndex = 0;
                // TryGetValue writes 0 to tabIndex when the key is absent, so any MarketInfoType
                // that is not a key selects frame tab 0.
                m_TabIndexDict.TryGetValue(m_ActivatedTab, out tabIndex);

                // 하나의 함수에서 값만 변경하여 활성화하도록 변경
                m_CommonFrameUI.ActiveTab = tabIndex;
                m_ContentsUI.ActiveTab = m_ActivatedTab;

                float tipSpace = 0f;
                // Reserves room for the tip text under the frame: 120 for State, 150 for
                // MarketResource, and none for the other tabs.
                switch (value)
                {
                    case GLEnum.MarketInfoType.State: tipSpace = 120f; break;
                    case GLEnum.MarketInfoType.MarketResource: tipSpace = 150f; break;
                    default: tipSpace = 0f; break;
                }
                m_CommonFrameUI.TipSpace = tipSpace;
            }
        }
    }
    #endregion

    #region UI Event Callback
    /// <summary>
    /// The contents UI assigns this handler to PopupCommonBuildingStateUI. The sound plays on every
    /// click, but the opener's callback runs only if one was assigned. It receives the popup
    /// itself, and the immediate and reduce callbacks do not.
    /// </summary>
    public void OnBuildBtnClick(BuildingData buildingData)
    {
        // Sound
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        if (m_BuildBtnClickCallBack != null)
            m_BuildBtnClickCallBack(m_SelectedLandData, this);
    }

    public void OnImmediateBtnClick(BuildingData buildingData)
    {
        // Sound
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        if (m_ImmediateBtnClickCallBack != null)
            m_ImmediateBtnClickCallBack(m_SelectedLandData);
    }

    public void OnCancelBtnClick(BuildingData buildingData)
    {
        // Sound
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        if (m_CancelBtnClickCallBack != null)
            m_CancelBtnClickCallBack(m_SelectedLandData, this);
    }

    /// <summary>
    /// 생산량 감소 버튼 클릭 이벤트 처리 메서드
    /// </summary>
    public void OnReduceBtnClick(BuildingData buildingData)
    {
        // Sound
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        if (m_ReduceBtnClickCallBack != null)
            m_ReduceBtnClickCallBack(m_SelectedLandData);
    }

    /// <summary> 파괴 버튼 클릭 이벤트 처리 메서드 </summary>
    public void OnDestroyBtnClick(BuildingData buildingData)
    {
        // Sound
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        if (m_DestroyBtnClickCallBack != null)
            m_DestroyBtnClickCallBack(m_SelectedLandData, this);
    }
    #endregion

    #region Override Methods
    /// <summary>
    /// Instantiates the MarketInfoPopup prefab under the game UI root. It resolves PopupPanel and
    /// ContentsUI by path, so a renamed child in the prefab makes Find return null and the
    /// .gameObject access throw.
    /// </summary>
    protected override void FindGameObjects()
    {
        m_PopupRootObj = GameObject.Instantiate(Resources.Load("Prefabs/Popup/MarketInfoPopup")) as GameObject;
        m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;
        m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;
        m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;

        base.FindGameObjects();
    }

    protected override void InitScripts()
    {
        // Unity runs the added component's Start later, not inside AddComponent. The popup, panel
        // and data fields assigned below are therefore in place when Start builds the UI from
        // them.
        m_ContentsUI = m_ContentsUIObj.AddComponent<MarketInfoPopupContentsUI>();
        m_ContentsUI.m_InfoPopup = this;
        m_ContentsUI.m_InfoPopupPanel = m_PopupPanel;

        m_ContentsUI.m_TerritoryData = m_SelectedLandData.Territory;     // 데이터 셋팅때문에 순서 고려
        m_ContentsUI.m_ManageInfoData = DM.Inst.ManageData;
        m_ContentsUI.m_UserInfoData = DM.Inst.UserInfoData;

        base.InitScripts();
    }

    protected override void SetCommonFrameUIData()
    {
        m_CommonFrameUI.Title = m_SelectedLandData.Building.Name;
        m_CommonFrameUI.Tip = m_SelectedLandData.Building.Tip;

        // The tab count is fixed at 4. Tab i maps to (MarketInfoType)i with the same index, for
        // example index 2 maps to MarketInfoType 2.
        int nameLength = 4;

        string[] tabNameStrArray = new string[nameLength];
        for (int i = 0; i < nameLength; i++)
        {
            tabNameStrArray[i] = GL.Inst.LocalStringMgr.GetPopupTabTitle(GLEnum.PopupType.MarketInfoPopup, i);
            m_TabIndexDict.Add((GLEnum.MarketInfoType)i, i);
        }
        m_CommonFrameUI.TabTitles = tabNameStrArray;

        // Pushes a tab chosen by the opener before loading through the setter. If none was chosen
        // (None), the frame keeps its default tab.
        if (m_ActivatedTab != GLEnum.MarketInfoType.None)
            ActiveTab = m_ActivatedTab;
    }

    /// <summary>
    /// Reverse lookup from a frame tab index to its MarketInfoType by scanning the dictionary. If
    /// no entry matches, the active tab is left unchanged.
    /// </summary>
    protected override void OnTabBtnClick(int index)
    {
        // Sound
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        // 하나의 함수에서 값만 변경하여 활성화하도록 변경
        foreach (GLEnum.MarketInfoType key in m_TabIndexDict.Keys)
        {
            if (m_TabIndexDict[key] == index)
            {
                ActiveTab = key;
                break;
            }
        }
    }
    #endregion
}
