/*
 * Stores named unit-composition presets, each mapping unit type to unit count. Add, rename and
 * delete report success through an optional bool callback rather than a return value.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class ArmPresetData
{
	//------------------------------
	//--------------------------------------------------------------
	// 編成プリセットのデータ  [ PresetName : Dictionary< int/unitType, unitCount> ]
	private Dictionary<string, Dictionary<int, long>> m_PresetDict;
	//--------------------------------------------------------------
	public ArmPresetData()
	{
		m_PresetDict = new Dictionary<string, Dictionary<int, long>>();
	}

	public List<string> PresetKeyList()
	{
		// Returns a copy of the names, so adding or removing presets does not disturb iteration
		// over it.
		return new List<string>(m_PresetDict.Keys);
	}

	public Dictionary<string, Dictionary<int, long>> PresetDataDict()
	{
		// Hands out the live dictionary, so changes made through it alter the stored presets
		// directly.
		return m_PresetDict;
	}

	public Dictionary<int, long> GetPresetArmData(string keyName)
	{
		Dictionary<int, long> presetData = new Dictionary<int, long>();

		m_PresetDict.TryGetValue(keyName, out presetData);

		return presetData;
	}

	public void SetArmPreset(string presetName, Dictionary<int, long> armDict, System.Action<bool> setCallback)
	{
		bool setOk = false;

		// An existing name is never overwritten; the callback then gets false. The armDict passed
		// in is stored itself, so later edits to it show up in the preset.
		if(!m_PresetDict.ContainsKey(presetName))
		{
			m_PresetDict.Add(presetName, armDict);
			setOk = true;
		}

		if(setCallback != null)
		{
			setCallback(setOk);
		}
	}

	public void RenameArmPreset(string oldName, string newName, System.Action<bool> changeCallback)
	{
		bool changeOk = false;

		// Fails when oldName is missing or newName is taken. Renaming a preset to its own name
		// also fails, because newName already exists.
		if(m_PresetDict.ContainsKey(oldName) && !m_PresetDict.ContainsKey(newName))
		{
			Dictionary<int, long> presetData = m_PresetDict[oldName];
			m_PresetDict.Remove(oldName);
			m_PresetDict[newName] = presetData;
			changeOk = true;
		}

		if(changeCallback != null)
		{
			changeCallback(changeOk);
		}
	}

	public void DeleteArmPreset(string presetName, System.Action<bool> deleteCallback)
	{
		bool deleteOk = false;

		if(m_PresetDict.ContainsKey(presetName))
		{
			m_PresetDict.Remove(presetName);
			deleteOk = true;
		}

		if(deleteCallback != null)
		{
			deleteCallback(deleteOk);
		}
	}
}
