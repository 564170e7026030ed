using UnityEngine;

/// <summary>
/// Text-entry popup (names, passwords). Callers set the properties before the popup loads, because
/// InitScripts copies them into the contents only once. InputEndingCallBack is called once, when
/// the popup closes: with (true, text) after a valid OK, otherwise with (false, "").
/// </summary>
public class InputPopup : MiniFramePopupBase
{
	private const float POPUP_WIDTH = 560f;
	private const float POPUP_HEIGHT = 350f;

	private GameObject m_ContentsUIObj;
	private InputPopupContentsUI m_ContentsUI;

	private System.Action<bool, string> m_InputEndingCallBack;

	private string m_InputTitle;
	private string m_MessageText;
	private int m_MinCharCount;
	private int m_MaxCharCount;
	private string m_FilterText;
	private string m_DefaultValue;
	private bool m_IsPassword;

	private bool m_InputOK;
	private string m_InputString;

	public InputPopup()
	{
		m_InputEndingCallBack = null;
		m_InputTitle = string.Empty;
		m_MessageText = string.Empty;
		m_MinCharCount = 0;
		m_MaxCharCount = int.MaxValue;
		m_FilterText = string.Empty;
		m_DefaultValue = string.Empty;
		m_IsPassword = false;
		m_InputOK = false;
		m_InputString = string.Empty;
	}

	public System.Action<bool, string> InputEndingCallBack
	{
		get { return m_InputEndingCallBack; }
		set { m_InputEndingCallBack = value; }
	}

	/// <summary>
	/// The name of what is entered, shown above the input and in the length message.
	/// </summary>
	public string InputTitle
	{
		get { return m_InputTitle; }
		set { m_InputTitle = value; }
	}

	public string MessageText
	{
		get { return m_MessageText; }
		set { m_MessageText = value; }
	}

	public int MinCharCount
	{
		get { return m_MinCharCount; }
		set { m_MinCharCount = value; }
	}

	public int MaxCharCount
	{
		get { return m_MaxCharCount; }
		set { m_MaxCharCount = value; }
	}

	/// <summary>
	/// Comma-separated words the text may not contain.
	/// </summary>
	public string FilterText
	{
		get { return m_FilterText; }
		set { m_FilterText = value; }
	}

	public string DefaultValue
	{
		get { return m_DefaultValue; }
		set { m_DefaultValue = value; }
	}

	public bool IsPassword
	{
		get { return m_IsPassword; }
		set { m_IsPassword = value; }
	}

	public override void DestroyPopup()
	{
		// Cleared after the call so the caller is not told twice.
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
		m_InputString = inputString.Trim();
		HidePopup();
	}

	protected override void InitVariables()
	{
		base.InitVariables();

		m_PopupWidth = POPUP_WIDTH;
		m_PopupHeight = POPUP_HEIGHT;
	}

	protected override void FindGameObjects()
	{
		m_PopupRootObj = Instantiate(Resources.Load("Prefabs/Popup/InputPopup")) as GameObject;
		m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;

		m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;
		m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;

		base.FindGameObjects();
	}

	protected override void InitScripts()
	{
		m_ContentsUI = m_ContentsUIObj.AddComponent<InputPopupContentsUI>();
		m_ContentsUI.m_InputPopup = this;

		base.InitScripts();
	}

	protected override void SetCommonFrameUIData()
	{
		m_CommonFrameUI.Title = GL.Inst.LocalStringMgr.GetPopupTitle(GLEnum.PopupType.InputPopup);
	}
}
