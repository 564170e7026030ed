// Stand-in for NGUI's UIGrid: Reposition places its active children in order on fixed-size cells.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public enum Arrangement
	{
		Horizontal,
		Vertical,
	}

	public Arrangement arrangement = Arrangement.Horizontal;
	public int maxPerLine;
	public float cellWidth = 200f;
	public float cellHeight = 200f;

	void Start()
	{
		Reposition();
	}

	/// <summary>
	/// Unlike NGUI's UIGrid, there is no sorting and no pivot offset: children keep sibling order
	/// and start at the origin.
	/// </summary>
	public void Reposition()
	{
		int n = 0;
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform t = transform.GetChild(i);
			if (!t.gameObject.activeSelf)
			{
				continue;
			}

			int line = maxPerLine > 0 ? n / maxPerLine : 0;
			int cell = maxPerLine > 0 ? n % maxPerLine : n;
			Vector3 pos = t.localPosition;
			if (arrangement == Arrangement.Horizontal)
			{
				pos.x = cellWidth * cell;
				pos.y = -cellHeight * line;
			}
			else
			{
				pos.x = cellWidth * line;
				pos.y = -cellHeight * cell;
			}
			t.localPosition = pos;
			n++;
		}
	}
}
