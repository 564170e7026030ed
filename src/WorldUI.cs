/*
 * Builds the world map page: it counts the background texture strips, clones the land group once
 * per extra strip shifted by the texture width, and gathers every Land child into one ordered
 * list. InitScripts fills childless land slots with copies of the prototype slot's children and
 * attaches a WorldLandUI to each, binding slot i to kingdom index page * 32 + i. ResetLandUI
 * rebinds the same slots when the page changes, and FindFocusObject picks which slot to focus
 * based on the scene the user came from.
 */
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("Project/Scenes/WorldScene/UI/WorldUI")]
public class WorldUI : MonoBehaviour
{
    public WorldScene m_WorldScene;
    public WorldData m_WorldData;
    public GameObject m_BGTextureObj;
    public GuildData m_GuildData;
    public GuildData.GuildCodeData m_GuildCodeData;

    private GameObject m_LandGroupObj;
    private UITexture m_BGTexture;
    /// <summary>
    /// Land slots in page order: the first group's Land00, Land01 and so on, then each cloned
    /// group's in turn; index i maps to kingdom startKingdomIndex + i.
    /// </summary>
    private List<GameObject> m_LandObjList;

    private int m_LandCountPerPage;

    // MonoBehaviour's member functions
    //-------------------------------------
    private void Start()
    {
        m_LandObjList = new List<GameObject>();
        
        FindGameObjects();
        InitScripts();
    }
    //-------------------------------------

    // Reset land UI.
    public void ResetLandUI()
    {
        // 32 lands per page, matching the count checked in InitScripts; e.g. page 2 covers kingdom
        // indices 64 to 95.
        long startKingdomIndex = DM.Inst.UserInfoData.CurrWorldPageIndex * 32L;
        int i = 0;
        WorldLandUI landUI = null;

        foreach (GameObject landObj in m_LandObjList)
        {
            landUI = landObj.GetComponent<WorldLandUI>();

            // A slot whose index yields no kingdom gets null and deactivates itself in ResetUI.
            landUI.m_KingdomData = m_WorldData.GetKingdomData(startKingdomIndex + i);
            landUI.ResetUI();

            i++;
        }
    }
    
    // Find GameObjects.
    private void FindGameObjects()
    {
        m_LandGroupObj = transform.Find("LandUI").gameObject;
        m_BGTexture = m_BGTextureObj.GetComponent<UITexture>();

        int count = 0;
        // Counts siblings of the background whose names start with BGTexture; each is one strip
        // needing its own land group.
        foreach (Transform child in m_BGTextureObj.transform.parent)
        {
            string name = "BGTexture";
            string childName = child.name.Substring(0, name.Length);
            if (string.Equals(name, childName) == true)
            {
                count++;
            }
        }

        int width = m_BGTexture.mainTexture.width;

        FindLandObjects(m_LandGroupObj);

        // Clone group.
        GameObject clonedLandGroupObj = null;
        Vector3 localPos = Vector3.zero;
        // Starts at 1 because the original group covers the first strip; e.g. 3 strips of width
        // 1024 give clones at x offsets of 1024 and 2048.
        for (int i = 1; i < count; i++)
        {
            clonedLandGroupObj = Instantiate(m_LandGroupObj);
            clonedLandGroupObj.transform.parent = m_LandGroupObj.transform.parent;
            clonedLandGroupObj.transform.localScale = m_LandGroupObj.transform.localScale;
            localPos = m_LandGroupObj.transform.localPosition;
            localPos.x += width * i;
            clonedLandGroupObj.transform.localPosition = localPos;

            // The clone's lands are collected after the original group's, keeping the list in
            // left-to-right order.
            FindLandObjects(clonedLandGroupObj);
        }
    }
    //-------------------------------------

    // Find land objects.
    private void FindLandObjects(GameObject landGroupObj)
    {
        for (int i = 0, size = landGroupObj.transform.childCount; i < size; i++)
        {
            // Children are looked up by the names Land00, Land01 and so on up to the child count,
            // not by position, so they must carry consecutive two-digit indices from 00.
            m_LandObjList.Add(landGroupObj.transform.Find(string.Format("Land{0:00}", i)).gameObject);
        }
    }

