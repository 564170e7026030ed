using UnityEngine;

/// <summary>
/// Popup for moving an attribute (property) from one hero to another. The opener may set both
/// heroes and their property slots to resume a transfer that is under way.
/// </summary>
public class HeroAttrTransPopup : ScalablePopupBase
{
	public TerritoryHeroData	m_TargetHeroData = null;
	public int					m_TargetPropertySlotID = -1;
	public TerritoryHeroData	m_TransHeroData = null;
	public int					m_TransPropertySlotID = -1;

	private GameObject			m_ContentsUIObj;
	private HeroAttrTransPopupContentsUI m_ContentsUI;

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
		m_PopupRootObj = Instantiate(Resources.Load("Prefabs/Popup/HeroAttrTransPopup")) as GameObject;
		m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;

		m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;
		m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;

		base.FindGameObjects();
	}

	protected override void InitScripts()
	{
		m_ContentsUI = m_ContentsUIObj.AddComponent<HeroAttrTransPopupContentsUI>();
		m_ContentsUI.m_HeroAttrTransPopup = this;
		m_ContentsUI.m_PopupPanel = m_PopupPanel;
		m_ContentsUI.m_TerritoryData = DM.Inst.UserInfoData.CurrTerritoryData;
		m_ContentsUI.m_TargetHeroData = m_TargetHeroData;
		m_ContentsUI.m_TargetPropertySlotID = m_TargetPropertySlotID;
		m_ContentsUI.m_TransHeroData = m_TransHeroData;
		m_ContentsUI.m_TransPropertySlotID = m_TransPropertySlotID;

		base.InitScripts();
	}
}
