// Stands in for the Unity engine: UnityEngine.Events (UnityAction, UnityEvent), and the namespaces that some of the
// game's files name in a using line without using a type of them (UnityEngine.SceneManagement, UnityEngine.UI,
// UnityEngine.EventSystems).
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public class UnityEvent
	{
		readonly List<UnityAction> m_Calls = new List<UnityAction>();

		public void AddListener(UnityAction call) { m_Calls.Add(call); }
		public void RemoveListener(UnityAction call) { m_Calls.Remove(call); }
		public void RemoveAllListeners() { m_Calls.Clear(); }

		public void Invoke()
		{
			foreach (UnityAction call in m_Calls.ToArray())
				call();
		}
	}
}

namespace UnityEngine.SceneManagement
{
	internal static class NamespaceAnchor
	{
	}
}

namespace UnityEngine.UI
{
	internal static class NamespaceAnchor
	{
	}
}

namespace UnityEngine.EventSystems
{
	internal static class NamespaceAnchor
	{
	}
}
