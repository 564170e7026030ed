/*
 * Video popup built on the mini frame base at 722 by 406, the same size VideoCtrl.VideoPlay gives
 * the render texture. FindGameObjects loads the VideoPopup prefab under the game UI root and finds
 * its panel and content object before the base adds the frame. InitScripts attaches
 * VideoPopupContentsUI with a back-reference. VideoCtrlSetting must be called before the content
 * script's Start, which reads m_VideoCtrl's player.
 */
using UnityEngine;
using UnityEngine.Video;


public class VideoPopup : Mini3FramePopupBase
{
    private GameObject m_ContentsUIObj;
    private VideoPopupContentsUI m_ContentsUI;

    public VideoCtrl m_VideoCtrl {get; private set;}

    private System.Action m_ClosePopupCallBack;

    private const float POPUP_WIDTH = 722f;
    private const float POPUP_HEIGHT = 406f;

    public VideoPopup()
    {
        m_ClosePopupCallBack = null;
    }

    public System.Action ClosePopupCallBack { get { return m_ClosePopupCallBack;} set { m_ClosePopupCallBack = value; } }

    // ScalablePopupBase 상속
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
        // The close callback runs at most once: it is cleared after the call, so a repeated
        // DestroyPopup does not fire it again.
        if(m_ClosePopupCallBack != null)
        {
            m_ClosePopupCallBack();
            m_ClosePopupCallBack = null;
        }
        base.DestroyPopup();            
    }

    protected override void InitVariables()
    {
        base.InitVariables();

        m_PopupWidth = POPUP_WIDTH;
        m_PopupHeight = POPUP_HEIGHT;
    }

    // 오브젝트 찾기
    protected override void FindGameObjects()
    {
        m_PopupRootObj = Instantiate(Resources.Load("Prefabs/Popup/VideoPopup")) as GameObject;
        m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;

        m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;
        m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;

        base.FindGameObjects();
    }

    // 초기화
    protected override void InitScripts()
    {
        m_ContentsUI = m_ContentsUIObj.AddComponent<VideoPopupContentsUI>();
        m_ContentsUI.m_VideoPopup = this;

        base.InitScripts();
    }

    public void VideoCtrlSetting(VideoCtrl _videoCtrl) { m_VideoCtrl = _videoCtrl; }

    /// <summary>
    /// Returns the constant size, not a size set later through PopupSizeChange.
    /// </summary>
    public float GetPopupWidth() { return POPUP_WIDTH; }

    public float GetPopupHeight() { return POPUP_HEIGHT; }

    public void PopupSizeChange(float width, float height) { ChangePopupSize(width, height); }   
}
