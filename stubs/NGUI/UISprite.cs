// Stand-in for NGUI's UISprite: keeps its atlas and sprite name; the screen dump shows the name.
using UnityEngine;

public class UISprite : UIWidget
{
	public UIAtlas atlas;
	public string spriteName = string.Empty;
	public float fillAmount = 1f;

	/// <summary>
	/// The atlas's data for this sprite; art has no atlas here, so a sprite that its atlas doesn't
	/// list reads as its own name and size.
	/// </summary>
	public UISpriteData GetAtlasSprite()
	{
		UISpriteData sp = atlas != null ? atlas.GetSprite(spriteName) : null;
		if (sp == null)
		{
			sp = new UISpriteData();
			sp.name = spriteName;
			sp.width = width;
			sp.height = height;
		}
		return sp;
	}

	public override void MakePixelPerfect()
	{
		UISpriteData sp = GetAtlasSprite();
		width = sp.width;
		height = sp.height;
	}

	public override string ToString()
	{
		return enabled && !string.IsNullOrEmpty(spriteName) ? "UISprite " + Quote(spriteName) : string.Empty;
	}
}
