/*
 * Builds a popup that shows one hero's profile during corps creation. FindGameObjects instantiates
 * the prefab under the game UI root and finds the panel and contents object. InitScripts attaches
 * CorpsHeroProfilePopupContentsUI and passes it this popup, m_HeroData and m_CorpsCreateHeroUI.
 * Both public fields are copied at that point, so they must be assigned before InitScripts runs.
 */
using UnityEngine;

public class CorpsHeroProfilePopup : ScalablePopupBase
{
	/*===========================================================
	 * PUBLIC
	 *=========================================================*/
	public TerritoryHeroData 	m_HeroData;
	/// <summary>
	/// The contents UI uses it to decide which button to show, and calls back into it on Assign and
	/// Dismiss.
	/// </summary>
	public CorpsCreateHeroUI	m_CorpsCreateHeroUI;

	/*===========================================================
	 * PRIVATE
	 *=========================================================*/
	private CorpsHeroProfilePopupContentsUI 	m_ContentsUI;
	private GameObject								m_ContentsUIObj;

	public override void LoadPopup()
	{
		base.LoadPopup();
	}

	public override void LateLoadPopup()
	{
		base.LateLoadPopup();
	}	

	public override void DestroyPopup()
	{
		base.DestroyPopup();
	}

	protected override void HidePopup()
	{
		base.HidePopup();
	}	

	protected override void InitVariables()
	{
		base.InitVariables();
	}	

	protected override void FindGameObjects()
	{
		m_PopupRootObj  = Instantiate(Resources.Load("Prefabs/Popup/CorpsHeroProfilePopup")) as GameObject;
        m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;
        m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;
        m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;

		base.FindGameObjects();
	}

	protected override void InitScripts()
	{
        m_ContentsUI 					= m_ContentsUIObj.AddComponent<CorpsHeroProfilePopupContentsUI>();
        m_ContentsUI.m_CorpsHeroProfilePopup = this;
        // Copies the references; the contents UI reads them later in its Start.
        m_ContentsUI.m_HeroData			= m_HeroData;
        m_ContentsUI.m_CorpsCreateHeroUI		= m_CorpsCreateHeroUI;

        base.InitScripts();
	}
}
