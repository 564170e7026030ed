// Stand-in for NGUI's UIAnchor: names the camera its object is anchored to.
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
	public Camera uiCamera;
}
