/*
 * Shows the buttons of one menu tab as a grid and lets the player reorder them by tapping two
 * items to swap them, then saves the order to config. Start finds the child widgets, wires the
 * Reset and OK buttons, sizes the panel to the screen and sets the labels; setting ActiveTab then
 * loads that tab's order and builds the grid. SetMenuListData fills m_MenuList from the saved
 * comma-separated order or from the tab's defaults, and SetMenuListUI clones one MenuMngItem per
 * entry. Each item's click flows back into MenuActiveCallBack, which swaps entries and rebuilds
 * the grid. CheckMenuChange writes the order back only when a swap happened and the player
 * confirms.
 */
using UnityEngine;
using static GLEnum;
using System;
using System.Collections.Generic;

public class GameMenuMngPopupContentsUI : MonoBehaviour
{
	public GameMenuMngPopup m_MenuMngPopup;
	public UIPanel m_MenuMngPopupPanel;
	
	public ConfigData m_ConfigData;
	
	private const float ITEM_WIDTH_BORDER = 10;
	
	private GameObject m_MenuUITitleObj;
	private GameObject m_MenuUITitleLabelObj;
	private GameObject m_MenuUIBGSrpiteObj;
	private GameObject m_MenuPanelObj;
	private GameObject m_MenuItemSrcObj;
	
	private GameObject m_ButtonUIObj;
	private GameObject m_ResetBtnObj;
	private GameObject m_ResetBtnLabelObj;
	private GameObject m_OKBtnObj;
	private GameObject m_OKBtnLabelObj;
	
	private UILabel m_MenuUITitleLabel;
	private UISprite m_MenuUIBGSrpite;
	private UIPanel m_MenuPanel;
	private BoxCollider m_MenuIteBoxCollider;
	
	private UILabel m_ResetBtnLabel;
	private UILabel m_OKBtnLabel;
	
	/// <summary>
	/// Order currently shown; its indices match each clone's m_Index, so the list and the grid must
	/// be rebuilt together.
	/// </summary>
	private List<MainButtonType> m_MenuList;
	private int m_ItemPerLine;
	
	/// <summary>
	/// Default buttons for the tab in display order; the hash is used to check that every entry of
	/// a saved order is a button this popup knows.
	/// </summary>
	private List<MainButtonType> m_MenuOriginalList;
	private HashSet<MainButtonType> m_MenuOriginalHash;
	
	/// <summary>
	/// Set by a swap and cleared by loading or saving; CheckMenuChange prompts only while it is
	/// true.
	/// </summary>
	private bool m_IsChange;
	/// <summary>
	/// Index of the item waiting for a partner in a swap, or -1 when none is selected.
	/// </summary>
	private int m_SelectIndex;
	
	/// <summary>
	/// The lists are created here, so ActiveTab must not be set before Start has run.
	/// </summary>
	void Start()
	{
		m_MenuList = new List<MainButtonType>();
		m_MenuOriginalList = new List<MainButtonType>();
		m_MenuOriginalHash = new HashSet<MainButtonType>();
		
		m_IsChange = false;
		m_SelectIndex = -1;
		m_ItemPerLine = 1;
		
		FindGameObjects();
		InitScripts();
		DoStretch();
		SetUIData();
	}
	
	/// <summary>
	/// Runs the save prompt if the order changed, then the callback; with no change the callback
	/// runs at once.
	/// </summary>
	public void CheckMenuHideCallBack(Action callBackAction)
	{
		CheckMenuChange(callBackAction);
	}
	
