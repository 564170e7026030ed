/*
 * Shows a guild building's profile in a mini-frame popup. FindGameObjects instantiates the prefab
 * under the game UI root and locates its contents object. InitScripts attaches the contents
 * component and gives it guild data, building data and popup size. GuildBuildingData must be set
 * before InitScripts, because the value is copied into the contents at that point. While the popup
 * is loaded, the contents refresh whenever the guild's building-complete callback fires.
 */
using UnityEngine;

public class GuildShrineProfilePopup : MiniFramePopupBase
{
    private const float POPUP_WIDTH = 580f;
    private const float POPUP_HEIGHT = 520f;

    private GameObject m_ContentsUIObj;

    private GuildShrineProfilePopupContentsUI m_ContentsUI;

    private GuildData m_GuildData;
    private GuildData.GuildCodeData m_GuildCodeData;
    private GuildBuildingData m_GuildBuildingData;

    public GuildShrineProfilePopup() : base()
    {
        m_GuildData = DM.Inst.GuildData;
        m_GuildCodeData = DM.Inst.GuildCodeData;
        
        m_GuildBuildingData = null;
    }

    public override void LateLoadPopup()
    {
		// Relies on InitScripts having already created m_ContentsUI. Subscribing here keeps the
		// buff and level text current when a guild building finishes.
		m_GuildData.MyGuildBuildingCompleteCallBack += m_ContentsUI.UpdateUIData;
        
        base.LateLoadPopup();
    }

    public override void DestroyPopup()
	{
		// Unsubscribes so the shared guild data stops calling a component whose popup is being
		// torn down.
		m_GuildData.MyGuildBuildingCompleteCallBack -= m_ContentsUI.UpdateUIData;

        base.DestroyPopup();
    }

    protected override void InitVariables()
    {
        base.InitVariables();
        
        m_PopupWidth = POPUP_WIDTH;
        m_PopupHeight = POPUP_HEIGHT;
    }

    public GuildBuildingData GuildBuildingData
    {
        get
        {
            return m_GuildBuildingData;
        }
        set
        {
            m_GuildBuildingData = value;
        }
    }

    protected override void FindGameObjects()
    {
        ///> Popup root
        m_PopupRootObj = Instantiate(Resources.Load("Prefabs/Popup/GuildShrineProfilePopup")) as GameObject;
        m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;

        m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;

        m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;

        base.FindGameObjects();
    }

    protected override void InitScripts()
    {
        m_ContentsUI = m_ContentsUIObj.AddComponent<GuildShrineProfilePopupContentsUI>();
        m_ContentsUI.m_GuildData = m_GuildData;
        m_ContentsUI.m_GuildCodeData = m_GuildCodeData;
        // Copies the current reference only. Assigning GuildBuildingData after this point changes
        // the popup's field but not the one the contents read.
        m_ContentsUI.m_GuildBuildingData = m_GuildBuildingData;
        m_ContentsUI.m_PopupWidth = m_PopupWidth;
        m_ContentsUI.m_PopupHeight = m_PopupHeight;
        // The contents use this panel's depth to layer the description panel above it.
        m_ContentsUI.m_PopupPanel = m_PopupPanel;

        base.InitScripts();
    }

    protected override void SetCommonFrameUIData()
    {
        // The title comes from the generic building-profile popup type, not a shrine-specific one.
        m_CommonFrameUI.Title = GL.Inst.LocalStringMgr.GetPopupTitle(GLEnum.PopupType.BuildingProfilePopup);
    }
}
