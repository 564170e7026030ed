/*
 * Builds the guild diplomacy state popup. It loads the popup prefab under the game UI root and
 * finds the ContentsUI child. It then attaches a GuildDiplomacyStatePopupContentsUI to that child
 * and hands it this popup, the panel, the player's own guild data and the target guild ID.
 */
using UnityEngine;

public class GuildDiplomacyStatePopup : MainFramePopupBase
{
    public long m_GuildID;

    private GameObject                      m_ContentsUIObj;
    private GuildDiplomacyStatePopupContentsUI  m_ContentsUI;
    private GuildData.MyGuildData           m_MyGuildData;

    public GuildDiplomacyStatePopup()
    {
        // -1 means no guild was chosen. m_GuildID is public and is read when InitScripts runs, so
        // a caller can set another guild before then; left at -1, the contents UI picks the guild
        // itself.
        m_GuildID                       = -1L;

        m_MyGuildData                   = DM.Inst.GuildData.MyGuild;
    }

    public override void LoadPopup()
    {
        base.LoadPopup();
    }

    public override void LateLoadPopup()
    {
        base.LateLoadPopup();
    }

    public override void DestroyPopup()
    {
        base.DestroyPopup();
    }

    protected override void FindGameObjects()
    {
        m_PopupRootObj              = Instantiate(Resources.Load("Prefabs/Popup/GuildDiplomacyStatePopup")) as GameObject;
        m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;

        m_PopupPanelObj             = m_PopupRootObj.transform.Find("PopupPanel").gameObject;
        m_ContentsUIObj             = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;

        base.FindGameObjects();
    }

    protected override void InitScripts()
    {
        m_ContentsUI = m_ContentsUIObj.AddComponent<GuildDiplomacyStatePopupContentsUI>();
        m_ContentsUI.m_GuildDiplomacyStatePopup = this;
        m_ContentsUI.m_GuildDiplomacyStatePopupPanel = m_PopupPanel;
        m_ContentsUI.m_MyGuildData      = m_MyGuildData;
        m_ContentsUI.m_GuildID          = m_GuildID;

        base. InitScripts();
    }

    protected override void SetCommonFrameUIData()
    {
        m_CommonFrameUI.Title = GL.Inst.LocalStringMgr.GetPopupTitle(GLEnum.PopupType.GuildDiplomacyStatePopup);
        // Tip variant 1 is used only when no guild was chosen and the own guild is a slave guild;
        // every other combination uses variant 0.
        m_CommonFrameUI.Tip = GL.Inst.LocalStringMgr.GetPopupTipString(GLEnum.PopupType.GuildDiplomacyStatePopup, (m_GuildID == -1L && m_MyGuildData.IsSlaveGuild) ? 1 : 0);
    }
}
