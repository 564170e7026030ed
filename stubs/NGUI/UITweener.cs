// Stand-in for NGUI's UITweener: runs a tween over its duration in Update (after its delay), then
// calls onFinished and eventReceiver.callWhenFinished.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Method
	{
		Linear,
		EaseIn,
		EaseOut,
		EaseInOut,
		BounceIn,
		BounceOut,
	}

	public enum Style
	{
		Once,
		Loop,
		PingPong,
	}

	public static UITweener current;

	public Method method = Method.Linear;
	public Style style = Style.Once;
	public AnimationCurve animationCurve;
	public bool ignoreTimeScale = true;
	public bool useFixedUpdate;
	public float delay;
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	public GameObject eventReceiver;
	public string callWhenFinished;

	[SerializeField]
	private AnimationCurve m_LinearCurve;
	private bool m_Started;
	private float m_WaitLeft;
	private float m_AmountPerDelta = 1f;
	private float m_Factor;

	protected UITweener()
	{
		m_LinearCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
		animationCurve = m_LinearCurve;
	}

	public float tweenFactor
	{
		get { return m_Factor; }
	}

	private float amountPerDelta
	{
		get
		{
			float abs = duration > 0f ? 1f / duration : 1000f;
			return m_AmountPerDelta < 0f ? -abs : abs;
		}
	}

	protected virtual void Start()
	{
		Update();
	}

	protected virtual void Update()
	{
		// Unlike NGUI's UITweener, useFixedUpdate is not read; there is no FixedUpdate, so the
		// tween always steps here in Update.
		float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;

		if (!m_Started)
		{
			m_Started = true;
			m_WaitLeft = delay;
			delta = 0f;
		}
		if (m_WaitLeft > 0f)
		{
			m_WaitLeft -= delta;
			if (m_WaitLeft > 0f)
			{
				return;
			}
			delta = -m_WaitLeft;
			m_WaitLeft = 0f;
		}

		m_AmountPerDelta = amountPerDelta;
		m_Factor += m_AmountPerDelta * delta;

		if (style == Style.Loop)
		{
			if (m_Factor > 1f)
			{
				m_Factor -= Mathf.Floor(m_Factor);
			}
		}
		else if (style == Style.PingPong)
		{
			if (m_Factor > 1f)
			{
				m_Factor = 1f - (m_Factor - Mathf.Floor(m_Factor));
				m_AmountPerDelta = -m_AmountPerDelta;
			}
			else if (m_Factor < 0f)
			{
				m_Factor = -m_Factor;
				m_Factor -= Mathf.Floor(m_Factor);
				m_AmountPerDelta = -m_AmountPerDelta;
			}
		}

		if (style == Style.Once && (duration == 0f || m_Factor > 1f || m_Factor < 0f))
		{
			m_Factor = Mathf.Clamp01(m_Factor);
			Sample(m_Factor, true);
			enabled = false;

			UITweener before = current;
			current = this;
			EventDelegate.Execute(onFinished);
			if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			{
				eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
			}
			current = before;
		}
		else
		{
			Sample(m_Factor, false);
		}
	}

	public void AddOnFinished(EventDelegate.Callback del)
	{
		EventDelegate.Add(onFinished, del);
	}

	public void Sample(float factor, bool isFinished)
	{
		float val = Mathf.Clamp01(factor);
		switch (method)
		{
			case Method.EaseIn:
				val = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - val));
				break;
			case Method.EaseOut:
				val = Mathf.Sin(0.5f * Mathf.PI * val);
				break;
			case Method.EaseInOut:
				val = val - Mathf.Sin(2f * Mathf.PI * val) / (2f * Mathf.PI);
				break;
			case Method.BounceIn:
				val = Bounce(val);
				break;
			case Method.BounceOut:
				val = 1f - Bounce(1f - val);
				break;
		}

		if (animationCurve != null && animationCurve != m_LinearCurve)
		{
			val = animationCurve.Evaluate(val);
		}
		OnUpdate(val, isFinished);
	}

	private static float Bounce(float val)
	{
		if (val < 0.363636f)
		{
			return 7.5625f * val * val;
		}
		if (val < 0.727272f)
		{
			val -= 0.545454f;
			return 7.5625f * val * val + 0.75f;
		}
		if (val < 0.90909f)
		{
			val -= 0.818181f;
			return 7.5625f * val * val + 0.9375f;
		}
		val -= 0.9545454f;
		return 7.5625f * val * val + 0.984375f;
	}

	public void Play(bool forward)
	{
		m_AmountPerDelta = Mathf.Abs(amountPerDelta);
		if (!forward)
		{
			m_AmountPerDelta = -m_AmountPerDelta;
		}
		enabled = true;
		Update();
	}

	public void PlayForward()
	{
		Play(true);
	}

	public void PlayReverse()
	{
		Play(false);
	}

	public void ResetToBeginning()
	{
		m_Started = false;
		m_Factor = m_AmountPerDelta < 0f ? 1f : 0f;
		Sample(m_Factor, false);
	}

	protected abstract void OnUpdate(float factor, bool isFinished);

	/// <summary>
	/// Starts a tween of type T on go from its beginning over duration seconds.
	/// </summary>
	public static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null)
		{
			comp = go.AddComponent<T>();
		}
		// Unlike NGUI's Begin, this keeps the curve, eventReceiver and callWhenFinished already on
		// the component instead of resetting them.
		comp.m_Started = false;
		comp.m_Factor = 0f;
		comp.m_AmountPerDelta = 1f;
		comp.duration = duration;
		comp.style = Style.Once;
		comp.enabled = true;
		return comp;
	}
}
