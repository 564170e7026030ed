/*
 * Serves the same resource getters from assets built into Resources, without loading any bundles.
 * Init parses the hero profile file list so that hero sprite names map to their atlases.
 * InitResourceInfo compares the server's bundle versions with a table of versions built into this
 * class. LoadResource then reports full progress and either completes at once or, when any version
 * differs, asks the player whether to switch to downloaded bundles. Each getter loads path plus
 * name from Resources.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[AddComponentMenu("Project/Global/Managers/Resource/PackageResManager")]
public class PackageResManager : MonoBehaviour, IResourceManager
{
	/// <summary>
	/// Result passed to the completion callback. Init creates one instance that is reused;
	/// IsSuccess starts false and Error empty.
	/// </summary>
	private class PackResCompResult : ResCompResult
	{
		private bool _IsSuccess;
		private string _Error;
		
		public PackResCompResult()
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

  private PackResCompResult m_Result;
  private Dictionary<string, string> m_HeroProfileSpriteDict;
	/// <summary>
	/// Number of server bundles whose version differs from the built-in table. LoadResource reads
	/// it, and ChangeBundleCount exposes it.
	/// </summary>
	private int m_ChangeBundleCount;
	public int ChangeBundleCount { get { return m_ChangeBundleCount; } }

	/// <summary>
	/// Built-in version of each bundle type's content, filled in the constructor so it exists
	/// before InitResourceInfo compares against it.
	/// </summary>
	private Dictionary<GLEnum.BundleType, int> m_BundleVersion;
	public PackageResManager()
	{
		m_BundleVersion = new Dictionary<GLEnum.BundleType, int>()
		{
			{ GLEnum.BundleType.AudioClips, 2 },

			{ GLEnum.BundleType.HeroProfile, 2 },
			{ GLEnum.BundleType.ArmUnitProfile, 1 },
			{ GLEnum.BundleType.TechProfile, 1 },
			{ GLEnum.BundleType.ShopItemProfile, 1 },
			{ GLEnum.BundleType.QuestProfile, 1 },

			{ GLEnum.BundleType.VNCharacter, 1 },
			{ GLEnum.BundleType.VNBG, 1 },
			{ GLEnum.BundleType.VNEffect, 6 },
			{ GLEnum.BundleType.VNMap, 2 },
			{ GLEnum.BundleType.InGameBG, 1 },

			{ GLEnum.BundleType.HeroSkillIcon, 2 },

			{ GLEnum.BundleType.GuildMark, 1 },
			{ GLEnum.BundleType.GuildBuildingProfile, 1 },
			{ GLEnum.BundleType.EventProfile, 1 },
			{ GLEnum.BundleType.ItemProfile, 1 },
			{ GLEnum.BundleType.UserSymbol, 1 },
			{ GLEnum.BundleType.FeedbackProfile, 1 },
		};
	}

  public void Init()
  {
    m_Result = new PackResCompResult();
    m_HeroProfileSpriteDict = new Dictionary<string, string>();
    // The path is the Resources folder holding the hero atlases and their "filelist". Init must
    // run before GetHeroProfileAtlas, which reads the map it builds.
    ParseBundleFileList("Textures/Hero/Profile/", GLEnum.BundleType.HeroProfile);
  }

  public void InitResourceInfo(string url, long maxAvailableSize, JStruct.BundleInfoCodeData bundleInfoCodeData)
  {
    int localBundleVersion = -1;
		m_ChangeBundleCount = 0;
    
		foreach (JStruct.BundleInfoCodeData.BundleData bundleData in bundleInfoCodeData.BundleDataList)
		{
			// A type missing from the table gets -1, so it always counts as changed. Example: a
			// server VNEffect version of 7 against the built-in 6 adds one to the count.
			if (!m_BundleVersion.TryGetValue(bundleData.BundleType, out localBundleVersion))
			{
				localBundleVersion = -1;
			}
			
			// Undefined types are skipped before counting, so they never ask for a switch.
			if (!Enum.IsDefined(typeof(GLEnum.BundleType), bundleData.BundleType))
			{
				GL.Inst.DebugLogWarning("BundleResManager::InitResourceInfo(" + bundleData.BundleType + "): Undefined BundleType.");
				continue;
			}
			
			if (localBundleVersion != bundleData.BundleVersion)
			{
				m_ChangeBundleCount++;
			}
		}
  }

	public float GetDownloadSize()
	{
		// This manager never downloads anything.
		return 0f;
	}

	public void LoadResource(Action<ResCompResult> loadCompletionCallBack, Action<float> loadProgressCallBack)
	{
		if (loadProgressCallBack != null)
    {
      // Progress is reported as complete at once, since nothing loads here.
      loadProgressCallBack(1f);
    }

		if (loadCompletionCallBack != null)
		{
			if (m_ChangeBundleCount > 0)
			{
				// When versions differ, the player is asked whether to switch. Accepting calls
				// ChangeBundle and does not run the completion callback here. Declining completes
				// with success using the built-in assets.
				GL.Inst.ShowConfirmPopup(GLEnum.MessageStringType.BundleDownReqTitle, GLEnum.MessageStringType.BundleDownReqMessage,
					(bool isOK) => 
					{
						if (isOK)
						{
							GL.Inst.ChangeBundle(GLEnum.ResBundleType.Download);
						}
						else
						{
							m_Result.IsSuccess = true;
							loadCompletionCallBack(m_Result);
						}
					});
				return;
			}
			m_Result.IsSuccess = true;
      loadCompletionCallBack(m_Result);
		}
  }

  public void UnloadUnusedAssets()
  {
    Resources.UnloadUnusedAssets();
  }

  /// <summary>
  /// Nothing to release, since no bundles are held.
  /// </summary>
  public void DestroyAllAssets()
  {
  }

  public AudioClip GetAudioClip(string path, string name)
  {
    // Path and name are joined directly, so the path must end with its separator. Example:
    // "Sound/" and "Click" give "Sound/Click".
    AudioClip audioClip = Resources.Load(path + name, typeof(AudioClip)) as AudioClip;
    return audioClip;
  }

  public GameObject GetHeroProfileAtlas(string path, string name)
  {
    string atlasName = string.Empty;
    // An unknown sprite name leaves atlasName null, and path + null is path alone, so the load
    // then targets the folder path itself.
    m_HeroProfileSpriteDict.TryGetValue(name, out atlasName);
    GameObject heroProfile = Resources.Load(path + atlasName, typeof(GameObject)) as GameObject;
    return heroProfile;
  }

  public GameObject GetArmUnitProfileAtlas(string path, string name)
  {
    GameObject armUnitProfile = Resources.Load(path + name, typeof(GameObject)) as GameObject;
    return armUnitProfile;
  }

  public GameObject GetTechProfileAtlas(string path, string name)
  {
    GameObject techProfile = Resources.Load(path + name, typeof(GameObject)) as GameObject;
    return techProfile;
  }

  public GameObject GetShopItemProfileAtlas(string path, string name)
  {
    GameObject shopItemProfile = Resources.Load(path + name, typeof(GameObject)) as GameObject;
    return shopItemProfile;
  }

  public GameObject GetQuestNBoardProfileAtlas(string path, string name)
  {
    GameObject questProfile = Resources.Load(path + name, typeof(GameObject)) as GameObject;
    return questProfile;
  }

  public Texture GetVNBGTexture(string path, string name)
  {
    Texture tex = Resources.Load(path + name, typeof(Texture)) as Texture;
    return tex;
  }

  public Texture GetVNEffectTexture(string path, string name)
  {
    Texture tex = Resources.Load(path + name, typeof(Texture)) as Texture;
    return tex;
  }

  public Texture GetVNMapTexture(string path, string name)
  {
    Texture tex = Resources.Load(path + name, typeof(Texture)) as Texture;
    return tex;
  }

  public Texture GetVNCharacterTexture(string path, string name)
  {
    Texture tex = Resources.Load(path + name, typeof(Texture)) as Texture;
    return tex;
  }

	public Texture GetInGameBGTexture(string path, string name)
	{
		Texture tex = Resources.Load(path + name, typeof(Texture)) as Texture;
		return tex;
	}

	public GameObject GetHeroSkillIconAtlas(string path, string name)
	{
    GameObject heroSkillIcon = Resources.Load(path + name, typeof(GameObject)) as GameObject;
    return heroSkillIcon;
  }

	public GameObject GetGuildMarkAtlas(string path, string name)
	{
		GameObject guildMarkprofile = Resources.Load(path + name, typeof(GameObject)) as GameObject;
		return guildMarkprofile;
	}

	public GameObject GetGuildBuildingProfileAtlas(string path, string name)
	{
		GameObject buildingProfile = Resources.Load(path + name, typeof(GameObject)) as GameObject;
		return buildingProfile;
	}

  public GameObject GetEventProfileAtlas(string path, string name)
  {
    GameObject eventProfile = Resources.Load(path + name, typeof(GameObject)) as GameObject;
    return eventProfile;
  }

  public GameObject GetItemProfileAtlas(string path, string name)
  {
    GameObject itemProfile = Resources.Load(path + name, typeof(GameObject)) as GameObject;
    return itemProfile;
  }

  public GameObject GetUserSymbolAtlas(string path, string name)
  {
    GameObject userSymbol = Resources.Load(path + name, typeof(GameObject)) as GameObject;
    return userSymbol;
  }

	public GameObject GetFeedbackProfileAtlas(string path, string name)
	{
		GameObject feedbackProfile = Resources.Load(path + name, typeof(GameObject)) as GameObject;
		return feedbackProfile;
	}
  
  /// <summary>
  /// Same parsing as in the bundle manager, but it reads the list and the atlases from Resources
  /// under the given path. Atlas names are used exactly as split, and a sprite name found in two
  /// atlases makes Add throw.
  /// </summary>
  private void ParseBundleFileList(string path, GLEnum.BundleType bundleType)
  {
    if (bundleType == GLEnum.BundleType.HeroProfile)
    {
      var assetContents = Resources.Load(path + "filelist") as TextAsset;
      if (assetContents != null)
      {
        var fileList = assetContents.text.Split(',');
        if (fileList != null)
        {
          for (int i = 0; i < fileList.Length; i++)
          {
            string atlasName = fileList[i];
            GameObject go = Resources.Load<GameObject>(path + atlasName);
            if (go != null)
            {
              UIAtlas ua = go.GetComponent<UIAtlas>();
              if (ua != null)
              {
                string[] spriteList = ua.GetListOfSprites().ToArray();
                foreach (string spriteName in spriteList)
                {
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
