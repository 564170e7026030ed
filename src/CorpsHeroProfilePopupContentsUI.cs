/*
 * Fills the hero profile popup. Start reads the current territory, finds every stat row and
 * button, and attaches the shared hero profile component. It then writes localized titles and the
 * hero's stat values, and finally chooses which one of OK, Assign or Dismiss to show. The
 * commander and heroes busy elsewhere get OK only. Heroes already in the corps get Dismiss. All
 * others get Assign, which hands the hero to the corps creation preview. Every button closes the
 * popup, and Dismiss first removes the hero from the corps and refreshes that UI.
 */
using UnityEngine;
using System;

public class CorpsHeroProfilePopupContentsUI : MonoBehaviour
{
	private const long 				COUNT_MAX_STAT = 999;

	/*===========================================================
	 * PUBLIC
	 *=========================================================*/
	public CorpsCreateHeroUI		m_CorpsCreateHeroUI;
	public CorpsHeroProfilePopup	m_CorpsHeroProfilePopup;
	/// <summary>
	/// Must be set before Start; every label value and the button choice are taken from it.
	/// </summary>
	public TerritoryHeroData		m_HeroData;

	/*===========================================================
	 * PRIVATE
	 *=========================================================*/
	//! pop up UI
	private GameObject			m_ProfileParentObj;
	private GameObject			m_ProfileObj;
	private GameObject			m_StatusObj;
	
	//! title label
	private GameObject			m_LeadTitleLabelObj;
	private GameObject			m_LeadCountLabelObj;
	
	private GameObject			m_StrTitleLabelObj;
	private GameObject			m_StrCountLabelObj;

	private GameObject			m_ChaTitleLabelObj;
	private GameObject			m_ChaCountLabelObj;

	private GameObject			m_ConTitleLabelObj;
	private GameObject			m_ConCountLabelObj;

	private GameObject			m_PolTitleLabelObj;
	private GameObject			m_PolCountLabelObj;

	private GameObject			m_DexTitleLabelObj;
	private GameObject			m_DexCountLabelObj;

	private GameObject			m_IntTitleLabelObj;
	private GameObject			m_IntCountLabelObj;

	private GameObject			m_LuckTitleLabelObj;
	private GameObject			m_LuckCountLabelObj;

	private GameObject			m_ArmTypeTitleLabelObj;
	private GameObject			m_ArmTypeIconSpriteObj;

	private GameObject			m_ArmTypeCountLabelObj;

	private GameObject			m_PositionTitleLabelObj;
	private GameObject			m_PositionCountLabelObj;

	// buttons
	private GameObject 			m_ButtonUIObj;
	private GameObject 			m_OKBtnObj;
	private GameObject 			m_OKBtnLabelObj;
	private GameObject 			m_AssignBtnObj;
	private GameObject 			m_AssignBtnLabelObj;
	private GameObject 			m_DismissBtnObj;
	private GameObject 			m_DismissBtnLabelObj;

	private GameObject 			m_CloseBtnObj;

	// main title label
	private UILabel				m_LeadTitleLabel;
	private UILabel				m_LeadCountLabel;
	
	private UILabel				m_StrTitleLabel;
	private UILabel				m_StrCountLabel;

	private UILabel				m_ChaTitleLabel;
	private UILabel				m_ChaCountLabel;

	private UILabel				m_ConTitleLabel;
	private UILabel				m_ConCountLabel;

	private UILabel				m_PolTitleLabel;
	private UILabel				m_PolCountLabel;

	private UILabel				m_DexTitleLabel;
	private UILabel				m_DexCountLabel;

	private UILabel				m_IntTitleLabel;
	private UILabel				m_IntCountLabel;

	private UILabel				m_LuckTitleLabel;
	private UILabel				m_LuckCountLabel;

	private UILabel				m_ArmTypeTitleLabel;
	private UISprite			m_ArmTypeIconSprite;

	private UILabel				m_ArmTypeCountLabel;

	private UILabel				m_PositionTitleLabel;
	private UILabel				m_PositionCountLabel;

	// button label
	private UILabel				m_OKBtnLabel;
	private UILabel				m_AssignBtnLabel;
	private UILabel				m_DismissBtnLabel;

	private PopupCommonHeroProfileUI m_HeroProfileUI;
	
	private TerritoryData			m_TerritoryData;

	/*===========================================================
	 * <G>UNITY function</G>
	 *=========================================================*/	
	
