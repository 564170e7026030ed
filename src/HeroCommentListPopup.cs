/*
 * Builds the hero comment list popup. It loads the popup prefab, places it under the game UI root,
 * and finds the ContentsUI node. It then attaches a HeroCommentListPopupContentsUI and hands it
 * this popup, the panel and m_UnitData. That component does the actual listing and sets m_IsReload
 * when comments change.
 */
using System;
using UnityEngine;

public class HeroCommentListPopup : MainFramePopupBase
{
    public HeroUnitData m_UnitData = null;
    /// <summary>
    /// Runs from DestroyPopup only when m_IsReload is also true.
    /// </summary>
    public Action m_ReloadCallBack = null;

    private GameObject m_ContentsUIObj = null;
    private HeroCommentListPopupContentsUI m_ContentsUI = null;

    /// <summary>
    /// Set by the contents UI after a comment is written or reloaded.
    /// </summary>
    public bool m_IsReload = false;

    //=====================================================================
    // For Game
    //=====================================================================
    public HeroCommentListPopup()
    {
    }

    public override void LoadPopup()
    {
        base.LoadPopup();
    }

    public override void LateLoadPopup()
    {
        base.LateLoadPopup();
    }


    public override void DestroyPopup()
    {
        if (m_IsReload && null != m_ReloadCallBack)
        {
            // The callback fires before the base teardown, so it runs while this popup still
            // exists.
            m_ReloadCallBack();
        }

        base.DestroyPopup();
    }

    protected override void FindGameObjects()
    {
        m_PopupRootObj = Instantiate(Resources.Load("Prefabs/Popup/HeroCommentListPopup")) as GameObject;
        // Parenting happens before the child lookups below, and those lookups search only under
        // the new root.
        m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;

        m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;
        m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;

        base.FindGameObjects();
    }

    protected override void InitScripts()
    {
        m_ContentsUI = m_ContentsUIObj.AddComponent<HeroCommentListPopupContentsUI>();
        m_ContentsUI.m_HeroCommentListPopup = this;
        m_ContentsUI.m_HeroCommentListPopupPanel = m_PopupPanel;
        // The reference is copied here, so reassigning m_UnitData after this step does not reach
        // the contents component.
        m_ContentsUI.m_HeroUnitData = m_UnitData;

        base.InitScripts();
    }

    protected override void SetCommonFrameUIData()
    {
        m_CommonFrameUI.Title = GL.Inst.LocalStringMgr.GetPopupTitle(GLEnum.PopupType.HeroCommentListPopup);
        // The tip is set empty rather than left at whatever the frame had.
        m_CommonFrameUI.Tip = string.Empty;
    }
}
