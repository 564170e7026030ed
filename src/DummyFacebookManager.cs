using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("Project/Global/Managers/Facebook/DummyFacebookManager")]
public class DummyFacebookManager : MonoBehaviour, IFacebookManager
{
	private const float RESPONSE_DELAY_TIME = 0.5f;

	public bool IsInitiated { get { return false; } }
	public bool IsLoggedIn { get { return false; } }
	public string FacebookID { get { return string.Empty; } }

	/// <summary>
	/// 초기화
	/// </summary>
	public void Init()
	{
		GL.Inst.DebugLog("DummyFacebookManager::Init()");
	}

	/// <summary>
	/// 기능 미제공
	/// </summary>
	/// <param name="callBack"></param>
	public void Login(Action<bool, string> callBack)
	{
		GL.Inst.DebugLog("DummyFacebookManager::Login()");

		// 딜레이처리
		StartCoroutine(DoFaildCallBack(callBack));
	}

	/// <summary>
	/// 기능 미제공
	/// </summary>
	public void Logout()
	{
		GL.Inst.DebugLog("DummyFacebookManager::Logout()");
	}

	/// <summary>
	/// 기능 미제공
	/// </summary>
	/// <param name="callBack"></param>
	public void FriendsList(Action<bool, string> callBack)
	{
		GL.Inst.DebugLog("DummyFacebookManager::FriendsList()");

		// 딜레이처리
		StartCoroutine(DoFaildCallBack(callBack));
	}

	/// <summary>
	/// 기능 미제공
	/// </summary>
	/// <param name="title"></param>
	/// <param name="message"></param>
	/// <param name="maxRecipients"></param>
	/// <param name="excludeIDList"></param>
	/// <param name="callBack"></param>
	public void InviteFriends(string title, string message, int maxRecipients, List<long> excludeIDList, Action<bool, string> callBack)
	{
		GL.Inst.DebugLog("DummyFacebookManager::InviteFriends()");

		// 딜레이처리
		StartCoroutine(DoFaildCallBack(callBack));
	}

	/// <summary>
	/// 실패 콜백 딜레이 실행
	/// </summary>
	/// <param name="callBack"></param>
	/// <returns></returns>
	IEnumerator DoFaildCallBack(Action<bool, string> callBack)
	{
		yield return new WaitForSeconds(RESPONSE_DELAY_TIME);
		// Every request fails with this message; no success path exists.
		callBack(false, "The facebook features are not supported in DummyFacebookManager.");
	}
}
