/*
 * Builds a full-screen detail popup from a prefab, adds a shared mini frame carrying the title and
 * close button, and gives the kingdom action data and the user's current territory to a contents
 * component on the prefab's ContentsUI child. The caller must set m_ActionData before InitScripts
 * runs, because that is where it is copied into the contents component.
 */
using UnityEngine;
using System;

public class MilitaryDetailPopup : MovablePopupBase
{
	/// <summary>
	/// Read only in InitScripts, so anything assigned after that point is not passed on to the
	/// contents component.
	/// </summary>
	public KingdomActionData.ActionData m_ActionData;

	private GameObject                  m_CommonFrameUIObj;
	private PopupCommonMiniFrameUI      m_CommonFrameUI;

	private GameObject                  m_ContentsUIObj;
	private MilitaryDetailPopupContentsUI m_ContentsUI;

	private TerritoryData               m_CurrTerritoryData;

	public MilitaryDetailPopup() : base()
	{
		// Captured once at construction, so this popup does not see a later change of current
		// territory.
		m_CurrTerritoryData = DM.Inst.UserInfoData.CurrTerritoryData;
	}

	public override void LoadPopup()
	{
		base.LoadPopup();
	}

	public override void LateLoadPopup()
	{
		// m_CommonFrameUI is assigned only in InitScripts, so this depends on InitScripts having
		// run first.
		m_CommonFrameUI.Title = GL.Inst.LocalStringMgr.GetPopupTitle(GLEnum.PopupType.MilitaryDetailPopup);

		base.LateLoadPopup();
	}

	public override void DestroyPopup()
	{
		base.DestroyPopup();
	}

	protected override void FindGameObjects()
	{
		m_PopupRootObj = UnityEngine.Object.Instantiate( UnityEngine.Resources.Load("Prefabs/Popup/MilitaryDetailPopup") ) as GameObject;
		m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;
		m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;

		m_CommonFrameUIObj =  UnityEngine.Object.Instantiate( UnityEngine.Resources.Load("Prefabs/Popup/Common/CommonMiniFrameUI") ) as GameObject;
		m_CommonFrameUIObj.transform.parent = m_PopupPanelObj.transform;
		SetObjectZPos(m_CommonFrameUIObj, 0f);

		m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;

		base.FindGameObjects();
	}

	protected override void InitScripts()
	{
		m_CommonFrameUI = m_CommonFrameUIObj.AddComponent<PopupCommonMiniFrameUI>();
		m_CommonFrameUI.m_CloseBtnClickCallBack = ClosePopup;
		// The frame is sized to the whole UI camera screen, not to a fixed popup size.
		m_CommonFrameUI.m_PopupWidth = GL.Inst.UICameraScreenSize.x;
		m_CommonFrameUI.m_PopupHeight = GL.Inst.UICameraScreenSize.y;

		m_ContentsUI = m_ContentsUIObj.AddComponent<MilitaryDetailPopupContentsUI>();
		m_ContentsUI.m_MainPopup = this;
		m_ContentsUI.m_PopupPanel = m_PopupPanel;
		m_ContentsUI.m_TerritoryData = m_CurrTerritoryData;
		m_ContentsUI.m_ActionData = m_ActionData;

		base.InitScripts();
	}

	protected override void OnBGClick()
	{
		ClosePopup();
	}
}
