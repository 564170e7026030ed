using UnityEngine;

/// <summary>
/// Glow behind a popup's background plane. It has no end of its own: it stays until the popup
/// destroys it through EffectManager.DestoryEffect(s).
/// </summary>
[AddComponentMenu("Project/Effect/BackShineEffect")]
public class BackShineEffect : MonoBehaviour
{
    //이펙트가 나타나는 상대 위치값
    public Vector3 m_Position = new Vector3();

    //이펙트의 크기
    public Vector3 m_Scale = new Vector3(1f, 1f, 1f);

    //Time.scale과 상관없이 진행하길 원한다면 true로 설정.
    public bool m_IgnoreTimeScale = false;

    private void Awake()
    {
        EffectCommonEventDele effectEvent = gameObject.AddComponent<EffectCommonEventDele>();
        effectEvent.m_ThisEffectType = GLEnum.EffectType.BackShineEffect;

        // EffectManager activates the object after placing it at the parent's origin, so the
        // fields it set are in place here.
        transform.localPosition = m_Position;
        transform.localScale = m_Scale;
    }
}
