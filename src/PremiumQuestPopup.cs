using UnityEngine;

// 퀘스트 버튼 눌렀을때
public class PremiumQuestPopup : ScalablePopupBase {
    /// <summary>
    /// Must be set before LoadPopup so InitScripts can pass it on to the contents UI.
    /// </summary>
    public UserQuestData        m_UserQuestData;    // 유저퀘스트데이터 
	private GameObject			m_ContentsUIObj;	// ContentsUI
	private PremiumQuestPopupContentsUI	m_ContentsUI;	// ContentsUI 스크립트

	/// <summary>
	/// Pure pass-through override; the loading sequence is owned by ScalablePopupBase.
	/// </summary>
	public override void LoadPopup()
	{
		// 상위 기능을 수행한다
		base.LoadPopup();
	}
	
	public override void LateLoadPopup()
	{
		// 상위 기능을 수행한다
		base.LateLoadPopup();
	}
	
	public override void DestroyPopup()
	{
		// 상위 기능을 수행한다
		base.DestroyPopup();
	}
	
	// 게임 오브젝트를 찾는다
	protected override void FindGameObjects()
	{
		// 팝업 루트 오브젝트
		m_PopupRootObj			= Instantiate( Resources.Load( "Prefabs/Popup/PremiumQuestPopup" ) ) as GameObject;
		// Parenting under the game UI root keeps the popup in the shared UI hierarchy; the prefab
		// path above must match a Resources asset or the cast yields null.
		m_PopupRootObj.transform.parent		= GL.Inst.GameUIRootObj.transform;
		
		// 팝업 패널
		m_PopupPanelObj			= m_PopupRootObj.transform.Find ("PopupPanel").gameObject;
		
		// ContentsUI
		m_ContentsUIObj			= m_PopupPanelObj	.transform.Find( "ContentsUI" ).gameObject;
		
		// 상위 기능을 수행한다
		base.FindGameObjects();
	}
	
	// 스크립트들을 초기화 한다
	protected override void InitScripts()
	{
		// ContentsUI 초기화
		m_ContentsUI		= m_ContentsUIObj.AddComponent<PremiumQuestPopupContentsUI>();
		// The contents UI reaches back through this reference to close the popup from its
		// callbacks.
		m_ContentsUI.m_PremiumQuestPopup		= this;
        // Assigned after AddComponent but before the component's Start, which reads it in
        // InitScripts and SetUIData.
        m_ContentsUI.m_UserQuestData            = m_UserQuestData;

		// 상위 기능을 수행한다
		base.InitScripts();
	}
}
