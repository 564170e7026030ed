/*
 * Steps the particle system by unscaled frame time, but only while time scale is below 0.01.
 */
using UnityEngine;

public class ParticleIgnoreTimeScale : MonoBehaviour
{
    public ParticleSystem m_ParticleSystem;

    private void Update()
    {
        if (Time.timeScale < 0.01f)
        {
            m_ParticleSystem.Simulate(Time.unscaledDeltaTime, true, false);
        }
    }
}
