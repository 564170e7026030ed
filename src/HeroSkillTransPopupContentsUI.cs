/*
 * Manages the content area of the skill transfer popup and switches between a Base page and an
 * Advance page. Start clears the selection, hides the two template objects under Anchor_M, builds
 * the Base page and then sets m_InitLayout on the owning popup. Each page is built by cloning its
 * hidden template, adding its script while the clone is inactive, copying the shared data into it,
 * and then activating it. Slot choices come in through SkillSlotSelected and the chosen skills
 * through fields the Base page writes. All of these are copied into the Advance page when it is
 * built.
 */
using UnityEngine;

//------------------------------------------------------------------------------------------
// HeroSkillTransPopupContentsUI Class
//
// Hero 스킬 전승 팝업 ContentsUI 
//
//------------------------------------------------------------------------------------------
[AddComponentMenu( "Project/Popup/HeroSkillTransPopup/HeroSkillTransPopupContentsUI" )]
public class HeroSkillTransPopupContentsUI : MonoBehaviour
{
	public	HeroSkillTransPopup		m_SkillTransPopup;
	public	TerritoryData			m_TerritoryData = null;
	public	TerritoryHeroData		m_TransHeroData = null;
	public	TerritoryHeroData		m_TargetHeroData = null;

	public	float					m_PopupWidth;
	public	float					m_PopupHeight;

	public 	UIPanel					m_HeroSkillTransPopupPanel;	
	
	private	GameObject				m_AnchorMObj = null;
	private	GameObject				m_BaseUISrcObj = null;
	private	GameObject				m_AdvanceUISrcObj = null;
	
	private	GameObject				m_BaseUIObj = null;
	private	GameObject				m_AdvanceUIObj = null;
	
	private	HeroSkillTransPopupBaseUI		m_BaseUI = null;
	private	HeroSkillTransPopupAdvanceUI	m_AdvanceUI = null;
	
	//------------------------------------------------------------------------------------------
	// 전승 정보 & 타겟 정보 
	//------------------------------------------------------------------------------------------
	public	HeroSkillData				m_TransSkillData = null;
	/// <summary>
	/// -1 means no slot has been chosen yet. Start sets both slot IDs to this value.
	/// </summary>
	public	int							m_TransSlotID;
	
	public	HeroSkillData				m_TargetSkillData = null;
	public	int							m_TargetSlotID;
	
	//------------------------------------------------------------------------------------------
	// Payment Info
	//------------------------------------------------------------------------------------------
	private ManageInfoData.SkillTransPaymentData	m_SelectedPaymentData;
	
	/// <summary>
	/// The selection is cleared before the Base page is built, so the new page starts with no
	/// choices carried over.
	/// </summary>
	void	Start() 
	{
		m_TargetSkillData = null;
		m_TransSkillData = null;
		m_SelectedPaymentData = null;
		
		m_TransSlotID = -1;
		m_TargetSlotID = -1;
		
		FindGameObjects();
		SetContentsType( GLEnum.HeroSkillTransPopupType.Base );
		
		m_SkillTransPopup.m_InitLayout = true;
	}
	

	//------------------------------------------------------------------------------------------
	// 스킬 슬롯 선택시 ( HeroSkillTransContentsUI.OnSlotBtnClick() ), 
	//
	//	m_TransSkillData 와 Pay 관련된 게 선택이 되었을 때, 선택 된 것이 어떤 HeroData 값인지 에 
	// 따라서 Data 설정
	//------------------------------------------------------------------------------------------
	public void SkillSlotSelected( TerritoryHeroData heroData, int slotID )
	{
		// Heroes are matched by reference. A hero that is neither of the two is ignored. If both
		// fields point to the same hero, only the source branch runs. The payment data is looked
		// up from the source hero's Grade and the chosen slot.
		if( heroData == m_TransHeroData )
		{
			m_SelectedPaymentData = DM.Inst.ManageData.GetSkillTransPaymentData( heroData.Grade, slotID );
			m_TransSlotID = slotID;
		}
		else if( heroData == m_TargetHeroData )
		{
			m_TargetSlotID = slotID;
		}
	}

