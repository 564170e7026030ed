// Stand-in for NGUI's UIEventListener: per-object event delegates, filled by UICamera.Click.
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
	public UICamera.VoidDelegate onClick;
	public UICamera.BoolDelegate onPress;
	public UICamera.VectorDelegate onDrag;

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener == null)
		{
			listener = go.AddComponent<UIEventListener>();
		}
		return listener;
	}
}
