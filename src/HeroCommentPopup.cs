/*
 * Builds the popup for writing or editing one hero comment in a fixed 900 by 600 mini frame. It
 * loads its prefab and attaches a HeroCommentPopupContentsUI. That component is given this popup,
 * the panel, the user info, the hero ID and the comment, which is null when writing a new one. On
 * destroy it runs m_DataChangeCallBack if m_IsDataChange was set.
 */
using UnityEngine;

public class HeroCommentPopup : MiniFramePopupBase
{
    private const float POPUP_WIDTH = 900.0f;
    private const float POPUP_HEIGHT = 600.0f;

    public int m_HeroID = 0;
    public HeroCommentData.UserComment m_UserComment = null;
    public System.Action m_DataChangeCallBack = null;

    private GameObject m_ContentsUIObj = null;
    private UserInfoData m_UserInfoData = null;
    private HeroCommentPopupContentsUI m_ContentsUI = null;

    public bool m_IsDataChange = false;


    //=====================================================================
    // For Game
    //=====================================================================
    public HeroCommentPopup()
    {
        // The user info is captured once, when the popup object is constructed.
        m_UserInfoData = DM.Inst.UserInfoData;

        // 초기화
        m_IsDataChange = false;
        m_DataChangeCallBack = null;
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
        if (m_IsDataChange && null != m_DataChangeCallBack)
        {
            // The list popup's handler here resets to page 0 and re-requests, so it runs before
            // the base teardown.
            m_DataChangeCallBack();
        }

        base.DestroyPopup();
    }

    protected override void InitVariables()
    {
        base.InitVariables();

        // These are set after the base call, so they are the size values left in place.
        m_PopupWidth = POPUP_WIDTH;
        m_PopupHeight = POPUP_HEIGHT;
    }

    protected override void FindGameObjects()
    {
        m_PopupRootObj = Instantiate(Resources.Load("Prefabs/Popup/HeroCommentPopup")) as GameObject;
        m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;

        m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;
        m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;

        base.FindGameObjects();
    }

    protected override void InitScripts()
    {
        m_ContentsUI = m_ContentsUIObj.AddComponent<HeroCommentPopupContentsUI>();
        m_ContentsUI.m_HeroCommentPopup = this;
        m_ContentsUI.m_HeroCommentPopupPanel = m_PopupPanel;
        m_ContentsUI.m_UserInfoData = m_UserInfoData;
        m_ContentsUI.m_HeroID = m_HeroID;
        // Fields are copied at this point, so values assigned to this popup afterwards do not
        // reach the contents UI.
        m_ContentsUI.m_UserComment = m_UserComment;

        base.InitScripts();
    }

    protected override void SetCommonFrameUIData()
    {
        // Only the title is set here.
        m_CommonFrameUI.Title = GL.Inst.LocalStringMgr.GetPopupTitle(GLEnum.PopupType.HeroCommentPopup);
    }
}
