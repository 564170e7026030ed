/*
 * Holds one visual novel's settings plus its scenes, keyed by scene ID. The constructor copies the
 * settings from a JStruct record and leaves the scene table empty; ExtractVNSceneData must fill it
 * from parsed JSON before StartSceneData, GetSoundList or GetNextEventScene can find anything.
 * GetNextEventScene walks forward from a scene, skipping branch scenes with at most one choice and
 * carrying the last background sound onto scenes that have none. The class also serves as an
 * equality comparer that matches instances by ID.
 */
using System.Collections.Generic;
using System;

public class VisualNovelData : IEqualityComparer<VisualNovelData>
{
	private int m_ID;
	private int m_StartSceneID;
	private long m_DescriptionFmID;
	private int m_Category;
	private int m_Order;

	private Dictionary<int, VNSceneData> m_SceneDataDict;

	/// <summary>
	/// Last non-empty background sound seen by GetNextEventScene; starts empty and persists across
	/// calls on this instance.
	/// </summary>
	private string m_NextEventSceneBGSound;

	/// <summary>
	/// Leaves the scene dictionary null; Equals and GetHashCode read only their arguments, so they
	/// still work on an instance made this way.
	/// </summary>
	public VisualNovelData()
	{
	}

	public VisualNovelData(JStruct.VisualNovelCodeData.VisualNovelData visualNovelData)
	{
		m_SceneDataDict = new Dictionary<int, VNSceneData>();
		m_NextEventSceneBGSound = string.Empty;

		m_ID = visualNovelData.VisualNovelID;
		m_StartSceneID = visualNovelData.StartSceneID;
		m_DescriptionFmID = visualNovelData.DescriptionFmID;
		m_Category = visualNovelData.Category;
		m_Order = visualNovelData.Order;
    }

	public int ID
	{
		get { return m_ID; }
	}
	public int StartSceneID
	{
		get { return m_StartSceneID; }
	}
	public long DescriptionFmID
	{
		get { return m_DescriptionFmID; }
	}
	public string Description
	{
		get { return GL.Inst.LocalStringMgr.FormatCode.GetFormatContents(DescriptionFmID); }
	}
	public int Category
	{
		get { return m_Category; }
	}
	public int Order
	{
		get { return m_Order; }
	}

	public bool IsExistSceneData
	{
		get { return (m_SceneDataDict.Count > 0); }
	}
	public VNSceneData StartSceneData
	{
		get { return GetSceneData(StartSceneID); }
	}

	public void ExtractVNSceneData(Dictionary<string, object> dataDict)
	{
		List<object> sceneDataList = JsonUtil.GetListValue(dataDict, "SceneDataList");
		// foreach casts each list item to Dictionary<string, object>, so an item of another type
		// throws InvalidCastException.
		foreach (Dictionary<string, object> dict in sceneDataList)
		{
			AddSceneData(new VNSceneData(dict));
		}
	}

	#region [ Scene Data ]
	public void AddSceneData(VNSceneData data)
	{
		if (m_SceneDataDict.ContainsKey(data.ID))
		{
			GL.Inst.DebugLogWarning("VisualNovelData::AddSceneData(" + data.ID.ToString() + ") key has already existed!");
		}
		else
		{
			m_SceneDataDict.Add(data.ID, data);
		}
	}
	public VNSceneData GetSceneData(int id)
	{
		VNSceneData data = null;
		if (m_SceneDataDict.TryGetValue(id, out data) == false)
			GL.Inst.DebugLogWarning("VisualNovelData::GetSceneData(" + id.ToString() + "): key has not found!");

		return data;
	}

	#endregion

	public List<string> GetSoundList()
	{
		List<string> soundList = new List<string>();
		// Collects distinct, non-empty sound names from each scene's BGSound and its effects'
		// Sound values, in first-seen order.
		foreach(var sceneData in m_SceneDataDict.Values)
		{
			if (string.IsNullOrEmpty(sceneData.BGSound) == false && soundList.Contains(sceneData.BGSound) == false)
				soundList.Add(sceneData.BGSound);
			var list = sceneData.GetEffectDataList();
			foreach(var effectData in list)
			{
				if (string.IsNullOrEmpty(effectData.Sound) == false && soundList.Contains(effectData.Sound) == false)
					soundList.Add(effectData.Sound);
			}
		}
		return soundList;
	}

	public VNSceneData GetNextEventScene(VNSceneData currSceneData)
	{
		if (currSceneData == null)
			return null;

		if (string.IsNullOrEmpty(currSceneData.BGSound))
			currSceneData.BGSound = m_NextEventSceneBGSound;
		else
			m_NextEventSceneBGSound = currSceneData.BGSound;

		// Example: scene 1 is a Branch with one branch whose next scene is 2, a normal scene; the
		// call recurses into 2 and returns it, and if 2 has no BGSound it receives the one
		// remembered from 1. A next scene that is not loaded makes GetSceneData return null, which
		// the recursion then returns.
		if (currSceneData.SceneMode == GLEnum.VNSceneMode.Branch)
		{
			if (currSceneData.BranchCount > 1)
				return currSceneData;
			else
			{
				VNSceneData sceneData = GetSceneData(currSceneData.GetFirstBranchData().NextSceneID);
				return GetNextEventScene(sceneData);
			}
		}

		return currSceneData;
	}

	#region [ IEqualityComparer ]
	public int GetHashCode(VisualNovelData co)
	{
		if (co == null)
		{
			return 0;
		}
		else
		{
			return co.m_ID.GetHashCode();
		}
	}

	public bool Equals(VisualNovelData x1, VisualNovelData x2)
	{
		if (ReferenceEquals(x1, x2))
		{
			return true;
		}
		if (ReferenceEquals(x1, null) || ReferenceEquals(x2, null))
		{
			return false;
		}
		return x1.m_ID == x2.m_ID;
	}
	#endregion
}
