using UnityEngine;

/// <summary>
/// End-of-effect receiver that effects add to themselves and name in their tweens' onFinished
/// (by method name, through GL.GetEventDelegateList).
/// </summary>
[AddComponentMenu("Project/Effect/EffectCommonEventDele")]
public class EffectCommonEventDele : MonoBehaviour
{
    //EffectManager의 목록에서 제거할 때 쓰는 이펙트 종류
    public GLEnum.EffectType m_ThisEffectType = GLEnum.EffectType.None;

    //EffectManager를 거치지 않는 오브젝트(구름 복사본 등)를 파괴한다.
    public void DestroySelf()
    {
        Destroy(gameObject);
    }

    //EffectManager의 목록에서 빼고 파괴한다.
    public void DestroyViaEffectManager()
    {
        GL.Inst.EffectMgr.DestoryEffect(gameObject, m_ThisEffectType);
    }
}
