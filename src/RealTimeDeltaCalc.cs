/*
 * Measures real time between calls regardless of Time.timeScale: StartCalc stamps a start, and
 * each UpdateRealTimeDelta returns the time since the previous call, or 0 when it has to start
 * first.
 */
using UnityEngine;

public class RealTimeDeltaCalc
{
    bool                    m_TimeStarted;
    float                   m_StartTime;
    float                   m_ActualTime;
    float                   m_DeltaTime;

    public RealTimeDeltaCalc()
    {
        Reset();
    }

    public void Reset()
    {
        m_TimeStarted      = false;
        m_StartTime        = 0f;
        m_ActualTime       = 0f;
        m_DeltaTime        = 0f;
    }

    public void StartCalc()
    {
        Reset();
        m_TimeStarted      = true;
        m_StartTime        = Time.realtimeSinceStartup;
    }
    
    public float UpdateRealTimeDelta()
    {
        if(m_TimeStarted)
        {
            float newTime      = Time.realtimeSinceStartup;
            float realDeltaTime= newTime - m_StartTime;

            // integration
            m_ActualTime      += Mathf.Max(0,realDeltaTime);
            
            // Rounded to whole milliseconds with the remainder carried, e.g. 0.0166 s gives 0.017
            // with -0.0004 carried into the next call.
            m_DeltaTime        = 0.001f * (float)Mathf.Round(m_ActualTime*1000.0f);
            m_ActualTime      -= m_DeltaTime;

            m_StartTime        = newTime;
        }
        else
        {
            StartCalc();
        }
        return m_DeltaTime;
    }
}
