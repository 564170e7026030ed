/*
 * Builds the popup for managing a shrine-exploration party. FindGameObjects instantiates the
 * prefab under the game UI root and locates its panel and contents node. InitScripts then attaches
 * HellgateUserMngPopupContentsUI to that node and hands it this popup, the panel and both
 * exploration data objects. InitScripts relies on the m_ContentsUIObj found by FindGameObjects,
 * and the two data fields must be set before it runs, because it copies them into the contents
 * component. When the popup is destroyed, the update callback fires only if the contents UI has
 * set m_IsExplorationDataUpdate.
 */
using UnityEngine;
using System;

//==================================================================================================
/// <summary>
/// 성역탐험파티관리팝업.
/// </summary>
//==================================================================================================
public class HellgateUserMngPopup : MainFramePopupBase
{
	public ShrineExplorationInfoData  m_ShrineExplorationInfoData;
	public ShrineExplorationData	  m_ShrineExplorationData;

	public Action m_ExplorationDataUpdateCallBack;

	GameObject m_ContentsUIObj;

	HellgateUserMngPopupContentsUI   m_ContentsUI;	

	public bool m_IsExplorationDataUpdate;

	public HellgateUserMngPopup()
	{
		m_IsExplorationDataUpdate = false;
		m_ExplorationDataUpdateCallBack = null;
	}
	
	public override void LoadPopup()
	{	
		base.LoadPopup();
		return;

	}

	public override void LateLoadPopup()
	{
		base.LateLoadPopup();
		return;
	}

	public override void DestroyPopup()
	{
		// Both conditions must hold: the callback is skipped when nothing changed or no listener
		// was assigned, and it runs before the base teardown.
		if(m_IsExplorationDataUpdate && m_ExplorationDataUpdateCallBack != null)
		{
			m_ExplorationDataUpdateCallBack();
		}
		
		base.DestroyPopup();
		return;
	}

	protected override void FindGameObjects()
	{
		m_PopupRootObj = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Popup/HellgateUserMngPopup")) as GameObject;

		m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;

		m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;
		
		m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;

		base.FindGameObjects();

		return;
	}

	protected override void InitScripts()
	{
		m_ContentsUI = m_ContentsUIObj.AddComponent<HellgateUserMngPopupContentsUI>();
		m_ContentsUI.m_HellgateUserMngPopup = this;
		m_ContentsUI.m_PopupPanel = m_PopupPanel;
		m_ContentsUI.m_ShrineExplorationInfoData = m_ShrineExplorationInfoData;
		m_ContentsUI.m_ShrineExplorationData = m_ShrineExplorationData;

		base.InitScripts();
		return;
	}
	
	protected override void SetCommonFrameUIData()
	{
		m_CommonFrameUI.Title = GL.Inst.LocalStringMgr.GetPopupTitle(GLEnum.PopupType.HellgateUserMngPopup);
		m_CommonFrameUI.Tip = GL.Inst.LocalStringMgr.GetPopupTipString(GLEnum.PopupType.HellgateUserMngPopup,0);
		m_CommonFrameUI.TipSpace = 130.0f;
		
		return;
	}	
}
