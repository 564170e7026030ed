/// <summary>
/// Holds one NPC's ID and name FmID copied from a JStruct record; Name resolves the text through
/// GL.Inst.LocalStringMgr.FormatCode on every read.
/// </summary>
public class VisualNovelNPCData
{
	private int m_ID;
	private long m_NameFmID;

	public VisualNovelNPCData(JStruct.VisualNovelCodeData.NPC nPC)
	{
		m_ID = nPC.NPCID;
		m_NameFmID = nPC.NPCNameFmID;
	}

	public int ID
	{
		get { return m_ID; }
	}

	public string Name
	{
		get { return GL.Inst.LocalStringMgr.FormatCode.GetFormatContents(m_NameFmID); }
	}

	public long NameFmID
	{
		get { return m_NameFmID; }
	}
}
