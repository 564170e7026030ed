/*
 * Opens the guild view-restriction list popup: instantiates its prefab under the game UI root,
 * attaches a GuildBlockUserListPopupContentsUI to the contents node, and hands it this popup, the
 * popup panel and the guild data. Each override does its own work before calling the base
 * implementation, so the shared setup runs with these objects and fields already assigned.
 */
using UnityEngine;

//=============================================================================
// ギルド閲覧制限リスト用ポップアップ.
//=============================================================================
public class GuildBlockUserListPopup : MainFramePopupBase {
//=============================================================================
// 変数
//=============================================================================
	private GuildBlockUserListPopupContentsUI	m_ContentsUI		= null;
	private GameObject							m_ContentsUIObj		= null;
	private GuildData                           m_GuildData         = null;
    public GuildBlockUserListPopup()
    {
        // Read once when the popup object is constructed; InitScripts passes this reference to the
        // contents UI.
        m_GuildData = DM.Inst.GuildData;
    }
//=============================================================================
// ポップアップのロード
//=============================================================================
    public override void LoadPopup()
    {
		base.LoadPopup();
	}

//=============================================================================
// ポップアップのロード
//=============================================================================
    public override void LateLoadPopup()
    {
		base.LateLoadPopup();
	}

//=============================================================================
// ポップアップのアンロード
//=============================================================================
    public override void DestroyPopup()
    {
		base.DestroyPopup();
	}
	
//=============================================================================
// ゲームオブジェクトの取得
//=============================================================================
	protected override void FindGameObjects()
    {
		// Loaded from Resources by path, so moving or renaming the prefab breaks this lookup;
		// parenting under GameUIRootObj places it in the game UI.
		m_PopupRootObj = Object.Instantiate(Resources.Load("Prefabs/Popup/GuildBlockUserListPopup")) as GameObject;
		m_PopupRootObj.transform.parent	= GL.Inst.GameUIRootObj.transform;

		m_PopupPanelObj     = m_PopupRootObj.transform.Find("PopupPanel").gameObject;
		m_ContentsUIObj     = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;
		// The root and panel objects are assigned before the base lookup runs.
		base.FindGameObjects();
	}

//=============================================================================
// スクリプトの取得
//=============================================================================
	protected override void InitScripts() {
		// Fields are assigned in the same call as AddComponent, before Unity runs the new
		// component's Start.
		m_ContentsUI					= m_ContentsUIObj.AddComponent<GuildBlockUserListPopupContentsUI>();
		m_ContentsUI.m_GuildBlockUserListPopup			= this;
		m_ContentsUI.m_PopupPanel		= m_PopupPanel;
		m_ContentsUI.m_GuildData   	    = m_GuildData;
		base.InitScripts();
	}

//=============================================================================
// ポップアップのフレームUIにデータを設定する 
//=============================================================================
	protected override void SetCommonFrameUIData() {
		m_CommonFrameUI.Title		= GL.Inst.LocalStringMgr.GetPopupTitle(GLEnum.PopupType.GuildBlockUserListPopup);
		// Index 0 selects the first tip string for this popup type.
		m_CommonFrameUI.Tip			= GL.Inst.LocalStringMgr.GetPopupTipString(GLEnum.PopupType.GuildBlockUserListPopup, 0);
	}
}
