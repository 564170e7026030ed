/*
 * Builds the scrollable row list for one tab of the shop item popup and keeps its diamond counter
 * current. Start looks up the child widgets, sizes the item panel's clip region to the screen and
 * fills the counter label. After that, each assignment to ActiveTab destroys the old rows and
 * rebuilds them from shop data filtered for the tab, showing a no-items message when nothing is
 * left. Rows are clones of one hidden template stacked downward by the template's height, and each
 * gets a ShopItemListItemUI pointing back here so it can call RequestBuyItem.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("Project/Popup/ShopItemListPopup/ShopItemListPopupContentsUI")]
public class ShopItemListPopupContentsUI : MonoBehaviour
{
	/// <summary>
	/// Shop item ID to scroll to on the next list build; -1 means no search, and FocusToCurrentItem
	/// sets it back to -1 after one use.
	/// </summary>
	public int m_SearchShopItemID;

	public ShopItemListPopup m_ShopItemPopup;

	public UIPanel m_ShopItemPopupPanel;

	public TerritoryData m_TerritoryData;

	public ManageInfoData m_ManageInfoData;

	public UserInfoData m_UserInfoData;

	private const long COUNT_MAX_PAY = 9999L;

	private GameObject m_ScrollBarUIObj;

	private GameObject m_ItemPanelObj;

	private GameObject m_DiaCountLabelObj;

	private GameObject m_MessageUIObj;

	private GameObject m_MessageBGSpriteObj;

	private GameObject m_MessageLabelObj;

	private GameObject m_ItemSrcObj;

	private GameObject m_ItemBGSpriteObj;

	private UIPanel m_ItemPanel;

	private UIScrollView m_ItemDraggablePanel;

	private UILabel m_DiaCountLabel;

	private UISprite m_MessageBGSprite;

	private UILabel m_MessageLabel;

	private BoxCollider m_ItemBGBoxCollider;

	private List<ShopItemListItemUI> m_ItemUIList;

	/// <summary>
	/// Total height of the rows built by SetListItem (row height times row count);
	/// FocusToCurrentItem only scrolls when the clip region is shorter than this.
	/// </summary>
	private float m_MaxPanelHeight;

	/// <summary>
	/// Order matters: DoStretch and UpdateUIData use widgets that FindGameObjects looks up, and the
	/// row list created here must exist before ClearListItem or the builders run.
	/// </summary>
	private void Start()
	{
		this.m_ItemUIList = new List<ShopItemListItemUI>();
		this.FindGameObjects();
		this.InitScripts();
		this.DoStretch();
		this.UpdateUIData();
	}

	/// <summary>
	/// Write-only: every assignment clears the current rows, then rebuilds for the new tab. Buff,
	/// Special and Event share one builder, and any other value leaves the list empty with no
	/// message shown.
	/// </summary>
	public GLEnum.ShopItemTabType ActiveTab
	{
		set
		{
			this.ClearListItem();
			switch (value)
			{
			case GLEnum.ShopItemTabType.Cash:
				this.SetCashListItem();
				break;
			case GLEnum.ShopItemTabType.Buff:
			case GLEnum.ShopItemTabType.Special:
			case GLEnum.ShopItemTabType.Event:
				this.SetOtherListItem();
				break;
			}
		}
	}

	/// <summary>
	/// Refreshes the diamond count and asks each existing row to recompute its own state, without
	/// rebuilding the list.
	/// </summary>
	public void UpdateItemListItem()
	{
		this.UpdateUIData();
		foreach (ShopItemListItemUI shopItemListItemUI in this.m_ItemUIList)
		{
			shopItemListItemUI.UpdateItemUIState();
		}
	}

	/// <summary>
	/// The purchase goes to BuyItemManager, whose callback receives a tab type and switches the
	/// owning popup to it through MoveTab.
	/// </summary>
	public void RequestBuyItem(IShopItemData shopItemData)
	{
		BuyItemManager.Inst.RequestBuyItem(shopItemData, this.m_TerritoryData, delegate(GLEnum.ShopItemTabType tabType)
		{
			this.MoveTab(tabType);
		});
	}

	private void FindGameObjects()
	{
		this.m_ScrollBarUIObj = this.transform.Find("Anchor_TR/Offset/ScrollBarUI").gameObject;
		this.m_ItemPanelObj = this.transform.Find("Anchor_TL/Offset/ItemPanel").gameObject;
		this.m_DiaCountLabelObj = this.transform.Find("Anchor_TR/Offset/DiaCounterUI/LabelOffset/CountLabel").gameObject;
		this.m_MessageUIObj = this.transform.Find("Anchor_TM/Offset/MessageUI").gameObject;
		this.m_MessageBGSpriteObj = this.m_MessageUIObj.transform.Find("BGSprite").gameObject;
		this.m_MessageLabelObj = this.m_MessageUIObj.transform.Find("LabelOffset/MessageLabel").gameObject;
		// Clones the row template as a child of the item panel; it is deactivated below and serves
		// only as the Instantiate source in the builders.
		this.m_ItemSrcObj = GL.Inst.LoadShopItemUI(this.m_ItemPanelObj);
		this.m_ItemBGSpriteObj = this.m_ItemSrcObj.transform.Find("BGSprite").gameObject;
		this.m_ItemPanel = this.m_ItemPanelObj.GetComponent<UIPanel>();
		this.m_ItemDraggablePanel = this.m_ItemPanelObj.GetComponent<UIScrollView>();
		this.m_DiaCountLabel = this.m_DiaCountLabelObj.GetComponent<UILabel>();
		this.m_MessageBGSprite = this.m_MessageBGSpriteObj.GetComponent<UISprite>();
		this.m_MessageLabel = this.m_MessageLabelObj.GetComponent<UILabel>();
		this.m_ItemBGBoxCollider = this.m_ItemBGSpriteObj.GetComponent<BoxCollider>();
		// One depth above the popup panel, so the rows draw on top of it.
		this.m_ItemPanel.depth = this.m_ShopItemPopupPanel.depth + 1;
		this.m_ItemSrcObj.SetActive(false);
	}

	private void InitScripts()
	{
	}

	/// <summary>
	/// The clip width becomes the screen width minus 90, and its center moves to half that width so
	/// the left edge sits at the panel origin. On a 1280-wide screen, z becomes 1190 and x 595.
	/// Rows later read this width as m_StretchXWidth.
	/// </summary>
	private void DoStretch()
	{
		float x = GL.Inst.UICameraScreenSize.x;
		Vector4 baseClipRegion = this.m_ItemPanel.baseClipRegion;
		baseClipRegion.z = x - 90f;
		baseClipRegion.x = baseClipRegion.z / 2f;
		this.m_ItemPanel.baseClipRegion = baseClipRegion;
		GL.Inst.StretchUIWidget(this.m_MessageBGSprite, x - 60f);
		GL.Inst.StretchUIWidget(this.m_MessageLabel, x - 100f);
	}

	private void UpdateUIData()
	{
		// Formats the diamond count into the localized button string, with 9999 passed as the cap
		// to StringUtil.GetCountString.
		this.m_DiaCountLabel.text = string.Format(GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Diamond), StringUtil.GetCountString(9999L, this.m_UserInfoData.DiamondCount));
	}

	private void ClearListItem()
	{
		// Destroys the rows; the hidden template is inactive, so GL.DestroyChildren keeps it.
		GL.Inst.DestroyChildren(this.m_ItemPanelObj.transform);
		this.m_ItemUIList.Clear();
		this.m_ScrollBarUIObj.SetActive(false);
		this.m_ItemPanelObj.SetActive(false);
		this.m_MessageUIObj.SetActive(false);
	}

	private void SetCashListItem()
	{
		// Catalog items of the Cash category are placed first, and BuyItemManager's cash list is
		// appended below them, because each builder offsets new rows by the rows already present.
		// The category comes from the popup's ActiveTab, not from the value given to this
		// component's setter.
		this.SetListItem(DM.Inst.GetShopItemList(this.GetShopItemCategory(this.m_ShopItemPopup.ActiveTab)));
		this.SetCashListItem(BuyItemManager.Inst.GetShopItemCashList());
		if (this.m_ItemUIList.Count == 0)
		{
			this.ShowMessageUI();
		}
		// The cash check runs only when at least one row was built.
		if (this.m_ItemUIList.Count > 0)
		{
			BuyItemManager.Inst.CheckCashItem();
		}
	}

	private void SetOtherListItem()
	{
		this.SetListItem(DM.Inst.GetShopItemList(this.GetShopItemCategory(this.m_ShopItemPopup.ActiveTab)));
		if (this.m_ItemUIList.Count == 0)
		{
			this.ShowMessageUI();
		}
	}

	/// <summary>
	/// Returns without touching the panel on a null or empty list, so the caller's count check
	/// decides whether the message appears. Sort reorders the given list in place using
	/// ShopItemCashData's own ordering.
	/// </summary>
	private void SetCashListItem(List<ShopItemCashData> itemDataList)
	{
		if (itemDataList == null || itemDataList.Count == 0)
		{
			return;
		}
		itemDataList.Sort();
		this.m_ScrollBarUIObj.SetActive(true);
		this.m_ItemPanelObj.SetActive(true);
		GameObject gameObject = null;
		Vector3 localPosition = Vector3.zero;
		ShopItemListItemUI shopItemListItemUI = null;
		// Row pitch is the template background's Y scale times its collider height. With scale 1
		// and height 120, new row i = 2 after 2 existing rows sits 120 * 4 = 480 below the
		// template.
		float num = this.m_ItemBGSpriteObj.transform.localScale.y * this.m_ItemBGBoxCollider.size.y;
		int count = this.m_ItemUIList.Count;
		int i = 0;
		int count2 = itemDataList.Count;
		while (i < count2)
		{
			gameObject = UnityEngine.Object.Instantiate<GameObject>(this.m_ItemSrcObj);
			gameObject.transform.parent = this.m_ItemSrcObj.transform.parent;
			// The clone stays inactive until its row component's fields are filled, so Unity does
			// not run that component's Awake or Start before then.
			gameObject.SetActive(false);
			localPosition = this.m_ItemSrcObj.transform.localPosition;
			localPosition.y -= num * (float)(i + count);
			gameObject.transform.localPosition = localPosition;
			shopItemListItemUI = gameObject.AddComponent<ShopItemListItemUI>();
			shopItemListItemUI.m_ContentsUI = this;
			shopItemListItemUI.m_StretchXWidth = this.m_ItemPanel.baseClipRegion.z;
			shopItemListItemUI.m_TerritoryData = this.m_TerritoryData;
			shopItemListItemUI.m_UserInfoData = this.m_TerritoryData.UserInfoData;
			shopItemListItemUI.m_ShopItemData = itemDataList[i];
			shopItemListItemUI.m_ManageInfoData = this.m_ManageInfoData;
			this.m_ItemUIList.Add(shopItemListItemUI);
			gameObject.SetActive(true);
			i++;
		}
		// Scrolls the panel back to its start after the rows change.
		this.m_ItemDraggablePanel.ResetPosition();
	}

	/// <summary>
	/// Keeps an item only if the territory does not hide its ID, and it either has no show
	/// condition (-1) or IsHideItem returns true for its condition ID. Buff and Special both load
	/// the Period category, so duration splits them: Buff drops items with DurationTime 0, and
	/// Special drops items with a positive duration.
	/// </summary>
	private void SetListItem(List<ShopItemData> itemDataListOri)
	{
		List<ShopItemData> list = new List<ShopItemData>();
		foreach (ShopItemData item in itemDataListOri)
		{
			if (!this.m_TerritoryData.IsHideItem(item.ID))
			{
				if (item.ShowConditionID == -1 || this.m_TerritoryData.IsHideItem(item.ShowConditionID))
				{
					if (this.m_ShopItemPopup.ActiveTab == GLEnum.ShopItemTabType.Buff && item.DurationTime == 0L)
					{
						continue;
					}
					if (this.m_ShopItemPopup.ActiveTab == GLEnum.ShopItemTabType.Special && item.DurationTime > 0L)
					{
						continue;
					}
					list.Add(item);
				}
			}
		}
		if (list == null || list.Count <= 0)
		{
			return;
		}
		// Sorted before the rows are built, so row positions match the indexes used by the search
		// below.
		list.Sort();
		this.m_ScrollBarUIObj.SetActive(true);
		this.m_ItemPanelObj.SetActive(true);
		GameObject gameObject = null;
		Vector3 localPosition = Vector3.zero;
		ShopItemListItemUI shopItemListItemUI = null;
		float num = this.m_ItemBGSpriteObj.transform.localScale.y * this.m_ItemBGBoxCollider.size.y;
		int count = this.m_ItemUIList.Count;
		int i = 0;
		int count2 = list.Count;
		while (i < count2)
		{
			gameObject = UnityEngine.Object.Instantiate<GameObject>(this.m_ItemSrcObj);
			gameObject.transform.parent = this.m_ItemSrcObj.transform.parent;
			gameObject.SetActive(false);
			localPosition = this.m_ItemSrcObj.transform.localPosition;
			localPosition.y -= num * (float)(i + count);
			gameObject.transform.localPosition = localPosition;
			shopItemListItemUI = gameObject.AddComponent<ShopItemListItemUI>();
			shopItemListItemUI.m_ContentsUI = this;
			shopItemListItemUI.m_StretchXWidth = this.m_ItemPanel.baseClipRegion.z;
			shopItemListItemUI.m_TerritoryData = this.m_TerritoryData;
			shopItemListItemUI.m_UserInfoData = this.m_TerritoryData.UserInfoData;
			shopItemListItemUI.m_ShopItemData = list[i];
			shopItemListItemUI.m_ManageInfoData = this.m_ManageInfoData;
			this.m_ItemUIList.Add(shopItemListItemUI);
			gameObject.SetActive(true);
			i++;
		}
		this.m_ItemDraggablePanel.ResetPosition();
		// Finds the position of the searched ID in the sorted list. If the ID is not there, the
		// index stays 0 and the panel focuses the first row.
		if (this.m_SearchShopItemID != -1)
		{
			int num2 = 0;
			int num3 = 0;
			using (List<ShopItemData>.Enumerator enumerator2 = list.GetEnumerator())
			{
				while (enumerator2.MoveNext())
				{
					ShopItemData shopItemData = enumerator2.Current;
					if (shopItemData.ID == this.m_SearchShopItemID)
					{
						num2 = num3;
						break;
					}
					num3++;
				}
			}
			this.m_MaxPanelHeight = num * (float)list.Count;
			base.StartCoroutine(this.FocusToCurrentItem(num, num2));
		}
	}

	/// <summary>
	/// Waits one frame after the rows are built, then measures the panel's widget bounds. The
	/// target is the row's top plus half the difference between row height and clip height, which
	/// centers the row. For example, height 100, index 5 and a 400-high clip give 500 + (100 - 400)
	/// / 2 = 350. The value is clamped between 0 and bounds height minus clip height so the view
	/// cannot scroll past either end.
	/// </summary>
	private IEnumerator FocusToCurrentItem(float itemHeight, int itemIndex)
	{
		yield return null;
		Vector4 panelClipRange = this.m_ItemPanel.baseClipRegion;
		Vector3 panelBoundsSize = NGUIMath.CalculateAbsoluteWidgetBounds(this.m_ItemPanelObj.transform).size;
		float itemPosition = itemHeight * (float)itemIndex;
		float centerOffset = (itemHeight - panelClipRange.w) / 2f;
		itemPosition += centerOffset;
		itemPosition = Mathf.Clamp(itemPosition, 0f, panelBoundsSize.y - panelClipRange.w);
		// A list that fits inside the clip region needs no scrolling.
		if (panelClipRange.w < this.m_MaxPanelHeight)
		{
			this.m_ItemDraggablePanel.MoveRelative(new Vector3(0f, itemPosition, 0f));
		}
		// Cleared whether or not a move happened, so later rebuilds do not refocus.
		this.m_SearchShopItemID = -1;
		yield break;
	}

	private void ShowMessageUI()
	{
		this.m_MessageLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.NoInfoShopItemMessage);
		this.m_MessageUIObj.SetActive(true);
	}

	/// <summary>
	/// Buff and Special both map to Period; unlisted tabs return None.
	/// </summary>
	private GLEnum.ShopItemCategory GetShopItemCategory(GLEnum.ShopItemTabType tabType)
	{
		GLEnum.ShopItemCategory result = GLEnum.ShopItemCategory.None;
		switch (tabType)
		{
		case GLEnum.ShopItemTabType.Cash:
			result = GLEnum.ShopItemCategory.Cash;
			break;
		case GLEnum.ShopItemTabType.Buff:
		case GLEnum.ShopItemTabType.Special:
			result = GLEnum.ShopItemCategory.Period;
			break;
		case GLEnum.ShopItemTabType.Event:
			result = GLEnum.ShopItemCategory.Event;
			break;
		}
		return result;
	}

	private void MoveTab(GLEnum.ShopItemTabType tabType)
	{
		this.m_ShopItemPopup.ActiveTab = tabType;
	}
}
