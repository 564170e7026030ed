/*
 * Builds the Hellgate user-invite popup from a prefab placed under the game UI root, then attaches
 * the contents UI and hands it this popup, the panel and the shrine exploration data. The creator
 * must assign both exploration fields before InitScripts runs, since InitScripts passes them on to
 * the contents UI. The load, late-load and destroy overrides only call the base class.
 */
using UnityEngine;

public class HellgateUserInvitePopup : MainFramePopupBase
{
	public ShrineExplorationInfoData m_ShrineExplorationInfoData;
	public ShrineExplorationData m_ShrineExplorationData;
	
	private GameObject m_ContentsUIObj;
	private HellgateUserInvitePopupContentsUI m_ContentsUI;

	//------------------------------------------------------------------
	public override void LoadPopup()
	{
		base.LoadPopup();
	}
	//------------------------------------------------------------------
	public override void LateLoadPopup()
	{
		base.LateLoadPopup();
	}
	//------------------------------------------------------------------
	public override void DestroyPopup()
	{
		base.DestroyPopup();
	}
	//------------------------------------------------------------------
	protected override void FindGameObjects()
	{
		// Creates the prefab instance and resolves the panel and contents objects before the base
		// lookup runs.
		m_PopupRootObj = Instantiate(Resources.Load("Prefabs/Popup/HellgateUserInvitePopup")) as GameObject;
		m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;

		m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;
		m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;

		base.FindGameObjects();
	}
	//------------------------------------------------------------------
	protected override void InitScripts()
	{
		// The contents UI is added and given its references before base.InitScripts runs.
		m_ContentsUI = m_ContentsUIObj.AddComponent<HellgateUserInvitePopupContentsUI>();
		m_ContentsUI.m_HellgateUserInvitePopup = this;
		m_ContentsUI.m_PopupPanel = m_PopupPanel;
		m_ContentsUI.m_ShrineExplorationInfoData = m_ShrineExplorationInfoData;
		m_ContentsUI.m_ShrineExplorationData = m_ShrineExplorationData;

		base.InitScripts();
	}
	//------------------------------------------------------------------
	protected override void SetCommonFrameUIData()
	{
		m_CommonFrameUI.Title = GL.Inst.LocalStringMgr.GetPopupTitle(GLEnum.PopupType.HellgateUserInvitePopup);
		m_CommonFrameUI.Tip = GL.Inst.LocalStringMgr.GetPopupTipString(GLEnum.PopupType.HellgateUserInvitePopup, 0);
		// Fixed spacing of 130 for the tip text in the common frame.
		m_CommonFrameUI.TipSpace = 130f;
	}
}
