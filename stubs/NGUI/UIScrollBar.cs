// Stand-in for NGUI's UIScrollBar: a progress bar with the size of its thumb (0 to 1).
using UnityEngine;

public class UIScrollBar : UISlider
{
	[SerializeField]
	private float m_BarSize = 1f;

	public float barSize
	{
		get { return m_BarSize; }
		set { m_BarSize = Mathf.Clamp01(value); }
	}
}
