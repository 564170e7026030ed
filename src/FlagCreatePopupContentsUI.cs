using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Flag create popup contents UI
/// </summary>
public class FlagCreatePopupContentsUI : MonoBehaviour 
{
	#region property
	
	/// <summary>
	/// Popup panel
	/// </summary>
	public UIPanel m_PopupPanel;

	/// <summary>
	/// Popup
	/// </summary>
	public FlagCreatePopup m_FlagCreatePopup;

	/// <summary>
	/// Result UI
	/// </summary>
	private GameObject m_ResultUIObj;

	/// <summary>
	/// Result flag sprite
	/// </summary>
	private GameObject m_ResultFlagSpriteObj;

	/// <summary>
	/// Result mark sprite
	/// </summary>
	private GameObject m_ResultMarkSpriteObj;

	/// <summary>
	/// Select UI
	/// </summary>
	private GameObject m_SelectUIObj;

	/// <summary>
	/// Select panel UI
	/// </summary>
	private GameObject m_SelectPanelUIObj;

	/// <summary>
	/// Item UI
	/// </summary>
	private GameObject m_ItemUISrcObj;

	/// <summary>
	/// Item UI profile sprite
	/// </summary>
	private GameObject m_ItemUISrcProfileSpriteObj;

	/// <summary>
	/// Select UI panel
	/// </summary>
	private GameObject m_SelectUIPanelObj;

	/// <summary>
	/// Select UI table
	/// </summary>
	private GameObject m_SelectUITableObj;

	/// <summary>
	/// Button UI
	/// </summary>
	private GameObject m_ButtonUIObj;

	/// <summary>
	/// Random
	/// </summary>
	private GameObject m_RandomBtnObj;

	/// <summary>
	/// Random label
	/// </summary>
	private GameObject m_RandomBtnLabelObj;

	/// <summary>
	/// OK button
	/// </summary>
	private GameObject m_OKBtnObj;

	/// <summary>
	/// OK button label
	/// </summary>
	private GameObject m_OKBtnLabelObj;

	/// <summary>
	/// Selec UI panel
	/// </summary>
	private UIPanel m_SelectUIPanel;

	/// <summary>
	/// Selcec UI table
	/// </summary>
	private UITable m_SelectUITable;

	/// <summary>
	/// Selcec UI scroll view
	/// </summary>
	private UIScrollView m_SelectUIScrollView; 

	/// <summary>
	/// Item UI profile sprite
	/// </summary>
	private UISprite m_ItemUISrcProfileSprite;

	/// <summary>
	/// Result flag sprite
	/// </summary>
	private UISprite m_ResultFlagSprite;

	/// <summary>
	/// Result mark sprint
	/// </summary>
	private UISprite m_ResultMarkSprite;

	/// <summary>
	/// Random label
	/// </summary>
	private UILabel m_RandomBtnLabel;

	/// <summary>
	/// OK button label
	/// </summary>
	private UILabel m_OKBtnLabel;

	/// <summary>
	/// User symbols atlas 
	/// </summary>
	private UIAtlas m_UserSymbolAtlas;

	/// <summary>
	/// Flag item UI list
	/// </summary>
	private List<FlagItemUI> m_FlagItemUIList;
	#endregion

	#region method
	/// <summary>
	/// Start
	/// </summary>
	private void Start()
	{
		// The atlas must be loaded before InitSpripts, which assigns it to the item template and
		// both result sprites.
		m_UserSymbolAtlas = GL.Inst.LoadResMgrUserSymbolAtlas();

		// The list is created here, so the ActiveTab setter must not run before Start or Clear
		// would hit a null list.
		m_FlagItemUIList = new List<FlagItemUI>();

		// Lookups must come first, because InitSpripts and SetUIData use the cached components.
		FindGameObjects();
		// This may roll random IDs when any stored ID has no data, so it must run before SetUIData
		// draws the preview.
		InitSpripts();

		SetUIData();
	}
	#endregion

	#region get, set.
	/// <summary>
	/// Type of the active tab.
	/// </summary>
	public GLEnum.FlagCreateType ActiveTab
	{
		// Every switch clears the list and destroys the old table children, so only items for the
		// current tab stay tracked for the random refresh.
		set
		{
			m_FlagItemUIList.Clear();

			switch(value)
			{
				case GLEnum.FlagCreateType.FlagUI: SetItemUI(GLEnum.UserSymbolType.Flag); break;
				case GLEnum.FlagCreateType.FlagColor: SetColorItemUI(GLEnum.UserSymbolType.Flag); break;

				case GLEnum.FlagCreateType.MarkUI: SetItemUI(GLEnum.UserSymbolType.Mark); break;
				case GLEnum.FlagCreateType.MarkColor: SetColorItemUI(GLEnum.UserSymbolType.Mark); break;
			}
		}
	}
	#endregion

