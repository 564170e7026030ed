// Stands in for the Unity engine: the player loop that Unity runs natively. Stand-in only (not Unity API): the player,
// the tests and the other stand-ins drive the scene through this class (Frame, Post, DumpScreen, Find, PressKey, Quit, Reset, ProxyAddress).
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace UnityEngine
{
	public static partial class Engine
	{
		static readonly List<GameObject> s_Roots = new List<GameObject>();
		static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, double>> s_PendingDestroys = new List<KeyValuePair<Object, double>>();
		static readonly ConcurrentQueue<Action> s_Posted = new ConcurrentQueue<Action>();
		static readonly Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();
		static readonly Dictionary<Type, bool> s_ShowsText = new Dictionary<Type, bool>();
		static readonly Stopwatch s_Clock = Stopwatch.StartNew();
		static double s_ClockOffset;
		static double s_LastFrameClock;

		static string s_PersistentDataPath = Path.Combine(Path.GetTempPath(), "UnityEngineStandIn");

		/// <summary>Folder of Application.persistentDataPath (PlayerPrefs live there; they are read again after a change).</summary>
		public static string PersistentDataPath
		{
			get { return s_PersistentDataPath; }
			set
			{
				s_PersistentDataPath = value;
				PlayerPrefs.Clear();
			}
		}

		/// <summary>Folder that Resources.Load reads (prefabs and text assets).</summary>
		public static string ResourcesPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");

		/// <summary>Where Debug.Log* and exceptions from scripts are written (default: standard error).</summary>
		public static TextWriter LogWriter { get; set; } = Console.Error;

		/// <summary>The last exception thrown by a script's message or coroutine (logged, as Unity does, and swallowed).</summary>
		public static Exception LastException { get; set; }

		/// <summary>
		/// e.g. "http://127.0.0.1:5080" (the player's --proxy). When set, every request and download goes to this scheme, host
		/// and port, keeping its own path and query. Null sends them where their URL says.
		/// </summary>
		public static string ProxyAddress { get; set; }

		/// <summary>Where a request or download for uri is sent: uri itself, or uri moved onto ProxyAddress.</summary>
		public static Uri ThroughProxy(Uri uri)
		{
			if (string.IsNullOrEmpty(ProxyAddress))
				return uri;
			Uri proxy = new Uri(ProxyAddress);
			return new UriBuilder(uri) { Scheme = proxy.Scheme, Host = proxy.Host, Port = proxy.Port }.Uri;
		}

		/// <summary>Set when the game calls Application.Quit.</summary>
		public static bool QuitRequested { get; set; }

		internal static double RealTime { get { return s_Clock.Elapsed.TotalSeconds + s_ClockOffset; } }

		#region Frame loop
		public static void Post(Action action)
		{
			s_Posted.Enqueue(action);
		}

		public static void PressKey(KeyCode key)
		{
			Input.Press(key);
		}

		/// <summary>Runs one frame; time advances by the real time since the last frame.</summary>
		public static void Frame()
		{
			Frame(-1f);
		}

		/// <summary>Runs one frame that lasts deltaSeconds of real time (a negative value: the real time since the last frame).</summary>
		public static void Frame(float deltaSeconds)
		{
			double now = RealTime;
			double real = now - s_LastFrameClock;
			if (deltaSeconds >= 0f)
			{
				s_ClockOffset += Math.Max(0.0, deltaSeconds - real);
				real = deltaSeconds;
			}
			s_LastFrameClock = RealTime;
			Time.Advance((float)real, deltaSeconds < 0f);
			Input.BeginFrame();

			for (int n = s_Posted.Count; n > 0 && s_Posted.TryDequeue(out Action action); n--)
				Run(action);

			s_Behaviours.RemoveAll(b => b.m_Destroyed);
			MonoBehaviour[] behaviours;
			// Scripts added by a Start also start before any Update of this frame.
			for (bool started = true; started; )
			{
				started = false;
				behaviours = s_Behaviours.ToArray();
				foreach (MonoBehaviour mb in behaviours)
				{
					if (!mb.m_Started && !mb.m_Destroyed && mb.m_OnEnableSent)
					{
						mb.m_Started = true;
						started = true;
						CallMessage(mb, "Start", null, false);
					}
				}
			}
			behaviours = s_Behaviours.ToArray();
			foreach (MonoBehaviour mb in behaviours)
				if (mb.m_Started && mb.m_OnEnableSent && !mb.m_Destroyed)
					CallMessage(mb, "Update", null, false);

			int frame = Time.frameCount;
			foreach (Coroutine c in s_Coroutines.ToArray())
			{
				if (c.m_Done || c.m_StepFrame == frame || c.m_Wait is WaitForEndOfFrame)
					continue;
				if (c.m_Wait is WaitForSeconds && Time.timeAsDouble < c.m_ResumeTime)
					continue;
				if (c.m_Child != null && !c.m_Child.m_Done)
					continue;
				Step(c);
			}

			foreach (MonoBehaviour mb in behaviours)
				if (mb.m_Started && mb.m_OnEnableSent && !mb.m_Destroyed)
					CallMessage(mb, "LateUpdate", null, false);

			foreach (Coroutine c in s_Coroutines.FindAll(x => x.m_Wait is WaitForEndOfFrame))
				if (!c.m_Done)
					Step(c);

			List<KeyValuePair<Object, double>> due = s_PendingDestroys.FindAll(p => p.Value <= Time.timeAsDouble);
			s_PendingDestroys.RemoveAll(p => p.Value <= Time.timeAsDouble);
			foreach (KeyValuePair<Object, double> p in due)
				DestroyNow(p.Key);
		}

		/// <summary>Sends OnApplicationQuit to every script.</summary>
		public static void Quit()
		{
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
				if (!mb.m_Destroyed)
					CallMessage(mb, "OnApplicationQuit", null, false);
		}

		/// <summary>Sends OnApplicationPause(paused) to every script, as the device does when the app goes to the background and back.</summary>
		public static void Pause(bool paused)
		{
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
				if (!mb.m_Destroyed)
					CallMessage(mb, "OnApplicationPause", paused, true);
		}

		/// <summary>Raised by Reset, for the stand-ins that keep state of their own (a new game starts as in a new process).</summary>
		public static event Action Resetting;

		/// <summary>Destroys every scene object and clears the engine's state.</summary>
		public static void Reset()
		{
			Resetting?.Invoke();
			foreach (GameObject root in s_Roots.ToArray())
				Run(() => DestroyNow(root));
			s_Roots.Clear();
			s_Behaviours.Clear();
			s_Coroutines.Clear();
			s_PendingDestroys.Clear();
			while (s_Posted.TryDequeue(out Action _))
			{
			}
			Input.Clear();
			Time.Clear();
			Resources.Clear();
			PlayerPrefs.Clear();
			QuitRequested = false;
			LastException = null;
			s_LastFrameClock = RealTime;
		}
		#endregion

		#region Screen
		/// <summary>The scene as text: one line per active GameObject, indented by depth, its name and the components that show something.</summary>
		public static string DumpScreen()
		{
			StringBuilder sb = new StringBuilder();
			foreach (GameObject root in s_Roots.ToArray())
				if (root.m_ActiveSelf)
					Dump(root, 0, sb);
			return sb.ToString();
		}

		static void Dump(GameObject go, int depth, StringBuilder sb)
		{
			sb.Append(' ', depth * 2).Append(go.m_Name);
			foreach (Component c in go.m_Components.ToArray())
			{
				string text = Shown(c);
				if (!string.IsNullOrEmpty(text))
					sb.Append(" [").Append(text).Append(']');
			}
			sb.Append('\n');
			foreach (Transform child in go.m_Transform.m_Children.ToArray())
				if (child.m_GameObject.m_ActiveSelf)
					Dump(child.m_GameObject, depth + 1, sb);
		}

		static string Shown(Component c)
		{
			if (c is Behaviour b && !b.m_Enabled)
				return null;
			Type type = c.GetType();
			if (!s_ShowsText.TryGetValue(type, out bool shows))
			{
				Type declaring = type.GetMethod("ToString", Type.EmptyTypes).DeclaringType;
				shows = declaring != typeof(object) && declaring != typeof(Object);
				s_ShowsText[type] = shows;
			}
			if (!shows)
				return null;
			try
			{
				return c.ToString();
			}
			catch (Exception e)
			{
				return "!" + e.GetType().Name;
			}
		}

		/// <summary>Finds an active scene GameObject by its '/' path from the scene root, as DumpScreen prints it.</summary>
		public static GameObject Find(string path)
		{
			return FindActive(s_Roots.ToArray(), path.Trim('/').Split('/'), 0);
		}

		/// <summary>
		/// The first active object among the candidates that is named as the path's part at index and holds the
		/// rest of the path; a part "Name[N]" takes only the N-th active object of that name (N from 1).
		/// </summary>
		static GameObject FindActive(IEnumerable<GameObject> candidates, string[] parts, int index)
		{
			string name = parts[index];
			int nth = 0;
			Match numbered = Regex.Match(name, @"^(.*)\[(\d+)\]$");
			if (numbered.Success)
			{
				name = numbered.Groups[1].Value;
				nth = int.Parse(numbered.Groups[2].Value);
			}
			int count = 0;
			foreach (GameObject go in candidates)
			{
				if (!go.m_ActiveSelf || go.m_Name != name || (nth > 0 && ++count != nth))
					continue;
				GameObject found = index == parts.Length - 1 ? go
					: FindActive(go.m_Transform.m_Children.Select(child => child.m_GameObject), parts, index + 1);
				if (found != null || nth > 0)
					return found;
			}
			return null;
		}
		#endregion

		#region Scene tree
		internal static void AddRoot(GameObject go)
		{
			if (!go.m_Template)
				s_Roots.Add(go);
		}

		internal static void Detach(Transform t)
		{
			if (t.m_Parent != null)
				t.m_Parent.m_Children.Remove(t);
			else
				s_Roots.Remove(t.m_GameObject);
			t.m_Parent = null;
		}

		internal static IEnumerable<GameObject> AllSceneObjects()
		{
			List<GameObject> all = new List<GameObject>();
			foreach (GameObject root in s_Roots)
				AddTree(root, all);
			return all;
		}

		static void AddTree(GameObject go, List<GameObject> all)
		{
			all.Add(go);
			foreach (Transform child in go.m_Transform.m_Children)
				AddTree(child.m_GameObject, all);
		}

		internal static Component AddComponent(GameObject go, Type type)
		{
			if (type == typeof(Transform))
				return go.m_Transform;
			foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (required.m_Type0 != null && go.GetComponent(required.m_Type0) == null)
					AddComponent(go, required.m_Type0);
			Component c = (Component)Create(type);
			c.m_GameObject = go;
			go.m_Components.Add(c);
			if (c is MonoBehaviour mb && go.activeInHierarchy)
				Activate(mb);
			return c;
		}

		internal static object Create(Type type)
		{
			try
			{
				return Activator.CreateInstance(type, true);
			}
			catch (MissingMethodException)
			{
				return System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
			}
		}

		/// <summary>Called after go's own active flag or its parent changed; was = its activeInHierarchy before.</summary>
		internal static void ActiveChanged(GameObject go, bool was)
		{
			bool now = go.activeInHierarchy;
			if (was == now)
				return;
			if (now)
				Activate(go);
			else
				Deactivate(go);
		}

		static void Activate(GameObject go)
		{
			if (!go.activeInHierarchy)
				return;
			foreach (Component c in go.m_Components.ToArray())
				if (c is MonoBehaviour mb)
					Activate(mb);
			foreach (Transform child in go.m_Transform.m_Children.ToArray())
				Activate(child.m_GameObject);
		}

		static void Activate(MonoBehaviour mb)
		{
			if (mb.m_Destroyed || !mb.m_GameObject.activeInHierarchy)
				return;
			if (!mb.m_Awoken)
			{
				mb.m_Awoken = true;
				s_Behaviours.Add(mb);
				CallMessage(mb, "Awake", null, false);
			}
			if (mb.m_Enabled && !mb.m_OnEnableSent && !mb.m_Destroyed && mb.m_GameObject.activeInHierarchy)
			{
				mb.m_OnEnableSent = true;
				CallMessage(mb, "OnEnable", null, false);
			}
		}

		static void Deactivate(GameObject go)
		{
			foreach (Component c in go.m_Components.ToArray())
			{
				if (c is MonoBehaviour mb)
				{
					StopCoroutines(mb, x => true);
					if (mb.m_OnEnableSent)
					{
						mb.m_OnEnableSent = false;
						CallMessage(mb, "OnDisable", null, false);
					}
				}
			}
			foreach (Transform child in go.m_Transform.m_Children.ToArray())
				Deactivate(child.m_GameObject);
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (!(b is MonoBehaviour mb) || !mb.m_Awoken || mb.m_Destroyed || !mb.m_GameObject.activeInHierarchy)
				return;
			if (mb.m_Enabled && !mb.m_OnEnableSent)
			{
				mb.m_OnEnableSent = true;
				CallMessage(mb, "OnEnable", null, false);
			}
			else if (!mb.m_Enabled && mb.m_OnEnableSent)
			{
				mb.m_OnEnableSent = false;
				CallMessage(mb, "OnDisable", null, false);
			}
		}
		#endregion

		#region Destroy
		internal static void Destroy(Object obj, float t)
		{
			if (Object.IsAlive(obj))
				s_PendingDestroys.Add(new KeyValuePair<Object, double>(obj, Time.timeAsDouble + t));
		}

		internal static void DestroyNow(Object obj)
		{
			if (!Object.IsAlive(obj))
				return;
			if (obj is GameObject go)
			{
				if (go.activeInHierarchy)
					Deactivate(go);
				SendOnDestroy(go);
				Detach(go.m_Transform);
				MarkDestroyed(go);
			}
			else if (obj is Transform)
			{
				Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
			}
			else if (obj is Component c)
			{
				if (c is MonoBehaviour mb)
				{
					StopCoroutines(mb, x => true);
					if (mb.m_OnEnableSent)
					{
						mb.m_OnEnableSent = false;
						CallMessage(mb, "OnDisable", null, false);
					}
					if (mb.m_Awoken)
						CallMessage(mb, "OnDestroy", null, false);
				}
				c.m_GameObject.m_Components.Remove(c);
				c.m_Destroyed = true;
			}
			else
				obj.m_Destroyed = true;
		}

		static void SendOnDestroy(GameObject go)
		{
			foreach (Component c in go.m_Components.ToArray())
				if (c is MonoBehaviour mb && mb.m_Awoken && !mb.m_Destroyed)
					CallMessage(mb, "OnDestroy", null, false);
			foreach (Transform child in go.m_Transform.m_Children.ToArray())
				SendOnDestroy(child.m_GameObject);
		}

		static void MarkDestroyed(GameObject go)
		{
			go.m_Destroyed = true;
			foreach (Component c in go.m_Components)
			{
				c.m_Destroyed = true;
				if (c is MonoBehaviour mb)
					StopCoroutines(mb, x => true);
			}
			foreach (Transform child in go.m_Transform.m_Children)
				MarkDestroyed(child.m_GameObject);
		}
		#endregion

		#region Messages
		/// <summary>The most derived method of that name (any access, base classes too), or null.</summary>
		internal static MethodInfo FindMethod(Type type, string name)
		{
			lock (s_Methods)
			{
				if (s_Methods.TryGetValue((type, name), out MethodInfo found))
					return found;
				for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (m.Name == name && m.GetParameters().Length <= 1 && !m.ContainsGenericParameters)
						{
							found = m;
							break;
						}
					}
					if (found != null)
						break;
				}
				s_Methods[(type, name)] = found;
				return found;
			}
		}

		/// <summary>Calls the message on the script if it has it (an exception is logged); returns whether it has it.</summary>
		internal static bool CallMessage(MonoBehaviour mb, string name, object value, bool hasValue)
		{
			MethodInfo m = FindMethod(mb.GetType(), name);
			if (m == null)
				return false;
			object[] args = null;
			if (m.GetParameters().Length == 1)
				args = new object[] { hasValue ? value : null };
			try
			{
				object result = m.Invoke(mb, args);
				if (result is IEnumerator routine && name == "Start")
					StartCoroutine(mb, routine, null);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
			}
			catch (ArgumentException e)
			{
				Debug.LogException(e);
			}
			return true;
		}

		static void Run(Action action)
		{
			try
			{
				action();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
		}
		#endregion

		#region Coroutines
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null)
				return null;
			if (!owner.m_GameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { m_Owner = owner, m_Routine = routine, m_MethodName = methodName };
			s_Coroutines.Add(c);
			Step(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> match)
		{
			foreach (Coroutine c in s_Coroutines.FindAll(x => x.m_Owner == (object)owner && match(x)))
			{
				c.m_Done = true;
				s_Coroutines.Remove(c);
			}
		}

		static void Step(Coroutine c)
		{
			c.m_StepFrame = Time.frameCount;
			c.m_Wait = null;
			c.m_Child = null;
			bool more;
			try
			{
				more = c.m_Routine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				more = false;
			}
			if (c.m_Done)
				return;
			if (!more || c.m_Owner.m_Destroyed)
			{
				c.m_Done = true;
				s_Coroutines.Remove(c);
				return;
			}
			object y = c.m_Routine.Current;
			if (y is WaitForSeconds w)
				c.m_ResumeTime = Time.timeAsDouble + w.m_Seconds;
			else if (y is IEnumerator nested)
				c.m_Child = StartCoroutine(c.m_Owner, nested, null);
			else if (y is Coroutine other)
				c.m_Child = other;
			c.m_Wait = y;
		}
		#endregion
	}
}
