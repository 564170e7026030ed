/*
 * Configures and opens a sort or select popup with a main and a sub check box list, then reports
 * the choices when it closes. Callers set the public fields after construction; InitScripts copies
 * them into the SelectBoxPopupContensUI component and hands it the same two dictionaries. On
 * DestroyPopup, if m_IsChange is set and the main callback exists, the dictionary values go to the
 * callbacks as lists. FindGameObjects loads the prefab and finds ContentsUI before calling the
 * base version.
 */
using System.Collections.Generic;
using UnityEngine;

public class SelectBoxPopup : ScalablePopupBase
{
	/// <summary>
	/// Each callback receives the values of its dictionary; the sub callback is only reached when
	/// the main callback is also set.
	/// </summary>
	public System.Action<List<int>> m_SelectBoxCallback = null;
	public System.Action<List<int>> m_SubSelectBoxCallback = null;
	
	/// <summary>
	/// Passed by reference to m_ContentsUI, so entries added through it are what DestroyPopup
	/// reports; only the values are sent.
	/// </summary>
	private Dictionary<int, int> m_SelectedDict = null;
	private Dictionary<int, int> m_SubSelectedDict = null;
	
	public string m_TitleString = null;
	public string m_TipString = null;
	public string m_ContentsTitleString = null;
	
	public List<CheckBoxItem> m_CheckBoxItemList = null;
	public List<CheckBoxItem> m_SubCheckBoxItemList = null;
	public int m_MaxSelectCount = 0;
	public int m_MinSelectCount = 0;
	public int m_SubMaxSelectCount = 0;
	public int m_SubMinSelectCount = 0;

	private GameObject m_ContentsUIObj = null;
    private SelectBoxPopupContensUI m_ContentsUI = null;

	/// <summary>
	/// If this stays false, closing the popup calls neither callback.
	/// </summary>
	public bool m_IsChange = false;

	/// <summary>
	/// Defaults: exactly one main selection, zero to two sub selections, and sort title strings.
	/// </summary>
	public SelectBoxPopup()
	{
        m_TitleString = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.SortTitle);
        m_TipString = null;
        m_ContentsTitleString = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.SortSubTitle);
        m_CheckBoxItemList = null;
        m_SubCheckBoxItemList = null;
        m_MaxSelectCount = 1;
        m_MinSelectCount = 1;
        m_SubMaxSelectCount = 2;
        m_SubMinSelectCount = 0;
        m_SelectedDict = new Dictionary<int, int>();
        m_SubSelectedDict = new Dictionary<int, int>();
        m_IsChange = false;
	}

	public override void LoadPopup ()
	{
		base.LoadPopup();
    }

	public override void LateLoadPopup ()
	{
		base.LateLoadPopup();
	}

	/// <summary>
	/// Each callback is cleared after it is called, so a later DestroyPopup will not call it again.
	/// </summary>
	public override void DestroyPopup ()
	{
        if (m_IsChange && m_SelectBoxCallback != null)
		{
		    if(m_SelectBoxCallback != null)
			{
				List<int> selectList = new List<int>();
				
				foreach(int itemType in m_SelectedDict.Values)
				{
					selectList.Add(itemType);
				}
	
				m_SelectBoxCallback(selectList);
				m_SelectBoxCallback = null;
			}
	
			if(m_SubSelectBoxCallback != null)
			{
				List<int> subSelectList = new List<int>();
				
				foreach(int itemType in m_SubSelectedDict.Values)
				{
					subSelectList.Add(itemType);
				}
	
				m_SubSelectBoxCallback(subSelectList);
				m_SubSelectBoxCallback = null;
			}
		}
		
		base.DestroyPopup();
	}

	//# 최초 로딩시 1번
	protected override void FindGameObjects()
	{
		// The prefab is created under the game UI root; PopupPanel and ContentsUI must exist at
		// these paths.
		m_PopupRootObj = Instantiate(Resources.Load("Prefabs/Popup/SelectBoxPopup")) as GameObject;
		m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;
		m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;
		
		m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;
		
		base.FindGameObjects();
	}

	protected override void InitScripts()
	{
		// The lists and dictionaries are passed as references, not copies.
		m_ContentsUI = m_ContentsUIObj.AddComponent<SelectBoxPopupContensUI>();
		m_ContentsUI.m_SelectBoxPopup = this;
		m_ContentsUI.m_TitleString = m_TitleString;
		m_ContentsUI.m_TipString = m_TipString;
		m_ContentsUI.m_ContentsTitleString = m_ContentsTitleString;
		m_ContentsUI.m_CheckBoxItemList = m_CheckBoxItemList;
		m_ContentsUI.m_SubCheckBoxItemList = m_SubCheckBoxItemList;
		m_ContentsUI.m_MaxSelectCount = m_MaxSelectCount;
		m_ContentsUI.m_MinSelectCount = m_MinSelectCount;
		m_ContentsUI.m_SubMaxSelectCount = m_SubMaxSelectCount;
		m_ContentsUI.m_SubMinSelectCount = m_SubMinSelectCount;
		
		m_ContentsUI.m_SelectedDict = m_SelectedDict;
		m_ContentsUI.m_SubSelectedDict = m_SubSelectedDict;
		
		base.InitScripts();
	}
	
	/// <summary>
	/// Plain data for one check box; the default and two- and three-argument constructors make it
	/// enabled, and only the four-argument overload sets IsEnable. The two-argument form leaves it
	/// unchecked.
	/// </summary>
	public class CheckBoxItem
	{
	    private string m_IconSpriteName = null;
	    private GLEnum.ButtonStringType m_itemNameType;
	    private bool m_IsEnable = false;
	    private bool m_IsCheck = false;
	    
	    public string IconSpriteName
	    {
	        get
	        {
	            return m_IconSpriteName;
	        }
	        set
	        {
	            m_IconSpriteName = value;
	        }
	    }
	    
	    public GLEnum.ButtonStringType ItemNameType
	    {
	        get
	        {
	            return m_itemNameType;
	        }
	        set
	        {
	            m_itemNameType = value;
	        }
	    }
	    
	    public bool IsEnable
	    {
	        get
	        {
	            return m_IsEnable;
	        }
	        set
	        {
	            m_IsEnable = value;
	        }
	    }
	    
	    public bool IsCheck
	    {
	        get
	        {
	            return m_IsCheck;
	        }
	        set
	        {
	            m_IsCheck = value;
	        }
	    }
	    
        public CheckBoxItem()
        {
            m_IconSpriteName = null;
            m_itemNameType = GLEnum.ButtonStringType.None;
            m_IsEnable = true;
            m_IsCheck = false;
        }
        
	    public CheckBoxItem(string iconName, GLEnum.ButtonStringType itemNameType) : this(iconName, itemNameType, false)
	    {
	    }
	    
	    public CheckBoxItem(string iconName, GLEnum.ButtonStringType itemNameType, bool check)
	    {
	        m_IconSpriteName = iconName;
	        m_itemNameType = itemNameType;
	        m_IsEnable = true;
	        m_IsCheck = check;
	    }
	    
	    public CheckBoxItem(string iconName, GLEnum.ButtonStringType itemNameType, bool check, bool enable)
	    {
	        m_IconSpriteName = iconName;
	        m_itemNameType = itemNameType;
	        m_IsEnable = enable;
	        m_IsCheck = check;
	    }
	}
}
