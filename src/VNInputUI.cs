/*
 * Collects one line of text for the visual novel. Awake looks up the title, input and OK button
 * and routes OK clicks to OnOKBtnClick. The caller sets the properties and then calls SetUIData,
 * which pushes them to the widgets. OnOKBtnClick trims the entry, checks its length and the filter
 * words, and only then passes it on.
 */
using UnityEngine;

/// <summary>
/// Name input panel of the visual novel (Anchor_MM/InputUI). VisualNovelUI sets the title, the
/// length limits, the filter words and the default value, then calls SetUIData and shows it. A
/// valid entry (same checks as InputPopupContentsUI) goes to VisualNovelUI.OnInputEnd.
/// </summary>
[AddComponentMenu("Project/Scenes/VisualNovelScene/UI/VNInputUI")]
public class VNInputUI : MonoBehaviour
{
	public VisualNovelUI m_VisualNovelUI = null;

	private string m_InputTitle = string.Empty;
	private int m_MinCharCount = 0;
	/// <summary>
	/// Unbounded unless set; SetUIData also uses it as the input's character limit.
	/// </summary>
	private int m_MaxCharCount = int.MaxValue;
	/// <summary>
	/// A comma-separated list of words that an entry must not contain.
	/// </summary>
	private string m_FilterText = string.Empty;
	private string m_DefaultValue = string.Empty;

	private GameObject m_OKBtnObj;
	private UILabel m_TitleLabel;
	private UIInput m_Input;
	private UILabel m_OKBtnLabel;

	public string InputTitle
	{
		get { return m_InputTitle; }
		set { m_InputTitle = value; }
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

	void Awake()
	{
		FindGameObjects();
		InitScripts();
	}

	private void FindGameObjects()
	{
		Transform inputField = transform.Find("InputField");
		m_OKBtnObj = inputField.Find("OKBtn").gameObject;
		m_TitleLabel = inputField.Find("LabelOffset/TitleLabel").GetComponent<UILabel>();
		m_Input = inputField.Find("InputBGSprite").GetComponent<UIInput>();
		m_OKBtnLabel = m_OKBtnObj.transform.Find("LabelOffset/BtnLabel").GetComponent<UILabel>();
	}

	private void InitScripts()
	{
		GL.Inst.InstallButtonMsg(m_OKBtnObj, gameObject, "OnOKBtnClick");
	}

	public void SetUIData()
	{
		m_TitleLabel.text = m_InputTitle;
		m_OKBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.OK);

		// A null default is shown as an empty field.
		m_Input.value = (m_DefaultValue == null) ? string.Empty : m_DefaultValue;
		m_Input.defaultText = string.Empty;
		m_Input.characterLimit = m_MaxCharCount;
	}

	private void OnOKBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		// The entry is trimmed first, so "  ab " counts as 2 characters.
		string sendString = m_Input.value.Trim();

		if (sendString.Length < m_MinCharCount || sendString.Length > m_MaxCharCount)
		{
			string title = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.InvalidNickNameTitle);
			// The message is formatted with the title, the minimum and the maximum, in that order.
			string message = string.Format(GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.InputCharLengthMessage),
				m_InputTitle, m_MinCharCount, m_MaxCharCount);

			GL.Inst.ShowAlertPopup(title, message);
			return;
		}

		if (!string.IsNullOrEmpty(m_FilterText))
		{
			foreach (string filter in m_FilterText.Split(','))
			{
				// Empty pieces from ",," are skipped. The entry matches as typed or lowercased,
				// but the filter word is not lowercased: the filter "abc" rejects "xABCx".
				if (!string.IsNullOrEmpty(filter) && (sendString.Contains(filter) || sendString.ToLower().Contains(filter)))
				{
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidInputFilterTitle, GLEnum.MessageStringType.InvalidInputFilterMessage);
					return;
				}
			}
		}

		// Reached only after the entry passes both the length check and the filter check.
		m_VisualNovelUI.OnInputEnd(sendString);
	}
}
