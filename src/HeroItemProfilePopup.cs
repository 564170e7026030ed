using UnityEngine;

/// <summary>
/// Popup that shows one item's profile with the buttons the opener allows (m_ItemButtonOption).
/// The public fields must be set before loading, because FindGameObjects copies them into the
/// contents UI; the contents follow the territory's item changes while it is open.
/// </summary>
public class HeroItemProfilePopup : ScalablePopupBase
{
	public ITerritoryHeroItemData m_TerritoryHeroItemData;
	public HeroItemData m_HeroItemData;
	public TerritoryHeroData m_TerritoryHeroData;
	public GLEnum.ItemButtonOption m_ItemButtonOption;

	private GameObject m_ContentsUIObj;

	private HeroItemProfilePopupContentsUI m_ContentsUI;

	private TerritoryData m_TerritoryData;

	public HeroItemProfilePopup()
	{
		m_TerritoryData = DM.Inst.UserInfoData.CurrTerritoryData;
		m_ItemButtonOption = GLEnum.ItemButtonOption.None;
	}

	public override void LoadPopup()
	{
		base.LoadPopup();
	}

	public override void LateLoadPopup()
	{
		// Removed in DestroyPopup, so the territory stops calling into the destroyed contents.
		m_TerritoryData.HeroItemDataUpdatedCallBack += m_ContentsUI.UpdateUIData;

		base.LateLoadPopup();
	}

	public override void DestroyPopup()
	{
		m_TerritoryData.HeroItemDataUpdatedCallBack -= m_ContentsUI.UpdateUIData;

		base.DestroyPopup();
	}

	protected override void FindGameObjects()
	{
		m_PopupRootObj = Instantiate(Resources.Load("Prefabs/Popup/HeroItemProfilePopup")) as GameObject;
		m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;
		m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;
		m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;

		m_ContentsUI = m_ContentsUIObj.AddComponent<HeroItemProfilePopupContentsUI>();
		m_ContentsUI.m_HeroItemProfilePopup = this;
		m_ContentsUI.m_TerritoryData = m_TerritoryData;
		m_ContentsUI.m_TerritoryHeroItemData = m_TerritoryHeroItemData;
		m_ContentsUI.m_HeroItemData = m_HeroItemData;
		m_ContentsUI.m_TerritoryHeroData = m_TerritoryHeroData;
		m_ContentsUI.m_ItemButtonOption = m_ItemButtonOption;

		base.FindGameObjects();
	}
}