	void Start()
	{
		// Supplies the territory and nickname for the profile component. SetButtonUI checks the
		// hero's own CurrTerritory instead.
		m_TerritoryData = DM.Inst.UserInfoData.CurrTerritoryData;

		// Order matters: objects must be found before components are attached, and labels must
		// exist before text or button visibility is set.
		FindGameObjects();
        InitScripts();
        SetUIData();
        SetButtonUI();
	}

	/*===========================================================
	 * <G>Action function</G>
	 *=========================================================*/	

    //! 오브젝트 찾기
    protected void FindGameObjects()
    {
    	m_ProfileParentObj 		= transform.Find("Anchor_MM/Offset/HeroUI/ProfileUI").gameObject;
    	// Instantiates the shared hero profile UI under ProfileUI and returns its object for
    	// InitScripts to configure.
    	m_ProfileObj			= GL.Inst.LoadCommonHeroProfileUI(m_ProfileParentObj);
    	m_StatusObj 			= transform.Find("Anchor_MM/Offset/HeroUI/Status").gameObject;

    	m_LeadTitleLabelObj 	= m_StatusObj.transform.Find("Lead/TitleLabel").gameObject;
    	m_LeadCountLabelObj 	= m_StatusObj.transform.Find("Lead/CountLabel").gameObject;

    	m_StrTitleLabelObj 	    = m_StatusObj.transform.Find("Str/TitleLabel").gameObject;
    	m_StrCountLabelObj 	    = m_StatusObj.transform.Find("Str/CountLabel").gameObject;

    	m_ChaTitleLabelObj 	    = m_StatusObj.transform.Find("Cha/TitleLabel").gameObject;
    	m_ChaCountLabelObj 	    = m_StatusObj.transform.Find("Cha/CountLabel").gameObject;
    	
    	m_ConTitleLabelObj 	    = m_StatusObj.transform.Find("Con/TitleLabel").gameObject;
    	m_ConCountLabelObj 	    = m_StatusObj.transform.Find("Con/CountLabel").gameObject;

    	m_PolTitleLabelObj 	    = m_StatusObj.transform.Find("Pol/TitleLabel").gameObject;
    	m_PolCountLabelObj 	    = m_StatusObj.transform.Find("Pol/CountLabel").gameObject;

    	m_DexTitleLabelObj 	    = m_StatusObj.transform.Find("Dex/TitleLabel").gameObject;
    	m_DexCountLabelObj 	    = m_StatusObj.transform.Find("Dex/CountLabel").gameObject;

    	m_IntTitleLabelObj 	    = m_StatusObj.transform.Find("Int/TitleLabel").gameObject;
    	m_IntCountLabelObj 	    = m_StatusObj.transform.Find("Int/CountLabel").gameObject;

    	m_LuckTitleLabelObj     = m_StatusObj.transform.Find("Luck/TitleLabel").gameObject;
    	m_LuckCountLabelObj     = m_StatusObj.transform.Find("Luck/CountLabel").gameObject;

    	m_ArmTypeTitleLabelObj  = m_StatusObj.transform.Find("ArmType/TitleLabel").gameObject;
    	// The arm type row has an icon sprite besides its labels; both are driven by SectionType
    	// in SetUIData.
    	m_ArmTypeIconSpriteObj  = m_StatusObj.transform.Find("ArmType/ArmTypeIconSprite").gameObject;
    	m_ArmTypeCountLabelObj  = m_StatusObj.transform.Find("ArmType/CountLabel").gameObject;

    	m_PositionTitleLabelObj = m_StatusObj.transform.Find("Position/TitleLabel").gameObject;
    	m_PositionCountLabelObj = m_StatusObj.transform.Find("Position/CountLabel").gameObject;

    	// button
    	m_ButtonUIObj 			= transform.Find("Anchor_MM/Offset/ButtonUI").gameObject;
    	m_OKBtnObj 				= m_ButtonUIObj.transform.Find("OKBtn").gameObject;
    	m_OKBtnLabelObj 		= m_OKBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
    	m_AssignBtnObj 			= m_ButtonUIObj.transform.Find("AssignBtn").gameObject;
    	m_AssignBtnLabelObj 	= m_AssignBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
    	m_DismissBtnObj 		= m_ButtonUIObj.transform.Find("DismissBtn").gameObject;
    	m_DismissBtnLabelObj 	= m_DismissBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;

    	m_CloseBtnObj		    = transform.Find("Anchor_MM/Offset/CloseBtn").gameObject;
    	
    	m_LeadTitleLabel 	    = m_LeadTitleLabelObj.GetComponent<UILabel>();
    	m_LeadCountLabel 	    = m_LeadCountLabelObj.GetComponent<UILabel>();

    	m_StrTitleLabel 	    = m_StrTitleLabelObj.GetComponent<UILabel>();
    	m_StrCountLabel 	    = m_StrCountLabelObj.GetComponent<UILabel>();
    	
    	m_ChaTitleLabel 	    = m_ChaTitleLabelObj.GetComponent<UILabel>();
    	m_ChaCountLabel 	    = m_ChaCountLabelObj.GetComponent<UILabel>();
    	
    	m_ConTitleLabel 	    = m_ConTitleLabelObj.GetComponent<UILabel>();
    	m_ConCountLabel 	    = m_ConCountLabelObj.GetComponent<UILabel>();
    	
    	m_PolTitleLabel 	    = m_PolTitleLabelObj.GetComponent<UILabel>();
    	m_PolCountLabel 	    = m_PolCountLabelObj.GetComponent<UILabel>();
    	
    	m_DexTitleLabel 	    = m_DexTitleLabelObj.GetComponent<UILabel>();
    	m_DexCountLabel 	    = m_DexCountLabelObj.GetComponent<UILabel>();
    	
    	m_IntTitleLabel 	    = m_IntTitleLabelObj.GetComponent<UILabel>();
    	m_IntCountLabel 	    = m_IntCountLabelObj.GetComponent<UILabel>();
    	
    	m_LuckTitleLabel 	    = m_LuckTitleLabelObj.GetComponent<UILabel>();
    	m_LuckCountLabel 	    = m_LuckCountLabelObj.GetComponent<UILabel>();
    	
    	m_ArmTypeTitleLabel     = m_ArmTypeTitleLabelObj.GetComponent<UILabel>();
    	m_ArmTypeIconSprite     = m_ArmTypeIconSpriteObj.GetComponent<UISprite>();
    	m_ArmTypeCountLabel     = m_ArmTypeCountLabelObj.GetComponent<UILabel>();
    	
    	m_PositionTitleLabel    = m_PositionTitleLabelObj.GetComponent<UILabel>();
    	m_PositionCountLabel    = m_PositionCountLabelObj.GetComponent<UILabel>();

    	
    	m_OKBtnLabel            = m_OKBtnLabelObj.GetComponent<UILabel>();
    	m_AssignBtnLabel        = m_AssignBtnLabelObj.GetComponent<UILabel>();
    	m_DismissBtnLabel       = m_DismissBtnLabelObj.GetComponent<UILabel>();
    }

