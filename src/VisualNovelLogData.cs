/*
 * Holds one mutable log entry for a played scene: its mode, chosen branch node and loading time.
 * VisualNovelDataMgr keys entries by SceneID, and LoadingTime stays DateTime.MinValue until set.
 */
using System;

public class VisualNovelLogData
{
	private int m_SceneID;
	private GLEnum.VNSceneMode m_SceneMode;
	private int m_BranchNodeID;
	private DateTime m_LoadingTime;

	public VisualNovelLogData()
	{
	}

	public int SceneID
	{
		get { return m_SceneID; }
		set { m_SceneID = value; }
	}
	public GLEnum.VNSceneMode SceneMode
	{
		get { return m_SceneMode; }
		set { m_SceneMode = value; }
	}
	public int BranchNodeID
	{
		get { return m_BranchNodeID; }
		set { m_BranchNodeID = value; }
	}
	public DateTime LoadingTime
	{
		get { return m_LoadingTime; }
		set { m_LoadingTime = value; }
	}
}
