/*
 * Destroys its GameObject after a set number of scaled seconds. The timer starts from Awake when
 * m_Time is at least zero, or from SetSelfDestructUI.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class SelfDestructUI : MonoBehaviour
{
	public float m_Time = -1f;

	public void SetSelfDestructUI (float time)
	{
		m_Time = time;

		StartCoroutine (SelfDestructProgess (m_Time));
	}

	// Use this for initialization
	void Awake ()
	{
		// The default of -1 means Awake starts no timer.
		if (m_Time >= 0f) {
			StartCoroutine (SelfDestructProgess (m_Time));
		}
	}

	/// <summary>
	/// 指定秒数後に削除します。
	/// </summary>
	IEnumerator SelfDestructProgess (float time)
	{
		yield return new WaitForSeconds (time);

		Destroy (gameObject);
	}
}
