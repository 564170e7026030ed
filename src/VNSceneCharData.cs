/*
 * Holds how one character first appears in a visual novel scene, read once from a parsed JSON
 * dictionary through JsonUtil and exposed read-only.
 */
using System.Collections.Generic;

public class VNSceneCharData
{
	private int m_Order;
	private int m_CharacterID;									// 캐릭터 아이디
	private GLEnum.VNSceneCharType m_CharacterType;				// 처음 보여질 때 상태
	private GLEnum.VNSceneCharPos m_CharacterPos;				// 처음 보여질 위치
	private GLEnum.VNSpriteFadeType m_FadeType;					// 처음 보여질 때 이펙트타입

	public VNSceneCharData(Dictionary<string, object> dataDict)
	{
		m_Order = JsonUtil.GetIntValue(dataDict, "CO");
		m_CharacterID = JsonUtil.GetIntValue(dataDict, "ID");
		// The integers are cast straight to the enums, so a value with no matching enum member is
		// kept as is rather than rejected.
		m_CharacterType = (GLEnum.VNSceneCharType)JsonUtil.GetIntValue(dataDict, "CT");
		m_CharacterPos = (GLEnum.VNSceneCharPos)JsonUtil.GetIntValue(dataDict, "CP");
		m_FadeType = (GLEnum.VNSpriteFadeType)JsonUtil.GetIntValue(dataDict, "FT");
    }

	public int Order
	{
		get { return m_Order; }
	}
	public int CharacterID
	{
		get { return m_CharacterID; }
	}
	public GLEnum.VNSceneCharType CharacterType
	{
		get { return m_CharacterType; }
	}
	public GLEnum.VNSceneCharPos CharacterPos
	{
		get { return m_CharacterPos; }
	}
	public GLEnum.VNSpriteFadeType FadeType
	{
		get { return m_FadeType; }
	}
}
