using System;
using UnityEngine;

/// <summary>
/// Calls m_CallBack every m_Interval seconds while enabled, in scaled time unless m_IgnoreTimeScale
/// is set. The first call comes one interval after the timer starts or is re-enabled.
/// </summary>
[AddComponentMenu("Project/Common/SimpleTimer")]
public class SimpleTimer : MonoBehaviour
{
	public float	m_Interval = 1.0f;
	public bool		m_IgnoreTimeScale = false;
	public Action	m_CallBack;

	private float	m_ElapsedTime;

	void OnEnable()
	{
		m_ElapsedTime = 0.0f;
	}

	void Update()
	{
		m_ElapsedTime += m_IgnoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		if (m_ElapsedTime < m_Interval)
			return;

		// One call a frame at most; a long frame does not replay the missed ticks.
		m_ElapsedTime = (m_Interval > 0.0f) ? m_ElapsedTime % m_Interval : 0.0f;

		if (m_CallBack != null)
			m_CallBack();
	}
}
