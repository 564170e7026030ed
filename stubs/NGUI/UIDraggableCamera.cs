// Stand-in for NGUI's UIDraggableCamera: names the root whose widgets bound the camera's travel.
using UnityEngine;

public class UIDraggableCamera : MonoBehaviour
{
	public Transform rootForBounds;
}
