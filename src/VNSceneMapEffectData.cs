using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One sphere marked on a scene's map: the index of its place in VisualNovelUI's map position
/// table and its colour, given as "RRGGBB" or "RRGGBBAA" hex.
/// </summary>
public class VNSceneMapEffectData
{
	private int m_EffectPosition;									// 맵 위치 인덱스
	private string m_ColorValue;									// 표시 색상 (hex)
	private Color m_Color;

	public VNSceneMapEffectData(Dictionary<string, object> dataDict)
	{
		m_EffectPosition = JsonUtil.GetIntValue(dataDict, "EP");
		m_ColorValue = JsonUtil.GetStringValue(dataDict, "EC");
		m_Color = MakeColor(m_ColorValue);
	}

	public int EffectPosition
	{
		get { return m_EffectPosition; }
	}
	public Color Color
	{
		get { return m_Color; }
	}

	/// <summary>
	/// Alpha is 1 unless exactly 8 characters are given. A null or empty string, or a parse
	/// failure, gives transparent black.
	/// </summary>
	Color MakeColor(string aStr)
	{
		Color ourColor = new Color32(0, 0, 0, 0);

		if (null != aStr && 0 < aStr.Length)
		{
			try
			{
				ourColor.r = int.Parse(aStr.Substring(0, 2), System.Globalization.NumberStyles.HexNumber) / 255.0f;
				ourColor.g = int.Parse(aStr.Substring(2, 2), System.Globalization.NumberStyles.HexNumber) / 255.0f;
				ourColor.b = int.Parse(aStr.Substring(4, 2), System.Globalization.NumberStyles.HexNumber) / 255.0f;

				if (8 == aStr.Length)
				{
					ourColor.a = int.Parse(aStr.Substring(6, 2), System.Globalization.NumberStyles.HexNumber) / 255.0f;
				}
				else
				{
					ourColor.a = 1.0f;
				}
			}
			catch (System.Exception ex)
			{
				GL.Inst.DebugLogWarning("VNSceneMapEffectData color change exception " + ex.ToString());
				return new Color(0.0f, 0.0f, 0.0f, 0.0f);
			}
		}

		return ourColor;
	}
}
