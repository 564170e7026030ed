/*
 * Opens the guild quest list as a main-frame popup and keeps its contents UI in step with the
 * player's guild quest data. The guild is captured when the popup is constructed. InitScripts
 * attaches GuildQuestListPopupContentsUI and passes it the panel and guild data. The load and
 * destroy hooks add and remove the contents UI's handlers on the guild's two quest update
 * callbacks.
 */
using UnityEngine;

public class GuildQuestListPopup : MainFramePopupBase
{    
	GuildData.MyGuildData m_MyGuildData;
	GameObject m_ContentsUIObj;
	GuildQuestListPopupContentsUI m_ContentsUI;

    public GuildQuestListPopup()
	{
        m_MyGuildData = DM.Inst.GuildData.MyGuild;
	}
		
    //=============================================================
    // PopupBase
    //=============================================================
    public override void    LoadPopup()
    {
        base.LoadPopup();
    }
    public override void    LateLoadPopup()
    {
        base.LateLoadPopup();

        // Uses m_ContentsUI, so it relies on InitScripts having already created it; quest updates
        // and quest data updates go to separate handlers.
        m_MyGuildData.m_GuildData.MyGuildQuestUpdateCallBack += m_ContentsUI.UpdateGuildQuestUI;
		m_MyGuildData.m_GuildData.MyGuildQuestDataUpdateCallBack += m_ContentsUI.UpdateGuildQuestDataUI;
    }
    public override void    DestroyPopup()
    {
        base.DestroyPopup();

        // Removes the same two handlers so the guild data stops calling into this popup's contents
        // UI.
        m_MyGuildData.m_GuildData.MyGuildQuestUpdateCallBack -= m_ContentsUI.UpdateGuildQuestUI;
		m_MyGuildData.m_GuildData.MyGuildQuestDataUpdateCallBack -= m_ContentsUI.UpdateGuildQuestDataUI;
    }

    //=============================================================
    // MainFramePopupBase
    //=============================================================
    protected override void FindGameObjects()
    {
        m_PopupRootObj = Instantiate(Resources.Load("Prefabs/Popup/GuildQuestListPopup")) as GameObject;
        m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;

        m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;

        m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;

        base.FindGameObjects();
    }

    protected override void InitScripts()
    {
        m_ContentsUI = m_ContentsUIObj.AddComponent<GuildQuestListPopupContentsUI>();
        m_ContentsUI.m_GuildQuestListPopup = this;
        m_ContentsUI.m_PopupPanel = m_PopupPanel;
        m_ContentsUI.m_MyGuildData = m_MyGuildData;

        base.InitScripts();
    }

    protected override void SetCommonFrameUIData()
    {
        m_CommonFrameUI.Title = GL.Inst.LocalStringMgr.GetPopupTitle(GLEnum.PopupType.GuildQuestListPopup);
        // Index 0 picks the first tip string for this popup.
        m_CommonFrameUI.Tip = GL.Inst.LocalStringMgr.GetPopupTipString(GLEnum.PopupType.GuildQuestListPopup, 0);
    }
}
