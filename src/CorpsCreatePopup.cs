/*
 * Loads a popup prefab under the game UI root and attaches a contents component to it, then drives
 * two tabs, Corp and Hero, through the shared frame UI. Callers set HeroCorpsData and
 * CorpsMasterHeroUnitData before the popup loads. FindGameObjects locates the panels, InitScripts
 * copies the corps ID and data into the contents UI, and SetCommonFrameUIData fills the title and
 * tab titles and applies the starting tab. Each tab change goes through ActiveTab, which keeps the
 * frame, the contents UI and the tip on the same tab.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class CorpsCreatePopup : TabbedFramePopupBase
{
    /// <summary>
    /// Stays -1 unless HeroCorpsData is given a non-null value.
    /// </summary>
    public long                                            m_CorpsID   = -1;


    private GameObject                                     m_ContentsUIObj;
    private CorpsCreatePopupContentsUI                     m_ContentsUI;

    private GLEnum.CorpsCreatePopupType                    m_ActivatedTab      = GLEnum.CorpsCreatePopupType.Corp;
    private Dictionary<GLEnum.CorpsCreatePopupType, int>   m_TabIndexDict      = new Dictionary<GLEnum.CorpsCreatePopupType, int>();
    
    private TerritoryHeroData                              m_CorpsMasterHeroUnitData;
    private HeroCorpsData                                  m_HeroCorpsData;
    public  TerritoryHeroData                              CorpsMasterHeroUnitData
    {
        get { return m_CorpsMasterHeroUnitData; }
        set { m_CorpsMasterHeroUnitData = value; }
    }

    public HeroCorpsData                                   HeroCorpsData
    {
        get { return m_HeroCorpsData; }
        set
        {
            // A null value clears the data but leaves m_CorpsID at its previous value.
            m_HeroCorpsData = value;

            if (m_HeroCorpsData != null)
            {
                m_CorpsID = m_HeroCorpsData.CorpsID;
            }
        }
    }

    public override void                                   LoadPopup()
    {
        base.LoadPopup();
    }

    public override void                                   LateLoadPopup()
    {
        base.LateLoadPopup();
    }

    public override void                                   DestroyPopup()
    {
        base.DestroyPopup();
    }

    public GLEnum.CorpsCreatePopupType                     ActiveTab
    {
        get { return m_ActivatedTab; }
        set
        {
            m_ActivatedTab = value;

            // Before loading completes, the value is only stored; SetCommonFrameUIData assigns it
            // again later.
            if (m_LoadPopupComplete)
            {
                // The Hero tab needs a commander chosen first. Without one, the tab falls back to
                // Corp and an alert is shown, so everything below syncs to Corp.
                if(m_ContentsUI.IsSetCorpCommander() == false && value == GLEnum.CorpsCreatePopupType.Hero)
                {
                    m_ActivatedTab = GLEnum.CorpsCreatePopupType.Corp;

                    GL.Inst.ShowAlertPopup( GLEnum.MessageStringType.CreateCorpsTitle, GLEnum.MessageStringType.CreateCorpsNotCommander);
                    
                }

                int index = 0;
                // An unmapped tab leaves index at 0 and selects the first frame tab.
                m_TabIndexDict.TryGetValue(m_ActivatedTab, out index);
                m_CommonFrameUI.ActiveTab = index;

                m_ContentsUI.ActiveTab = m_ActivatedTab;

                m_CommonFrameUI.Tip = GL.Inst.LocalStringMgr.GetPopupTipString(GLEnum.PopupType.CorpsCreatePopup
                                                                                , (int)m_ActivatedTab);
            }
        }
    }

    protected override void                                FindGameObjects()
    {
        var obj                     = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Prefabs/Popup/CorpsCreatePopup")) as GameObject;
        obj.transform.parent        = GL.Inst.GameUIRootObj.transform;
        m_PopupRootObj              = obj;
        m_PopupPanelObj             = m_PopupRootObj.transform.Find("PopupPanel").gameObject;

        m_ContentsUIObj             = m_PopupPanelObj.transform.Find("ContentsUI")              .gameObject;

        base.FindGameObjects();
    }

    protected override void                                InitScripts()
    {
        m_ContentsUI                = m_ContentsUIObj.AddComponent<CorpsCreatePopupContentsUI>();
        m_ContentsUI.m_CorpCreatePopup = this;
        m_ContentsUI.m_PopupPanel   = m_PopupPanel;
        // These values are copied once, here. Setting HeroCorpsData after InitScripts does not
        // update the contents UI.
        m_ContentsUI.m_CorpsID      = m_CorpsID;
        m_ContentsUI.m_HeroCorpsData = m_HeroCorpsData;
        base.InitScripts();
    }

    protected override void                                SetCommonFrameUIData()
    {
        m_CommonFrameUI.Title       = GL.Inst.LocalStringMgr.GetPopupTitle(GLEnum.PopupType.CorpsCreatePopup);
        // Existing corps data means the popup edits a corps, so the edit label replaces the
        // default title.
        if(m_HeroCorpsData != null )
        {
            m_CommonFrameUI.Title = GL.Inst.LocalStringMgr.GetButtonString( GLEnum.ButtonStringType.EditCorps);
        }
        m_CommonFrameUI.ActiveTip   = false;

        int  count = 2;

        string[]    tabTitles = new string[count];

        for (int i = 0; i < count; i++)
        {
            tabTitles[i] = GL.Inst.LocalStringMgr.GetPopupTabTitle(GLEnum.PopupType.CorpsCreatePopup, i);
            // Tab i maps to the enum value i, so frame index 0 is Corp only if that enum value is
            // 0. Dictionary.Add throws on a repeated key, so this method can run only once per
            // instance.
            m_TabIndexDict.Add((GLEnum.CorpsCreatePopupType)i, i);
        }
        m_CommonFrameUI.TabTitles = tabTitles;

        if (m_ActivatedTab != GLEnum.CorpsCreatePopupType.None)
        {
            // Assigning through the property runs the sync and the commander check with the stored
            // starting tab.
            ActiveTab = m_ActivatedTab;
        }
    }

    protected override void                                OnTabBtnClick(int index)
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        // Reverse lookup from the clicked frame index to the tab enum. An index with no match only
        // plays the click sound.
        foreach (var obj in m_TabIndexDict.Keys)
        {
            if (m_TabIndexDict[obj] == index)
            {
                ActiveTab = obj;
                break;
            }
        }
    }
}
