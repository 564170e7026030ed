/*
 * Shows the kingdom action detail popup: it loads the prefab under the game UI root, adds a shared
 * mini frame whose title and close button it controls, and hands the action request data to a
 * KingdomActionDetailPopupContentsUI on the ContentsUI child. Clicking the frame's close button or
 * the background closes it.
 */
using UnityEngine;

public class KingdomActionDetailPopup : MovablePopupBase
{
    public KingdomActionData.ReqData m_ActionReqData;
    
    private GameObject m_CommonFrameUIObj;
    private PopupCommonMiniFrameUI m_CommonFrameUI;
    
    private GameObject m_ContentsUIObj;
    private KingdomActionDetailPopupContentsUI m_ContentsUI;
    ////////////////////////////////////////////////////////
    public override void LoadPopup()
    {
        base.LoadPopup();
    }

    public override void LateLoadPopup()
    {
        // Needs m_CommonFrameUI, which InitScripts creates, so this must run after InitScripts.
        m_CommonFrameUI.Title = GL.Inst.LocalStringMgr.GetPopupTitle(GLEnum.PopupType.MilitaryDetailPopup);
        
        base.LateLoadPopup();
    }

    public override void DestroyPopup()
    {   
        base.DestroyPopup();        

    }

    protected override void FindGameObjects()
    {
        m_PopupRootObj = (GameObject)Instantiate(Resources.Load("Prefabs/Popup/MilitaryDetailPopup"));      
        m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;
        m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;

        m_CommonFrameUIObj = (GameObject)Instantiate(Resources.Load("Prefabs/Popup/Common/CommonMiniFrameUI"));
        // The frame is parented under the panel and moved to z 0 before the base lookup runs.
        m_CommonFrameUIObj.transform.parent = m_PopupPanelObj.transform;
        SetObjectZPos(m_CommonFrameUIObj, 0);
        
        m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;
        
        base.FindGameObjects(); // 컨텐츠는 기본 팝업 오브젝트를 상속받음.
    }

    protected override void InitScripts()
    {
        m_CommonFrameUI = m_CommonFrameUIObj.AddComponent<PopupCommonMiniFrameUI>();
        m_CommonFrameUI.m_CloseBtnClickCallBack = ClosePopup;
        // The frame is sized to the full UI camera screen rather than to a fixed popup size.
        m_CommonFrameUI.m_PopupWidth = GL.Inst.UICameraScreenSize.x;
        m_CommonFrameUI.m_PopupHeight = GL.Inst.UICameraScreenSize.y;
        
        m_ContentsUI  = m_ContentsUIObj.AddComponent<KingdomActionDetailPopupContentsUI>();
        m_ContentsUI.m_MainPopup = this;
        m_ContentsUI.m_PopupPanel = m_PopupPanel;
        m_ContentsUI.m_ActionReqData = m_ActionReqData;
        
        // Unlike the item-use popup, the base setup runs after the frame and contents scripts are
        // attached.
        base.InitScripts();
    }

    protected override void OnBGClick()
    {
        ClosePopup();
    }
}
