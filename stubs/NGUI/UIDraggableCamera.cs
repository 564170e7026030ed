// Stand-in for NGUI's UIDraggableCamera: names the root whose widgets bound the camera's travel, and
// moves the camera against a drag (by scale per pixel), as the map follows the finger.
using UnityEngine;

public class UIDraggableCamera : MonoBehaviour
{
	public Transform rootForBounds;
	public Vector2 scale = Vector2.one;

	public void Drag(Vector2 delta)
	{
		Vector2 offset = Vector2.Scale(delta, -scale);
		transform.localPosition += new Vector3(offset.x, offset.y, 0f);
	}
}
