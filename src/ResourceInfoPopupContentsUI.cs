using UnityEngine;
using System;


/// <summary>
/// Contents part of ResourceInfoPopup: finds its labels, fills the text once, then refreshes the
/// counts every second.
/// </summary>
[AddComponentMenu("Project/Popup/ResourceInfoPopup/ResourceInfoPopupContentsUI")]
public class ResourceInfoPopupContentsUI : MonoBehaviour 
{
	//======================================================
	// 상수 선언부, Enum
	//======================================================
	private const long COUNT_MAX = 9999999999;						// 비축량/생산량 최대 값
	/// <summary>
	/// Special resources and hourly rates use a smaller cap than stock and storage, so their labels
	/// stay narrower.
	/// </summary>
	private const long COUNT_MAX_SPECIAL = 999999;					// 특수 재화
	private const long COUNT_MAX_PERHOUR = 999999;                  // 시간당 최대 값
	//======================================================
	// 클래스 선언부
	//======================================================
		


	//======================================================
	// 프로퍼티, 맴버변수 선언부
	//======================================================
	public ResourceInfoPopup m_ResourceInfoPopup;					// 리소스 아이템 정보 팝업
	/// <summary>
	/// Set by ResourceInfoPopup.InitScripts before Start; every refresh reads from it.
	/// </summary>
	public TerritoryData m_TerritoryData;
	public float m_PopupWidth;										// 팝업 창 가로 사이즈
	public float m_PopupHeight;										// 팝업 창 세로 사이즈


	// Anchor M 오브젝트
	private GameObject m_AnchorMObj;

	// 타이틀 라벨들
	private GameObject m_ResTitleLabelObj;							// 일반 자원
	private GameObject m_TitleResLabelObj;							// 보유량 라벨
	private GameObject m_TitleWareLabelObj;							// 저장량 라벨
	private GameObject m_TitleHourLabelObj;							// 시간 당 라벨

	// 골드
	private GameObject m_GoldUIObj;
	private GameObject m_GoldNameLabelObj;							// 골드 이름 라벨
	private GameObject m_GoldResLabelObj;							// 골드 보유량 라벨
	private GameObject m_GoldWareLabelObj;							// 골드 저장량 라벨
	private GameObject m_GoldHourLabelObj;							// 골드 시간 당 라벨
	private GameObject m_GoldUpBtnObj;								// 골드 증산 버튼
	
	private GameObject m_GoldUpBtnLabelObj;							// 골드 증산 버튼 라벨
	
	// 식량
	private GameObject m_FoodUIObj;
	private GameObject m_FoodNameLabelObj;							// 식량 이름 라벨
	private GameObject m_FoodResLabelObj;							// 식량 보유량 라벨
	private GameObject m_FoodWareLabelObj;							// 식량 저장량 라벨
	private GameObject m_FoodHourLabelObj;							// 식량 시간 당 라벨
	private GameObject m_FoodUpBtnObj;								// 식량 증산 버튼
	
	private GameObject m_FoodUpBtnLabelObj;							// 식량 증산 버튼 라벨
	
	// 목재
	private GameObject m_WoodUIObj;
	private GameObject m_WoodNameLabelObj;							// 목재 이름 라벨
	private GameObject m_WoodResLabelObj;							// 목재 보유량 라벨
	private GameObject m_WoodWareLabelObj;							// 목재 저장량 라벨
	private GameObject m_WoodHourLabelObj;							// 목재 시간 당 라벨
	private GameObject m_WoodUpBtnObj;								// 목재 증산 버튼
	
	private GameObject m_WoodUpBtnLabelObj;							// 목재 증산 버튼 라벨
	
	// 철
	private GameObject m_IronUIObj;
	private GameObject m_IronNameLabelObj;							// 철 이름 라벨
	private GameObject m_IronResLabelObj;							// 철 보유량 라벨
	private GameObject m_IronWareLabelObj;							// 철 저장량 라벨
	private GameObject m_IronHourLabelObj;							// 철 시간 당 라벨
	private GameObject m_IronUpBtnObj;								// 철 증산 버튼
	
	private GameObject m_IronUpBtnLabelObj;							// 철 증산 버튼 라벨


