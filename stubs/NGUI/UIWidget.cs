// Stand-in for NGUI's UIWidget: keeps colour, alpha, size and depth.
using UnityEngine;

public class UIWidget : UIRect
{
	public Color color = Color.white;
	public int width = 100;
	public int height = 100;
	public int depth;

	public override float alpha
	{
		get { return color.a; }
		set { Color c = color; c.a = value; color = c; }
	}

	public Vector2 localSize
	{
		get { return new Vector2(width, height); }
	}

	public virtual void MakePixelPerfect()
	{
	}

	/// <summary>
	/// Quotes a shown string on one line for the screen dump.
	/// </summary>
	protected static string Quote(string s)
	{
		return "\"" + (s ?? string.Empty).Replace("\r", "").Replace("\n", "\\n") + "\"";
	}
}
