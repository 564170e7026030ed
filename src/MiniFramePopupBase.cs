using System;
using UnityEngine;

/// <summary>
/// Popup base that adds the shared mini frame (title and close button); subclasses set
/// m_PopupWidth and m_PopupHeight in InitVariables after calling base, and must set
/// m_PopupPanelObj before calling base.FindGameObjects.
/// </summary>
public class MiniFramePopupBase : ScalablePopupBase
{
	protected GameObject				m_CommonFrameUIObj;
	protected PopupCommonMiniFrameUI	m_CommonFrameUI;

	protected float						m_PopupWidth;
	protected float						m_PopupHeight;

	private const float					DEFAULT_POPUP_WIDTH		= 720f;
	private const float					DEFAULT_POPUP_HEIGHT	= 480f;

	protected bool						m_LoadPopupComplete;

	public MiniFramePopupBase() : base()
	{
		m_LoadPopupComplete = false;
	}

	public override void LoadPopup()
	{
		base.LoadPopup();
	}

	public override void LateLoadPopup()
	{
		// The frame's Start has run by now, so its title can be set.
		m_LoadPopupComplete = true;
		SetCommonFrameUIData();
		base.LateLoadPopup();
	}

	protected override void InitVariables()
	{
		base.InitVariables();

		m_PopupWidth = DEFAULT_POPUP_WIDTH;
		m_PopupHeight = DEFAULT_POPUP_HEIGHT;
	}

	protected override void FindGameObjects()
	{
		if (m_PopupPanelObj == null)
		{
			GL.Inst.DebugLogWarning("MiniFramePopupBase::FindGameObjects() : m_PopupPanelObj is null!");
			return;
		}
		m_CommonFrameUIObj = Instantiate(Resources.Load("Prefabs/Popup/Common/CommonMiniFrameUI")) as GameObject;
		m_CommonFrameUIObj.transform.parent = m_PopupPanelObj.transform;
		SetObjectZPos(m_CommonFrameUIObj, 0f);

		base.FindGameObjects();
	}

	protected override void InitScripts()
	{
		m_CommonFrameUI = m_CommonFrameUIObj.AddComponent<PopupCommonMiniFrameUI>();
		m_CommonFrameUI.m_CloseBtnClickCallBack = OnCloseBtnClick;
		m_CommonFrameUI.m_PopupWidth = m_PopupWidth;
		m_CommonFrameUI.m_PopupHeight = m_PopupHeight;

		base.InitScripts();
	}

	protected virtual void SetCommonFrameUIData() { }

	protected virtual void OnCloseBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		HidePopup();
	}

	protected virtual void ChangePopupSize(float width, float height)
	{
		m_PopupWidth = width;
		m_PopupHeight = height;
		if (m_CommonFrameUI != null)
			m_CommonFrameUI.ChangePopupSize(width, height);
	}
}
