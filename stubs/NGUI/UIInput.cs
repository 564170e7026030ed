// Stand-in for NGUI's UIInput: holds its value (shown on its label, or defaultText when empty),
// runs onChange when the value changes and onSubmit on Submit; the screen dump shows the value.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public enum InputType
	{
		Standard,
		AutoCorrect,
		Password,
	}

	public enum KeyboardType
	{
		Default,
		ASCIICapable,
		NumbersAndPunctuation,
		URL,
		NumberPad,
		PhonePad,
		NamePhonePad,
		EmailAddress,
	}

	public enum OnReturnKey
	{
		Default,
		Submit,
		NewLine,
	}

	public static UIInput current;

	public UILabel label;
	public InputType inputType = InputType.Standard;
	public KeyboardType keyboardType = KeyboardType.Default;
	public OnReturnKey onReturnKey = OnReturnKey.Default;
	public int characterLimit;
	public List<EventDelegate> onSubmit = new List<EventDelegate>();
	public List<EventDelegate> onChange = new List<EventDelegate>();

	[SerializeField]
	private string m_Value = string.Empty;
	[SerializeField]
	private string m_DefaultText = string.Empty;
	private bool m_Selected;

	void Awake()
	{
		if (label == null)
		{
			label = GetComponentInChildren<UILabel>();
		}
		if (label != null && string.IsNullOrEmpty(m_DefaultText))
		{
			m_DefaultText = label.text;
		}
		UpdateLabel();
	}

	public string value
	{
		get { return m_Value; }
		set
		{
			string v = value ?? string.Empty;
			if (characterLimit > 0 && v.Length > characterLimit)
			{
				v = v.Substring(0, characterLimit);
			}
			if (m_Value == v)
			{
				return;
			}
			m_Value = v;
			UpdateLabel();

			UIInput before = current;
			current = this;
			EventDelegate.Execute(onChange);
			current = before;
		}
	}

	public string defaultText
	{
		get { return m_DefaultText; }
		set
		{
			m_DefaultText = value ?? string.Empty;
			UpdateLabel();
		}
	}

	public bool isSelected
	{
		get { return m_Selected; }
		// Selection here only sets UICamera.selectedObject; NGUI also opens the keyboard and
		// caret, which nothing here does.
		set
		{
			m_Selected = value;
			if (value)
			{
				UICamera.selectedObject = gameObject;
			}
			else if (UICamera.selectedObject == gameObject)
			{
				UICamera.selectedObject = null;
			}
		}
	}

	/// <summary>
	/// Runs onSubmit with this input as UIInput.current, as the return key does.
	/// </summary>
	public void Submit()
	{
		UIInput before = current;
		current = this;
		EventDelegate.Execute(onSubmit);
		current = before;
	}

	private void UpdateLabel()
	{
		if (label != null)
		{
			// Unlike NGUI, a Password input shows its value in plain text here, not as asterisks.
			label.text = string.IsNullOrEmpty(m_Value) ? m_DefaultText : m_Value;
		}
	}

	public override string ToString()
	{
		return "UIInput \"" + m_Value.Replace("\n", "\\n") + "\"";
	}
}
