/*
 * Builds a vertical, scrollable list of mercenary rows by cloning a hidden template row. Start
 * looks up the child objects by fixed paths, draws the item panel one depth above the popup panel,
 * and widens its clip region to the screen. Setting ActiveTab depends on that setup: before Start
 * has run, the object fields are still null and ClearListItem throws. For the Recruit tab, one row
 * is cloned per mercenary arm unit, and each row gets the land and territory data held in this
 * component's fields at that moment.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[AddComponentMenu("Project/Popup/MercenaryRecruitPopup/MercenaryRecruitPopupContentsUI")]
public class MercenaryRecruitPopupContentsUI : MonoBehaviour
{
	//----- 컴포넌트 시작 -----
	public MercenaryRecruitPopup		m_RecruitPopup = null;
	public UIPanel						m_RecruitPopupPanel = null;
	
	//----- 변수 시작 -----
	public KingdomData.LandData			m_KingdomLandData = null;
	public TerritoryData				m_CorpsTerritoryData = null;
	public TerritoryData				m_CurrTerritoryData = null;
	//-------------------
	//----- 오브젝트 시작 -----
	GameObject							m_ScrollBarUIObj = null;
	
	GameObject							m_ItemPanelObj = null;
	GameObject							m_ItemSrcObj = null;
	GameObject							m_ItemBGSpriteObj = null;
	
	UIPanel								m_ItemPanel = null;
	UIScrollView						m_ItemDraggablePanel = null;
	BoxCollider							m_ItemBGBoxCollider = null;
	//-------------------
	//----- 리스트 시작 -----
	List<MercenaryItemUI>				m_MercenaryItemUIList = null;
	
	//----- 리스트 종료 -----

	void Start()
	{
		m_MercenaryItemUIList = new List<MercenaryItemUI>();
		
		FindGameObjects();
		InitScripts();
		
		//초기 설정.
		DoStretch();
	}
	
	//==============================================
	// 변수 시작
	//==============================================
	
	public GLEnum.MercenaryRecruitType ActiveTab
	{
		set
		{
			// Every tab change first destroys the old rows; tabs other than Recruit leave the
			// list empty and hidden.
			ClearListItem();
			
	        switch (value)
			{
				case GLEnum.MercenaryRecruitType.Recruit:
				{
					SetListItem();
				}
				break;
			}
		}
	}
	
	
	//==============================================
	// 함수 시작
	//==============================================
	
	void FindGameObjects()
	{
		m_ScrollBarUIObj = this.transform.Find("Anchor_TR/Offset/ScrollBarUI").gameObject;
		
		m_ItemPanelObj = this.transform.Find("Anchor_TL/Offset/MercenaryItemPanel").gameObject;
		m_ItemSrcObj = m_ItemPanelObj.transform.Find("MercenaryItemUI").gameObject;
		m_ItemBGSpriteObj = m_ItemSrcObj.transform.Find("BGSprite").gameObject;
		
		m_ItemPanel = m_ItemPanelObj.GetComponent<UIPanel>();
		m_ItemDraggablePanel = m_ItemPanelObj.GetComponent<UIScrollView>();
		m_ItemBGBoxCollider = m_ItemBGSpriteObj.GetComponent<BoxCollider>();
		
		//----- 초기 설정 -----
		m_ItemPanel.depth = m_RecruitPopupPanel.depth + 1;
		// The template stays hidden; it is only the source for clones.
		m_ItemSrcObj.SetActive(false);
		//---------------------
	}
	
	void InitScripts()
	{
	}
	
	
	
	
	void DoStretch()
	{
		Vector4 baseClipRegion = m_ItemPanel.baseClipRegion;
		// Clip width is the screen width minus 90, and its centre sits at half that width, so the
		// clip starts at the panel origin. For example, a width of 1280 gives z=1190 and x=595,
		// spanning 0 to 1190.
		baseClipRegion.z = GL.Inst.UICameraScreenSize.x - 90.0f;
		baseClipRegion.x = baseClipRegion.z/2;
		m_ItemPanel.baseClipRegion = baseClipRegion;
	}
	
	
	void ClearListItem()
	{
		// Destroys the rows; the template row is inactive, so GL.DestroyChildren keeps it.
		GL.Inst.DestroyChildren(m_ItemPanelObj.transform);
		m_MercenaryItemUIList.Clear();
		
		m_ScrollBarUIObj.SetActive(false);
		m_ItemPanelObj.SetActive(false);
	}	
	
	void SetListItem()
	{
		List<ArmUnitData> ArmUnitList = DM.Inst.GetArmUnitList(GLEnum.ArmCategoryType.Mercenary);
		// With no units, the list and scroll bar stay hidden as ClearListItem left them.
		if (ArmUnitList == null || ArmUnitList.Count <= 0) return;
		
		m_ScrollBarUIObj.SetActive(true);
		m_ItemPanelObj.SetActive(true);
			
		GameObject item = null;
		Vector3 pos = Vector3.zero;
		MercenaryItemUI itemUI = null;
		// Row pitch is the background's scaled collider height. For example, scale 1 with a
		// collider height of 100 places row i at the template's y minus 100*i.
		float buffer = m_ItemBGSpriteObj.transform.localScale.y * m_ItemBGBoxCollider.size.y;
		
		for (int i = 0, cnt = ArmUnitList.Count; i < cnt; ++i)
		{		
			item = Instantiate(m_ItemSrcObj) as GameObject;
			item.transform.parent = m_ItemSrcObj.transform.parent;
			// The clone is kept inactive while it is configured, so the added component's Awake
			// and later callbacks only run after its fields are set.
			item.SetActive(false);
				
			pos = m_ItemSrcObj.transform.localPosition;
			pos.y = pos.y - buffer*i;
			item.transform.localPosition = pos;
				
			itemUI = item.AddComponent<MercenaryItemUI>();
			// Rows take the clip width computed in DoStretch.
			itemUI.m_StretchXWidth = m_ItemPanel.baseClipRegion.z;
			itemUI.m_KingdomLandData = m_KingdomLandData;
			itemUI.m_CorpsTerritoryData = m_CorpsTerritoryData;
			itemUI.m_CurrTerritoryData = m_CurrTerritoryData;
			itemUI.m_ArmUnitData = ArmUnitList[i];
				
			m_MercenaryItemUIList.Add(itemUI);
				
			item.SetActive(true);
		}
			
		// Returns the scroll view to its start after the rows are rebuilt.
		m_ItemDraggablePanel.ResetPosition();
	}
}
