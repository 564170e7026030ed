/// <summary>One weapon of the ArmUnit code table.</summary>
public class WeaponData
{
	private GLEnum.WeaponType m_WeaponType;
	private long m_NameFmID;
	private string m_ProfileSpriteName;

	public WeaponData(JStruct.ArmUnitCodeData.WeaponData weaponData)
	{
		m_WeaponType = weaponData.WeaponType;
		m_NameFmID = weaponData.NameFmID;
		m_ProfileSpriteName = weaponData.ProfileSpriteName;
	}

	public GLEnum.WeaponType WeaponType { get { return m_WeaponType; } }
	public string Name { get { return GL.Inst.LocalStringMgr.FormatCode.GetFormatContents(m_NameFmID); } }
	public string ProfileSpriteName { get { return m_ProfileSpriteName; } }
}
