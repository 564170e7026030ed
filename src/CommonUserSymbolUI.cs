using UnityEngine;

/// <summary>
/// A user's symbol: the flag with the mark drawn on it, each in its own colour. The IDs must be set
/// before the object wakes; UpdateUI redraws after a change.
/// </summary>
[AddComponentMenu("Project/Popup/Common/CommonUserSymbolUI")]
public class CommonUserSymbolUI : MonoBehaviour
{
	private int			m_FlagID;
	private int			m_FlagColorID;
	private int			m_MarkID;
	private int			m_MarkColorID;
	private int			m_Depth;

	private UISprite	m_FlagSprite;
	private UISprite	m_MarkSprite;

	public int FlagID		{ set { m_FlagID = value; } }
	public int FlagColorID	{ set { m_FlagColorID = value; } }
	public int MarkID		{ set { m_MarkID = value; } }
	public int MarkColorID	{ set { m_MarkColorID = value; } }

	/// <summary>
	/// Depth of the flag; the mark draws one above it.
	/// </summary>
	public int Depth
	{
		set
		{
			m_Depth = value;
			if (m_FlagSprite != null)
				SetDepth();
		}
	}

	void Awake()
	{
		m_FlagSprite = transform.Find("FlagSprite").GetComponent<UISprite>();
		m_MarkSprite = transform.Find("FlagSprite/MarkSprite").GetComponent<UISprite>();

		UIAtlas userSymbolAtlas = GL.Inst.LoadResMgrUserSymbolAtlas();
		m_FlagSprite.atlas = userSymbolAtlas;
		m_MarkSprite.atlas = userSymbolAtlas;

		if (m_Depth != 0)
			SetDepth();
		UpdateUI();
	}

	public void UpdateUI()
	{
		if (m_FlagSprite == null)
			return;

		m_FlagSprite.spriteName = SNConst.GetFlagSpriteName(GLEnum.UserSymbolType.Flag, m_FlagID, m_MarkID);
		m_FlagSprite.color = SNConst.GetFlagColor(GLEnum.UserSymbolType.Flag, m_FlagColorID, m_MarkColorID);
		m_MarkSprite.spriteName = SNConst.GetFlagSpriteName(GLEnum.UserSymbolType.Mark, m_FlagID, m_MarkID);
		m_MarkSprite.color = SNConst.GetFlagColor(GLEnum.UserSymbolType.Mark, m_FlagColorID, m_MarkColorID);
	}

	private void SetDepth()
	{
		m_FlagSprite.depth = m_Depth;
		m_MarkSprite.depth = m_Depth + 1;
	}
}
