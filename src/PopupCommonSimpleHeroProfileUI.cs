using UnityEngine;
using System;

/// <summary>
/// 범용 팝업-공통 영웅 프로필 관련 UI 클래스
/// </summary>
public class PopupCommonSimpleHeroProfileUI : MonoBehaviour
{
	/// <summary>
	/// Background width is the printed label width plus this gap, but never below
	/// LEVEL_BG_MIN_WIDTH.
	/// </summary>
	private const int LEVEL_BG_LABEL_GAP = 14;	// 레벨 BG와 라벨 사이의 갭 (Gap)
	private const int LEVEL_BG_MIN_WIDTH = 40;	// 레벨 BG의 최소 가로 길이

    // Public 변수들은 인스펙터 창에서 셋팅해 준다.	
	public TerritoryData m_TerritoryData;						// 한층 데이터
	public HeroUnitData m_HeroUnitData;							// 영웅 유닛 데이터
	
	private GameObject m_ProfileSpriteObj;						// ProfileSprite
	private GameObject m_HeroLevelUIObj;						// HeroLevelUI
	private GameObject m_HeroLevelLabelObj;						// HeroLevelLabel
	private GameObject m_HeroLevelBGSpriteObj;					// HeroLevelBGSprite
	
	private UISprite m_ProfileSprite;							// 프로필 스프라이트

	private UILabel  m_HeroLevelLabel;							// 영웅 레벨 표시 라벨
	private UISprite m_HeroLevelBGSprite;						// 영웅 레벨 BG Sprite
	
	private UIAtlas  m_HeroProfileAtlas;						// 영웅 프로필용 Atlas	
	private Int32 m_LevelExtendWidth;							// 영웅 프로필 라벨/BG 확장 길이
	private Boolean m_IsLevelUI;								// 레벨 UI가 표시될 것인지 여부 확인 (임시)

	#region public 함수들
	
	/// <summary>
	/// Constructor
	/// </summary>
	public PopupCommonSimpleHeroProfileUI()
	{
	}

	#endregion

	/// <summary>
	/// 컴퍼넌트 시작
	/// </summary>
	void Awake()
	{
		m_LevelExtendWidth = 0;
		m_IsLevelUI        = false;
		
		FindGameObject();
		InitScripts();
		SetUIData();
	}
	
	/// <summary>
	/// GameObject 오브젝트 찾기
	/// </summary>
	private void FindGameObject()
	{
		m_ProfileSpriteObj    = transform.Find("ProfileSprite").gameObject;
		m_ProfileSprite       = m_ProfileSpriteObj.GetComponent<UISprite>();
		
		// 영웅 레벨 UI
		var levelUIObj       = transform.Find("HeroLevelUI");
		// The level UI is optional in the prefab; without it m_IsLevelUI stays false and no level
		// is shown.
		if (levelUIObj != null) 
		{ 
			m_HeroLevelUIObj       = levelUIObj.gameObject;
			m_HeroLevelLabelObj    = m_HeroLevelUIObj.transform.Find("LabelOffset/LevelLabel").gameObject;
			m_HeroLevelBGSpriteObj = m_HeroLevelUIObj.transform.Find("BGSprite").gameObject;
			
			m_IsLevelUI = true;
			m_HeroLevelLabel    = m_HeroLevelLabelObj.GetComponent<UILabel>();
			m_HeroLevelBGSprite = m_HeroLevelBGSpriteObj.GetComponent<UISprite>(); 
			
			m_HeroLevelUIObj.SetActive(true);
		}
	}
	
	/// <summary>
	/// 스크립트 초기화
	/// </summary>
	private void InitScripts()
	{
		// 레이어 임시 조정		
		if (transform.parent != null)
		{
			if (gameObject.layer != transform.parent.gameObject.layer)
			{
				Transform[] findTransforms = gameObject.GetComponentsInChildren<Transform>();
				foreach (Transform findTran in findTransforms)
				{
					findTran.gameObject.layer = transform.parent.gameObject.layer;
				}
			}
		}		
		
		GL.Inst.InstallButtonEvent(m_ProfileSpriteObj, this, "ShowProfilePopup");
		// Both the portrait and the root react to clicks, so a tap anywhere on the widget opens
		// the popup.
		GL.Inst.InstallButtonEvent(gameObject, this, "ShowProfilePopup");
	}
	
	/// <summary>
	/// UI 정보 표시
	/// </summary>
	private void SetUIData()
	{
		if (m_HeroUnitData == null)	
		{
			// A missing hero hides the whole widget instead of showing an empty frame.
			gameObject.SetActive(false);		// 설정 될 수 있는 상황이므로 표시하지 않아야 한다.
			return;
		}
			
		String strSpriteName = m_HeroUnitData.ProfileSpriteName;
		
		m_HeroProfileAtlas = GL.Inst.LoadResMgrHeroProfileAtlas(m_HeroUnitData.ProfileSpriteName);	
		m_ProfileSprite.atlas      = m_HeroProfileAtlas;
		// A name missing from the atlas falls back to the "TransParent" sprite, leaving the slot
		// blank.
		m_ProfileSprite.spriteName = (GL.Inst.HasAtlasSprite(m_HeroProfileAtlas, strSpriteName)) ? strSpriteName : "TransParent";
		// The depth is added to each time SetUIData runs, so it assumes a single call per object.
		m_ProfileSprite.depth 	  += GL.Inst.GetAtlasNumber(m_HeroProfileAtlas);
		
		if (m_IsLevelUI) 
		{
			// The level is read from DM rather than from m_HeroUnitData.
			m_HeroLevelLabel.text = DM.Inst.GetCollectedHeroLevel(m_HeroUnitData.ID).ToString();	// 반영될 특성이 있는 영웅은 캐쉬된 레벨 참조가 필요					
			
			// 영웅 레벨 라벨 BG 스트레치 처리 ------ start------
			Int32 levelLabelWidth = (Int32)m_HeroLevelLabel.printedSize.x;
			// For example a 50 wide label gives max(40, 64) = 64 and an extend of 24.
			Int32 newWidth = Math.Max(LEVEL_BG_MIN_WIDTH, levelLabelWidth + LEVEL_BG_LABEL_GAP);
			m_HeroLevelBGSprite.width = newWidth;
			
			// 위치 조정
			Vector3 pos = m_HeroLevelLabelObj.transform.localPosition;
			m_LevelExtendWidth = newWidth - LEVEL_BG_MIN_WIDTH;
			// Shifts the label right by half the extra width, 12 in the example above, so it stays
			// centred on the wider background.
			pos.x = m_LevelExtendWidth / 2;	// 쿼터뷰의 경우 좌우로 벌어진 좌표계 기준
			m_HeroLevelLabelObj.transform.localPosition = pos;
			// 영웅 레벨 라벨 BG 스트레치 처리 ------ end------
		}	
	}
	
	/// <summary>
	/// 프로필 팝업 보여주기
	/// </summary>
	public void ShowProfilePopup()
	{
		HeroCardProfilePopup heroCardProfilePopup = GL.Inst.PopupMgr.ShowPopup<HeroCardProfilePopup>();
		heroCardProfilePopup.CurrentTerritoryData   = m_TerritoryData;
		heroCardProfilePopup.SelectedHeroUnitData   = m_HeroUnitData;
	}
}
