using UnityEngine;
using System;

/// <summary>
/// 범용 팝업-공통 탭 박스 UI 클래스
/// </summary>
[AddComponentMenu("Project/Popup/Common/PopupCommonShiftTabbedFrameUI")]
public class PopupCommonShiftTabbedFrameUI : MonoBehaviour
{
	/// <summary>
	/// The prefab must hold children Btn00 to Btn03; FindGameObjects looks up exactly this many.
	/// </summary>
	private const int TABBUTTON_MAX_COUNT = 4;						// 탭 버튼 최대 갯수
	private const float c_TipOffsetLeft  = 40.0f;					// Tip BG 여백
	private const float c_TipOffsetRight = 115.0f;					// Tip 라벨 여백

	/// <summary>
	/// 초이스 팝업용 탭유아이
	/// 1. 프레임의 콘텐츠 영역이 비교적 커서 탭 컨트롤이 콘텐츠 왼쪽 반을 걸치는 형태
	///    이에 따라 안쪽의 콘텐츠를 시프팅 하기 위한 변수
	/// 2. 닫기 버튼 콜백을 받기위한 델리게이터 
	/// 3. 탭 버튼을 누르면 호출될 상위 Caller object의 Callback 함수
	/// </summary>
	public Single m_TabShiftOffset;						// PopupCommonShiftTabbedFrameUI용 Tab Shift 값
	public Action m_CloseBtnClickCallBack;				// 닫기 버튼 CallBack 함수
	public Action<Int32> m_TabBtnClickCallBack;			// 탭 버튼 클릭 시 호출될 Callback 함수 --> int는 탭 인덱스

	// 탭 그룹 UI
	protected GameObject m_TabUIObj;					// 탭 전체 UI 오브젝트
	private GLStruct.TabButton[] m_TabBtns = null;		// 탭 UI, 최대 4개까지 구성, 실제 데이터만큼 활성화
	protected GameObject m_TabBGSpriteObj;				// 탭 전체 UI의 배경 Sprite 오브젝트
	
	// 팁 UI
	protected GameObject m_TipUIObj;					// 팁 전체 UI 오브젝트
	protected GameObject m_TipMarkSpriteObj;			// 팁마크 스프라이트 오브젝트
	protected GameObject m_TipLabelObj;					// 팁 라벨 오브젝트
	protected GameObject m_TipBGSpriteObj;				// 팁의 배경 Sprite 오브젝트

	// 프레임 마무리 UI
	protected GameObject m_CloseBtnObj;					// 닫기 버튼 오브젝트
	protected GameObject m_FrameBGSpriteObj;			// 프레임 전체적으로 깔리는 BG 오브젝트
	
	// 탭 그룹 UI
	protected UISprite   m_TabBGSprite;					// 탭 전체 UI의 배경 Sprite
	
	// 팁 UI
	protected UILabel    m_TipLabel;					// 팁 라벨 (메세지 라벨)
	protected UISprite   m_TipBGSprite;					// 팁의 배경 Sprite
	
	// 프레임 마무라 UI
	protected UISprite   m_FrameBGSprite;				// 프레임 전체적으로 깔리는 BG		

	// 채크해서 사용해야 하는 변수
	private Vector3 TAB_ENABLED_FONTSCALE  = new Vector3(1.00f, 1.00f, 1.0f);	// 선택된 상태
	private Vector3 TAB_DISABLED_FONTSCALE = new Vector3(0.90f, 0.90f, 1.0f);	// 선택 안 된 상태
	
	// 몇 개의 탭을 활성화할 것인가(데이터에 유동적)
	private Int32 m_ActivatedTabCount;	// 실제 활성화된 탭 갯수
	private Int32 m_ActivatedTabIndex;	// 실제 활성화된 탭 인덱스

	
	/// <summary>
	/// 컴퍼넌트 시작
	/// </summary>
	void Start()
	{
		// Until TabTitles is set, all four tabs count as active for clicks and ActiveTab.
		m_ActivatedTabCount = TABBUTTON_MAX_COUNT;
		m_ActivatedTabIndex = 0;

		FindGameObjects();
		InitScripts();
		DoStretch();
	}

	#region 동적으로 변경되는 속성들의 프로퍼티 정의

	/// <summary>
	/// 동적으로 변경되는 팁 속성
	/// </summary>
	public String Tip
	{
		set { m_TipLabel.text = value; }
	}

	/// <summary>
	/// 팁 오른쪽 공간
	/// </summary>
	public Single TipSpace
	{
		set 
		{
			// Same margin as the label width in DoStretch, reduced further by the given space; for
			// example a 1280 wide screen, shift 200 and space 100 give 1280 - (115 + 200 + 100) =
			// 865.
			GL.Inst.StretchUIWidget(m_TipLabel, GL.Inst.UICameraScreenSize.x - (c_TipOffsetRight + m_TabShiftOffset + value));	// Tip 라벨 우측 여백 감안
		}
	}

	/// <summary>
	/// 팁 활성화 여부
	/// </summary>
	public Boolean ActiveTip
	{
		set { m_TipUIObj.SetActive(value); }
	}
	
