using UnityEngine;
using System;

/// <summary>
/// 범용 팝업-공통 보상 아이템 프로필 관련 UI 클래스
/// </summary>
public class PopupCommonRewardItemProfileUI : MonoBehaviour
{
	/// <summary>
	/// Counts above this cap are passed to StringUtil.GetCountString together with the count, so
	/// the label never has to fit more than this value.
	/// </summary>
	private const long MAX_ITEM_COUNT = 9999l;					// 최대 아이템 갯수
	
    // Public 변수들은 인스펙터 창에서 셋팅해 준다.	
	public HeroItemData m_HeroItemData;							// 아이템 데이터
	public Int32        m_ItemCount;							// 아이템 갯수 (디폴트 0은 수량을 표시하지 않는다)
	public Action<HeroItemData> m_ProfileClickCallBack;			// 프로필 클릭 시 호출될 Callback 함수

	// 프로그램상에서 찾아낸 GameObject 오브젝트들을 참조하는 변수들
	protected GameObject m_IconSpriteObj;						// IconSprite
	protected GameObject m_ItemProfileSpriteObj;				// ItemProfileSprite
	protected GameObject m_EnchantLabelObj;						// EnchantLabel
	protected GameObject m_CountLabelObj;						// CountLabel
	
	protected UISprite m_IconSprite;							// 아이템 아이콘
	protected UISprite m_ItemProfileSprite;						// 이템 프로필 스프라이트 (책표지)
	protected UILabel  m_EnchantLabel;							// 강화 레벨 라벨
	protected UILabel  m_CountLabel;							// 누적 갯수 라벨
	
	protected UIAtlas  m_ItemProfileAtlas;						// 이템 프로필용 Atlas
	
	// 아이템 타입 보여주기 옵션 (MasterRaidLobbyUI용)
	private Boolean m_HideItemType;   // 기본값 false

	/// <summary>
	/// Constructor
	/// </summary>
	public PopupCommonRewardItemProfileUI()
	{
		m_HideItemType = false;
		m_ItemCount    = 0;
	}

	/// <summary>
	/// 아이템 타입 여부 표시 함수
	/// </summary>
	public void ShowItemType(Boolean isShow)
	{
		// Stored even before Start runs, so SetUIData still respects a call made earlier; the
		// object is only toggled once it has been found.
		m_HideItemType = !isShow;
		if (m_IconSpriteObj != null)
		{
			m_IconSpriteObj.SetActive(!m_HideItemType);
		}		
	}

	/// <summary>
	/// 컴퍼넌트 시작
	/// </summary>
	void Start()
	{
		// Order matters: the UI references must exist before the click event is installed and
		// before the data is written into them.
		FindGameObject();
		InitScripts();
		SetUIData();
	}

	/// <summary>
	/// GameObject 오브젝트 찾기
	/// </summary>
	protected virtual void FindGameObject()
	{
		m_IconSpriteObj      = transform.Find("IconSprite").gameObject;
		m_ItemProfileSpriteObj = transform.Find("ItemProfileSprite").gameObject;
		m_EnchantLabelObj    = transform.Find("EnchantLabel").gameObject;
		m_CountLabelObj      = transform.Find("CountLabel").gameObject;

		m_IconSprite      = m_IconSpriteObj.GetComponent<UISprite>();
		m_ItemProfileSprite = m_ItemProfileSpriteObj.GetComponent<UISprite>();
		m_EnchantLabel    = m_EnchantLabelObj.GetComponent<UILabel>();
		m_CountLabel      = m_CountLabelObj.GetComponent<UILabel>();
		
		// Hidden until SetUIData decides; it stays hidden when no item data is set.
		m_IconSpriteObj.SetActive(false);
	}
	
	/// <summary>
	/// 스크립트 초기화
	/// </summary>
	protected virtual void InitScripts()
	{
		GL.Inst.InstallButtonEvent(gameObject, this, "OnProfileClick");
	}
	
	/// <summary>
	/// UI 정보 표시
	/// </summary>
	protected virtual void SetUIData()
	{
		// With no item data every widget keeps its prefab state and no atlas is loaded.
		if (m_HeroItemData == null)	
		{
			return;
		}
			
		String strSpriteName = m_HeroItemData.ProfileSpriteName;
		
		m_ItemProfileAtlas = GL.Inst.LoadResMgrItemProfileAtlas();	
		m_ItemProfileSprite.atlas = m_ItemProfileAtlas;
		m_ItemProfileSprite.spriteName = strSpriteName;
		
		// The type icon appears only for equipment, and only when ShowItemType has not hidden it.
		m_IconSpriteObj.SetActive(!m_HideItemType && (m_HeroItemData.ItemCategory == GLEnum.ItemCategory.Equipment));
		m_IconSprite.spriteName = SNConst.GetItemSpriteName(m_HeroItemData.ItemType);
		
		m_EnchantLabel.text = String.Empty;		// 우선 강화 레벨은 비워둠
		// A count of 0 (the default) or 1 shows no number; only 2 or more is printed.
		if (m_ItemCount > 1)
		{
			m_CountLabel.text = StringUtil.GetCountString(PopupCommonRewardItemProfileUI.MAX_ITEM_COUNT, m_ItemCount);
		}
		else
		{
			m_CountLabel.text = String.Empty;		// 갯수는 1이면 보여주지 않는다.
		}
	}
	
	/// <summary>
	/// 프로필 클릭시
	/// </summary>
	private void OnProfileClick()
	{
		// With no callback the click plays no sound either, so a profile without a handler stays
		// silent.
		if (m_ProfileClickCallBack != null) 
		{
			GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
			m_ProfileClickCallBack(m_HeroItemData);
		}
	}
}
