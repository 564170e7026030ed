using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the scene and global sounds named by the sound enums (a name starting with "BGM_" is
/// music, the rest are effects), following ConfigData.BGMOn/EFMOn. Clips are loaded from
/// Resources "Sound/" + name. The desktop player has no audio output, so a sound is only
/// recorded: looping sounds stay in the playing set until stopped.
/// </summary>
public class SoundManager : MonoBehaviour
{
	private const string				SOUND_RES_PATH	= "Sound/";

	private Dictionary<string, AudioClip>	m_SceneClipDict		= new Dictionary<string, AudioClip>();
	private Dictionary<string, AudioClip>	m_GlobalClipDict	= new Dictionary<string, AudioClip>();
	private HashSet<string>				m_PlayingSceneLoops	= new HashSet<string>();
	private HashSet<string>				m_PlayingGlobalLoops	= new HashSet<string>();

	/// <summary>
	/// Loads the clips of the scene's sound enum (e.g. LogoSceneSound for LogoScene).
	/// </summary>
	public void MakeSceneSoundList(GLEnum.SceneType sceneType)
	{
		StopAllSceneSound(false);
		m_SceneClipDict.Clear();

		Type soundType = typeof(GLEnum).GetNestedType(sceneType.ToString() + "Sound");
		if (soundType == null || soundType.IsEnum == false)
			return;
		foreach (string name in Enum.GetNames(soundType))
			LoadClip(m_SceneClipDict, name);
	}

	public void MakeGlobalSoundList()
	{
		m_GlobalClipDict.Clear();
		foreach (string name in Enum.GetNames(typeof(GLEnum.GlobalSound)))
			LoadClip(m_GlobalClipDict, name);
	}

	private void LoadClip(Dictionary<string, AudioClip> clipDict, string name)
	{
		if (name == "None" || name == "Count")
			return;
		clipDict[name] = Resources.Load(SOUND_RES_PATH + name, typeof(AudioClip)) as AudioClip;
	}

	public void PlaySceneSound(GLEnum.SoundPlayType playType, Enum sound)
	{
		PlaySceneSound(playType, sound.ToString());
	}

	public void PlaySceneSound(GLEnum.SoundPlayType playType, string soundName)
	{
		if (string.IsNullOrEmpty(soundName) || IsSoundOn(soundName) == false)
			return;
		if (playType == GLEnum.SoundPlayType.Loop)
			m_PlayingSceneLoops.Add(soundName);
	}

	public void PlayGlobalSound(GLEnum.SoundPlayType playType, GLEnum.GlobalSound sound, float volume = 1f)
	{
		string soundName = sound.ToString();
		if (IsSoundOn(soundName) == false)
			return;
		if (playType == GLEnum.SoundPlayType.Loop)
			m_PlayingGlobalLoops.Add(soundName);
	}

	public void StopSceneSound(Enum sound)
	{
		StopSceneSound(sound.ToString());
	}

	public void StopSceneSound(string soundName)
	{
		if (soundName != null)
			m_PlayingSceneLoops.Remove(soundName);
	}

	public void StopGlobalSound(GLEnum.GlobalSound sound)
	{
		m_PlayingGlobalLoops.Remove(sound.ToString());
	}

	/// <summary>
	/// Stops every scene sound; with includeGlobal the global loops too.
	/// </summary>
	public void StopAllSceneSound(bool includeGlobal)
	{
		m_PlayingSceneLoops.Clear();
		if (includeGlobal)
			m_PlayingGlobalLoops.Clear();
	}

	/// <summary>
	/// Applies ConfigData.BGMOn/EFMOn to what is playing: sounds switched off stop.
	/// </summary>
	public void UpdateSoundState()
	{
		m_PlayingSceneLoops.RemoveWhere(name => IsSoundOn(name) == false);
		m_PlayingGlobalLoops.RemoveWhere(name => IsSoundOn(name) == false);
	}

	public bool IsPlaying(string soundName)
	{
		return m_PlayingSceneLoops.Contains(soundName) || m_PlayingGlobalLoops.Contains(soundName);
	}

	private bool IsSoundOn(string soundName)
	{
		ConfigData configData = DM.Inst.ConfigData;
		return soundName.StartsWith("BGM_") ? configData.BGMOn : configData.EFMOn;
	}
}
