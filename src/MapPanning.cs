/*
 * Pans an orthographic camera over a background object by drag, clamps the view inside the
 * background, and keeps gliding briefly after release. Start fits the camera size to the
 * background and records both as rects. OnDrag and the glide in Update both go through DoPanning,
 * which turns a screen-pixel delta into world units and clamps each axis. A press stops any glide,
 * while release or click starts one from the touch delta or, when that is zero, the last drag
 * delta.
 */
using UnityEngine;

[AddComponentMenu("Project/ETC/SimpleLogic/MapPanning")]
public class MapPanning : MonoBehaviour
{
    const float PANNING_FADE_DURATION=0.8f;
    const bool PANNING_LIMIT=true;

    public Camera           m_PanningCamera;
    public GameObject       m_PanningObject;
    public bool             m_IgnoreTimeScale;            // Time-Scale 영향 받지 않게 해줄 것인지?

    Rect m_CamRect;
    Rect m_BGRect;

    bool m_IsAnim;
    Vector2 m_AnimDelta;
    /// <summary>
    /// Last delta seen by OnDrag; used once as the glide seed when the release reports no movement.
    /// </summary>
    Vector2 m_LastPanningDelta = Vector2.zero;
    float m_AnimDeltaTime;
    RealTimeDeltaCalc m_RealTimeDelta;

    void Start()
    {
        m_IsAnim = false;
        m_AnimDelta = Vector2.zero;
        m_LastPanningDelta = Vector2.zero;
        m_AnimDeltaTime = 0f;
        m_RealTimeDelta = new RealTimeDeltaCalc();

        AdjustResolution();
    }

    void Update()
    {
        if (m_IsAnim)
        {
            m_AnimDeltaTime += m_IgnoreTimeScale ? m_RealTimeDelta.UpdateRealTimeDelta() : Time.deltaTime;
            if (m_AnimDeltaTime > PANNING_FADE_DURATION)
            {
                StopFadeAnim();
            }
            else
            {
                // Cosine ease from 1 at the start to 0 at PANNING_FADE_DURATION; at 0.4 s the
                // factor is cos(pi/4), about 0.707 of m_AnimDelta per frame.
                float offset =Mathf.Cos(Mathf.PI/2f*(m_AnimDeltaTime/PANNING_FADE_DURATION));
                DoPanning(m_AnimDelta * offset);
            }
        }
    }

    public void OnDrag(Vector2 delta)
    {
        m_LastPanningDelta = delta;
        DoPanning(delta);
    }

    public void OnDrop(GameObject gameObject)
    {
        StartFadeAnim(UICamera.currentTouch.delta);
    }

    public void OnClick()
    {
        StartFadeAnim(UICamera.currentTouch.delta);
    }

    public void OnPress(bool press)
    {
        if(press)
        {
            StopFadeAnim();
        }
    }

