using UnityEngine;
using System;

/// <summary>
/// 범용 팝업-공통 ShopItem 프로필 관련 UI 클래스
/// </summary>
[AddComponentMenu("Project/Popup/Common/PopupCommonShopItemProfileUI")]	
public class PopupCommonShopItemProfileUI : MonoBehaviour
{
    // Public 변수들은 인스펙터 창에서 셋팅해 준다.	
	public IShopItemData m_ShopItemData;						// ShopItem 데이터
	/// <summary>
	/// Used as both x and y scale of the name label; left at 0 the label is scaled to nothing.
	/// </summary>
	public Single m_TitleLabelLocalScale;						// Title 라벨 로컬 Scale	
	public Action<IShopItemData> m_ProfileClickCallBack;		// 프로필 클릭 시 호출될 Callback 함수	
	public String m_EventTypeString;							// 이벤트 타입 스트링
	
	// 프로그램상에서 찾아낸 GameObject 오브젝트들을 참조하는 변수들
	private GameObject m_ProfileSpriteObj;						// ProfileSprite
	private GameObject m_ProfileNameLabelObj;					// ProfileNameLabel
	private GameObject m_RibbonUIObj;							// RibbonUI
	private GameObject m_TypeLabelObj;							// TypeLabel
	
	private UISprite m_ProfileSprite;							// 프로필 스프라이트
	private UILabel  m_ProfileNameLabel;						// 상점 아이템 이름
	private UIAtlas  m_ProfileAtlas;							// 프로필용 Atlas
	private UILabel  m_TypeLabel;								// 이벤트 종류 표시 리본 라벨

	/// <summary>
	/// Adds the profile script to a loaded profile object for the item. The object is kept inactive
	/// while the data is set, so that its Awake sees it.
	/// </summary>
	public static PopupCommonShopItemProfileUI Attach(GameObject profileUIObj, IShopItemData shopItemData)
	{
		profileUIObj.SetActive(false);
		PopupCommonShopItemProfileUI profileUI = profileUIObj.AddComponent<PopupCommonShopItemProfileUI>();
		profileUI.m_ShopItemData = shopItemData;
		profileUI.m_TitleLabelLocalScale = 1f;
		profileUIObj.SetActive(true);
		return profileUI;
	}

	/// <summary>
	/// 이벤트 타입 갱신
	/// </summary>
	/// <param name="ribbonString">Ribbon string</param>
	public void UpdateRibbonUI(String ribbonString)
	{
		m_EventTypeString = ribbonString;
		SetRibbonUI();	// UI 갱신
	}
	
	/// <summary>
	/// 컴퍼넌트 시작
	/// </summary>
	void Awake()
	{
		// Cleared in Awake, so a ribbon string set in the inspector is dropped; only
		// UpdateRibbonUI can show a ribbon.
		m_EventTypeString = null;
		
		// Everything runs in Awake, so m_ShopItemData must already be assigned when the object is
		// created or activated; SetUIData does not check for null.
		FindGameObject();
		InitScripts();
		DoStretch();
		SetUIData();
	}
	
	/// <summary>
	/// GameObject 오브젝트 찾기
	/// </summary>
	private void FindGameObject()
	{		
		m_ProfileSpriteObj      = transform.Find("ProfileSprite").gameObject;
		m_ProfileNameLabelObj   = transform.Find("LabelOffset/NameLabel").gameObject;
		m_RibbonUIObj           = transform.Find("RibbonUI").gameObject;
		m_TypeLabelObj          = m_RibbonUIObj.transform.Find("TypeLabel").gameObject;
		
		m_ProfileSprite = m_ProfileSpriteObj.GetComponent<UISprite>();
		m_ProfileNameLabel = m_ProfileNameLabelObj.GetComponent<UILabel>();
		m_ProfileAtlas = GL.Inst.LoadResMgrShopItemProfileAtlas();
		m_ProfileSprite.atlas = m_ProfileAtlas;

		m_TypeLabel = m_TypeLabelObj.GetComponent<UILabel>();
		
		// 리본 UI 설정
		m_RibbonUIObj.SetActive(false);
	}
	
	/// <summary>
	/// 스크립트 초기화
	/// </summary>
	private void InitScripts()
	{
		// 레이어 임시 조정		
		if (transform.parent != null)
		{
			// Children take the parent's layer so the item is drawn and picked by the same camera
			// as the popup it is placed under.
			if (gameObject.layer != transform.parent.gameObject.layer)
			{
				Transform[] findTransforms = gameObject.GetComponentsInChildren<Transform>();
				foreach (Transform findTran in findTransforms)
				{
					findTran.gameObject.layer = transform.parent.gameObject.layer;
				}
			}
		}		

		DestroyImmediate(GetComponent<UIPanel>());	// 반드시 존재해서는 안됨 UIPanel은 반드시 한 개만 존재해야 함으로
		
		GL.Inst.InstallButtonEvent(m_ProfileSpriteObj, gameObject, "OnProfileClick");
	}

	/// <summary>
	/// DoStretch
	/// </summary>
	private void DoStretch()
	{
		// ProfileNameLabel 폰트 Scale 크게
		m_ProfileNameLabelObj.transform.localScale = new Vector3(m_TitleLabelLocalScale, m_TitleLabelLocalScale, 1.0f);		
		
		GL.Inst.StretchUIWidget(m_ProfileNameLabel, m_ProfileNameLabel.width);
	}
	
	/// <summary>
	/// UI 정보 표시
	/// </summary>
	private void SetUIData()
	{			
		///1. ProfileSprite
		m_ProfileSprite.spriteName = m_ShopItemData.ProfileSprite;
		
		///2. ProfileNameLabel
		m_ProfileNameLabel.text = m_ShopItemData.Name;
		
		///3. 리본 UI
		SetRibbonUI();
	}
		
	/// <summary>
	/// 리본 UI 표시 및 정보 설정
	/// </summary>
	private void SetRibbonUI()
	{
		// A null or empty string hides the ribbon and keeps the old label text.
		if (String.IsNullOrEmpty(m_EventTypeString))
		{
			m_RibbonUIObj.SetActive(false);
		}
		else
		{
			m_TypeLabel.text = m_EventTypeString;
			m_RibbonUIObj.SetActive(true);
		}		
	}
	
	/// <summary>
	/// 프로필 클릭시
	/// </summary>
	private void OnProfileClick()
	{
		if (m_ProfileClickCallBack != null) 
		{
			GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
			m_ProfileClickCallBack(m_ShopItemData);
		}		
	}
}
