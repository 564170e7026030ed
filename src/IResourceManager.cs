/*
 * Interface shared by the two resource loaders. InitResourceInfo takes a URL, a maximum available
 * size and the bundle code data. LoadResource reports progress as a float and completion as a
 * ResCompResult. The typed getters look up an asset by a path and a name.
 */
using System;
using UnityEngine;

/// <summary>
/// Loads the game's art: PackageResManager from the built-in resources, BundleResManager from
/// downloaded bundles. GL picks one by ConfigData.ResBundleType.
/// </summary>
public interface IResourceManager
{
	AudioClip GetAudioClip(string path, string name);
	/// <summary>
	/// Atlas getters hand back a GameObject, so any atlas component has to be read off the returned
	/// object.
	/// </summary>
	GameObject GetArmUnitProfileAtlas(string path, string name);
	GameObject GetEventProfileAtlas(string path, string name);
	GameObject GetFeedbackProfileAtlas(string path, string name);
	GameObject GetGuildBuildingProfileAtlas(string path, string name);
	GameObject GetGuildMarkAtlas(string path, string name);
	GameObject GetHeroProfileAtlas(string path, string name);
	GameObject GetHeroSkillIconAtlas(string path, string name);
	GameObject GetItemProfileAtlas(string path, string name);
	GameObject GetQuestNBoardProfileAtlas(string path, string name);
	GameObject GetShopItemProfileAtlas(string path, string name);
	GameObject GetTechProfileAtlas(string path, string name);
	GameObject GetUserSymbolAtlas(string path, string name);
	Texture GetInGameBGTexture(string path, string name);
	Texture GetVNBGTexture(string path, string name);
	Texture GetVNCharacterTexture(string path, string name);
	Texture GetVNEffectTexture(string path, string name);
	Texture GetVNMapTexture(string path, string name);
	float GetDownloadSize();
	void DestroyAllAssets();
	void Init();
	void InitResourceInfo(string url, long maxAvailableSize, JStruct.BundleInfoCodeData bundleInfoCodeData);
	/// <summary>
	/// Progress and completion come back through the two callbacks, not through a return value.
	/// </summary>
	void LoadResource(Action<ResCompResult> loadCompletionCallBack, Action<float> loadProgressCallBack);
	void UnloadUnusedAssets();
}
