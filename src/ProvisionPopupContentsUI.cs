using UnityEngine;

/// <summary>
/// 약관 컨텐츠UI
/// </summary>
[AddComponentMenu("Project/Popup/ProvisionPopup/ProvisionPopupContentsUI")]
public class ProvisionPopupContentsUI : MonoBehaviour
{
    /// <summary>
    /// Used to close the popup once both agreements are checked or Close is pressed.
    /// </summary>
    public ProvisionPopup   m_ProvisionPopup;               // 부모 모듈
    /// <summary>
    /// Must be set before Start; its depth is the base for the two scroll panel depths.
    /// </summary>
    public UIPanel          m_ProvisionPopupPanel;          // 부모 모듈 패널
    /// <summary>
    /// True hides the check boxes and shows Close; false hides Close and requires both checks.
    /// </summary>
    public bool             m_AlreadyAgree;                 // 위에서 전달한 파라미터
    private GameObject      m_AnchorMObj;               // 앵커들 (L-M-R)*(B-M-T) 방식으로 줄여서 표현
    private GameObject      m_PolicyUIObj;              // 이용 약관 UI
    private GameObject      m_PolicyTitleLabelObj;      // 이용 타이틀 라벨
    private GameObject      m_PolicyPanelObj;           // 이용 스크롤 패널
    private GameObject      m_PolicyContentsLabelObj;   // 이용 라벨
    private GameObject      m_PolicyContentsBGSpriteObj;// 이용 패널 스프라이트
    private GameObject      m_PolicyCheckUIObj;         // 이용 체크 UI
    private GameObject      m_PolicyCheckBGSpriteObj;   // 이용 체크 배경
    private GameObject      m_PolicyCheckFGSpriteObj;   // 이용 체크 택
    private GameObject      m_PolicyCheckTitleLabelObj; // 이용 체크 라벨
    private GameObject      m_PrivacyUIObj;             // 정책 활용 UI
    private GameObject      m_PrivacyTitleLabelObj;     // 정책 활용 타이틀 라벨
    private GameObject      m_PrivacyPanelObj;          // 정책 활용 스크롤 패널
    private GameObject      m_PrivacyContentsLabelObj;  // 정책 활용 라벨
    private GameObject      m_PrivacyContentsBGSpriteObj;// 정책 활용 패널 스프라이트
    private GameObject      m_PrivacyCheckUIObj;         // 정책 활용 체크 UI
    private GameObject      m_PrivacyCheckBGSpriteObj;   // 정책 활용 체크 배경
    private GameObject      m_PrivacyCheckFGSpriteObj;   // 정책 활용 체크 택
    private GameObject      m_PrivacyCheckTitleLabelObj; // 정책 활용 체크 라벨
    private GameObject      m_CloseBtnObj;              // 닫기 버튼
    private GameObject      m_CloseBtnLabelObj;         // 닫기 버튼 라벨
    private UIPanel         m_PolicyPanel;              // 이용 약관 스크롤 패널
    private UILabel         m_PolicyTitleLabel;         // 이용 약관 타이틀 라벨
    private UILabel         m_PolicyContentsLabel;      // 이용 약관 라벨
    private UISprite        m_PolicyContentsBGSprite;   // 이용 약관 패널 스프라이트
    private UILabel         m_PolicyCheckTitleLabel;    // 이용 약관 체크 라벨
    private UILabel         m_CloseBtnLabel;            // 닫기 버튼 라벨
    private UIPanel         m_PrivacyPanel;             // 정책 활용 스크롤 패널
    private UILabel         m_PrivacyTitleLabel;        // 정책 활용 타이틀 라벨
    private UILabel         m_PrivacyContentsLabel;     // 정책 활용 라벨
    private UISprite        m_PrivacyContentsBGSprite;  // 정책 활용 패널 스프라이트
    private UILabel         m_PrivacyCheckTitleLabel;   // 정책 활용 체크 라벨
    private bool            m_IsPolicyAgreed;           // 이용 약관 체크 여부
    private bool            m_IsPrivacyAgreed;          // 정책 활용 체크 여부

    /// <summary>
    /// Both flags start false, so agreement is never carried over between openings.
    /// </summary>
    void Start()
    {
        m_IsPolicyAgreed = false;
        m_IsPrivacyAgreed = false;

        FindGameObjects();  // 게임 오브젝트들을 찾는다
        InitScripts();      // 스크립트들을 초기화 한다
        SetUIData();        // 데이터를 설정한다
    }

    /// <summary>
    /// 약관을 모두 동의했는지 체크
    /// </summary>
    public bool IsProvisionAgreed()
    {        
        // Both the policy and the privacy box must be checked.
        return m_IsPolicyAgreed && m_IsPrivacyAgreed;
    }

