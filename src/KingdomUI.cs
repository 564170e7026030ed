/*
 * Builds and refreshes the land markers on the kingdom map. Start finds the hidden template
 * children, and InitScripts clones one marker for each real land index, chosen by land type and
 * placed from m_PositionArray, then one virtual marker for each m_VirtualPositionArray entry. The
 * components go into m_LandUIs with real lands at [0, Count) and virtual lands after them, while
 * m_KingdomLandObjs holds only the real GameObjects. UpdateActionUI later writes new action and
 * enemy id lists into those same slots. The focus and count methods read the slots to choose
 * objects for the scene camera, so all of them depend on Start having run first.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("Project/Scenes/KingdomScene/UI/KingdomUI")]
public class KingdomUI : MonoBehaviour
{
    /// <summary>
    /// Data shared with every marker in InitScripts; m_KingdomData and m_KingdomActionData are read
    /// during Start, so they must be assigned before it runs.
    /// </summary>
    public KingdomScene                      m_KingdomScene;
    public KingdomData                       m_KingdomData;
    public KingdomActionData                 m_KingdomActionData;
    public GuildData                         m_GuildData;
    public GuildData.GuildCodeData           m_GuildCodeData;

    /// <summary>
    /// Parent of every cloned marker; the other four are templates that are cloned and stay hidden
    /// themselves.
    /// </summary>
    private GameObject                      m_KingdomLandUIObj;
    private GameObject                      m_KingdomTerritorySrcObj;
    private GameObject                      m_KingdomCrackSrcObj;
    private GameObject                      m_KingdomCastleSrcObj;

    private GameObject                      m_KingdomVirtualSrcObj;

    /// <summary>
    /// One GameObject per real land, where the array index equals the KingdomLandIndex value;
    /// virtual markers are not stored here.
    /// </summary>
    private GameObject[]                    m_KingdomLandObjs;
    /// <summary>
    /// Holds Count real markers followed by one virtual marker per m_VirtualPositionArray entry, so
    /// virtual marker i lives at Count + i.
    /// </summary>
    private KingdomLandUI[]                 m_LandUIs;

    /// <summary>
    /// Index of the plot last focused by FocusObjectWithLandType; 0 doubles as "nothing focused
    /// yet".
    /// </summary>
    private int m_FocusLandIndex = 0;

    /// <summary>
    /// Local position of each real land marker, indexed by land index; InitScripts reads it for
    /// every index below KingdomLandIndex.Count, so Count must not exceed its 41 entries.
    /// </summary>
    private readonly Vector2[] m_PositionArray =
    {
        new Vector2(-30f, 90f), new Vector2(-240f, 780f), new Vector2(65f, 780f), new Vector2(-755f, 280f), new Vector2(-740f, 15f), 
        new Vector2(690f, 435f), new Vector2(700f, 175f), new Vector2(-670f, -650f), new Vector2(-365f, -660f), new Vector2(325f, -650f), 
        new Vector2(655f, -600f), new Vector2(-300f, 215f), new Vector2(240f, 215f), new Vector2(-300f, -100f), new Vector2(220f, -70f), 
        new Vector2(-70f, 680f), new Vector2(-570f, 155f), new Vector2(520f, 320f), new Vector2(-500f, -520f), new Vector2(460f, -480f), 
        new Vector2(-115f, 310f), new Vector2(120f, -210f), new Vector2(110f, 330f), new Vector2(-380f, 40f), new Vector2(290f, 65f), 
        new Vector2(-160f, -190f), new Vector2(-210f, 565f), new Vector2(-570f, -80f), new Vector2(120f, -625f), new Vector2(280f, 765f), 
        new Vector2(685f, -400f), new Vector2(-820f, -510f), new Vector2(455f, 580f), new Vector2(-580f, 390f), new Vector2(-120f, -695f), 
        new Vector2(95f, 570f), new Vector2(720f, 10f), new Vector2(-750f, -150f), new Vector2(265f, -375f), new Vector2(530f, 65f), 
        new Vector2(-260f, -430f),
    };


    /// <summary>
    /// Its 15 entries set both the number of virtual markers and their local positions.
    /// </summary>
    private readonly Vector2[] m_VirtualPositionArray =
    {
        new Vector2(-780f, 850f), new Vector2(-775f, 850f), new Vector2(780f, 850f), new Vector2(-765f, 850f), new Vector2(-760f, 850f), 
        new Vector2(775f, 850f), new Vector2(770f, 850f), new Vector2(-780f, -850f), new Vector2(-770f, -850f), new Vector2(780f, -850f), 
        new Vector2(770f, -850f), new Vector2(-755f, 850f), new Vector2(765f, 850f), new Vector2(-760f, -850f), new Vector2(760f, -850f),
    };

    /// <summary>
    /// FindGameObjects has to run first because InitScripts clones the templates it finds.
    /// </summary>
    void Start()
    {
        m_FocusLandIndex = 0;

        FindGameObjects();
        InitScripts();
    }

    /// <summary>
    /// Indices past the table return Vector2.zero instead of throwing; for example, index 41 gives
    /// (0, 0).
    /// </summary>
    public Vector2 GetLandPosition(GLEnum.KingdomLandIndex landIndex)
    {
        if ((int)landIndex >= m_PositionArray.Length)
        {
            return Vector2.zero;
        }

        return m_PositionArray[(int)landIndex];
    }


    /// <summary>
    /// Wraps the index around the 15 virtual slots; for example, index 17 maps to 17 % 15 = 2,
    /// giving (780, 850).
    /// </summary>
    public Vector2 GetVLandPosition(GLEnum.KingdomLandIndex landIndex)
    {
        int landIdx = (int)landIndex;
        return m_VirtualPositionArray[landIdx % m_VirtualPositionArray.Length]; 
    }

    //! 데이터를 업데이트한다.
    public void UpdateLandUI()
    {
        // Covers both real and virtual markers.
        foreach (KingdomLandUI kingdomUI in m_LandUIs)
        {
            kingdomUI.UpdateLandUIData();
        }
    }

    //! Action데이터를 연결한다.
    public void UpdateActionUI()
    {
        // Both dictionaries are keyed by land index and hold the action ids for that land.
        Dictionary<GLEnum.KingdomLandIndex, List<long>> actionDic = m_KingdomActionData.GetCurKingdomActionDataList(m_KingdomData.KingdomID);
        Dictionary<GLEnum.KingdomLandIndex, List<long>> enemyDic = m_KingdomActionData.GetCurKingdomEnemyDataList(m_KingdomData.KingdomID);

        int realLandMaxCount = (int)GLEnum.KingdomLandIndex.Count;
        for (int i = 0; i < realLandMaxCount; ++i)
        {
            GLEnum.KingdomLandIndex landIndex = (GLEnum.KingdomLandIndex)i;
            // A land with ids gets its list replaced and is refreshed, and a land that had a list
            // but now has none is cleared and refreshed. A land with no list before or after is
            // left alone. A land whose action and enemy lists both change is refreshed twice.
            if (actionDic.ContainsKey(landIndex) == true)
            {
                m_LandUIs[i].m_ActionIDList = actionDic[landIndex];
                m_LandUIs[i].UpdateActionUIData();
            }
            else if (m_LandUIs[i].m_ActionIDList != null)
            {
                m_LandUIs[i].m_ActionIDList = null;
                m_LandUIs[i].UpdateActionUIData();
            }

            //! enemy 액션 갱신
            if (enemyDic.ContainsKey(landIndex) == true)
            {
                m_LandUIs[i].m_EnemyIDList = enemyDic[landIndex];
                m_LandUIs[i].UpdateActionUIData();
            }
            else if (m_LandUIs[i].m_EnemyIDList != null)
            {
                m_LandUIs[i].m_EnemyIDList = null;
                m_LandUIs[i].UpdateActionUIData();
            }
        }

        //! 가상 땅들 갱신.
        Dictionary<GLEnum.KingdomLandIndex, List<long>> virtualLandDic = m_KingdomActionData.GetEtcKingdomActionDataList(m_KingdomData.KingdomID);
        // Virtual slots use KingdomLandIndex values 0..14 as keys into the virtual dictionary,
        // while their markers sit at Count + i in m_LandUIs.
        for (int i = 0; i < m_VirtualPositionArray.Length; ++i)
        {
            GLEnum.KingdomLandIndex landIndex = (GLEnum.KingdomLandIndex)i;
            int indexUIaction = realLandMaxCount + i;
  
            if (virtualLandDic.ContainsKey(landIndex) == true)
            {
                List<long> actionIDList = virtualLandDic[landIndex];
                // The marker's land data is the start land of the first action in the list.
                KingdomData.LandData landDataFirst = DM.Inst.UserInfoData.KingdomActionData.GetActionData(actionIDList[0]).StartLandData;

                m_LandUIs[indexUIaction].m_ActionIDList = actionIDList;
                m_LandUIs[indexUIaction].m_LandData = landDataFirst;
                m_LandUIs[indexUIaction].UpdateActionUIData();
            }
            else if (m_LandUIs[indexUIaction].m_ActionIDList != null)
            {
                m_LandUIs[indexUIaction].m_ActionIDList = null;
                // Clearing resets the land data together with the list, matching how InitScripts
                // leaves a virtual marker that has no actions.
                m_LandUIs[indexUIaction].m_LandData = null;

                m_LandUIs[indexUIaction].UpdateActionUIData();
            }
        }
    }

    /// <summary>
    /// When a land target is pending, that target is consumed. A valid real index returns its
    /// object and records the land in the recent-address store; any other index records a
    /// kingdom-level address and returns null. When no target is pending, it returns the first real
    /// land marked IsCurrentTerritory, or null if there is none.
    /// </summary>
    public GameObject FindFocusObject()
    {
        GameObject focusObj = null;
        if(DM.Inst.UserInfoData.KingdomLandTargeted == true)
        {
            GLEnum.KingdomLandIndex _landIndex = DM.Inst.UserInfoData.KingdomLandTarget;
            // The range check excludes None, Count and anything beyond, so only real land indices
            // reach m_KingdomLandObjs.
            if ((int)_landIndex > (int)GLEnum.KingdomLandIndex.None && (int)_landIndex < (int)GLEnum.KingdomLandIndex.Count)
            {
                focusObj = m_KingdomLandObjs[(int)_landIndex];
                KingdomData.LandData LandData = DM.Inst.UserInfoData.CurrKingdomData.GetLandDataAtIndex(_landIndex);
                KingdomAddressData recentKingdomAddrData = DM.Inst.ConfigData.LoadRecentAddrData<KingdomAddressData>();

                if (recentKingdomAddrData == null)
                    recentKingdomAddrData = new KingdomAddressData();

                // SaveAddress returns an entry whose name is filled in below; the whole store is
                // written back only after that, at the end of the branch.
                KingdomAddressData.Address Addr = recentKingdomAddrData.SaveAddress(LandData.Kingdom.WorldAddress, LandData.Kingdom.KingdomAddress, (int)LandData.LandIndex, LandData.UserNickName);
                if (LandData.IsShrine == true || LandData.IsTerritory == true)
                {   // shrine, territory
                    // A non-empty shrine or territory shows its territory name, while an empty
                    // one, like cracks and empty plots, shows the land name.
                    if (LandData.IsEmpty == false)
                        Addr.LandNameUIFmID(LandData.TerritoryNameValue);
                    else
                        Addr.LandNameUIFmID(LandData.LandNameValue);
                }
                else
                {   // crack, empty
                    Addr.LandNameUIFmID(LandData.LandNameValue);
                }
                DM.Inst.ConfigData.SaveRecentAddrData<KingdomAddressData>(recentKingdomAddrData);
            }
            else // 위성(가상땅)
            {
                KingdomData kingdomData = DM.Inst.UserInfoData.CurrKingdomData;

                // The nickname for the address is taken from Land10's data.
                KingdomData.LandData LandData = kingdomData.GetLandDataAtIndex(GLEnum.KingdomLandIndex.Land10);
                KingdomAddressData recentKingdomAddrData = DM.Inst.ConfigData.LoadRecentAddrData<KingdomAddressData>();
                if (recentKingdomAddrData == null)
                    recentKingdomAddrData = new KingdomAddressData();
                // Land index -1 marks an address for the whole kingdom, and its name is formatted
                // from the world and kingdom addresses.
                KingdomAddressData.Address Addr = recentKingdomAddrData.SaveAddress(kingdomData.WorldAddress, kingdomData.KingdomAddress, -1, LandData.UserNickName);
                string[] fmFmt = { kingdomData.WorldAddress.ToString(), kingdomData.KingdomAddress.ToString() };
                Addr.LandNameUI(GLEnum.MessageStringType.KingdomAddressFormat, fmFmt);
                DM.Inst.ConfigData.SaveRecentAddrData<KingdomAddressData>(recentKingdomAddrData);
            }

            // Clearing the target makes the next call fall back to the current-territory search.
            DM.Inst.UserInfoData.KingdomLandTargeted = false;
            DM.Inst.UserInfoData.KingdomLandTarget   = GLEnum.KingdomLandIndex.None;
        }
        else 
        {
            // The bound is m_KingdomLandObjs.Length, so only real lands can be returned.
            for (int i = 0; i < m_KingdomLandObjs.Length; ++i)
            {
                if (m_LandUIs[i].m_LandData == null) continue;

                if (m_LandUIs[i].m_LandData.IsCurrentTerritory)
                {
                    focusObj = m_KingdomLandObjs[i];
                    break;
                }
            }
        }
        return focusObj;
    }

    /// <summary>
    /// Counts only real plots of the given type that are in the Normal state.
    /// </summary>
    public int ExistLandTypeCount(GLEnum.KingdomLandType landType)
    {
        int existCount = 0;
        for (int i = 0; i < m_KingdomLandObjs.Length; ++i)
        {
            // Slots with no land data are skipped.
            if (m_LandUIs[i].m_LandData != null && m_LandUIs[i].m_LandData.LandType == landType && m_LandUIs[i].m_LandData.LandState == GLEnum.KingdomLandState.Normal)
            {
                existCount++;
            }
        }
        return existCount;
    }

    /// <summary>
    /// Cycles through Normal plots of the given type on each call, starting after the last one
    /// focused, and wraps to the first match when none is left.
    /// </summary>
    public void FocusObjectWithLandType(GLEnum.KingdomLandType landType)
    {
        // Example with matching plots at 3, 7 and 12, starting from m_FocusLandIndex 0: the first
        // call starts at 0 and picks 3. The next starts at 4 and picks 7, then 8 picks 12. After
        // that, start 13 finds nothing and wraps back to 3. The index is shared across land types,
        // so switching type continues from wherever the previous type left off.
        GameObject firstLandTypeObj = null;
        int firstLandTypeIndex = 0;

        GameObject focusObj = null;
        for (int i = 0; i < m_KingdomLandObjs.Length; ++i)
        {
            if (m_LandUIs[i].m_LandData != null && m_LandUIs[i].m_LandData.LandType == landType 
                && m_LandUIs[i].m_LandData.LandState == GLEnum.KingdomLandState.Normal)
            {
                if (firstLandTypeObj == null)
                {
                    firstLandTypeObj = m_KingdomLandObjs[i];
                    firstLandTypeIndex = i;
                }

                // Zero is read as "no earlier focus", so scanning starts at the very first plot;
                // otherwise it starts just after the last focused plot.
                int StartIndex = m_FocusLandIndex == 0 ? 0 : m_FocusLandIndex + 1;
                if(i >= StartIndex)
                {
                    focusObj = m_KingdomLandObjs[i];
                    m_FocusLandIndex = i;
                    break;
                }
            }
        }
        
        if (focusObj != null)
        {
            m_KingdomScene.FocusKingdomCamera(focusObj);
        }

        // No match was at or after the start point, so it wraps to the first match and remembers
        // its index. If nothing matches at all, the camera does not move.
        if (focusObj == null && firstLandTypeObj != null)
        {
            m_FocusLandIndex = firstLandTypeIndex;
            m_KingdomScene.FocusKingdomCamera(firstLandTypeObj);
        }
    }

    public void ShowActionEvent(KingdomActionData.ReqData actionReqData)
    {
        int worldID = actionReqData.TargetLandData.Kingdom.WorldID;
        long kingdomID = actionReqData.TargetLandData.Kingdom.KingdomID;
        GLEnum.KingdomLandIndex index = actionReqData.TargetLandData.LandIndex;
        
        // Events for a different world or kingdom are ignored; both ids must match the displayed
        // kingdom.
        if(m_KingdomData.WorldID == worldID && m_KingdomData.KingdomID == kingdomID)  // 현재 킹덤
        {
            // Real markers come before virtual ones in m_LandUIs, and only the first marker with a
            // matching LandIndex receives the event.
            foreach (KingdomLandUI landUI in m_LandUIs)
            {
                if(landUI.m_LandData.LandIndex == index)
                {
                    landUI.ShowActionEvent(actionReqData);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Templates are found by child name and hidden, so only their clones appear on screen.
    /// </summary>
    private void FindGameObjects()
    {
        m_KingdomLandUIObj      = transform.Find("LandUI").gameObject;
        m_KingdomTerritorySrcObj = transform.Find("LandTerritory").gameObject;
        m_KingdomCrackSrcObj     = transform.Find("LandCrack").gameObject;
        m_KingdomCastleSrcObj    = transform.Find("LandCastle").gameObject;
        m_KingdomVirtualSrcObj = transform.Find("LandVirtual").gameObject;
        m_KingdomTerritorySrcObj.SetActive(false);
        m_KingdomCrackSrcObj.SetActive(false);
        m_KingdomCastleSrcObj.SetActive(false);
        m_KingdomVirtualSrcObj.SetActive(false);
    }

    private void InitScripts()
    {
        int realLandMaxCount = (int)GLEnum.KingdomLandIndex.Count;
        Dictionary<GLEnum.KingdomLandIndex, List<long>> actionDic = m_KingdomActionData.GetCurKingdomActionDataList(m_KingdomData.KingdomID);
        Dictionary<GLEnum.KingdomLandIndex, List<long>> enemyDic = m_KingdomActionData.GetCurKingdomEnemyDataList(m_KingdomData.KingdomID);


        // Sized for real plus virtual markers; m_KingdomLandObjs only gets the real count.
        m_LandUIs = new KingdomLandUI[realLandMaxCount + m_VirtualPositionArray.Length];
        m_KingdomLandObjs = new GameObject[realLandMaxCount];
        GameObject kingdomLandObj = null;

        for (int i = 0; i < realLandMaxCount; ++i)
        {
            GLEnum.KingdomLandIndex landIndex = (GLEnum.KingdomLandIndex)i;

            List<long> actionIDList = null;
            if (actionDic.ContainsKey(landIndex) == true)
            {
                actionIDList = actionDic[landIndex];
            }

            List<long> enemyIDList = null;
            if (enemyDic.ContainsKey(landIndex) == true)
            {
                enemyIDList = enemyDic[landIndex];
            }
            
            // Territory and AbandonTerritory use the territory template, Shrine the castle
            // template with KingdomLandCastleUI, and Crack and BigCrack the crack template with
            // KingdomLandCrackUI. Any other type, including None when there is no kingdom data,
            // falls back to the territory template with a plain KingdomLandUI.
            switch(m_KingdomData == null ? GLEnum.KingdomLandType.None : m_KingdomData.GetLandDataAtIndex(landIndex).LandType)
            {
                case GLEnum.KingdomLandType.Territory:
                case GLEnum.KingdomLandType.AbandonTerritory:
                    kingdomLandObj = (GameObject)GameObject.Instantiate(m_KingdomTerritorySrcObj);
                    m_LandUIs[i] = kingdomLandObj.AddComponent<KingdomLandUI>();
                    break;
                case GLEnum.KingdomLandType.Shrine:
                    kingdomLandObj = (GameObject)GameObject.Instantiate(m_KingdomCastleSrcObj);
                    m_LandUIs[i] = kingdomLandObj.AddComponent<KingdomLandCastleUI>();
                    break;
                case GLEnum.KingdomLandType.Crack:
                case GLEnum.KingdomLandType.BigCrack:
                    kingdomLandObj = (GameObject)GameObject.Instantiate(m_KingdomCrackSrcObj);
                    m_LandUIs[i] = kingdomLandObj.AddComponent<KingdomLandCrackUI>();
                    break;
                default:
                    kingdomLandObj = (GameObject)GameObject.Instantiate(m_KingdomTerritorySrcObj);
                    m_LandUIs[i] = kingdomLandObj.AddComponent<KingdomLandUI>();
                    break;
            }

            m_KingdomLandObjs[i] = kingdomLandObj;
            // Assigning transform.parent keeps the world transform, so scale and local position
            // are reset afterwards to place the clone in LandUI's space.
            kingdomLandObj.transform.parent = m_KingdomLandUIObj.transform;
            kingdomLandObj.transform.localScale = Vector3.one;

            kingdomLandObj.transform.localPosition = m_PositionArray[i];
            // Zero-padded names; for example, i = 7 gives "Land07".
            kingdomLandObj.name = string.Format("Land{0:D2}", i);

            m_LandUIs[i].m_KingdomScene = m_KingdomScene;
            m_LandUIs[i].m_KingdomUI = this;
            m_LandUIs[i].m_ActionIDList = actionIDList;
            m_LandUIs[i].m_EnemyIDList = enemyIDList;
            m_LandUIs[i].m_LandData = m_KingdomData == null ? null : m_KingdomData.GetLandData(landIndex);
            m_LandUIs[i].m_GuildData = m_GuildData;
            m_LandUIs[i].m_GuildCodeData = m_GuildCodeData;

            // Clones of the inactive template start inactive, so every field above is set before
            // the component is activated.
            kingdomLandObj.SetActive(true);
        }

        // Virtual markers are keyed by i cast to KingdomLandIndex, the same mapping UpdateActionUI
        // uses.
        Dictionary<GLEnum.KingdomLandIndex, List<long>> virtualLandDic = m_KingdomActionData.GetEtcKingdomActionDataList(m_KingdomData.KingdomID);
        for(int i = 0; i < m_VirtualPositionArray.Length; ++i)
        {
            GLEnum.KingdomLandIndex landIndex = (GLEnum.KingdomLandIndex)i;
            int indexUIaction = realLandMaxCount + i;

            List<long> actionIDList = null;
            if (virtualLandDic.ContainsKey(landIndex) == true)
            {
                actionIDList = virtualLandDic[landIndex];
            }

            KingdomData.LandData landDataFirst = null;
            // An empty or missing list leaves the virtual marker with null land data.
            if(actionIDList != null && actionIDList.Count > 0)
            {
                landDataFirst = DM.Inst.UserInfoData.KingdomActionData.GetActionData(actionIDList[0]).StartLandData;
            }
            
            kingdomLandObj = (GameObject)GameObject.Instantiate(m_KingdomVirtualSrcObj);
            m_LandUIs[indexUIaction] = kingdomLandObj.AddComponent<KingdomLandVirtualUI>();

            kingdomLandObj.transform.parent = m_KingdomLandUIObj.transform;
            kingdomLandObj.transform.localScale = Vector3.one;

            kingdomLandObj.transform.localPosition = m_VirtualPositionArray[i];
            // Names run from "VLand00" to "VLand14".
            kingdomLandObj.name = string.Format("VLand{0:D2}", i);

            m_LandUIs[indexUIaction].m_KingdomScene = m_KingdomScene;
            m_LandUIs[indexUIaction].m_KingdomUI = this;
            m_LandUIs[indexUIaction].m_ActionIDList = actionIDList;
            // Virtual markers never get enemy lists.
            m_LandUIs[indexUIaction].m_EnemyIDList = null;
            m_LandUIs[indexUIaction].m_LandData = landDataFirst; 
            m_LandUIs[indexUIaction].m_GuildData = m_GuildData;
            m_LandUIs[indexUIaction].m_GuildCodeData = m_GuildCodeData;

            kingdomLandObj.SetActive(true);
        }
    }

    private float GetNameUIYPos(GLEnum.KingdomLandIndex landIndex)
    {
        KingdomData.LandData landData = m_KingdomData.GetLandData(landIndex);

        float yPos = 0f;
        // Territory and the default case share -85, so only Shrine (-100) and Crack (-60) differ;
        // BigCrack uses the default.
        switch(landData.LandType)
        {
            case GLEnum.KingdomLandType.Territory:  yPos = -85f;    break;
            case GLEnum.KingdomLandType.Shrine:     yPos = -100f;   break;
            case GLEnum.KingdomLandType.Crack:      yPos = -60f;    break;
            default:                                yPos = -85f;    break;
        }
        
        return yPos;
    }

    private float GetActionUIYPos(GLEnum.KingdomLandIndex landIndex)
    {
        KingdomData.LandData landData = m_KingdomData.GetLandData(landIndex);

        float yPos = 0f;
        // Same grouping as GetNameUIYPos: Territory and the default case use -25, Shrine -35 and
        // Crack -10.
        switch(landData.LandType)
        {
            case GLEnum.KingdomLandType.Territory:  yPos = -25f;    break;
            case GLEnum.KingdomLandType.Shrine:     yPos = -35f;   break;
            case GLEnum.KingdomLandType.Crack:      yPos = -10f;    break;
            default:                                yPos = -25f;    break;
        }

        return yPos;
    }
}