	// 특수 자원 타이틀 라벨
	private GameObject m_SpecialUIObj;
	private GameObject m_SpecialTitleLabelObj;						// 특수 자원 라인 라벨

	// 화
	private GameObject m_FireUIObj;
	private GameObject m_FireNameLabelObj;							// 화 이름 라벨
	private GameObject m_FireResLabelObj;							// 화 보유량 라벨
	
	// 빛
	private GameObject m_LightUIObj;
	private GameObject m_LightNameLabelObj;							// 빛 이름 라벨
	private GameObject m_LightResLabelObj;							// 빛 보유량 라벨
	
	// 바람
	private GameObject m_WindUIObj;
	private GameObject m_WindNameLabelObj;							// 바람 이름 라벨
	private GameObject m_WindResLabelObj;							// 바람 보유량 라벨
	
	// 땅
	private GameObject m_EarthUIObj;
	private GameObject m_EarthNameLabelObj;							// 땅 이름 라벨
	private GameObject m_EarthResLabelObj;							// 땅 보유량 라벨
	
	// 물
	private GameObject m_WaterUIObj;
	private GameObject m_WaterNameLabelObj;							// 물 이름 라벨
	private GameObject m_WaterResLabelObj;							// 물 보유량 라벨



	// dynamic_cast
	// 타이틀 라벨들
	private UILabel m_ResTitleLabel;								// 일반 자원
	private UILabel m_TitleResLabel;								// 보유량 라벨
	private UILabel m_TitleWareLabel;								// 저장량 라벨
	private UILabel m_TitleHourLabel;								// 시간 당 라벨
	
	// 골드
	private UILabel m_GoldNameLabel;								// 골드 이름 라벨
	private UILabel m_GoldResLabel;									// 골드 보유량 라벨
	private UILabel m_GoldWareLabel;								// 골드 저장량 라벨
	private UILabel m_GoldHourLabel;								// 골드 시간 당 라벨
	
	private UILabel m_GoldUpBtnLabel;								// 골드 증산 버튼 라벨
	
	// 식량
	private UILabel m_FoodNameLabel;								// 식량 이름 라벨
	private UILabel m_FoodResLabel;									// 식량 보유량 라벨
	private UILabel m_FoodWareLabel;								// 식량 저장량 라벨
	private UILabel m_FoodHourLabel;								// 식량 시간 당 라벨
	
	private UILabel m_FoodUpBtnLabel;								// 식량 증산 버튼 라벨
	
	// 목재
	private UILabel m_WoodNameLabel;								// 목재 이름 라벨
	private UILabel m_WoodResLabel;									// 목재 보유량 라벨
	private UILabel m_WoodWareLabel;								// 목재 저장량 라벨
	private UILabel m_WoodHourLabel;								// 목재 시간 당 라벨
	
	private UILabel m_WoodUpBtnLabel;								// 목재 증산 버튼 라벨
	
	// 철
	private UILabel m_IronNameLabel;								// 철 이름 라벨
	private UILabel m_IronResLabel;									// 철 보유량 라벨
	private UILabel m_IronWareLabel;								// 철 저장량 라벨
	private UILabel m_IronHourLabel;								// 철 시간 당 라벨
	
	private UILabel m_IronUpBtnLabel;								// 철 증산 버튼 라벨
	
	
	// 특수 자원 타이틀 라벨
	private UILabel m_SpecialTitleLabel;							// 특수 자원 라인 라벨
	
	// 화
	private UILabel m_FireNameLabel;								// 화 이름 라벨
	private UILabel m_FireResLabel;									// 화 보유량 라벨

	// 빛
	private UILabel m_LightNameLabel;								// 빛 이름 라벨
	private UILabel m_LightResLabel;								// 빛 보유량 라벨

	// 바람
	private UILabel m_WindNameLabel;								// 바람 이름 라벨
	private UILabel m_WindResLabel;									// 바람 보유량 라벨

	// 땅
	private UILabel m_EarthNameLabel;								// 땅 이름 라벨
	private UILabel m_EarthResLabel;								// 땅 보유량 라벨

	// 물
	private UILabel m_WaterNameLabel;								// 물 이름 라벨
	private UILabel m_WaterResLabel;								// 물 보유량 라벨



