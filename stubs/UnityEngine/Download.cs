// Stands in for the Unity engine: the download classes WWW, AssetBundle and Caching. A WWW downloads its URL over HTTP on a
// worker thread, through Engine.ProxyAddress when it is set, and is waited for as a yield
// instruction. Caching keeps each downloaded bundle version as a file under the persistent data path, so a later start finds it
// kept. An AssetBundle made from the bytes is plain: its loads give what Resources.Load gives for the same name.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction, IDisposable
	{
		static readonly HttpClient s_Client = new HttpClient(new SocketsHttpHandler { UseProxy = false });

		readonly int m_Version;
		volatile bool m_Done;
		long m_Received;
		long m_Length;
		byte[] m_Bytes;
		string m_Error;
		AssetBundle m_AssetBundle;

		public WWW(string url) : this(url, -1) { }

		WWW(string url, int version)
		{
			this.url = url;
			m_Version = version;
			m_Bytes = version < 0 ? null : Caching.Load(url, version);
			if (m_Bytes != null)
				m_Done = true;
			else
				Task.Run(Download);
		}

		public string url { get; private set; }
		public bool isDone { get { return m_Done; } }
		public float progress { get { return m_Done ? 1f : m_Length > 0 ? (float)Interlocked.Read(ref m_Received) / m_Length : 0f; } }
		public string error { get { return m_Done ? m_Error : null; } }
		public string text { get { return m_Done && m_Bytes != null ? Encoding.UTF8.GetString(m_Bytes) : ""; } }
		public byte[] bytes { get { return m_Done && m_Bytes != null ? m_Bytes : new byte[0]; } }
		public Texture2D texture { get { return null; } }
		public AssetBundle assetBundle
		{
			get
			{
				if (m_AssetBundle == null && m_Done && m_Error == null)
					m_AssetBundle = new AssetBundle();
				return m_AssetBundle;
			}
		}

		public override bool keepWaiting { get { return !m_Done; } }

		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url, version); }
		public static string EscapeURL(string s) { return Uri.EscapeDataString(s); }
		public static string UnEscapeURL(string s) { return Uri.UnescapeDataString(s); }
		public void Dispose() { }

		async Task Download()
		{
			try
			{
				using (HttpResponseMessage response = await s_Client.GetAsync(Engine.ThroughProxy(new Uri(url)), HttpCompletionOption.ResponseHeadersRead))
				{
					if (!response.IsSuccessStatusCode)
						throw new HttpRequestException((int)response.StatusCode + " " + response.ReasonPhrase);
					m_Length = response.Content.Headers.ContentLength ?? 0;
					using (Stream body = await response.Content.ReadAsStreamAsync())
					using (MemoryStream data = new MemoryStream())
					{
						byte[] buffer = new byte[8192];
						int read;
						while ((read = await body.ReadAsync(buffer, 0, buffer.Length)) > 0)
						{
							data.Write(buffer, 0, read);
							Interlocked.Add(ref m_Received, read);
						}
						m_Bytes = data.ToArray();
					}
				}
				if (m_Version >= 0)
					Caching.Save(url, m_Version, m_Bytes);
			}
			catch (Exception e)
			{
				m_Error = e.Message;
			}
			m_Done = true;
		}
	}

	public class AssetBundle : Object
	{
		public Object LoadAsset(string name) { return Resources.Load(name); }
		public Object LoadAsset(string name, Type type) { return Resources.Load(name, type); }
		public T LoadAsset<T>(string name) where T : Object { return Resources.Load(name, typeof(T)) as T; }
		public string[] GetAllAssetNames() { return new string[0]; }
		public void Unload(bool unloadAllLoadedObjects) { m_Destroyed = true; }

		public static AssetBundleCreateRequest LoadFromMemoryAsync(byte[] binary) { return new AssetBundleCreateRequest(); }
	}

	public class AssetBundleCreateRequest : AsyncOperation
	{
		readonly AssetBundle m_AssetBundle = new AssetBundle();

		public AssetBundle assetBundle { get { return m_AssetBundle; } }
	}

	/// <summary>
	/// A bundle version is kept by its URL (without the query) and version, one file each under the persistent data path.
	/// </summary>
	public static class Caching
	{
		public static long maximumAvailableDiskSpace { get; set; }

		static string Folder { get { return Path.Combine(Application.persistentDataPath, "Bundles"); } }

		static string FilePath(string url, int version)
		{
			int query = url.IndexOf('?');
			StringBuilder name = new StringBuilder();
			foreach (char c in query < 0 ? url : url.Substring(0, query))
				name.Append(char.IsLetterOrDigit(c) ? c : '_');
			return Path.Combine(Folder, name + "." + version);
		}

		internal static byte[] Load(string url, int version)
		{
			string path = FilePath(url, version);
			return File.Exists(path) ? File.ReadAllBytes(path) : null;
		}

		internal static void Save(string url, int version, byte[] bytes)
		{
			Directory.CreateDirectory(Folder);
			File.WriteAllBytes(FilePath(url, version), bytes);
		}

		public static bool IsVersionCached(string url, int version) { return File.Exists(FilePath(url, version)); }
		public static bool MarkAsUsed(string url, int version) { return IsVersionCached(url, version); }

		public static bool ClearCache()
		{
			if (Directory.Exists(Folder))
				Directory.Delete(Folder, true);
			return true;
		}
	}
}
