/*
 * Sets up the popup body when Unity calls Start. It finds child objects by fixed paths, wires OK
 * and Cancel by method name, then fills the labels and the input from the properties of
 * m_IconTextInputPopup. On OK the trimmed text goes through three checks in order, and the first
 * failure stops it with the popup left open: bad length shows an alert, an unchanged default when
 * CanDefaultValuePass is false is ignored silently, and a filter word shows an alert.
 */
using UnityEngine;

/// <summary>
/// Body of IconTextInputPopup. It checks the entered text (length, unchanged default, filter
/// words) and hands a valid value to m_IconTextInputPopup.OnInputBtnClick.
/// </summary>
public class IconTextInputPopupContentsUI : MonoBehaviour
{
	/// <summary>
	/// IconTextInputPopup.InitScripts sets this right after AddComponent. Start runs later, so the
	/// reference is in place when SetUIData reads it.
	/// </summary>
	public IconTextInputPopup m_IconTextInputPopup;

	private GameObject	m_OKBtnObj;
	private GameObject	m_CancelBtnObj;

	private UISprite	m_IconSprite;
	private UILabel		m_InputTitleLabel;
	private UIInput		m_InputInputComp;
	private UISprite	m_OKBtnIconSprite;
	private UILabel		m_OKBtnLabel;
	private UILabel		m_CancelBtnLabel;

	private void Start()
	{
		FindGameObjects();
		InitScripts();
		SetUIData();
	}

	private void FindGameObjects()
	{
		Transform anchorM = transform.Find("Anchor_MM/Offset/Anchor_M");
		m_OKBtnObj = anchorM.Find("ButtonUI/OK").gameObject;
		m_CancelBtnObj = anchorM.Find("ButtonUI/Cancel").gameObject;

		m_IconSprite = anchorM.Find("InputUI/IconSprite").GetComponent<UISprite>();
		m_InputTitleLabel = anchorM.Find("InputUI/LabelOffset/TitleLabel").GetComponent<UILabel>();
		m_InputInputComp = anchorM.Find("InputUI/InputBGSprite").GetComponent<UIInput>();
		m_OKBtnIconSprite = m_OKBtnObj.transform.Find("IconSprite").GetComponent<UISprite>();
		m_OKBtnLabel = m_OKBtnObj.transform.Find("LabelOffset/BtnLabel").GetComponent<UILabel>();
		m_CancelBtnLabel = m_CancelBtnObj.transform.Find("LabelOffset/BtnLabel").GetComponent<UILabel>();
	}

	private void InitScripts()
	{
		// Handlers are named by string, so they must keep the names OnOKBtnClick and
		// OnCancelBtnClick.
		GL.Inst.InstallButtonMsg(m_OKBtnObj, gameObject, "OnOKBtnClick");
		GL.Inst.InstallButtonMsg(m_CancelBtnObj, gameObject, "OnCancelBtnClick");
	}

	private void SetUIData()
	{
		IconTextInputPopup popup = m_IconTextInputPopup;

		m_IconSprite.spriteName = popup.IconSpriteName;
		m_InputTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(popup.PopupTitle);
		m_OKBtnIconSprite.spriteName = popup.ButtonIconSpriteName;
		// A null or empty InputButtonString falls back to the localized OK text.
		m_OKBtnLabel.text = string.IsNullOrEmpty(popup.InputButtonString) ? GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.OK) : popup.InputButtonString;
		m_CancelBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Cancel);

		m_InputInputComp.value = (popup.DefaultValue == null) ? string.Empty : popup.DefaultValue;
		m_InputInputComp.defaultText = string.Empty;
		// Typing is capped at MaxCharCount; the int.MaxValue default leaves it effectively
		// unlimited.
		m_InputInputComp.characterLimit = popup.MaxCharCount;
	}

	private void OnOKBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		IconTextInputPopup popup = m_IconTextInputPopup;
		string sendString = m_InputInputComp.value.Trim();

		// Worked case: with MinCharCount 2 and MaxCharCount 8, "  a " trims to "a" (length 1) and
		// is rejected. The alert then formats the input title, 2 and 8 into the localized length
		// message.
		if (sendString.Length < popup.MinCharCount || sendString.Length > popup.MaxCharCount)
		{
			string inputTitle = GL.Inst.LocalStringMgr.GetButtonString(popup.PopupTitle);
			string title = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.InvalidInputTitle);
			string message = string.Format(GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.InputCharLengthMessage),
				inputTitle, popup.MinCharCount, popup.MaxCharCount);

			GL.Inst.ShowAlertPopup(title, message);
			return;
		}

		// No alert here and the popup stays open. When DefaultValue is null, Equals returns false,
		// so this check never blocks.
		if (popup.CanDefaultValuePass == false && sendString.Equals(popup.DefaultValue))
			return;

		if (!string.IsNullOrEmpty(popup.FilterText))
		{
			foreach (string filter in popup.FilterText.Split(','))
			{
				// Empty entries from doubled or trailing commas are skipped. The text matches as
				// typed or in lower case, so the filter "admin" rejects "MyAdmin", but a filter
				// with upper-case letters only matches text typed the same way.
				if (!string.IsNullOrEmpty(filter) && (sendString.Contains(filter) || sendString.ToLower().Contains(filter)))
				{
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidInputFilterTitle, GLEnum.MessageStringType.InvalidInputFilterMessage);
					return;
				}
			}
		}

		// Passing true lets the popup route the text through InputConfirmCallBack when one is set.
		popup.OnInputBtnClick(true, sendString);
	}

	private void OnCancelBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		// Cancel skips every check and closes with (false, "").
		m_IconTextInputPopup.OnInputBtnClick(false, string.Empty);
	}
}
