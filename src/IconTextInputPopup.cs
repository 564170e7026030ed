using System;
using UnityEngine;

/// <summary>
/// Text-entry popup with an icon beside the input and an icon on its OK button (e.g. a diamond
/// cost). Callers set the properties right after ShowPopup. On a valid OK, InputConfirmCallBack
/// (when set) is asked first and closes the popup by answering true; InputEndingCallBack is called
/// once, when the popup closes: with (true, text) after a confirmed OK, otherwise (false, "").
/// </summary>
public class IconTextInputPopup : MiniFramePopupBase
{
	private const float POPUP_WIDTH = 560f;
	private const float POPUP_HEIGHT = 380f;

	private GameObject						m_ContentsUIObj;
	private IconTextInputPopupContentsUI	m_ContentsUI;

	private bool							m_InputOK;
	private string							m_InputString;

	public IconTextInputPopup()
	{
		PopupType = GLEnum.PopupType.InputPopup;
		MinCharCount = 0;
		MaxCharCount = int.MaxValue;
		FilterText = string.Empty;
		DefaultValue = string.Empty;
		CanDefaultValuePass = false;
		InputButtonString = string.Empty;
		IconSpriteName = string.Empty;
		ButtonIconSpriteName = string.Empty;
		m_InputOK = false;
		m_InputString = string.Empty;
	}

	// Frame title.
	public GLEnum.PopupType PopupType { get; set; }
	// Title above the input.
	public GLEnum.ButtonStringType PopupTitle { get; set; }
	public int MinCharCount { get; set; }
	public int MaxCharCount { get; set; }
	/// <summary>
	/// Comma-separated words the text may not contain.
	/// </summary>
	public string FilterText { get; set; }
	public string DefaultValue { get; set; }
	/// <summary>
	/// false: OK with the unchanged default does nothing.
	/// </summary>
	public bool CanDefaultValuePass { get; set; }
	public string InputButtonString { get; set; }
	public string IconSpriteName { get; set; }
	public string ButtonIconSpriteName { get; set; }
	public Action<string, Action<bool>> InputConfirmCallBack { get; set; }
	public Action<bool, string> InputEndingCallBack { get; set; }

	public override void DestroyPopup()
	{
		Action<bool, string> callBack = InputEndingCallBack;
		InputEndingCallBack = null;
		if (callBack != null)
		{
			callBack(m_InputOK, m_InputString);
		}

		base.DestroyPopup();
	}

	/// <summary>
	/// inputOK true: the text passed the checks; it is confirmed through InputConfirmCallBack first.
	/// </summary>
	public void OnInputBtnClick(bool inputOK, string inputString)
	{
		if (inputOK && InputConfirmCallBack != null)
		{
			string text = inputString.Trim();
			InputConfirmCallBack(text, (ok) =>
			{
				if (ok)
					CloseWith(true, text);
			});
			return;
		}

		CloseWith(inputOK, inputString.Trim());
	}

	private void CloseWith(bool inputOK, string inputString)
	{
		m_InputOK = inputOK;
		m_InputString = inputString;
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
		m_PopupRootObj = Instantiate(Resources.Load("Prefabs/Popup/IconTextInputPopup")) as GameObject;
		m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;

		m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;
		m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;

		base.FindGameObjects();
	}

	protected override void InitScripts()
	{
		m_ContentsUI = m_ContentsUIObj.AddComponent<IconTextInputPopupContentsUI>();
		m_ContentsUI.m_IconTextInputPopup = this;

		base.InitScripts();
	}

	protected override void SetCommonFrameUIData()
	{
		m_CommonFrameUI.Title = GL.Inst.LocalStringMgr.GetPopupTitle(PopupType);
	}
}
