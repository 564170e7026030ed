using UnityEngine;

/// <summary>
/// Slides one grade star of a hero card from m_AnimStartPosX to m_AnimTargetPosX when StartAnim is
/// called; each star waits by its m_Index so the row fills in one star after another. The owner
/// sets the fields before activating the star.
/// </summary>
public class HeroCardStarMarkAnim : MonoBehaviour
{
	private const float ANIM_DELAY_PER_INDEX = 0.1f;
	private const float ANIM_DURATION = 0.3f;

	public int m_Index;
	public float m_AnimStartPosX;
	public float m_AnimTargetPosX;
	public bool m_IgnoreTimeScale;

	private bool m_IsPlaying = false;
	private float m_ElapsedTime = 0.0f;

	public void StartAnim()
	{
		m_ElapsedTime = -ANIM_DELAY_PER_INDEX * m_Index;
		m_IsPlaying = true;
		SetPosX(m_AnimStartPosX);
	}

	private void Update()
	{
		if (m_IsPlaying == false)
			return;

		m_ElapsedTime += m_IgnoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		if (m_ElapsedTime < 0.0f)
			return;

		float rate = Mathf.Clamp01(m_ElapsedTime / ANIM_DURATION);
		SetPosX(Mathf.Lerp(m_AnimStartPosX, m_AnimTargetPosX, rate));
		if (rate >= 1.0f)
			m_IsPlaying = false;
	}

	private void SetPosX(float x)
	{
		Vector3 pos = transform.localPosition;
		pos.x = x;
		transform.localPosition = pos;
	}
}
