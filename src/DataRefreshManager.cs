/*
 * Triggers periodic server refreshes for registered data types. Each type is keyed to the server
 * time of its last update. One coroutine walks a snapshot of those keys and, for each type the
 * current scene allows, calls the matching HttpNetMgr request once it is more than 600 seconds
 * old. Init must run first because it creates the dictionary and caches the managers. Registering
 * or removing a type stops the coroutine and starts a new one, which rebuilds the key snapshot.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class DataRefreshManager : MonoBehaviour
{
	Dictionary<GLEnum.RefreshDataType, DateTime> m_LastUpdateDateDict = null;
	// [추가] General Data
	private TerritoryData m_TerritoryData = null;
	SceneManager m_SceneMgr = null;
	private TimeManager m_TimeMgr = null;

	/// <summary>
	/// 600 seconds of server time must pass before a type is refreshed again.
	/// </summary>
	const float REFRESH_UPDATE_INTERVAL = 60f * 10f;
	/// <summary>
	/// Wait after each key in a pass, so with two keys one full pass takes about 3 + 3 + 10 = 16
	/// seconds.
	/// </summary>
	const float REFRESH_CALL_INTERVAL = 3f;
	const float CHECK_LOOP_INTERVAL = 10f;
	Coroutine m_Couroutine = null;
	bool m_Active = false;

	public void Init()
	{
		m_LastUpdateDateDict = new Dictionary<GLEnum.RefreshDataType, DateTime>();
		m_TimeMgr = GL.Inst.TimeMgr;
		m_SceneMgr = GL.Inst.SceneMgr;

		m_Active = false;
		m_TerritoryData = DM.Inst.UserInfoData.CurrTerritoryData;
	}

	public void SetUpdateDateTime(GLEnum.RefreshDataType refreshType)
	{
		m_Active = false;

		if (m_Couroutine != null)
		{
			StopCoroutine(m_Couroutine);
			m_Couroutine = null;
		}

		// An existing key gets its time overwritten and a new key is added; server time is used so
		// RefreshData compares against the same clock.
		if( m_LastUpdateDateDict.ContainsKey(refreshType) )
			m_LastUpdateDateDict[refreshType] = GL.Inst.TimeMgr.ServerTime;
		else
			m_LastUpdateDateDict.Add(refreshType, GL.Inst.TimeMgr.ServerTime);

		m_Active = true;
		StartCheck();
	}

	public void RemoveRefreshData(GLEnum.RefreshDataType refreshType)
	{
		m_Active = false;

		if (m_Couroutine != null)
		{
			StopCoroutine(m_Couroutine);
			m_Couroutine = null;
		}

		if (m_LastUpdateDateDict.ContainsKey(refreshType))
			m_LastUpdateDateDict.Remove(refreshType);

		// When the last type is removed, no coroutine is restarted and m_Active stays false.
		if (m_LastUpdateDateDict.Count > 0)
		{
			m_Active = true;
			StartCheck();
		}
	}

	/// <summary>
	/// 카운트 체크 시작
	/// </summary>
	public void StartCheck()
	{
		// The handle is kept so SetUpdateDateTime and RemoveRefreshData can stop this coroutine.
		m_Couroutine = StartCoroutine(RefreshData());
	}

	/// <summary>
	/// 업데이트 체크
	/// </summary>
	/// <param name="refreshType"></param>
	/// <returns></returns>
	bool IsUpdate(GLEnum.RefreshDataType refreshType)
	{
		// Territory data is fetched lazily if it was still null at Init; while there is none,
		// nothing is refreshed.
		if (m_TerritoryData == null)
			m_TerritoryData = DM.Inst.UserInfoData.CurrTerritoryData;

		if (m_TerritoryData == null)
		{
			return false;
		}
		else
		{
			// The territory scene refreshes every type. Kingdom, world and shrine scenes refresh
			// every type except TradeData when the current territory is a shrine. Any other scene
			// refreshes nothing.
			switch (m_SceneMgr.CurrSceneType)
			{
				case GLEnum.SceneType.TerritoryScene:
					return true;
				case GLEnum.SceneType.KingdomScene:
				case GLEnum.SceneType.WorldScene:
				case GLEnum.SceneType.ShrineScene:
					if (m_TerritoryData.IsShrine)
					{
						switch (refreshType)
						{
							case GLEnum.RefreshDataType.KingdomAction:
								return true;
							case GLEnum.RefreshDataType.TradeData:
								return false;
							default:
								return true;
						}
					}
					else
						return true;
				default:
					return false;
			}
		}
	}

	/// <summary>
	/// 데이터 업데이트
	/// </summary>
	/// <returns></returns>
	IEnumerator RefreshData()
	{
		// Iterating a copy of the keys lets CallRefreshData write to the dictionary during the
		// loop without breaking enumeration.
		List<GLEnum.RefreshDataType> keyList = new List<GLEnum.RefreshDataType>(m_LastUpdateDateDict.Keys);

		while (m_Active)
		{
			foreach (GLEnum.RefreshDataType refreshType in keyList)
			{
				if (IsUpdate(refreshType))
				{
					DateTime dateTime = DateTime.MinValue;
					// This lookup skips a key that was removed after the snapshot was taken.
					if (m_LastUpdateDateDict.TryGetValue(refreshType, out dateTime))
					{
						// Example: last update at 12:00:00 and server time 12:10:01 gives 601
						// seconds, which is over 600, so a refresh is sent; exactly 600 seconds is
						// not.
						if ((m_TimeMgr.ServerTime - dateTime).TotalSeconds > REFRESH_UPDATE_INTERVAL)
						{
							// 업데이트
							CallRefreshData(refreshType);
						}
					}
				}

				yield return new WaitForSeconds(REFRESH_CALL_INTERVAL);
			}

			yield return new WaitForSeconds(CHECK_LOOP_INTERVAL);
		}

		m_Couroutine = null;
	}

	/// <summary>
	/// 업데이트 호출
	/// </summary>
	/// <param name="refreshType"></param>
	void CallRefreshData(GLEnum.RefreshDataType refreshType)
	{
		// The timestamp is reset before the request is sent, so the type waits another 600 seconds
		// whatever the reply is.
		SetUpdateDateTime(refreshType);

		switch (refreshType)
		{
			case GLEnum.RefreshDataType.KingdomAction:
				CheckKingdomActionData();
				break;
			case GLEnum.RefreshDataType.TradeData:
				RequestNeighborList();
				break;
		}
	}

	/// <summary>
	/// 왕국행동력 업데이트
	/// </summary>
	void CheckKingdomActionData()
	{
		// The reply is discarded through DoNothingCallBack.
		GL.Inst.HttpNetMgr.KingdomActionCheck(DoNothingCallBack, false);
	}

	/// <summary>
	/// 이웃영지 리스트 업데이트
	/// </summary>
	public void RequestNeighborList()
	{
		GL.Inst.HttpNetMgr.TerritoryNeighborList(DoNothingCallBack);
	}

	/// <summary>
	/// Nothing Callback
	/// </summary>
	/// <param name="cbData"></param>
	void DoNothingCallBack(CommonCBData cbData)
	{
		
	}
}
