using UnityEngine;

public class ParticleTimeScaleIgnore : MonoBehaviour 
{
    double lastTime;//마지막 실시간을 기억
    ParticleSystem particle;
    void Awake()
    {
        particle = GetComponent<ParticleSystem>();
    }

    void Start () 
    {
        lastTime = Time.realtimeSinceStartup;//시작할때는 현재시간을 기억
    }
    
    void Update () 
    {
        // Advances by real time every frame whatever Time.timeScale is. Start sets lastTime, so
        // the first step covers only the time since Start.
        float delta = Time.realtimeSinceStartup - (float)lastTime;//지난 실시간을 계산
        particle.Simulate(delta, true, false);//그 시간만큼 파티클을 재생
        lastTime = Time.realtimeSinceStartup;//지난 실시간 다시 갱신
    }
}
