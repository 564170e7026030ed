using UnityEngine;

/// <summary>
/// Hero card of the hero collection: the hero's portrait, name and stars with its collected level
/// (the level of the m_HeroUnitData given); a click opens the hero's profile popup.
/// </summary>
[AddComponentMenu("Project/Popup/Common/PopupCommonCollectionHeroProfileUI")]
public class PopupCommonCollectionHeroProfileUI : PopupCommonHeroProfileUI
{
	protected override void SetUIData()
	{
		if (m_HeroUnitData != null)
			m_HeroLevel = m_HeroUnitData.Level;
		if (m_ProfileClickCallBack == null)
			m_ProfileClickCallBack = ShowProfilePopup;

		base.SetUIData();
	}
}
