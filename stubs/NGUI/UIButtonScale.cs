// Stand-in for NGUI's UIButtonScale: the game only turns it on and off.
using UnityEngine;

public class UIButtonScale : MonoBehaviour
{
}
