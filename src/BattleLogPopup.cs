using UnityEngine;

/// <summary>
/// Full-screen battle log of one battle. Set m_BattleLogInfoData before the popup loads; its
/// contents draw the log and close the popup from their own close button.
/// </summary>
public class BattleLogPopup : ScalablePopupBase
{
	public BattleLogInfoData			m_BattleLogInfoData;

	private GameObject					m_ContentsUIObj;
	private BattleLogPopupContentsUI	m_ContentsUI;

	public BattleLogPopup()
	{
		m_BattleLogInfoData = null;
	}

	protected override void FindGameObjects()
	{
		m_PopupRootObj = Instantiate(Resources.Load("Prefabs/Popup/BattleLogPopup")) as GameObject;
		m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;

		m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;
		m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;

		base.FindGameObjects();
	}

	protected override void InitScripts()
	{
		m_ContentsUI = m_ContentsUIObj.AddComponent<BattleLogPopupContentsUI>();
		m_ContentsUI.m_BattleLogPopup = this;
		m_ContentsUI.m_BattleLogPanel = m_PopupPanel;
		m_ContentsUI.m_BattleLogInfoData = m_BattleLogInfoData;

		base.InitScripts();
	}

	/// <summary>
	/// The log covers the screen; only its close button closes it.
	/// </summary>
	protected override void OnBGClick()
	{
	}
}
