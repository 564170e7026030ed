/*
 * Loads a set of asset bundles one at a time, either downloading them through Unity's cache or
 * reading bundle bytes packed under Resources, and then serves audio clips, atlas prefabs and
 * textures from them by bundle type. InitResourceInfo must run first: it builds the bundle list,
 * the sizes and empty tracking maps from the server's bundle info, and works out how much must be
 * downloaded. LoadResource starts the first load, and each finished load starts the next through
 * BundleDownloadedCallBack. A timer and each finished bundle call UpdateDownloadProgress, which
 * reports size-weighted progress and, after the last bundle, the overall result. The getters find
 * an asset only after its bundle is stored in m_AssetBundleDict.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[AddComponentMenu("Project/Global/Managers/Resource/BundleResManager")]
public class BundleResManager : MonoBehaviour, IResourceManager
{
	/// <summary>
	/// Result handed to the completion callback. Init creates one instance that is reused, so
	/// IsSuccess is false and Error is empty until UpdateDownloadProgress fills them in.
	/// </summary>
	private class BundleResCompResult : ResCompResult
	{
		private bool _IsSuccess;
		private string _Error;
		
		public BundleResCompResult()
		{
			_IsSuccess = false;
			_Error = string.Empty;
		}
		
		public bool IsSuccess
		{
			get { return _IsSuccess; }
			set { _IsSuccess = value; }
		}

		public string Error
		{
			get { return _Error; }
			set { _Error = value; }
		}
	}

	/// <summary>
	/// Seconds between progress callbacks from the timer that LoadResource creates.
	/// </summary>
	private const float UPDATE_PROGRESS_INTERVAL = 0.1f;

	/// <summary>
	/// Base address put in front of bundle file names. When it is empty, bundles are read from
	/// Resources instead of downloaded, and GetDownloadSize reports zero.
	/// </summary>
	private string m_BundleURL;  
	/// <summary>
	/// Bundles to load, in load order. The entry at index m_BundleCountDownloaded is the next one
	/// to start.
	/// </summary>
	private List<JStruct.BundleInfoCodeData.BundleData> m_BundleInfoList;
	/// <summary>
	/// File size of each listed bundle, used as its weight when progress is computed.
	/// </summary>
	private Dictionary<GLEnum.BundleType, float> m_AssetBundleSizeDict;  
	/// <summary>
	/// Loaded bundle per type. A failed load stores null, which the LoadBundle helpers treat as not
	/// found.
	/// </summary>
	private Dictionary<GLEnum.BundleType, AssetBundle> m_AssetBundleDict;
	/// <summary>
	/// Whether each finished bundle loaded; every value must be true for the overall result to
	/// succeed.
	/// </summary>
	private Dictionary<GLEnum.BundleType, bool> m_BundleDownloadFlagDict;
	/// <summary>
	/// Download requests per type, kept after they finish so UpdateDownloadProgress can read
	/// partial progress.
	/// </summary>
	private Dictionary<GLEnum.BundleType, WWW> m_DownloadBundleDict;
  /// <summary>
  /// Same role as the download map, but for in-memory bundle creation requests when loading from
  /// Resources.
  /// </summary>
  private Dictionary<GLEnum.BundleType, AssetBundleCreateRequest> m_CreateBundleDict;
	private int m_BundleCountToDownload;
	private int m_BundleCountDownloaded;
  /// <summary>
  /// Sum of all listed bundle sizes; the denominator of reported progress.
  /// </summary>
  private float m_BundleFileTotalSize;
  /// <summary>
  /// Sum of the sizes of bundles not already cached at the server's version.
  /// </summary>
  private float m_BundleFileDownloadSize;
	private SimpleTimer m_ProgressUpdateTimer;
	private Action<ResCompResult> m_LoadCompletionCallBack;
	private Action<float> m_LoadProgressCallBack;
	private Dictionary<string, string> m_HeroProfileSpriteDict;
	private BundleResCompResult m_Result;
	/// <summary>
	/// Last download error, in the form "Type-error"; a later failure overwrites an earlier one.
	/// </summary>
	private string wwwError;

	/// <summary>
	/// Returns to the empty state. The maps stay null until InitResourceInfo, so that call must
	/// come before LoadResource.
	/// </summary>
	public void Init()
	{
		m_BundleURL = string.Empty;
		m_BundleInfoList = null;
		m_AssetBundleSizeDict = null;
		m_AssetBundleDict = null;
		m_BundleDownloadFlagDict = null;
		m_DownloadBundleDict = null;
    m_CreateBundleDict = null;
		m_BundleCountToDownload = 0;
		m_BundleCountDownloaded = 0;
    m_BundleFileTotalSize = 0f;
    m_BundleFileDownloadSize = 0f;
    m_LoadCompletionCallBack = null;
		m_LoadProgressCallBack = null;
		m_Result = new BundleResCompResult();
		wwwError = null;
	}

  public void InitResourceInfo(string url, long maxAvailableSize, JStruct.BundleInfoCodeData bundleInfoCodeData)
  {
    // Unloads any bundles from a previous run before the tracking maps are rebuilt below.
    DestroyAllAssetBundle();

    Caching.maximumAvailableDiskSpace = maxAvailableSize;

		m_BundleURL = url;
		m_BundleInfoList = new List<JStruct.BundleInfoCodeData.BundleData>();
		m_AssetBundleSizeDict = new Dictionary<GLEnum.BundleType, float>();
    m_HeroProfileSpriteDict = new Dictionary<string, string>();
    m_BundleFileTotalSize = 0f;
    m_BundleFileDownloadSize = 0f;

    string bundleUrl = string.Empty;
    int localBundleVersion = -1;

    foreach (JStruct.BundleInfoCodeData.BundleData bundleData in bundleInfoCodeData.BundleDataList)
    {
      // Version stored locally after the last successful load of this type, compared with the
      // server version below.
      localBundleVersion = DM.Inst.ConfigData.GetBundleVersion(bundleData.BundleType);
      bundleUrl = string.Format("{0}{1}", m_BundleURL, GetBundleFileName(bundleData));

      // Types the enum does not define are skipped, so they are neither loaded nor counted in any
      // size.
      if (!Enum.IsDefined(typeof(GLEnum.BundleType), bundleData.BundleType))
      {
        GL.Inst.DebugLogWarning("BundleResManager::InitResourceInfo(" + bundleData.BundleType + "): Undefined BundleType.");
        continue;
      }

      m_BundleInfoList.Add(bundleData);
      // Add throws on a duplicate key, so the server list must hold each bundle type at most once.
      m_AssetBundleSizeDict.Add(bundleData.BundleType, bundleData.BundleFileSize);
      m_BundleFileTotalSize += bundleData.BundleFileSize;

      // A bundle counts as cached only when the stored local version equals the server version and
      // Unity's cache holds that version. Otherwise its size joins the download total. Example:
      // local 3, server 4, so the size is counted for download.
      if (bundleData.BundleVersion == localBundleVersion && Caching.IsVersionCached(bundleUrl, bundleData.BundleVersion))
      {
        if (!Caching.MarkAsUsed(bundleUrl, bundleData.BundleVersion))
        {
          GL.Inst.DebugLogWarning("BundleResManager::InitResourceInfo(" + bundleUrl + "): MarkAsUsed failed.");
        }
      }
      else
      {
        m_BundleFileDownloadSize += bundleData.BundleFileSize;
      }
    }

    // Equal sums mean nothing usable is cached, so the whole cache is cleared before downloading.
    // This also happens with an empty list, where both sums are zero.
    if (m_BundleFileTotalSize == m_BundleFileDownloadSize)
    {
      if (!Caching.ClearCache())
      {
        GL.Inst.DebugLogWarning("BundleResManager::InitResourceInfo(" + bundleUrl + "): CleanCache failed.");
      }
    }

    // Fresh maps for this load. BundleDownloadedCallBack adds to them, and Add would throw if a
    // type from an earlier load were still present.
    m_AssetBundleDict = new Dictionary<GLEnum.BundleType, AssetBundle>();
		m_BundleDownloadFlagDict = new Dictionary<GLEnum.BundleType, bool>();
		m_DownloadBundleDict = new Dictionary<GLEnum.BundleType, WWW>();
    m_CreateBundleDict = new Dictionary<GLEnum.BundleType, AssetBundleCreateRequest>();
		// Every listed bundle is loaded, cached or not. Caching only decides whether
		// LoadFromCacheOrDownload has to fetch it.
		m_BundleCountToDownload = m_BundleInfoList.Count;
		m_BundleCountDownloaded = 0;
  }

	public float GetDownloadSize()
	{
		// Zero in Resources mode. Otherwise it is the size of uncached bundles as summed by
		// InitResourceInfo.
		if (string.IsNullOrEmpty(m_BundleURL))
		{
			return 0f;
		}
		return m_BundleFileDownloadSize;
	}

	public void LoadResource(Action<ResCompResult> loadCompletionCallBack, Action<float> loadProgressCallBack)
	{
		m_LoadCompletionCallBack = loadCompletionCallBack;
		m_LoadProgressCallBack = loadProgressCallBack;

    // With an empty list and a callback, success is reported at once and nothing is started.
    if (m_BundleCountToDownload == 0 && m_LoadCompletionCallBack != null)
    {
      m_Result.IsSuccess = true;
      m_LoadCompletionCallBack((ResCompResult)m_Result);
      return;
    }

		// Only the first bundle is started here. BundleDownloadedCallBack chains the rest, so
		// bundles load one at a time in list order.
		if (!string.IsNullOrEmpty(m_BundleURL))
		{
			StartCoroutine(DownloadBundle(m_BundleInfoList[m_BundleCountDownloaded]));
		}
		else
		{
			StartCoroutine(LoadBundleFromResource(m_BundleInfoList[m_BundleCountDownloaded]));
		}

		// A timer component added to this object is set up with UpdateDownloadProgress as its
		// callback. UpdateDownloadProgress destroys the timer after the last bundle.
		m_ProgressUpdateTimer = gameObject.AddComponent<SimpleTimer>();
		m_ProgressUpdateTimer.m_Interval = UPDATE_PROGRESS_INTERVAL;
		m_ProgressUpdateTimer.m_IgnoreTimeScale = false;
		m_ProgressUpdateTimer.m_CallBack = new Action(this.UpdateDownloadProgress);
	}

  public void UnloadUnusedAssets()
  {
    Resources.UnloadUnusedAssets();
  }

  public void DestroyAllAssets()
  {
    DestroyAllAssetBundle();
  }

  /// <summary>
  /// In every getter here the path argument is ignored; the asset is looked up by name in a fixed
  /// bundle type.
  /// </summary>
  public AudioClip GetAudioClip(string path, string name)
  {
		AudioClip audioClip = LoadBundleAudioClip(GLEnum.BundleType.AudioClips, name);
    return audioClip;
  }

  public GameObject GetHeroProfileAtlas(string path, string name)
  {
		// For hero profiles the name is a sprite name. The map built by ParseBundleFileList gives
		// the atlas holding that sprite, and that atlas is loaded.
		if (!m_HeroProfileSpriteDict.ContainsKey(name))
		{
			GL.Inst.DebugLogWarning(string.Format("BundleResManager::GetHeroProfileAtlas({0}): has not found.", name));
			return null;
		}
		GameObject heroProfile = LoadBundleAtlas(GLEnum.BundleType.HeroProfile, m_HeroProfileSpriteDict[name]);
    return heroProfile;
  }

  public GameObject GetArmUnitProfileAtlas(string path, string name)
  {
		GameObject armUnitProfile = LoadBundleAtlas(GLEnum.BundleType.ArmUnitProfile, name);
    return armUnitProfile;
  }

  public GameObject GetTechProfileAtlas(string path, string name)
  {
		GameObject techProfile = LoadBundleAtlas(GLEnum.BundleType.TechProfile, name);
    return techProfile;
  }

  public GameObject GetShopItemProfileAtlas(string path, string name)
  {
		GameObject shopItemProfile = LoadBundleAtlas(GLEnum.BundleType.ShopItemProfile, name);
    return shopItemProfile;
  }

  public GameObject GetQuestNBoardProfileAtlas(string path, string name)
  {
		GameObject questProfile = LoadBundleAtlas(GLEnum.BundleType.QuestProfile, name);
    return questProfile;
  }

  public Texture GetVNBGTexture(string path, string name)
  {
		Texture tex = LoadBundleTexture(GLEnum.BundleType.VNBG, name);
    return tex;
  }

  public Texture GetVNEffectTexture(string path, string name)
  {
		Texture tex = LoadBundleTexture(GLEnum.BundleType.VNEffect, name);
    return tex;
  }

  public Texture GetVNMapTexture(string path, string name)
  {
		Texture tex = LoadBundleTexture(GLEnum.BundleType.VNMap, name);
    return tex;
  }

  public Texture GetVNCharacterTexture(string path, string name)
  {
		Texture tex = LoadBundleTexture(GLEnum.BundleType.VNCharacter, name);
    return tex;
  }

  public Texture GetInGameBGTexture(string path, string name)
  {
		Texture tex = LoadBundleTexture(GLEnum.BundleType.InGameBG, name);
    return tex;
  }

  public GameObject GetHeroSkillIconAtlas(string path, string name)
  {
		GameObject heroSkillIcon = LoadBundleAtlas(GLEnum.BundleType.HeroSkillIcon, name);
    return heroSkillIcon;
  }

  public GameObject GetGuildMarkAtlas(string path, string name)
  {
		GameObject guildMark = LoadBundleAtlas(GLEnum.BundleType.GuildMark, name);
    return guildMark;
  }

  public GameObject GetGuildBuildingProfileAtlas(string path, string name)
  {
		GameObject guildBuildingProfile = LoadBundleAtlas(GLEnum.BundleType.GuildBuildingProfile, name);
    return guildBuildingProfile;
  }

  public GameObject GetEventProfileAtlas(string path, string name)
  {
		GameObject eventProfile = LoadBundleAtlas(GLEnum.BundleType.EventProfile, name);
    return eventProfile;
  }

  public GameObject GetItemProfileAtlas(string path, string name)
  {
		GameObject itemProfile = LoadBundleAtlas(GLEnum.BundleType.ItemProfile, name);
    return itemProfile;
  }

  public GameObject GetUserSymbolAtlas(string path, string name)
  {
		GameObject userSymbol = LoadBundleAtlas(GLEnum.BundleType.UserSymbol, name);
    return userSymbol;
  }

	public GameObject GetFeedbackProfileAtlas(string path, string name)
	{
		return LoadBundleAtlas(GLEnum.BundleType.FeedbackProfile, name);
	}

  //###### util function

  private GLEnum.BundlePlatform GetRuntimeBundlePlatform()
  {
    // Android and iPhone have their own bundle platform; every other platform value uses the
    // Windows bundles.
    GLEnum.BundlePlatform bundlePlatform = GLEnum.BundlePlatform.None;

    if (GL.Inst.Platform == RuntimePlatform.Android)
    {
      bundlePlatform = GLEnum.BundlePlatform.Android;
    }
    else if (GL.Inst.Platform == RuntimePlatform.IPhonePlayer)
    {
      bundlePlatform = GLEnum.BundlePlatform.IPhone;
    }
    else
    {
      bundlePlatform = GLEnum.BundlePlatform.Windows;
    }

    return bundlePlatform;
  }

  /// <summary>
  /// Unload(true) also unloads assets already taken from each bundle, so objects returned by the
  /// getters stop being valid. The map is set to null, so InitResourceInfo must run again before
  /// any load or lookup.
  /// </summary>
  private void DestroyAllAssetBundle()
  {
		if (m_AssetBundleDict != null)
    {
      foreach (AssetBundle assetBundle in m_AssetBundleDict.Values)
      {
        if (assetBundle != null)
        {
          assetBundle.Unload(true);
          Destroy(assetBundle);
        }
      }

      m_AssetBundleDict.Clear();
      m_AssetBundleDict = null;
    }
  }

  private IEnumerator DownloadBundle(JStruct.BundleInfoCodeData.BundleData bundleData)
  {
		Firebase.Analytics.FirebaseAnalytics.LogEvent("dataload", 
		              new Firebase.Analytics.Parameter("type", "DownloadBundle"), 
		              new Firebase.Analytics.Parameter("data", bundleData.BundleType.ToString()));
    // The version is added as a query string and also passed as the cache version, so a new server
    // version leads to a new download. Example: version 4 of VNMap on iPhone requests base +
    // "VNMap_IPhone.unity3d?ver=4".
    string bundleURL = string.Format("{0}{1}?ver={2}", m_BundleURL, GetBundleFileName(bundleData), bundleData.BundleVersion);
		WWW downloadBundle = WWW.LoadFromCacheOrDownload(bundleURL, bundleData.BundleVersion);
    // Registered before yielding so that progress updates can read this request while it runs.
    m_DownloadBundleDict.Add(bundleData.BundleType, downloadBundle);
		yield return downloadBundle;

    if (downloadBundle.isDone && string.IsNullOrEmpty(downloadBundle.error))
    {
      // Storing the version lets the next InitResourceInfo treat this bundle as cached.
      DM.Inst.ConfigData.SetBundleVersion(bundleData.BundleType, bundleData.BundleVersion);
      // Parsing runs before the callback so that the hero sprite map is filled before any later
      // completion is reported.
      ParseBundleFileList(bundleData.BundleType, downloadBundle.assetBundle);
			BundleDownloadedCallBack(bundleData.BundleType, downloadBundle.assetBundle, true);
    }
    else
    {
			if (!string.IsNullOrEmpty(downloadBundle.error))
			{
				wwwError = string.Format("{0}-{1}", bundleData.BundleType.ToString(), downloadBundle.error);
			}
			GL.Inst.DebugLogWarning("BundleResManager::DownloadBundle(" + bundleData.BundleType.ToString() + ") error occurs: " + downloadBundle.error);
			// A failure still moves the chain on, so the later bundles load and the overall result
			// reports failure.
			BundleDownloadedCallBack(bundleData.BundleType, null, false);
    }
  }

  private IEnumerator LoadBundleFromResource(JStruct.BundleInfoCodeData.BundleData bundleData)
  {
    // Bundles shipped inside Resources are stored as TextAssets under AssetBundles/, using the
    // same file name that a download would use.
    string bundlePath = "AssetBundles/" + GetBundleFileName(bundleData);
    TextAsset bundleAsset = Resources.Load(bundlePath, typeof(TextAsset)) as TextAsset;
    if (bundleAsset == null)
    {
      GL.Inst.DebugLogWarning("BundleResManager::LoadBundleFromResource(" + bundlePath + "): Bundle file has not found.");
      // Failure is reported without yielding, so the next bundle starts within this same call.
      BundleDownloadedCallBack(bundleData.BundleType, null, false);
      yield break;
    }

    var bundleBytes = bundleAsset.bytes;

    AssetBundleCreateRequest bundleReq = AssetBundle.LoadFromMemoryAsync(bundleBytes);
    // Registered for progress, as downloads are.
    m_CreateBundleDict.Add(bundleData.BundleType, bundleReq);
    yield return bundleReq;

    if (bundleReq.isDone && bundleReq.assetBundle != null)
    {
      DM.Inst.ConfigData.SetBundleVersion(bundleData.BundleType, bundleData.BundleVersion);
      ParseBundleFileList(bundleData.BundleType, bundleReq.assetBundle);
      BundleDownloadedCallBack(bundleData.BundleType, bundleReq.assetBundle, true);
    }
    else
    {
      GL.Inst.DebugLogWarning("BundleResManager::LoadBundleFromResource(" + bundleData.BundleType.ToString() + ") error occurs.");
      BundleDownloadedCallBack(bundleData.BundleType, null, false);
    }
  }

  /// <summary>
  /// Records one bundle's outcome, updates progress and starts the next bundle. Because loads run
  /// one after another, the incremented count is exactly the index of the next unstarted entry.
  /// </summary>
  private void BundleDownloadedCallBack(GLEnum.BundleType bundleType, AssetBundle bundle, bool success)
  {
		// Failed bundles are stored as null so that the getters report them as not found.
		m_AssetBundleDict.Add(bundleType, bundle);
		m_BundleDownloadFlagDict.Add(bundleType, success);
		GL.Inst.DebugLog("BundleResManager::BundleDownloadedCallBack(" + bundleType.ToString() + "): " + success);
		m_BundleCountDownloaded++;
    // Called directly so the last bundle triggers completion without waiting for the timer.
    UpdateDownloadProgress();

    if (m_BundleCountDownloaded < m_BundleCountToDownload)
    {
      if (!string.IsNullOrEmpty(m_BundleURL))
      {
        StartCoroutine(DownloadBundle(m_BundleInfoList[m_BundleCountDownloaded]));
      }
      else
      {
        StartCoroutine(LoadBundleFromResource(m_BundleInfoList[m_BundleCountDownloaded]));
      }
    }
  }

  /// <summary>
  /// File names take the form "&lt;type&gt;_&lt;platform&gt;.unity3d". When MultiLangFlag is
  /// positive, the language code is inserted before the extension. Example: HeroProfile on Android,
  /// not multilingual, gives "HeroProfile_Android.unity3d".
  /// </summary>
  private string GetBundleFileName(JStruct.BundleInfoCodeData.BundleData bundleData)
  {
    bool multiLang = bundleData.MultiLangFlag > 0;
    if (multiLang)
		{
			return string.Format("{0}_{1}_{2}.unity3d", bundleData.BundleType, GetRuntimeBundlePlatform(), DM.Inst.ConfigData.LanguageCode);
		}
    else
    {
      return string.Format("{0}_{1}.unity3d", bundleData.BundleType, GetRuntimeBundlePlatform());
    }
  }

	/// <summary>
	/// Reports progress as a fraction of total bundle size. Once every bundle has finished, it
	/// destroys the timer and reports the overall result.
	/// </summary>
	private void UpdateDownloadProgress()
	{
		if (m_LoadProgressCallBack != null)
		{
      float downloadedSize = 0f;

      if (string.IsNullOrEmpty(m_BundleURL))
      {
        foreach (GLEnum.BundleType bundleType in m_CreateBundleDict.Keys)
        {
          // A finished bundle counts its full size and an in-flight one its size times request
          // progress; unstarted bundles add nothing. Example: sizes 10 and 30 (total 40), the
          // first done and the second half done, gives (10 + 15) / 40 = 0.625.
          downloadedSize += m_AssetBundleSizeDict[bundleType] * (m_AssetBundleDict.ContainsKey(bundleType) ? 1 : m_CreateBundleDict[bundleType].progress);
        }
      }
      else
      {
        foreach (GLEnum.BundleType bundleType in m_DownloadBundleDict.Keys)
        {
          downloadedSize += m_AssetBundleSizeDict[bundleType] * (m_AssetBundleDict.ContainsKey(bundleType) ? 1 : m_DownloadBundleDict[bundleType].progress);
        }
      }

      // Because the divisor is the total size rather than the download size, cached bundles also
      // advance the progress as they open.
      m_LoadProgressCallBack(downloadedSize / m_BundleFileTotalSize);
    }

    if (m_BundleCountDownloaded >= m_BundleCountToDownload)
    {
      Destroy(m_ProgressUpdateTimer);

			bool success = true;
			foreach (bool downloadResult in m_BundleDownloadFlagDict.Values)
			{
				if (!downloadResult)
				{
					success = false;
					break;
				}
			}

			if (m_LoadCompletionCallBack != null)
			{
				m_Result.IsSuccess = success;
        // Error is filled even on success, set to "Unknown" when no download error was recorded.
        m_Result.Error = string.IsNullOrEmpty(wwwError) ? "Unknown" : wwwError;
				if (success)
				{
          // Records in the config that downloaded bundle resources are in use.
          DM.Inst.ConfigData.ResBundleType = GLEnum.ResBundleType.Download;
				}
				m_LoadCompletionCallBack((ResCompResult)m_Result);
			}
		}
	}

  /// <summary>
  /// A null or empty name, a type never loaded, or a bundle that failed all give a warning and
  /// null. Otherwise the asset is found by name and type inside the bundle.
  /// </summary>
  private AudioClip LoadBundleAudioClip(GLEnum.BundleType bundleType, string name)
  {
    if (string.IsNullOrEmpty(name))
    {
			GL.Inst.DebugLogWarning("BundleResManager::LoadBundleAudioClip(" + bundleType.ToString() + "/" + name + "): has not found.");
      return null;
    }

		AssetBundle bundle = null;
    AudioClip tex = null;

		if (!m_AssetBundleDict.TryGetValue(bundleType, out bundle) || bundle == null)
    {
			GL.Inst.DebugLogWarning("BundleResManager::LoadBundleAudioClip(" + bundleType.ToString() + "/" + name + "): has not found.");
    }
    else
    {
      tex = bundle.LoadAsset(name, typeof(AudioClip)) as AudioClip;
    }

    return tex;
  }

  /// <summary>
  /// Same lookup rules as the audio helper, returning the atlas prefab by name.
  /// </summary>
  private GameObject LoadBundleAtlas(GLEnum.BundleType bundleType, string name)
  {
    if (string.IsNullOrEmpty(name))
    {
			GL.Inst.DebugLogWarning("BundleResManager::LoadBundleAtlas(" + bundleType.ToString() + "/" + name + "): has not found.");
      return null;
    }

		AssetBundle bundle = null;
		GameObject atlas = null;

		if (!m_AssetBundleDict.TryGetValue(bundleType, out bundle) || bundle == null)
		{
			GL.Inst.DebugLogWarning("BundleResManager::LoadBundleAtlas(" + bundleType.ToString() + "/" + name + "): has not found.");
    }
    else
    {
      atlas = bundle.LoadAsset<GameObject>(name);
    }

    return atlas;
  }

  /// <summary>
  /// Same lookup rules, loading the named asset as a Texture.
  /// </summary>
  private Texture LoadBundleTexture(GLEnum.BundleType bundleType, string name)
  {
    if (string.IsNullOrEmpty(name))
    {
			GL.Inst.DebugLogWarning("BundleResManager::LoadBundleTexture(" + bundleType.ToString() + "/" + name + "): has not found.");
      return null;
    }

		AssetBundle bundle = null;
		Texture tex = null;

		if (!m_AssetBundleDict.TryGetValue(bundleType, out bundle) || bundle == null)
		{
			GL.Inst.DebugLogWarning("BundleResManager::LoadBundleTexture(" + bundleType.ToString() + "/" + name + "): has not found.");
    }
    else
    {
 			tex = bundle.LoadAsset(name, typeof(Texture)) as Texture;
		}

		return tex;
  }
  
  /// <summary>
  /// Only the HeroProfile bundle is parsed. Its "filelist" text lists atlas names separated by
  /// commas, used exactly as split, so spaces become part of a name. Each atlas prefab is loaded
  /// and every one of its sprites is mapped to that atlas. Example: "AtlasA,AtlasB" maps every
  /// sprite in AtlasA to "AtlasA".
  /// </summary>
  private void ParseBundleFileList(GLEnum.BundleType bundleType, AssetBundle bundle)
  {
    if (bundleType == GLEnum.BundleType.HeroProfile)
    {
      var assetContents = bundle.LoadAsset<TextAsset>("filelist");
      if (assetContents != null)
      {
        var fileList = assetContents.text.Split(',');
        if (fileList != null)
        {
          for (int i = 0; i < fileList.Length; i++)
          {
            string atlasName = fileList[i];
            GameObject go = bundle.LoadAsset<GameObject>(atlasName);
            if (go != null)
            {
              UIAtlas ua = go.GetComponent<UIAtlas>();
              if (ua != null)
              {
                string[] spriteList = ua.GetListOfSprites().ToArray();
                foreach (string spriteName in spriteList)
                {
                  // Add throws if one sprite name appears in two atlases.
                  m_HeroProfileSpriteDict.Add(spriteName, atlasName);
                }
              }
            }
          }
        }
      }
    }
  }
}
