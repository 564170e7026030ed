/*
 * Connects the popup's video to its on-screen texture and starts playback in Start. It finds the
 * UI camera of the Anchor_TM anchor and the Video Texture widget. It then creates a render texture
 * that the widget shows and the player targets, and calls VideoPlay.
 */
using UnityEngine;
using UnityEngine.Video;

[AddComponentMenu("Project/Popup/VideoPopup/VideoPopupContentsUI")]
public class VideoPopupContentsUI : MonoBehaviour
{
    public VideoPopup m_VideoPopup;

    private GameObject m_AnchorTMObj;
    private Camera m_UICamera;
    private UITexture m_VideoTexture;
    private RenderTexture m_VideoRenderTexture;

    private void Start()
    {
        FindGameObjects();
        InitScripts();

        VideoPlayer();
    }

    // 게임오브젝트 찾기
    private void FindGameObjects()
    {
        m_AnchorTMObj = transform.Find("Anchor_TM").gameObject;
        m_UICamera = m_AnchorTMObj.GetComponent<UIAnchor>().uiCamera;
        GameObject m_VideoTextureObj = transform.Find("Anchor_TM/Offset/Video Texture").gameObject;
        m_VideoTexture = m_VideoTextureObj.GetComponent<UITexture>();
    }

    // 초기화
    private void InitScripts()
    {
        // Created at 256 by 256 with no depth buffer; VideoCtrl.VideoPlay resizes it to 722 by 406
        // before playing.
        m_VideoRenderTexture = new RenderTexture(256, 256, 0);
        m_VideoPopup.m_VideoCtrl.m_VideoPlayer.targetCamera = m_UICamera;
        m_VideoTexture.mainTexture = m_VideoRenderTexture;
        m_VideoPopup.m_VideoCtrl.m_VideoPlayer.targetTexture = (RenderTexture)m_VideoTexture.mainTexture;
    }

    private void VideoPlayer()
    {
        m_VideoPopup.m_VideoCtrl.VideoPlay();
    }

    private void VideoStop()
    {
        m_VideoPopup.m_VideoCtrl.VideoStop();
    }

    private void OnDestroy()
    {
        if (m_VideoRenderTexture != null)
        {
            // Release frees the texture's GPU memory before the object itself is destroyed.
            m_VideoRenderTexture.Release();
            Destroy(m_VideoRenderTexture);
            m_VideoRenderTexture = null;
        }
    }
}
