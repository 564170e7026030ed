using System;
using UnityEngine;

/// <summary>
/// Full-screen popup that prepares a kingdom action (attack, scout, convoy, move, settle, trade,
/// intercept...) on a land. The caller sets the land, the action type and, for an intercept, the
/// target action before the popup loads. EndProcessCallBack runs when the popup goes away after
/// the action was started (IsCloseConfirm).
/// </summary>
public class KingdomActionPopup : MovablePopupBase
{
	private GameObject						m_CommonFrameUIObj;
	private PopupCommonMiniFrameUI			m_CommonFrameUI;

	private GameObject						m_ContentsUIObj;
	private KingdomActionPopupContentsUI	m_ContentsUI;

	private TerritoryData					m_CurrTerritoryData;
	private KingdomData.LandData			m_SelectedLandData;
	private GLEnum.KingdomActionType		m_SelectedActionType;
	private long							m_SelectedTarget;
	private bool							m_IsCloseConfirm;
	private Action							m_EndProcessCallBack;

	public KingdomActionPopup()
	{
		m_CurrTerritoryData = DM.Inst.UserInfoData.CurrTerritoryData;
		m_SelectedLandData = null;
		m_SelectedActionType = GLEnum.KingdomActionType.None;
		m_SelectedTarget = 0L;
		m_IsCloseConfirm = false;
		m_EndProcessCallBack = null;
	}

	public KingdomData.LandData SelectedLandData
	{
		set { m_SelectedLandData = value; }
	}

	public GLEnum.KingdomActionType SelectedActionType
	{
		set { m_SelectedActionType = value; }
	}

	public long SelectedTarget
	{
		set { m_SelectedTarget = value; }
	}

	/// <summary>
	/// Set once the action has started, so the end-of-process callback runs when the popup goes.
	/// </summary>
	public bool IsCloseConfirm
	{
		set { m_IsCloseConfirm = value; }
	}

	public Action EndProcessCallBack
	{
		set { m_EndProcessCallBack = value; }
	}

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
		Action callBack = m_EndProcessCallBack;
		m_EndProcessCallBack = null;
		if (m_IsCloseConfirm && callBack != null)
			callBack();

		base.DestroyPopup();
	}

	public void SetDefaultTitle()
	{
		SetTitle(GL.Inst.LocalStringMgr.GetPopupTitle(GLEnum.PopupType.KingdomActionPopup));
	}

	public void SetTitle(string titleText)
	{
		m_CommonFrameUI.Title = titleText;
	}

	protected override void FindGameObjects()
	{
		m_PopupRootObj = Instantiate(Resources.Load("Prefabs/Popup/KingdomActionPopup")) as GameObject;
		m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;

		m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;

		m_CommonFrameUIObj = Instantiate(Resources.Load("Prefabs/Popup/Common/CommonMiniFrameUI")) as GameObject;
		m_CommonFrameUIObj.transform.parent = m_PopupPanelObj.transform;
		SetObjectZPos(m_CommonFrameUIObj, 0f);

		m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;

		base.FindGameObjects();
	}

	protected override void InitScripts()
	{
		m_CommonFrameUI = m_CommonFrameUIObj.AddComponent<PopupCommonMiniFrameUI>();
		m_CommonFrameUI.m_CloseBtnClickCallBack = OnCloseBtnClick;
		// The frame covers the whole screen, as the other kingdom action popups do.
		m_CommonFrameUI.m_PopupWidth = GL.Inst.UICameraScreenSize.x;
		m_CommonFrameUI.m_PopupHeight = GL.Inst.UICameraScreenSize.y;

		// The contents read these in their Start, so they are handed on before it runs.
		m_ContentsUI = m_ContentsUIObj.AddComponent<KingdomActionPopupContentsUI>();
		m_ContentsUI.m_ActionPopup = this;
		m_ContentsUI.m_ActionPopupPanel = m_PopupPanel;
		m_ContentsUI.m_LandData = m_SelectedLandData;
		m_ContentsUI.m_ActionType = m_SelectedActionType;
		m_ContentsUI.m_Target = m_SelectedTarget;
		m_ContentsUI.m_CurrTerritoryData = m_CurrTerritoryData;

		base.InitScripts();
	}

	private void OnCloseBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		ClosePopup();
	}
}
