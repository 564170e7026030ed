/*
 * Input popup with no separate contents component. FindGameObjects caches the labels, the input
 * and the buttons from the prefab, and InitScripts wires the buttons to this object and copies the
 * public fields into the UI once. Later changes to the text fields do not reach the UI, but
 * OnOKBtnClick reads MinCharCount, MaxCharCount, FilterText and AllowEmpty when clicked. OK trims
 * the text and only stores it and hides the popup when it passes; DestroyPopup then hands the
 * stored result to InputEndingCallBack. There is no unchanged-default check, so OK with the
 * default text closes with (true, default).
 */
using System;
using UnityEngine;

/// <summary>
/// Text-entry popup with its own title and a tip above the message. Callers set the properties
/// before the popup loads. InputEndingCallBack is called once, when the popup closes: with
/// (true, text) after a valid OK, otherwise with (false, ""). AllowEmpty lets an empty text
/// through OK; otherwise the length limits apply.
/// </summary>
public class InputWithTipPopup : MiniFramePopupBase
{
	private const float POPUP_WIDTH = 620f;
	private const float POPUP_HEIGHT = 420f;

	private GameObject m_ContentsUIObj;
	private GameObject m_OKBtnObj;
	private GameObject m_CancelBtnObj;

	private UILabel m_TipLabel;
	private UILabel m_MessageLabel;
	private UILabel m_InputTitleLabel;
	private UIInput m_InputComp;
	private UILabel m_OKBtnLabel;
	private UILabel m_CancelBtnLabel;

	/// <summary>
	/// Plain public fields rather than properties. InitScripts reads the display fields and
	/// OnOKBtnClick reads the limits.
	/// </summary>
	public Action<bool, string> InputEndingCallBack;
	public string PopupTitle;
	public string TipText;
	public string MessageText;
	public string InputTitle;
	public int MinCharCount;
	public int MaxCharCount;
	public string FilterText;
	public string DefaultValue;
	public bool IsPassword;
	/// <summary>
	/// When true, a text that trims to empty skips both the length check and the filter check and
	/// closes with (true, "").
	/// </summary>
	public bool AllowEmpty;

	/// <summary>
	/// The result stays (false, "") unless OK or Cancel sets it.
	/// </summary>
	private bool m_InputOK;
	private string m_InputString;

	public InputWithTipPopup()
	{
		InputEndingCallBack = null;
		PopupTitle = string.Empty;
		TipText = string.Empty;
		MessageText = string.Empty;
		InputTitle = string.Empty;
		MinCharCount = 0;
		MaxCharCount = int.MaxValue;
		FilterText = string.Empty;
		DefaultValue = string.Empty;
		IsPassword = false;
		AllowEmpty = false;
		m_InputOK = false;
		m_InputString = string.Empty;
	}

	public override void DestroyPopup()
	{
		// Cleared before the call so the caller is told once, even if it opens a new input popup.
		Action<bool, string> callBack = InputEndingCallBack;
		InputEndingCallBack = null;
		if (callBack != null)
			callBack(m_InputOK, m_InputString);

		base.DestroyPopup();
	}

	protected override void InitVariables()
	{
		base.InitVariables();

		m_PopupWidth = POPUP_WIDTH;
		m_PopupHeight = POPUP_HEIGHT;
	}

