/*
 * Owns the territory screen's lands and the templates they clone. Start gathers the land children
 * and building templates under LandUI and BuildingUI into name-keyed dictionaries, hides every
 * template, then adds a TerritoryLandUI to each land. Each land gets the scene, this object, its
 * LandData and the shared templates, and is subscribed to three TerritoryData callbacks.
 * Afterwards lands call back here for templates and for the land-above check, and the selection
 * setter broadcasts a chosen building to every land.
 */
using System;
using System.Collections.Generic;
using Random = UnityEngine.Random;
using UnityEngine;

[AddComponentMenu("Project/Scenes/TerritoryScene/UI/TerritoryUI")]
public class TerritoryUI : MonoBehaviour 
{
    public TerritoryScene m_TerritoryScene;
    public TerritoryData m_TerritoryData;
    
    //territory land/building
    private Dictionary<string, GameObject> m_BuildingLandObjList;
    /// <summary>
    /// Keys are the child object names, so lookups by enum ToString work only when template names
    /// match the enum names exactly.
    /// </summary>
    private Dictionary<string, GameObject> m_BuildingObjList;
    private GameObject m_BuildingPreviewObj;
    private GameObject m_UnderConstObj;
    private GameObject m_UnderConstCastleObj;
    private GameObject m_DestroyBuildObj;
    

    private void Start()
    {
        m_BuildingLandObjList = new Dictionary<string, GameObject>();
        m_BuildingObjList = new Dictionary<string, GameObject>();
        FindGameObjects();
        InitScripts();
    }
    
    // Setter
    public BuildingData SelectedBuilding 
    {
        set
        {
            // Every land gets the same value and keeps or rejects it itself, so null clears
            // previews on all empty lands.
            foreach(GameObject landObj in m_BuildingLandObjList.Values)
            {
                TerritoryLandUI landUI = landObj.GetComponent<TerritoryLandUI>();
                landUI.SelectedBuilding = value;
            }
        }
    }
    
    public GameObject GetBuildingObject(GLEnum.BuildingType buildingType)
    {
        GameObject buildingObj = null;
        // TryGetValue leaves null when no template is named after the type, and callers must
        // handle that.
        m_BuildingObjList.TryGetValue(buildingType.ToString(), out buildingObj);
        return buildingObj;
    }
    
    public GameObject GetLandObject(GLEnum.TerritoryLandIndex landIndex)
    {
        GameObject landObj = null;
         m_BuildingLandObjList.TryGetValue(landIndex.ToString(), out landObj);
        return landObj;
    }
    
    // getter
    public GameObject GetBuildingPreviewObject()
    {
        return m_BuildingPreviewObj;
    }
    
    /// <summary>
    /// Tells TerritoryLandUI whether a building sits on the land drawn above. Land04 checks Land01,
    /// Land06 checks Land03, Land07 checks Land05 and Land11 checks Land08; Land05 always answers
    /// true, and every other land false.
    /// </summary>
    public bool CheckBuildingExistAtTopPosition(TerritoryData.LandData landData)
    {    
        TerritoryData.LandData topLandData = null;
        switch(landData.LandIndex)
        {
            case GLEnum.TerritoryLandIndex.Land04:
                    
                topLandData = m_TerritoryData.GetLandData(GLEnum.TerritoryLandIndex.Land01);
                // A land counts as built only if it has building data whose type is not None.
                if(topLandData.Building != null && topLandData.Building.BuildingType != GLEnum.BuildingType.None)
                    return true;
                else 
                    return false;
                
            case GLEnum.TerritoryLandIndex.Land05:
                    
                return true;
                
            case GLEnum.TerritoryLandIndex.Land06:
                    
                topLandData = m_TerritoryData.GetLandData(GLEnum.TerritoryLandIndex.Land03);
                if(topLandData.Building != null && topLandData.Building.BuildingType != GLEnum.BuildingType.None)
                    return true;
                else 
                    return false;
                
            case GLEnum.TerritoryLandIndex.Land07:
            
                topLandData = m_TerritoryData.GetLandData(GLEnum.TerritoryLandIndex.Land05);
                if(topLandData.Building != null && topLandData.Building.BuildingType != GLEnum.BuildingType.None)
                    return true;
                else 
                    return false;
                
            case GLEnum.TerritoryLandIndex.Land11:
                
                topLandData = m_TerritoryData.GetLandData(GLEnum.TerritoryLandIndex.Land08);
                if(topLandData.Building != null && topLandData.Building.BuildingType != GLEnum.BuildingType.None)
                    return true;
                else 
                    return false;
        }
        
        return false;
    }

    // Set objects from game scene
    private void FindGameObjects()
    {
    	// Find land object
        GameObject landRootObj = transform.Find("LandUI").gameObject;
        foreach(Transform child in landRootObj.transform)
        {
            // Dictionary.Add throws on two children with the same name, so every land and template
            // name must be unique.
            m_BuildingLandObjList.Add(child.name, child.gameObject);
        }
        
    	// Find building object
        GameObject buildingRootObj = transform.Find("BuildingUI").gameObject;
        foreach(Transform child in buildingRootObj.transform)
        {
            m_BuildingObjList.Add(child.name, child.gameObject);
            // Templates are hidden so only the clones made by the lands appear on screen.
            child.gameObject.SetActive(false);
        }
        
        // Find building preview object
        m_BuildingPreviewObj = transform.Find("BuildingPreviewUI").gameObject;
        // Like the building templates, these four are cloned per land and activated only on the
        // clones.
        m_BuildingPreviewObj.SetActive(false);
        
        m_UnderConstObj = transform.Find("UnderConstructionUI").gameObject;
        m_UnderConstObj.SetActive(false);
        
        m_UnderConstCastleObj = transform.Find("UnderConstCastleUI").gameObject;
        m_UnderConstCastleObj.SetActive(false);
        
        m_DestroyBuildObj = transform.Find("DestroyBuildUI").gameObject;
        m_DestroyBuildObj.SetActive(false);
    }

    // Initialize land script
    private void InitScripts()
    {
        TerritoryLandUI landUI = null;
        foreach(GameObject landObj in m_BuildingLandObjList.Values)
        {
            landUI = landObj.AddComponent<TerritoryLandUI>();
            landUI.m_TerritoryScene = m_TerritoryScene;
            landUI.m_TerritoryUI = this;
            // Each land's data is found by its object name, so land object names must match the
            // keys TerritoryData uses.
            landUI.m_LandData = m_TerritoryData.GetLandData(landObj.name);
                        
            landUI.m_TerritoryData = m_TerritoryData;
            landUI.m_UnderConstSrcObj = m_UnderConstObj;
            landUI.m_UnderConstCastleSrcObj = m_UnderConstCastleObj;
            landUI.m_DestroyBuildSrcObj = m_DestroyBuildObj;
            
            // register status callbacks
            m_TerritoryData.TerritoryBuildingStatusChangedCallBack += landUI.TerritoryBuildingStatusChanged;
            m_TerritoryData.ResearchCompleteCallBack += landUI.TerritoryBuildingStatusChanged;
            m_TerritoryData.ArmUnitCountUpdatedCallBack += landUI.TerritoryBuildingStatusChanged;
        }
    }
}
