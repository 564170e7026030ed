/*
 * Hosts the four-tab diplomacy popup. It instantiates the prefab, attaches
 * DiplomacyPopupContentsUI and a SimpleTimer, and maps each DiplomacyType 0 to 3 to the tab index
 * with the same number. The constructor captures the current territory and user data.
 * LateLoadPopup subscribes the contents UI to their update events, and DestroyPopup removes the
 * same handlers. ActiveTab keeps the frame's tab, the contents' tab and the tip in step.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class DiplomacyPopup : TabbedFramePopupBase {

    GameObject m_ContentsUIObj;

    DiplomacyPopupContentsUI m_ContentsUI;

    GLEnum.DiplomacyType m_ActivatedTab;

    Dictionary<GLEnum.DiplomacyType, int> m_TabIndexDict;

    TerritoryData m_TerritoryData;

    UserInfoData m_UserInfoData;

    long m_TargetTerritoryID;

    // フラグ系
    bool m_IsNewFamily;

    #region Initialize functions
    public DiplomacyPopup() {
        m_ActivatedTab = GLEnum.DiplomacyType.None;
        m_TabIndexDict = new Dictionary<GLEnum.DiplomacyType, int>();
        m_TerritoryData = DM.Inst.UserInfoData.CurrTerritoryData;
        m_UserInfoData = DM.Inst.UserInfoData;
        m_TargetTerritoryID = -1;
        // Computed once here from LastReqFamilyTime; it feeds both the Family tab's new mark and
        // the contents UI.
        m_IsNewFamily = DM.Inst.ConfigData.IsNewFamily(m_TerritoryData.LastReqFamilyTime);
    }

    public override void LoadPopup() {
        base.LoadPopup();
    }

    public override void LateLoadPopup() {
        // m_ContentsUI must already exist from InitScripts. Each += has a matching -= in
        // DestroyPopup, and the two have to stay paired so that the data objects stop calling this
        // popup after it is destroyed.
        m_TerritoryData.NeighborDataUpdatedCallBack += m_ContentsUI.ResetTradeListItem;
        m_TerritoryData.NeighborTradeDataUpdatedCallBack += m_ContentsUI.UpdateTradeListItem;
        m_TerritoryData.GoodsCountUpdatedCallBack += UpdateTradeCountUI;
        m_UserInfoData.FamilyListUpdateCallBack += m_ContentsUI.UpdateFamilyListItem;
        NewFamilyMark(m_IsNewFamily);
        base.LateLoadPopup();
    }

    public void NewFamilyMark(bool isNewFamily) {
        ActivateNewMark((int)GLEnum.DiplomacyType.Family, isNewFamily);
    }

    public override void DestroyPopup() {
        m_TerritoryData.NeighborDataUpdatedCallBack -= m_ContentsUI.ResetTradeListItem;
        m_TerritoryData.NeighborTradeDataUpdatedCallBack -= m_ContentsUI.UpdateTradeListItem;
        m_TerritoryData.GoodsCountUpdatedCallBack -= UpdateTradeCountUI;
        m_UserInfoData.FamilyListUpdateCallBack -= m_ContentsUI.UpdateFamilyListItem;
        base.DestroyPopup();
    }

    #endregion Initialize functions

    /// <summary>
    /// アクティブタブ。
    /// </summary>
    public GLEnum.DiplomacyType ActiveTab {
        get {
            return m_ActivatedTab;
        }
        set {
            // The value is always stored, but it is pushed to the frame and contents only once
            // loading is complete; SetCommonFrameUIData assigns the stored tab again. A type
            // missing from m_TabIndexDict leaves index 0.
            m_ActivatedTab = value;
            if (m_LoadPopupComplete) {
                int index = 0;
                m_TabIndexDict.TryGetValue(m_ActivatedTab, out index);
                m_CommonFrameUI.ActiveTab = index;
                m_ContentsUI.ActiveTab = m_ActivatedTab;
                if (m_ActivatedTab == GLEnum.DiplomacyType.TradeList) {
                    // Tip space per tab: the trade list gets 330 when every trade tech is complete
                    // and 120 otherwise, the family tab gets 160, and the others get 0.
                    m_CommonFrameUI.TipSpace = m_TerritoryData.IsAllTradeTechComplete ? 330.0f : 120.0f;
                }
                else if (m_ActivatedTab == GLEnum.DiplomacyType.Family) {
                    m_CommonFrameUI.TipSpace = 160.0f;
                }
                else {
                    m_CommonFrameUI.TipSpace = 0f;
                }
                m_CommonFrameUI.Tip = GL.Inst.LocalStringMgr.GetPopupTipString(GLEnum.PopupType.DiplomacyPopup, (int)m_ActivatedTab);
            }
        }
    }

    // 訪問するテリトリーのメガキングダムインデックス
    public long TargetTerritoryID {
        get {
            return m_TargetTerritoryID;
        }
        set {
            m_TargetTerritoryID = value;
        }
    }

    #region Other Callbacks
    /// <summary>
    /// 交易所品数更新
    /// </summary>
    public void UpdateTradeCountUI() {
        // Runs from the timer and from GoodsCountUpdatedCallBack, and is ignored unless the trade
        // list tab is showing.
        if (m_ActivatedTab == GLEnum.DiplomacyType.TradeList) {
            m_ContentsUI.GoodsCountUpdated();
        }
    }
 
    #endregion Other Callbacks

    #region Inherited functions
    protected override void FindGameObjects() {
        // The prefab is instantiated and parented under the game UI root before the base method
        // runs.
        var tmpPopupRootObj = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Popup/DiplomacyPopup")) as GameObject;
        m_PopupRootObj = tmpPopupRootObj;
        m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;
        m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;

        // コンテンツ
        m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;
        base.FindGameObjects();
    }

    protected override void InitScripts() {
        // コンテンツ
        m_ContentsUI = m_ContentsUIObj.AddComponent<DiplomacyPopupContentsUI>();
        m_ContentsUI.m_DiplomacyPopup = this;
        m_ContentsUI.m_DiplomacyPopupPanel = m_PopupPanel;
        m_ContentsUI.m_TerritoryData = m_TerritoryData;
        m_ContentsUI.m_UserInfoData = m_UserInfoData;
        m_ContentsUI.m_IsNewFamily = m_IsNewFamily;
        // タイマー
        var timer = m_ContentsUIObj.AddComponent<SimpleTimer>();
        timer.m_Interval = 1.0f;
        timer.m_IgnoreTimeScale = false;
        // The timer is given a 1.0 interval and this popup's UpdateTradeCountUI as its callback.
        timer.m_CallBack = UpdateTradeCountUI;

        base.InitScripts();
    }

    protected override void SetCommonFrameUIData() {
        m_CommonFrameUI.Title = GL.Inst.LocalStringMgr.GetPopupTitle(GLEnum.PopupType.DiplomacyPopup);
        m_CommonFrameUI.Tip = GL.Inst.LocalStringMgr.GetPopupTipString(GLEnum.PopupType.DiplomacyPopup, 0);
        int tabNum = 4;
        string[] tabTitles = new string[tabNum];
        for (int i = 0; i < tabNum; i++) {
            tabTitles[i] = GL.Inst.LocalStringMgr.GetPopupTabTitle(GLEnum.PopupType.DiplomacyPopup, i);
            // Dictionary.Add throws on a repeated key, so this method must run only once per
            // popup. Type i maps to tab i; for example, Family maps to
            // (int)GLEnum.DiplomacyType.Family.
            m_TabIndexDict.Add((GLEnum.DiplomacyType)i, i);
        }
        m_CommonFrameUI.TabTitles = tabTitles;

        // Reapplies a tab that was set through ActiveTab before the popup was ready.
        if (m_ActivatedTab != GLEnum.DiplomacyType.None) {
            ActiveTab = m_ActivatedTab;
        }
    }

    /// <summary>
    /// Does a reverse lookup from tab index to DiplomacyType. The click sound plays even when no
    /// type matches, and in that case the active tab is left unchanged.
    /// </summary>
    protected override void OnTabBtnClick(int index) {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
        foreach (var diplomacyType in m_TabIndexDict.Keys) {
            if (m_TabIndexDict[diplomacyType] == index) {
                ActiveTab = diplomacyType;
                break;
            }
        }
    }
    #endregion Inherited functions
}
