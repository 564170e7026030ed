using UnityEngine;
using System;

/// <summary>
/// Daily login reward popup. It uses its own event frame instead of the common frame and runs
/// follow-up checks when it is destroyed.
/// </summary>
public class RollBookPopup : ScalablePopupBase 
{
	//======================================================
	// 상수 선언부, Enum
	//======================================================
	private const float DEFAULT_POPUP_WIDTH = 780F;							// 팝업 창 가로 사이즈
	/// <summary>
	/// Passed to EventRootFrameUI in InitScripts and not to the base size fields.
	/// </summary>
	private const float DEFAULT_POPUP_HEIGHT = 530F;						// 팝업 창 세로 사이즈
	/// <summary>
	/// Used as an absolute local Y for both the frame and the contents, so they stay aligned.
	/// </summary>
	private const int CONTENTS_Y_OFFSET = 10;								// 컨텐츠 UI부 세로 위치 오프셋

	//======================================================
	// 클래스 선언부
	//======================================================
		


	//======================================================
	// 프로퍼티, 맴버변수 선언부
	//======================================================
	// 컨텐츠 UI부(RollBook)
	private GameObject m_CommonFrameUIObj;									// 공통 프레임 UI부 오브젝트
	private EventRootFrameUI m_CommonFrameUI;								// 공통 프레임 UI부 스크립트
	private GameObject m_ContentsUIObj;										// 컨텐츠 UI부 오브젝트
	private RollBookPopupContentsUI m_ContentsUI;							// 컨텐츠 UI부 스크립트
	/// <summary>
	/// Must be set by the caller before InitScripts runs, or the contents script receives null.
	/// </summary>
	public LoginEventData m_LoginEventData;							        // 로그인 이벤트 데이터

    /// <summary>
    /// When true, the coffee ad check runs on destroy.
    /// </summary>
    public bool m_OpenCoffeeAD;                                             // 커피 광고창 팝업 여부
    /// <summary>
    /// When true, the subscription reward check runs on destroy.
    /// </summary>
    public bool m_IsGetReward;                                              // 보상 획득 여부

    //======================================================
    // 생성자, 소멸자 선언부
    //======================================================
    public RollBookPopup()
	{

        m_OpenCoffeeAD = false;
        m_IsGetReward = false;
	}
	


	// 팝업창 로드
	public override void LoadPopup()
	{
		base.LoadPopup();
	}



	// 초기화 작업을 한 번 더 해줄 필요가 있는 경우 여기서 처리(게임 오브젝트 복사 한 직후 호출 됨)
	public override void LateLoadPopup()
	{
		// 공통 프레임의 Y 위치 변경
		GameObject commonFrameAnchor = m_CommonFrameUIObj.transform.Find("Anchor_MM/Offset").gameObject;
		// Only Y is replaced; the prefab's X and Z are kept.
		Vector3 commonFrameAnchorPos = commonFrameAnchor.transform.localPosition;
		commonFrameAnchorPos.y = CONTENTS_Y_OFFSET;
		commonFrameAnchor.transform.localPosition = commonFrameAnchorPos;
		
		// 컨텐츠의 Y 위치 변경
		GameObject contentsAnchor = m_PopupPanelObj.transform.Find("ContentsUI/Anchor_MM/Offset").gameObject;
		// Uses the same offset as the frame so the contents stay lined up with it.
		Vector3 contentsAnchorPos = contentsAnchor.transform.localPosition;
		contentsAnchorPos.y = CONTENTS_Y_OFFSET;
		contentsAnchor.transform.localPosition = contentsAnchorPos;

		// Positions are adjusted before the base late-load runs.
		base.LateLoadPopup();
	}
	

	
	// 팝업창 파괴
	public override void DestroyPopup()
	{
		// Checks run before base.DestroyPopup so the popup data is still intact when they run. The
		// two checks are independent, so both can run.
		if (m_OpenCoffeeAD == true)
        {
            DM.Inst.UserInfoData.CheckCoffeeADPopup();
        }

        // 구독자 보상 여부 확인
        if (m_IsGetReward == true)
        {
            DM.Inst.UserInfoData.CheckSubscriptionItem();
        }

        // Destroyed last, after the follow-up checks.
        base.DestroyPopup();
    }



	//======================================================
	// private 함수
	//======================================================	
	// 팝업창 안의 게임 오브젝트 참조
	protected override void FindGameObjects()
	{
		// 팝업창 루트 게임 오브젝트(팝업창 게임 오브젝트 생성)
		m_PopupRootObj = Instantiate(Resources.Load("Prefabs/Popup/RollBookPopup")) as GameObject;
		// Parent set before the frame is added, so the panel lookup below finds it in this
		// hierarchy.
		m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;

        
        // 팝업창 패널 게임 오브젝트
        m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;
		


        // 공통 이벤트 프레임 UI부(팝업창 패널 오브젝트 하위로 설정)
        m_CommonFrameUIObj = Instantiate(Resources.Load("Prefabs/Popup/Common/EventRootFrameUI")) as GameObject;
        // The event frame becomes a child of the panel and moves and scales with it.
        m_CommonFrameUIObj.transform.parent = m_PopupPanelObj.transform;
        // Z is set to 0 so the frame sits at the panel's depth origin.
        SetObjectZPos(m_CommonFrameUIObj, 0F);

        // 컨텐츠 UI부(팝업창 패널 오브젝트 하위)
        m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;
		


		// Base runs after every object field is assigned.
		base.FindGameObjects();
	}
	

	// 각종 스크립트 init
	protected override void InitScripts()
	{
		// 공통 프레임 UI부 스크립트
		// 팝업창 크기 데이터 셋팅
		m_CommonFrameUI = m_CommonFrameUIObj.AddComponent<EventRootFrameUI>();
		m_CommonFrameUI.m_PopupWidth = DEFAULT_POPUP_WIDTH;
		m_CommonFrameUI.m_PopupHeight = DEFAULT_POPUP_HEIGHT;
		// The frame's close button is hidden; the popup closes from the background or this class's
		// own close handler.
		m_CommonFrameUI.m_IsHideCloseBtn = true;
		
		
		// 컨텐츠 UI부 스크립트
		m_ContentsUI = m_ContentsUIObj.AddComponent<RollBookPopupContentsUI>();

		m_ContentsUI.m_RollBookPopup = this;
		m_ContentsUI.m_RollBookMainPanel = m_PopupPanel;
		// Copies the reference as it is at this moment, so m_LoginEventData must be assigned
		// before the popup loads.
		m_ContentsUI.m_LoginEventData = m_LoginEventData;

		base.InitScripts();
	}
	

	// 배경 클릭 시 자동으로 팝업창을 숨김. 특별한 이유가 없는 한 팝업창을 숨길 시점은 이 함수가 호출 되었을 때다.
	protected override void OnBGClick()
	{
		// A background tap only hides the popup, without the click sound.
		HidePopup();
	}
	

	// 닫기 버튼
	private void OnCloseBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		HidePopup();
	}
}
