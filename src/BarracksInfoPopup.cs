/*
 * Tabbed popup for a barracks land: it instantiates its prefab, attaches a
 * BarracksInfoPopupContentsUI to the ContentsUI child, and fills the common frame with the
 * selected building's title, tip and two tab titles. The caller supplies SelectedLandData and any
 * button callbacks; the public click handlers play the button sound and forward the selected land
 * data to those callbacks. ActiveTab can be set before loading finishes: the value is stored, then
 * applied to frame and contents once m_LoadPopupComplete is true, including from
 * SetCommonFrameUIData. m_TabIndexDict maps tab types to frame tab indices.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class BarracksInfoPopup : TabbedFramePopupBase {
    GameObject
    m_ContentsUIObj;
    BarracksInfoPopupContentsUI
    m_ContentsUI;

    System.Action<TerritoryData.LandData, PopupBase>
    m_BuildBtnClickCallBack;
    System.Action<TerritoryData.LandData>
    m_ImmediateBtnClickCallBack;
    System.Action<TerritoryData.LandData, PopupBase>
    m_CancelBtnClickCallBack;
    System.Action<TerritoryData.LandData>
    m_ReduceBtnClickCallBack;
    System.Action<TerritoryData.LandData, PopupBase>
    m_DestroyBtnClickCallBack;
    TerritoryData.LandData
    m_SelectedLandData;

    GLEnum.BarracksInfoType
    m_ActivatedTab;
    Dictionary<GLEnum.BarracksInfoType, int>
    m_TabIndexDict;
    ////////////////////////////////////////////////////////////////////////////////////////
    //	public funcs.
    public BarracksInfoPopup() {
        // Every callback starts null, so a click with no callback set only plays the sound. The
        // tab dictionary is created here because the ActiveTab setter and SetCommonFrameUIData
        // both use it.
        m_BuildBtnClickCallBack = null;
        m_ImmediateBtnClickCallBack = null;
        m_CancelBtnClickCallBack = null;
        m_ReduceBtnClickCallBack = null;
        m_DestroyBtnClickCallBack = null;
        m_SelectedLandData = null;
        m_ActivatedTab = GLEnum.BarracksInfoType.None;
        m_TabIndexDict = new Dictionary<GLEnum.BarracksInfoType, int>();
    }

    public override void LoadPopup() {
        base.LoadPopup();
    }

    public override void LateLoadPopup() {
        base.LateLoadPopup();
    }

    public override void DestroyPopup() {
        base.DestroyPopup();
    }

    /// <summary>
    /// Build, cancel and destroy callbacks receive the popup itself along with the land data;
    /// immediate and reduce callbacks receive only the land data.
    /// </summary>
    public System.Action<TerritoryData.LandData, PopupBase>
    BuildBtnClickCallBack {
        set {
            m_BuildBtnClickCallBack = value;
        }
        get {
            return m_BuildBtnClickCallBack;
        }
    }

    public System.Action<TerritoryData.LandData>
    ImmediateBtnClickCallBack {
        set {
            m_ImmediateBtnClickCallBack = value;
        }
        get {
            return m_ImmediateBtnClickCallBack;
        }
    }

    public System.Action<TerritoryData.LandData, PopupBase>
    CancelBtnClickCallBack {
        set {
            m_CancelBtnClickCallBack = value;
        }
        get {
            return m_CancelBtnClickCallBack;
        }
    }

    public System.Action<TerritoryData.LandData>
    ReduceBtnClickCallBack {
        set {
            m_ReduceBtnClickCallBack = value;
        }
        get {
            return m_ReduceBtnClickCallBack;
        }
    }

    public System.Action<TerritoryData.LandData, PopupBase>
    DestroyBtnClickCallBack {
        set {
            m_DestroyBtnClickCallBack = value;
        }
        get {
            return m_DestroyBtnClickCallBack;
        }
    }

    /// <summary>
    /// SetCommonFrameUIData reads Building.Name and Building.Tip from this, so it must be set, with
    /// a non-null Building, before the frame data is filled in.
    /// </summary>
    public TerritoryData.LandData
    SelectedLandData {
        set {
            m_SelectedLandData = value;
        }
        get {
            return m_SelectedLandData;
        }
    }

    public GLEnum.BarracksInfoType
    ActiveTab {
        set {
            // The value is always stored, but it only reaches the frame and contents after
            // loading; before that, SetCommonFrameUIData applies it later.
            m_ActivatedTab = value;
            if (m_LoadPopupComplete) {
                int
                tabIndex = 0;
                // For a tab type with no entry, TryGetValue sets tabIndex to 0, so the frame shows
                // the first tab while the contents still get the requested type.
                m_TabIndexDict.TryGetValue(
                    m_ActivatedTab,
                    out tabIndex
                );
                m_CommonFrameUI.ActiveTab = tabIndex;
                m_ContentsUI.ActiveTab = m_ActivatedTab;
                // Only the State tab reserves 120 units of tip space; the other tabs use none.
                m_CommonFrameUI.TipSpace =
                (m_ActivatedTab == GLEnum.BarracksInfoType.State) ?
                    120f : 0f;
            }
        }
    }

    public void OnBuildBtnClick(BuildingData buildingData) {
        // Each click handler plays the button sound even when no callback is set, then forwards
        // m_SelectedLandData rather than its own argument.
        GL.Inst.SoundMgr.PlayGlobalSound(
            GLEnum.SoundPlayType.OneShot,
            GLEnum.GlobalSound.EFM_ButtonNormal
            );

        if (m_BuildBtnClickCallBack != null) {
            m_BuildBtnClickCallBack(m_SelectedLandData, this);
        }
    }

    public void OnImmediateBtnClick(BuildingData buildingData) {
        GL.Inst.SoundMgr.PlayGlobalSound(
            GLEnum.SoundPlayType.OneShot,
            GLEnum.GlobalSound.EFM_ButtonNormal
            );

        if (m_ImmediateBtnClickCallBack != null) {
            m_ImmediateBtnClickCallBack(m_SelectedLandData);
        }
    }

    public void OnCancelBtnClick(BuildingData buildingData) {
        GL.Inst.SoundMgr.PlayGlobalSound(
            GLEnum.SoundPlayType.OneShot,
            GLEnum.GlobalSound.EFM_ButtonNormal
                    );

        if (m_CancelBtnClickCallBack != null) {
            m_CancelBtnClickCallBack(m_SelectedLandData, this);
        }
    }

    public void OnReduceBtnClick(BuildingData buildingData) {
        GL.Inst.SoundMgr.PlayGlobalSound(
            GLEnum.SoundPlayType.OneShot,
            GLEnum.GlobalSound.EFM_ButtonNormal
                    );

        if (m_ReduceBtnClickCallBack != null) {
            m_ReduceBtnClickCallBack(m_SelectedLandData);
        }
    }


    public void OnDestroyBtnClick(BuildingData buildingData) {
        GL.Inst.SoundMgr.PlayGlobalSound(
            GLEnum.SoundPlayType.OneShot,
            GLEnum.GlobalSound.EFM_ButtonNormal
                    );

        if (m_DestroyBtnClickCallBack != null) {
            m_DestroyBtnClickCallBack(m_SelectedLandData, this);
        }
    }

    protected override void FindGameObjects() {
        // The root is instantiated from the Resources prefab and parented under the game UI root.
        // PopupPanel and ContentsUI are assigned before base.FindGameObjects is called.
        m_PopupRootObj =
            Instantiate(
                Resources.Load(
                    "Prefabs/Popup/BarracksInfoPopup"
                )
            ) as GameObject;
        m_PopupRootObj.transform.parent =
            GL.Inst.GameUIRootObj.transform;

        m_PopupPanelObj =
            m_PopupRootObj.transform.Find(
                "PopupPanel"
            ).gameObject;

        m_ContentsUIObj =
            m_PopupPanelObj.transform.Find(
                "ContentsUI"
            ).gameObject;

        base.FindGameObjects();
    }

    protected override void InitScripts() {
        // The contents component gets its popup and panel references before base.InitScripts runs.
        m_ContentsUI =
            m_ContentsUIObj.AddComponent<BarracksInfoPopupContentsUI>();
        m_ContentsUI.m_InfoPopup = this;
        m_ContentsUI.m_InfoPopupPanel = m_PopupPanel;
        base.InitScripts();
    }

    protected override void SetCommonFrameUIData() {
        m_CommonFrameUI.Title = m_SelectedLandData.Building.Name;
        m_CommonFrameUI.Tip = m_SelectedLandData.Building.Tip;
        int
        count = 2;
        string[]
        tabTitles = new string[count];
        // Tab i maps to the BarracksInfoType with the same number, so values 0 and 1 must be the
        // two tabs in frame order. Dictionary.Add throws on a key already present, so this loop
        // can fill m_TabIndexDict only once per popup.
        for (int i = 0; i < count; ++i) {
            tabTitles[i] =
                GL.Inst.LocalStringMgr.GetPopupTabTitle(
                    GLEnum.PopupType.BarracksInfoPopup,
                    i
                );
            m_TabIndexDict.Add(
                (GLEnum.BarracksInfoType)i,
                i
            );
        }
        m_CommonFrameUI.TabTitles = tabTitles;
        // A tab requested before loading is applied now through the setter.
        if (m_ActivatedTab !=
            GLEnum.BarracksInfoType.None) {
            ActiveTab = m_ActivatedTab;
        }
    }

    protected override void OnTabBtnClick(int index) {
        // The clicked frame index is turned back into a tab type by scanning the dictionary; an
        // index with no entry changes nothing. With the two tabs, index 1 finds type 1 and sets it
        // through ActiveTab.
        GL.Inst.SoundMgr.PlayGlobalSound(
            GLEnum.SoundPlayType.OneShot,
            GLEnum.GlobalSound.EFM_ButtonNormal
            );

        // 탭은 몇개안됨.
        foreach (var item in m_TabIndexDict.Keys) {
            if (m_TabIndexDict[item] == index) {
                ActiveTab = item;
                break;
            }
        }
    }
}