	//======================================================
	// 이벤트 함수(Awake(), Start(), Update() 등)
	//======================================================
	// Use this for initialization
	private void Start () 
	{
		// 게임 오브젝트 찾음. FindGameObject 함수 호출
		FindGameObjects();
		
		// 각종 스크립트 셋팅. InitScripts 함수 호출
		InitScripts();

		// UI 데이터 셋팅. SetUIData 함수 호출
		SetUIData();
	}



	//======================================================
	// private 함수
	//======================================================
	// 게임 오브젝트 찾음
	private void FindGameObjects()
	{
		// Anchor M
		m_AnchorMObj = transform.Find("Anchor_MM/Offset/Anchor_M").gameObject;

		// 타이틀 라벨들
		m_ResTitleLabelObj = m_AnchorMObj.transform.Find("InfoUI/TitleUI/TitleLabel").gameObject;
		// All lookups below assume this prefab layout; renaming a child in the prefab breaks the
		// popup with a null reference at Start.
		m_TitleResLabelObj = m_AnchorMObj.transform.Find("InfoUI/LabelOffset/TitleResLabel").gameObject;
		m_TitleWareLabelObj = m_AnchorMObj.transform.Find("InfoUI/LabelOffset/TitleWareLabel").gameObject;
		m_TitleHourLabelObj = m_AnchorMObj.transform.Find("InfoUI/LabelOffset/TitleHourLabel").gameObject;

		
		// 골드
		m_GoldUIObj					= m_AnchorMObj.transform.Find("InfoUI/GoldUI").gameObject;
		// The four basic resources share one row layout, so the same child paths repeat under each
		// row object.
		m_GoldNameLabelObj			= m_GoldUIObj.transform.Find("LabelOffset/NameLabel").gameObject;
		m_GoldResLabelObj			= m_GoldUIObj.transform.Find("LabelOffset/ResLabel").gameObject;
		m_GoldWareLabelObj			= m_GoldUIObj.transform.Find("LabelOffset/WareLabel").gameObject;
		m_GoldHourLabelObj			= m_GoldUIObj.transform.Find("LabelOffset/HourLabel").gameObject;
		m_GoldUpBtnObj				= m_GoldUIObj.transform.Find("UpBtn").gameObject;
		
		m_GoldUpBtnLabelObj			= m_GoldUpBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		
		// 식량
		m_FoodUIObj					= m_AnchorMObj.transform.Find("InfoUI/FoodUI").gameObject;
		m_FoodNameLabelObj			= m_FoodUIObj.transform.Find("LabelOffset/NameLabel").gameObject;
		m_FoodResLabelObj			= m_FoodUIObj.transform.Find("LabelOffset/ResLabel").gameObject;
		m_FoodWareLabelObj			= m_FoodUIObj.transform.Find("LabelOffset/WareLabel").gameObject;
		m_FoodHourLabelObj			= m_FoodUIObj.transform.Find("LabelOffset/HourLabel").gameObject;
		m_FoodUpBtnObj				= m_FoodUIObj.transform.Find("UpBtn").gameObject;
		
		m_FoodUpBtnLabelObj			= m_FoodUpBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		
		// 목재
		m_WoodUIObj					= m_AnchorMObj.transform.Find("InfoUI/WoodUI").gameObject;
		m_WoodNameLabelObj			= m_WoodUIObj.transform.Find("LabelOffset/NameLabel").gameObject;
		m_WoodResLabelObj			= m_WoodUIObj.transform.Find("LabelOffset/ResLabel").gameObject;
		m_WoodWareLabelObj			= m_WoodUIObj.transform.Find("LabelOffset/WareLabel").gameObject;
		m_WoodHourLabelObj			= m_WoodUIObj.transform.Find("LabelOffset/HourLabel").gameObject;
		m_WoodUpBtnObj				= m_WoodUIObj.transform.Find("UpBtn").gameObject;
		
		m_WoodUpBtnLabelObj			= m_WoodUpBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		
		// 철
		m_IronUIObj					= m_AnchorMObj.transform.Find("InfoUI/IronUI").gameObject;
		m_IronNameLabelObj			= m_IronUIObj.transform.Find("LabelOffset/NameLabel").gameObject;
		m_IronResLabelObj			= m_IronUIObj.transform.Find("LabelOffset/ResLabel").gameObject;
		m_IronWareLabelObj			= m_IronUIObj.transform.Find("LabelOffset/WareLabel").gameObject;
		m_IronHourLabelObj			= m_IronUIObj.transform.Find("LabelOffset/HourLabel").gameObject;
		m_IronUpBtnObj				= m_IronUIObj.transform.Find("UpBtn").gameObject;
		
		m_IronUpBtnLabelObj			= m_IronUpBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		

		// 특수 자원 타이틀 라벨
		m_SpecialUIObj = m_AnchorMObj.transform.Find("SpecialUI").gameObject;
		m_SpecialTitleLabelObj = m_SpecialUIObj.transform.Find("TitleUI/TitleLabel").gameObject;
		
		// 화
		m_FireUIObj					= m_SpecialUIObj.transform.Find("Fire").gameObject;
		// Special resource rows have no LabelOffset level and no storage, hourly or button labels.
		m_FireNameLabelObj			= m_FireUIObj.transform.Find("NameLabel").gameObject;
		m_FireResLabelObj			= m_FireUIObj.transform.Find("ResLabel").gameObject;
		
		// 빛
		m_LightUIObj				= m_SpecialUIObj.transform.Find("Light").gameObject;
		m_LightNameLabelObj			= m_LightUIObj.transform.Find("NameLabel").gameObject;
		m_LightResLabelObj			= m_LightUIObj.transform.Find("ResLabel").gameObject;
		
		// 바람
		m_WindUIObj					= m_SpecialUIObj.transform.Find("Wind").gameObject;
		m_WindNameLabelObj			= m_WindUIObj.transform.Find("NameLabel").gameObject;
		m_WindResLabelObj			= m_WindUIObj.transform.Find("ResLabel").gameObject;
		
		// 땅
		m_EarthUIObj				= m_SpecialUIObj.transform.Find("Earth").gameObject;
		m_EarthNameLabelObj			= m_EarthUIObj.transform.Find("NameLabel").gameObject;
		m_EarthResLabelObj			= m_EarthUIObj.transform.Find("ResLabel").gameObject;
		
		// 물
		m_WaterUIObj				= m_SpecialUIObj.transform.Find("Water").gameObject;
		m_WaterNameLabelObj			= m_WaterUIObj.transform.Find("NameLabel").gameObject;
		m_WaterResLabelObj			= m_WaterUIObj.transform.Find("ResLabel").gameObject;



		// dynamic_cast
		// 타이틀 라벨들
		m_ResTitleLabel			= m_ResTitleLabelObj.GetComponent<UILabel>();
		// Every label object must carry a UILabel; a missing component leaves the field null and
		// the text assignments throw.
		m_TitleResLabel			= m_TitleResLabelObj.GetComponent<UILabel>();
		m_TitleWareLabel		= m_TitleWareLabelObj.GetComponent<UILabel>();
		m_TitleHourLabel		= m_TitleHourLabelObj.GetComponent<UILabel>();
		
		// 골드
		m_GoldNameLabel			= m_GoldNameLabelObj.GetComponent<UILabel>();
		m_GoldResLabel			= m_GoldResLabelObj.GetComponent<UILabel>();
		m_GoldWareLabel			= m_GoldWareLabelObj.GetComponent<UILabel>();
		m_GoldHourLabel			= m_GoldHourLabelObj.GetComponent<UILabel>();
		
		m_GoldUpBtnLabel		= m_GoldUpBtnLabelObj.GetComponent<UILabel>();
		
		// 식량
		m_FoodNameLabel			= m_FoodNameLabelObj.GetComponent<UILabel>();
		m_FoodResLabel			= m_FoodResLabelObj.GetComponent<UILabel>();
		m_FoodWareLabel			= m_FoodWareLabelObj.GetComponent<UILabel>();
		m_FoodHourLabel			= m_FoodHourLabelObj.GetComponent<UILabel>();
		
		m_FoodUpBtnLabel		= m_FoodUpBtnLabelObj.GetComponent<UILabel>();
		
		// 목재
		m_WoodNameLabel			= m_WoodNameLabelObj.GetComponent<UILabel>();
		m_WoodResLabel			= m_WoodResLabelObj.GetComponent<UILabel>();
		m_WoodWareLabel			= m_WoodWareLabelObj.GetComponent<UILabel>();
		m_WoodHourLabel			= m_WoodHourLabelObj.GetComponent<UILabel>();
		
		m_WoodUpBtnLabel		= m_WoodUpBtnLabelObj.GetComponent<UILabel>();
		
		// 철
		m_IronNameLabel			= m_IronNameLabelObj.GetComponent<UILabel>();
		m_IronResLabel			= m_IronResLabelObj.GetComponent<UILabel>();
		m_IronWareLabel			= m_IronWareLabelObj.GetComponent<UILabel>();
		m_IronHourLabel			= m_IronHourLabelObj.GetComponent<UILabel>();
		
		m_IronUpBtnLabel		= m_IronUpBtnLabelObj.GetComponent<UILabel>();
		
		
		// 특수 자원 타이틀 라벨
		m_SpecialTitleLabel = m_SpecialTitleLabelObj.GetComponent<UILabel>();

		// 화
		m_FireNameLabel			= m_FireNameLabelObj.GetComponent<UILabel>();
		m_FireResLabel			= m_FireResLabelObj.GetComponent<UILabel>();
		
		// 빛
		m_LightNameLabel		= m_LightNameLabelObj.GetComponent<UILabel>();
		m_LightResLabel			= m_LightResLabelObj.GetComponent<UILabel>();
		
		// 바람
		m_WindNameLabel			= m_WindNameLabelObj.GetComponent<UILabel>();
		m_WindResLabel			= m_WindResLabelObj.GetComponent<UILabel>();
		
		// 땅
		m_EarthNameLabel		= m_EarthNameLabelObj.GetComponent<UILabel>();
		m_EarthResLabel			= m_EarthResLabelObj.GetComponent<UILabel>();
		
		// 물
		m_WaterNameLabel		= m_WaterNameLabelObj.GetComponent<UILabel>();
		m_WaterResLabel			= m_WaterResLabelObj.GetComponent<UILabel>();
	}