	public GameMenuMngPopupType ActiveTab
	{
		set
		{
			// Clearing the selection keeps an old index from swapping into the new tab's list;
			// loading also drops unsaved swaps by resetting m_IsChange.
			m_SelectIndex = -1;
			ClearMenuListUI();
			SetMenuListData(value);
			SetMenuListUI();
		}
	}
	void FindGameObjects()
	{
		m_MenuUITitleObj = transform.Find("Anchor_TL/Offset/MenuUI/Title").gameObject;
		m_MenuUITitleLabelObj = m_MenuUITitleObj.transform.Find("LabelOffset/TitleLabel").gameObject;
		m_MenuUIBGSrpiteObj = transform.Find("Anchor_TL/Offset/MenuUI/BGSprite").gameObject;
		m_MenuPanelObj = transform.Find("Anchor_TL/Offset/MenuUI/ItemPanel").gameObject;
		m_MenuItemSrcObj = transform.Find("Anchor_TL/Offset/MenuUI/ItemPanel/ItemSrc").gameObject;
		
		m_ButtonUIObj = transform.Find("Anchor_TL/Offset/ButtonUI").gameObject;
		m_ResetBtnObj = m_ButtonUIObj.transform.Find("ResetBtn").gameObject;
		m_ResetBtnLabelObj = m_ResetBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		m_OKBtnObj = m_ButtonUIObj.transform.Find("OKBtn").gameObject;
		m_OKBtnLabelObj = m_OKBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		
		m_MenuUITitleLabel = m_MenuUITitleLabelObj.GetComponent<UILabel>();
		m_MenuUIBGSrpite = m_MenuUIBGSrpiteObj.GetComponent<UISprite>();
		m_MenuIteBoxCollider = m_MenuItemSrcObj.GetComponent<BoxCollider>();
		m_MenuPanel = m_MenuPanelObj.GetComponent<UIPanel>();
		
		m_ResetBtnLabel = m_ResetBtnLabelObj.GetComponent<UILabel>();
		m_OKBtnLabel = m_OKBtnLabelObj.GetComponent<UILabel>();
		
		// One above the popup's panel, so the item grid draws on top of it.
		m_MenuPanel.depth = m_MenuMngPopupPanel.depth + 1;
		
		// The source item is only a template for Instantiate; each clone is activated on its own.
		m_MenuItemSrcObj.SetActive(false);
	}
	
	void InitScripts()
	{
		GL.Inst.InstallButtonMsg(m_ResetBtnObj, gameObject, "ResetBtnOnClick");
		GL.Inst.InstallButtonMsg(m_OKBtnObj, gameObject, "OKBtnOnClick");
	}
	
	void DoStretch()
	{
		float uiWidth = GL.Inst.UICameraScreenSize.x;
		
		// Clip width is the screen width less 70, centered at half that width so the clip starts
		// at the panel's origin; a width of 1280 gives a clip 1210 wide centered at 605.
		Vector4 values = m_MenuPanel.baseClipRegion;
		values.z = uiWidth - 70;
		values.x = values.z / 2;
		m_MenuPanel.baseClipRegion = values;
		
		// Items per row is the usable width divided by one item's width, truncated: for 1280 and a
		// 100-unit item at scale 1, (1280-70-10-10)/100 = 11.9 becomes 11. A screen narrower than
		// one item gives 0, and the modulo in SetMenuListUI would then throw
		// DivideByZeroException.
		m_ItemPerLine = (int)(Math.Truncate(uiWidth - 70 - ITEM_WIDTH_BORDER - 10) / (m_MenuIteBoxCollider.size.x * m_MenuItemSrcObj.transform.localScale.y));
		
		GL.Inst.StretchUIWidget(m_MenuUIBGSrpite, uiWidth - 40);
		
		// Centers the Reset/OK group horizontally.
		Vector3 btnPos = m_ButtonUIObj.transform.localPosition;
		btnPos.x = uiWidth * 0.5f;
		
		m_ButtonUIObj.transform.localPosition = btnPos;
	}
	
