/*
 * Adds the shared main frame to a popup in three steps. FindGameObjects instantiates the frame
 * prefab under m_PopupPanelObj, InitScripts attaches PopupCommonMainFrameUI and wires its close
 * button to OnCloseBtnClick, and LateLoadPopup fills the frame through SetCommonFrameUIData.
 * InitScripts needs the object that FindGameObjects created, so the two must run in that order.
 */
using UnityEngine;

/// <summary>
/// Popup base with the full-screen main frame (title, tip and close button). Subclasses set
/// m_PopupPanelObj before calling base.FindGameObjects and fill the frame in SetCommonFrameUIData.
/// </summary>
public class MainFramePopupBase : ScalablePopupBase
{
	protected GameObject				m_CommonFrameUIObj;
	protected PopupCommonMainFrameUI	m_CommonFrameUI;

	protected bool						m_LoadPopupComplete;

	public MainFramePopupBase() : base()
	{
		m_LoadPopupComplete = false;
	}

	public override void LateLoadPopup()
	{
		// The flag is set before SetCommonFrameUIData, so overrides already see the load as
		// complete.
		m_LoadPopupComplete = true;
		SetCommonFrameUIData();
		base.LateLoadPopup();
	}

	protected override void FindGameObjects()
	{
		if (m_PopupPanelObj == null)
		{
			GL.Inst.DebugLogWarning("MainFramePopupBase::FindGameObjects() : m_PopupPanelObj is null!");
			// Without a panel the frame has nothing to be parented to, so neither the frame nor
			// the base lookups are done.
			return;
		}
		m_CommonFrameUIObj = Instantiate(Resources.Load("Prefabs/Popup/Common/CommonMainFrameUI")) as GameObject;
		m_CommonFrameUIObj.transform.parent = m_PopupPanelObj.transform;
		SetObjectZPos(m_CommonFrameUIObj, 0f);

		base.FindGameObjects();
	}

	protected override void InitScripts()
	{
		m_CommonFrameUI = m_CommonFrameUIObj.AddComponent<PopupCommonMainFrameUI>();
		m_CommonFrameUI.m_CloseBtnClickCallBack = OnCloseBtnClick;

		base.InitScripts();
	}

	protected virtual void SetCommonFrameUIData() { }

	protected virtual void OnCloseBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		// Subclasses can override this to do more on close; the base version only plays the sound
		// and hides the popup.
		HidePopup();
	}
}
