using UnityEngine;

/// <summary>
/// Asks how many of a stacked hero item to move to another store (m_TargetItemStoreType, slot
/// m_SlotID) or, on the Delete tab, to delete. The opener sets the fields right after ShowPopup.
/// </summary>
public class HeroItemMovePopup : ScalablePopupBase
{
	public ITerritoryHeroItemData		m_TerritoryHeroItemData;
	public HeroItemData					m_HeroItemData;
	public TerritoryHeroData			m_TerritoryHeroData;
	public GLEnum.ItemStoreType			m_TargetItemStoreType;
	public int							m_SlotID = -1;
	public GLEnum.HeroItemMovePopupType	m_ActivatedTab = GLEnum.HeroItemMovePopupType.Move;

	private GameObject					m_ContentsUIObj;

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
		m_PopupRootObj = Instantiate(Resources.Load("Prefabs/Popup/HeroItemMovePopup")) as GameObject;
		m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;

		m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;
		m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;

		base.FindGameObjects();
	}
}
