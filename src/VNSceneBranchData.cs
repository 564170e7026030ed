/*
 * Holds one branch choice of a visual novel scene, read once from a parsed JSON dictionary through
 * JsonUtil under the keys ID, NS, NB and NC; Content resolves its text from ContentFmID through
 * GL.Inst.LocalStringMgr.FormatCode each time it is read.
 */
using System.Collections.Generic;

public class VNSceneBranchData
{
	private int m_ID;
	private int m_NextSceneID;
	private long m_NextBattleLongID;
	private long m_ContentFmID;

	public VNSceneBranchData(Dictionary<string, object> dataDict)
	{
		m_ID = JsonUtil.GetIntValue(dataDict, "ID");
		m_NextSceneID = JsonUtil.GetIntValue(dataDict, "NS");
		m_NextBattleLongID = JsonUtil.GetLongValue(dataDict, "NB");
		m_ContentFmID = JsonUtil.GetLongValue(dataDict, "NC");
	}

	public int ID
	{
		get { return m_ID; }
	}
	public int NextSceneID
	{
		get { return m_NextSceneID; }
	}
	public long NextBattleLongID
	{
		get { return m_NextBattleLongID; }
	}
	public long ContentFmID
	{
		get { return m_ContentFmID; }
	}

	public string Content
	{
		get { return GL.Inst.LocalStringMgr.FormatCode.GetFormatContents(m_ContentFmID); }
	}
}
