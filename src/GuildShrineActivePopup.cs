/*
 * Builds the shrine popup as a MiniFramePopupBase: it sets a 610 by 600 frame, loads and parents
 * the prefab, and attaches a contents component that gets this popup's data. Its title changes
 * with m_ActiveType. Callers must set m_GuildBuildingData, m_MyGuildData and m_ActiveType before
 * InitScripts runs, because they are copied into the contents UI at that point.
 */
using UnityEngine;
using System;

public class GuildShrineActivePopup : MiniFramePopupBase
{ 
    const float POPUP_WIDTH = 610;
    const float POPUP_HEIGHT = 600;

    public GuildBuildingData m_GuildBuildingData = null;
    public GuildData.MyGuildData m_MyGuildData = null;

    public GLEnum.GuildBuildingActiveType m_ActiveType = GLEnum.GuildBuildingActiveType.Active;

    System.Action m_ActionBuySuccessCallBack = null;

    GameObject m_ContentsUIObj;
    
    GuildShrineActivePopupContentsUI m_ContentsUI = null;    
    
    public System.Action ActionBuySuccessCallBack
    {
        get
        {
            return m_ActionBuySuccessCallBack;
        }
        set
        {
            m_ActionBuySuccessCallBack = value;
        }
    }

    // 생성되자마자 불러질 기능 넣을 곳.
    public override void LoadPopup()
    {
        base.LoadPopup();
    }

    // 준비 처리하는 로직 넣기 onCreateAfter
    public override void LateLoadPopup()
    {
        base.LateLoadPopup();
    }

    public override void DestroyPopup()
    {
        base.DestroyPopup();
    }

    protected override void InitVariables()
    {
        base.InitVariables();

        // These override whatever base.InitVariables just set, so the size assignments must stay
        // after the base call.
        m_PopupWidth = POPUP_WIDTH;
        m_PopupHeight = POPUP_HEIGHT;
    }

    protected override void FindGameObjects()
    {
        // A new prefab instance is made for each load and attached under the game UI root.
        // m_PopupRootObj and m_PopupPanelObj are filled before base.FindGameObjects runs.
        m_PopupRootObj = Instantiate(Resources.Load("Prefabs/Popup/GuildShrineActivePopup")) as GameObject;
        m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;
        m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;

        m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;

        // 공통 GameObject 찾아오기.
        base.FindGameObjects();
    }

    protected override void InitScripts()
    {
        // 직접 만드는 ContentsUI 연결.
        m_ContentsUI = m_ContentsUIObj.AddComponent<GuildShrineActivePopupContentsUI>();
        m_ContentsUI.m_GuildShrineActivePopup = this;
        m_ContentsUI.m_GuildBuildingData = m_GuildBuildingData;
        m_ContentsUI.m_MyGuildData = m_MyGuildData;
        m_ContentsUI.m_ActiveType = m_ActiveType;


        // The base setup runs only after the contents UI has its data.
        base.InitScripts();
    }

    protected override void SetCommonFrameUIData()
    {
        // Active means the shrine is being activated. Any type other than the first two falls
        // through to the active-period title.
        if (m_ActiveType == GLEnum.GuildBuildingActiveType.Active)
        {
            m_CommonFrameUI.Title = GL.Inst.LocalStringMgr.GetPopupTitle(GLEnum.PopupType.GuildShrineActivePopup);
        }
        else if (m_ActiveType == GLEnum.GuildBuildingActiveType.ShrineCountChange)
        {
            m_CommonFrameUI.Title = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildShrineChangeCount);
        }
        else
        {
            // Set Title.
            m_CommonFrameUI.Title = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildShrineSetPeriod);
        }
    }
}
