/*
 * Creates the shared twin-tab frame and wires it into the popup's load sequence. FindGameObjects
 * instantiates the frame prefab under the popup panel. InitScripts attaches the frame script and
 * hands it the close and tab click callbacks, the four pane sizes and the two pane lists.
 * LateLoadPopup then raises the loaded flag before SetCommonFrameUIData runs, so subclass setters
 * called from there reach the frame at once.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Popup base with the twin-tab frame: a left and a right tabbed pane side by side. Subclasses set
/// the pane sizes in InitVariables, add their pane objects to m_LeftTabObjs/m_RightTabObjs in
/// FindGameObjects before calling base, and fill the frame in SetCommonFrameUIData.
/// </summary>
public class TwinTabFramePopupBase : ScalablePopupBase
{
	protected GameObject				m_CommonFrameUIObj;
	protected PopupCommonTwinTabFrameUI	m_CommonFrameUI;

	protected float						m_LeftTabWidth;
	protected float						m_LeftTabHeight;
	protected float						m_RightTabWidth;
	protected float						m_RightTabHeight;

	/// <summary>
	/// These same list objects are handed to the frame in InitScripts, so objects added to them
	/// afterwards are also seen by the frame.
	/// </summary>
	protected List<GameObject>			m_LeftTabObjs	= new List<GameObject>();
	protected List<GameObject>			m_RightTabObjs	= new List<GameObject>();

	/// <summary>
	/// Stays false until LateLoadPopup; subclass setters read it to decide whether to push a value
	/// to the frame now or only store it.
	/// </summary>
	protected bool						m_LoadPopupComplete;

	public TwinTabFramePopupBase() : base()
	{
		m_LoadPopupComplete = false;
	}

	public override void LateLoadPopup()
	{
		// Raised before SetCommonFrameUIData so that setters called from it update the frame
		// instead of just storing the value.
		m_LoadPopupComplete = true;
		SetCommonFrameUIData();
		base.LateLoadPopup();
	}

	protected override void FindGameObjects()
	{
		if (m_PopupPanelObj == null)
		{
			// No frame is created here and base.FindGameObjects is skipped.
			GL.Inst.DebugLogWarning("TwinTabFramePopupBase::FindGameObjects() : m_PopupPanelObj is null!");
			return;
		}
		m_CommonFrameUIObj = Instantiate(Resources.Load("Prefabs/Popup/Common/CommonTwinTabFrameUI")) as GameObject;
		m_CommonFrameUIObj.transform.parent = m_PopupPanelObj.transform;
		SetObjectZPos(m_CommonFrameUIObj, 0f);

		base.FindGameObjects();
	}

	protected override void InitScripts()
	{
		m_CommonFrameUI = m_CommonFrameUIObj.AddComponent<PopupCommonTwinTabFrameUI>();
		m_CommonFrameUI.m_CloseBtnClickCallBack = OnCloseBtnClick;
		m_CommonFrameUI.m_LeftTabBtnClickCallBack = OnLeftTabBtnClick;
		m_CommonFrameUI.m_RightTabBtnClickCallBack = OnRightTabBtnClick;
		// The sizes are copied here, so InitVariables must have set them already; later changes to
		// these floats do not reach the frame.
		m_CommonFrameUI.m_LeftTabWidth = m_LeftTabWidth;
		m_CommonFrameUI.m_LeftTabHeight = m_LeftTabHeight;
		m_CommonFrameUI.m_RightTabWidth = m_RightTabWidth;
		m_CommonFrameUI.m_RightTabHeight = m_RightTabHeight;
		m_CommonFrameUI.m_LeftTabObjs = m_LeftTabObjs;
		m_CommonFrameUI.m_RightTabObjs = m_RightTabObjs;

		base.InitScripts();
	}

	protected virtual void SetCommonFrameUIData() { }

	protected virtual void OnLeftTabBtnClick(int index) { }

	protected virtual void OnRightTabBtnClick(int index) { }

	protected virtual void OnCloseBtnClick()
	{
		// The default close plays the button sound and hides the popup; subclasses may override
		// it.
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		HidePopup();
	}
}
