// Stands in for the Unity engine: the prefab asset reader. A prefab file holds one GameObject a line: its '/' path from the
// prefab's root (the first line is the root's own name), then its component type names separated by spaces; a component may
// be followed by "(field=value,...)" set by reflection on its fields or properties. "GameObject(active=false,layer=5)" sets the
// object itself. A line whose path ends at an object that an earlier line already listed adds a new sibling of that name.
// Lines that are empty or start with '#' are skipped.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	internal static class Prefab
	{
		static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();

		internal static GameObject Read(string file)
		{
			GameObject root = null;
			HashSet<GameObject> listed = new HashSet<GameObject>();
			List<Action> values = new List<Action>();
			int lineNo = 0;
			foreach (string raw in File.ReadAllLines(file))
			{
				lineNo++;
				string line = raw.Trim();
				if (line.Length == 0 || line[0] == '#')
					continue;
				List<string> tokens = Tokenize(line);
				string path = tokens[0];
				int i = 1;
				while (i < tokens.Count && tokens[i].IndexOf('(') < 0 && ResolveType(tokens[i]) == null && tokens[i] != "GameObject")
					path += " " + tokens[i++];
				GameObject go;
				if (root == null)
				{
					root = new GameObject(path, true);
					go = root;
				}
				else
					go = GetOrCreate(root, path, listed);
				listed.Add(go);
				for (; i < tokens.Count; i++)
				{
					string token = tokens[i];
					int open = token.IndexOf('(');
					string typeName = open < 0 ? token : token.Substring(0, open);
					string args = open < 0 ? null : token.Substring(open + 1, token.Length - open - 2);
					object target;
					if (typeName == "GameObject")
						target = go;
					else
					{
						Type type = ResolveType(typeName);
						if (type == null)
						{
							// Unlike Unity, which keeps a missing-script component in its place,
							// an unknown type is logged and left out.
							Debug.LogWarning(file + ":" + lineNo + ": unknown component type " + typeName);
							continue;
						}
						target = type == typeof(Transform) ? go.m_Transform : go.AddComponent(type);
					}
					if (args != null)
						foreach (string pair in Split(args, ','))
							values.Add(SetValue(target, pair, root, file, lineNo));
				}
			}
			foreach (Action set in values)
				set();
			return root;
		}

		static GameObject GetOrCreate(GameObject root, string path, HashSet<GameObject> listed)
		{
			string[] parts = path.Split('/');
			Transform t = root.m_Transform;
			for (int i = 0; i < parts.Length; i++)
			{
				Transform next = null;
				foreach (Transform child in t.m_Children)
					if (child.m_GameObject.m_Name == parts[i])
						next = child;
				if (next == null || (i == parts.Length - 1 && listed.Contains(next.m_GameObject)))
				{
					GameObject go = new GameObject(parts[i], true);
					go.m_Template = false;
					go.m_Transform.m_Parent = t;
					t.m_Children.Add(go.m_Transform);
					next = go.m_Transform;
				}
				t = next;
			}
			return t.m_GameObject;
		}

		internal static Type ResolveType(string name)
		{
			lock (s_Types)
			{
				if (s_Types.TryGetValue(name, out Type found))
					return found;
				foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
				{
					Type[] types;
					try
					{
						types = a.GetTypes();
					}
					catch (ReflectionTypeLoadException e)
					{
						types = Array.FindAll(e.Types, x => x != null);
					}
					foreach (Type t in types)
					{
						if (t.Name == name && !t.IsAbstract && typeof(Component).IsAssignableFrom(t))
						{
							found = t;
							break;
						}
					}
					if (found != null)
						break;
				}
				if (found != null)
					s_Types[name] = found;
				return found;
			}
		}

		/// <summary>Splits on spaces outside parentheses and quotes.</summary>
		static List<string> Tokenize(string line)
		{
			List<string> tokens = new List<string>();
			StringBuilder sb = new StringBuilder();
			int depth = 0;
			bool quoted = false;
			foreach (char c in line)
			{
				if (c == '"')
					quoted = !quoted;
				else if (!quoted && c == '(')
					depth++;
				else if (!quoted && c == ')')
					depth--;
				if (char.IsWhiteSpace(c) && depth == 0 && !quoted)
				{
					if (sb.Length > 0)
						tokens.Add(sb.ToString());
					sb.Clear();
				}
				else
					sb.Append(c);
			}
			if (sb.Length > 0)
				tokens.Add(sb.ToString());
			return tokens;
		}

		/// <summary>Splits on the separator outside quotes.</summary>
		static List<string> Split(string text, char separator)
		{
			List<string> parts = new List<string>();
			StringBuilder sb = new StringBuilder();
			bool quoted = false;
			foreach (char c in text)
			{
				if (c == '"')
					quoted = !quoted;
				if (c == separator && !quoted)
				{
					parts.Add(sb.ToString());
					sb.Clear();
				}
				else
					sb.Append(c);
			}
			parts.Add(sb.ToString());
			return parts;
		}

		static Action SetValue(object target, string pair, GameObject root, string file, int lineNo)
		{
			int eq = pair.IndexOf('=');
			string name = (eq < 0 ? pair : pair.Substring(0, eq)).Trim();
			string text = eq < 0 ? "" : pair.Substring(eq + 1).Trim();
			return () =>
			{
				try
				{
					if (target is GameObject go)
					{
						if (name == "active")
							go.m_ActiveSelf = bool.Parse(text);
						else if (name == "layer")
							go.layer = int.Parse(text, CultureInfo.InvariantCulture);
						else if (name == "tag")
							go.tag = Unquote(text);
						else
							throw new MissingMemberException("GameObject", name);
						return;
					}
					for (Type t = target.GetType(); t != null; t = t.BaseType)
					{
						const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
						PropertyInfo p = t.GetProperty(name, flags);
						if (p != null && p.CanWrite && p.GetIndexParameters().Length == 0)
						{
							p.SetValue(target, Convert(text, p.PropertyType, root));
							return;
						}
						FieldInfo f = t.GetField(name, flags);
						if (f != null)
						{
							f.SetValue(target, Convert(text, f.FieldType, root));
							return;
						}
					}
					throw new MissingMemberException(target.GetType().Name, name);
				}
				catch (Exception e)
				{
					Debug.LogWarning(file + ":" + lineNo + ": cannot set " + name + "=" + text + ": " + (e is TargetInvocationException ? e.InnerException : e).Message);
				}
			};
		}

		static string Unquote(string text)
		{
			return text.Length >= 2 && text[0] == '"' && text[text.Length - 1] == '"' ? text.Substring(1, text.Length - 2).Replace("\\n", "\n") : text;
		}

		static float[] Floats(string text)
		{
			string[] parts = text.Trim('(', ')').Split(new[] { ' ', ';' }, StringSplitOptions.RemoveEmptyEntries);
			float[] v = new float[4];
			for (int i = 0; i < parts.Length && i < 4; i++)
				v[i] = float.Parse(parts[i], CultureInfo.InvariantCulture);
			if (parts.Length < 4)
				v[3] = parts.Length == 3 ? 1f : v[3];
			return v;
		}

		/// <summary>Converts a prefab value: numbers, bools, enums ("A|B" for flags), strings (quoted or not), vectors, rects and
		/// colours as space-separated numbers (a colour also as #RRGGBB[AA]), lists as ';'-separated items, objects: a path in
		/// this prefab (for a GameObject or Component), else a Resources path, and plain serialized objects by their name.</summary>
		internal static object Convert(string text, Type type, GameObject root)
		{
			if (type == typeof(string))
				return Unquote(text);
			if (type.IsEnum)
				return Enum.Parse(type, text.Replace('|', ','), true);
			if (type == typeof(bool))
				return bool.Parse(text);
			if (type.IsPrimitive || type == typeof(decimal))
				return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
			if (type == typeof(Color) || type == typeof(Color32))
			{
				Color c;
				if (text.StartsWith("#"))
				{
					uint hex = uint.Parse(text.Substring(1), NumberStyles.HexNumber);
					if (text.Length == 7)
						hex = (hex << 8) | 0xFF;
					c = new Color((hex >> 24) / 255f, ((hex >> 16) & 0xFF) / 255f, ((hex >> 8) & 0xFF) / 255f, (hex & 0xFF) / 255f);
				}
				else
				{
					float[] f = Floats(text);
					c = new Color(f[0], f[1], f[2], f[3]);
				}
				return type == typeof(Color) ? c : (object)(Color32)c;
			}
			if (type == typeof(Vector2) || type == typeof(Vector3) || type == typeof(Vector4) || type == typeof(Rect) || type == typeof(Quaternion))
			{
				float[] f = Floats(text);
				if (type == typeof(Vector2))
					return new Vector2(f[0], f[1]);
				if (type == typeof(Vector3))
					return new Vector3(f[0], f[1], f[2]);
				if (type == typeof(Vector4))
					return new Vector4(f[0], f[1], f[2], f[3]);
				if (type == typeof(Quaternion))
					return Quaternion.Euler(f[0], f[1], f[2]);
				return new Rect(f[0], f[1], f[2], f[3]);
			}
			if (typeof(Object).IsAssignableFrom(type))
			{
				string path = Unquote(text);
				if (path.Length == 0 || path == "null")
					return null;
				if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
				{
					Transform t = path == root.m_Name || path == "." ? root.m_Transform : root.m_Transform.Find(path);
					if (t != null)
						return type == typeof(GameObject) ? t.m_GameObject : (object)t.m_GameObject.GetComponent(type);
				}
				return Resources.Load(path, type);
			}
			if (type.IsArray)
			{
				List<string> items = Split(text, ';');
				Array a = Array.CreateInstance(type.GetElementType(), items.Count);
				for (int i = 0; i < items.Count; i++)
					a.SetValue(Convert(items[i].Trim(), type.GetElementType(), root), i);
				return a;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(type);
				if (text.Length > 0)
					foreach (string item in Split(text, ';'))
						list.Add(Convert(item.Trim(), type.GetGenericArguments()[0], root));
				return list;
			}
			if (type.IsClass && type.IsSerializable && type.GetField("name") != null)
			{
				// A plain serialized object (an atlas's sprite) by its name.
				object item = Activator.CreateInstance(type);
				type.GetField("name").SetValue(item, Unquote(text));
				return item;
			}
			throw new NotSupportedException("no conversion to " + type.Name);
		}
	}
}