	/// <summary>
	/// 팁 컨텐츠 활성화 여부
	/// </summary>
	public Boolean ActiveTipContents
	{
		set 
		{
			m_TipMarkSpriteObj.SetActive(value); 
			m_TipLabelObj.SetActive(value); 
		}
	}

	/// <summary>
	/// 탭 제목 속성, 버튼 갯수에 맞게 동적으로 제목이 설정된다.
	/// </summary>
	public String[] TabTitles
	{
		set 
		{
			// 실제 활성화할 버튼(탭) 수, "TABBUTTON_MAX_COUNT"을 초과할 수 없다.
			m_ActivatedTabCount = Mathf.Min(value.Length, TABBUTTON_MAX_COUNT); 

			for (Int32 i = 0; i < TABBUTTON_MAX_COUNT; i++)
			{
				if (i < m_ActivatedTabCount)
				{
					// 실제 탭 버튼의 이름 설정
					m_TabBtns[i].m_TabBtnLabel.text = value[i];
					m_TabBtns[i].m_TabBtnObj.SetActive(true);
				}
				else
				{
					m_TabBtns[i].m_TabBtnObj.SetActive(false);
				}
			}
		}
	}

	/// <summary>
	/// 활성화된 탭 프로퍼티, 탭 버튼의 SpriteBG, FontScale, FontColor를 각 Enabled, Disabled에 맞게 설정을 함
	/// </summary>
	public Int32 ActiveTab
	{
		set 
		{
			// Only the first m_ActivatedTabCount buttons are restyled; a value out of that range
			// leaves every active tab in the unselected look.
			m_ActivatedTabIndex = value;

			for (Int32 i = 0; i < m_ActivatedTabCount; i++)
			{
				if (i == m_ActivatedTabIndex)
				{
					///1. UIButtonScale 스크립트 비활성화
					m_TabBtns[i].m_TabBtnScale.enabled = false;
					
					///2. 탭바 스프라이트를 활성화된 스프라이트로 설정
					m_TabBtns[i].m_TabBtnBGSprite.spriteName = "TabBtnActive";
					
					///3. Tab Font Outline 효과 설정
					m_TabBtns[i].m_TabBtnLabel.effectStyle = UILabel.Effect.Outline;
					m_TabBtns[i].m_TabBtnLabel.effectColor = CLConst.TABBTN_ENABLEDOUTLINE_COLOR;
					
					///4. Tab 폰트 Color 활성화된 폰트 설정
					m_TabBtns[i].m_TabBtnLabel.color = CLConst.TABBTN_ENABLED_COLOR;
					
					///5. Tab 폰트 Scale 활성화된 설정
					m_TabBtns[i].m_TabBtnLabel.transform.localScale = TAB_ENABLED_FONTSCALE;
				}
				else
				{
					///1. UIButtonScale 스크립트 활성화
					m_TabBtns[i].m_TabBtnScale.enabled = true;
					
					///2. 탭바 스프라이트를 비활성화된 스프라이트로 설정
					m_TabBtns[i].m_TabBtnBGSprite.spriteName = "TabBtnBack";
					
					///3. Tab Font Outline 효과 설정
					m_TabBtns[i].m_TabBtnLabel.effectStyle = UILabel.Effect.Outline;
					m_TabBtns[i].m_TabBtnLabel.effectColor = CLConst.TABBTN_DISABLEDOUTLINE_COLOR;
					
					///4. Tab 폰트 Color 비활성화된 폰트 설정
					m_TabBtns[i].m_TabBtnLabel.color = CLConst.TABBTN_DISABLED_COLOR;
					
					///5. Tab 폰트 Scale 비활성화된 설정
					m_TabBtns[i].m_TabBtnLabel.transform.localScale = TAB_DISABLED_FONTSCALE;
				}
			}
		}
	}
	#endregion
	#region 함수

	/// <summary>
	/// New 마크 활성화 변경하기
	/// </summary>
	public void ActivateNewMark(Int32 tabIndex, Boolean active)
	{
		// A negative index is not rejected here and would fail on the array access.
		if(tabIndex < m_ActivatedTabCount)
		{
			m_TabBtns[tabIndex].m_NewBtnObj.SetActive(active);
		}
	}
	#endregion