	//! 컴포넌트 스크립트 생성과 초기화	
    protected void InitScripts()
    {   
    	// hero profile
    	m_ProfileObj.SetActive(false);
    	// Added while the object is inactive, so territory, hero, level and nickname are all
    	// assigned before it is active again.
    	m_HeroProfileUI 				= m_ProfileObj.AddComponent<PopupCommonHeroProfileUI>();
    	m_HeroProfileUI.m_TerritoryData = m_TerritoryData;
    	m_HeroProfileUI.m_HeroUnitData  = m_HeroData;
    	m_HeroProfileUI.m_HeroLevel	    = m_HeroData.Level;
    	m_HeroProfileUI.m_UserNickName  = m_TerritoryData.UserInfoData.NickName;
    	m_ProfileObj.SetActive(true);

    	GL.Inst.InstallButtonEvent(m_CloseBtnObj	,this,"OnCloseBtnClick");
		// OK shares the close handler; it only dismisses the popup.
		GL.Inst.InstallButtonEvent(m_OKBtnObj		,this,"OnCloseBtnClick");
		GL.Inst.InstallButtonEvent(m_AssignBtnObj	,this,"OnAssignBtnClick");
		GL.Inst.InstallButtonEvent(m_DismissBtnObj	,this,"OnDismissBtnClick");
    }

