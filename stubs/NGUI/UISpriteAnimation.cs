// Stand-in for NGUI's UISpriteAnimation: steps its sprite through the atlas sprites whose names start
// with namePrefix, framesPerSecond a second (a placeholder atlas has no frames).
using System.Collections.Generic;
using UnityEngine;

public class UISpriteAnimation : MonoBehaviour
{
	public int framesPerSecond = 30;
	public bool loop = true;

	[SerializeField]
	private string m_Prefix = string.Empty;
	private UISprite m_Sprite;
	private List<string> m_Frames = new List<string>();
	private int m_Index;
	private float m_Delta;

	public string namePrefix
	{
		get { return m_Prefix; }
		set
		{
			if (m_Prefix != value)
			{
				m_Prefix = value ?? string.Empty;
				RebuildSpriteList();
			}
		}
	}

	public int frameIndex
	{
		get { return m_Index; }
	}

	void Start()
	{
		RebuildSpriteList();
	}

	void Update()
	{
		if (m_Frames.Count < 2 || framesPerSecond <= 0 || m_Sprite == null)
		{
			return;
		}

		// Unlike NGUI's UISpriteAnimation, which counts real unscaled time and moves at most one
		// frame per Update, this uses scaled time and catches up on every frame that is due.
		m_Delta += Time.deltaTime;
		float rate = 1f / framesPerSecond;
		while (m_Delta >= rate)
		{
			m_Delta -= rate;
			if (m_Index + 1 >= m_Frames.Count && !loop)
			{
				enabled = false;
				return;
			}
			m_Index = (m_Index + 1) % m_Frames.Count;
			m_Sprite.spriteName = m_Frames[m_Index];
		}
	}

	private void RebuildSpriteList()
	{
		if (m_Sprite == null)
		{
			m_Sprite = GetComponent<UISprite>();
		}
		m_Frames.Clear();
		m_Index = 0;
		if (m_Sprite != null && m_Sprite.atlas != null)
		{
			foreach (string name in m_Sprite.atlas.GetListOfSprites().ToArray())
			{
				if (string.IsNullOrEmpty(m_Prefix) || name.StartsWith(m_Prefix))
				{
					m_Frames.Add(name);
				}
			}
			m_Frames.Sort(System.StringComparer.Ordinal);
		}
	}
}
