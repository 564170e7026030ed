// Stand-in for NGUI's TweenAlpha: tweens the alpha of the widget or panel on its object.
using UnityEngine;

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	private UIRect m_Rect;

	public float value
	{
		get { return target != null ? target.alpha : 1f; }
		set { if (target != null) target.alpha = value; }
	}

	private UIRect target
	{
		get
		{
			if (m_Rect == null)
			{
				m_Rect = GetComponent<UIRect>();
				if (m_Rect == null)
				{
					m_Rect = GetComponentInChildren<UIRect>();
				}
			}
			return m_Rect;
		}
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		value = Mathf.Lerp(from, to, factor);
	}
}
