using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The injured heroes of a territory, then its healings under way, one TempleHealingItemUI row each
/// (heal, or finish at once with diamonds); a message when there is none. The list follows the
/// territory's hero and healing data.
/// </summary>
[AddComponentMenu("Project/Popup/HeroHealingPopup/HeroHealingPopupContentsUI")]
public class HeroHealingPopupContentsUI : RecyclerView
{
	public HeroHealingPopup m_HealingPopup;
	public UIPanel m_HealingPopupPanel;
	public TerritoryData m_TerritoryData;

	private GameObject m_ScrollBarUIObj;
	private GameObject m_ItemPanelObj;
	private GameObject m_MessageUIObj;
	private GameObject m_HealingItemSrcObj;

	private UIPanel m_ItemPanel;
	private UILabel m_MessageLabel;
	private BoxCollider m_HealingItemBGBoxCollider;

	private bool m_IsStarted = false;
	private bool m_IsHealingLoad = false;

	void Start()
	{
		m_ScrollBarUIObj = transform.Find("Anchor_TR/Offset/ScrollBarUI").gameObject;
		m_ItemPanelObj = transform.Find("Anchor_TL/Offset/ItemPanel").gameObject;
		m_MessageUIObj = transform.Find("Anchor_TM/Offset/MessageUI").gameObject;
		m_HealingItemSrcObj = m_ItemPanelObj.transform.Find("HealingItemUI").gameObject;

		m_ItemPanel = m_ItemPanelObj.GetComponent<UIPanel>();
		m_MessageLabel = m_MessageUIObj.transform.Find("LabelOffset/MessageLabel").GetComponent<UILabel>();
		m_HealingItemBGBoxCollider = m_HealingItemSrcObj.transform.Find("BGSprite").GetComponent<BoxCollider>();

		// The list draws over the popup panel; the row template is only cloned.
		m_ItemPanel.depth = m_HealingPopupPanel.depth + 1;
		m_HealingItemSrcObj.SetActive(false);

		m_IsStarted = true;
		ResetHealingListItem();
	}

	public GLEnum.HeroHealingType ActiveTab
	{
		set
		{
			m_IsHealingLoad = false;
			ResetHealingListItem();
		}
	}

	/// <summary>
	/// Rebuilds the rows from the territory's injured heroes and healings.
	/// </summary>
	public void ResetHealingListItem()
	{
		if (m_IsStarted == false || m_HealingPopup.ActiveTab != GLEnum.HeroHealingType.HeroHealing)
			return;

		List<TempleHealingItemUI.HeroHealingData> srcList = TempleHealingItemUI.HeroHealingData.GetHealingList(m_TerritoryData);

		if (m_IsHealingLoad == false)
		{
			m_IsHealingLoad = true;
			SetRecyclerView<TempleHealingItemUI.HeroHealingData, TempleHealingItemUI>(
				m_ItemPanelObj,
				m_HealingItemSrcObj,
				m_ItemPanel.baseClipRegion.w,
				m_HealingItemBGBoxCollider.size.y,
				srcList);
		}
		else
		{
			UpdateRecyclerView<TempleHealingItemUI.HeroHealingData, TempleHealingItemUI>(srcList, true);
		}
	}

	protected override void SetViewUIData<T, U>(U itemUIObj, T itemDataObj)
	{
		TempleHealingItemUI healingItem = itemUIObj as TempleHealingItemUI;
		healingItem.m_StretchXWidth = m_ItemPanel.baseClipRegion.z;
		healingItem.m_TerritoryData = m_TerritoryData;
		healingItem.m_HeroHealingData = itemDataObj as TempleHealingItemUI.HeroHealingData;
	}

	protected override void ShowEmptyMessageUI(bool isEmpty)
	{
		m_MessageLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.NoInfoHealingHeroMessage);
		m_MessageUIObj.SetActive(isEmpty);
		m_ScrollBarUIObj.SetActive(!isEmpty);
	}
}
