using UnityEngine;

/// <summary>
/// A short notice shown as an effect: its label shows m_Message for m_Duration seconds (1.5 when
/// not given), then it removes itself through EffectManager.
/// </summary>
[AddComponentMenu("Project/Effect/InstantMessageEffect")]
public class InstantMessageEffect : MonoBehaviour
{
    //기본 표시 시간
    private const float DEFAULT_DURATION = 1.5f;

    public string m_Message;

    public float m_Duration;

    //Time.scale과 상관없이 진행하길 원한다면 true로 설정.
    public bool m_IgnoreTimeScale = false;

    private void Awake()
    {
        m_Duration = (m_Duration <= 0) ? DEFAULT_DURATION : m_Duration;

        UILabel messageLabel = GetComponentInChildren<UILabel>();
        if (messageLabel != null)
            messageLabel.text = m_Message;

        EffectCommonEventDele effectEvent = gameObject.AddComponent<EffectCommonEventDele>();
        effectEvent.m_ThisEffectType = GLEnum.EffectType.InstantMessageEffect;

        SimpleTimer endTimer = gameObject.AddComponent<SimpleTimer>();
        endTimer.m_Interval = m_Duration;
        endTimer.m_IgnoreTimeScale = m_IgnoreTimeScale;
        endTimer.m_CallBack = effectEvent.DestroyViaEffectManager;
    }
}
