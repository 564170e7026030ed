using UnityEngine;

/// <summary>
/// Hero card of the hero deployed in m_BuildingData's building (the lord for the castle and the
/// shrine). m_TerritoryData and m_BuildingData must be set before the object wakes; without a
/// deployed hero the card is hidden, and UpdateHeroData then UpdateUIData follow a change.
/// </summary>
[AddComponentMenu("Project/Popup/Common/PopupCommonBuildingHeroProfileUI")]
public class PopupCommonBuildingHeroProfileUI : PopupCommonHeroProfileUI
{
	public BuildingData m_BuildingData;

	public TerritoryHeroData HeroUnitData
	{
		get { return m_HeroUnitData as TerritoryHeroData; }
	}

	public bool IsHero()
	{
		return m_HeroUnitData != null;
	}

	/// <summary>
	/// Reads the building's deployed hero again; UpdateUIData shows it.
	/// </summary>
	public void UpdateHeroData()
	{
		m_HeroUnitData = (m_TerritoryData == null || m_BuildingData == null) ? null : m_TerritoryData.GetDeployLandHeroData(m_BuildingData.BuildingType);
		m_HeroLevel = (m_HeroUnitData == null) ? 0 : m_HeroUnitData.Level;
	}

	protected override void SetUIData()
	{
		if (m_HeroUnitData == null)
			UpdateHeroData();

		base.SetUIData();

		// A card hidden for want of a hero comes back once one is deployed.
		if (m_HeroUnitData != null)
			gameObject.SetActive(true);
	}
}
