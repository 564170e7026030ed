/// <summary>
/// Holds one visual novel character, copied field by field from a
/// JStruct.VisualNovelCodeData.Character record: CN becomes the name FmID, AN, HN, BN and EN the
/// atlas and head, body and effect sprite names, and HPX, HPY, EPX and EPY the head and effect
/// positions. Name resolves its text through GL.Inst.LocalStringMgr.FormatCode on every read.
/// </summary>
public class VisualNovelCharData
{
	private int m_ID;
	private long m_NameFmID;
	private string m_AtlasName;
	private string m_HeadSprite;
	private string m_BodySprite;
	private string m_EffectSprite;
	private float m_HeadPosX;
	private float m_HeadPosY;
	private float m_EffectPosX;
	private float m_EffectPosY;

	public VisualNovelCharData(JStruct.VisualNovelCodeData.Character character)
	{
		m_ID = character.ID;
		m_NameFmID = character.CN;
		m_AtlasName = character.AN;
		m_HeadSprite = character.HN;
		m_BodySprite = character.BN;
		m_EffectSprite = character.EN;
		m_HeadPosX = character.HPX;
		m_HeadPosY = character.HPY;
		m_EffectPosX = character.EPX;
		m_EffectPosY = character.EPY;
	}

	public int ID
	{
		get { return m_ID; }
	}
	public long NameFmID
	{
		get { return m_NameFmID; }
	}
	public string Name
	{
		get { return GL.Inst.LocalStringMgr.FormatCode.GetFormatContents(m_NameFmID); }
	}
	public string AtlasName
	{
		get { return m_AtlasName; }
	}
	public string HeadSprite
	{
		get { return m_HeadSprite; }
	}
	public string BodySprite
	{
		get { return m_BodySprite; }
	}
	public string EffectSprite
	{
		get { return m_EffectSprite; }
	}
	public float HeadPosX
	{
		get { return m_HeadPosX; }
	}
	public float HeadPosY
	{
		get { return m_HeadPosY; }
	}
	public float EffectPosX
	{
		get { return m_EffectPosX; }
	}
	public float EffectPosY
	{
		get { return m_EffectPosY; }
	}
}
