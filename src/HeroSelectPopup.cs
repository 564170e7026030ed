/*
 * Popup that hosts HeroSelectPopupContentsUI for the current territory, refreshes its list while
 * territory data changes, and reports the chosen hero when it closes. The territory is captured at
 * construction, m_CurSelectedHeroData is copied into the contents in InitScripts, and
 * SelectHeroCallBack is read only in DestroyPopup, so callers must set the selected hero before
 * InitScripts runs.
 */
using System;
using UnityEngine.Events;
using UnityEngine;

public class HeroSelectPopup : MainFramePopupBase
{
    public GLEnum.HeroSelectionType m_HeroSelectionType;

    public TerritoryHeroData m_CurSelectedHeroData;

    GameObject m_ContentsUIObj;

    HeroSelectPopupContentsUI m_ContentsUI;

    Action<TerritoryHeroData> m_SelectHeroCallBack;

    TerritoryData m_TerritoryData;

    public HeroSelectPopup() : base()
    {
        m_HeroSelectionType = GLEnum.HeroSelectionType.None;
        m_SelectHeroCallBack = null;

        // Captured once, so subscribe and unsubscribe target the same object even if the current
        // territory changes while the popup is open.
        m_TerritoryData = DM.Inst.UserInfoData.CurrTerritoryData;
    }

    public Action<TerritoryHeroData> SelectHeroCallBack { get { return m_SelectHeroCallBack; } set { m_SelectHeroCallBack = value; } }

    public override void LoadPopup()
    {
        base.LoadPopup();
    }

    public override void LateLoadPopup()
    {
        // Subscribes to the contents created in InitScripts; each of these subscriptions is
        // removed in DestroyPopup.
        m_TerritoryData.HeroDataUpdatedCallBack += m_ContentsUI.ResetHeroListItem;
        m_TerritoryData.ArmUnitCountUpdatedCallBack += m_ContentsUI.UpdateItemUIStates;
        m_TerritoryData.HeroItemDataUpdatedCallBack += m_ContentsUI.UpdateItemUIStates;

		m_TerritoryData.HeroStatResetCallBack += m_ContentsUI.UpdateItemUIState;

		base.LateLoadPopup();
    }

    public override void DestroyPopup()
    {
        m_TerritoryData.HeroDataUpdatedCallBack -= m_ContentsUI.ResetHeroListItem;
        m_TerritoryData.HeroItemDataUpdatedCallBack -= m_ContentsUI.UpdateItemUIStates;
        m_TerritoryData.ArmUnitCountUpdatedCallBack -= m_ContentsUI.UpdateItemUIStates;

        m_TerritoryData.HeroStatResetCallBack -= m_ContentsUI.UpdateItemUIState;

        // The callback fires only when a hero was actually picked; closing without a selection
        // calls nothing.
        if (m_SelectHeroCallBack != null && m_ContentsUI != null && m_ContentsUI.m_SelectHeroData != null)
        {
            m_SelectHeroCallBack(m_ContentsUI.m_SelectHeroData);
        }

        base.DestroyPopup();
    }

    protected override void FindGameObjects()
    {
        m_PopupRootObj = UnityEngine.GameObject.Instantiate(UnityEngine.Resources.Load("Prefabs/Popup/HeroSelectPopup")) as GameObject;
        m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;

        m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;

        m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;

        // The base lookups run after the root and panel objects are assigned here.
        base.FindGameObjects();
    }

    protected override void InitScripts()
    {
        m_ContentsUI = m_ContentsUIObj.AddComponent<HeroSelectPopupContentsUI>();

        m_ContentsUI.m_HeroSelectPopup = this;
        m_ContentsUI.m_PopupPanel = m_PopupPanel;

        m_ContentsUI.m_TerritoryData = m_TerritoryData;
        // Copied once; later changes to this popup's field are not seen by the contents.
        m_ContentsUI.m_CurSelectedHeroData = m_CurSelectedHeroData;

        base.InitScripts();
    }

    protected override void SetCommonFrameUIData()
    {
        m_CommonFrameUI.Title = GL.Inst.LocalStringMgr.GetPopupTitle(GLEnum.PopupType.HeroSelectPopup);
        m_CommonFrameUI.Tip = GL.Inst.LocalStringMgr.GetPopupTipString(GLEnum.PopupType.HeroSelectPopup, 0);
    }
}