	// 각종 스크립트 셋팅
	private void InitScripts()
	{
		// Refreshes the counts once per second. Time scale is not ignored, so a paused time scale
		// also pauses the refresh.
		SimpleTimer simpleTimer = gameObject.AddComponent<SimpleTimer>();
		simpleTimer.m_Interval = 1F;
		simpleTimer.m_IgnoreTimeScale = false;
		// The callback is the refresh only; localized titles and names are set once in SetUIData.
		simpleTimer.m_CallBack = SetUpdateUIData;


		// 이벤트 등록
        GL.Inst.InstallButtonMsg(m_GoldUpBtnObj, gameObject, "OnResourceBtnClick"); ;
        // All four buttons send the same message, so every resource leads to the same market
        // popup.
        GL.Inst.InstallButtonMsg(m_FoodUpBtnObj, gameObject, "OnResourceBtnClick"); ;
        GL.Inst.InstallButtonMsg(m_WoodUpBtnObj, gameObject, "OnResourceBtnClick"); ;
        GL.Inst.InstallButtonMsg(m_IronUpBtnObj, gameObject, "OnResourceBtnClick"); ;
	}



	// UI 데이터 셋팅
	private void SetUIData()
	{
		// 타이틀 라벨들
		m_ResTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.NormalRes);

