// Stand-in for NGUI's UIDragCamera: put on a map's background (with a collider), it hands the drags it
// receives to its draggable camera.
using UnityEngine;

public class UIDragCamera : MonoBehaviour
{
	public UIDraggableCamera draggableCamera;

	void OnDrag(Vector2 delta)
	{
		if (enabled && draggableCamera != null)
		{
			draggableCamera.Drag(delta);
		}
	}
}
