// Stand-in for NGUI's UIAtlas: its list of sprites (a placeholder atlas has none).
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
	public List<UISpriteData> spriteList = new List<UISpriteData>();

	public UISpriteData GetSprite(string name)
	{
		if (string.IsNullOrEmpty(name))
		{
			return null;
		}
		return spriteList.Find(s => s.name == name);
	}

	public BetterList<string> GetListOfSprites()
	{
		BetterList<string> list = new BetterList<string>();
		foreach (UISpriteData s in spriteList)
		{
			list.Add(s.name);
		}
		return list;
	}
}
