// Stand-in for NGUI's UIScrollView: moves its panel's content under the clip region and keeps its
// vertical scroll bar in step.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	public delegate void OnDragNotification();

	public UIProgressBar verticalScrollBar;
	public bool disableDragIfFits;
	public OnDragNotification onDragFinished;

	private UIPanel m_Panel;

	public UIPanel panel
	{
		get
		{
			if (m_Panel == null)
			{
				m_Panel = GetComponent<UIPanel>();
			}
			return m_Panel;
		}
	}

	/// <summary>
	/// Bounds of the content in the scroll view's own space.
	/// </summary>
	public Bounds bounds
	{
		get { return NGUIMath.CalculateRelativeWidgetBounds(transform); }
	}

	public void MoveRelative(Vector3 relative)
	{
		transform.localPosition += relative;
		if (panel != null)
		{
			panel.clipOffset -= new Vector2(relative.x, relative.y);
		}
	}

	/// <summary>
	/// Moves the clip region over the content: 0 is the left/top edge, 1 the right/bottom edge.
	/// </summary>
	public void SetDragAmount(float x, float y, bool updateScrollbars)
	{
		if (panel == null)
		{
			return;
		}

		Bounds b = bounds;
		Vector4 cr = panel.finalClipRegion;
		float hx = cr.z * 0.5f;
		float hy = cr.w * 0.5f;
		float left = b.min.x + hx;
		float right = Mathf.Max(left, b.max.x - hx);
		float top = b.max.y - hy;
		float bottom = Mathf.Min(top, b.min.y + hy);

		float ox = Mathf.Lerp(left, right, x);
		float oy = Mathf.Lerp(top, bottom, y);
		if (cr.z <= 0f)
		{
			ox = cr.x;
		}
		if (cr.w <= 0f)
		{
			oy = cr.y;
		}
		MoveRelative(new Vector3(cr.x - ox, cr.y - oy, 0f));

		if (updateScrollbars)
		{
			UpdateScrollbars(false);
		}
	}

	public void ResetPosition()
	{
		SetDragAmount(0f, 0f, false);
		UpdateScrollbars(false);
	}

	/// <summary>
	/// Sets the vertical bar's thumb size and value from where the clip region sits on the content.
	/// </summary>
	public void UpdateScrollbars(bool recalculateBounds)
	{
		if (verticalScrollBar == null || panel == null)
		{
			return;
		}

		Bounds b = bounds;
		Vector4 cr = panel.finalClipRegion;
		float contentHeight = b.size.y;
		float viewHeight = cr.w;
		float clipTop = cr.y + viewHeight * 0.5f;

		UIScrollBar sb = verticalScrollBar as UIScrollBar;
		if (sb != null)
		{
			sb.barSize = contentHeight > 0f ? Mathf.Clamp01(viewHeight / contentHeight) : 1f;
		}
		float scrollable = contentHeight - viewHeight;
		verticalScrollBar.value = scrollable > 0f ? Mathf.Clamp01((b.max.y - clipTop) / scrollable) : 0f;
	}
}
