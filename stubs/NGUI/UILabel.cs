// Stand-in for NGUI's UILabel: keeps its text and style; the screen dump shows the text.
using System.Text.RegularExpressions;
using UnityEngine;

public class UILabel : UIWidget
{
	public enum Effect
	{
		None,
		Shadow,
		Outline,
		Outline8,
	}

	public string text = string.Empty;
	public int fontSize = 20;
	public FontStyle fontStyle = FontStyle.Normal;
	public Effect effectStyle = Effect.None;
	public Color effectColor = Color.black;

	/// <summary>
	/// There are no font metrics here, so the text always fits as it is.
	/// </summary>
	public string processedText
	{
		get { return text ?? string.Empty; }
	}

	/// <summary>
	/// Estimated size of the printed text: half the font size per character, one font size per line.
	/// </summary>
	public Vector2 printedSize
	{
		get
		{
			string[] lines = Regex.Replace(processedText, @"\[[^\]]*\]", "").Split('\n');
			int longest = 0;
			foreach (string line in lines)
			{
				longest = Mathf.Max(longest, line.Length);
			}
			return new Vector2(longest * fontSize * 0.5f, lines.Length * fontSize);
		}
	}

	/// <summary>
	/// Without glyph positions every point of the label counts as its first link.
	/// </summary>
	public string GetUrlAtPosition(Vector3 worldPos)
	{
		Match m = Regex.Match(processedText, @"\[url=([^\]]*)\]");
		return m.Success ? m.Groups[1].Value : null;
	}

	public override string ToString()
	{
		return enabled && !string.IsNullOrEmpty(text) ? "UILabel " + Quote(text) : string.Empty;
	}
}
