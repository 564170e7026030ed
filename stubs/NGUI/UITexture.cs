// Stand-in for NGUI's UITexture: keeps its texture; the screen dump shows the texture's name.
using UnityEngine;

public class UITexture : UIWidget
{
	public Texture mainTexture;
	public Rect uvRect = new Rect(0f, 0f, 1f, 1f);

	public override void MakePixelPerfect()
	{
		if (mainTexture != null && mainTexture.width > 0 && mainTexture.height > 0)
		{
			width = mainTexture.width;
			height = mainTexture.height;
		}
	}

	public override string ToString()
	{
		return enabled && mainTexture != null ? "UITexture " + Quote(mainTexture.name) : string.Empty;
	}
}
