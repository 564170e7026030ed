// Stands in for the Unity engine: GameObject, a named node of the scene tree holding components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal Transform m_Transform;
		internal bool m_ActiveSelf = true;
		internal bool m_Template;
		int m_Layer;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name) : this(name, false)
		{
			Engine.AddRoot(this);
		}

		public GameObject(string name, params Type[] components) : this(name)
		{
			foreach (Type t in components)
				AddComponent(t);
		}

		internal GameObject(string name, bool template)
		{
			m_Name = name;
			m_Template = template;
			m_Transform = new Transform();
			m_Transform.m_GameObject = this;
			m_Components.Add(m_Transform);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return m_Transform; } }
		/// <summary>
		/// Any int is stored as the layer here, where Unity accepts only 0 to 31 and logs an error
		/// for anything else.
		/// </summary>
		public int layer { get { return m_Layer; } set { m_Layer = value; } }
		/// <summary>
		/// Setting a tag that is not defined in the project succeeds in this stub, where Unity
		/// throws.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		public bool activeSelf { get { return m_ActiveSelf; } }

		/// <summary>Active itself and all its parents, and under a scene root (a loaded prefab is never active).</summary>
		public bool activeInHierarchy
		{
			get
			{
				if (m_Destroyed)
					return false;
				for (Transform t = m_Transform; ; t = t.m_Parent)
				{
					if (!t.m_GameObject.m_ActiveSelf)
						return false;
					if (t.m_Parent == null)
						return !t.m_GameObject.m_Template;
				}
			}
		}

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value || m_Destroyed)
				return;
			bool was = activeInHierarchy;
			m_ActiveSelf = value;
			Engine.ActiveChanged(this, was);
		}

		public bool CompareTag(string t)
		{
			return tag == t;
		}

		#region Components
		public Component AddComponent(Type componentType)
		{
			return Engine.AddComponent(this, componentType);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)Engine.AddComponent(this, typeof(T));
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_Components)
				if (type.IsInstanceOfType(c))
					return c;
			return null;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in m_Components)
				if (c is T t)
					return t;
			return default(T);
		}

		public Component GetComponent(string type)
		{
			foreach (Component c in m_Components)
				for (Type t = c.GetType(); t != null; t = t.BaseType)
					if (t.Name == type)
						return c;
			return null;
		}

		public Component[] GetComponents(Type type)
		{
			return Collect<Component>(type, false, false, false).ToArray();
		}

		public T[] GetComponents<T>()
		{
			return Collect<T>(typeof(T), false, false, false).ToArray();
		}

		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			List<T> all = Collect<T>(typeof(T), true, false, includeInactive);
			return all.Count > 0 ? all[0] : default(T);
		}

		public Component GetComponentInChildren(Type type, bool includeInactive = false)
		{
			List<Component> all = Collect<Component>(type, true, false, includeInactive);
			return all.Count > 0 ? all[0] : null;
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			return Collect<T>(typeof(T), true, false, includeInactive).ToArray();
		}

		public void GetComponentsInChildren<T>(bool includeInactive, List<T> result)
		{
			result.Clear();
			result.AddRange(Collect<T>(typeof(T), true, false, includeInactive));
		}

		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
		{
			return Collect<Component>(type, true, false, includeInactive).ToArray();
		}

		public T GetComponentInParent<T>()
		{
			List<T> all = Collect<T>(typeof(T), false, true, false);
			return all.Count > 0 ? all[0] : default(T);
		}

		public Component GetComponentInParent(Type type)
		{
			List<Component> all = Collect<Component>(type, false, true, false);
			return all.Count > 0 ? all[0] : null;
		}

		public T[] GetComponentsInParent<T>(bool includeInactive = false)
		{
			return Collect<T>(typeof(T), false, true, includeInactive).ToArray();
		}

		List<T> Collect<T>(Type type, bool children, bool parents, bool includeInactive)
		{
			List<T> list = new List<T>();
			if (parents)
			{
				for (Transform t = m_Transform; t != null; t = t.m_Parent)
					if (includeInactive || t.m_GameObject.activeInHierarchy)
						Add(t.m_GameObject, type, list);
			}
			else if (children)
				AddTree(this, type, list, includeInactive);
			else
				Add(this, type, list);
			return list;
		}

		static void AddTree<T>(GameObject go, Type type, List<T> list, bool includeInactive)
		{
			if (!includeInactive && !go.activeInHierarchy)
				return;
			Add(go, type, list);
			foreach (Transform child in go.m_Transform.m_Children.ToArray())
				AddTree(child.m_GameObject, type, list, includeInactive);
		}

		static void Add<T>(GameObject go, Type type, List<T> list)
		{
			foreach (Component c in go.m_Components)
				if (type.IsInstanceOfType(c))
					list.Add((T)(object)c);
		}
		#endregion

		#region Messages
		public void SendMessage(string methodName)
		{
			SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value)
		{
			SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			SendMessage(methodName, null, options);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!activeInHierarchy)
				return;
			bool received = false;
			foreach (Component c in m_Components.ToArray())
				if (c is MonoBehaviour mb && Engine.CallMessage(mb, methodName, value, true))
					received = true;
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		/// <summary>
		/// The options argument is ignored: each object in the tree is sent the message without
		/// requiring a receiver, so no error is logged when nothing handles it, unlike Unity under
		/// RequireReceiver.
		/// </summary>
		public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			SendMessage(methodName, value, SendMessageOptions.DontRequireReceiver);
			foreach (Transform child in m_Transform.m_Children.ToArray())
				child.m_GameObject.BroadcastMessage(methodName, value, SendMessageOptions.DontRequireReceiver);
		}
		#endregion
	}

	public enum SendMessageOptions
	{
		RequireReceiver = 0,
		DontRequireReceiver = 1,
	}
}
