using UnityEngine;

/// <summary>
/// Effect that shows a reward (its icon and count) rising from m_FromPosition to m_ToPosition
/// (world positions) while it scales from m_FromScale to m_ToScale and fades, over m_Duration;
/// then it removes itself through the EffectManager. The fields must be set before the object
/// wakes.
/// </summary>
[AddComponentMenu("Project/Effect/CommonRewardEffect")]
public class CommonRewardEffect : MonoBehaviour
{
	private const float DEFAULT_DURATION = 0.8f;

	public CommonRewardBase	m_RewardData;
	public Vector3	m_FromPosition;
	public Vector3	m_ToPosition;
	public Vector3	m_FromScale = Vector3.one;
	public Vector3	m_ToScale = Vector3.one;
	public float	m_Duration;
	public bool		m_IgnoreTimeScale = false;

	void Awake()
	{
		UISprite iconSprite = transform.Find("IconSprite").GetComponent<UISprite>();
		UILabel countLabel = transform.Find("LabelOffset/CountLabel").GetComponent<UILabel>();

		if (m_RewardData != null)
		{
			iconSprite.spriteName = SNConst.GetQuestRewardIconSpriteName(m_RewardData.RewardType);
			countLabel.text = "+" + StringUtil.GetCountString(m_RewardData.RewardCount);
		}

		CommonEffectTween.Play(gameObject, GLEnum.EffectType.CommonRewardEffect, m_FromPosition, m_ToPosition, m_FromScale, m_ToScale,
			(m_Duration <= 0f) ? DEFAULT_DURATION : m_Duration, m_IgnoreTimeScale);
	}
}