	void	FindGameObjects()
	{
		m_AnchorMObj = transform.Find("Anchor_MM/Offset/Anchor_M").gameObject;
		
		m_BaseUISrcObj = m_AnchorMObj.transform.Find("BaseUI").gameObject;
		m_AdvanceUISrcObj = m_AnchorMObj.transform.Find("AdvanceUI").gameObject;
		
		// The templates stay hidden so that only the clones made in SetContentsType are seen.
		m_BaseUISrcObj.SetActive( false );	
		m_AdvanceUISrcObj.SetActive( false );
	}

//---------------------------------------------------------------------------------
// 팝업 컨텐츠 타입 설정 
//---------------------------------------------------------------------------------
public void	SetContentsType( GLEnum.HeroSkillTransPopupType type )
	{
		// The current page is removed first so that at most one page is referenced at a time.
		// Unity's Destroy finishes at the end of the frame, so the old page is still there for the
		// rest of this call.
		DestroyContentUI();

		m_SkillTransPopup.PopupSizeChange( type );
		
		switch( type )
		{
		case GLEnum.HeroSkillTransPopupType.Base:
			
			m_BaseUIObj = (GameObject)GameObject.Instantiate( m_BaseUISrcObj );
			// Assigning transform.parent keeps the world transform, so the template's local
			// position and scale are copied afterwards to place the clone exactly where the
			// template is.
			m_BaseUIObj.transform.parent = m_BaseUISrcObj.transform.parent;
			m_BaseUIObj.transform.localPosition = m_BaseUISrcObj.transform.localPosition;
			m_BaseUIObj.transform.localScale = m_BaseUISrcObj.transform.localScale;			
			// While the clone is inactive, the component's Awake is held back until
			// SetActive(true), so every field below is set before HeroSkillTransPopupBaseUI.Awake
			// reads it.
			m_BaseUIObj.SetActive( false );		

			m_BaseUI = m_BaseUIObj.AddComponent< HeroSkillTransPopupBaseUI >();	
			
			m_BaseUI.m_ContentsUI = this;
			m_BaseUI.m_TerritoryData = m_TerritoryData;
			m_BaseUI.m_TargetHeroData = m_TargetHeroData;
			m_BaseUI.m_TransHeroData = m_TransHeroData;
			m_BaseUI.m_HeroSkillTransPopupPanel = m_HeroSkillTransPopupPanel;

			m_BaseUIObj.SetActive( true );
			break;

		case GLEnum.HeroSkillTransPopupType.Advance:
			m_AdvanceUIObj = (GameObject)GameObject.Instantiate( m_AdvanceUISrcObj );
			m_AdvanceUIObj.transform.parent = m_AdvanceUISrcObj.transform.parent;
			m_AdvanceUIObj.transform.localPosition = m_AdvanceUISrcObj.transform.localPosition;
			m_AdvanceUIObj.transform.localScale = m_AdvanceUISrcObj.transform.localScale;			
			m_AdvanceUIObj.SetActive( false );		
			
			m_AdvanceUI = m_AdvanceUIObj.AddComponent< HeroSkillTransPopupAdvanceUI >();
			
			m_AdvanceUI.m_ContentsUI = this;
			m_AdvanceUI.m_TerritoryData = m_TerritoryData;
			m_AdvanceUI.m_TargetHeroData = m_TargetHeroData;
			m_AdvanceUI.m_TransHeroData = m_TransHeroData;
			
			// These are snapshots taken when the page is built. Selections made after this point
			// do not reach the Advance page unless it is built again.
			m_AdvanceUI.m_TransSkillData = m_TransSkillData;
			m_AdvanceUI.m_TargetSkillData = m_TargetSkillData;
			m_AdvanceUI.m_SelectedPaymentData = m_SelectedPaymentData;
			
			m_AdvanceUI.m_HeroSkillTransPopupPanel = m_HeroSkillTransPopupPanel;
			
			m_AdvanceUIObj.SetActive( true );
			break;
		}
	}
	
	void		DestroyContentUI()
	{
		if( m_BaseUIObj != null )
		{
			GameObject.Destroy( m_BaseUIObj );
			m_BaseUIObj = null;
		}
		
		if( m_AdvanceUIObj != null )
		{
			GameObject.Destroy( m_AdvanceUIObj );
			m_AdvanceUIObj = null;
		}
	}
	
	public void ClosePopup()
	{
		m_SkillTransPopup.ClosePopup();
	}
}