    // 게임 오브젝트들을 찾는다
    private void FindGameObjects()
    {
        // 앵커들
        m_AnchorMObj                = transform.Find("Anchor_MM/Offset/Anchor_M").gameObject;

        // 약관 UI
        m_PolicyUIObj               = m_AnchorMObj.transform.Find("PolicyUI").gameObject;
        // 약관 타이틀 라벨
        m_PolicyTitleLabelObj       = m_PolicyUIObj.transform.Find("Title/LabelOffset/TitleLabel").gameObject;
        // 약관 스크롤 패널
        m_PolicyPanelObj            = m_PolicyUIObj.transform.Find("Contents/ContentsPanel").gameObject;
        // 약관 라벨
        m_PolicyContentsLabelObj    = m_PolicyPanelObj.transform.Find("LabelOffset/ContentsLabel").gameObject;
        // 약관 패널 스프라이트
        m_PolicyContentsBGSpriteObj = m_PolicyPanelObj.transform.Find("BGSprite").gameObject;
        // 약관 체크 UI
        m_PolicyCheckUIObj          = m_PolicyUIObj.transform.Find("CheckBtn").gameObject;
        // 약관 체크 배경
        m_PolicyCheckBGSpriteObj    = m_PolicyUIObj.transform.Find("CheckBtn/BGSprite").gameObject;
        // 약관 체크 택
        m_PolicyCheckFGSpriteObj    = m_PolicyUIObj.transform.Find("CheckBtn/Check/FGSprite").gameObject;
        // 약관 체크 라벨
        m_PolicyCheckTitleLabelObj  = m_PolicyUIObj.transform.Find("CheckBtn/LabelOffset/TitleLabel").gameObject;
        // 정책 활용 UI
        m_PrivacyUIObj              = m_AnchorMObj.transform.Find("PrivacyUI").gameObject;
        // 정책 활용 타이틀 라벨
        m_PrivacyTitleLabelObj      = m_PrivacyUIObj.transform.Find("Title/LabelOffset/TitleLabel").gameObject;
        // 정책 활용 스크롤 패널
        m_PrivacyPanelObj           = m_PrivacyUIObj.transform.Find("Contents/ContentsPanel").gameObject;
        // 정책 활용 라벨
        m_PrivacyContentsLabelObj   = m_PrivacyPanelObj.transform.Find("LabelOffset/ContentsLabel").gameObject;
        // 정책 활용 패널 스프라이트
        m_PrivacyContentsBGSpriteObj= m_PrivacyPanelObj.transform.Find("BGSprite").gameObject;
        // 정책 활용 체크 UI
        m_PrivacyCheckUIObj         = m_PrivacyUIObj.transform.Find("CheckBtn").gameObject;
        // 정책 활용 체크 배경
        m_PrivacyCheckBGSpriteObj   = m_PrivacyUIObj.transform.Find("CheckBtn/BGSprite").gameObject;
        // 정책 활용 체크 택
        m_PrivacyCheckFGSpriteObj   = m_PrivacyUIObj.transform.Find("CheckBtn/Check/FGSprite").gameObject;
        // 정책 활용 체크 라벨
        m_PrivacyCheckTitleLabelObj = m_PrivacyUIObj.transform.Find("CheckBtn/LabelOffset/TitleLabel").gameObject;
        // 닫기 버튼
        m_CloseBtnObj               = m_AnchorMObj.transform.Find("Close").gameObject;
        // 닫기 버튼 라벨
        m_CloseBtnLabelObj          = m_CloseBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
        m_PolicyPanel               = m_PolicyPanelObj.GetComponent<UIPanel>();       // 약관 스크롤 패널
        m_PolicyTitleLabel          = m_PolicyTitleLabelObj.GetComponent<UILabel>();  // 약관 타이틀 라벨
        m_PolicyContentsLabel       = m_PolicyContentsLabelObj.GetComponent<UILabel>();   // 약관 라벨
        m_PolicyContentsBGSprite    = m_PolicyContentsBGSpriteObj.GetComponent<UISprite>();   // 약관 패널 스프라이트
        m_PolicyCheckTitleLabel     = m_PolicyCheckTitleLabelObj.GetComponent<UILabel>(); // 약관 체크 라벨
        m_PrivacyPanel              = m_PrivacyPanelObj.GetComponent<UIPanel>();       // 정책 활용 스크롤 패널
        m_PrivacyTitleLabel         = m_PrivacyTitleLabelObj.GetComponent<UILabel>();  // 정책 활용 타이틀 라벨
        m_PrivacyContentsLabel      = m_PrivacyContentsLabelObj.GetComponent<UILabel>();   // 정책 활용 라벨
        m_PrivacyContentsBGSprite   = m_PrivacyContentsBGSpriteObj.GetComponent<UISprite>();   // 정책 활용 패널 스프라이트
        m_PrivacyCheckTitleLabel    = m_PrivacyCheckTitleLabelObj.GetComponent<UILabel>(); // 정책 활용 체크 라벨
        m_CloseBtnLabel             = m_CloseBtnLabelObj.GetComponent<UILabel>();// 닫기 버튼 라벨
        // Each scroll panel needs a depth above the popup panel and its own, so policy is one
        // above and privacy two above.
        m_PolicyPanel.depth         = m_ProvisionPopupPanel.depth + 1;
        m_PrivacyPanel.depth        = m_ProvisionPopupPanel.depth + 2;
        // Check boxes exist only when agreement is still required, and Close only when it is not.
        m_PolicyCheckUIObj.SetActive(!m_AlreadyAgree);
        m_PrivacyCheckUIObj.SetActive(!m_AlreadyAgree);
        m_CloseBtnObj.SetActive(m_AlreadyAgree);
    }

