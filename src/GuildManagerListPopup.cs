

/*
 * Builds the popup that lists guild management actions for one action type and keeps that list
 * current. The opener sets the four public fields. FindGameObjects then loads the prefab and
 * locates the contents node. InitScripts attaches a GuildManagerListPopupContentsUI and copies
 * those fields into it. The contents UI's UpdateUIData stays subscribed to the guild's update
 * callback from LateLoadPopup until DestroyPopup.
 */
using UnityEngine;


public class GuildManagerListPopup : MainFramePopupBase
{
	/// <summary>
	/// InitScripts copies these four fields into the contents UI, so they must be set before it
	/// runs. GuildMngItemUI sets them right after ShowPopup returns.
	/// </summary>
	public GLEnum.GuildActionType m_GuildActionType;
	public UserInfoData m_UserInfoData;
	public GuildData m_GuildData;
	public GuildData.GuildCodeData m_GuildCodeData;

	//================================================================================
	// Popup Life Cycle
	//================================================================================
	public override void LoadPopup() {
		base.LoadPopup();
	}

	public override void LateLoadPopup() {
		// Hooks guild-data changes to the contents UI so the list refreshes when the player's
		// guild data updates.
		m_GuildData.MyGuildDataUpdateCallBack += m_ContentsUI.UpdateUIData;
		base.LateLoadPopup();
	}

	public override void DestroyPopup() {
		// Removes the handler added in LateLoadPopup, so the guild data stops calling into a
		// contents UI that is being torn down.
		m_GuildData.MyGuildDataUpdateCallBack -= m_ContentsUI.UpdateUIData;
		base.DestroyPopup();
	}

	//================================================================================
	// UI Control
	//================================================================================
	protected GameObject m_ContentsUIObj;
	protected GuildManagerListPopupContentsUI m_ContentsUI;

	protected override void FindGameObjects() {
		// The popup instance is created from a Resources prefab and parented under the shared game
		// UI root. The lookups below depend on that prefab's child names.
		m_PopupRootObj = GameObject.Instantiate(Resources.Load("Prefabs/Popup/GuildManagerListPopup")) as GameObject;
		m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;
		m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;
		m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;

		base.FindGameObjects();
	}

	protected override void InitScripts() {
		// The contents component is added at runtime rather than taken from the prefab, then given
		// a back reference to this popup and its panel.
		m_ContentsUI = m_ContentsUIObj.AddComponent<GuildManagerListPopupContentsUI>();
		m_ContentsUI.m_GuildManagerListPopup = this;
		m_ContentsUI.m_GuildManagerListPopupPanel = m_PopupPanel;
		m_ContentsUI.m_UserInfoData = m_UserInfoData;
		m_ContentsUI.m_GuildCodeData = m_GuildCodeData;
		m_ContentsUI.m_GuildData = m_GuildData;
		m_ContentsUI.m_GuildActionType = m_GuildActionType;
		base.InitScripts();
	}

	protected override void SetCommonFrameUIData()
	{
		// The action type's integer value picks the tab title and the tip text, so different
		// action types reuse the same popup with different wording.
		m_CommonFrameUI.Title = GL.Inst.LocalStringMgr.GetPopupTabTitle(GLEnum.PopupType.GuildManagerListPopup, (int)m_GuildActionType);

		m_CommonFrameUI.Tip = GL.Inst.LocalStringMgr.GetPopupTipString(GLEnum.PopupType.GuildManagerListPopup, (int)m_GuildActionType);
	}
}
