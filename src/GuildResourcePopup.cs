using UnityEngine;

/// <summary>
/// Guild resource popup: the player's guild diamonds and resources, with a donate button. The
/// counts are redrawn whenever the held guild data is updated.
/// </summary>
public class GuildResourcePopup : ScalablePopupBase
{
	private GuildData						m_GuildData;
	private GuildData.GuildCodeData			m_GuildCodeData;

	private GameObject						m_ContentsUIObj;
	private GuildResourcePopupContentsUI	m_ContentsUI;

	public GuildResourcePopup()
	{
		m_GuildData = DM.Inst.GuildData;
		m_GuildCodeData = DM.Inst.GuildCodeData;
	}

	public override void LateLoadPopup()
	{
		// Removed again in DestroyPopup so the shared guild data does not call a destroyed UI.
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
		m_PopupRootObj = Instantiate(Resources.Load("Prefabs/Popup/GuildResourcePopup")) as GameObject;
		m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;

		m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;
		m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;

		base.FindGameObjects();
	}

	protected override void InitScripts()
	{
		m_ContentsUI = m_ContentsUIObj.AddComponent<GuildResourcePopupContentsUI>();
		m_ContentsUI.m_GuildResourcePopup = this;
		m_ContentsUI.m_GuildCodeData = m_GuildCodeData;
		m_ContentsUI.m_MyGuildData = m_GuildData.MyGuild;

		base.InitScripts();
	}
}
