// Stands in for the Unity engine: Resources and TextAsset. A prefab is read from <Engine.ResourcesPath>/<path>.prefab as a
// template that is not in the scene; a text asset from <path>.txt/.json/.xml/.bytes; art has no files and loads as a blank
// placeholder of the asked type.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly string[] TextExtensions = { ".txt", ".json", ".xml", ".bytes" };
		static readonly Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>();

		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		public static T Load<T>(string path) where T : Object
		{
			return Load(path, typeof(T)) as T;
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			Type type = systemTypeInstance ?? typeof(Object);
			string key = path + "|" + type.FullName;
			if (s_Loaded.TryGetValue(key, out Object loaded) && Object.IsAlive(loaded))
				return loaded;
			loaded = Find(path, type);
			if (loaded != null)
				s_Loaded[key] = loaded;
			return loaded;
		}

		static Object Find(string path, Type type)
		{
			string file = Path.Combine(Engine.ResourcesPath, path);
			if (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			{
				GameObject prefab = LoadPrefab(path);
				if (prefab != null)
					return type == typeof(Object) || type == typeof(GameObject) ? prefab : prefab.GetComponent(type);
			}
			if (type == typeof(Object) || type == typeof(TextAsset))
			{
				foreach (string ext in TextExtensions)
				{
					if (File.Exists(file + ext))
					{
						byte[] bytes = File.ReadAllBytes(file + ext);
						return new TextAsset(bytes) { m_Name = Path.GetFileName(path) };
					}
				}
			}
			// Art has no files: the art that the code loads untyped (outside the prefabs' folder) or
			// as Texture is a texture.
			if ((type == typeof(Object) && !path.StartsWith("Prefabs/")) || type == typeof(Texture))
				type = typeof(Texture2D);
			if (type != typeof(Object) && type != typeof(GameObject) && type != typeof(TextAsset) && !typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
			{
				Object art = (Object)Engine.Create(type);
				art.m_Name = Path.GetFileName(path);
				return art;
			}
			return null;
		}

		static GameObject LoadPrefab(string path)
		{
			string key = path + "|" + typeof(GameObject).FullName;
			if (s_Loaded.TryGetValue(key, out Object loaded) && Object.IsAlive(loaded))
				return (GameObject)loaded;
			string file = Path.Combine(Engine.ResourcesPath, path + ".prefab");
			if (!File.Exists(file))
				return null;
			GameObject prefab = Prefab.Read(file);
			s_Loaded[key] = prefab;
			return prefab;
		}

		public static AsyncOperation UnloadUnusedAssets()
		{
			// This unloads nothing and returns an operation that is already done. Unity frees
			// unreferenced assets in the background.
			return new AsyncOperation();
		}

		/// <summary>
		/// The body is empty, so the asset stays loaded and cached here. Unity frees it from
		/// memory.
		/// </summary>
		public static void UnloadAsset(Object assetToUnload)
		{
		}

		internal static void Clear()
		{
			s_Loaded.Clear();
		}
	}

	public class TextAsset : Object
	{
		readonly byte[] m_Bytes;

		public TextAsset() : this(new byte[0])
		{
		}

		public TextAsset(string text) : this(Encoding.UTF8.GetBytes(text))
		{
		}

		internal TextAsset(byte[] bytes)
		{
			m_Bytes = bytes;
		}

		public byte[] bytes { get { return m_Bytes; } }

		public string text
		{
			get
			{
				int skip = m_Bytes.Length >= 3 && m_Bytes[0] == 0xEF && m_Bytes[1] == 0xBB && m_Bytes[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(m_Bytes, skip, m_Bytes.Length - skip);
			}
		}

		public override string ToString()
		{
			return text;
		}
	}

	public class AsyncOperation : YieldInstruction
	{
		/// <summary>
		/// isDone and progress are fixed at true and 1 from the start. Unity reports the real
		/// progress of the operation.
		/// </summary>
		public bool isDone { get { return true; } }
		public float progress { get { return 1f; } }
		public int priority { get; set; }
		public bool allowSceneActivation { get; set; } = true;
	}
}