    // Init scripts.
    private void InitScripts()
    {
        long startKingdomIndex = DM.Inst.UserInfoData.CurrWorldPageIndex * 32L;
        int i = 0;
        WorldLandUI landUI = null;
        GameObject protoLandObj = null;
        GameObject clonedLandObj = null;

        foreach (GameObject landObj in m_LandObjList)
        {
            // A slot with children becomes the prototype; each later empty slot gets copies of the
            // prototype's children with the same names, scale and position, so only some slots
            // need authored content.
            if (landObj.transform.childCount > 0)
            {
                protoLandObj = landObj;
            }
            else
            {
                foreach (Transform protoChild in protoLandObj.transform)
                {
                    clonedLandObj = Instantiate(protoChild.gameObject);
                    clonedLandObj.name = protoChild.gameObject.name;
                    clonedLandObj.transform.parent = landObj.transform;
                    clonedLandObj.transform.localScale = protoChild.localScale;
                    clonedLandObj.transform.localPosition = protoChild.localPosition;
                }
            }

            landUI = landObj.AddComponent<WorldLandUI>();
            landUI.m_WorldScene = m_WorldScene;
            landUI.m_WorldUI = this;
            // Binding uses the same page * 32 + i mapping as ResetLandUI.
            landUI.m_KingdomData = m_WorldData.GetKingdomData(startKingdomIndex + i);
            landUI.m_GuildData = m_GuildData;
            landUI.m_GuildCodeData = m_GuildCodeData;

            i++;
        }
        
        // A mismatch is only logged; the page still runs with whatever slots were found.
        if (m_LandObjList.Count != 32)
        {
            GL.Inst.DebugLogError(string.Format("WorldUI::InitScripts() : kingdom count per page is not matching. (found = {0}, required = {1})",
                m_LandObjList.Count, 32));
        }
    }

    // Find focus object.
    public GameObject FindFocusObject(GLEnum.SceneType prevSceneType)
    {
        GameObject focusObj = null;

        // Returning from territory or shrine focuses the territory's kingdom, from kingdom the
        // current kingdom; paging within the world focuses the first slot when moving to a higher
        // page and the last otherwise; any other source uses the current kingdom, or the
        // territory's when CurrKingdomID is -1.
        if (prevSceneType == GLEnum.SceneType.TerritoryScene || prevSceneType == GLEnum.SceneType.ShrineScene)
        {
            focusObj = GetLandObject(DM.Inst.UserInfoData.CurrTerritoryData.KingdomID);
        }
        else if (prevSceneType == GLEnum.SceneType.KingdomScene)
        {
            focusObj = GetLandObject(DM.Inst.UserInfoData.CurrKingdomData.KingdomID);
        }
        else if (prevSceneType == GLEnum.SceneType.WorldScene)
        {
            if (DM.Inst.UserInfoData.PrevWorldPageIndex < DM.Inst.UserInfoData.CurrWorldPageIndex)
            {
                focusObj = m_LandObjList[0];
            }
            else
            {
                focusObj = m_LandObjList[m_LandObjList.Count - 1];
            }
        }
        else
        {
            if (DM.Inst.UserInfoData.CurrKingdomID == -1)
            {
                focusObj = GetLandObject(DM.Inst.UserInfoData.CurrTerritoryData.KingdomID);
            }
            else
            {
                focusObj = GetLandObject(DM.Inst.UserInfoData.CurrKingdomData.KingdomID);
            }
        }

        // Falls back to the first slot when the wanted kingdom is not on this page.
        if (focusObj == null)
        {
            focusObj = m_LandObjList[0];
        }

        return focusObj;
    }
    
    // Get land object.
    public GameObject GetLandObject(long kingdomID)
    {
        WorldLandUI landUI = null;

        // Linear search over all slots that skips empty ones; null means no slot on this page
        // holds that kingdom.
        foreach (GameObject landObj in m_LandObjList)
        {
            landUI = landObj.GetComponent<WorldLandUI>();

            if (landUI.m_KingdomData != null && landUI.m_KingdomData.KingdomID == kingdomID)
            {
                return landObj;
            }
        }

        return null;
    }
}
