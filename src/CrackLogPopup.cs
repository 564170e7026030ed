/*
 * Loads the crack log popup prefab, parents it under the game UI root, and hands the territory
 * crack list and popup panel to a CrackLogPopupContentsUI on its contents object.
 * m_TerritoryCrackDataList must be assigned before InitScripts; the component receives the same
 * list reference. The title is filled in LateLoadPopup.
 */
using UnityEngine;
using System.Collections.Generic;

public class CrackLogPopup : ScalablePopupBase
{
	public List<TerritoryCrackListCBData.TerritoryCrackData>	m_TerritoryCrackDataList;

	private CrackLogPopupContentsUI	m_ContentsUI;

	GameObject						m_TitleUIObj;
	GameObject						m_TitleLabelObj;
	GameObject						m_ContentsUIObj;

	private UILabel					m_TitleLabel;

	public override void LoadPopup ()
	{
		base.LoadPopup ();
	}

	public override void LateLoadPopup ()
	{
		// The title is set before base.LateLoadPopup.
		SetUIData ();
		base.LateLoadPopup ();
	}

	public override void DestroyPopup ()
	{
		// Closing the log stores the kingdom's crack start time as the last crack date.
		DM.Inst.ConfigData.SetLastCrackDate ( DM.Inst.UserInfoData.KingdomCrackStartTime );
		base.DestroyPopup ();
	}
	
	protected override void FindGameObjects ()
	{
		// The prefab root and panel are assigned before base.FindGameObjects, which follows them.
		m_PopupRootObj	= Instantiate ( Resources.Load ( "Prefabs/Popup/CrackLogPopup" ) ) as GameObject;
		m_PopupRootObj.transform.parent		= GL.Inst.GameUIRootObj.transform;
		m_PopupPanelObj						= m_PopupRootObj.transform.Find ( "PopupPanel" ).gameObject;

		m_TitleUIObj					= m_PopupPanelObj.transform.Find ( "Anchor_MM/Offset/TitleUI" ).gameObject;
		m_TitleLabelObj					= m_TitleUIObj.transform.Find ( "TitleLabel" ).gameObject;
		m_ContentsUIObj					= m_PopupPanelObj.transform.Find ( "Anchor_MM/Offset/ContentsUI" ).gameObject;

		m_TitleLabel					= m_TitleLabelObj.GetComponent<UILabel> ();

		base.FindGameObjects ();
	}
	
	protected override void InitScripts ()
	{
		// All public fields are set here, before the component's Start reads them.
		m_ContentsUI					= m_ContentsUIObj.AddComponent<CrackLogPopupContentsUI> ();
		m_ContentsUI.m_CrackLogPopup	= this;
		m_ContentsUI.m_TerritoryCrackDataList	= m_TerritoryCrackDataList;
		m_ContentsUI.m_PopupPanel		= m_PopupPanel;

		base.InitScripts ();
	}

	void SetUIData ()
	{
		m_TitleLabel.text				= GL.Inst.LocalStringMgr.GetPopupTitle ( GLEnum.PopupType.CrackLogPopup );
	}
}
