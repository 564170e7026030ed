// Stand-in for NGUI's NGUIMath: widget bounds (centre-pivoted widgets) and rectangle constraints.
using UnityEngine;

public static class NGUIMath
{
	/// <summary>
	/// Bounds of the enabled widgets under t, in world space.
	/// </summary>
	public static Bounds CalculateAbsoluteWidgetBounds(Transform t)
	{
		return CalculateBounds(t, null);
	}

	/// <summary>
	/// Bounds of the enabled widgets under t, in t's local space.
	/// </summary>
	public static Bounds CalculateRelativeWidgetBounds(Transform t)
	{
		return CalculateBounds(t, t);
	}

	/// <summary>
	/// Bounds of the enabled widgets under content, in relativeTo's local space.
	/// </summary>
	public static Bounds CalculateRelativeWidgetBounds(Transform relativeTo, Transform content)
	{
		return CalculateBounds(content, relativeTo);
	}

	private static Bounds CalculateBounds(Transform t, Transform relativeTo)
	{
		if (t == null)
		{
			return new Bounds(Vector3.zero, Vector3.zero);
		}

		bool found = false;
		Vector3 min = Vector3.zero;
		Vector3 max = Vector3.zero;
		foreach (UIWidget w in t.GetComponentsInChildren<UIWidget>())
		{
			if (!w.enabled || !w.gameObject.activeInHierarchy)
			{
				continue;
			}

			float hw = w.width * 0.5f;
			float hh = w.height * 0.5f;
			Vector3[] corners = { new Vector3(-hw, -hh, 0f), new Vector3(-hw, hh, 0f), new Vector3(hw, hh, 0f), new Vector3(hw, -hh, 0f) };
			foreach (Vector3 c in corners)
			{
				Vector3 p = w.transform.TransformPoint(c);
				if (relativeTo != null)
				{
					p = relativeTo.InverseTransformPoint(p);
				}

				if (!found)
				{
					min = p;
					max = p;
					found = true;
				}
				else
				{
					min = Vector3.Min(min, p);
					max = Vector3.Max(max, p);
				}
			}
		}

		return new Bounds((min + max) * 0.5f, max - min);
	}

	/// <summary>
	/// The offset that moves the rectangle (minRect, maxRect) inside the area (minArea, maxArea); a
	/// rectangle larger than the area is moved only as far as it takes to cover the area.
	/// </summary>
	public static Vector2 ConstrainRect(Vector2 minRect, Vector2 maxRect, Vector2 minArea, Vector2 maxArea)
	{
		Vector2 offset = Vector2.zero;
		float contentX = maxRect.x - minRect.x;
		float contentY = maxRect.y - minRect.y;
		float areaX = maxArea.x - minArea.x;
		float areaY = maxArea.y - minArea.y;

		if (contentX > areaX)
		{
			float diff = contentX - areaX;
			minArea.x -= diff;
			maxArea.x += diff;
		}
		if (contentY > areaY)
		{
			float diff = contentY - areaY;
			minArea.y -= diff;
			maxArea.y += diff;
		}

		if (minRect.x < minArea.x) offset.x += minArea.x - minRect.x;
		if (maxRect.x > maxArea.x) offset.x -= maxRect.x - maxArea.x;
		if (minRect.y < minArea.y) offset.y += minArea.y - minRect.y;
		if (maxRect.y > maxArea.y) offset.y -= maxRect.y - maxArea.y;
		return offset;
	}
}
