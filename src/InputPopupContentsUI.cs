/*
 * Sets up the popup body when Unity calls Start, after InputPopup.InitScripts has set
 * m_InputPopup. It finds child objects by fixed paths, wires OK and Cancel by method name, and
 * copies MessageText, InputTitle, DefaultValue, IsPassword and MaxCharCount into the labels and
 * the input. The OK checks run in order, and the first failure returns with the popup still open.
 * Cancel closes with (false, "") without any check.
 */
using UnityEngine;

/// <summary>
/// Body of InputPopup. It checks the entered text (length, unchanged default, filter words) and
/// hands a valid value to m_InputPopup.OnInputBtnClick.
/// </summary>
public class InputPopupContentsUI : MonoBehaviour
{
	/// <summary>
	/// InputPopup.InitScripts sets this right after AddComponent, before Start.
	/// </summary>
	public InputPopup m_InputPopup;

	private GameObject m_OKBtnObj;
	private GameObject m_CancelBtnObj;

	private UILabel m_MessageLabel;
	private UILabel m_InputTitleLabel;
	private UIInput m_InputInputComp;
	private UILabel m_OKBtnLabel;
	private UILabel m_CancelBtnLabel;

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

		m_MessageLabel = anchorM.Find("TipUI/LabelOffset/TipLabel").GetComponent<UILabel>();
		m_InputTitleLabel = anchorM.Find("InputUI/Input/LabelOffset/TitleLabel").GetComponent<UILabel>();
		m_InputInputComp = anchorM.Find("InputUI/Input/InputBGSprite").GetComponent<UIInput>();
		m_OKBtnLabel = m_OKBtnObj.transform.Find("LabelOffset/BtnLabel").GetComponent<UILabel>();
		m_CancelBtnLabel = m_CancelBtnObj.transform.Find("LabelOffset/BtnLabel").GetComponent<UILabel>();
	}

	private void InitScripts()
	{
		// Handlers are named by string, so OnOKBtnClick and OnCancelBtnClick must keep these
		// names.
		GL.Inst.InstallButtonMsg(m_OKBtnObj, gameObject, "OnOKBtnClick");
		GL.Inst.InstallButtonMsg(m_CancelBtnObj, gameObject, "OnCancelBtnClick");
	}

	private void SetUIData()
	{
		m_MessageLabel.text = m_InputPopup.MessageText;
		m_InputTitleLabel.text = m_InputPopup.InputTitle;
		m_OKBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.OK);
		m_CancelBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Cancel);

		m_InputInputComp.value = (m_InputPopup.DefaultValue == null) ? string.Empty : m_InputPopup.DefaultValue;
		m_InputInputComp.defaultText = string.Empty;
		// Password mode masks the typed characters.
		m_InputInputComp.inputType = m_InputPopup.IsPassword ? UIInput.InputType.Password : UIInput.InputType.Standard;
		// Typing is capped at MaxCharCount, and the length is checked again on OK.
		m_InputInputComp.characterLimit = m_InputPopup.MaxCharCount;
	}

	private void OnOKBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		string sendString = m_InputInputComp.value.Trim();

		// Length is measured after trimming.
		if (sendString.Length < m_InputPopup.MinCharCount || sendString.Length > m_InputPopup.MaxCharCount)
		{
			// The three format arguments are InputTitle, MinCharCount and MaxCharCount. For
			// example, with "Name", 2 and 10, a one-letter entry is formatted with those three
			// values.
			string title = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.InvalidNickNameTitle);
			string message = string.Format(GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.InputCharLengthMessage),
				m_InputPopup.InputTitle, m_InputPopup.MinCharCount, m_InputPopup.MaxCharCount);

			GL.Inst.ShowAlertPopup(title, message);
			return;
		}

		// Resubmitting the unchanged default does nothing.
		if (sendString.Equals(m_InputPopup.DefaultValue))
			return;

		// A null or empty FilterText skips word filtering.
		if (!string.IsNullOrEmpty(m_InputPopup.FilterText))
		{
			// The filter words are lower case; the text matches as typed or in lower case.
			foreach (string filter in m_InputPopup.FilterText.Split(','))
			{
				// Empty entries are skipped. For example, "abc,,xyz," splits into "abc", "",
				// "xyz", "", and only the two words are tested.
				if (!string.IsNullOrEmpty(filter) && (sendString.Contains(filter) || sendString.ToLower().Contains(filter)))
				{
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidInputFilterTitle, GLEnum.MessageStringType.InvalidInputFilterMessage);
					return;
				}
			}
		}

		// Reached only when every check passes. The popup trims again, which leaves the
		// already-trimmed text unchanged.
		m_InputPopup.OnInputBtnClick(true, sendString);
	}

	private void OnCancelBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		// Cancel ignores the typed text and reports an empty string.
		m_InputPopup.OnInputBtnClick(false, string.Empty);
	}
}
