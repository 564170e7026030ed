/*
 * Fills the corps flag selection popup. Start takes the first selectable flag as the current
 * selection and loads the flag atlas. It finds the profile preview, the hidden item template and
 * the buttons, then clones the template once per selectable flag in a horizontal row. A click on
 * any item goes to SetFlagItemSelectCallBack, which stores the new flag, redraws every item's
 * selection marker and refreshes the profile preview. OK hands m_CurrCorpNum to the popup's
 * callback and closes the popup. Close only closes it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CorpsFlagSelectPopupContentsUI : MonoBehaviour
{
	/*===========================================================
	 * Inner class
	 *=========================================================*/
	private class FlagItemUI : MonoBehaviour
	{
		/*===========================================================
		 * delegate
		 *=========================================================*/
		public Action<int> m_SelectCallBack;

		/*===========================================================
		 * PUBLIC
		 *=========================================================*/
		public int 		 m_CorpNumber;
		/// <summary>
		/// These public fields are assigned by SetFlagItemUIData while the clone is still inactive,
		/// so they hold their final values when Awake applies them.
		/// </summary>
		public UIAtlas	 m_FlagAtlas;
		public bool		 m_IsSelect;

		/*===========================================================
		 * PRIVATE
		 *=========================================================*/
		private GameObject 	m_ProfileSpriteObj;
		private GameObject	m_SelectSpriteObj;

		private UISprite	m_ProfileSprite;

	    /*===========================================================
		 * <G>Action function</G>
		 *=========================================================*/
		// Desc : ui 갱신
		public void UpdateUIData(bool isSelect)
		{
			// Stores the flag and shows or hides the selection marker. The parent calls this on
			// every item after each click, so exactly the items matching the new choice end up
			// marked.
			m_IsSelect = isSelect;
			m_SelectSpriteObj.SetActive(m_IsSelect);
		}

		/// <summary>
		/// The item is cloned from an inactive template, so Awake first runs when SetFlagItemUIData
		/// activates the clone, which happens after atlas, corp number and selection are set.
		/// </summary>
		void Awake()
		{
			FindGameObjects();
        	InitScripts();
        	SetUIData();
		}

		//! 오브젝트 찾기
		protected void FindGameObjects()
	    {
	    	m_ProfileSpriteObj = transform.Find("ProfileSprite").gameObject;
	    	m_SelectSpriteObj = transform.Find("SelectSprite").gameObject;

	    	m_ProfileSprite = m_ProfileSpriteObj.GetComponent<UISprite>();

	    	// Starts hidden; SetUIData shows it again if this item is the initial selection.
	    	m_SelectSpriteObj.SetActive(false);
	    }

		//! 컴포넌트 스크립트 생성과 초기화	
	    protected void InitScripts()
	    {
	    	// Binds a click on the whole item to OnSelectItemClick by method name, so renaming
	    	// that method breaks the binding.
	    	GL.Inst.InstallButtonEvent(gameObject,this,"OnSelectItemClick");
	    }

		//! 각 UI 정보 셋팅
	    protected void SetUIData()
	    {   
	    	m_ProfileSprite.atlas = m_FlagAtlas;
            // The flag ID picks the sprite inside the shared atlas.
            m_ProfileSprite.spriteName = SNConst.GetCorpFlagSpriteName(m_CorpNumber);
	    	m_SelectSpriteObj.SetActive(m_IsSelect);
	    }

	    /*===========================================================
		 * <G>Button Event Function</G>
		 *=========================================================*/
	    private void OnSelectItemClick()
	    {
	    	// An item with no callback ignores clicks and plays no sound.
	    	if(m_SelectCallBack != null)
	    	{
	    		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot,GLEnum.GlobalSound.EFM_ButtonNormal);
		    	m_SelectCallBack(m_CorpNumber); 
			}
	    }
	}

	/*===========================================================
	 * PUBLIC
	 *=========================================================*/
	public CorpsFlagSelectPopup m_SelectPopup;
	
	/*===========================================================
	 * PRIVATE
	 *=========================================================*/
	private GameObject   	m_ResultUIObj;
	private GameObject		m_FlagProfileParnetObj;
	private GameObject		m_FlagProfileObj;

	private GameObject		m_SelectUIObj;
	private GameObject		m_SelectTitleLabelObj;
	private GameObject		m_SelectUIPanelObj;
	private GameObject		m_SelectUIItemUISrcObj;

	private GameObject		m_OKBtnObj;
	private GameObject		m_OKBtnLabelObj;

	private GameObject 		m_ClostBtnObj;

	private UILabel			m_SelectTitleLabel;
	private BoxCollider		m_ItemSrcBoxCollider;
	private UILabel 		m_OKBtnLabel;

	// 선택 가능한 깃발 아틀라스
	private UIAtlas 		m_FlagAtlas;

	private PopupCommonCorpsProfileUI 	m_CorpsProfuleUI;
	private List<FlagItemUI>			m_FlagItemUIList;

	// 선택 깃발
	private int  m_CurrCorpNum;

	/*===========================================================
	 * <G>UNITY function</G>
	 *=========================================================*/
	
	void Start()
	{
		// Throws if the list is empty. Otherwise the first ID is preselected, and the profile
		// preview and the items both start from it.
		m_CurrCorpNum = m_SelectPopup.m_SelectableFlagIDList[0]; 
		// Loaded before the items are built, because each item copies this reference.
		m_FlagAtlas   = GL.Inst.LoadResMgrArmUnitProfileAtlas();

		// initialize
		m_FlagItemUIList = new List<FlagItemUI>();

		// game object
		FindGameObjects();

		// initialize scripts
		InitScripts();

		// ui data setting
		SetUIData();
	}

	/*===========================================================
	 * <G>Action function</G>
	 *=========================================================*/	

    //! 오브젝트 찾기
    protected void FindGameObjects()
    {
    	m_ResultUIObj 			= transform.Find("Anchor_MM/Offset/ResultUI").gameObject;
    	m_FlagProfileParnetObj  = m_ResultUIObj.transform.Find("ProfileParent").gameObject;
    	// Creates the shared corps profile UI under the parent and returns its object, which
    	// InitScripts then configures.
    	m_FlagProfileObj		= GL.Inst.LoadCommonCorpsProfileUI(m_FlagProfileParnetObj, false);

    	m_SelectUIObj 		  	= transform.Find("Anchor_MM/Offset/SelectUI").gameObject;
    	m_SelectTitleLabelObj 	= m_SelectUIObj.transform.Find("TitleUI/TitleLabel").gameObject;
    	m_SelectUIPanelObj 		= m_SelectUIObj.transform.Find("PanelUI/InfoPanel").gameObject;
    	m_SelectUIItemUISrcObj  = m_SelectUIObj.transform.Find("PanelUI/ItemUI").gameObject;

    	m_OKBtnObj 			    = transform.Find("Anchor_MM/Offset/ButtonUI/OKBtn").gameObject;
    	m_OKBtnLabelObj 	    = m_OKBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;

    	m_ClostBtnObj 			= transform.Find("Anchor_MM/Offset/CloseBtn").gameObject;

    	m_SelectTitleLabel 		= m_SelectTitleLabelObj.GetComponent<UILabel>();
    	// The template collider's width sets the horizontal spacing between cloned items.
    	m_ItemSrcBoxCollider 	= m_SelectUIItemUISrcObj.GetComponent<BoxCollider>();
    	m_OKBtnLabel 			= m_OKBtnLabelObj.GetComponent<UILabel>();

    	// Hiding the template makes every clone start inactive, which delays each FlagItemUI Awake
    	// until it is configured.
    	m_SelectUIItemUISrcObj.SetActive(false);
    }

	//! 컴포넌트 스크립트 생성과 초기화	
    protected void InitScripts()
    {   
    	// profile ui
    	m_FlagProfileObj.SetActive(false);
    	// The object is inactive while the component is added, so m_CorpNumber is assigned before
    	// the object becomes active again.
    	m_CorpsProfuleUI 			= m_FlagProfileObj.AddComponent<PopupCommonCorpsProfileUI>();
    	m_CorpsProfuleUI.m_CorpNumber = m_CurrCorpNum;
    	m_FlagProfileObj.SetActive(true);

    	GL.Inst.InstallButtonEvent(m_OKBtnObj			,this,"OnOKBtnClick");
		GL.Inst.InstallButtonEvent(m_ClostBtnObj		,this,"OnCloseBtnClick");
    }

	//! 각 UI 정보 셋팅
    protected void SetUIData()
    {   
    	m_SelectTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.SelectCorpsFlag);
    	m_OKBtnLabel.text 		= GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.OK);

    	// flag item list
    	SetFlagItemUIData();
    }

    /*===========================================================
	 * <G>UIFunction - SetData</G>
	 *=========================================================*/
    // Desc : 선택 가능한 깃발 아이템 UI 셋팅
    void SetFlagItemUIData()
    {
    	// Empties the item references before rebuilding the row from the selectable list.
    	m_FlagItemUIList.Clear();

    	GameObject 	  newItemObj   = null;
    	FlagItemUI 	  newItemUI    = null;
    	Vector3   	  offsetPos    = Vector3.zero;
		float 		  offsetPlusX  = 5f;
		int			  offsetIndex  = 0;

		foreach(int flagID in m_SelectPopup.m_SelectableFlagIDList)
		{
			newItemObj = Instantiate(m_SelectUIItemUISrcObj) as GameObject;
			newItemObj.transform.parent = m_SelectUIPanelObj.transform;
			newItemObj.transform.localScale = Vector3.one;

			offsetPos = m_SelectUIItemUISrcObj.transform.localPosition;
			// Each item shifts right by the collider width plus 5. With a width of 100, items 0, 1
			// and 2 sit at x0, x0+105 and x0+210.
			offsetPos.x += offsetIndex * (m_ItemSrcBoxCollider.size.x + offsetPlusX);
			newItemObj.transform.localPosition = offsetPos; 

			newItemUI 				 = newItemObj.AddComponent<FlagItemUI>();
			newItemUI.m_FlagAtlas    = m_FlagAtlas;
			newItemUI.m_CorpNumber   = flagID;
			// Only items whose ID equals the current selection start marked. Duplicate IDs in the
			// list would all be marked.
			newItemUI.m_IsSelect 	 = flagID == m_CurrCorpNum; 
			// Every item reports clicks to the same handler, which keeps the selection and the
			// markers consistent.
			newItemUI.m_SelectCallBack=SetFlagItemSelectCallBack;

			newItemObj.SetActive(true);

			m_FlagItemUIList.Add(newItemUI);

			offsetIndex += 1;
		}
    }

    // Desc : 선택 깃발 아이템 ui에서 선택시 불리는 함수
    void SetFlagItemSelectCallBack(int corpNum)
    {
    	m_CurrCorpNum = corpNum;

    	foreach(FlagItemUI  itemUI  in m_FlagItemUIList)
    	{
    		// Refreshing all items clears the marker on the previously selected flag as well as
    		// setting it on the new one.
    		itemUI.UpdateUIData(m_CurrCorpNum == itemUI.m_CorpNumber);
    	}

    	// update profile ui data
    	m_CorpsProfuleUI.m_CorpNumber = m_CurrCorpNum;
    	// Keeps the profile preview showing the currently chosen flag.
    	m_CorpsProfuleUI.UpdateUIData();
    }

    /*===========================================================
	 * <G>Button Event Function</G>
	 *=========================================================*/
	private void OnOKBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot,GLEnum.GlobalSound.EFM_ButtonNormal);

		// The popup closes only after the callback has received the choice. With no callback, OK
		// leaves the popup open.
		if(m_SelectPopup.m_SelectCorpFlagCallBack != null)
		{
			m_SelectPopup.m_SelectCorpFlagCallBack(m_CurrCorpNum);
			m_SelectPopup.ClosePopup();
		}
	}

	private void OnCloseBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot,GLEnum.GlobalSound.EFM_ButtonNormal);
		// Closes without reporting a selection.
		m_SelectPopup.ClosePopup();
	}
}
