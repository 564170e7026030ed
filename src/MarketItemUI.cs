/*
 * Builds one row of the market popup for trading resources. The row shows the items in
 * m_ShopItemDataList as clickable tiles, lets the player collect clicked items into a pending
 * basket, shows the summed pay and receive counts, and sends the basket to the server once the
 * player confirms. Awake runs four steps in order: it finds the child objects, wires the two
 * buttons, sizes the layout to the UI camera width, then fills the labels and tiles. Tile clicks,
 * the count reset and the buy flow all share m_BuyingShopItemDataList, and each change to it is
 * followed by SetUpdateUIData so the two count labels stay in step.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("Project/Popup/MarketInfoPopup/MarketItemUI")]
public class MarketItemUI : MonoBehaviour
{
	#region const

	/// <summary>
	/// Cap passed to StringUtil.GetCountString with each summed count when the two count labels are
	/// drawn.
	/// </summary>
	const long COUNT_MAX = 99999999;
	/// <summary>
	/// Width gap between the background sprite and its shadow; the front sprite is stretched this
	/// much narrower than the shadow.
	/// </summary>
	const float SHADOW_OFFSET = 8f;

	#endregion

	#region UIPanel

	/// <summary>
	/// Panel of the enclosing popup. It must be assigned before Awake, because the item scroll
	/// panel's depth is set one above it.
	/// </summary>
	public UIPanel m_PopupPanel;

	#endregion

	#region Data

	/// <summary>
	/// Decides the title and icons in SetUIData. True means gold is spent to get the item type of
	/// the first entry; false means the first entry's pay type is traded away.
	/// </summary>
	public bool m_IsBuyResource;
	/// <summary>
	/// Supplies the player's current resource amounts read by GetTerritoryResoruceCount; it must be
	/// set before any tile or basket check runs.
	/// </summary>
	public TerritoryData m_TerritoryData;

	/// <summary>
	/// Items offered in this row, assigned before Awake. SetUIData accepts a null or empty list,
	/// but SetResourceItemList and FindMaxResourceItem loop over it directly, so it must at least
	/// be non-null.
	/// </summary>
	public List<ShopItemData> m_ShopItemDataList;

	#endregion


	#region Variable

	/// <summary>
	/// Receives SetBuyed after a successful purchase; it may be left null.
	/// </summary>
	public MarketInfoPopupContentsUI m_MarketInfoPopupContentsUI;

	#endregion


	#region GameObject

	private GameObject m_BGSpriteObj = null;
	private GameObject m_ShadowBGSpriteObj = null;

	private GameObject m_ItemTitleUIObj = null;
	private GameObject m_ItemTitleLabelObj = null;


	private GameObject m_ItemCountUIObj = null;
	private GameObject m_CountBGSpriteObj = null;
	private GameObject m_IconFromSpriteObj = null;
	private GameObject m_IconToSpriteObj = null;

	private GameObject m_CountFromLabelObj = null;
	private GameObject m_CountToLabelObj = null;

	private GameObject m_ItemPanelUIObj = null;
	private GameObject m_ItemPanelBGSpriteObj = null;
	private GameObject m_ItemPanelObj = null;
	private GameObject m_ResItemSrcObj = null;
	private GameObject m_ResItemBGSpriteObj = null;

	private GameObject m_ButtonUIObj = null;
	private GameObject m_BuyBtnObj = null;
	private GameObject m_BuyBtnLabelObj = null;

	private GameObject m_MessageUIObj = null;
	private GameObject m_MessageLabelObj = null;

	#endregion



	#region Script

	private UISprite m_BGSprite = null;
	private UISprite m_ShadowBGSprite = null;

	private UILabel m_ItemTitleLabel = null;

	private UISprite m_IconFromSprite = null;
	private UISprite m_IconToSprite = null;

	private UILabel m_CountFromLabel = null;
	private UILabel m_CountToLabel = null;

	private UISprite m_ItemPanelBGSprite = null;
	private UIPanel m_ItemPanel = null;

	private UIScrollView m_ItemDraggablePanel = null;
	private BoxCollider m_ResItemBGBoxCollider = null;

	private UILabel m_BuyBtnLabel = null;

	private UILabel m_MessageLabel = null;

	#endregion


	/// <summary>
	/// Pending basket of clicked items. Duplicates are allowed, so clicking one tile twice adds its
	/// pay and item amounts twice.
	/// </summary>
	private List<ShopItemData> m_BuyingShopItemDataList = null;

	/// <summary>
	/// Resource names used in the confirmation text. Both start as gold, and SetUIData replaces one
	/// side.
	/// </summary>
	private string m_ResNameFrom;
	private string m_ResNameTo;

	#region Mono

	void Awake()
	{
		m_BuyingShopItemDataList = new List<ShopItemData>();

		m_ResNameFrom = string.Empty;
		m_ResNameTo = string.Empty;

		// The order matters: the lookups fill every reference the later steps use, and SetUIData
		// ends by building the tiles, which need the clip width that DoStretch has just set.
		FindGameObject();
		InitScripts();
		DoStretch();
		SetUIData();
	}

	#endregion


	#region Private

	/// <summary>
	/// Resolves children by fixed paths under this transform. Transform.Find returns null for a
	/// missing path, so reading .gameObject on it throws.
	/// </summary>
	private void FindGameObject()
	{
		m_BGSpriteObj = base.transform.Find("BGSprite").gameObject;
		m_ShadowBGSpriteObj = base.transform.Find("ShadowBGSprite").gameObject;
		
		m_ItemTitleUIObj = base.transform.Find("ItemTitleUI").gameObject;
		m_ItemTitleLabelObj = m_ItemTitleUIObj.transform.Find("LabelOffset/TitleLabel").gameObject;

		m_ItemCountUIObj = base.transform.Find("ItemCountUI").gameObject;
		m_CountBGSpriteObj = m_ItemCountUIObj.transform.Find("BGSprite").gameObject;
		m_IconFromSpriteObj = m_ItemCountUIObj.transform.Find("IconFromSprite").gameObject;
		m_IconToSpriteObj = m_ItemCountUIObj.transform.Find("IconToSprite").gameObject;

		m_CountFromLabelObj = m_ItemCountUIObj.transform.Find("LabelOffset/CountFromLabel").gameObject;
		m_CountToLabelObj = m_ItemCountUIObj.transform.Find("LabelOffset/CountToLabel").gameObject;

		m_ItemPanelUIObj = base.transform.Find("ItemPanelUI").gameObject;
		m_ItemPanelBGSpriteObj = m_ItemPanelUIObj.transform.Find("ItemPanelBGSprite").gameObject;
		m_ItemPanelObj = m_ItemPanelUIObj.transform.Find("ItemPanel").gameObject;
		m_ResItemSrcObj = m_ItemPanelObj.transform.Find("ResourceItemUI").gameObject;
		m_ResItemBGSpriteObj = m_ResItemSrcObj.transform.Find("BGSprite").gameObject;

		m_ButtonUIObj = base.transform.Find("ButtonUI").gameObject;
		m_BuyBtnObj = m_ButtonUIObj.transform.Find("Buy").gameObject;
		m_BuyBtnLabelObj = m_BuyBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;

		m_MessageUIObj = base.transform.Find("MessageUI").gameObject;
		m_MessageLabelObj = m_MessageUIObj.transform.Find("LabelOffset/MessageLabel").gameObject;

		m_BGSprite = m_BGSpriteObj.GetComponent<UISprite>();
		m_ShadowBGSprite = m_ShadowBGSpriteObj.GetComponent<UISprite>();

		m_ItemTitleLabel = m_ItemTitleLabelObj.GetComponent<UILabel>();

		m_IconFromSprite = m_IconFromSpriteObj.GetComponent<UISprite>();
		m_IconToSprite = m_IconToSpriteObj.GetComponent<UISprite>();

		m_CountFromLabel = m_CountFromLabelObj.GetComponent<UILabel>();
		m_CountToLabel = m_CountToLabelObj.GetComponent<UILabel>();

		m_ItemPanelBGSprite = m_ItemPanelBGSpriteObj.GetComponent<UISprite>();
		m_ItemPanel = m_ItemPanelObj.GetComponent<UIPanel>();
		m_ItemDraggablePanel = m_ItemPanelObj.GetComponent<UIScrollView>();
		m_ResItemBGBoxCollider = m_ResItemBGSpriteObj.GetComponent<BoxCollider>();

		m_BuyBtnLabel = m_BuyBtnLabelObj.GetComponent<UILabel>();

		m_MessageLabel = m_MessageLabelObj.GetComponent<UILabel>();

		// depth
		m_ItemPanel.depth = m_PopupPanel.depth + 1;

		// The ResourceItemUI child is only a template that SetResourceItemList clones, so it stays
		// hidden. The no-resource message stays hidden until the tile pass decides whether it is
		// needed.
		m_ResItemSrcObj.SetActive(false);
		m_MessageUIObj.SetActive(false);

	}

	private void InitScripts()
	{
		// Clicking the count background empties the basket; the buy button starts the confirm
		// flow.
		GL.Inst.InstallButtonMsg(m_CountBGSpriteObj, base.gameObject, "OnCountBGClick");
		GL.Inst.InstallButtonMsg(m_BuyBtnObj, base.gameObject, "OnBuyBtnClick");
	}

	/// <summary>
	/// Lays out the row for the current UI camera width. For a width of 1280, the scroll clip
	/// becomes 870 wide and centered at x 435, the button sits at x 1140 and the message label at x
	/// 610. The background becomes 1232 wide and its shadow 1240.
	/// </summary>
	private void DoStretch()
	{
		float width_stretch = GL.Inst.UICameraScreenSize.x;
		
		Vector4 clipRange = m_ItemPanel.baseClipRegion;
		clipRange.z = width_stretch - 410;
		// Centering the clip region at half its width keeps its left edge at the panel's local
		// origin, which is where the tiles start.
		clipRange.x = clipRange.z / 2f;
		m_ItemPanel.baseClipRegion = clipRange;

		// Button
		Vector3 localPos = m_ButtonUIObj.transform.localPosition;
		localPos.x = width_stretch - 140;
		m_ButtonUIObj.transform.localPosition = localPos;

		// Message
		localPos = m_MessageLabelObj.transform.localPosition;
		localPos.x = width_stretch / 2f - 30;
		m_MessageLabelObj.transform.localPosition = localPos;

		GL.Inst.StretchUIWidget(m_BGSprite, width_stretch - 40 - SHADOW_OFFSET, true);
		GL.Inst.StretchUIWidget(m_ShadowBGSprite, width_stretch - 40);

		GL.Inst.StretchUIWidget(m_ItemPanelBGSprite, width_stretch - 410);

		GL.Inst.StretchUIWidget(m_MessageLabel, width_stretch - 420);
	}

	private void SetUIData()
	{
		// init
		m_ItemTitleLabel.text = string.Empty;
		m_BuyBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Exchange);

		// Both icons and both names default to gold. Below, only the side opposite gold is
		// changed, and only from the first list entry.
		m_IconFromSprite.spriteName = GLEnum.ShopItemType.Gold.GetShopIconSpriteName();
		m_IconToSprite.spriteName = GLEnum.ShopItemType.Gold.GetShopIconSpriteName();

		m_ResNameFrom = StringUtil.GetShopItemResourceString(GLEnum.ShopItemType.Gold);
		m_ResNameTo = StringUtil.GetShopItemResourceString(GLEnum.ShopItemType.Gold);

		// resource
		m_MessageLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.BuyResourceLackResourceMessage);

		// data
		if (m_ShopItemDataList != null && m_ShopItemDataList.Count > 0)
		{		
			// Only entry 0 sets the title, icon and name, so the whole list is shown under that
			// entry's item type or pay type.
			if (m_IsBuyResource)
			{
				// gold로 구입
				m_IconToSprite.spriteName = m_ShopItemDataList[0].ItemType.GetShopIconSpriteName();
				m_ItemTitleLabel.text = string.Format("{0}{1}",
				                                      StringUtil.GetShopItemResourceString(m_ShopItemDataList[0].ItemType),
				                                      GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ResBuy));

				m_ResNameTo = StringUtil.GetShopItemResourceString(m_ShopItemDataList[0].ItemType);
			}
			else
			{
				// 바꿈 (ex.자원을 금으로 바꿈)
				m_IconFromSprite.spriteName = m_ShopItemDataList[0].PayType.GetShopPriceIconSpriteName();
				m_ItemTitleLabel.text = string.Format("{0}{1}",
				                                      StringUtil.GetShopItemResourceString(m_ShopItemDataList[0].PayType),
				                                      GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ResCell));

				m_ResNameFrom = StringUtil.GetShopItemResourceString(m_ShopItemDataList[0].PayType);
			}
		}

		// Counts are drawn first while the basket is still empty, so both labels start from zero
		// totals.
		SetUpdateUIData();
		SetResourceItemList();
	}

	private void SetUpdateUIData()
	{
		long payCount, itemCount;
		GetBuyingItemCount(out payCount, out itemCount);

		// The pay total goes to the left label and the item total to the right; the confirm text
		// later reads these label texts back.
		m_CountFromLabel.text = StringUtil.GetCountString(COUNT_MAX, payCount);
		m_CountToLabel.text = StringUtil.GetCountString(COUNT_MAX, itemCount);
	}

	/// <summary>
	/// Clones the hidden template once for each affordable item and places the clones in a row.
	/// Each clone's slot comes from its list index: with a 100 by 120 tile, the entry at index 2
	/// sits at x 250, y -65. An unaffordable entry leaves its slot empty. Clicks on a clone go to
	/// ShopItemProfileClickCallBack.
	/// </summary>
	private void SetResourceItemList()
	{
		GameObject profileObj = null;
		Vector3 tempPos = Vector3.zero;
		MarketResItemUI profileUI = null;

		// resource item pos
		float resItemBGXSize = m_ResItemBGSpriteObj.transform.localScale.x * m_ResItemBGBoxCollider.size.x;
		float resItemBGYSize = m_ResItemBGSpriteObj.transform.localScale.y * m_ResItemBGBoxCollider.size.y;

		// Tile size is the template background's scale times its collider size. Half a width moves
		// each clone's center in from the edge of its slot, and the extra 5 drops the row below
		// the top.
		float item_x_harf_offset = resItemBGXSize / 2f;
		float item_y_harf_offset = -resItemBGYSize / 2f - 5f;

		bool bResourceExist = false;

		for (int i = 0, count = m_ShopItemDataList.Count; i < count; i++)
		{
			ShopItemData shopItemData = m_ShopItemDataList[i];

			// An entry is skipped when its price is more than the territory holds of its pay type.
			if (shopItemData.PayCount > GetTerritoryResoruceCount(shopItemData.PayType))
				// count가 넘으면 더이상 표시하지 않음. ( leveup or granary upgrade 필요 )
				continue;

			bResourceExist = true;
			profileObj = (GameObject)Instantiate(m_ResItemSrcObj);
			profileObj.transform.parent = m_ResItemSrcObj.transform.parent;
			profileObj.SetActive(true);

			tempPos = Vector3.zero;
			tempPos.x = item_x_harf_offset + resItemBGXSize * i;
			tempPos.y = item_y_harf_offset;
			profileObj.transform.localPosition = tempPos;

			// script
			profileUI = profileObj.AddComponent<MarketResItemUI>();
			profileUI.m_ShopItemData = m_ShopItemDataList[i];
			profileUI.m_ShopItemProfileClickCallBack = ShopItemProfileClickCallBack;
		}

		// The lack-of-resource message shows only when no tile was created, which includes an
		// empty list.
		m_MessageUIObj.SetActive(!bResourceExist);		

		// Resetting the scroll view before FindMaxResourceItem gives the shift a known starting
		// position.
		m_ItemDraggablePanel.ResetPosition();

		FindMaxResourceItem();
	}

	/// <summary>
	/// Scrolls the row so its end is in view. It counts affordable entries from the front and stops
	/// at the first unaffordable one, then compares that many tile widths plus 10 to the clip
	/// width. With 10 such tiles 100 wide and an 870 clip, the content is 1010 wide and the panel
	/// moves by -140. If the content fits, nothing moves.
	/// </summary>
	private void FindMaxResourceItem()
	{
		int valIndex = 0;
		foreach(ShopItemData data in m_ShopItemDataList)
		{
			if (data.PayCount > GetTerritoryResoruceCount(data.PayType))
				break;
			
			valIndex++;
		}

		// resource item pos
		float resItemBGXSize = m_ResItemBGSpriteObj.transform.localScale.x * m_ResItemBGBoxCollider.size.x * valIndex + 10f;
		float resBGClip = m_ItemPanel.baseClipRegion.z;

		if (resItemBGXSize > resBGClip)
			m_ItemDraggablePanel.MoveRelative(new Vector3(resBGClip - resItemBGXSize , 0, 0));
	}
	
	/// <summary>
	/// Empties the basket and redraws the counts. It is used by the count-background click and
	/// after each server reply that passes the common check.
	/// </summary>
	private void ResetBuyingItemData()
	{
		m_BuyingShopItemDataList.Clear();

		SetUpdateUIData();
	}

	/// <summary>
	/// Sums the pay and item amounts over the basket as long; an empty basket gives zero for both.
	/// </summary>
	private void GetBuyingItemCount(out long payCount, out long itemCount)
	{
		payCount = 0;
		itemCount = 0;
		foreach(ShopItemData shopItemData in m_BuyingShopItemDataList)
		{
			payCount += (long)shopItemData.PayCount;
			itemCount += (long)shopItemData.ItemCount;
		}
	}

	/// <summary>
	/// Returns false for an empty basket. It also returns false when the summed price is more than
	/// the territory holds of the first entry's pay type, and then shows the lack-of-resource
	/// message. For example, with 500 food held, two clicks costing 300 each fail on the second
	/// add.
	/// </summary>
	private bool CheckBuyingItemCount()
	{
		if (m_BuyingShopItemDataList == null || m_BuyingShopItemDataList.Count <= 0)
			return false;

		long payCount, itemCount;
		GetBuyingItemCount(out payCount, out itemCount);

		// get
		long shopItemPayCount = GetTerritoryResoruceCount(m_BuyingShopItemDataList[0].PayType);

		if (shopItemPayCount < payCount)
		{
			// lack resource
			GL.Inst.ShowInstantMessage(GLEnum.MessageStringType.BuyResourceLackResourceMessage);
			
			return false;
		}

		return true;
	}

	/// <summary>
	/// Maps a pay type to the matching UI count on m_TerritoryData. Any pay type other than the
	/// four listed returns 0.
	/// </summary>
	private long GetTerritoryResoruceCount(GLEnum.ShopItemPayType PayType)
	{
		long ret = 0;
		
		switch (PayType)
		{
		case GLEnum.ShopItemPayType.Gold:
			ret = m_TerritoryData.UIGoldCount;
			break;
		case GLEnum.ShopItemPayType.Food:
			ret = m_TerritoryData.UIFoodCount;
			break;
		case GLEnum.ShopItemPayType.Wood:
			ret = m_TerritoryData.UIWoodCount;
			break;
		case GLEnum.ShopItemPayType.Iron:
			ret = m_TerritoryData.UIIronCount;
			break;
		}
		
		return ret;
	}

	/// <summary>
	/// Adds the clicked item on trial, then checks the new total; if the basket is now too costly,
	/// the item is taken back out. List.Remove drops the first equal entry, so the totals return to
	/// what they were before the click.
	/// </summary>
	private void ShopItemProfileClickCallBack(IShopItemData shopItemData)
	{
		// resource 체크
		m_BuyingShopItemDataList.Add(shopItemData as ShopItemData);

		if (!CheckBuyingItemCount())
			m_BuyingShopItemDataList.Remove(shopItemData as ShopItemData);
	
		// count 갱신
		SetUpdateUIData();
	}
		
	#endregion

	#region Callback
	
	void OnCountBGClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		ResetBuyingItemData();
	}

	/// <summary>
	/// Checks the basket again before asking, then shows a confirmation. Its text is formatted with
	/// the two resource names and the two count labels as currently shown.
	/// </summary>
	void OnBuyBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		if (!CheckBuyingItemCount())
			return;

		string title = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.BuyResourceConfirmTitle);
		string message = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.BuyResourceConfirmMessage);
		
		string msg = string.Format(message, m_ResNameFrom, m_CountFromLabel.text, m_ResNameTo, m_CountToLabel.text);
		
		GL.Inst.ShowConfirmPopup(title, msg, BuyItemConfirmCallBack);
	}

	/// <summary>
	/// The basket is checked once more here, so a cancel, or a basket that no longer fits, sends
	/// nothing. IDs are sent in basket order, and a duplicated entry sends its ID twice.
	/// </summary>
	void BuyItemConfirmCallBack(bool ok)
	{
		if (!ok || !CheckBuyingItemCount())
			return;

		List<int> shopItemIDList = new List<int>();
		foreach(ShopItemData shopItemData in m_BuyingShopItemDataList)
		{
			shopItemIDList.Add(shopItemData.ID);
		}

		GL.Inst.ShowLoadingPopup();
		GL.Inst.HttpNetMgr.BuyShopItemList(shopItemIDList, BuyShopItemListCallBack);
	}

	/// <summary>
	/// Runs only when the common reply check passes. The loading popup is hidden and the basket
	/// emptied before the result code picks what follows: 0 refreshes the parent contents and
	/// reports success, 1 alerts an invalid target, 2 alerts lack of resource, and any other code
	/// shows the generic alert.
	/// </summary>
	void BuyShopItemListCallBack(CommonCBData cbData)
	{
		if (GL.Inst.CheckNTCommonCBData(cbData))
		{
			GL.Inst.HideLoadingPopup();

			BuyShopItemListCBData buyShopItemListCBData = cbData as BuyShopItemListCBData;

			// reset
			ResetBuyingItemData();
			
			switch (buyShopItemListCBData.BuyItemResCode)
			{
			case 0:
				// update - territory data, shop item list
				if (m_MarketInfoPopupContentsUI != null)
					m_MarketInfoPopupContentsUI.SetBuyed();
				
				GL.Inst.ShowInstantMessage(GLEnum.MessageStringType.BuyResourceSucceedMessage);
				break;
				
			case 1:
				// invalid target	
				GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.InvalidTargetMessage, InvalidTargetAlertCallBack);
				break;

			case 2:
				// lack resource
				GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.BuyResourceLackResourceTitle, GLEnum.MessageStringType.BuyResourceLackResourceMessage);
				break;
				
			default:
				// no code
				GL.Inst.ShowNoResCodeAlertPopup();
				break;
			}
		}
	}

	/// <summary>
	/// Runs when the invalid-target alert closes, whatever its result. On a shrine territory it
	/// asks to switch to the player's primary territory; otherwise it does nothing.
	/// </summary>
	void InvalidTargetAlertCallBack(bool ok)
	{
		if (m_TerritoryData.IsShrine)
		{
			// go Primary Territory
			GL.Inst.RequestSetCurrentTerritory(m_TerritoryData.UserInfoData.PrimaryTerritoryID);
		}
		
	}


	#endregion
}
