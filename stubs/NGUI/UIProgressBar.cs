// Stand-in for NGUI's UIProgressBar: holds a value from 0 to 1 and runs onChange when it changes;
// the screen dump shows the value.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
	public enum FillDirection
	{
		LeftToRight,
		RightToLeft,
		BottomToTop,
		TopToBottom,
	}

	public static UIProgressBar current;

	public FillDirection fillDirection = FillDirection.LeftToRight;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	[SerializeField]
	protected float m_Value = 1f;

	public float value
	{
		get { return m_Value; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (m_Value == v)
			{
				return;
			}
			m_Value = v;

			UIProgressBar before = current;
			current = this;
			EventDelegate.Execute(onChange);
			current = before;
		}
	}

	public override string ToString()
	{
		return GetType().Name + " " + m_Value.ToString("0.###", CultureInfo.InvariantCulture);
	}
}
