using UnityEngine;

/// <summary>
/// Popup base with the tabbed frame (title, up to four tabs, tip and close button). Subclasses
/// set m_PopupPanelObj before calling base.FindGameObjects, fill the frame in
/// SetCommonFrameUIData and switch their contents in OnTabBtnClick.
/// </summary>
public class TabbedFramePopupBase : ScalablePopupBase
{
	protected GameObject				m_CommonFrameUIObj;
	protected PopupCommonTabbedFrameUI	m_CommonFrameUI;

	protected bool						m_LoadPopupComplete;

	// A tip state set before the frame is loaded waits for LateLoadPopup.
	private bool?						m_PendingActiveTip;

	public TabbedFramePopupBase() : base()
	{
		m_LoadPopupComplete = false;
	}

	public override void LateLoadPopup()
	{
		m_LoadPopupComplete = true;
		if (m_PendingActiveTip.HasValue)
			m_CommonFrameUI.ActiveTip = m_PendingActiveTip.Value;
		SetCommonFrameUIData();
		base.LateLoadPopup();
	}

	protected override void FindGameObjects()
	{
		if (m_PopupPanelObj == null)
		{
			GL.Inst.DebugLogWarning("TabbedFramePopupBase::FindGameObjects() : m_PopupPanelObj is null!");
			return;
		}
		m_CommonFrameUIObj = Instantiate(Resources.Load("Prefabs/Popup/Common/CommonTabbedFrameUI")) as GameObject;
		m_CommonFrameUIObj.transform.parent = m_PopupPanelObj.transform;
		SetObjectZPos(m_CommonFrameUIObj, 0f);

		base.FindGameObjects();
	}

	protected override void InitScripts()
	{
		m_CommonFrameUI = m_CommonFrameUIObj.AddComponent<PopupCommonTabbedFrameUI>();
		m_CommonFrameUI.m_CloseBtnClickCallBack = OnCloseBtnClick;
		m_CommonFrameUI.m_TabBtnClickCallBack = OnTabBtnClick;

		base.InitScripts();
	}

	/// <summary>
	/// Shows or hides the frame's tip.
	/// </summary>
	public bool ActiveTip
	{
		set
		{
			if (m_LoadPopupComplete)
				m_CommonFrameUI.ActiveTip = value;
			else
				m_PendingActiveTip = value;
		}
	}

	public void ActivateNewMark(int tabIndex, bool active)
	{
		if (m_LoadPopupComplete)
			m_CommonFrameUI.ActivateNewMark(tabIndex, active);
	}

	protected virtual void SetCommonFrameUIData() { }

	protected virtual void OnTabBtnClick(int index) { }

	protected virtual void OnCloseBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		HidePopup();
	}
}
