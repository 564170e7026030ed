/*
 * Fills the building popup's scroll panel with one row per BuildingData for the active tab. A
 * hidden template row is cloned, stacked downward by the row height, and wired to the popup's
 * button handlers. Each clone is given scale and fade-in tweens staggered by index. Setting
 * ActiveTab or calling ResetItemUIData clears the rows and rebuilds them, while UpdateItemUIStates
 * only refreshes the rows already listed. m_BuildingPopup, m_BuildingPopupPanel and
 * m_TerritoryData must be set before Start.
 */
using UnityEngine;
using System.Collections.Generic;


[AddComponentMenu("Project/Popup/BuildingPopup/BuildingPopupContentsUI")]
public class BuildingPopupContentsUI : MonoBehaviour
{
	public BuildingPopup	m_BuildingPopup = null;
	public UIPanel			m_BuildingPopupPanel = null;
	public TerritoryData	m_TerritoryData = null;
	
	private GameObject		m_ItemPanelObj = null;
	private GameObject		m_ItemSrcObj = null;
	private GameObject		m_ItemBGSpriteObj = null;
	
	private UIPanel			m_ItemPanel = null;
	private UIScrollView	m_ItemDraggablePanel = null;
	private BoxCollider		m_ItemBGBoxCollider = null;
	
	private List<PopupCommonBuildingItemUI>		m_BuildingItemUIList = null;
	

	// Unity method ---------------------------------------------

	private void
	Start()
	{
		// ActiveTab and ResetItemUIData use this list, so they only work after Start has created
		// it.
		m_BuildingItemUIList = new List<PopupCommonBuildingItemUI>();
		
		this.FindGameObjects();		
		this.DoStretch();
	}

	// Public method -------------------------------------------
	public GLEnum.TerritoryLandType ActiveTab
	{
		set
		{ 
			this.ClearListItem();
			this.SetListItem(value);
		}
	}
	
	public void
	UpdateItemUIStates()
	{
		foreach(PopupCommonBuildingItemUI itemUI in m_BuildingItemUIList)
			itemUI.UpdateItemUIState();
	}
	
	public void
	ResetItemUIData()
	{
		this.ClearListItem();
		this.SetListItem(m_BuildingPopup.ActiveTab);
	}
	
	// Private method -------------------------------------------

	private void
	FindGameObjects()
	{
		m_ItemPanelObj				= transform.Find("Anchor_TL/Offset/BuildingItemPanel").gameObject;	
		m_ItemSrcObj				= m_ItemPanelObj.transform.Find("BuildingItemUI").gameObject;			
		m_ItemBGSpriteObj			= m_ItemSrcObj.transform.Find("BGSprite").gameObject;					
		
		m_ItemPanel					= m_ItemPanelObj.GetComponent<UIPanel>();
		m_ItemDraggablePanel		= m_ItemPanelObj.GetComponent<UIScrollView>();
		m_ItemBGBoxCollider			= m_ItemBGSpriteObj.GetComponent<BoxCollider>();
		
		// Draws the item panel one depth above the popup panel.
		m_ItemPanel.depth			= m_BuildingPopupPanel.depth + 1;
		// The template stays inactive and serves only as the source that each row is cloned from.
		m_ItemSrcObj.SetActive(false);
	}
	
	private void
	DoStretch()
	{
		// Clip width becomes the screen width minus 90, centred at half that width. For example, a
		// width of 1280 gives z = 1190 and x = 595.
		Vector4 clipRegion = m_ItemPanel.baseClipRegion;
		clipRegion.z = GL.Inst.UICameraScreenSize.x - 90f;
		clipRegion.x = clipRegion.z / 2f;
		m_ItemPanel.baseClipRegion = clipRegion;
	}
	
	private void
	ClearListItem()
	{
		// Removes the rows; the hidden template is inactive, so GL.DestroyChildren keeps it.
		GL.Inst.DestroyChildren(m_ItemPanelObj.transform);
		m_BuildingItemUIList.Clear();
	}
	
	private void
	SetListItem(GLEnum.TerritoryLandType tabType)
	{
		// A land object is the empty land that was tapped, which selects which building list DM returns.
		bool isEmptyLandSelected = (m_BuildingPopup.SelectedLandObject != null);
		List<BuildingData> dataList = DM.Inst.GetBuildingList(tabType, isEmptyLandSelected);
		
		// set data
		GameObject itemObj = null;
		Vector3 position = Vector3.zero;
		PopupCommonBuildingItemUI itemUI = null;
		// Row height is the BG sprite's y scale times its collider height. With scale 1 and height
		// 100, rows sit at y0, y0 − 100, y0 − 200, and so on.
		float itemHeight = m_ItemBGSpriteObj.transform.localScale.y * m_ItemBGBoxCollider.size.y;
		
		for(int i = 0, count = dataList.Count; i < count; ++i)
		{
			itemObj								= Instantiate(m_ItemSrcObj) as GameObject;
			itemObj.transform.parent			= m_ItemSrcObj.transform.parent;		
			// The clone stays inactive while its component and data are set, and is only activated
			// at the end of the loop body.
			itemObj.SetActive(false);
			
			position							= m_ItemSrcObj.transform.localPosition;	
			position.y -= (itemHeight * i);	
			itemObj.transform.localPosition		= position;
			
			itemUI								= itemObj.AddComponent<PopupCommonBuildingItemUI>();
			itemUI.m_BuildBtnClickCallBack		= m_BuildingPopup.OnBuildBtnClick;
			itemUI.m_ImmediateBtnClickCallBack	= m_BuildingPopup.OnImmediateBtnClick;
			itemUI.m_CancelBtnClickCallBack		= m_BuildingPopup.OnCancelBtnClick;
			itemUI.m_ReduceBtnClickCallBack		= m_BuildingPopup.OnReduceBtnClick;
			itemUI.m_UpdateItemUIStateCallBack	= this.UpdateItemUIStates;
			
			itemUI.m_BuildingData				= dataList[i];
			itemUI.m_TerritoryData				= m_TerritoryData;

			itemUI.m_StretchXWidth				= m_ItemPanel.baseClipRegion.z;

			UIWidget widget						= itemObj.GetComponent<UIWidget>();
			if(widget != null)
			{
				widget.alpha 					= 0f;
				// Depth grows with the index, so later rows draw over earlier ones, all above the
				// item panel.
				widget.depth 					= i + m_ItemPanel.depth + 1;
				
				TweenScale tweenScale			= itemObj.AddComponent<TweenScale>();
				tweenScale.from 				= new Vector3(0.8f, 0.8f, 1.0f);
				tweenScale.to 					= new Vector3(1.0f, 1.0f, 1.0f);
				tweenScale.duration				= 0.3f;
				// Row i starts 0.1·i seconds late. For example, the third row (i = 2) starts at
				// 0.2 s and finishes at 0.5 s.
				tweenScale.delay				= 0.1f * i;
				tweenScale.method				= UITweener.Method.EaseIn;
				
				TweenAlpha tweenAlpha			= itemObj.AddComponent<TweenAlpha>();
				tweenAlpha.from 				= 0.0f;
				tweenAlpha.to 					= 1.0f;
				tweenAlpha.duration				= 0.3f;
				tweenAlpha.delay				= 0.1f * i;
				tweenAlpha.method				= UITweener.Method.EaseIn;
			}
			
			m_BuildingItemUIList.Add(itemUI);
			itemObj.SetActive(true);
		}
		
		// Puts the scroll view back to its start after the rows are rebuilt.
		m_ItemDraggablePanel.ResetPosition();
	}
}
