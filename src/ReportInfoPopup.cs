/*
 * Builds a fixed-width report info popup whose height can change, and wires its contents component
 * to the current territory's hero update events. The territory data is captured at construction
 * and handed to the contents component. Heights requested before LateLoadPopup are stored and
 * applied there; later requests resize at once. Listeners added in LateLoadPopup are removed in
 * DestroyPopup.
 */
using System;
using UnityEngine;

public class ReportInfoPopup : MiniFramePopupBase
{
    #region constant values
    const float POPUP_WIDTH = 710f;
    const float POPUP_HEIGHT = 615f;
    #endregion


    #region instance area
    GameObject m_ContentsUIObj;
    ReportInfoPopupContentsUI m_ContentsUI;

    TerritoryData m_TerritoryData;
    /// <summary>
    /// Height to apply, starting at POPUP_HEIGHT; UpdatePopupHeight may overwrite it before loading
    /// finishes.
    /// </summary>
    float m_ChangeHeight;
    bool m_InitComplete;
    #endregion


    #region init
    public ReportInfoPopup() : base()
    {
        // Read once, so a later change of the current territory is not followed by this popup.
        m_TerritoryData = DM.Inst.UserInfoData.CurrTerritoryData;
        m_ChangeHeight = POPUP_HEIGHT;
        m_InitComplete = false;
    }

    public override void LateLoadPopup()
    {
        base.LateLoadPopup();

        ChangePopupSize(POPUP_WIDTH, m_ChangeHeight);

        // Set after the first resize so that later UpdatePopupHeight calls resize immediately.
        m_InitComplete = true;

        // register listener for data refresh
        m_TerritoryData.TempleHeroUpdatedCallBack += m_ContentsUI.ResetUIData;
        m_TerritoryData.HeroDataUpdatedCallBack += m_ContentsUI.RefreshUIData;
    }

    public override void DestroyPopup()
    {
        // unregister listener
        m_TerritoryData.TempleHeroUpdatedCallBack -= m_ContentsUI.ResetUIData;
        m_TerritoryData.HeroDataUpdatedCallBack -= m_ContentsUI.RefreshUIData;

        base.DestroyPopup();
    }

    protected override void InitVariables()
    {
        base.InitVariables();
        m_PopupWidth = POPUP_WIDTH;
        m_PopupHeight = POPUP_HEIGHT;
    }

    protected override void FindGameObjects()
    {
        // create obj
        m_PopupRootObj = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Popup/ReportInfoPopup")) as GameObject;
        m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;
        m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;
        m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;

        base.FindGameObjects();
    }

    protected override void InitScripts()
    {
        // Needs m_ContentsUIObj from FindGameObjects; it is null until then.
        m_ContentsUI = m_ContentsUIObj.AddComponent<ReportInfoPopupContentsUI>();
        m_ContentsUI.m_ReportInfoPopup = this;
        m_ContentsUI.m_TerritoryData = m_TerritoryData;

        base.InitScripts();
    }

    protected override void SetCommonFrameUIData()
    {
        m_CommonFrameUI.Title = GL.Inst.LocalStringMgr.GetPopupTitle(GLEnum.PopupType.ReportInfoPopup);
    }
    #endregion


    #region method
    public void UpdatePopupHeight(float height)
    {
        m_ChangeHeight = height;

        // Before loading only the value is kept, e.g. UpdatePopupHeight(500) early gives 710 x 500
        // in LateLoadPopup.
        if (m_InitComplete)
            ChangePopupSize(POPUP_WIDTH, m_ChangeHeight);
    }
    #endregion
}
