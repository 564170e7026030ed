/*
 * Holds one VIP level's settings, copied from a JStruct.VIPInfoCodeData.VIPData record, together
 * with its buff effects keyed by effect type. The constructor copies the scalar fields, then wraps
 * each entry of EffectList in an EffectData and files it through AddEffectData, so a repeated
 * effect type keeps its first entry. Text fields store only an FmID and resolve it through
 * GL.Inst.LocalStringMgr.FormatCode on every read. CompareTo orders instances by VIPLevel, so
 * sorting a list of them puts lower levels first.
 */
using System;
using System.Collections.Generic;

public class VIPInfoData : IComparable<VIPInfoData>
{
	#region [ EffectData class ]
	public class EffectData
	{
		private GLEnum.VIPBuffEffectType m_EffectType;
		private double m_EffectValue;
		private long m_EffectNameFmID;

		public EffectData(JStruct.VIPInfoCodeData.VIPData.Effect effect)
		{
			m_EffectType = effect.EffectType;
			m_EffectValue = effect.EffectValue;
			m_EffectNameFmID = effect.EffectNameFmID;
		}

		public GLEnum.VIPBuffEffectType EffectType
		{
			get { return m_EffectType; }
		}
		public double EffectValue
		{
			get { return m_EffectValue; }
		}
		public long EffectNameFmID
		{
			get { return m_EffectNameFmID; }
		}
		public string EffectName
		{
			get { return GL.Inst.LocalStringMgr.FormatCode.GetFormatContents(m_EffectNameFmID); }
		}
	}
	#endregion

	private int m_VIPID;
	private int m_VIPLevel;
	private GLEnum.VIPClassType m_VIPClass;
	private int m_VIPPoint;
	private long m_DescriptionFmID;
	private string m_IconSprite;

	private Dictionary<GLEnum.VIPBuffEffectType, EffectData> m_EffectDict;

	public VIPInfoData(JStruct.VIPInfoCodeData.VIPData vipData)
	{
		m_EffectDict = new Dictionary<GLEnum.VIPBuffEffectType, EffectData>();
		m_VIPID = vipData.VIPID;
		m_VIPLevel = vipData.VIPLevel;
		m_VIPClass = vipData.VIPClass;
		m_VIPPoint = vipData.VIPPoint;
		m_DescriptionFmID = vipData.DescriptionFmID;
		m_IconSprite = vipData.IconSpriteName;

		foreach (var effect in vipData.EffectList)
		{
			AddEffectData(new EffectData(effect));
		}
	}

	public int VIPID
	{
		get { return m_VIPID; }
	}
	public int VIPLevel
	{
		get { return m_VIPLevel; }
	}
	public GLEnum.VIPClassType VIPClass
	{
		get { return m_VIPClass; }
	}
	public int VIPPoint
	{
		get { return m_VIPPoint; }
	}
	public long DescriptionFmID
	{
		get { return m_DescriptionFmID; }
	}
	public string Description
	{
		get { return GL.Inst.LocalStringMgr.FormatCode.GetFormatContents(m_DescriptionFmID); }
	}
	public string IconSprite
	{
		get { return m_IconSprite; }
	}

	public void AddEffectData(EffectData data)
	{
		if (m_EffectDict.ContainsKey(data.EffectType))
			GL.Inst.DebugLogWarning("VIPInfoData::AddEffectData(" + data.EffectType.ToString() + ") key has already existed!");
		else
			m_EffectDict.Add(data.EffectType, data);
	}

	/// <summary>
	/// Returns null when the level has no effect of that type, because TryGetValue leaves data at
	/// its default on a miss.
	/// </summary>
	public EffectData GetEffectData(GLEnum.VIPBuffEffectType type)
	{
		EffectData data = null;
		m_EffectDict.TryGetValue(type, out data);
		return data;
	}

	/// <summary>
	/// Returns a new list, so callers can reorder or change it without touching the dictionary; its
	/// order follows the dictionary's enumeration.
	/// </summary>
	public List<EffectData> GetEffectDataList()
	{
		return new List<EffectData>(m_EffectDict.Values);
	}

	public int CompareTo(VIPInfoData other)
	{
		return m_VIPLevel.CompareTo(other.VIPLevel);
	}
}
