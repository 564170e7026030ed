// Stand-in for NGUI's UICamera: the event state the game reads, its static event delegates, and a
// stand-in-only Click and Drag that deliver a click and a drag as NGUI does.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public delegate void BoolDelegate(GameObject go, bool state);
	public delegate void VectorDelegate(GameObject go, Vector2 delta);

	public static List<UICamera> list = new List<UICamera>();
	public static UICamera current;
	public static MouseOrTouch currentTouch;
	public static GameObject selectedObject;
	public static Vector2 lastEventPosition = Vector2.zero;

	public static VoidDelegate onClick;
	public static BoolDelegate onPress;
	public static VectorDelegate onDrag;

	static UICamera()
	{
		Engine.Resetting += () =>
		{
			onClick = null;
			onPress = null;
			onDrag = null;
			current = null;
			currentTouch = null;
			selectedObject = null;
		};
	}

	/// <summary>
	/// The camera of the first enabled UICamera, else the main camera.
	/// </summary>
	public static Camera mainCamera
	{
		get
		{
			foreach (UICamera cam in list)
			{
				Camera c = cam != null ? cam.GetComponent<Camera>() : null;
				if (c != null)
				{
					return c;
				}
			}
			return Camera.main;
		}
	}

	void OnEnable()
	{
		if (!list.Contains(this))
		{
			list.Add(this);
		}
	}

	void OnDisable()
	{
		list.Remove(this);
	}

	/// <summary>
	/// Sends funcName with obj to the scripts of an active object.
	/// </summary>
	public static void Notify(GameObject go, string funcName, object obj)
	{
		if (go != null && go.activeInHierarchy)
		{
			go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// Stand-in only: a press and release on go, if it is active and has an enabled collider:
	/// OnPress true/false, then UICamera.onClick, OnClick to its scripts, its UIEventListener.onClick
	/// and its UIButton.onClick. Returns whether the click was delivered.
	/// </summary>
	public static bool Click(GameObject go)
	{
		return Deliver(go, () =>
		{
			Press(go, true);
			Press(go, false);

			if (onClick != null) onClick(go);
			Notify(go, "OnClick", null);
			UIEventListener listener = go.GetComponent<UIEventListener>();
			if (listener != null && listener.onClick != null) listener.onClick(go);

			UIButton btn = go.GetComponent<UIButton>();
			if (btn != null && btn.isEnabled)
			{
				UIButton.current = btn;
				EventDelegate.Execute(btn.onClick);
				UIButton.current = null;
			}
		});
	}

	/// <summary>
	/// Stand-in only: a press on go, if it is active and has an enabled collider, a drag by delta that ends
	/// over target, and the release, as NGUI delivers them: OnPress true, OnDragStart, then to the dragged
	/// object (a drag-and-drop item may hand the drag to its clone) UICamera.onDrag, OnDrag and its
	/// UIEventListener.onDrag, OnDragEnd, OnPress false, and last OnDrop to target. Returns whether the drag
	/// was delivered.
	/// </summary>
	public static bool Drag(GameObject go, GameObject target, Vector2 delta)
	{
		if (target == null || !target.activeInHierarchy)
		{
			return false;
		}
		return Deliver(go, () =>
		{
			Press(go, true);
			currentTouch.dragged = go;
			Notify(go, "OnDragStart", null);

			GameObject dragged = currentTouch.dragged;
			currentTouch.delta = delta;
			currentTouch.pos += delta;
			lastEventPosition = currentTouch.pos;
			if (onDrag != null) onDrag(dragged, delta);
			Notify(dragged, "OnDrag", delta);
			UIEventListener listener = dragged.GetComponent<UIEventListener>();
			if (listener != null && listener.onDrag != null) listener.onDrag(dragged, delta);

			currentTouch.current = target;
			currentTouch.last = target;
			Notify(dragged, "OnDragEnd", null);
			Press(currentTouch.pressed, false);
			Notify(target, "OnDrop", dragged);
		});
	}

	static void Press(GameObject go, bool isPressed)
	{
		if (onPress != null) onPress(go, isPressed);
		Notify(go, "OnPress", isPressed);
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener != null && listener.onPress != null) listener.onPress(go, isPressed);
	}

	/// <summary>
	/// Makes go's touch the current one for the events, if go is active and has an enabled collider. An
	/// exception thrown by a handler is logged and ends the touch's events, as in the engine, where they are
	/// sent from UICamera's Update.
	/// </summary>
	static bool Deliver(GameObject go, System.Action events)
	{
		if (go == null || !go.activeInHierarchy)
		{
			return false;
		}
		Collider col = go.GetComponent<Collider>();
		if (col == null || !col.enabled)
		{
			return false;
		}

		current = list.Count > 0 ? list[0] : null;
		lastEventPosition = new Vector2(Screen.width * 0.5f, Screen.height * 0.5f);
		currentTouch = new MouseOrTouch();
		currentTouch.pos = lastEventPosition;
		currentTouch.current = go;
		currentTouch.pressed = go;
		currentTouch.last = go;
		selectedObject = go;
		try
		{
			events();
		}
		catch (System.Reflection.TargetInvocationException e)
		{
			Debug.LogException(e.InnerException ?? e);
		}
		catch (System.Exception e)
		{
			Debug.LogException(e);
		}
		currentTouch = null;
		current = null;
		return true;
	}
}