	//! 각 UI 정보 셋팅
    protected void SetUIData()
    {   
    	m_LeadTitleLabel.text 		= GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroLead);
    	m_StrTitleLabel.text 		= GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroStrength);
    	m_ChaTitleLabel.text 		= GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroCharm);
    	m_ConTitleLabel.text 		= GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroCondition);
    	m_PolTitleLabel.text 		= GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroPolitics);
    	m_DexTitleLabel.text 		= GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroDexterity);
    	m_IntTitleLabel.text 		= GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroIntelligence);
    	m_LuckTitleLabel.text 		= GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroLuck);
    	m_ArmTypeTitleLabel.text 	= GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ArmUnitType);
    	m_PositionTitleLabel.text 	= GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.PreferredPosition);

    	m_OKBtnLabel.text 	    	= GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.OK);
    	m_AssignBtnLabel.text 		= GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.CorpsHeroAssign);
    	m_DismissBtnLabel.text 		= GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.CorpsHeroDismiss);

    	// status count
    	m_LeadCountLabel.text       = StringUtil.GetCountString(m_HeroData.Leadership);
    	m_StrCountLabel.text        = StringUtil.GetCountString(m_HeroData.Strength);
    	m_ChaCountLabel.text        = StringUtil.GetCountString(m_HeroData.Charm);
    	m_ConCountLabel.text        = StringUtil.GetCountString(m_HeroData.Condition);
    	m_PolCountLabel.text        = StringUtil.GetCountString(m_HeroData.Statesmanship);
    	m_DexCountLabel.text        = StringUtil.GetCountString(m_HeroData.Dexterity);
    	m_IntCountLabel.text        = StringUtil.GetCountString(m_HeroData.Intelligence);
    	m_LuckCountLabel.text       = StringUtil.GetCountString(m_HeroData.Luck);

    	// SectionType drives both the arm type name and its icon, so the two always match.
    	m_ArmTypeCountLabel.text    = StringUtil.GetArmSectionName(m_HeroData.SectionType);
    	m_ArmTypeIconSprite.spriteName = SNConst.GetArmMarkSpriteName(m_HeroData.SectionType);

    	// Shows the hero's preferred position as a localized name.
    	m_PositionCountLabel.text   = StringUtil.GetPositionName(m_HeroData.LikePosition);
    }

	/*===========================================================
	 * <G>UIFunction - SetData</G>
	 *=========================================================*/	
	// Desc : corps 영웅 여부 판단 버튼 셋팅
	void SetButtonUI()
	{
		// The busy checks use the territory stored on the hero, not the one read in Start.
		TerritoryData territory = m_HeroData.CurrTerritory;

		// True if the hero is deployed in a building, patrolling, training or is the lord. The
		// checks stop at the first match.
		bool isHeroInBuilding = territory.IsHeroDeployedBuilding(m_HeroData.HiredID) ||
								territory.IsPatrolHero(m_HeroData.HiredID) 			 ||
								territory.IsTrainingHero(m_HeroData.HiredID) 		 ||
								territory.IsLordHero(m_HeroData);

		// The commander test comes first, so the commander gets only OK even if it is also listed
		// as a corps hero.
		if(m_CorpsCreateHeroUI.m_ContentsUI.CommanderHeroData.HiredID == m_HeroData.HiredID || isHeroInBuilding)
		{	// 사령관이거나 현재 건물에 배치된 영웅
			m_OKBtnObj.SetActive(true);
			m_AssignBtnObj.SetActive(false);
			m_DismissBtnObj.SetActive(false);
		}
		else if(m_CorpsCreateHeroUI.m_ContentsUI.IsCorpsHero(m_HeroData.HiredID))
		{	// 편입 영웅
			m_OKBtnObj.SetActive(false);
			m_AssignBtnObj.SetActive(false);
			m_DismissBtnObj.SetActive(true);
		}
		else
		{	// 일반 영웅
			m_OKBtnObj.SetActive(false);
			m_AssignBtnObj.SetActive(true);
			m_DismissBtnObj.SetActive(false);
		}
	}

	/*===========================================================
	 * <G>Action function</G>
	 *=========================================================*/	
	void OnCloseBtnClick()
	{
		m_CorpsHeroProfilePopup.ClosePopup();
	}	

	void OnAssignBtnClick()
	{
		// Passes the hero to the corps creation UI as a preview; this popup does not add it to the
		// corps itself.
		m_CorpsCreateHeroUI.SetPreviewItemUIData(m_HeroData);
		m_CorpsHeroProfilePopup.ClosePopup();
	}

	void OnDismissBtnClick()
	{
		// Removes the hero by hired ID, then redraws the corps creation UI so the change shows
		// before the popup closes.
		m_CorpsCreateHeroUI.m_ContentsUI.RemoveCorpsHero(m_HeroData.HiredID);
		m_CorpsCreateHeroUI.UpdateUIData();
		m_CorpsHeroProfilePopup.ClosePopup();
	}
}
