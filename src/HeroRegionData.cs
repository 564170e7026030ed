/*
 * Holds one hero region entry copied from the code data structure: its type, the format ID of its
 * name and the icon sprite name. Name is not stored; it is looked up from NameFmID through the
 * local string manager's format codes on every read. The parameterless constructor leaves the type
 * and ID at zero and the sprite name null.
 */
using UnityEngine;

public class HeroRegionData
{
	private int m_RegionType;
	private long m_NameFmID;
    private string m_IconSpriteName;


	//--------------------------------------------------------------------------------------
	// Public Property Methods
	//--------------------------------------------------------------------------------------
    public int RegionType { get { return m_RegionType; } }							// 지역 타입
	public long NameFmID { get { return m_NameFmID; } }								// 이름 FmID
	public string Name { get { return GL.Inst.LocalStringMgr.FormatCode.GetFormatContents( m_NameFmID); } }		// 이름
    public string IconSpriteName { get { return m_IconSpriteName; } }               // 이미지 스프라이트 이름


	//--------------------------------------------------------------------------------------
	// Initialize Methods
	//--------------------------------------------------------------------------------------
	public HeroRegionData()
	{
	}


	/// <summary>
	/// 초기화
	/// </summary>
	public HeroRegionData( JStruct.HeroUnitCodeData.HeroRegionData heroRegionData)
	{
		m_RegionType = heroRegionData.RegionType;
        m_NameFmID = heroRegionData.NameFmID;
        m_IconSpriteName = heroRegionData.IconSpriteName;
    }
}
