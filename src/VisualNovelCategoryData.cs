/// <summary>
/// Holds one visual novel category, copied from a JStruct.VisualNovelCodeData.Category record and
/// read-only afterwards. The title, subtitle and description store only FmIDs and resolve their
/// text through GL.Inst.LocalStringMgr.FormatCode on every read. MainQuestFlag is true only when
/// the source value is above zero, so zero and negative values both count as false.
/// VisualNovelDataMgr compares MissionID against a main quest ID to decide whether the category is
/// listed.
/// </summary>
public class VisualNovelCategoryData
{
    private int m_CategoryID;
	private long m_CategoryTitleFmID;
	private long m_SubTitleFmID;
	private long m_DescriptionFmID;
	private string m_ProfileSpriteName;
	private bool m_MainQuestFlag;
	private int m_MissionID;

	public VisualNovelCategoryData(JStruct.VisualNovelCodeData.Category category)
	{
		m_CategoryID = category.CategoryID;
		m_CategoryTitleFmID = category.CategoryTitleFmID;
		m_SubTitleFmID = category.SubTitleFmID;
		m_DescriptionFmID = category.DescriptionFmID;
		m_ProfileSpriteName = category.ProfileSpriteName;
		m_MainQuestFlag = category.MainQuestFlag > 0;
		m_MissionID = category.MissionID;
    }

	public int CategoryID
	{
		get { return m_CategoryID; }
	}
	public long CategoryTitleFmID
	{
		get { return m_CategoryTitleFmID; }
	}
	public string CategoryTitle
	{
		get { return GL.Inst.LocalStringMgr.FormatCode.GetFormatContents(m_CategoryTitleFmID); }
	}
	public long SubTitleFmID
	{
		get { return m_SubTitleFmID; }
	}
	public string SubTitle
	{
		get { return GL.Inst.LocalStringMgr.FormatCode.GetFormatContents(m_SubTitleFmID); }
	}
	public long DescriptionFmID
	{
		get { return m_DescriptionFmID; }
	}
	public string Description
	{
		get { return GL.Inst.LocalStringMgr.FormatCode.GetFormatContents(m_DescriptionFmID); }
	}
	public string ProfileSpriteName
	{
		get { return m_ProfileSpriteName; }
	}
	public bool MainQuestFlag
	{
		get { return m_MainQuestFlag; }
	}
	public int MissionID
	{
		get { return m_MissionID; }
	}
}