    /// <summary>
    /// Shrinks orthographicSize so the view fits inside the background, e.g. size 5 and aspect 16/9
    /// give a 17.78 by 10 view; a background 16 wide sets size to 16/(16/9)/2 = 4.5, a 16 by 9
    /// view. The height check runs afterwards and may shrink it further.
    /// </summary>
    private void AdjustResolution()
    {
        // Panning Camera의 Screen 사이즈를 계산한다.
        float camSize = m_PanningCamera.orthographicSize;
        float aspect = m_PanningCamera.pixelRect.width / m_PanningCamera.pixelRect.height;

        float actualScWidth = camSize * 2f * aspect;
        float actualScHeight = camSize * 2f;

        UIWidget widget =  m_PanningObject.GetComponent<UIWidget>();
        
        // Without a UIWidget the object's localScale is taken as its size.
        float BGWidth = widget == null ? m_PanningObject.transform.localScale.x : widget.width;
        float BGHeight = widget == null ? m_PanningObject.transform.localScale.y : widget.height;

        GL.Inst.DebugLog("MapPanning::AdjustResolution() : CamSize = " + camSize + ", ActualScWidth = " + actualScWidth + ", ActualScHeight = " + actualScHeight);
        GL.Inst.DebugLog("MapPanning::AdjustResolution() : BGWidth = " + BGWidth + ", BGHeight = " + BGHeight);

        if (actualScWidth > BGWidth)
        {
            m_PanningCamera.orthographicSize = (BGWidth / aspect) / 2f;

            camSize = m_PanningCamera.orthographicSize;

            actualScWidth = camSize * 2f * aspect;
            actualScHeight = camSize * 2f;

            GL.Inst.DebugLog("MapPanning::AdjustResolution() : CamSize = " + camSize + ", ActualScWidth = " + actualScWidth + ", ActualScHeight = " + actualScHeight);
        }

        if (actualScHeight > BGHeight)
        {
            m_PanningCamera.orthographicSize = BGHeight / 2f;

            camSize = m_PanningCamera.orthographicSize;

            actualScWidth = camSize * 2f * aspect;
            actualScHeight = camSize * 2f;

            GL.Inst.DebugLog("MapPanning::AdjustResolution() : CamSize = " + camSize + ", ActualScWidth = " + actualScWidth + ", ActualScHeight = " + actualScHeight);
        }

        // Rect is built at the origin and then recentred, because its constructor takes a corner.
        m_CamRect = new Rect(0f, 0f, actualScWidth, actualScHeight);
        m_CamRect.center = new Vector2(m_PanningCamera.transform.localPosition.x, m_PanningCamera.transform.localPosition.y);

        m_BGRect = new Rect(0f, 0f, BGWidth, BGHeight);
        m_BGRect.center = new Vector2(m_PanningObject.transform.localPosition.x, m_PanningObject.transform.localPosition.y);
    }

    private void DoPanning(Vector2 delta)
    {
        // With scaled time the delta follows Time.timeScale, so a timeScale of 0 freezes panning.
        delta *= m_IgnoreTimeScale ? 1.0f : Time.timeScale;

        Vector3 newPos = m_PanningCamera.transform.localPosition;

        // World units per screen pixel: visible height over Screen.height, e.g. size 5 on a
        // 1000-pixel screen gives 0.01.
        float multiplier = m_PanningCamera.orthographicSize * 2f / Screen.height;

        newPos.x -= delta.x * multiplier;
        m_CamRect.center = new Vector2(newPos.x, newPos.y);

        // Probe points sit on the background's centre line, so only the x edge is tested; the
        // right check runs last, so it wins when both edges fall outside.
        if (m_BGRect.Contains(new Vector2(m_CamRect.xMin, m_BGRect.center.y)) == false)
        {
            newPos.x = m_BGRect.xMin + m_CamRect.width / 2f;
        }

        if (m_BGRect.Contains(new Vector2(m_CamRect.xMax, m_BGRect.center.y)) == false)
        {
            newPos.x = m_BGRect.xMax - m_CamRect.width / 2f;
        }
        
        // Y is applied after x is clamped, and m_CamRect is recentred with that clamped x before
        // the y checks.
        newPos.y -= delta.y * multiplier;
        m_CamRect.center = new Vector2(newPos.x, newPos.y);

        if (m_BGRect.Contains(new Vector2(m_BGRect.center.x,m_CamRect.yMin)) == false)
        {
            newPos.y = m_BGRect.yMin + m_CamRect.height / 2f;
        }

        if (m_BGRect.Contains(new Vector2(m_BGRect.center.x, m_CamRect.yMax)) == false)
        {
            newPos.y = m_BGRect.yMax - m_CamRect.height / 2f;
        }

        m_PanningCamera.transform.localPosition = newPos;
    }

    private void StartFadeAnim(Vector2 delta)
    {
        // A zero release delta falls back to the last drag delta, which is then cleared so it
        // seeds at most one glide.
        if(delta.magnitude == 0f )
        {
            delta = m_LastPanningDelta;
            m_LastPanningDelta = Vector2.zero;
        }

        // The glide only starts when some axis moved more than one pixel, and begins at a third of
        // that delta.
        if (Mathf.Abs(delta.x) > 1f || Mathf.Abs(delta.y) > 1f)
        {
            m_IsAnim = true;
            m_AnimDeltaTime = 0f;
            m_RealTimeDelta.StartCalc();
            m_AnimDelta = delta / 3f;
        }
    }

    private void StopFadeAnim()
    {
        if(m_IsAnim)
        {            
            m_IsAnim = false;
            m_AnimDeltaTime = 0f;
        }
    }
}
