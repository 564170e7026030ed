using UnityEngine;

/// <summary>
/// Drifting cloud cover over a map (kingdom, world), made of a width x height cloud texture shown
/// over displayWidth x displayHeight. The clouds are drawing only; the effect lasts as long as its
/// map and ends with the scene.
/// </summary>
[AddComponentMenu("Project/Effect/Map/MapRealCloudEffect")]
public class MapRealCloudEffect : MonoBehaviour
{
    //구름 텍스쳐 크기
    public int width;
    public int height;

    //구름 하나가 바뀌는 주기 (초)
    public int clouds_lifetime;
    public float darkness_max;

    //구름이 덮는 화면 크기 (맵 크기)
    public int displayWidth;
    public int displayHeight;

    //구름 이동
    public float speed_k_value;
    public float move_y;

    //구름 모양
    public int quality;
    public float density;
    public float clouds_size;
    public float transparency_extra;
}
