using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Recycled list of the hero collections (ManageInfo steps, one row per collection type: its
/// first step not yet collected, or its last step flagged Complete). The HeroLevel tab shows the
/// collections still in progress, the Collect tab the completed ones. A claimed reward shows the
/// collection's result popup and rebuilds the list.
/// </summary>
[AddComponentMenu("Project/Popup/CollectionPopup/CollectionPopupContentsUI")]
public class CollectionPopupContentsUI : RecyclerView
{
	public CollectionPopup			m_CollectionPopup = null;
	public UIPanel					m_CollectionPopupPanel = null;

	GameObject						m_ItemPanelObj = null;
	GameObject						m_CollectionItemSrcObj = null;
	GameObject						m_CollectionItemBGSpriteObj = null;

	UIPanel							m_ItemPanel = null;
	BoxCollider						m_CollectionItemBGBoxCollider = null;

//-----------------------------------------
	void Start()
	{
		FindGameObjects();
		DoStretch();
	}

	public GLEnum.CollectionType ActiveTab
	{
		set
		{
			SetCollectionListItem(value);
		}
	}

	/// <summary>
	/// Rebuilds the rows of the active tab from the current collection data.
	/// </summary>
	public void ResetCollectionItemList()
	{
		SetCollectionListItem(m_CollectionPopup.ActiveTab);
	}

//-----------------------------------------
	void FindGameObjects()
	{
		m_ItemPanelObj = transform.Find("Anchor_TL/Offset/ItemPanel").gameObject;
		m_CollectionItemSrcObj = m_ItemPanelObj.transform.Find("CollectionItemUI").gameObject;
		m_CollectionItemBGSpriteObj = m_CollectionItemSrcObj.transform.Find("BGSprite").gameObject;

		m_ItemPanel = m_ItemPanelObj.GetComponent<UIPanel>();
		m_CollectionItemBGBoxCollider = m_CollectionItemBGSpriteObj.GetComponent<BoxCollider>();

		// Keeps the item panel drawn above the popup's own panel.
		m_ItemPanel.depth = m_CollectionPopupPanel.depth + 1;

		// The source row is the recycler view's template and stays hidden.
		m_CollectionItemSrcObj.SetActive(false);
	}

	void DoStretch()
	{
		float xScreenSize = GL.Inst.UICameraScreenSize.x;

		Vector4 panelClipRange = m_ItemPanel.baseClipRegion;
		// Clip width is the screen width minus 90, centred by setting x to half of it.
		panelClipRange.z = xScreenSize - 90;
		panelClipRange.x = panelClipRange.z / 2;
		m_ItemPanel.baseClipRegion = panelClipRange;
	}

//-----------------------------------------
	void SetCollectionListItem(GLEnum.CollectionType tabType)
	{
		bool isCompleteTab = (tabType == GLEnum.CollectionType.Collect);

		List<HeroCollectionData> viewItemDataList = new List<HeroCollectionData>();
		foreach(HeroCollectionData data in DM.Inst.ManageData.GetHeroCollectionDataList())
		{
			if(data.Complete == isCompleteTab)
			{
				viewItemDataList.Add(data);
			}
		}

		// The rows are always built anew: CollectionItemUI.UpdateItemUI destroys its own hero
		// template, so a row is never rebound to another collection here.
		SetRecyclerView<HeroCollectionData, CollectionItemUI>(m_ItemPanelObj, m_CollectionItemSrcObj, m_ItemPanel.baseClipRegion.w, m_CollectionItemBGBoxCollider.size.y, viewItemDataList);
	}

//-----------------------------------------
	protected override void SetViewUIData<T, U>(U itemUIObj, T itemDataObj)
	{
		CollectionItemUI uiObj = itemUIObj as CollectionItemUI;

		uiObj.m_StretchXWidth = m_ItemPanel.baseClipRegion.z;
		uiObj.m_HeroCollectionData = itemDataObj as HeroCollectionData;
		uiObj.m_ParentPanel = m_ItemPanel;
		uiObj.m_ListResetCallBack = delegate()
		{
			OnCollectionRewarded(uiObj.m_HeroCollectionData);
		};
	}

//-----------------------------------------
	void OnCollectionRewarded(HeroCollectionData collectionData)
	{
		CollectionResultPopup popup = GL.Inst.PopupMgr.ShowPopup<CollectionResultPopup>();
		popup.m_HeroCollectionData = collectionData;

		ResetCollectionItemList();
	}
}
