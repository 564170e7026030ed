using UnityEngine;

/// <summary>
/// "Hero exploring" mark shown once at m_StartPos (a world position); it removes itself through
/// EffectManager after DURATION seconds.
/// </summary>
[AddComponentMenu("Project/Effect/ExploreEffect")]
public class ExploreEffect : MonoBehaviour
{
    //이펙트 표시 시간
    private const float DURATION = 1.5f;

    //이펙트 시작 위치 (world)
    public Vector3 m_StartPos = new Vector3();

    private void Awake()
    {
        transform.position = m_StartPos;

        EffectCommonEventDele effectEvent = gameObject.AddComponent<EffectCommonEventDele>();
        effectEvent.m_ThisEffectType = GLEnum.EffectType.ExploreEffect;

        SimpleTimer endTimer = gameObject.AddComponent<SimpleTimer>();
        endTimer.m_Interval = DURATION;
        endTimer.m_CallBack = effectEvent.DestroyViaEffectManager;
    }
}