		// 특수 자원 타이틀 라벨
		m_SpecialTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.SpecialRes);

		// Static localized text, written once at Start.
		m_TitleResLabel.text		= GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ResAmount);
		m_TitleWareLabel.text		= GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ResWarehouse);
		m_TitleHourLabel.text		= GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ResPerHour);

		// 자원 증산
        m_GoldUpBtnLabel.text		= GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ResIncrease);
        // The four buttons share one "increase" string.
        m_FoodUpBtnLabel.text		= GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ResIncrease);
        m_WoodUpBtnLabel.text		= GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ResIncrease);
        m_IronUpBtnLabel.text		= GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ResIncrease);
		
		// 자원 이름
		m_GoldNameLabel.text		= GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ResGold);
		m_FoodNameLabel.text		= GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ResFood);
		m_WoodNameLabel.text		= GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ResWood);
		m_IronNameLabel.text		= GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ResIron);

		m_FireNameLabel.text		= GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ResFire);
		m_LightNameLabel.text		= GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ResLight);
		m_WindNameLabel.text		= GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ResWind);
		m_EarthNameLabel.text		= GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ResEarth);
		m_WaterNameLabel.text		= GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ResWater);

		// Fills the counts right away instead of leaving them blank until the first timer tick a
		// second later.
		SetUpdateUIData();
	}



	/// <summary>
	/// Refreshes stock, storage and hourly output for each basic resource, then the special
	/// resources.
	/// </summary>
	private void SetUpdateUIData()
	{
		// Fetched once per refresh and added after each hourly value.
		string resPerHourMark = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ResPerHourMark);

		m_GoldResLabel.text		= StringUtil.GetCountString(COUNT_MAX, m_TerritoryData.UIGoldCount);
		// All four resources show the same shared storage value, UIResStorageCount.
		m_GoldWareLabel.text	= StringUtil.GetCountString(COUNT_MAX, m_TerritoryData.UIResStorageCount);
        // Hourly values use COUNT_MAX_PERHOUR, not COUNT_MAX, so the caps differ from the stock
        // column.
        m_GoldHourLabel.text    = StringUtil.GetCountString(COUNT_MAX_PERHOUR, m_TerritoryData.UIGoldCountPerHour) + resPerHourMark;
		

		m_FoodResLabel.text		= StringUtil.GetCountString(COUNT_MAX, m_TerritoryData.UIFoodCount);
		m_FoodWareLabel.text	= StringUtil.GetCountString(COUNT_MAX, m_TerritoryData.UIResStorageCount);
        m_FoodHourLabel.text    = StringUtil.GetCountString(COUNT_MAX_PERHOUR, m_TerritoryData.UIFoodCountPerHour) + resPerHourMark;
		

		m_WoodResLabel.text		= StringUtil.GetCountString(COUNT_MAX, m_TerritoryData.UIWoodCount);
		m_WoodWareLabel.text	= StringUtil.GetCountString(COUNT_MAX, m_TerritoryData.UIResStorageCount);
        m_WoodHourLabel.text    = StringUtil.GetCountString(COUNT_MAX_PERHOUR, m_TerritoryData.UIWoodCountPerHour) + resPerHourMark;
		

		m_IronResLabel.text		= StringUtil.GetCountString(COUNT_MAX, m_TerritoryData.UIIronCount);
		m_IronWareLabel.text	= StringUtil.GetCountString(COUNT_MAX, m_TerritoryData.UIResStorageCount);
        m_IronHourLabel.text    = StringUtil.GetCountString(COUNT_MAX_PERHOUR, m_TerritoryData.UIIronCountPerHour) + resPerHourMark;
		

		// Special resources update on the same one-second tick.
		SetUpdateSpecialUIData();
	}



	// 고정 특수 자원들 UI 셋팅
	private void SetUpdateSpecialUIData()
	{
		// Special counts come from the user data held by the territory, not from territory-level
		// fields.
		m_FireResLabel.text = StringUtil.GetCountString(COUNT_MAX_SPECIAL, m_TerritoryData.UserInfoData.FireCount);
		m_LightResLabel.text = StringUtil.GetCountString(COUNT_MAX_SPECIAL, m_TerritoryData.UserInfoData.LightCount);
		m_WindResLabel.text = StringUtil.GetCountString(COUNT_MAX_SPECIAL, m_TerritoryData.UserInfoData.WindCount);
		m_EarthResLabel.text = StringUtil.GetCountString(COUNT_MAX_SPECIAL, m_TerritoryData.UserInfoData.EarthCount);
		m_WaterResLabel.text = StringUtil.GetCountString(COUNT_MAX_SPECIAL, m_TerritoryData.UserInfoData.WaterCount);
    }



    // 자원 버튼 클릭시
    private void OnResourceBtnClick()
    {
        // The click sound plays even when no market can be opened.
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        // 상점 팝업 보여줌
        TerritoryScene scene = GL.Inst.SceneMgr.CurrScene as TerritoryScene;
        // The market popup is only shown in the territory scene; in any other scene the click does
        // nothing further.
        if (scene != null)
        {
            scene.ShowMarketInfoPopup();
        }
    }
}
