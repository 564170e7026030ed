/*
 * Multi-line input popup. FindGameObjects loads the prefab under the game UI root, InitScripts
 * attaches InputContentsPopupContentsUI with a back-reference, and the contents read InputTitle
 * and DefaultValue in their own Start. OnInputBtnClick stores the trimmed result and hides the
 * popup. DestroyPopup reports whatever is stored, so a popup destroyed without any click reports
 * the constructor's (false, "").
 */
using UnityEngine;

/// <summary>
/// Multi-line text popup (guild notice, guild description). Callers set the properties right
/// after ShowPopup; InitScripts hands them to the contents. InputEndingCallBack is called once,
/// when the popup closes: with (true, text) after OK, otherwise with (false, "").
/// </summary>
public class InputContentsPopup : MiniFramePopupBase
{
	private const float POPUP_WIDTH = 640f;
	private const float POPUP_HEIGHT = 460f;

	private GameObject						m_ContentsUIObj;
	private InputContentsPopupContentsUI	m_ContentsUI;

	private System.Action<bool, string>		m_InputEndingCallBack;
	private string							m_InputTitle;
	private string							m_DefaultValue;

	/// <summary>
	/// Holds the result until DestroyPopup; it stays (false, "") unless a button was clicked.
	/// </summary>
	private bool							m_InputOK;
	private string							m_InputString;

	public InputContentsPopup()
	{
		m_InputTitle = string.Empty;
		m_DefaultValue = string.Empty;
		m_InputOK = false;
		m_InputString = string.Empty;
	}

	public System.Action<bool, string> InputEndingCallBack
	{
		get { return m_InputEndingCallBack; }
		set { m_InputEndingCallBack = value; }
	}

	public string InputTitle
	{
		get { return m_InputTitle; }
		set { m_InputTitle = value; }
	}

	public string DefaultValue
	{
		get { return m_DefaultValue; }
		set { m_DefaultValue = value; }
	}

	public override void DestroyPopup()
	{
		// The callback is cleared after it runs, so a later DestroyPopup does not report again.
		if (m_InputEndingCallBack != null)
		{
			m_InputEndingCallBack(m_InputOK, m_InputString);
			m_InputEndingCallBack = null;
		}

		base.DestroyPopup();
	}

	public void OnInputBtnClick(bool inputOK, string inputString)
	{
		m_InputOK = inputOK;
		// The contents pass the raw text on OK, so only this line trims it. Leading and trailing
		// spaces and blank lines are dropped.
		m_InputString = inputString.Trim();
		HidePopup();
	}

	protected override void InitVariables()
	{
		base.InitVariables();

		// Set after base.InitVariables so these sizes replace any values the base assigned.
		m_PopupWidth = POPUP_WIDTH;
		m_PopupHeight = POPUP_HEIGHT;
	}

	protected override void FindGameObjects()
	{
		// The prefab must contain PopupPanel/ContentsUI, which the next lines look up.
		m_PopupRootObj = Instantiate(Resources.Load("Prefabs/Popup/InputContentsPopup")) as GameObject;
		m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;

		m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;
		m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;

		base.FindGameObjects();
	}

	protected override void InitScripts()
	{
		// The back-reference is set right after AddComponent, before the component's Start reads
		// it.
		m_ContentsUI = m_ContentsUIObj.AddComponent<InputContentsPopupContentsUI>();
		m_ContentsUI.m_InputContentsPopup = this;

		base.InitScripts();
	}

	protected override void SetCommonFrameUIData()
	{
		m_CommonFrameUI.Title = GL.Inst.LocalStringMgr.GetPopupTitle(GLEnum.PopupType.InputContentsPopup);
	}
}
