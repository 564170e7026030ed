using UnityEngine;

/// <summary>
/// Term팝업 출력 시점
/// 0.로비 진입 시 - 서버에서 받은 버전정보 로컬DB 버전정보 비교해서 팝업창 출력
/// 1.설정창 - 정보활용 약관 버튼 팝업창 출력
/// </summary>
public class ProvisionPopup : MiniFramePopupBase
{
    /// <summary>
    /// 팝업 가로
    /// </summary>
    const float POPUP_WIDTH = 900f;

    /// <summary>
    /// 팝업 세로
    /// </summary>
    const float POPUP_HEIGHT = 600f;
    /// <summary>
    /// 0.로비 진입 시 - false  1.설정창 - true
    /// </summary>
    public bool m_AlreadyAgree;
    /// <summary>
    /// Created from the prefab in FindGameObjects and configured in InitScripts.
    /// </summary>
    private GameObject	m_ContentsUIObj;	// ContentsUI
    private ProvisionPopupContentsUI m_ContentsUI;	// ContentsUI 스크립트

    /// <summary>
    /// Defaults to the lobby case, where agreement is required before closing.
    /// </summary>
    public ProvisionPopup()
        : base()
    {
        // Callers opening from settings must set true before LoadPopup, since InitScripts copies
        // it to the contents UI.
        m_AlreadyAgree = false;
    }
    
    public override void LoadPopup()
    {
        // 상위 기능을 수행한다
        base.LoadPopup();
    }

    public override void LateLoadPopup()
    {
        // 상위 기능을 수행한다
        base.LateLoadPopup();
    }

    public override void DestroyPopup()
    {
        // 상위 기능을 수행한다
        base.DestroyPopup();
    }

    // 변수들을 초기화 한다
    protected override void InitVariables()
    {
        // 상위 기능을 수행한다
        base.InitVariables();
        // Applied after base init so the fixed 900x600 size overrides any base default.
        m_PopupWidth    = POPUP_WIDTH;
        m_PopupHeight   = POPUP_HEIGHT;
    }
    
    // 게임 오브젝트를 찾는다
    protected override void FindGameObjects()
    {
        // 팝업 루트 오브젝트
        m_PopupRootObj = Instantiate( Resources.Load( "Prefabs/Popup/ProvisionPopup" ) ) as GameObject;
        // The prefab must exist at this Resources path or the cast returns null and the next line
        // throws.
        m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;

        // 팝업 패널
        m_PopupPanelObj = m_PopupRootObj.transform.Find( "PopupPanel" ).gameObject;

        // ContentsUI
        m_ContentsUIObj = m_PopupPanelObj.transform.Find( "ContentsUI" ).gameObject;

        // 상위 기능을 수행한다
        base.FindGameObjects();
    }

    // 스크립트들을 초기화 한다
    protected override void InitScripts()
    {
        // ContentsUI 초기화
        m_ContentsUI = m_ContentsUIObj.AddComponent<ProvisionPopupContentsUI>();
        m_ContentsUI.m_ProvisionPopup = this;
        // The contents UI places its scroll panels at depths above this panel.
        m_ContentsUI.m_ProvisionPopupPanel = m_PopupPanel;
        // Copied once; changing m_AlreadyAgree later does not affect the contents UI.
        m_ContentsUI.m_AlreadyAgree = m_AlreadyAgree;
        // 상위 기능을 수행한다
        base.InitScripts();
    }

    // 공통 프레임 UI 데이터를 설정한다
    protected override void SetCommonFrameUIData()
    {
        // 타이틀
        m_CommonFrameUI.Title = GL.Inst.LocalStringMgr.GetPopupTitle(GLEnum.PopupType.ProvisionPopup);
    }

    // 배경을 클릭했을때
    override protected void OnBGClick()
    {
        // Before agreement the background does nothing, so the terms cannot be skipped by tapping
        // outside.
        if (!m_AlreadyAgree)
            return;
        HidePopup();
    }
    
    // 팝업을 닫는다
    override protected void HidePopup()
    {
        // Already agreed: closing is always allowed.
        if (m_AlreadyAgree)
        {
            base.HidePopup();
        }
        else if (m_ContentsUI.IsProvisionAgreed())
        {
            base.HidePopup();
        }
        else
        {
            GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ProvisionAgreeTitle, GLEnum.MessageStringType.ProvisionAgreeMessage);
        }
    }
}//public class ProvisionPopup : MiniFramePopupBase