    // 스크립트들을 초기화 한다
    private void InitScripts()
    {
        // 버튼 터치 함수 설치
        GL.Inst.InstallButtonMsg(m_PolicyCheckBGSpriteObj, gameObject, "OnPolicyCheckClick");
        // Handlers are installed on the check background sprites, so taps must land there.
        GL.Inst.InstallButtonMsg(m_PrivacyCheckBGSpriteObj, gameObject, "OnPrivacyCheckClick");
        // InstallButtonMsg dispatches by name; renaming these handlers breaks the buttons.
        GL.Inst.InstallButtonMsg( m_CloseBtnObj, gameObject, "OnCloseBtnClick" );
    }

    // 데이터를 설정한다
    private void SetUIData()
    {
        m_PolicyTitleLabel.text     = DM.Inst.ManageData.PolicyTitle;
        m_PolicyContentsLabel.text  = DM.Inst.ManageData.PolicyContents;
        m_PrivacyTitleLabel.text    = DM.Inst.ManageData.PrivacyTitle;
        m_PrivacyContentsLabel.text = DM.Inst.ManageData.PrivacyContents;
        // 약관 라벨에 맞추어, 약관 영역을 늘임
        float fixHeight = m_PolicyContentsLabel.height;
        // Background height follows the label height so the scroll area covers the whole text;
        // width is kept.
        GL.Inst.StretchUIWidget(m_PolicyContentsBGSprite, m_PolicyContentsBGSprite.width, fixHeight);
        // 정책 활용에 맞추어, 정책 활용 영역을 늘임
        fixHeight = m_PrivacyContentsLabel.height;
        GL.Inst.StretchUIWidget(m_PrivacyContentsBGSprite, m_PrivacyContentsBGSprite.width, fixHeight);
        m_PolicyCheckTitleLabel.text        = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Agree);
        m_PrivacyCheckTitleLabel.text       = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Agree);
        m_CloseBtnLabel.text                = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Close);
        // Called once here to show both check marks as unchecked at start.
        SetUpdateUIData();
    }

    /// <summary>
    /// Syncs the check marks with the flags, and completes agreement as soon as both are set.
    /// </summary>
    private void SetUpdateUIData()
    {
        // Agreement completes immediately on the second check, so the user cannot uncheck
        // afterwards.
        m_PolicyCheckFGSpriteObj.SetActive(m_IsPolicyAgreed);
        m_PrivacyCheckFGSpriteObj.SetActive(m_IsPrivacyAgreed);
        if (m_IsPolicyAgreed && m_IsPrivacyAgreed)
        {
            // 버전 갱신
            DM.Inst.ConfigData.SetPolicyVersion(DM.Inst.ManageData.PolicyVersion);
            // The accepted version is stored before closing, so the lobby compares against it next
            // time.
            m_ProvisionPopup.ClosePopup();
        }
    }
    
    /////////////////////////////////////////////////////////
    // 버튼 함수
    /////////////////////////////////////////////////////////

    // 이용 약관 동의
    private void OnPolicyCheckClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
        // Toggles, so a second tap unchecks.
        m_IsPolicyAgreed = !m_IsPolicyAgreed;
        // May close the popup if this makes both boxes checked.
        SetUpdateUIData();
    }

    // 정책 활용 동의
    private void OnPrivacyCheckClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
        m_IsPrivacyAgreed = !m_IsPrivacyAgreed;
        SetUpdateUIData();
    }

    // 닫기 버튼 눌렀을때
    private void OnCloseBtnClick()
    {
        // 버턴 소리 까가강
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
        // Reachable only in the already-agreed mode, since the Close button is hidden otherwise.
        m_ProvisionPopup.ClosePopup();
    }
}//public class ProvisionPopupContentsUI : MonoBehaviour
