using System.Collections;
using UnityEngine;

/// <summary>
/// Runs a coroutine for code that is not a MonoBehaviour, on an object of its own under GL's root.
/// </summary>
public class StaticCoroutine : MonoBehaviour
{
	private static StaticCoroutine s_Inst;

	public static Coroutine DoCoroutine(IEnumerator routine)
	{
		if (s_Inst == null)
		{
			GameObject obj = new GameObject("StaticCoroutine");
			if (GL.Inst.RootObj != null)
				obj.transform.parent = GL.Inst.RootObj.transform;
			s_Inst = obj.AddComponent<StaticCoroutine>();
		}
		return s_Inst.StartCoroutine(routine);
	}

	private void OnDestroy()
	{
		if (s_Inst == this)
			s_Inst = null;
	}
}
