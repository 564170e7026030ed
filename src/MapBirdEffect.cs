using UnityEngine;

/// <summary>
/// Birds flying over a map (kingdom, world) under the map's effect parent. The flight is drawing
/// only; the effect lasts as long as its map and ends with the scene.
/// </summary>
[AddComponentMenu("Project/Effect/Map/MapBirdEffect")]
public class MapBirdEffect : MonoBehaviour
{
    //맵의 크기. 새가 날아가는 범위.
    public float m_MapWidth;
    public float m_MapHeight;

    //새의 크기 비율
    public float m_BirdScale = 1.0f;

    //새의 속도 비율
    public float m_SpeedOffset = 1.0f;

    //TimeScale의 영향을 받지 않으려면 이것을 설정한다.
    public bool m_IgnoreTimeScale;
}
