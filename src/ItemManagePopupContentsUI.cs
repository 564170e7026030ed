/*
 * Builds the storage grid of an item management popup: on Start it finds its child objects, wires
 * the three action buttons, sizes the layout to the UI camera width and sets the button text.
 * SetTableUIData, reached from UpdateUIData and the ActiveTab setter, reloads the storage items
 * from m_TerritoryData, clears the selection, and rebuilds one background cell per storage slot
 * plus one clickable ItemUI per item, placed by its slot ID. Each ItemUI reports check changes
 * through ItemClickCallBack into m_SelectGaindIDSet, which the drop, decompose and send-to-hero
 * buttons read. Drop goes through one or two confirmations to a server delete request whose result
 * closes the popup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ItemManagePopupContentsUI : MonoBehaviour
{
  public TerritoryData m_TerritoryData;
  public ItemManagePopup m_ItemManagePopup;
  /// <summary>
  /// Panel of the hosting popup; the storage scroll panel's depth is set one above it in
  /// FindGameObjects.
  /// </summary>
  public UIPanel m_PopupPanel;
  // ----------------------------------------
  private GameObject m_ItemUIObj;
  private GameObject m_ItemUIBGSpriteObj;
  private GameObject m_ItemStorageUIObj;
  /// <summary>
  /// Inactive template cloned once per stored item; its "Profile" child is created and placed in
  /// FindGameObjects so every clone carries it.
  /// </summary>
  private GameObject m_ItemStorageItemSrcObj;
  private GameObject m_ItemStorageItemProfileParentObj;
  private GameObject m_ItemStorageItemProfileObj;
  private GameObject m_ItemStorageScrollViewObj;
  private GameObject m_ItemStorageTableObj;
  private GameObject m_ItemStorageScrollBarUIObj;
  private GameObject m_ItemStorageListObj;
  private GameObject m_ItemStorageScrollBGObj;
  /// <summary>
  /// Inactive template cloned once per storage slot for the grid background; its width, height and
  /// local position are the reference for both grid layouts.
  /// </summary>
  private GameObject m_ItemStorageScrollBGSpriteSrcObj;
  private GameObject m_ButtonUIObj;
  private GameObject m_SelectHeroBtnObj;
  private GameObject m_SelectHeroBtnLabelObj;
  private GameObject m_DropBtnObj;
  private GameObject m_DropBtnLabelObj;
  private GameObject m_DecomposeBtnObj;
  private GameObject m_DecomposeBtnLabelObj;
  private GameObject m_CapacityIconSpriteObj;
  private GameObject m_CapacityInfoLabelObj;
  // ----------------------------------------
  private UISprite m_ItemUIBGSprite;
  private UIScrollView m_ItemStorageScrollView;
  private UIPanel m_ItemStoragePanel;
  private UITable m_ItemStorageTable;
  private UISprite m_ItemStorageScrollBGSprite;
  private UILabel m_SelectHeroBtnLabel;
  private UILabel m_DropBtnLabel;
  private UILabel m_DecomposeBtnLabel;
  private UILabel m_CapacityInfoLabel;
  // ----------------------------------------
  private List<GameObject> m_ItemStorageBGList;
  /// <summary>
  /// Gained IDs of the items currently checked in the grid; cleared on every rebuild, since the
  /// rebuilt ItemUIs all start unchecked.
  /// </summary>
  private HashSet<long> m_SelectGaindIDSet;
  /// <summary>
  /// Snapshot of the storage items taken in SetTableUIData; the status label, the grid and the
  /// button handlers all read this same list.
  /// </summary>
  private List<ITerritoryHeroItemData> m_StorageItemList;

  // ---------------------------------------------------
  // MonoBehaviour
  // ---------------------------------------------------

  private void Start()
  {
    // The collections are created before FindGameObjects and the rest, so later steps can use
    // them.
    m_ItemStorageBGList = new List<GameObject>();
    m_SelectGaindIDSet = new HashSet<long>();

    // Order matters: DoStretch needs the components found here, and the column count it sets is
    // used by every later layout.
    FindGameObjects();
    InitScripts();
    DoStretch();
    SetUIData();
  }

  // ---------------------------------------------------
  // Set UI
  // ---------------------------------------------------

  public void UpdateUIData()
  {
    // Public entry to rebuild the whole grid from current territory data.
    SetTableUIData();
  }

  // ---------------------------------------------------
  // Etc
  // ---------------------------------------------------

  private void ClosePopup()
  {
    m_ItemManagePopup.ClosePopup();
  }

  /// <summary>
  /// Reads the tab from the owning popup and never stores it here, so the popup must already hold
  /// the new tab when this setter runs; the rebuilt ItemUIs read this getter to decide which items
  /// are blocked. The setter needs FindGameObjects to have run.
  /// </summary>
  public GLEnum.ItemManagePopupType ActiveTab
  {
    get
    {
      return m_ItemManagePopup.ActiveTab;
    }
    set
    {
      // ----------------------------------------
      // Base.
      // ----------------------------------------
      m_DropBtnObj.SetActive(false);
      // All three buttons are hidden first so only the one for the chosen tab ends up visible; a
      // tab value outside these three cases leaves none shown.
      m_DecomposeBtnObj.SetActive(false);
      m_SelectHeroBtnObj.SetActive(false);
      // ----------------------------------------

      switch (value)
      {
        case GLEnum.ItemManagePopupType.Drop:

          m_DropBtnObj.SetActive(true);
          break;
        case GLEnum.ItemManagePopupType.Decompose:
          m_DecomposeBtnObj.SetActive(true);
          break;
        case GLEnum.ItemManagePopupType.SendHero:
          m_SelectHeroBtnObj.SetActive(true);
          break;
      }

      // ----------------------------------------
      // Update UI.
      // ----------------------------------------
      SetTableUIData();
    }
  }

  // ---------------------------------------------------
  // FindGameObjects
  // ---------------------------------------------------

  private void FindGameObjects()
  {
    // ----------------------------------------
    m_ItemUIObj = transform.Find("Anchor_TL/Offset/ItemUI").gameObject;
    m_ItemUIBGSpriteObj = m_ItemUIObj.transform.Find("BGSprite").gameObject;
    m_ItemStorageUIObj = m_ItemUIObj.transform.Find("StorageUI").gameObject;
    m_ItemStorageItemSrcObj = m_ItemStorageUIObj.transform.Find("ScrollUI/Item").gameObject;
    // Creates the common item profile under the item template; it is moved and renamed below.
    m_ItemStorageItemProfileObj = GL.Inst.LoadCommonItemUI(m_ItemStorageItemSrcObj);
    m_ItemStorageScrollViewObj = m_ItemStorageUIObj.transform.Find("ScrollUI/ScrollView").gameObject;
    m_ItemStorageTableObj = m_ItemStorageUIObj.transform.Find("ScrollUI/ScrollView/Table").gameObject;
    m_ItemStorageScrollBarUIObj = m_ItemStorageUIObj.transform.Find("ScrollBarUI").gameObject;
    m_ItemStorageListObj = m_ItemStorageUIObj.transform.Find("ScrollUI/ScrollView/List").gameObject;
    m_ItemStorageScrollBGObj = m_ItemStorageUIObj.transform.Find("ScrollUI/ScrollView/ScrollBG").gameObject;
    m_ItemStorageScrollBGSpriteSrcObj = m_ItemStorageScrollBGObj.transform.Find("BGSprite").gameObject;
    m_ButtonUIObj = m_ItemUIObj.transform.Find("ButtonUI").gameObject;
    m_SelectHeroBtnObj = m_ButtonUIObj.transform.Find("SelectHeroBtn").gameObject;
    m_SelectHeroBtnLabelObj = m_SelectHeroBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
    m_DropBtnObj = m_ButtonUIObj.transform.Find("DropBtn").gameObject;
    m_DropBtnLabelObj = m_DropBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
    m_DecomposeBtnObj = m_ButtonUIObj.transform.Find("DecomposeBtn").gameObject;
    m_DecomposeBtnLabelObj = m_DecomposeBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
    m_CapacityIconSpriteObj = transform.Find("Anchor_TR/Offset/ButtonUI/CapacityUI/IconSprite").gameObject;
    m_CapacityInfoLabelObj = transform.Find("Anchor_TR/Offset/ButtonUI/CapacityUI/InfoLabel").gameObject;
    // ----------------------------------------
    m_ItemUIBGSprite = m_ItemUIBGSpriteObj.GetComponent<UISprite>();
    m_ItemStorageScrollView = m_ItemStorageScrollViewObj.GetComponent<UIScrollView>();
    m_ItemStoragePanel = m_ItemStorageScrollViewObj.GetComponent<UIPanel>();
    m_ItemStorageTable = m_ItemStorageTableObj.GetComponent<UITable>();
    m_ItemStorageScrollBGSprite = m_ItemStorageScrollBGSpriteSrcObj.GetComponent<UISprite>();
    m_SelectHeroBtnLabel = m_SelectHeroBtnLabelObj.GetComponent<UILabel>();
    m_DropBtnLabel = m_DropBtnLabelObj.GetComponent<UILabel>();
    m_DecomposeBtnLabel = m_DecomposeBtnLabelObj.GetComponent<UILabel>();
    m_CapacityInfoLabel = m_CapacityInfoLabelObj.GetComponent<UILabel>();
    // ----------------------------------------
    m_ItemStoragePanel.depth = (m_PopupPanel.depth + 1);
    // ----------------------------------------
    m_ItemStorageScrollBGSpriteSrcObj.SetActive(false);
    // NGUI setting that stops dragging when all content fits inside the clip area.
    m_ItemStorageScrollView.disableDragIfFits = true;
    // ----------------------------------------
    {
      // Puts the profile at (31, -31) inside the template and names it "Profile", the name
      // ItemUI.FindGameObjects looks up in each clone.
      Vector3 _localPos = m_ItemStorageItemProfileObj.transform.localPosition;
      _localPos.x = 31f;
      _localPos.y = -31f;
      m_ItemStorageItemProfileObj.transform.localPosition = _localPos;
      m_ItemStorageItemProfileObj.name = "Profile";
    }
    // Hidden so clones start inactive and ItemUI.Awake waits until their data is assigned.
    m_ItemStorageItemSrcObj.SetActive(false);
  }

  // ---------------------------------------------------
  // InitScripts
  // ---------------------------------------------------

  private void InitScripts()
  {
    // ---------------------------------------
    GL.Inst.InstallButtonMsg(m_DropBtnObj, gameObject, "OnDropBtnClick");
    // --------------------------------------
    GL.Inst.InstallButtonMsg(m_DecomposeBtnObj, gameObject, "OnDecomposeBtnClick");
    // --------------------------------------
    GL.Inst.InstallButtonMsg(m_SelectHeroBtnObj, gameObject, "OnSelectHeroBtnClick");
  }

  // ---------------------------------------------------
  // DoStretch
  // ---------------------------------------------------

  private void DoStretch()
  {
    // ----------------------------------------
    // Ratio
    // ----------------------------------------
    float _ratio = GL.Inst.UICameraScreenSize.x;
    // ----------------------------------------
    // [ItemUI]
    // ----------------------------------------
    {
      // ----------------------------------------
      // ButtonUI
      // ----------------------------------------
      {
        Vector3 _localPos = m_ButtonUIObj.transform.localPosition;
        // Right-aligns the button column 160 units in from the right edge, e.g. x = 1120 for a
        // width of 1280.
        _localPos.x = _ratio - 120f - 40f;
        m_ButtonUIObj.transform.localPosition = _localPos;
      }
    }
    // ----------------------------------------
    // [ItemStorageUI]
    // ----------------------------------------
    {
      // ----------------------------------------
      // BG
      // ----------------------------------------
      GL.Inst.StretchUIWidget(m_ItemUIBGSprite, _ratio - 40f);
      // ----------------------------------------
      // ScrollBar
      // ----------------------------------------
      {
        Vector3 _localPos = m_ItemStorageScrollBarUIObj.transform.localPosition;
        // Keeps the scrollbar 80 units in from the right edge.
        _localPos.x = _ratio - 80f;
        m_ItemStorageScrollBarUIObj.transform.localPosition = _localPos;
      }
      // ----------------------------------------
      // ScrollView
      // ----------------------------------------
      {
        Vector4 _clipRegion = m_ItemStoragePanel.baseClipRegion;
        //////////////////////////////////////////
        _clipRegion.z = _ratio - 140f;
        //////////////////////////////////////////
        _clipRegion.x = (_clipRegion.z / 2f);
        m_ItemStoragePanel.baseClipRegion = _clipRegion;
      }
      // ----------------------------------------
      // Columns
      // ----------------------------------------
      {
        // The profile's collider width is the width of one grid cell's contents.
        BoxCollider _boxCollider = m_ItemStorageItemProfileObj.GetComponent<BoxCollider>();
        ///////////////////////////////////////
        float _temp_columns = (_ratio - 140f) / (_boxCollider.size.x + (m_ItemStorageTable.padding.x * 2f));
        ///////////////////////////////////////
        m_ItemStorageTable.columns = (int)Math.Floor(_temp_columns);
      }
    }
  }

  // ---------------------------------------------------
  // SetUIData
  // ---------------------------------------------------

  private void SetUIData()
  {
    // Button texts are set once; they don't change with the tab.
    m_SelectHeroBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ItemMngSelectHero);
    m_DropBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ItemMngDrop);
    m_DecomposeBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ItemMngDecompose);
  }

  // ---------------------------------------------------
  // SetTableUIData
  // ---------------------------------------------------

  private void SetTableUIData()
  {
    // Cleared first because the grid is rebuilt below and every new ItemUI starts unchecked,
    // keeping the set in step with the check marks.
    m_SelectGaindIDSet.Clear();
    // ---------------------------------------
    // Item
    // ---------------------------------------
    {
      // Must come before the three calls below, which all read the refreshed list.
      m_StorageItemList = m_TerritoryData.GetTerritoryStorageItemDataList(null);
    }
    // ---------------------------------------
    SetStorageStatusUI();
    SetStorageBGUIData();
    SetItemStorageUI();
  }

  // ---------------------------------------------------------------------------------------------------------------------------------
  // [Private] SetStorageStatusUI
  // ---------------------------------------------------------------------------------------------------------------------------------

  private void SetStorageStatusUI()
  {
    // ----------------------------------------
    // LabelUI
    // ----------------------------------------
    {
      // Shows the item count against the maximum capacity through a localized format string.
      m_CapacityInfoLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ItemStorageStatus, StringUtil.GetCountString((long)m_StorageItemList.Count), StringUtil.GetCountString((long)m_TerritoryData.GetMaxStoageCount(false)));
      Vector3 _localPos = m_CapacityIconSpriteObj.transform.localPosition;
      {
        // Read after the text is set so the icon sits 5 units left of the new label width,
        // whatever number of digits it shows.
        _localPos.x = (-(m_CapacityInfoLabel.width + (5)));
      }
      m_CapacityIconSpriteObj.transform.localPosition = _localPos;
    }
  }

  private void SetItemStorageUI()
  {
    // ----------------------------------------
    // Destroy
    // ----------------------------------------
    NGUITools.DestroyChildren(m_ItemStorageListObj.transform);
    // ----------------------------------------
    // Script - Init
    // ----------------------------------------
    GameObject _itemObj = null;
    ItemUI _itemUI = null;
    /////////////////
    int _columnPos = 0;
    int _rowPos = 0;
    /////////////////
    Vector2 _posVec = Vector2.zero;
    /////////////////
    int _paddingX = ((int)m_ItemStorageTable.padding.x);
    int _paddingY = ((int)m_ItemStorageTable.padding.y);
    // Read from the table, where DoStretch stored the computed column count.
    int _columns = m_ItemStorageTable.columns;
    // ----------------------------------------
    // Script - Foreach
    // ----------------------------------------
    foreach (ITerritoryHeroItemData _itemData in m_StorageItemList)
    {
      // ----------------------------------------
      // Item
      // ----------------------------------------
      {
        // The clone of the inactive template is also inactive, so ItemUI.Awake runs only at
        // SetActive(true) below, after its fields are assigned.
        _itemObj = (GameObject)Instantiate(m_ItemStorageItemSrcObj);
        _itemObj.SetActive(false);
        _itemObj.transform.parent = m_ItemStorageListObj.transform;
        _itemObj.transform.localScale = Vector3.one;
        // ---------------------------------------
        _itemUI = _itemObj.AddComponent<ItemUI>();
        _itemUI.m_TerritoryHeroItemData = _itemData;
        _itemUI.m_HeroItemData = _itemData.ItemGainedData.HeroItemData;
        // ItemUI reads ActiveTab through this reference to decide whether the item is blocked.
        _itemUI.m_ContentsUI = this;
        // ---------------------------------------
        _itemUI.m_ItemClickCallBack = ItemClickCallBack;
        // ---------------------------------------
        _columnPos = (_itemData.CurSlotID % _columns);
        _rowPos = (_itemData.CurSlotID / _columns);
        // ---------------------------------------
        _posVec = m_ItemStorageScrollBGSpriteSrcObj.transform.localPosition;
        // Same cell step as the background grid, shifted half a sprite width left; e.g. width 100,
        // padding 5, column 3 gives x = src + 330 + 5 - 50 = src + 285.
        _posVec.x += ((m_ItemStorageScrollBGSprite.width + (2 * _paddingX)) * _columnPos) + (_paddingX) - (m_ItemStorageScrollBGSprite.width / 2);
        // Rows go downward in steps of height plus twice the padding, shifted half a sprite height
        // up from the matching background cell.
        _posVec.y += (-(m_ItemStorageScrollBGSprite.height + (2 * _paddingY)) * _rowPos) - (_paddingY) + (m_ItemStorageScrollBGSprite.height / 2);
        _itemObj.transform.localPosition = _posVec;
        // ----------------------------------------
        _itemObj.SetActive(true);
        // ----------------------------------------
        m_ItemStorageBGList.Add(_itemObj);
      }
    }
    // ---------------------------------------
    m_ItemStorageScrollView.ResetPosition();
  }

  /// <summary>
  /// Called by ItemUI after each toggle with the new state and the item's gained ID; adding an ID
  /// already present or removing one that is absent leaves the set unchanged.
  /// </summary>
  private void ItemClickCallBack(bool isSelect, long _gainedID)
  {
    if (isSelect == true)
    {
      m_SelectGaindIDSet.Add(_gainedID);
    }
    else
    {
      m_SelectGaindIDSet.Remove(_gainedID);
    }
  }

  // ---------------------------------------------------
  // SetStorageBGUIData
  // ---------------------------------------------------

  private void SetStorageBGUIData()
  {
    // ----------------------------------------
    // Destroy
    // ----------------------------------------
    GL.Inst.DestroyChildren(m_ItemStorageScrollBGObj.transform);
    // ----------------------------------------
    // Script - Init
    // ----------------------------------------
    GameObject _itemObj = null;
    /////////////////
    int _columnPos = 0;
    int _rowPos = 0;
    /////////////////
    Vector2 _posVec = Vector2.zero;
    /////////////////
    int _paddingX = ((int)m_ItemStorageTable.padding.x);
    int _paddingY = ((int)m_ItemStorageTable.padding.y);
    int _columns = m_ItemStorageTable.columns;
    // ---------------------------------------
    for (int _i = 0; _i < m_TerritoryData.GetMaxStoageCount(false); ++_i)
    {
      _itemObj = (GameObject)Instantiate(m_ItemStorageScrollBGSpriteSrcObj);
      _itemObj.SetActive(false);
      _itemObj.transform.parent = m_ItemStorageScrollBGObj.transform;
      _itemObj.transform.localScale = Vector3.one;
      // ---------------------------------------
      _columnPos = (_i % _columns);
      _rowPos = (_i / _columns);
      // ---------------------------------------
      _posVec = m_ItemStorageScrollBGSpriteSrcObj.transform.localPosition;
      // Cell i sits at column i % columns; e.g. width 100, padding 5, column 3 gives x = src + 110
      // * 3 + 5 = src + 335.
      _posVec.x += ((m_ItemStorageScrollBGSprite.width + (2 * _paddingX)) * _columnPos) + (_paddingX);
      // Rows step downward by height plus twice the padding, starting one padding below the
      // template.
      _posVec.y += (-(m_ItemStorageScrollBGSprite.height + (2 * _paddingY)) * _rowPos) - (_paddingY);
      _itemObj.transform.localPosition = _posVec;
      // ----------------------------------------
      _itemObj.SetActive(true);
      // ----------------------------------------
      m_ItemStorageBGList.Add(_itemObj);
    }
  }

  // ---------------------------------------------------
  // [Private] OnDropBtnClick
  // ---------------------------------------------------

  private void OnDropBtnClick()
  {
    // ----------------------------------------
    // [Check] _count
    // ----------------------------------------
    if (m_SelectGaindIDSet.Count == 0)
    {
      GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ItemDropTitle, GLEnum.MessageStringType.ItemNoSelectedItem);
      return;
    }
    // ----------------------------------------
    // Sound
    // ----------------------------------------
    GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
    // ----------------------------------------
    GL.Inst.ShowConfirmPopup(GLEnum.MessageStringType.ItemDeleteConfirmTitle, GLEnum.MessageStringType.ItemDeleteConfirmMessage, ItemDeleteConfirmCallBack);
  }

  // ---------------------------------------------------
  // [Private] OnDecomposeBtnClick
  // ---------------------------------------------------

  private void OnDecomposeBtnClick()
  {
    // ----------------------------------------
    // [Check] _count
    // ----------------------------------------
    if (m_SelectGaindIDSet.Count == 0)
    {
      GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ItemDecomposeTitle, GLEnum.MessageStringType.ItemNoSelectedItem);
      return;
    }
    // ----------------------------------------
    // Sound
    // ----------------------------------------
    GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
    // --------------------------------------------
    ITerritoryHeroItemData _territoryHeroItemData = null;
    HeroItemData _heroItemData = null;
    List<long> _itemGainedList = new List<long>();
    // --------------------------------------------
    foreach (ITerritoryHeroItemData _itemData in m_StorageItemList)
    {
      if (m_SelectGaindIDSet.Contains(_itemData.ItemGainedID) == true)
      {
        // The first selected item in list order becomes the single item whose data the break popup
        // is given; every selected ID goes into the list.
        if (_territoryHeroItemData == null)
        {
          _territoryHeroItemData = _itemData;
          _heroItemData = _itemData.ItemGainedData.HeroItemData;
          _itemGainedList.Add(_itemData.ItemGainedID);
        }
        else
        {
          _itemGainedList.Add(_itemData.ItemGainedID);
        }
      }
    }
    // --------------------------------------------
    HeroItemBreakPopup _itemBreakPopup = GL.Inst.PopupMgr.ShowPopup<HeroItemBreakPopup>();
    _itemBreakPopup.m_TerritoryHeroItemData = _territoryHeroItemData;
    _itemBreakPopup.m_HeroItemData = _heroItemData;
    // Null because the items come from territory storage, not from a hero.
    _itemBreakPopup.m_TerritoryHeroData = null;
    // --------------------------------------------
    _itemBreakPopup.m_ItemGainedList = _itemGainedList;
    // Once the break popup closes, this popup closes too.
    _itemBreakPopup.ClosePopupCallBack = ClosePopup;
  }

  // ---------------------------------------------------
  // [Private] OnSelectHeroBtnClick
  // ---------------------------------------------------

  private void OnSelectHeroBtnClick()
  {
    // ----------------------------------------
    // [Check] _count
    // ----------------------------------------
    if (m_SelectGaindIDSet.Count == 0)
    {
      GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ItemSendHeroTitle, GLEnum.MessageStringType.ItemNoSelectedItem);
      return;
    }
    // ----------------------------------------
    // Sound
    // ----------------------------------------
    GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
    // ---------------------------------------
    HeroItemActionPopup _heroItemActionPopup = GL.Inst.PopupMgr.ShowPopup<HeroItemActionPopup>();
    // Hands over a copy of the selection, so the hero popup's set is independent of any later
    // change here.
    _heroItemActionPopup.m_SelectGaindIDSet = new HashSet<long>(m_SelectGaindIDSet);
    _heroItemActionPopup.m_CloseParentPopupCallBack = ClosePopup;
  }

  // ---------------------------------------------------------------------------------------------------------------------------------
  // ---------------------------------------------------------------------------------------------------------------------------------
  // ---------------------------------------------------------------------------------------------------------------------------------

  // ---------------------------------------------------
  // [Private] ItemDeleteConfirmCallBack
  // ---------------------------------------------------

  private void ItemDeleteConfirmCallBack(bool isOK)
  {
    // Cancelling the first confirmation ends the flow.
    if (isOK == false)
    {
      return;
    }
    // ------------------------
    Dictionary<long, int> _itemSelectDict = new Dictionary<long, int>();
    bool _isLastOKCond = false;
    // ------------------------
    foreach (ITerritoryHeroItemData _itemData in m_StorageItemList)
    {
      if (m_SelectGaindIDSet.Contains(_itemData.ItemGainedID) == true)
      {
        // True once any selected item has a grade value of 2 or more, which triggers a second
        // confirmation below.
        _isLastOKCond = _isLastOKCond || ((int)_itemData.ItemGainedData.HeroItemData.ItemGrade >= 2);
        _itemSelectDict.Add(_itemData.ItemGainedData.ItemGainedID, _itemData.ItemCount);
      }
    }
    // --------------------------
    // [Check] _isLastOKCond
    // --------------------------
    if (_isLastOKCond == true)
    {
      // A second, stronger confirmation; declining it sends nothing.
      GL.Inst.ShowConfirmPopup(GLEnum.MessageStringType.ItemDeleteConfirmTitle, GLEnum.MessageStringType.ItemDeleteConfirmLastMessage, (_isLastOK) =>
      {
        if (_isLastOK == true)
        {
          GL.Inst.ShowLoadingPopup();
          // Shows the loading popup until the response arrives; both branches send the same
          // request with the same arguments.
          GL.Inst.HttpNetMgr.HeroItemDelete(-1, 2, _itemSelectDict, HeroItemDeleteCallBack);
        }
      });
    }
    else
    {
      GL.Inst.ShowLoadingPopup();
      GL.Inst.HttpNetMgr.HeroItemDelete(-1, 2, _itemSelectDict, HeroItemDeleteCallBack);
    }
  }

  // ---------------------------------------------------
  // HeroItemDeleteCallBack
  // ---------------------------------------------------

  private void HeroItemDeleteCallBack(CommonCBData cbData)
  {
    // Only a response passing the common check is handled below.
    if (GL.Inst.CheckNTCommonCBData(cbData) == true)
    {
      GL.Inst.HideLoadingPopup();

      HeroItemDeleteCBData _cbData = (cbData as HeroItemDeleteCBData);
      // Code 0 closes the popup; codes 1 to 3 show a specific failure alert whose close also
      // closes the popup; any other code only hides the loading popup.
      switch (_cbData.DeleteResCode)
      {
        case 0:
          m_ItemManagePopup.ClosePopup();
          break;
        case 1:
          GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ItemDeleteFailTitle, GLEnum.MessageStringType.ItemDeleteFailLord, ErrorCloseCallBack);
          break;
        case 2:
          GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ItemDeleteFailTitle, GLEnum.MessageStringType.ItemDeleteFailInvalidHero, ErrorCloseCallBack);
          break;
        case 3:
          GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ItemDeleteFailTitle, GLEnum.MessageStringType.ItemDeleteFailInvalidCount, ErrorCloseCallBack);
          break;
      }
    }
  }
  // ----------------------------------------------
  // [Private] ErrorCloseCallBack
  // ----------------------------------------------

  private void ErrorCloseCallBack(bool isOK)
  {
    // The popup is closed whatever the alert returns.
    m_ItemManagePopup.ClosePopup();
  }

  // ==================================================================================================================================
  // ==================================================================================================================================
  // ==================================================================================================================================

  // -------------------------------------------------
  // ItemUI
  // -------------------------------------------------

  private class ItemUI : MonoBehaviour
  {
    /// <summary>
    /// Receives the new selection state and the item's gained ID after each toggle.
    /// </summary>
    public Action<bool, long> m_ItemClickCallBack;
    public ItemManagePopupContentsUI m_ContentsUI;
    public ITerritoryHeroItemData m_TerritoryHeroItemData;
    public HeroItemData m_HeroItemData;
    // -----------------------------------------------
    private GameObject m_CheckSpriteObj;
    private GameObject m_BlockSpriteObj;
    private GameObject m_ProfileObj;

    private PopupCommonItemProfileUI profileUI;
    // -----------------------------------------------
    private bool m_IsSelect;

    // ---------------------------- ------------------
    // MonoBehaviour
    // ---------------------------------------------------

    private void Awake()
    {
      // Runs when the parent activates the clone, after it has assigned the data fields that
      // InitScripts and SetUIData read.
      m_IsSelect = false;
      FindGameObjects();
      InitScripts();
      SetUIData();
    }

    // ---------------------------------------------------------------------------------------------------------------------------------
    // [Public] UpdateUI
    // ---------------------------------------------------------------------------------------------------------------------------------

    public void UpdateUI(bool isSelect)
    {
      // Sets the check state directly without calling m_ItemClickCallBack, so the parent's
      // selection set isn't updated by this call.
      m_IsSelect = isSelect;
      SetUIData();
    }

    // ---------------------------------------------------------------------------------------------------------------------------------
    // [Private] FindGameObjects
    // ---------------------------------------------------------------------------------------------------------------------------------

    private void FindGameObjects()
    {
      m_CheckSpriteObj = transform.Find("CheckSprite").gameObject;
      m_BlockSpriteObj = transform.Find("BlockSprite").gameObject;
      // The "Profile" child exists because the parent created and renamed it in the template
      // before cloning.
      m_ProfileObj = transform.Find("Profile").gameObject;
      // Hidden at first; SetUIData decides whether it shows.
      m_BlockSpriteObj.SetActive(false);
    }

    // ---------------------------------------------------------------------------------------------------------------------------------
    // [Private] InitScripts
    // ---------------------------------------------------------------------------------------------------------------------------------

    private void InitScripts()
    {
      // Deactivated while the component is added so its data is assigned before it initializes on
      // reactivation.
      m_ProfileObj.SetActive(false);
      profileUI = m_ProfileObj.AddComponent<PopupCommonItemProfileUI>();
      profileUI.m_TerritoryHeroItemData = m_TerritoryHeroItemData;
      profileUI.m_HeroItemData = m_HeroItemData;
      m_ProfileObj.SetActive(true);
      // ---------------------------------------
      // Button
      // ---------------------------------------
      GL.Inst.InstallButtonMsg(m_ProfileObj, gameObject, "OnItemClick");
    }

    // ---------------------------------------------------------------------------------------------------------------------------------
    // [Private] SetUIData
    // ---------------------------------------------------------------------------------------------------------------------------------

    private void SetUIData()
    {
      // Only Decompose blocks anything: there, items outside the Equipment category get the block
      // mark.
      m_CheckSpriteObj.SetActive(m_IsSelect);
      // In the break-down tab, items other than equipment are shown blocked.
      if (m_ContentsUI.ActiveTab == GLEnum.ItemManagePopupType.Decompose && m_TerritoryHeroItemData.ItemGainedData.HeroItemData.ItemCategory != GLEnum.ItemCategory.Equipment)
      {
        m_BlockSpriteObj.SetActive(true);
      }
      else
      {
        m_BlockSpriteObj.SetActive(false);
      }
    }

    // ---------------------------------------------------------------------------------------------------------------------------------
    // [Private] OnItemClick
    // ---------------------------------------------------------------------------------------------------------------------------------

    private void OnItemClick()
    {
      // Blocked items ignore clicks, so they can never enter the parent's selection set in the
      // Decompose tab.
      if (m_ContentsUI.ActiveTab == GLEnum.ItemManagePopupType.Decompose && m_TerritoryHeroItemData.ItemGainedData.HeroItemData.ItemCategory != GLEnum.ItemCategory.Equipment)
      {
        return;
      }
      // ------------------------
      m_IsSelect = !m_IsSelect;
      m_CheckSpriteObj.SetActive(m_IsSelect);
      // ---------------------------------------
      if (m_ItemClickCallBack != null)
        m_ItemClickCallBack(m_IsSelect, m_TerritoryHeroItemData.ItemGainedID);
    }
  }
}
