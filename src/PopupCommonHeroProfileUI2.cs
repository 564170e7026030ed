using UnityEngine;

/// <summary>
/// The hero card of PopupCommonHeroProfileUI with a mark for new items on the hero, shown only when
/// m_IsShowNewItem is set.
/// </summary>
[AddComponentMenu("Project/Popup/Common/PopupCommonHeroProfileUI2")]
public class PopupCommonHeroProfileUI2 : PopupCommonHeroProfileUI
{
	public bool m_IsShowNewItem;

	protected override void SetUIData()
	{
		base.SetUIData();

		transform.Find("NewItemMarkSprite").gameObject.SetActive(m_IsShowNewItem);
	}
}
