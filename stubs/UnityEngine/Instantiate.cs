// Stands in for the Unity engine: Object.Instantiate, a deep copy of a GameObject tree and its components' fields,
// with references inside the copied tree pointing at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static partial class Engine
	{
		const BindingFlags InstanceFields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly object s_Keep = new object();
		static readonly Dictionary<Type, List<KeyValuePair<FieldInfo, bool>>> s_CopiedFields = new Dictionary<Type, List<KeyValuePair<FieldInfo, bool>>>();

		internal static Object Instantiate(Object original, Transform parent, bool placed, Vector3 position, Quaternion rotation)
		{
			if (!Object.IsAlive(original))
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.m_GameObject;
			if (src == null)
			{
				Object asset = original.ShallowClone();
				asset.m_Name = original.m_Name + "(Clone)";
				return asset;
			}
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
			GameObject copy = CloneTree(src, map, pairs);
			copy.m_Name = src.m_Name + "(Clone)";
			foreach (KeyValuePair<Component, Component> pair in pairs)
				CopyFields(pair.Key, pair.Value, pair.Key.GetType(), map);
			if (parent != null)
			{
				copy.m_Transform.m_Parent = parent;
				parent.m_Children.Add(copy.m_Transform);
			}
			else
				AddRoot(copy);
			if (placed)
			{
				copy.m_Transform.position = position;
				copy.m_Transform.rotation = rotation;
			}
			if (copy.activeInHierarchy)
				Activate(copy);
			return original is GameObject ? copy : (Object)map[original];
		}

		static GameObject CloneTree(GameObject src, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			GameObject go = new GameObject(src.m_Name, false);
			go.m_ActiveSelf = src.m_ActiveSelf;
			go.layer = src.layer;
			go.tag = src.tag;
			map[src] = go;
			map[src.m_Transform] = go.m_Transform;
			go.m_Transform.m_LocalPosition = src.m_Transform.m_LocalPosition;
			go.m_Transform.m_LocalRotation = src.m_Transform.m_LocalRotation;
			go.m_Transform.m_LocalScale = src.m_Transform.m_LocalScale;
			foreach (Component c in src.m_Components)
			{
				if (c is Transform)
					continue;
				Component n = (Component)Create(c.GetType());
				n.m_GameObject = go;
				if (c is Behaviour b)
					((Behaviour)n).m_Enabled = b.m_Enabled;
				go.m_Components.Add(n);
				map[c] = n;
				pairs.Add(new KeyValuePair<Component, Component>(c, n));
			}
			foreach (Transform child in src.m_Transform.m_Children)
			{
				GameObject cc = CloneTree(child.m_GameObject, map, pairs);
				cc.m_Transform.m_Parent = go.m_Transform;
				go.m_Transform.m_Children.Add(cc.m_Transform);
			}
			return go;
		}

		static bool IsEngineCore(Type t)
		{
			return t == typeof(MonoBehaviour) || t == typeof(Behaviour) || t == typeof(Component) || t == typeof(Object) || t == typeof(Transform) || t == typeof(object);
		}

		/// <summary>Copies every instance field declared below the engine's own base classes; [NonSerialized] fields and delegates
		/// keep the value the new instance was constructed with, as Unity's copy does.</summary>
		static void CopyFields(object src, object dst, Type type, Dictionary<object, object> map)
		{
			foreach (KeyValuePair<FieldInfo, bool> f in CopiedFields(type))
			{
				object value = MapValue(f.Key.GetValue(src), map, f.Value, 0);
				if (value != s_Keep)
					f.Key.SetValue(dst, value);
			}
		}

		/// <summary>The fields that a copy of the type takes, each with whether Unity would serialize it (public or [SerializeField]).</summary>
		static List<KeyValuePair<FieldInfo, bool>> CopiedFields(Type type)
		{
			lock (s_CopiedFields)
			{
				if (s_CopiedFields.TryGetValue(type, out List<KeyValuePair<FieldInfo, bool>> fields))
					return fields;
				fields = new List<KeyValuePair<FieldInfo, bool>>();
				for (Type t = type; t != null && !IsEngineCore(t); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(InstanceFields))
						if (!f.IsLiteral && !f.IsDefined(typeof(NonSerializedAttribute), false))
							fields.Add(new KeyValuePair<FieldInfo, bool>(f, f.IsPublic || f.IsDefined(typeof(SerializeField), false)));
				s_CopiedFields[type] = fields;
				return fields;
			}
		}

		static object MapValue(object v, Dictionary<object, object> map, bool serialized, int depth)
		{
			if (v == null)
				return null;
			if (v is Object o)
				return map.TryGetValue(o, out object m) ? m : o;
			Type t = v.GetType();
			if (t.IsValueType || v is string || v is Type)
				return v;
			if (v is Delegate)
				return s_Keep;
			if (depth > 7)
				return v;
			if (map.TryGetValue(v, out object done))
				return done;
			if (v is Array a)
			{
				// Multidimensional arrays get a shallow Clone here, while Unity does not serialize
				// them, so its copy keeps the constructed value.
				if (a.Rank != 1)
					return a.Clone();
				Array na = Array.CreateInstance(t.GetElementType(), a.Length);
				map[v] = na;
				for (int i = 0; i < a.Length; i++)
					na.SetValue(Keep(MapValue(a.GetValue(i), map, serialized, depth + 1)), i);
				return na;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList nl = (IList)Activator.CreateInstance(t);
				map[v] = nl;
				foreach (object item in (IList)v)
					nl.Add(Keep(MapValue(item, map, serialized, depth + 1)));
				return nl;
			}
			// Dictionaries are copied entry by entry here, although Unity does not serialize them
			// and so leaves them at their constructed value in a copy.
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Dictionary<,>))
			{
				IDictionary nd = (IDictionary)Activator.CreateInstance(t);
				map[v] = nd;
				foreach (DictionaryEntry e in (IDictionary)v)
					nd[Keep(MapValue(e.Key, map, serialized, depth + 1))] = Keep(MapValue(e.Value, map, serialized, depth + 1));
				return nd;
			}
			if (serialized && t.IsDefined(typeof(SerializableAttribute), false))
			{
				object n = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
				map[v] = n;
				for (Type bt = t; bt != null && bt != typeof(object); bt = bt.BaseType)
					foreach (FieldInfo f in bt.GetFields(InstanceFields))
						f.SetValue(n, Keep(MapValue(f.GetValue(v), map, !f.IsDefined(typeof(NonSerializedAttribute), false), depth + 1)));
				return n;
			}
			return v;
		}

		static object Keep(object v)
		{
			return v == s_Keep ? null : v;
		}
	}
}