	void SetUIData()
	{
		m_MenuUITitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.GameMenuTitle);
		m_ResetBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.GameMenuReset);
		m_OKBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.GameMenuSave);
	}
	
	void SetMenuListData(GameMenuMngPopupType activeTab)
	{
		m_MenuList.Clear();
		m_MenuOriginalList.Clear();
		m_IsChange = false;
		
		List<MainButtonType> splitList = new List<MainButtonType>();
		
		// The saved order is enum names separated by commas, the same format CheckMenuChange
		// writes.
		string orderList = m_ConfigData.GetMenuOrder(activeTab);
		
		List<string> splitComma = new List<string>(orderList.Split(','));
		foreach(string splitUnit in splitComma)
		{
			// Empty pieces come from an empty order or stray commas; an empty order leaves
			// splitList empty, so the defaults are used.
			if(string.IsNullOrEmpty(splitUnit))
				continue;
			
			// A name that matches no member makes Enum.Parse throw; a number parses even when no
			// member has that value, and IsDefined then drops it.
			MainButtonType btnType = (MainButtonType)System.Enum.Parse(typeof(MainButtonType), splitUnit);
			
			if(System.Enum.IsDefined(typeof(MainButtonType), btnType))
			{
				splitList.Add(btnType);
			}
		}
		
		// Builds each tab's default list. Only Territory includes Building, World leaves out its
		// own button, and Kakao is added only for Kakao ID logins; any other tab value leaves the
		// defaults empty.
		switch(activeTab)
		{
			case GameMenuMngPopupType.Territory:
				SetMenuData(MainButtonType.Territory);
				SetMenuData(MainButtonType.Kingdom);
				SetMenuData(MainButtonType.World);
				if(GL.Inst.AccountMgr.LoginType == LoginType.KakaoID)
				{
					SetMenuData(MainButtonType.Kakao);
				}
				SetMenuData(MainButtonType.Building);
				SetMenuData(MainButtonType.Hero);
				SetMenuData(MainButtonType.Military);
				SetMenuData(MainButtonType.Trade);
				SetMenuData(MainButtonType.Guild);
				SetMenuData(MainButtonType.Ranking);
				SetMenuData(MainButtonType.Shop);
				SetMenuData(MainButtonType.Collection);
				SetMenuData(MainButtonType.Option);
				break;
			case GameMenuMngPopupType.Shrine:
				SetMenuData(MainButtonType.Territory);
				SetMenuData(MainButtonType.Kingdom);
				SetMenuData(MainButtonType.World);
				if(GL.Inst.AccountMgr.LoginType == LoginType.KakaoID)
				{
					SetMenuData(MainButtonType.Kakao);
				}
				SetMenuData(MainButtonType.Hero);
				SetMenuData(MainButtonType.Military);
				SetMenuData(MainButtonType.Trade);
				SetMenuData(MainButtonType.Guild);
				SetMenuData(MainButtonType.Ranking);
				SetMenuData(MainButtonType.Shop);
				SetMenuData(MainButtonType.Collection);
				SetMenuData(MainButtonType.Option);
				break;
			case GameMenuMngPopupType.Kingdom:
				SetMenuData(MainButtonType.Territory);
				SetMenuData(MainButtonType.Kingdom);
				SetMenuData(MainButtonType.World);
				if(GL.Inst.AccountMgr.LoginType == LoginType.KakaoID)
				{
					SetMenuData(MainButtonType.Kakao);
				}
				SetMenuData(MainButtonType.Hero);
				SetMenuData(MainButtonType.Military);
				SetMenuData(MainButtonType.Trade);
				SetMenuData(MainButtonType.Guild);
				SetMenuData(MainButtonType.Ranking);
				SetMenuData(MainButtonType.Shop);
				SetMenuData(MainButtonType.Collection);
				SetMenuData(MainButtonType.Option);
				break;
			case GameMenuMngPopupType.World:
				SetMenuData(MainButtonType.Territory);
				SetMenuData(MainButtonType.Kingdom);
				if(GL.Inst.AccountMgr.LoginType == LoginType.KakaoID)
				{
					SetMenuData(MainButtonType.Kakao);
				}
				SetMenuData(MainButtonType.Hero);
				SetMenuData(MainButtonType.Military);
				SetMenuData(MainButtonType.Trade);
				SetMenuData(MainButtonType.Guild);
				SetMenuData(MainButtonType.Ranking);
				SetMenuData(MainButtonType.Shop);
				SetMenuData(MainButtonType.Collection);
				SetMenuData(MainButtonType.Option);
				break;
			default:
				break;
		}
		
		int ownCount = 0;
		
		for(int i = 0, count = splitList.Count; i < count; ++i)
		{
			if(m_MenuOriginalHash.Contains(splitList[i]))
			{
				++ownCount;
			}
		}
		
		// The saved order is used only if it is non-empty and every entry is a known button. Only
		// membership is checked, so a saved list shorter than the defaults is still used.
		if(splitList.Count > 0 && ownCount == splitList.Count)
		{
			m_MenuList = splitList;
		}
		else
		{
			// A copy, so swaps in m_MenuList never reorder m_MenuOriginalList.
			m_MenuList = new List<MainButtonType>(m_MenuOriginalList);
		}
	}
	
	void SetMenuData(MainButtonType btnType)
	{
		m_MenuOriginalList.Add(btnType);
		m_MenuOriginalHash.Add(btnType);
	}
	
	void ClearMenuListUI()
	{
		GL.Inst.DestroyChildren(m_MenuPanelObj.transform);
	}
	
	void SetMenuListUI()
	{
		float itemWidth = m_MenuIteBoxCollider.size.x * m_MenuItemSrcObj.transform.localScale.x;
		float itemHeight = m_MenuIteBoxCollider.size.y * m_MenuItemSrcObj.transform.localScale.y;
		float widthBorder = ITEM_WIDTH_BORDER;
		
		GameObject cloneObj = null;
		Vector3 cloneObjLocalPos = Vector3.zero;
		
		MainButtonType btnType = MainButtonType.None;
		
		for(int listIndex = 0, listIndexMax = m_MenuList.Count; listIndex < listIndexMax; ++listIndex)
		{
			btnType = m_MenuList[listIndex];
			
			cloneObj = Instantiate(m_MenuItemSrcObj) as GameObject;
			// Clones share the template's parent, the item panel, so ClearMenuListUI removes them
			// along with the panel's children.
			cloneObj.transform.parent = m_MenuItemSrcObj.transform.parent;
			
			// Row-major layout: index 13 with 11 per row gives column 2 and row 1, so x moves
			// right by two item widths and y moves down by one item height plus the border. The x
			// border is added once, not per column.
			int lineIndex = listIndex % m_ItemPerLine;
			int groupIndex = listIndex / m_ItemPerLine;
			
			cloneObjLocalPos = m_MenuItemSrcObj.transform.localPosition;
			cloneObjLocalPos.x += (itemWidth * lineIndex) + ITEM_WIDTH_BORDER;
			cloneObjLocalPos.y -= (itemHeight + widthBorder) * groupIndex;
			cloneObj.transform.localPosition = cloneObjLocalPos;
			
			cloneObj.transform.localScale = m_MenuItemSrcObj.transform.localScale;
			
			// The fields are set before the clone is activated because the item's Start reads
			// m_BtnType to pick its sprite and label, and MenuActiveCallBack swaps by m_Index.
			MenuMngItem item = cloneObj.AddComponent<MenuMngItem>();
			item.m_BtnType = btnType;
			item.m_Index = listIndex;
			item.m_ActiveCallBack = MenuActiveCallBack;
			
			cloneObj.SetActive(true);
		}
	}
	
	void ResetBtnOnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(SoundPlayType.OneShot, GlobalSound.EFM_ButtonNormal);
		
		GL.Inst.ShowConfirmPopup(MessageStringType.GameMenuResetTitle, MessageStringType.GameMenuResetMessage, (ok) =>
		{
			if(ok)
			{
				// On confirm, the stored order for the popup's tab is cleared and the grid is
				// rebuilt from the order then reported. That rebuild also resets m_IsChange, and
				// the main UI buttons are refreshed.
				m_ConfigData.ClearMenuOrder(m_MenuMngPopup.ActiveTab);
				
				ClearMenuListUI();
				SetMenuListData(m_MenuMngPopup.ActiveTab);
				SetMenuListUI();
				
				MainUIManager.Inst.SetButtonUIUpdate();
			}
		});
	}
	
	void OKBtnOnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(SoundPlayType.OneShot, GlobalSound.EFM_ButtonNormal);
		
		CheckMenuChange(null);
	}
	
	void CheckMenuChange(Action callbackAction)
	{
		// The names are captured now, so the save writes the order as it stood when the prompt
		// opened.
		List<string> orderMenuList = new List<string>();
		
		foreach(MainButtonType btnType in m_MenuList)
		{
			orderMenuList.Add(btnType.ToString());
		}
		
		if(m_IsChange == false)
		{
			if(callbackAction != null)
			{
				callbackAction();
			}
			
			return;
		}
		
		// Declining keeps m_IsChange true, so the next call asks again; the callback runs either
		// way.
		GL.Inst.ShowConfirmPopup(MessageStringType.GameMenuSaveTitle, MessageStringType.GameMenuSaveMessage, (ok) =>
		{
			if(ok)
			{
				// For example, [Hero, Shop] is saved as "Hero,Shop".
				string orderList = string.Join(",", orderMenuList.ToArray());
				
				m_ConfigData.SetMenuOrder(m_MenuMngPopup.ActiveTab, orderList);
				
				m_IsChange = false;
				
				MainUIManager.Inst.SetButtonUIUpdate();
			}
			
			if(callbackAction != null)
			{
				callbackAction();
			}
		});
	}
	
	
	/// <summary>
	/// Two-tap swap: the first tap selects an item, a second tap on it deselects, and a tap on
	/// another item swaps the two entries. With [A,B,C], tapping 0 then 2 gives [C,B,A]. The grid
	/// is rebuilt after a swap, so both highlights vanish and the selection returns to -1.
	/// </summary>
	void MenuActiveCallBack(MainButtonType btnType, int itemIndex, bool isSelect)
	{
		if(m_SelectIndex == -1 || m_SelectIndex == itemIndex)
		{
			if(isSelect)
			{
				m_SelectIndex = itemIndex;
			}
			else
			{
				m_SelectIndex = -1;
			}
		}
		else
		{
			MainButtonType tempType = m_MenuList[itemIndex];
			m_MenuList[itemIndex] = m_MenuList[m_SelectIndex];
			m_MenuList[m_SelectIndex] = tempType;
			
			m_SelectIndex = -1;
			m_IsChange = true;
			
			ClearMenuListUI();
			SetMenuListUI();
		}
	}
	
	/// <summary>
	/// Added to each clone at runtime; it tracks its own highlight and reports each toggle to the
	/// owner.
	/// </summary>
	private class MenuMngItem : MonoBehaviour
	{
		public MainButtonType m_BtnType;
		public Action<MainButtonType, int, bool> m_ActiveCallBack;
		public int m_Index;
		
		private GameObject m_ItemLabelObj;
		private GameObject m_SelectSpriteObj;
		
		private UISprite m_ItemSprite;
		private UILabel m_ItemLabel;
		
		private bool m_Select;
		
		void Start()
		{
			m_Select = false;
			
			FindGameObjects();
			InitScripts();
			SetUIData();
			UpdateUIData();
		}
		
		void FindGameObjects()
		{
			m_ItemLabelObj = transform.Find("LabelOffset/BtnLabel").gameObject;
			m_SelectSpriteObj = transform.Find("SelectSprite").gameObject;
			
			m_ItemSprite = transform.GetComponent<UISprite>();
			m_ItemLabel = m_ItemLabelObj.GetComponent<UILabel>();
			
			m_SelectSpriteObj.SetActive(false);
		}
		
		void InitScripts()
		{
			GL.Inst.InstallButtonEventWithTarget(gameObject, this, "OnSelfBtnClick");
		}
		
		void SetUIData()
		{
			m_ItemSprite.spriteName = SNConst.GetMainButtonSpriteName(m_BtnType);
			m_ItemLabel.text = GL.Inst.LocalStringMgr.GetButtonString(StringUtil.GetMainBtnStringType(m_BtnType));
		}
		
		void UpdateUIData()
		{
			m_SelectSpriteObj.SetActive(m_Select);
		}
		
		void OnSelfBtnClick(GameObject owner)
		{
			// The highlight toggles before the report, so isSelect in the callback is the new
			// state.
			m_Select = !m_Select;
			UpdateUIData();
			
			if(m_ActiveCallBack != null)
			{
				m_ActiveCallBack(m_BtnType, m_Index, m_Select);
			}
		}
	}
}