	protected override void FindGameObjects()
	{
		m_PopupRootObj = Instantiate(Resources.Load("Prefabs/Popup/InputWithTipPopup")) as GameObject;
		m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;

		m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;
		m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;

		// The paths below are relative to Anchor_MM/Offset, so in this prefab TipUI, MessageUI,
		// InputUI and ButtonUI sit directly under Offset.
		Transform anchorM = m_ContentsUIObj.transform.Find("Anchor_MM/Offset");
		m_TipLabel = anchorM.Find("TipUI/LabelOffset/TipLabel").GetComponent<UILabel>();
		m_MessageLabel = anchorM.Find("MessageUI/LabelOffset/MessageLabel").GetComponent<UILabel>();
		m_InputTitleLabel = anchorM.Find("InputUI/Input/LabelOffset/TitleLabel").GetComponent<UILabel>();
		m_InputComp = anchorM.Find("InputUI/Input/InputBGSprite").GetComponent<UIInput>();
		m_OKBtnObj = anchorM.Find("ButtonUI/OK").gameObject;
		m_CancelBtnObj = anchorM.Find("ButtonUI/Cancel").gameObject;
		m_OKBtnLabel = m_OKBtnObj.transform.Find("LabelOffset/BtnLabel").GetComponent<UILabel>();
		m_CancelBtnLabel = m_CancelBtnObj.transform.Find("LabelOffset/BtnLabel").GetComponent<UILabel>();

		base.FindGameObjects();
	}

	protected override void InitScripts()
	{
		// Handlers are named by string and live on this object, so the two methods below must keep
		// these names.
		GL.Inst.InstallButtonMsg(m_OKBtnObj, gameObject, "OnOKBtnClick");
		GL.Inst.InstallButtonMsg(m_CancelBtnObj, gameObject, "OnCancelBtnClick");

		// These texts are read now, once, so they have to be set before the popup loads.
		m_TipLabel.text = TipText;
		m_MessageLabel.text = MessageText;
		m_InputTitleLabel.text = InputTitle;
		m_OKBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.OK);
		m_CancelBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Cancel);

		// A null DefaultValue shows as an empty field, and the empty defaultText shows no
		// placeholder.
		m_InputComp.value = (DefaultValue == null) ? string.Empty : DefaultValue;
		m_InputComp.defaultText = string.Empty;
		m_InputComp.inputType = IsPassword ? UIInput.InputType.Password : UIInput.InputType.Standard;
		// Typing is capped at MaxCharCount, and the length is checked again on OK.
		m_InputComp.characterLimit = MaxCharCount;

		base.InitScripts();
	}

	protected override void SetCommonFrameUIData()
	{
		// The title comes straight from PopupTitle, not from the localized popup-title lookup the
		// other input popups use.
		m_CommonFrameUI.Title = PopupTitle;
	}

	private void OnOKBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		string sendString = m_InputComp.value.Trim();

		// Trace: with AllowEmpty true, "   " trims to "", both checks are skipped and the result
		// is (true, ""). With AllowEmpty false, "" and MinCharCount 0 pass the length check, and
		// no word matches, so the result is also (true, "").
		if (!(AllowEmpty && sendString.Length == 0))
		{
			// Length is measured after trimming.
			if (sendString.Length < MinCharCount || sendString.Length > MaxCharCount)
			{
				// The three format arguments are InputTitle, MinCharCount and MaxCharCount. For
				// example, "Code", 4 and 6 for a three-letter entry.
				string title = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.InvalidNickNameTitle);
				string message = string.Format(GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.InputCharLengthMessage),
					InputTitle, MinCharCount, MaxCharCount);
				GL.Inst.ShowAlertPopup(title, message);
				return;
			}

			if (!string.IsNullOrEmpty(FilterText))
			{
				// The filter words are lower case; the text matches as typed or in lower case.
				foreach (string filter in FilterText.Split(','))
				{
					// Empty entries from doubled or trailing commas are skipped. An upper-case
					// filter word only matches text typed the same way.
					if (!string.IsNullOrEmpty(filter) && (sendString.Contains(filter) || sendString.ToLower().Contains(filter)))
					{
						GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidInputFilterTitle, GLEnum.MessageStringType.InvalidInputFilterMessage);
						return;
					}
				}
			}
		}

		// Only reached after the checks pass or are skipped. The result is stored here and
		// reported by DestroyPopup.
		m_InputOK = true;
		m_InputString = sendString;
		HidePopup();
	}

	private void OnCancelBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		// Cancel bypasses every check, so the callback gets (false, "").
		m_InputOK = false;
		m_InputString = string.Empty;
		HidePopup();
	}
}
