using UnityEngine;

/// <summary>
/// Clones hidden child templates at a fixed interval and tweens each clone across the map from left
/// to right; the clone destroys itself when its tween ends.
/// </summary>
[AddComponentMenu("Project/Effect/Map/MapCloudEffect")]
public class MapCloudEffect : MonoBehaviour 
{
    //맵이 구름을 생성하는 간격
    private const float GEN_INTERVAL = 8.0f;

    //생성되는 구름의 속도는 최소 40 ~ 최대 70 사이의 값을 가진다
    private const float VELOCITY_MIN = 40.0f;
    private const float VELOCITY_MAX = 70.0f;

    //생성되는 구름의 색 값은 최소 0.8 ~ 최대 1.0
    private const float CLOUD_COLOR_MIN = 0.8f;
    private const float CLOUD_COLOR_MAX = 1.0f;

    //생성되는 구름의 알파값은 최소 0.6 ~ 최대 0.7
    private const float CLOUD_ALPHA_MIN = 0.6f;
    private const float CLOUD_ALPHA_MAX = 0.7f;

    //맵의 크기. 생성되는 구름의 포지션 범위를 제어하기 위해 사용한다.
    public float m_MapWidth;
    public float m_MapHeight;

    //TimeScale의 영향을 받지 않으려면 이것을 설정한다.
    public bool m_IgnoreTimeScale;

    //CloudObjects 관련
    private GameObject[] m_CloudObjects;

    //DeltaTime 계산 관련
    private RealTimeDeltaCalc m_RealTimeDelta;
    private float m_GenDeltaTime;
                  
    //Process

    private void Start()
    {
        //DeltaTime 계산관련
        m_RealTimeDelta = new RealTimeDeltaCalc();
        m_GenDeltaTime = 0;

        FindGameObjects();
    }

    private void Update()
    {
        // Real elapsed time is used when m_IgnoreTimeScale is set, so clouds keep spawning while
        // Time.timeScale is 0.
        m_GenDeltaTime += m_IgnoreTimeScale ? m_RealTimeDelta.UpdateRealTimeDelta() : Time.deltaTime;
        // Subtracting the interval keeps the remainder: at 8.3 seconds one cloud spawns and 0.3
        // carries over. At most one cloud spawns per frame, even after a long frame.
        if (m_GenDeltaTime >= GEN_INTERVAL)
        {
            //간격 유지를 위해 델타 타임을 차감한다.
            m_GenDeltaTime -= GEN_INTERVAL; 
            GenCloud();
        }
    }

    //Create & Find & Init

    private void FindGameObjects()
    {
        // Every child is a template. Templates stay inactive, and only activated copies move.
        m_CloudObjects = new GameObject[transform.childCount];
        for (int i = 0; i < m_CloudObjects.Length; ++i)
        {
            m_CloudObjects[i] = transform.GetChild(i).gameObject;
            m_CloudObjects[i].SetActive(false);
        }
    }

    //Custom

    //구름을 생성한다.
    private void GenCloud()
    {
        //구름을 생성한다.
        int randomIndex = Random.Range(0, m_CloudObjects.Length);
        GameObject cur = Instantiate(m_CloudObjects[randomIndex]);
        // The copy goes under the template's parent so it uses the same local space as the
        // template.
        cur.transform.SetParent(m_CloudObjects[randomIndex].transform.parent, false);
        cur.SetActive(true);

        //색과 알파 설정
        UISprite cloudSprite = cur.GetComponent<UISprite>();
        {
            float color = Random.Range(CLOUD_COLOR_MIN, CLOUD_COLOR_MAX);
            float alpha = Random.Range(CLOUD_ALPHA_MIN, CLOUD_ALPHA_MAX);
            cloudSprite.color = new Color(color, color, color, alpha);
        }
        
        //위치 설정
        //시작지점(x)는 최대로 왼쪽 지점, 도착지점(x)는 최대로 오른쪽 지점에 설정한다.
        Vector3 startPos = gameObject.transform.localPosition;
        Bounds cloudSpriteBounds = NGUIMath.CalculateRelativeWidgetBounds(cur.transform.parent, cur.transform);
        // Starts with the cloud fully past the left edge. With map width 1000 and cloud width 200,
        // x goes from -600 to +600.
        startPos.x = -(m_MapWidth + cloudSpriteBounds.size.x) / 2;
        // Keeps the whole cloud inside the map height. With height 600 and cloud height 100, y is
        // picked between 250 and -250.
        startPos.y = Random.Range((m_MapHeight - cloudSpriteBounds.size.y) / 2, -(m_MapHeight - cloudSpriteBounds.size.y) / 2);

        //시작지점은 맵의 높이와 구름의 높이를 계산한 가능한 높이 안에서 임의로 정한다.
        Vector3 endPos = new Vector3(startPos.x + (m_MapWidth + cloudSpriteBounds.size.x), startPos.y, startPos.z);
        float distance = Vector3.Distance(startPos, endPos);
        float velocity = Random.Range(VELOCITY_MIN, VELOCITY_MAX);

        cur.transform.localPosition = startPos;


        //이벤트용
        EffectCommonEventDele effectCommonEventDele = cur.AddComponent<EffectCommonEventDele>();
        
        //Tween용
        TweenPosition cloudTweenPosition = cur.AddComponent<TweenPosition>();
        {
            cloudTweenPosition.from = startPos;
            cloudTweenPosition.to = endPos;
            // Speed is in local units per second: 1200 units at 50 per second takes 24 seconds.
            cloudTweenPosition.duration = distance / velocity;
            cloudTweenPosition.method = UITweener.Method.Linear;
            cloudTweenPosition.ignoreTimeScale = m_IgnoreTimeScale;           

            cloudTweenPosition.onFinished = GL.Inst.GetEventDelegateList(effectCommonEventDele,"DestroySelf");
        }
    }
}
