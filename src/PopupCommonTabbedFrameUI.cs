using UnityEngine;
using System;

/// <summary>
/// 범용 팝업-공통 탭 프레임 UI 클래스
/// </summary>
[AddComponentMenu("Project/Popup/Common/PopupCommonTabbedFrameUI")]
public class PopupCommonTabbedFrameUI : MonoBehaviour
{
	/// <summary>
	/// The prefab must hold children Btn00 to Btn03; FindGameObjects looks up exactly this many.
	/// </summary>
	private const int TABBUTTON_MAX_COUNT = 4;						// 탭 버튼 최대 갯수

	// 앵커 변경 할 시에 주의
	// 1. 닫기 버튼 콜백을 받기위한 델리게이터 
	// 2. 탭 버튼을 누르면 호출될 상위 Caller object의 Callback 함수
	public Action m_CloseBtnClickCallBack;				// 닫기 버튼 CallBack 함수
	public Action<Int32> m_TabBtnClickCallBack;			// 탭 버튼 클릭 시 호출될 Callback 함수 --> int는 탭 인덱스

	// 탭 그룹 UI
	private GLStruct.TabButton[] m_TabBtns = null;		// 탭 UI, 최대 4개까지 구성, 실제 데이터만큼 활성화
	protected GameObject m_TabBGSpriteObj;				// 탭 전체 UI의 배경 Sprite 오브젝트
	
	// 타이틀 UI
	protected GameObject m_TitleLabelObj;				// 팝업 메인 타이틀 라벨 오브젝트

	// 팁 UI
	protected GameObject m_TipUIObj;					// 팁 전체 UI 오브젝트
	protected GameObject m_TipMarkSpriteObj;			// 팁마크 스프라이트 오브젝트
	protected GameObject m_TipLabelObj;					// 팁 라벨 오브젝트
	protected GameObject m_TipBGSpriteObj;				// 팁의 배경 Sprite 오브젝트

	// 프레임 마무리 UI
	protected GameObject m_CloseBtnObj;					// 닫기 버튼 오브젝트
	protected GameObject m_FrameBGSpriteObj;			// 프레임 전체적으로 깔리는 BG 오브젝트
	
	// 탭 그룹 UI
	protected UISprite m_TabBGSprite;					// 탭 전체 UI의 배경 Sprite

	// 타이틀 UI
	protected UILabel  m_TitleLabel;					// 팝업 메인 타이틀 라벨
	
	// 팁 UI
	protected UILabel  m_TipLabel;						// 팁 라벨 (메세지 라벨)
	protected UISprite m_TipBGSprite;					// 팁의 배경 Sprite
	
	// 프레임 마무라 UI
	protected UISprite m_FrameBGSprite;					// 프레임 전체적으로 깔리는 BG		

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
	/// 동적으로 변경되는 타이틀 속성
	/// </summary>
	public String Title
	{
		set { m_TitleLabel.text = value; }
	}
	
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
			// Same 230 margin as in DoStretch, reduced further by the given space; for example
			// 1280 - (230 + 100) = 950.
			GL.Inst.StretchUIWidget(m_TipLabel, GL.Inst.UICameraScreenSize.x - (230.0f + value));	// Tip 라벨 우측 여백 감안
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
	
	/// <summary>
	/// New 마크된 UISprite 얻어오기
	/// </summary>
	public UISprite GetActivateNewMarkSprite(Int32 tabIndex)
	{
		UISprite retSprite = null;
		// Returns null for a tab past the active count, so callers must check the result.
		if (tabIndex < m_ActivatedTabCount)
		{
			retSprite = m_TabBtns[tabIndex].m_NewBtnObj.GetComponent<UISprite>();			
		}
		
		return retSprite ;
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

		// 타이틀 박스 그룹  
		m_TitleLabelObj = transform.Find("Anchor_TL/Offset/TitleUI/LabelOffset/TitleLabel").gameObject;
		
		// 팁 박스 그룹  
		{
			m_TipUIObj         = transform.Find("Anchor_TL/Offset/TipUI").gameObject;
			m_TipMarkSpriteObj = transform.Find("Anchor_TL/Offset/TipUI/TipMarkSprite").gameObject;
			m_TipLabelObj      = transform.Find("Anchor_TL/Offset/TipUI/LabelOffset/TipLabel").gameObject;
			m_TipBGSpriteObj   = transform.Find("Anchor_TL/Offset/TipUI/BGSprite").gameObject;
		}
		
		// 닫기 버튼
		m_CloseBtnObj = transform.Find("Anchor_TR/Offset/CloseBtn").gameObject;
	
		// 전체 BG
		m_FrameBGSpriteObj = transform.Find("Anchor_TL/Offset/BGSprite").gameObject;	
		
		// 탭 그룹
		m_TabBGSprite   = m_TabBGSpriteObj.GetComponent<UISprite>();

		// 타이틀 박스 그룹
		m_TitleLabel    = m_TitleLabelObj.GetComponent<UILabel>();

		// 팁 박스 그룹
		m_TipLabel      = m_TipLabelObj.GetComponent<UILabel>();
		m_TipBGSprite   = m_TipBGSpriteObj.GetComponent<UISprite>();
		
		// 마무리 그룹
		m_FrameBGSprite = m_FrameBGSpriteObj.GetComponent<UISprite>();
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
		// Widths follow the UI camera width read at Start; a screen size change later is not
		// applied.
		GL.Inst.StretchUIWidget(m_FrameBGSprite, GL.Inst.UICameraScreenSize.x);	
		GL.Inst.StretchUIWidget(m_TipBGSprite  , GL.Inst.UICameraScreenSize.x - 40.0f);			// Tip BG 우측 여백 감안
		GL.Inst.StretchUIWidget(m_TabBGSprite  , GL.Inst.UICameraScreenSize.x);
		GL.Inst.StretchUIWidget(m_TipLabel     , GL.Inst.UICameraScreenSize.x - 230.0f);		// Tip 라벨 여백 감안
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
