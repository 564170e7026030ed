using UnityEngine;

[AddComponentMenu("Project/Effect/ShineEffect")]
public class ShineEffect : MonoBehaviour
{
    //페이드 아웃 구간
    private const float FADEOUT_DURATION = 0.2f;

    //기본 delay
    private const float DEFAULT_DURATION = 1.5f;

    //이펙트가 나타나는 상대 위치값을 설정한다. 
    //설정하지 않으면, 0,0,0 으로 나옴에 주의한다.
    public Vector3 m_Position = new Vector3();

    //tween의 FromScale을 설정한다.
    public Vector3 m_FromScale = new Vector3();

    //tween의 ToScale을 설정한다
    public Vector3 m_ToScale = new Vector3();

    //회전 스피드
    public float m_rotationSpeed;

    //tween의 Duration을 설정한다
    public float m_Duration; //기본 단순 scale의 경우 밀리세컨 범위인 0~1.0f 를 넘기지 않도록 한다.

    //Time.scale과 상관없이 진행하길 원한다면 true로 설정.
    public bool m_IgnoreTimeScale = false;
    
    //Object 들
    private GameObject m_SpriteObj;

    //Excute

    private void Awake()
    {
        // A zero or negative duration falls back to 1.5 seconds.
        m_Duration = (m_Duration <= 0) ? DEFAULT_DURATION : m_Duration;

        FindGameObjects();

        // The effect starts in Awake. Fields set after AddComponent come too late, so they must
        // already be set on the prefab.
        ShowEffect();
    }

    //Create & Find & Init

    //게임오브젝트를 찾는다.
    private void FindGameObjects()
    {
        // Requires a child named "ShineSprite".
        m_SpriteObj = transform.Find("ShineSprite").gameObject;
    }

    //이펙트를 보여준다.
    private void ShowEffect()
    {
        m_SpriteObj.AddComponent<RotationEffect>();


        //컴포넌트 및 게임오브젝트 초기화
        EffectCommonEventDele effeceEvent = gameObject.AddComponent<EffectCommonEventDele>();
        effeceEvent.m_ThisEffectType = GLEnum.EffectType.ShineEffect;


        //Init
        transform.localPosition = m_Position;
        // The root is scaled by m_FromScale, and the sprite tween also starts from it, so the two
        // multiply. A FromScale of 0.5 shows the sprite at 0.25 of its size.
        transform.localScale = m_FromScale;
        
        //Tween
        TweenScale scale = m_SpriteObj.AddComponent<TweenScale>();
        {
            scale.from = m_FromScale;
            scale.to = m_ToScale;
            scale.duration = m_Duration;
            scale.method = UITweener.Method.EaseOut;
            scale.style = UITweener.Style.PingPong;
            scale.ignoreTimeScale = m_IgnoreTimeScale;
        }

        // NOTE : FromScale 과 ToScale 설정에 대해
        //        전체적인 이펙트 스케일 변화 정도는 상대적이기 때문에,
        //        과장해서 scale 비율이 크게 표현되지 않는 한은, 그 수치상 비율 설정은 의미가 없다.
        //        그러니 위의 struct 에서 Scale 설정이 1이 되면, 스프라이트의 크기 그대로 이펙트가 나온다는 의미,
        //        값이 커질수록 이펙트가 커졌다가 줄어드는 것을 의미한다.
        //        값이 1보다 커지면 음수처럼 작동하니 주의한다.

        //Alpha값의 tween
        float midAlpha_1 = 1.0f;
        float finalAlpha_2 = 0.3f;
        
        TweenAlpha alpha = m_SpriteObj.AddComponent<TweenAlpha>();
        {
            // Alpha goes from 1.0 to 0.3 over the same duration as the scale tween.
            alpha.from = midAlpha_1;
            alpha.to = finalAlpha_2;
            alpha.duration = m_Duration;
            alpha.method = UITweener.Method.EaseOut;
            alpha.ignoreTimeScale = m_IgnoreTimeScale;
            alpha.style = UITweener.Style.PingPong;            
           
            //Delegate 할당
            alpha.onFinished = GL.Inst.GetEventDelegateList(effeceEvent, "DestroyViaEffectManager");
        }

        // NOTE : midAlpha_1 과 finalAlpha_2 의 값을 외부에서 변경할 때는 투명도 수치를 의미하는 Alpha 의 범위를
        //        0.0f ~ 1.0f 로 설정해야 하며, 과도하게 높은 수치를 입력하면, 
        //        DestroyViaEffectManager 과 같은 Destroy 멤버 func을 등록한 tweener 일 경우,
        //        이펙트가 나온 후, 사라지지 않은 채로 유지될 수 있다.
    }
}
