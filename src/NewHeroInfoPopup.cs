/*
 * Shows a popup announcing a newly obtained hero. It builds the TempleNewHeroPopup prefab under
 * the game UI root and attaches a NewHeroInfoPopupContentsUI to its content node. It then hands
 * that script the hero, the territory and the background sprite. FindGameObjects must fill
 * m_ContentsUIObj before InitScripts uses it, and the caller must set m_HeroUnitData before
 * InitScripts copies it across. Hiding removes the contents' effects before the base hide runs.
 */
using UnityEngine;

public class NewHeroInfoPopup : ScalablePopupBase
{
	public HeroUnitData		m_HeroUnitData		= null;
	
	private TerritoryData	m_TerritoryData		= null;
	
	private NewHeroInfoPopupContentsUI	m_ContentsUI	= null;
	
	private GameObject		m_ContentsUIObj		= null;

	public NewHeroInfoPopup()
	{
		// The territory is read once, at construction, so a later change to the current territory
		// does not reach this popup.
		m_TerritoryData		= DM.Inst.UserInfoData.CurrTerritoryData;
	}
	
	//=======================================================================================
	// 초기화
	//=======================================================================================
	
	public override void LoadPopup()
	{
		base.LoadPopup();
	}
	
	public override void LateLoadPopup()
	{
		base.LateLoadPopup();
	}
	
	//=======================================================================================
	// 정리
	//=======================================================================================
	
	public override void DestroyPopup()
	{
		base.DestroyPopup();
	}
	
	protected override void HidePopup()
	{
		// The contents exist only after InitScripts, so this check lets a hide that comes earlier
		// still reach the base class.
		if(m_ContentsUI != null)
		{
			m_ContentsUI.DestroyEffect();
		}
		
		base.HidePopup();
	}
	
	/*********************************************************************************
		각 팝업 특성에 맞게 함수를 정의해야 하는 부분 시작
	*********************************************************************************/
	
	//---------------------------------------------------------------------------------------
	// 변수 초기화
	//---------------------------------------------------------------------------------------
	protected override void InitVariables()
	{
		base.InitVariables();
	}
	
	//---------------------------------------------------------------------------------------
	// GameObject 찾기
	//---------------------------------------------------------------------------------------
	protected override void FindGameObjects()
	{
		m_PopupRootObj		= Instantiate(Resources.Load("Prefabs/Popup/TempleNewHeroPopup")) as GameObject;
		m_PopupRootObj.transform.parent			= GL.Inst.GameUIRootObj.transform;
					
		m_PopupPanelObj			= m_PopupRootObj.transform.Find("PopupPanel").gameObject;

		// Contents
		m_ContentsUIObj				= m_PopupPanelObj.transform.Find("Anchor_MM/Offset").gameObject;
		
		base.FindGameObjects();
	}

	//---------------------------------------------------------------------------------------
	// 스크립트 초기화
	//---------------------------------------------------------------------------------------
	protected override void InitScripts()
	{
		// Contents
		m_ContentsUI					= m_ContentsUIObj.AddComponent<NewHeroInfoPopupContentsUI>();
		// The contents read these fields in their Start, which Unity calls after this method
		// returns, so all of them are in place by then.
		m_ContentsUI.m_NewHeroInfoPopup	= this;
		m_ContentsUI.m_TerritoryData	= m_TerritoryData;
		m_ContentsUI.m_HeroUnitData		= m_HeroUnitData;
		m_ContentsUI.m_PopupBGPlaneSprite	= m_PopupBGPlaneSprite;
				
		base.InitScripts();
	}
}
