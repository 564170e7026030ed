using UnityEngine;

// 프리미엄 퀘스트 수락 버튼 눌렀을때
public class PremiumQuestConfirmPopupContentsUI : MonoBehaviour
{
	/// <summary>
	/// Set by the owning popup before Start runs; ClosePopup calls through it, so it must not be
	/// null when a button is pressed.
	/// </summary>
	public PremiumQuestConfirmPopup	m_PremiumQuestConfirmPopup;	// 부모 모듈
    public IShopItemData    m_ShopItemData; // 출력할 데이터
    /// <summary>
    /// Read back by the owner after the popup closes; false unless OK was pressed, since Cancel
    /// also writes false explicitly.
    /// </summary>
    public bool             m_IsOK; // true 면 상품 구매
    private GameObject      m_AnchorMObj;               // 앵커들
    private GameObject      m_TitleLabelObj;            // 타이틀 라벨
    private GameObject      m_PopupUIObj;               // 팝업 UI
    private GameObject      m_ConfirmUIObj;             // 컨펌 UI
    private GameObject      m_ProfileParentObj;         // 팝업 내용물 UI
    private GameObject      m_ProfileUIObj;             // 팝업 내용물 UI
    private GameObject      m_InfoLabelObj;             // 인포 라벨
    private GameObject      m_SubLabelObj;              // 서브라벨
    private GameObject      m_OKBtnObj;                 // OK 버튼
    private GameObject      m_OKBtnLabelObj;            // OK 버튼 라벨
    private GameObject      m_CancelBtnObj;             // Cancel 버튼
    private GameObject      m_CancelBtnLabelObj;        // Cancel 버튼 라벨
    private UILabel             m_TitleLabel;           // 타이틀 라벨
    private UILabel             m_InfoLabel;            // 인포 라벨
    private UILabel             m_SubLabel;             // 서브라벨
    private UILabel             m_OKBtnLabel;           // OK 버튼 라벨
    private UILabel             m_CancelBtnLabel;       // Cancel 버튼 라벨
    private PopupCommonShopItemProfileUI    m_ProfileUI;

    /////////////////////////////////////////////////////////
    //  상속 함수
    /////////////////////////////////////////////////////////

    void Start()
	{
		// Order matters: InitScripts and SetUIData use the objects and labels found here, and Find
		// returning null makes .gameObject throw.
		FindGameObjects ();	// 게임 오브젝트들을 찾는다
		
		InitScripts();		// 스크립트들을 초기화 한다
		
		// 데이터를 설정한다
		SetUIData();
	}
	
	/////////////////////////////////////////////////////////
	//  private 함수
	/////////////////////////////////////////////////////////

	// 게임 오브젝트들을 찾는다
	private void FindGameObjects()
	{
		// 앵커들
		m_AnchorMObj			= transform.Find ("Anchor_MM/Offset/Anchor_M").gameObject;
		// 타이틀 라벨
		m_TitleLabelObj   = m_AnchorMObj.transform.Find( "TitleUI/LabelOffset/TitleLabel" ).gameObject;
		// 팝업 UI
		m_PopupUIObj			= m_AnchorMObj.transform.Find ("PopupUI").gameObject;
		//구입 물품 확인 UI
		m_ConfirmUIObj			= m_PopupUIObj.transform.Find ("ConfirmUI").gameObject;
		// 팝업 내용물 UI
		m_ProfileParentObj		= m_ConfirmUIObj.transform.Find ("ProfileUI").gameObject;
        // 부모 오브젝트 아래에 공통 프로필 UI 오브젝트를 불러온다.
        m_ProfileUIObj          = GL.Inst.LoadCommonShopItemProfileUI(m_ProfileParentObj);
        // 인포 라벨
        m_InfoLabelObj			= m_ConfirmUIObj.transform.Find ("LabelOffset/InfoLabel").gameObject;
        // 서브라벨
        m_SubLabelObj           = m_ConfirmUIObj.transform.Find ("LabelOffset/SubLabel").gameObject;
		// OK 버튼
		m_OKBtnObj				= m_ConfirmUIObj.transform.Find ("ButtonUI/OKBtn").gameObject;
		// OK 버튼 라벨
		m_OKBtnLabelObj			= m_OKBtnObj.transform.Find ("LabelOffset/BtnLabel").gameObject;
		// Cancel 버튼
		m_CancelBtnObj			= m_ConfirmUIObj.transform.Find ("ButtonUI/CancelBtn").gameObject;
		// Cancel 버튼 라벨
		m_CancelBtnLabelObj		= m_CancelBtnObj.transform.Find ("LabelOffset/BtnLabel").gameObject;
        // 타이틀 라벨
        m_TitleLabel        = m_TitleLabelObj.GetComponent<UILabel>();
        // 인포 라벨
        m_InfoLabel         = m_InfoLabelObj.GetComponent<UILabel>();
        // 서브라벨
        m_SubLabel          = m_SubLabelObj.GetComponent<UILabel>();
        // OK 버튼 라벨
        m_OKBtnLabel        = m_OKBtnLabelObj.GetComponent<UILabel>();
        // Cancel 버튼 라벨
        m_CancelBtnLabel    = m_CancelBtnLabelObj.GetComponent<UILabel>();

    }
	
