/*
 * Builds the shrine territory view. Start indexes the LandUI children by name as land slots and
 * the BuildingUI children by name as hidden building templates, then attaches a ShrineLandUI to
 * each land slot. Each slot gets the shared territory data and subscribes its refresh handler to
 * four territory callbacks. The slots later call back here for templates and neighbour checks.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("Project/Scenes/ShrineScene/UI/ShrineUI")]
public class ShrineUI : MonoBehaviour 
{
	public ShrineScene m_ShrineScene = null;
	public TerritoryData m_TerritoryData = null;

	private Dictionary<string, GameObject> m_BuildingLandObjList = null;
	private Dictionary<string, GameObject> m_BuildingObjList = null;

	// Use this for initialization
	void Start() 
	{
		// Both maps must be filled before InitScripts runs, because the attached ShrineLandUI
		// components look templates up here during their own Start.
		m_BuildingLandObjList = new Dictionary<string, GameObject>();
		m_BuildingObjList = new Dictionary<string, GameObject>();

		FindGameObjects();
		InitScripts();
	}

	public GameObject GetBuildingObject(GLEnum.BuildingType buildingType)
	{
		GameObject obj = null;
		// Keys are child object names, so each template must be named exactly as the enum member's
		// ToString. An unknown type returns null.
		m_BuildingObjList.TryGetValue(buildingType.ToString(), out obj);
		return obj;
	}

	public GameObject GetLandObject(GLEnum.TerritoryLandIndex landIndex)
	{
		GameObject obj = null;
		m_BuildingLandObjList.TryGetValue(landIndex.ToString(), out obj);
		return obj;
	}

	public bool CheckBuildingExistAtTopPosition(TerritoryData.LandData landData)
	{
		TerritoryData.LandData topLandData = null;

		switch(landData.LandIndex)
		{
			// Land03 counts as the land above Land06, and Land05 as the land above Land07. Every
			// other land returns false.
			case GLEnum.TerritoryLandIndex.Land06:
				topLandData = m_TerritoryData.GetLandData(GLEnum.TerritoryLandIndex.Land03);
				if(topLandData.Building != null && topLandData.Building.BuildingType != GLEnum.BuildingType.None)
					return true;

				break;

			case GLEnum.TerritoryLandIndex.Land07:
				topLandData = m_TerritoryData.GetLandData(GLEnum.TerritoryLandIndex.Land05);
				if(topLandData.Building != null && topLandData.Building.BuildingType != GLEnum.BuildingType.None)
					return true;

				break;
		}

		return false;
	}

#region Private Methods
	// BuildingLand 오브젝트 리스트 생성
	private void FindGameObjects()
	{
		GameObject landUI = transform.Find("LandUI").gameObject;
		foreach(Transform child in landUI.transform)
		{
			// Dictionary.Add throws if two children share a name.
			m_BuildingLandObjList.Add(child.name, child.gameObject);
		}

		GameObject buildingUI = transform.Find("BuildingUI").gameObject;
		foreach(Transform child in buildingUI.transform)
		{
			m_BuildingObjList.Add(child.name, child.gameObject);
			// Templates stay inactive; ShrineLandUI clones them and activates each copy.
			child.gameObject.SetActive(false);
		}
	}

	// 스크립트 부착 및 오브젝트 정보 설정
	private void InitScripts()
	{
		ShrineLandUI sheineLandUI = null;
		foreach(GameObject objLand in m_BuildingLandObjList.Values)
		{
			// Unity runs the added component's Start later, before its first Update, so the fields
			// set below are in place when InitLandUI reads them.
			sheineLandUI = objLand.AddComponent<ShrineLandUI>();
			sheineLandUI.m_ShrineScene = m_ShrineScene;
			sheineLandUI.m_ShrineUI = this;
			// Land data is looked up by the slot object's name.
			sheineLandUI.m_LandData = m_TerritoryData.GetLandData(objLand.name);
			sheineLandUI.m_TerritoryData = m_TerritoryData;

			// All four events route to the same handler, so any of them refreshes every land slot.
			m_TerritoryData.TerritoryBuildingStatusChangedCallBack += sheineLandUI.TerritoryBuildingStatusChanged;
			m_TerritoryData.ResearchCompleteCallBack += sheineLandUI.TerritoryBuildingStatusChanged;
			m_TerritoryData.ArmUnitCountUpdatedCallBack += sheineLandUI.TerritoryBuildingStatusChanged;
			m_TerritoryData.ShrineExplorationDataUpdateCallBack += sheineLandUI.TerritoryBuildingStatusChanged;
		}
	}
#endregion
}
