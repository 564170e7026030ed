/*
 * Runs the first page of the hero skill transfer popup, where one skill slot is picked on each of
 * two heroes. The owning contents UI adds this component to an inactive clone and fills the public
 * fields before activating it, so Awake already sees them. Awake finds child objects by path,
 * attaches a HeroSkillTransHeroUI to each hero panel and sets the label texts. The OK button reads
 * the two chosen slots, checks them, stores both skills on the contents UI and opens a confirm
 * popup. A positive answer to that popup makes the contents UI swap this page for the Advance
 * page.
 */
using UnityEngine;

public class HeroSkillTransPopupBaseUI : MonoBehaviour
{
	/// <summary>
	/// These fields are read only once, in InitScripts during Awake, so changing them later does
	/// not reach the two hero panels.
	/// </summary>
	public HeroSkillTransPopupContentsUI m_ContentsUI;
	public UIPanel m_HeroSkillTransPopupPanel;
	public TerritoryData m_TerritoryData = null; 
	public TerritoryHeroData m_TargetHeroData = null; 
	public TerritoryHeroData m_TransHeroData = null; 
	
	private	GameObject				m_TargetHeroUIObj = null;
	private	GameObject				m_TransHeroUIObj = null;	
	private	GameObject				m_TransHeroRibbonLabelObj = null;
	private	GameObject				m_ButtonUIObj = null;
	private GameObject		 		m_OKBtnObj = null;
	private GameObject		 		m_OKBtnLabelObj = null;
	private GameObject		 		m_CloseBtnObj = null;
	private GameObject		 		m_CloseBtnLabelObj = null;

	private	UILabel					m_TransHeroRibbonLabel = null;
	private UILabel					m_OKBtnLabel = null;	
	private UILabel					m_CloseBtnLabel = null;

	private HeroSkillTransHeroUI	m_TargetHeroUI = null;
	private HeroSkillTransHeroUI	m_TransHeroUI = null;

	/// <summary>
	/// FindGameObjects must run first, because InitScripts and SetUIData use the objects and labels
	/// it finds.
	/// </summary>
	void Awake()
	{
		FindGameObjects();
		InitScripts();
		SetUIData();
	}

	/// <summary>
	/// Finds the game objects.
	/// </summary>
	private void FindGameObjects()
	{
		//	Data Text UI
		m_TargetHeroUIObj	= gameObject.transform.Find("TargetHeroUI").gameObject;
		m_TransHeroUIObj	= gameObject.transform.Find("TransHeroUI").gameObject;

		m_TransHeroRibbonLabelObj	= gameObject.transform.Find("TransHeroUI/ProfileUI/LabelOffset/RibbonLabel").gameObject;


		//	버튼 UI 
		m_ButtonUIObj		= gameObject.transform.Find("ButtonUI").gameObject;
		m_OKBtnObj			= m_ButtonUIObj.transform.Find("OK").gameObject;
		m_OKBtnLabelObj		= m_OKBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		m_CloseBtnObj		= m_ButtonUIObj.transform.Find("Close").gameObject;
		m_CloseBtnLabelObj	= m_CloseBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		
		//	Script 
		m_TransHeroRibbonLabel	= m_TransHeroRibbonLabelObj.GetComponent<UILabel>();
		m_OKBtnLabel		= m_OKBtnLabelObj.GetComponent< UILabel >();
		m_CloseBtnLabel		= m_CloseBtnLabelObj.GetComponent< UILabel >();
	}

	//------------------------------------------------------------------------------------------
	// 버튼의 이벤트 리스너 연결
	// 대상 오브젝트, 
	// 대상 오브젝트에 정의 된 스크립트, 
	// 함수 이름( string 형태 )
	//------------------------------------------------------------------------------------------
	private void InitScripts()
	{
		// The transfer-source panel gets the source hero and is marked non-target with
		// m_IsStarSpace set, while the target panel below gets m_IsTarget true and leaves
		// m_IsStarSpace unset.
		m_TransHeroUI	= m_TransHeroUIObj.AddComponent<HeroSkillTransHeroUI>();
		m_TransHeroUI.m_ContentsUI = m_ContentsUI; 
		m_TransHeroUI.m_TerritoryData = m_TerritoryData; 
		m_TransHeroUI.m_HeroUnitData = m_TransHeroData; 
		
		m_TransHeroUI.m_IsTarget = false; 
		m_TransHeroUI.m_IsStarSpace = true; 

		m_TransHeroUI.m_HeroSkillTransPopupPanel = m_HeroSkillTransPopupPanel;

		m_TargetHeroUI	= m_TargetHeroUIObj.AddComponent<HeroSkillTransHeroUI>();
		m_TargetHeroUI.m_ContentsUI = m_ContentsUI; 
		m_TargetHeroUI.m_TerritoryData = m_TerritoryData; 
		m_TargetHeroUI.m_HeroUnitData = m_TargetHeroData; 

		m_TargetHeroUI.m_IsTarget = true; 
		m_TargetHeroUI.m_HeroSkillTransPopupPanel = m_HeroSkillTransPopupPanel;

		// The handler is named by string, so renaming OnOKBtnClick or OnCloseBtnClick breaks the
		// link with no compile error.
		GL.Inst.InstallButtonMsg( m_OKBtnObj, gameObject, "OnOKBtnClick" );
		GL.Inst.InstallButtonMsg( m_CloseBtnObj, gameObject, "OnCloseBtnClick" );
	}
	
