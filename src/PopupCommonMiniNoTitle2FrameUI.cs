/*
 * Sizes and wires the common popup frame. In Start it finds the background sprite and close
 * button, removes the frame's own UIPanel, routes close clicks to m_CloseBtnClickCallBack, and
 * stretches the background to m_PopupWidth by m_PopupHeight. Those two fields must be set before
 * Start. ChangePopupSize restretches later, but only after Start has found the objects.
 */
using UnityEngine;

[AddComponentMenu("Project/Popup/Common/PopupCommonMiniNoTitle2FrameUI")]
public class PopupCommonMiniNoTitle2FrameUI : MonoBehaviour
{
    public System.Action		m_CloseBtnClickCallBack	= null;	// 닫기버튼 클릭시 콜백

    GameObject					m_BGSpriteObj = null;
    GameObject                  m_CloseBtnObj = null;
    UISprite				    m_BGSprite = null;

    UILabel					    m_TitleLabel;

    public float                m_PopupWidth;
    public float                m_PopupHeight;


    //------------------------------------------------------------------------------
    // MonoBehaviour Methods
    //------------------------------------------------------------------------------
    void Start ()
    {
        FindGameObjects();
        InitScripts();
        DoStretch();
    }


    private void FindGameObjects()
    {
        m_BGSpriteObj = transform.Find("Anchor_MM/Offset/BGSprite").gameObject;
        m_CloseBtnObj = transform.Find("Anchor_MM/Offset/CloseBtn").gameObject;
        m_BGSprite = m_BGSpriteObj.GetComponent<UISprite>();
    }


    private void InitScripts()
    {
		// DestroyImmediate removes the panel at once, rather than at the end of the frame.
		DestroyImmediate( GetComponent<UIPanel>());
        GL.Inst.InstallButtonMsg( m_CloseBtnObj, gameObject, "OnCloseBtnClick");
    }


    private void DoStretch()
    {
        GL.Inst.StretchUIWidget(m_BGSprite, m_PopupWidth, m_PopupHeight);

        Vector3 localPos = Vector3.zero;

        localPos = m_CloseBtnObj.transform.localPosition;
        // The close button sits 45 units outside the right edge and 45 below the top edge, so for
        // 720 by 480 it lands at (405, 195).
        localPos.x = m_PopupWidth / 2f + 45;
        localPos.y = m_PopupHeight / 2f - 45;
        m_CloseBtnObj.transform.localPosition = localPos;
    }


    /// <summary>
    /// 닫기 버튼 클릭
    /// </summary>
    private void OnCloseBtnClick()
    {
        if ( m_CloseBtnClickCallBack != null)
		{
			m_CloseBtnClickCallBack();
		}
    }

    /// <summary>
    // 팝업 크기 변경시 호출함수
    /// </summary>
    public void ChangePopupSize(float width, float height)
    {
        m_PopupWidth = width;
        m_PopupHeight = height;
        DoStretch();
    }

    /// <summary>
    // BG 숨기기 설정함수
    /// </summary>
    public void SetActiveBG(bool active)
    {
        m_BGSpriteObj.SetActive(active);
    }

}
