/*
 * Base for popups that place the common CommonMini3FrameUI frame prefab inside their popup panel.
 * Subclasses instantiate their own root and set m_PopupPanelObj before calling
 * base.FindGameObjects. InitScripts then attaches PopupCommonMiniNoTitle2FrameUI to the frame and
 * passes it the close callback and the size. Sizes default to 720 by 480 in InitVariables, and
 * subclasses override them after calling the base.
 */
using UnityEngine;

public class Mini3FramePopupBase : ScalablePopupBase
{
    protected GameObject m_CommonFrameUIObj;
    protected PopupCommonMiniNoTitle2FrameUI m_CommonFrameUI;

    private GameObject m_CloseBtnObj;

    protected float m_PopupWidth;
    protected float m_PopupHeight;

    private const float DEFAULT_POPUP_WIDTH = 720f;
    private const float DEFAULT_POPUP_HEIGHT = 480f;

    protected bool m_LoadPopupComplete;

    public Mini3FramePopupBase()
    {
        m_LoadPopupComplete = false;
    }


    public override void LoadPopup()
    {
        base.LoadPopup();
    }


    public override void LateLoadPopup()
    {
        // The flag is set before the SetCommonFrameUIData hook runs, so subclass overrides see
        // loading as complete.
        m_LoadPopupComplete = true;
        SetCommonFrameUIData();
        base.LateLoadPopup();
    }


    protected override void InitVariables()
    {
        base.InitVariables();

        m_PopupWidth = DEFAULT_POPUP_WIDTH;
        m_PopupHeight = DEFAULT_POPUP_HEIGHT;
    }


    protected override void FindGameObjects()
    {
        // Without a panel the frame is not created, and InitScripts, which reads
        // m_CommonFrameUIObj, depends on that frame.
        if(m_PopupPanelObj == null)
        {
            GL.Inst.DebugLogWarning("Mini2FramePopupBase::FindGameObjects() : m_PopupPanelObj is null!");
            return;
        }
        m_CommonFrameUIObj = Instantiate(Resources.Load("Prefabs/Popup/Common/CommonMini3FrameUI")) as GameObject;
        m_CommonFrameUIObj.transform.parent = m_PopupPanelObj.transform;
        this.SetObjectZPos(m_CommonFrameUIObj, 0f);
        
        base.FindGameObjects();
    }


    protected override void InitScripts()
    {
        m_CommonFrameUI = m_CommonFrameUIObj.AddComponent<PopupCommonMiniNoTitle2FrameUI>();
        m_CommonFrameUI.m_CloseBtnClickCallBack = OnCloseBtnClick;
        m_CommonFrameUI.m_PopupWidth = m_PopupWidth;
        m_CommonFrameUI.m_PopupHeight = m_PopupHeight;

        base.InitScripts();
    }

    protected virtual void SetCommonFrameUIData() { }

    protected virtual void OnCloseBtnClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound( GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
        HidePopup();
    }

    // 팝업 크기 변경시 호출함수
    protected virtual void ChangePopupSize(float width, float height)
    {
        // Before InitScripts has created the frame UI, size and background changes are ignored.
        if (m_CommonFrameUI != null)
            m_CommonFrameUI.ChangePopupSize(width, height);
    }

    // BG 숨기기 설정함수
    protected virtual void ActiveBG(bool active)
    {
        if (m_CommonFrameUI != null)
            m_CommonFrameUI.SetActiveBG(active);
    }
}
