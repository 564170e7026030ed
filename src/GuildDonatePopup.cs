/*
 * Opens the guild donation popup. The constructor caches the shared guild data, guild code data,
 * user info and the user's current territory. InitScripts passes these, with the public
 * m_MyGuildData, to a GuildDonatePopupContentsUI attached to the prefab's ContentsUI child.
 * Between LateLoadPopup and DestroyPopup, the contents UI's UpdateUIData is subscribed to the
 * guild data's MyGuildDataUpdateCallback.
 */
using UnityEngine;

public class GuildDonatePopup : ScalablePopupBase
{
    public GuildData.MyGuildData                m_MyGuildData;

    private GuildData                           m_GuildData;
    private GuildData.GuildCodeData             m_GuildCodeData;

    private UserInfoData                        m_UserInfoData;
    private TerritoryData                       m_TerritoryData;

    private GameObject                          m_ContentsUIObj;
    private GuildDonatePopupContentsUI          m_ContentsUI;

    public GuildDonatePopup()
    {
        m_GuildData                             = DM.Inst.GuildData;
        m_GuildCodeData                         = DM.Inst.GuildCodeData;

        m_UserInfoData                          = DM.Inst.UserInfoData;
        // The territory is read once here, at construction; this class does not refresh it later.
        m_TerritoryData                         = m_UserInfoData.CurrTerritoryData;
    }

    public override void LoadPopup()
    {
        base.LoadPopup();
    }

    public override void LateLoadPopup()
    {
        // This needs m_ContentsUI, which InitScripts creates. DestroyPopup removes the same
        // handler, so the guild data holds no reference to the destroyed UI.
        m_GuildData.MyGuildDataUpdateCallBack += m_ContentsUI.UpdateUIData;

        base.LateLoadPopup();
    }

    public override void DestroyPopup()
    {
        m_GuildData.MyGuildDataUpdateCallBack -= m_ContentsUI.UpdateUIData;

        base.DestroyPopup();
    }

    protected override void FindGameObjects()
    {
        m_PopupRootObj              = Instantiate(Resources.Load("Prefabs/Popup/GuildDonatePopup")) as GameObject;
        m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;

        m_PopupPanelObj             = m_PopupRootObj.transform.Find("PopupPanel").gameObject;
        m_ContentsUIObj             = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;

        base.FindGameObjects();
    }

    protected override void InitScripts()
    {
        m_ContentsUI = m_ContentsUIObj.AddComponent<GuildDonatePopupContentsUI>();
        m_ContentsUI.m_GuildDonatePopup         = this;
        m_ContentsUI.m_GuildDonatePopupPanel    = m_PopupPanel;

        m_ContentsUI.m_UserInfoData             = m_UserInfoData;
        m_ContentsUI.m_TerritoryData            = m_TerritoryData;

        m_ContentsUI.m_GuildData                = m_GuildData;
        m_ContentsUI.m_GuildCodeData            = m_GuildCodeData;

        // m_MyGuildData is public and is passed on at this point, so it must be set before
        // InitScripts runs.
        m_ContentsUI.m_MyGuildData              = m_MyGuildData;

        base. InitScripts();
    }
}