	/// <summary>
	/// Sets the UI data.
	/// </summary>
	private void SetUIData()
	{
		m_TransHeroRibbonLabel.text	= GL.Inst.LocalStringMgr.GetButtonString( GLEnum.ButtonStringType.HeroSkillTransSelectHero );	
		m_OKBtnLabel.text		= GL.Inst.LocalStringMgr.GetButtonString( GLEnum.ButtonStringType.OK );
		m_CloseBtnLabel.text	= GL.Inst.LocalStringMgr.GetButtonString( GLEnum.ButtonStringType.Close );
	}
	
/// <summary>
/// A SelectedSlotID of -1 means no slot was picked. The source is checked before the target, so if
/// neither is picked the alert asks for the source first.
/// </summary>
private	void	OnOKBtnClick()
	{
		int transSlotID = m_TransHeroUI.SelectedSlotID;
		int targetSlotID = m_TargetHeroUI.SelectedSlotID;

		if( transSlotID == -1 )
		{
			GL.Inst.ShowAlertPopup( GLEnum.MessageStringType.HeroSkillSelectTitle, GLEnum.MessageStringType.HeroSkillTransSelectMessage );
			return;
		}
		
		if( targetSlotID == -1 )
		{
			GL.Inst.ShowAlertPopup( GLEnum.MessageStringType.HeroSkillSelectTitle, GLEnum.MessageStringType.HeroSkillTargetSelectMessage );
			return;
		}

		// The slot IDs have passed the -1 checks, and each one is resolved on its own hero to get
		// the skill data shown in the popups.
		HeroSkillData targetSkillData = m_TargetHeroData.GetLearnedSkillDataBySlot( targetSlotID, true ).HeroSkillData;
		HeroSkillData transSkillData = m_TransHeroData.GetLearnedSkillDataBySlot( transSlotID, true ).HeroSkillData;

		int transType = transSkillData.SkillTransType;

		//	스킬 체크 
		if( transSkillData.SkillType == GLEnum.HeroSkillType.None )
		{
			GL.Inst.ShowAlertPopup( GLEnum.MessageStringType.HeroSkillInvalidEmptyTitle, GLEnum.MessageStringType.HeroSkillInvalidEmptyMessage );
			return;
		}

		//	전승할 슬롯과 전승이 가능한 Target SlotID가 
		if( m_TargetHeroData.HasLearnedSkillData( transType, targetSlotID, false ) == true )
		{
			GL.Inst.ShowAlertPopup( GLEnum.MessageStringType.HeroSkillInvalidTransTypeTitle, GLEnum.MessageStringType.HeroSkillInvalidTransTypeMessage );
			return;
		}

		// These values are stored here so that SetContentsType(Advance) can pass them to the
		// Advance page. The slot IDs and payment data reach the contents UI through
		// SkillSlotSelected instead.
		m_ContentsUI.m_TargetSkillData = targetSkillData; 
		m_ContentsUI.m_TransSkillData = transSkillData; 

		HeroSkillTransConfirmPopup popup = GL.Inst.PopupMgr.ShowPopup<HeroSkillTransConfirmPopup>();
		popup.m_SelectedSkillData = transSkillData;
		popup.m_TargetSkillData = targetSkillData;
		popup.m_CloseAction = HeroSkillTransConfirmPopupCallBack;			
	}

	/// <summary>
	/// Only a true result moves on. Switching to Advance destroys this page's GameObject through
	/// DestroyContentUI.
	/// </summary>
	private void HeroSkillTransConfirmPopupCallBack( bool ok )
	{
		if ( ok == true )
		{
			m_ContentsUI.SetContentsType( GLEnum.HeroSkillTransPopupType.Advance );
		}
	}

	private void OnCloseBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound( GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal );
		m_ContentsUI.ClosePopup();
	}
}