	#region private method.
	/// <summary>
	/// Finds the game objects.
	/// </summary>
	private void FindGameObjects()
	{
		m_ResultUIObj = transform.Find("Anchor_TM/Offset/ResultUI").gameObject;

		m_ResultFlagSpriteObj = m_ResultUIObj.transform.Find("FlagSprite").gameObject;
		m_ResultMarkSpriteObj = m_ResultUIObj.transform.Find("MarkSprite").gameObject;



		m_SelectUIObj = transform.Find("Anchor_TM/Offset/SelectUI").gameObject;
		m_SelectPanelUIObj = m_SelectUIObj.transform.Find("PanelUI").gameObject;

		m_ItemUISrcObj = m_SelectPanelUIObj.transform.Find("ItemUI").gameObject;
		m_ItemUISrcProfileSpriteObj = m_ItemUISrcObj.transform.Find("ProfileSprite").gameObject;

		m_SelectUIPanelObj = m_SelectPanelUIObj.transform.Find("InfoPanel").gameObject;
		m_SelectUITableObj = m_SelectUIPanelObj.transform.Find("Table").gameObject;



		m_ButtonUIObj = transform.Find("Anchor_TM/Offset/ButtonUI").gameObject;

		m_RandomBtnObj = m_ButtonUIObj.transform.Find("RandomBtn").gameObject;
		m_RandomBtnLabelObj = m_RandomBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;

		m_OKBtnObj = m_ButtonUIObj.transform.Find("OKBtn").gameObject;
		m_OKBtnLabelObj = m_OKBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;

		
		m_ItemUISrcProfileSprite = m_ItemUISrcProfileSpriteObj.GetComponent<UISprite>();

		m_SelectUIPanel = m_SelectUIPanelObj.GetComponent<UIPanel>();
		// The select panel is drawn one depth above the popup panel so the scroll list shows on
		// top of the popup background.
		m_SelectUIPanel.depth = m_PopupPanel.depth + 1;
		m_SelectUITable = m_SelectUITableObj.GetComponent<UITable>();
		m_SelectUIScrollView = m_SelectUIPanelObj.GetComponent<UIScrollView>();
	
		m_ResultFlagSprite = m_ResultFlagSpriteObj.GetComponent<UISprite>();
		m_ResultMarkSprite = m_ResultMarkSpriteObj.GetComponent<UISprite>();

		m_RandomBtnLabel = m_RandomBtnLabelObj.GetComponent<UILabel>();
		m_OKBtnLabel = m_OKBtnLabelObj.GetComponent<UILabel>();

		// The ItemUI object is only a clone template, so it is hidden, and each clone is activated
		// after it is set up.
		m_ItemUISrcObj.SetActive(false);
	}

	/// <summary>
	/// Inits the spripts.
	/// </summary>
	private void InitSpripts()
	{
		m_ItemUISrcProfileSprite.atlas = m_UserSymbolAtlas;
		m_ResultFlagSprite.atlas = m_UserSymbolAtlas;
		m_ResultMarkSprite.atlas = m_UserSymbolAtlas;

		GL.Inst.InstallButtonEvent(m_RandomBtnObj, this, "OnRandomBtnClick");
		GL.Inst.InstallButtonEvent(m_OKBtnObj, this, "OnOKBtnClick");

		// If any of the four IDs has no symbol or color data, all four are replaced with random
		// values, not only the missing one.
		if(DM.Inst.ManageData.GetUserSymbolData(m_FlagCreatePopup.m_MarkID) == null ||
					DM.Inst.ManageData.GetUserSymbolData(m_FlagCreatePopup.m_FlagID) == null ||
					DM.Inst.ManageData.GetUserSymbolColorData(m_FlagCreatePopup.m_MarkColorID) == null ||
					DM.Inst.ManageData.GetUserSymbolColorData(m_FlagCreatePopup.m_FlagColorID) == null)
		{
			SetRandomData();
		}
	}
	
