/*
 * Popup for weekly events. FindGameObjects loads its prefab under the game UI root and adds a
 * separately loaded mini frame without a title inside the panel, and InitScripts attaches the
 * frame and contents components. The frame gets a 950 by 630 size and the close callback. Both the
 * frame's close button and a background click play the button sound and hide the popup rather than
 * destroying it.
 */
using UnityEngine;

public class WeekEventPopup : ScalablePopupBase
{
    private const float         DEFAULT_POPUP_WIDTH = 950f;
    private const float         DEFAULT_POPUP_HEIGHT = 630f;

    //=========================================
    private GameObject          m_CommonFrameUIObj;
    private PopupCommonMiniNoTitleFrameUI m_CommonFrameUI = null;

    //=============================================
    private GameObject          m_ContentsUIObj;
    private WeekEventPopupContentsUI m_ContentsUI = null;

    //=============================================
    public WeekEventPopup()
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
        base.DestroyPopup();
    }
    protected override void FindGameObjects()
    {
        m_PopupRootObj = Instantiate( Resources.Load( "Prefabs/Popup/WeekEventPopup" ) ) as GameObject;
        m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;
        m_PopupPanelObj = m_PopupRootObj.transform.Find( "PopupPanel" ).gameObject;

        m_CommonFrameUIObj = Instantiate( Resources.Load( "Prefabs/Popup/Common/CommonMiniNoTitleFrameUI" ) ) as GameObject;
        m_CommonFrameUIObj.transform.parent = m_PopupPanelObj.transform;
        // The frame is instantiated on its own, so it is parented to the panel and then set to z 0
        // there.
        SetObjectZPos( m_CommonFrameUIObj, 0f );

        m_ContentsUIObj = m_PopupPanelObj.transform.Find( "ContentsUI" ).gameObject;

        base.FindGameObjects();
    }
    protected override void InitScripts()
    {
        m_CommonFrameUI = m_CommonFrameUIObj.AddComponent<PopupCommonMiniNoTitleFrameUI>();

        // InitScripts depends on FindGameObjects having created the frame and found ContentsUI.
        m_CommonFrameUI.m_CloseBtnClickCallBack = OnCloseBtnClick;
        m_CommonFrameUI.m_PopupWidth = DEFAULT_POPUP_WIDTH;
        m_CommonFrameUI.m_PopupHeight = DEFAULT_POPUP_HEIGHT;

        m_ContentsUI = m_ContentsUIObj.AddComponent<WeekEventPopupContentsUI>();
        m_ContentsUI.m_WeekEventPopup = this;

        base.InitScripts();
    }
    /// <summary>
    /// Background clicks share the close path, so they also play the button sound.
    /// </summary>
    protected override void OnBGClick()
    {
        OnCloseBtnClick();
    }
    //=======================================================
    private void OnCloseBtnClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound( GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal );

        HidePopup();
    }
}
