// Stand-in for NGUI's UIDragDropItem: an item that a drag lifts (or clones) under the drag root and
// a release drops into the container under it, or back where it came from.
using UnityEngine;

public class UIDragDropItem : MonoBehaviour
{
	public enum Restriction
	{
		None,
		Horizontal,
		Vertical,
		PressAndHold,
	}

	public Restriction restriction = Restriction.None;
	public bool cloneOnDrag;
	public float pressAndHoldDelay = 1f;
	public bool interactable = true;

	protected Transform mTrans;
	protected Transform mParent;
	protected Collider mCollider;
	protected UIRoot mRoot;
	protected UIDragScrollView mDragScrollView;
	protected MouseOrTouch mTouch;
	protected bool mPressed;
	protected bool mDragging;
	protected float mPressTime;

	protected virtual void Awake()
	{
		mTrans = transform;
		mCollider = GetComponent<Collider>();
	}

	protected virtual void Start()
	{
		if (mTrans == null)
		{
			Awake();
		}
		mParent = mTrans.parent;
		mRoot = NGUITools.FindInParents<UIRoot>(mParent);
		mDragScrollView = GetComponent<UIDragScrollView>();
	}

	protected virtual void OnPress(bool isPressed)
	{
		if (!interactable)
		{
			return;
		}
		if (isPressed)
		{
			if (!mPressed)
			{
				mTouch = UICamera.currentTouch;
				mPressTime = Time.realtimeSinceStartup;
				mPressed = true;
			}
		}
		else if (mPressed && mTouch == UICamera.currentTouch)
		{
			mPressed = false;
			mTouch = null;
		}
	}

	protected virtual void OnDragStart()
	{
		if (!interactable || !enabled || mTouch != UICamera.currentTouch)
		{
			return;
		}
		if (restriction == Restriction.PressAndHold && Time.realtimeSinceStartup - mPressTime < pressAndHoldDelay)
		{
			return;
		}
		StartDragging();
	}

	public virtual void StartDragging()
	{
		if (!interactable || mDragging)
		{
			return;
		}

		if (cloneOnDrag)
		{
			mPressed = false;
			GameObject clone = NGUITools.AddChild(mTrans.parent.gameObject, gameObject);
			clone.transform.localPosition = mTrans.localPosition;
			clone.transform.localRotation = mTrans.localRotation;
			clone.transform.localScale = mTrans.localScale;

			// The clone takes over the touch, so that the drag's later events reach it.
			if (mTouch != null && mTouch.pressed == gameObject)
			{
				mTouch.current = clone;
				mTouch.pressed = clone;
				mTouch.dragged = clone;
				mTouch.last = clone;
			}

			UIDragDropItem item = clone.GetComponent<UIDragDropItem>();
			item.mTouch = mTouch;
			item.mPressed = true;
			item.mDragging = true;
			item.Start();
			item.OnClone(gameObject);
			item.OnDragDropStart();

			if (UICamera.currentTouch == null)
			{
				UICamera.currentTouch = mTouch;
			}
			mTouch = null;
			UICamera.Notify(gameObject, "OnPress", false);
		}
		else
		{
			mDragging = true;
			OnDragDropStart();
		}
	}

	protected virtual void OnClone(GameObject original)
	{
	}

	protected virtual void OnDrag(Vector2 delta)
	{
		if (!interactable || !mDragging || !enabled || mTouch != UICamera.currentTouch)
		{
			return;
		}
		OnDragDropMove(delta);
	}

	protected virtual void OnDragEnd()
	{
		if (!interactable || !enabled || mTouch != UICamera.currentTouch)
		{
			return;
		}
		StopDragging(UICamera.currentTouch != null ? UICamera.currentTouch.current : null);
	}

	public void StopDragging(GameObject go)
	{
		if (mDragging)
		{
			mDragging = false;
			OnDragDropRelease(go);
		}
	}

	/// <summary>
	/// Lifts the item under the drag root (if there is one) and keeps it from catching the drop.
	/// </summary>
	protected virtual void OnDragDropStart()
	{
		if (mDragScrollView != null)
		{
			mDragScrollView.enabled = false;
		}
		if (mCollider != null)
		{
			mCollider.enabled = false;
		}
		if (UIDragDropRoot.root != null)
		{
			mTrans.parent = UIDragDropRoot.root;
		}
	}

	protected virtual void OnDragDropMove(Vector2 delta)
	{
		mTrans.localPosition += new Vector3(delta.x, delta.y, 0f);
	}

	/// <summary>
	/// Drops the item into the container found from surface upward, else back under its last parent;
	/// a clone is destroyed instead.
	/// </summary>
	protected virtual void OnDragDropRelease(GameObject surface)
	{
		if (cloneOnDrag)
		{
			NGUITools.Destroy(gameObject);
			return;
		}

		if (mCollider != null)
		{
			mCollider.enabled = true;
		}

		UIDragDropContainer container = surface != null ? NGUITools.FindInParents<UIDragDropContainer>(surface) : null;
		if (container != null)
		{
			mTrans.parent = container.reparentTarget != null ? container.reparentTarget : container.transform;
			Vector3 pos = mTrans.localPosition;
			pos.z = 0f;
			mTrans.localPosition = pos;
		}
		else
		{
			mTrans.parent = mParent;
		}
		mParent = mTrans.parent;

		UITable table = NGUITools.FindInParents<UITable>(mParent);
		if (table != null)
		{
			table.Reposition();
		}
		if (mDragScrollView != null)
		{
			mDragScrollView.enabled = true;
		}
	}
}
