/*
 * Opens the building profile popup from a prefab, attaches a contents component and passes it the
 * guild data and the chosen building and level. The building and level must be assigned through
 * the properties before InitScripts runs, because InitScripts copies them into the contents
 * component only once. While the popup is open, the contents UI is subscribed to the guild's
 * building-complete callback, and DestroyPopup removes that subscription.
 */
using UnityEngine;

public class GuildBuildingProfilePopup : MiniFramePopupBase
{

    private GameObject m_ContentsUIObj;
    private GuildBuildingProfilePopupContentsUI m_ContentsUI;

    private GuildData m_GuildData;
    private GuildData.GuildCodeData m_GuildCodeData;
    private GuildBuildingData m_GuildBuildingData;
    private GuildBuildingData.LevelData m_GuildBuildingLevelData;

    /// <summary>
    /// Guild data comes from DM.Inst when the popup is constructed, while the building fields stay
    /// null until the properties are set.
    /// </summary>
    public GuildBuildingProfilePopup()
    {
        m_GuildData = DM.Inst.GuildData;
        m_GuildCodeData = DM.Inst.GuildCodeData;
        m_GuildBuildingData = null;
        m_GuildBuildingLevelData = null;
    }

    /// <summary>
    /// Relies on m_ContentsUI having been created in InitScripts. The matching -= is in
    /// DestroyPopup.
    /// </summary>
    public override void LateLoadPopup()
    {
        m_GuildData.MyGuildBuildingCompleteCallBack += m_ContentsUI.UpdateUIData;
        
        base.LateLoadPopup();
    }

    public override void DestroyPopup()
    {
        m_GuildData.MyGuildBuildingCompleteCallBack -= m_ContentsUI.UpdateUIData;
        base.DestroyPopup();
    }

    public GuildBuildingData GuildBuildingData
    {
        get { return m_GuildBuildingData; }
        set
        {
            m_GuildBuildingData = value;
        }
    }

    public GuildBuildingData.LevelData GuildBuildingLevelData
    {
        get { return m_GuildBuildingLevelData; }
        set
        {
            m_GuildBuildingLevelData = value;
        }
    }

    /// <summary>
    /// Fills the root and panel fields, parenting the instantiated prefab under GameUIRootObj, and
    /// then delegates to the base.
    /// </summary>
    protected override void FindGameObjects()
    {
        m_PopupRootObj = Instantiate(Resources.Load("Prefabs/Popup/BuildingProfilePopup")) as GameObject;
        m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;

        m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;

        m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;

        base.FindGameObjects();
    }

    protected override void InitScripts()
    {

        m_ContentsUI = m_ContentsUIObj.AddComponent<GuildBuildingProfilePopupContentsUI>();
        m_ContentsUI.m_GuildData = m_GuildData;
        m_ContentsUI.m_GuildCodeData = m_GuildCodeData;
        m_ContentsUI.m_GuildBuildingData = m_GuildBuildingData;
        m_ContentsUI.m_GuildBuildingLevelData = m_GuildBuildingLevelData;
        m_ContentsUI.m_PopupWidth = m_PopupWidth;
        m_ContentsUI.m_PopupHeight = m_PopupHeight;
        
        base.InitScripts();
    }

    protected override void SetCommonFrameUIData()
    {
        m_CommonFrameUI.Title = GL.Inst.LocalStringMgr.GetPopupTitle(GLEnum.PopupType.BuildingProfilePopup);
    }
}