	// 스크립트들을 초기화 한다
	private void InitScripts()
	{
        // The profile object is kept inactive while its component is added and filled, so the
        // component's own startup runs only after m_ShopItemData and the scale are set.
        m_ProfileUIObj.SetActive(false);
        // PopupCommonShopItemProfileUI 스크립트 초기화
        m_ProfileUI = m_ProfileUIObj.AddComponent<PopupCommonShopItemProfileUI>();
        // Copied at Start time, so m_ShopItemData must be assigned before this component's Start
        // runs; later changes do not reach the profile UI.
        m_ProfileUI.m_ShopItemData = m_ShopItemData;
        // 타이틀 라벨 스케일
        m_ProfileUI.m_TitleLabelLocalScale = 0.9f;
        // 프로필 클릭 콜백 없음
        m_ProfileUI.m_ProfileClickCallBack = null;
        // Reactivating here lets the profile UI initialise with the values set above.
        m_ProfileUIObj.SetActive(true);

        // 버튼 터치 함수 설치
        GL.Inst.InstallButtonMsg( m_OKBtnObj, gameObject, "OnOKBtnClick" );
		// InstallButtonMsg routes by method name, so renaming OnOKBtnClick or OnCancelBtnClick
		// silently breaks the buttons.
		GL.Inst.InstallButtonMsg( m_CancelBtnObj, gameObject, "OnCancelBtnClick" );
	}
	
	// 데이터를 설정한다
	private void SetUIData()
	{
        // 타이틀 라벨
        m_TitleLabel.text       = GL.Inst.LocalStringMgr.GetPopupTitle( GLEnum.PopupType.PremiumQuestConfirmPopup ); // 안내
        // 인포 라벨
        m_InfoLabel.text        = GL.Inst.LocalStringMgr.GetMessageString( GLEnum.MessageStringType.PremiumQuestConfirmMessage );
        // 서브라벨
        m_SubLabel.text         = GL.Inst.LocalStringMgr.GetMessageString( GLEnum.MessageStringType.PremiumQuestConfirmMessageConfirm );
        // OK 버튼 라벨
        m_OKBtnLabel.text       = GL.Inst.LocalStringMgr.GetButtonString( GLEnum.ButtonStringType.OK );
        // Cancel 버튼 라벨
        m_CancelBtnLabel.text   = GL.Inst.LocalStringMgr.GetButtonString( GLEnum.ButtonStringType.Cancel );
    }
    
	/////////////////////////////////////////////////////////
	// 버튼 함수
	/////////////////////////////////////////////////////////

	// OK 버튼 눌렀을때
	private void OnOKBtnClick()
	{
		// 버턴 소리 까가강
		GL.Inst.SoundMgr.PlayGlobalSound( GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal );
		
		// 구매 확정
        m_IsOK  = true;

		// 팝업을 닫는다
		ClosePopup();
	}
	
	// 취소 버튼
	private void OnCancelBtnClick()
	{
		// 버턴 소리 까가강
		GL.Inst.SoundMgr.PlayGlobalSound( GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal );

        // Set explicitly so a cancel after an earlier OK still reports no purchase.
        m_IsOK  = false;

        // 팝업을 닫는다
        ClosePopup();
	}
	
	// 팝업을 닫는다
	private void ClosePopup()
	{
		// The owning popup does the actual teardown; this component never destroys itself.
		m_PremiumQuestConfirmPopup.ClosePopup();
	}
}