	/// <summary>
	/// 오브젝트 찾아내기
	/// </summary>
	private void FindGameObjects()
	{
		m_TabBtns = new GLStruct.TabButton[TABBUTTON_MAX_COUNT];

		Transform findTransform = null;
		
		// 탭 버튼 그룹
		m_TabUIObj = transform.Find("Anchor_TL/Offset/TabUI").gameObject;
		for (Int32 i = 0; i < TABBUTTON_MAX_COUNT; i++)
		{
			findTransform               = transform.Find(string.Format("Anchor_TL/Offset/TabUI/TabButtons/Btn{0:00}", i));
			m_TabBtns[i].m_TabBtnObj    = findTransform.gameObject;
			m_TabBtns[i].m_NewBtnObj    = findTransform.Find("NewMark").gameObject;
			m_TabBtns[i].m_TabBtnScale  = findTransform.GetComponent<UIButtonScale>();
			m_TabBtns[i].m_TabBtnBGSprite = findTransform.Find("BGSprite").GetComponent<UISprite>();
			m_TabBtns[i].m_TabBtnLabel  = findTransform.Find("LabelOffset/BtnLabel").GetComponent<UILabel>();
			m_TabBtns[i].m_NewBtnObj.SetActive(false);	// NewMark 초기화
		}
		
		m_TabBGSpriteObj = transform.Find("Anchor_TL/Offset/TabUI/BGSprite").gameObject;
		
		// 팁 박스 그룹  
		{
			m_TipUIObj = transform.Find("Anchor_TL/Offset/TipUI").gameObject;
			m_TipMarkSpriteObj = transform.Find("Anchor_TL/Offset/TipUI/TipMarkSprite").gameObject;
			m_TipLabelObj = transform.Find("Anchor_TL/Offset/TipUI/LabelOffset/TipLabel").gameObject;				// 라벨 오프셋 게임 오브젝트 오프셋을 맞추어 주기 위해서 까지 찾아낸다.
			m_TipBGSpriteObj = transform.Find("Anchor_TL/Offset/TipUI/BGSprite").gameObject;
		}
		
		// 닫기 버튼
		m_CloseBtnObj = transform.Find("Anchor_TR/Offset/CloseBtn").gameObject;
	
		// 전체 BG
		m_FrameBGSpriteObj = transform.Find("Anchor_TL/Offset/BGSprite").gameObject;	
		
		// 탭 그룹
		m_TabBGSprite = m_TabBGSpriteObj.GetComponent<UISprite>();

		// 팁 박스 그룹
		m_TipLabel    = m_TipLabelObj.GetComponent<UILabel>();
		m_TipBGSprite = m_TipBGSpriteObj.GetComponent<UISprite>();
		
		// 마무리 그룹
		m_FrameBGSprite = m_FrameBGSpriteObj.GetComponent<UISprite>();
		
		// 탭 UI 및 Tip UI 화면 우측으로 Shift
		Vector3 tabUIPos = m_TabUIObj.transform.localPosition;
		// m_TabShiftOffset is read here, once at Start, so it must be set in the inspector or
		// before Start; later changes do not move the tab or tip UI.
		tabUIPos.x       += m_TabShiftOffset;
		m_TabUIObj.transform.localPosition = tabUIPos;
		
		Vector3 tipUIPos = m_TipUIObj.transform.localPosition;
		tipUIPos.x       += m_TabShiftOffset;
		m_TipUIObj.transform.localPosition = tipUIPos;
	}

	/// <summary>
	/// 스크립트 초기화
	/// </summary>
	private void InitScripts()
	{
		// 스크립트 초기화
		DestroyImmediate(GetComponent<UIPanel>());	// 반드시 존재해서는 안됨 UIPanel은 반드시 한 개만 존재해야 함으로
		
		for (Int32 i = 0; i < TABBUTTON_MAX_COUNT; i++)
		{
			// All four buttons send to one handler; OnTabBtnClick tells them apart by the selected
			// object.
			GL.Inst.InstallButtonMsg(m_TabBtns[i].m_TabBtnObj, gameObject, "OnTabBtnClick");
		}
		
		GL.Inst.InstallButtonMsg(m_CloseBtnObj, gameObject, "OnCloseBtnClick");
	}
	
	/// <summary>
	/// Stretch 늘리기
	/// </summary>
	private void DoStretch()
	{
		Single uiSizeWidth = GL.Inst.UICameraScreenSize.x;
		GL.Inst.StretchUIWidget(m_FrameBGSprite, uiSizeWidth);
		// Shifted parts lose the shift from the full width so they still end at the right screen
		// edge; for example 1280 - 200 = 1080 for the tab background.
		GL.Inst.StretchUIWidget(m_TabBGSprite  , uiSizeWidth - m_TabShiftOffset);
		GL.Inst.StretchUIWidget(m_TipBGSprite  , uiSizeWidth - (c_TipOffsetLeft + m_TabShiftOffset));	// Tip 우측 여백 감안
		GL.Inst.StretchUIWidget(m_TipLabel     , uiSizeWidth - (c_TipOffsetRight + m_TabShiftOffset));	// Tip 라벨 여백 감안
	}

	/// <summary>
	/// 탭 버튼 클릭
	/// </summary>
	private void OnTabBtnClick()
	{
		for (Int32 i = 0; i < m_ActivatedTabCount; i++)
		{
			if (UICamera.selectedObject == m_TabBtns[i].m_TabBtnObj)
			{
				// Clicking the tab that is already selected does not call back; the caller must
				// still set ActiveTab itself, since this handler does not change the selection.
				if ((i != m_ActivatedTabIndex) && (m_TabBtnClickCallBack != null))
				{
					m_TabBtnClickCallBack(i);
				}
				break;
			}
		}
	}
	
	/// <summary>
	/// 닫기 버튼 클릭
	/// </summary>
	private void OnCloseBtnClick()
	{
		if (m_CloseBtnClickCallBack != null) 
		{
			m_CloseBtnClickCallBack();
		}
	}

}
