// Stand-in for NGUI's UIToggle: a checkbox whose value a click flips; onChange runs when it changes.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
	public static UIToggle current;

	public List<EventDelegate> onChange = new List<EventDelegate>();

	[SerializeField]
	private bool m_Value;

	public bool value
	{
		get { return m_Value; }
		set
		{
			if (m_Value == value)
			{
				return;
			}
			m_Value = value;

			UIToggle before = current;
			current = this;
			EventDelegate.Execute(onChange);
			current = before;
		}
	}

	void OnClick()
	{
		if (enabled)
		{
			value = !value;
		}
	}

	public override string ToString()
	{
		return "UIToggle " + (m_Value ? "true" : "false");
	}
}
