using UnityEngine;

/// <summary>
/// Effect that shows the mark of m_CommonPopupEffectType rising from m_FromPosition to
/// m_ToPosition (world positions) while it scales from m_FromScale to m_ToScale and fades, over
/// m_Duration; then it removes itself through the EffectManager. The fields must be set before
/// the object wakes.
/// </summary>
[AddComponentMenu("Project/Effect/CommonPopupEffect")]
public class CommonPopupEffect : MonoBehaviour
{
	private const float DEFAULT_DURATION = 0.8f;

	public GLEnum.CommmonPopupEffectType	m_CommonPopupEffectType = GLEnum.CommmonPopupEffectType.None;
	public Vector3	m_FromPosition;
	public Vector3	m_ToPosition;
	public Vector3	m_FromScale = Vector3.one;
	public Vector3	m_ToScale = Vector3.one;
	public float	m_Duration;
	public bool		m_IgnoreTimeScale = false;

	void Awake()
	{
		UISprite effectSprite = transform.Find("EffectSprite").GetComponent<UISprite>();
		effectSprite.spriteName = m_CommonPopupEffectType.ToString();

		CommonEffectTween.Play(gameObject, GLEnum.EffectType.CommonPopupEffect, m_FromPosition, m_ToPosition, m_FromScale, m_ToScale,
			(m_Duration <= 0f) ? DEFAULT_DURATION : m_Duration, m_IgnoreTimeScale);
	}
}
