using UnityEngine;

/// <summary>
/// Small hero card for list rows. Besides the plain profile popup it can open the profile popup
/// with the extra actions (ShowProfilePopupAppendAction).
/// </summary>
[AddComponentMenu("Project/Popup/Common/PopupCommonMiniHeroProfileUI")]
public class PopupCommonMiniHeroProfileUI : PopupCommonHeroProfileUI
{
	/// <summary>
	/// Opens the hero profile popup with its extra actions, which the popup reads when it loads.
	/// </summary>
	public void ShowProfilePopupAppendAction(TerritoryData territoryData, HeroUnitData heroUnitData)
	{
		HeroCardProfilePopup heroCardProfilePopup = GL.Inst.PopupMgr.ShowPopup<HeroCardProfilePopup>();
		heroCardProfilePopup.m_EnableAppendAction = true;
		heroCardProfilePopup.CurrentTerritoryData = territoryData;
		heroCardProfilePopup.SelectedHeroUnitData = heroUnitData;
	}
}