	/// <summary>
	/// Sets the user interface data.
	/// </summary>
	private void SetUIData()
	{
		m_RandomBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.RandomSelect);
		m_OKBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.OK);

		SetFlagUIData();
	}

	/// <summary>
	/// Sets the flag user interface data.
	/// </summary>
	private void SetFlagUIData()
	{
		m_ResultFlagSprite.spriteName = SNConst.GetFlagSpriteName(GLEnum.UserSymbolType.Flag, m_FlagCreatePopup.m_FlagID, m_FlagCreatePopup.m_MarkID);
		m_ResultFlagSprite.color = SNConst.GetFlagColor(GLEnum.UserSymbolType.Flag, m_FlagCreatePopup.m_FlagColorID, m_FlagCreatePopup.m_MarkColorID);

		m_ResultMarkSprite.spriteName = SNConst.GetFlagSpriteName(GLEnum.UserSymbolType.Mark, m_FlagCreatePopup.m_FlagID, m_FlagCreatePopup.m_MarkID);
		m_ResultMarkSprite.color = SNConst.GetFlagColor(GLEnum.UserSymbolType.Mark, m_FlagCreatePopup.m_FlagColorID, m_FlagCreatePopup.m_MarkColorID);
		
		// Any change to the preview resets confirmation, so m_IsConfirm is true only when OK is
		// pressed after the last change.
		m_FlagCreatePopup.m_IsConfirm = false;
	}

	/// <summary>
	/// Sets the item user interface data.
	/// </summary>
	private void SetItemUI(GLEnum.UserSymbolType symbolType)
	{	
		List<ManageInfoData.UserSymbolData> resultList =  DM.Inst.ManageData.GetUserSymbolDataList(symbolType);

		NGUITools.DestroyChildren(m_SelectUITableObj.transform);

		GameObject clone = null;
		FlagItemUI flagItemUI = null;
		ManageInfoData.UserSymbolData symbolData = null;
		for(int i = 0, max = resultList.Count; i < max; ++i)
		{
			symbolData = resultList[i];

			// Symbols with no profile sprite get no list entry, so the list can hold fewer entries
			// than the data has.
			if(string.IsNullOrEmpty(symbolData.ProfileSpriteName)) 
				continue;

			clone = NGUITools.AddChild(m_SelectUITableObj, m_ItemUISrcObj);

			flagItemUI = clone.AddComponent<FlagItemUI>();
			flagItemUI.m_SymbolType = symbolData.SymbolType;
			flagItemUI.m_ID = symbolData.SymbolID;
			// Each shape item is tinted with the current color of its own type, so the list
			// previews how the shape would look.
			flagItemUI.m_Color = SNConst.GetFlagColor(symbolType, m_FlagCreatePopup.m_FlagColorID, m_FlagCreatePopup.m_MarkColorID);
			flagItemUI.m_ProfileName = symbolData.ProfileSpriteName;
			flagItemUI.m_ClickCallBack = SelectTypeCallBack;
			
			clone.SetActive(true);

			m_FlagItemUIList.Add(flagItemUI);
		}

		StartCoroutine(DelayResetPosition());
	}

	/// <summary>
	/// Sets the color item user interface data.
	/// </summary>
	private void SetColorItemUI(GLEnum.UserSymbolType symbolType)
	{
		List<ManageInfoData.UserSymbolColorData> resultList = DM.Inst.ManageData.GetUserSymbolColorDataList(symbolType);

		NGUITools.DestroyChildren(m_SelectUITableObj.transform);

		GameObject clone = null;
		FlagItemUI flagItemUI = null;
		ManageInfoData.UserSymbolColorData symbolColorData = null;
		for(int i = 0, max = resultList.Count; i < max; ++i)
		{
			symbolColorData = resultList[i];

			clone = NGUITools.AddChild(m_SelectUITableObj, m_ItemUISrcObj);
			
			flagItemUI = clone.AddComponent<FlagItemUI>();
			flagItemUI.m_SymbolType = symbolColorData.SymbolType;
			flagItemUI.m_ID = symbolColorData.SymbolColorID;
			flagItemUI.m_Color = symbolColorData.Color;
			// Each color item shows the currently chosen shape of its own type, so colors preview
			// on the real sprite.
			flagItemUI.m_ProfileName = SNConst.GetFlagSpriteName(symbolType, m_FlagCreatePopup.m_FlagID, m_FlagCreatePopup.m_MarkID);
			flagItemUI.m_ClickCallBack = SelectColorCallBack;

			clone.SetActive(true);

			m_FlagItemUIList.Add(flagItemUI);
		}

		StartCoroutine(DelayResetPosition());
	}

	/// <summary>
	/// Delay Reset Position.
	/// </summary>
	private IEnumerator DelayResetPosition()
	{
		// Waiting one frame lets the new clones run Start and size their sprites before the table
		// lays them out and the scroll view resets.
		yield return null;
		
		m_SelectUITable.Reposition();
		m_SelectUIScrollView.ResetPosition();
	}

	/// <summary>
	/// Selects the type call back.
	/// </summary>
	private void SelectTypeCallBack(GLEnum.UserSymbolType type, int typeID)
	{
		switch(type)
		{
			case GLEnum.UserSymbolType.Mark: m_FlagCreatePopup.m_MarkID = typeID; break;
			case GLEnum.UserSymbolType.Flag: m_FlagCreatePopup.m_FlagID = typeID; break;
		}

		SetFlagUIData();
	}

	/// <summary>
	/// Selects the color call back.
	/// </summary>
	private void SelectColorCallBack(GLEnum.UserSymbolType type, int colorID)
	{
		switch(type)
		{
			case GLEnum.UserSymbolType.Mark: m_FlagCreatePopup.m_MarkColorID = colorID; break;
			case GLEnum.UserSymbolType.Flag: m_FlagCreatePopup.m_FlagColorID = colorID; break;
		}	

		SetFlagUIData();
	}

	/// <summary>
	/// Raises the random button click event.
	/// </summary>
	private void OnRandomBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		// Random IDs must be set before the preview redraw and the list refresh, because both read
		// the popup's IDs.
		SetRandomData();
		SetFlagUIData();
		UpdateRandomUIColorData();
	}

	/// <summary>
	/// Raises the OK button click event.
	/// </summary>
	private void OnOKBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		m_FlagCreatePopup.m_IsConfirm = true;
		// m_IsConfirm is set before OnClose so the popup sees the design as confirmed while
		// closing.
		m_FlagCreatePopup.OnClose();
	}

	/// <summary>
	/// Sets the random data.
	/// </summary>
	private void SetRandomData()
	{
		ManageInfoData manageData = DM.Inst.ManageData;

		List<int> markIDList = manageData.GetUserSymbolDataIDList(GLEnum.UserSymbolType.Mark);
		List<int> markColorIDList = manageData.GetUserSymbolColorDataIDList(GLEnum.UserSymbolType.Mark);
		List<int> flagIDList = manageData.GetUserSymbolDataIDList(GLEnum.UserSymbolType.Flag);
		List<int> flagColorIDList = manageData.GetUserSymbolColorDataIDList(GLEnum.UserSymbolType.Flag);

		// Random.Range with int arguments excludes the upper bound, so the index stays in range,
		// but an empty ID list throws here.
		m_FlagCreatePopup.m_MarkID = markIDList[UnityEngine.Random.Range(0, markIDList.Count)];
		m_FlagCreatePopup.m_MarkColorID = markColorIDList[UnityEngine.Random.Range(0, markColorIDList.Count)];
		m_FlagCreatePopup.m_FlagID = flagIDList[UnityEngine.Random.Range(0, flagIDList.Count)];
		m_FlagCreatePopup.m_FlagColorID = flagColorIDList[UnityEngine.Random.Range(0, flagColorIDList.Count)];
	}

	/// <summary>
	/// Updates the random user interface color data.
	/// </summary>
	private void UpdateRandomUIColorData()
	{
		GLEnum.UserSymbolType symbolType = GLEnum.UserSymbolType.Flag;
		// The first switch maps the tab to a symbol type, and Flag stays the default for an
		// unknown tab.
		switch(m_FlagCreatePopup.ActiveTab)
		{
			case GLEnum.FlagCreateType.FlagUI:
			case GLEnum.FlagCreateType.FlagColor: 
				symbolType = GLEnum.UserSymbolType.Flag; 
				break;

			case GLEnum.FlagCreateType.MarkUI:
			case GLEnum.FlagCreateType.MarkColor: 
				symbolType = GLEnum.UserSymbolType.Mark; 
				break;
		}
		
		switch(m_FlagCreatePopup.ActiveTab)
		{
		// Shape tabs only need a new tint, while color tabs need the new shape sprite, so each
		// refreshes a different field.
		case GLEnum.FlagCreateType.FlagUI:
		case GLEnum.FlagCreateType.MarkUI:
			Color color = SNConst.GetFlagColor(symbolType, m_FlagCreatePopup.m_FlagColorID, m_FlagCreatePopup.m_MarkColorID);
			foreach(FlagItemUI item in m_FlagItemUIList)
			{
				item.UpdateColor(color);
			}
			break;
		case GLEnum.FlagCreateType.FlagColor:
		case GLEnum.FlagCreateType.MarkColor:
			string profileName = SNConst.GetFlagSpriteName(symbolType, m_FlagCreatePopup.m_FlagID, m_FlagCreatePopup.m_MarkID);
				foreach(FlagItemUI item in m_FlagItemUIList)
			{
				item.UpdateItemUI(profileName);
			}
			break;
		}
	}
	#endregion

	#region inner class, struct
	/// <summary>
	/// Flag item User Interface
	/// </summary>
	private class FlagItemUI : MonoBehaviour
	{
		#region property
		
		/// <summary>
		/// SymbolType
		/// </summary>
		public GLEnum.UserSymbolType m_SymbolType;

		/// <summary>
		/// Sympol table ID
		/// </summary>
		public int m_ID;

		/// <summary>
		/// Profile name
		/// </summary>
		public string m_ProfileName;
		
		/// <summary>
		/// Color
		/// </summary>
		public Color m_Color;

		/// <summary>
		/// Click Callback
		/// </summary>
		public Action<GLEnum.UserSymbolType, int> m_ClickCallBack;


		/// <summary>
		/// Profile sprite
		/// </summary>
		private GameObject m_PrpfileSpriteObj;
		private UISprite m_PrpfileSprite;
		#endregion

		#region method
		/// <summary>
		/// Updates the color.
		/// </summary>
		public void UpdateColor(Color updateColor)
		{
			m_Color = updateColor;
			// Before the item's Start has cached the sprite, only the field is stored, and Start
			// applies it later.
			if(m_PrpfileSprite)
				m_PrpfileSprite.color = m_Color;
		}

		/// <summary>
		/// Updates the item user interface.
		/// </summary>
		public void UpdateItemUI(string imageName)
		{
			m_ProfileName = imageName;
			// SetUIData is called only after Start, because it needs the cached sprite.
			if(m_PrpfileSprite)
				SetUIData();
		}

		/// <summary>
		/// Start
		/// </summary>
		private void Start()
		{
			FindGameObjects();
			InitStripts();

			SetUIData();
		}
		#endregion

		#region private method.
		/// <summary>
		/// Finds the game objects.
		/// </summary>
		private void FindGameObjects()
		{
			m_PrpfileSpriteObj = transform.Find("ProfileSprite").gameObject;

			m_PrpfileSprite = m_PrpfileSpriteObj.GetComponent<UISprite>();
		}

		/// <summary>
		/// Inits the stripts.
		/// </summary>
		private void InitStripts()
		{
			GL.Inst.InstallButtonEvent(gameObject, this, "OnSelectClick");
		}

		/// <summary>
		/// Sets the user interface data.
		/// </summary>
		private void SetUIData()
		{
			m_PrpfileSprite.spriteName = m_ProfileName;
			m_PrpfileSprite.color = m_Color;
			// After pixel-perfect sizing, the longer side is scaled to 60 and the aspect ratio
			// kept, for example 120x80 becomes 60x40.
			m_PrpfileSprite.MakePixelPerfect();

			// Max size guarantee
			const int MAX_SIZE = 60;
			int x = m_PrpfileSprite.width, y = m_PrpfileSprite.height;
			float rate = 0;
			// A square sprite takes the else branch and becomes 60x60.
			if(x < y)
			{
				rate = (float)x / (float)y;
				m_PrpfileSprite.height = MAX_SIZE;
				m_PrpfileSprite.width = (int)((float)MAX_SIZE * rate);
			}
			else
			{
				rate = (float)y / (float)x;
				m_PrpfileSprite.width = MAX_SIZE;
				m_PrpfileSprite.height = (int)((float)MAX_SIZE * rate);
			}
		}

		/// <summary>
		/// Raises the select click event.
		/// </summary>
		private void OnSelectClick()
		{
			GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
			// Items with no callback still play the click sound but change nothing.
			if(m_ClickCallBack != null)
				m_ClickCallBack(m_SymbolType, m_ID);
		}
		#endregion
	}
	#endregion
}
