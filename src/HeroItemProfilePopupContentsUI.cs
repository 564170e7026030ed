/*
 * Shows one hero item in a popup: its name, attribute, description and a list of effect rows,
 * followed by a grid of action buttons chosen from where the item is stored and the state of the
 * hero that holds it. Start resolves the child objects of a fixed prefab layout, attaches a
 * PopupCommonItemProfileUI to a loaded item widget, fills the labels, and then sizes the
 * backgrounds from the effect rows and button rows. Button presses come in through the nested
 * ItemButton component, and OnButtonCallBack routes them to handlers for moving, deleting, using,
 * enchanting or decomposing the item. Each handler changes territory data locally, opens another
 * popup, or sends an HTTP request whose callback shows an alert chosen by result code. The public
 * data fields must be assigned before Start runs, and outside code calls UpdateUIData to refresh
 * the view or to close the popup after a move.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class HeroItemProfilePopupContentsUI : MonoBehaviour
{
    /// <summary>
    /// Smallest vertical step between two effect rows; a row whose printed label is shorter than
    /// this still moves the next row down by this amount.
    /// </summary>
    private const float                                 BUFF_DESC_YGAP  = 25.0f;
    /// <summary>
    /// Vertical distance between button rows, and also the unit in which SetButtonUIData reports
    /// the height of the button area.
    /// </summary>
    private const float                                 BUTTON_YGAP = 60.0f;

    /// <summary>
    /// Height of the item area when the item has no effects; SetBuffUIData adds its extra rows on
    /// top of this.
    /// </summary>
    private const float                                 ITEM_BG_DEFAULT_HEIGHT = 150.0f;


    // EXTERNAL DATA

	public HeroItemProfilePopup                         m_HeroItemProfilePopup;

    /// <summary>
    /// Owned item entry. When it is null, the popup shows only static item data, offers only the
    /// Close button, and every action handler returns at once.
    /// </summary>
    public ITerritoryHeroItemData                       m_TerritoryHeroItemData = null;
    /// <summary>
    /// Static item definition used for the name, description, attribute, category, grade, type,
    /// effects and rewards; the code reads it without null checks, so it has to be set before
    /// Start.
    /// </summary>
    public HeroItemData                                 m_HeroItemData = null;
    public TerritoryData                                m_TerritoryData = null;
    public TerritoryHeroData                            m_TerritoryHeroData = null;
    /// <summary>
    /// With WareHouse, OnButtonCallBack ignores Equip, Unequip and Storage presses. The Inventory
    /// button set offers Equip only while this stays None.
    /// </summary>
    public GLEnum.ItemButtonOption                      m_ItemButtonOption = GLEnum.ItemButtonOption.None;

    /// <summary>
    /// Set when a move is applied locally or a transfer reports success, so that the next
    /// UpdateUIData closes the popup instead of refreshing it.
    /// </summary>
    private bool                                        m_IsChange;


    // GAMEOBJECT & COMPONENT
    private GameObject                                  m_BGSrpiteObj;
    private GameObject                                  m_CloseBtnObj;

    private GameObject                                  m_ItemUIObj;
    private GameObject                                  m_ItemUIBGSpriteObj;
    private GameObject                                  m_ItemProfileParentObj;
    private GameObject                                  m_ItemProfileObj;

    private GameObject                                  m_EffectUIObj;
    /// <summary>
    /// The smoke and firework objects are hidden templates; the effect coroutines clone them for
    /// each playback and destroy the clones afterwards.
    /// </summary>
    private GameObject                                  m_SmokeEffectSrcObj;
    private GameObject                                  m_FireworkEffectSrcObj;
    private GameObject                                  m_ItemNameLabelObj;
    private GameObject                                  m_ItemStatLabelObj;
    private GameObject                                  m_ItemAttrLabelObj;
    private GameObject                                  m_ItemDescLabelObj;
    private GameObject                                  m_SeperateSpriteObj;

    private GameObject                                  m_ItemBuffInfoObj;
    private GameObject                                  m_ItemBuffTitleLabelObj;
    /// <summary>
    /// Hidden template for one effect row. Its parent receives the clones and is emptied on each
    /// rebuild.
    /// </summary>
    private GameObject                                  m_ItemBuffInfoItemSrcObj;

    private GameObject                                  m_ButtonUIObj;
    /// <summary>
    /// Hidden template for one action button, cloned and emptied the same way as the effect rows.
    /// </summary>
    private GameObject                                  m_ButtonItemSrcObj;

    private UISprite                                    m_BGSprite;
    private UISprite                                    m_ItemUIBGSprite;
    private UILabel                                     m_ItemNameLabel;
    private UILabel                                     m_ItemStatLabel;
    private UILabel                                     m_ItemAttrLabel;
    private UILabel                                     m_ItemDescLabel;
    private UILabel                                     m_ItemBuffTitleLabel;

    private PopupCommonItemProfileUI                    m_ItemUI = null;

    /// <summary>
    /// Gained item record for the current entry, which carries EnchantValue. SetUIData and
    /// UpdateUIData fill it, and SetBuffUIData and EnchantItem read it.
    /// </summary>
    private TerritoryData.ItemGainedData                m_ItemGainedData = null;
    /// <summary>
    /// Buttons made by the most recent SetButtonUIData call; UseItem greys them out while its
    /// request is pending.
    /// </summary>
    private List<ItemButton>                            m_ItemButtonList = null;


    // INITIALIZE
	void Start () 
    {
        // The order matters. FindGameObjects has to run before InitScripts, which uses the close
        // button and the loaded item widget. SetUIData has to run before SetItemUIData, because it
        // fills m_ItemGainedData, whose EnchantValue the effect rows display.
        m_IsChange = false;

        m_ItemGainedData = null;

        // The list is created only here, so SetButtonUIData and UseItem depend on Start having run
        // first.
        m_ItemButtonList = new List<ItemButton>();

        FindGameObjects();

        InitScripts();

        SetUIData();
        SetItemUIData();
	}
    
    /// <summary>
    /// Called from outside after item data changes. When a move has set m_IsChange, the popup
    /// closes. When there is no entry, or the lookup again finds none, consumables get their layout
    /// rebuilt and any other category closes the popup. When the entry is found, the gained data,
    /// profile widget and labels are refreshed, but the layout is rebuilt only for categories other
    /// than Item.
    /// </summary>
    public void UpdateUIData()
    {
        if (m_IsChange)
        {
            m_HeroItemProfilePopup.ClosePopup();
        }
        else
        {
            if (m_TerritoryHeroItemData == null)
            {
                if (m_HeroItemData.ItemCategory == GLEnum.ItemCategory.Item)
                {
                    if (m_ItemUI)
                    {
                        m_ItemUI.UpdateUIData(m_TerritoryHeroItemData);
                    }

                    SetItemUIData();
                }
                else
                {
                    m_HeroItemProfilePopup.ClosePopup();
                }
            }
            else
            {
                // Looks the entry up again by its current store type and gained id; a null result
                // here takes the same path as having no entry.
                m_TerritoryHeroItemData = m_TerritoryData.GetCurrectHeroItemData(m_TerritoryHeroData, m_TerritoryHeroItemData.ItemStoreType, m_TerritoryHeroItemData.ItemGainedID);

                if (m_TerritoryHeroItemData == null)
                {
                    if (m_HeroItemData.ItemCategory == GLEnum.ItemCategory.Item)
                    {
                        if (m_ItemUI)
                        {
                            m_ItemUI.UpdateUIData(m_TerritoryHeroItemData);
                        }

                        SetItemUIData();
                    }
                    else
                    {
                        m_HeroItemProfilePopup.ClosePopup();
                    }
                }
                else
                {
                    // Refreshed before SetUIData, so the enchant shown in the name and passed to
                    // the effect descriptions matches the new entry.
                    m_ItemGainedData = m_TerritoryData.GetItemGainedData(m_TerritoryHeroItemData.ItemGainedID);

                    if (m_ItemUI)
                    {
                        m_ItemUI.UpdateUIData(m_TerritoryHeroItemData);
                    }

                    SetUIData();

                    // On this path an Item category entry keeps its current effect rows and
                    // buttons; only its labels and profile widget are refreshed.
                    if (m_HeroItemData.ItemCategory != GLEnum.ItemCategory.Item)
                    {
                        SetItemUIData();
                    }
                }
            }
        }
    }

    //---------------------------------------------------------------------------------------------------
    // FindGameObjects
    //---------------------------------------------------------------------------------------------------
    private void FindGameObjects()
    {
        // Every path is fixed in the prefab hierarchy. If Find returns null, reading .gameObject
        // throws, so renaming or moving any of these children makes Start fail.
        m_BGSrpiteObj                   = transform.Find("Anchor_MM/Offset/BGSprite").gameObject;
        m_CloseBtnObj                   = transform.Find("Anchor_MM/Offset/CloseBtn").gameObject;

        m_ItemUIObj                     = transform.Find("Anchor_MM/Offset/ItemUI").gameObject;
        m_ItemUIBGSpriteObj             = m_ItemUIObj.transform.Find("BGSprite").gameObject;
        m_ItemProfileParentObj          = m_ItemUIObj.transform.Find("ItemProfile").gameObject;
        // The item widget is created under the ItemProfile node by GL.Inst.LoadCommonItemUI, and
        // InitScripts attaches the profile component to the returned object.
        m_ItemProfileObj                = GL.Inst.LoadCommonItemUI(m_ItemProfileParentObj);

        m_EffectUIObj                   = m_ItemUIObj.transform.Find("EffectUI").gameObject;
        m_SmokeEffectSrcObj             = m_EffectUIObj.transform.Find("SmokeEffect").gameObject;
        m_FireworkEffectSrcObj          = m_EffectUIObj.transform.Find("FireworkEffect").gameObject;
        m_ItemNameLabelObj              = m_ItemUIObj.transform.Find("LabelOffset/ItemNameLabel").gameObject;
        m_ItemStatLabelObj              = m_ItemUIObj.transform.Find("LabelOffset/ItemStatLabel").gameObject;
        m_ItemAttrLabelObj              = m_ItemUIObj.transform.Find("LabelOffset/ItemAttrLabel").gameObject;
        m_ItemDescLabelObj              = m_ItemUIObj.transform.Find("LabelOffset/ItemDescLabel").gameObject;
        m_SeperateSpriteObj             = m_ItemUIObj.transform.Find("SeperateSprite").gameObject;

        m_ItemBuffInfoObj               = m_ItemUIObj.transform.Find("BuffInfo").gameObject;
        m_ItemBuffTitleLabelObj         = m_ItemBuffInfoObj.transform.Find("TitleLabel").gameObject;
        m_ItemBuffInfoItemSrcObj        = m_ItemBuffInfoObj.transform.Find("Detail/Item").gameObject;

        m_ButtonUIObj                   = transform.Find("Anchor_MM/Offset/ButtonUI").gameObject;
        m_ButtonItemSrcObj              = m_ButtonUIObj.transform.Find("ButtonItemUI").gameObject;

        m_BGSprite                      = m_BGSrpiteObj.GetComponent<UISprite>();
        m_ItemUIBGSprite                = m_ItemUIBGSpriteObj.GetComponent<UISprite>();
        m_ItemNameLabel                 = m_ItemNameLabelObj.GetComponent<UILabel>();
        m_ItemStatLabel                 = m_ItemStatLabelObj.GetComponent<UILabel>();
        m_ItemAttrLabel                 = m_ItemAttrLabelObj.GetComponent<UILabel>();
        m_ItemDescLabel                 = m_ItemDescLabelObj.GetComponent<UILabel>();
        m_ItemBuffTitleLabel            = m_ItemBuffTitleLabelObj.GetComponent<UILabel>();

        // The templates are hidden so that only their clones are visible. Clones start inactive as
        // well and are switched on after they are positioned.
        m_ItemBuffInfoItemSrcObj.SetActive(false);
        m_ButtonItemSrcObj.SetActive(false);

        m_SmokeEffectSrcObj.SetActive(false);
        m_FireworkEffectSrcObj.SetActive(false);
    }

    //---------------------------------------------------------------------------------------------------
    // InitScripts
    //---------------------------------------------------------------------------------------------------
    private void InitScripts()
    {
        // The click is bound to the method name as a string, so renaming OnCloseBtnClick silently
        // breaks the close button.
        GL.Inst.InstallButtonEvent(m_CloseBtnObj, this, "OnCloseBtnClick");

        // In Unity, a component added to an inactive object does not run Awake until the object is
        // activated. Deactivating the widget first means the profile component only starts up
        // after its three data fields have been assigned.
        m_ItemProfileObj.SetActive(false);

        m_ItemUI = m_ItemProfileObj.AddComponent<PopupCommonItemProfileUI>();
        m_ItemUI.m_TerritoryHeroItemData = m_TerritoryHeroItemData;
        m_ItemUI.m_HeroItemData = m_HeroItemData;
        m_ItemUI.m_TerritoryHeroData = m_TerritoryHeroData;

        m_ItemProfileObj.SetActive(true);
    }

    /// <summary>
    /// Fills the text labels. The name is built from the enchant format message when the gained
    /// record has an enchant value above zero; otherwise it is the plain item name. The stat label
    /// is always cleared.
    /// </summary>
    private void SetUIData()
    {
        m_ItemBuffTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ItemEffect);

        string itemNameMsg = m_HeroItemData.Name;
        if (m_TerritoryHeroItemData != null && m_TerritoryData != null)
        {
            // This assignment is a side effect that SetBuffUIData relies on. When the entry or the
            // territory is null, m_ItemGainedData keeps whatever value it had before.
            m_ItemGainedData = m_TerritoryData.GetItemGainedData(m_TerritoryHeroItemData.ItemGainedID);

            if (m_ItemGainedData != null && m_ItemGainedData.EnchantValue > 0)
            {
                itemNameMsg = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.ItemEnchantFormat, m_ItemGainedData.EnchantValue.ToString(), m_HeroItemData.Name);
            }
        }

        m_ItemNameLabel.text = itemNameMsg;
        m_ItemStatLabel.text = string.Empty;
        m_ItemAttrLabel.text = StringUtil.GetItemAttriName(m_HeroItemData.ItemAttribute);
        m_ItemDescLabel.text = m_HeroItemData.Description;
    }

    /// <summary>
    /// Sizes and places the whole panel. For example, two effect rows that each print 20 high step
    /// down 25 each, so the item area is 150 + 45 + 50 = 245. Three buttons end on row 1, which
    /// gives 120. The background is then 245 + 120 + 40 = 405, the item area sits at 202.5 - 15 =
    /// 187.5, the buttons at -202.5 + 120 - 10 = -92.5, and the close button at 202.5.
    /// </summary>
    private void SetItemUIData()
    {
        Vector3 uiPos = Vector3.zero;

        float itemBGSpriteHeight = 0.0f;

        itemBGSpriteHeight = SetBuffUIData();
        // Only the height changes; the current width of the sprite is passed back in unchanged.
        GL.Inst.StretchUIWidget(m_ItemUIBGSprite, (float)m_ItemUIBGSprite.width, itemBGSpriteHeight);


        float btnUIHeight = SetButtonUIData();

        float bgSpriteHeight = itemBGSpriteHeight + btnUIHeight + 40.0f;
        GL.Inst.StretchUIWidget(m_BGSprite, (float)m_BGSprite.width, bgSpriteHeight);

        // Positions are measured from the centre of the background: the item area hangs from just
        // below the top edge, and the button area sits one button-area height above the bottom
        // edge.
        uiPos.y = bgSpriteHeight * 0.5f - 15.0f;
        m_ItemUIObj.transform.localPosition = uiPos;
        uiPos.y = -bgSpriteHeight * 0.5f + btnUIHeight - 10.0f;
        m_ButtonUIObj.transform.localPosition = uiPos;

        // The close button keeps its own x and z and moves only vertically, to the top edge of the
        // background.
        uiPos = m_CloseBtnObj.transform.localPosition;
        uiPos.y = bgSpriteHeight * 0.5f;
        m_CloseBtnObj.transform.localPosition = uiPos;
    }

    /// <summary>
    /// Rebuilds the effect rows and returns the resulting item area height. It is safe to call
    /// repeatedly because previous rows are cleared first.
    /// </summary>
    private float SetBuffUIData()
    {
        int equipDataCount = m_HeroItemData.EffectList.Count;

        GL.Inst.DestroyChildren(m_ItemBuffInfoItemSrcObj.transform.parent);

        // With zero effects, both the separator and the effect block are hidden, and the default
        // height is returned without creating any rows.
        m_SeperateSpriteObj.SetActive(equipDataCount > 0);
        m_ItemBuffInfoObj.SetActive(equipDataCount > 0);

        float itemBGSpriteHeight = ITEM_BG_DEFAULT_HEIGHT;
        if (equipDataCount == 0)
        {
            return itemBGSpriteHeight;
        }

        // A fixed 45 is added once whenever at least one effect row is shown, on top of the rows'
        // own heights.
        itemBGSpriteHeight += 45.0f;

        Vector3 uiPos = Vector3.zero;

        GameObject buffItemObj;
        UISprite iconSprite = null;
        UILabel descLabel = null;

        HeroItemData.EffectData effectData = null;
        HeroItemData.EquipEffectData equipEffectData = null;

        float buffYHeight = 0;

        int enchantValue = 0;
        // Without a gained record, the descriptions are built with enchant value 0.
        if (m_ItemGainedData != null)
        {
            enchantValue = m_ItemGainedData.EnchantValue;
        }

        for (int i = 0; i < equipDataCount; ++i)
        {
            effectData = m_HeroItemData.EffectList[i];

            buffItemObj = (GameObject)Instantiate(m_ItemBuffInfoItemSrcObj);
            buffItemObj.transform.parent = m_ItemBuffInfoItemSrcObj.transform.parent;
            buffItemObj.transform.localScale = Vector3.one;
            // Each clone stays inactive until its icon, text and position are set.
            buffItemObj.SetActive(false);

            iconSprite = buffItemObj.transform.Find("IconSprite").GetComponent<UISprite>();
            descLabel = buffItemObj.transform.Find("InfoLabel").GetComponent<UILabel>();

            // When no equip effect definition exists for the type, only the icon is hidden; the
            // description text is still shown.
            equipEffectData = DM.Inst.GetHeroItemEquipEffectData(effectData.EquipEffectType);
            if (equipEffectData == null)
            {
                iconSprite.gameObject.SetActive(false);
            }
            else
            {
                iconSprite.spriteName = equipEffectData.ProfileSpriteName;
            }

            descLabel.text = effectData.EnchantDescription(enchantValue);

            // Each row starts from the template's position and moves down by the total height of
            // the rows before it, so the first row sits exactly where the template is.
            uiPos = m_ItemBuffInfoItemSrcObj.transform.localPosition;
            uiPos.y -= buffYHeight;
            buffItemObj.transform.localPosition = uiPos;

            buffItemObj.SetActive(true);

            // The printed size is read after the text is assigned. Five units of padding are added
            // and the result is clamped to at least 25. For example, a printed height of 40
            // advances 45, and a printed height of 12 advances 25.
            buffYHeight += Mathf.Max(descLabel.printedSize.y + 5.0f, BUFF_DESC_YGAP);
        }

        itemBGSpriteHeight += buffYHeight;
        return itemBGSpriteHeight;
    }

    /// <summary>
    /// Picks the list of button slots, lays them out in two columns, and returns the button area
    /// height. A None slot takes up a grid cell but creates no button.
    /// </summary>
    private float SetButtonUIData()
    {
        m_ItemButtonList.Clear();

        GL.Inst.DestroyChildren(m_ButtonItemSrcObj.transform.parent);

        List<GLEnum.ItemButtonType> btnSlotGroupList = new List<GLEnum.ItemButtonType>();

        // A static item view without an owned entry offers only Close.
        if (m_TerritoryHeroItemData == null)
        {
            btnSlotGroupList.Add(GLEnum.ItemButtonType.Close);
        }
        else
        {
            // A hero that is no longer in the territory also gets only Close.
            if(m_TerritoryHeroData != null && !m_TerritoryHeroData.IsExistInTerritory())
            {
                btnSlotGroupList.Add(GLEnum.ItemButtonType.Close);
            }
            else
            {
                GLEnum.ItemStoreType curItemStoreType = m_TerritoryData.GetCurrectHeroItemStoreType(m_TerritoryHeroItemData);
                bool                isItemCategoryEquipment = m_HeroItemData.ItemCategory == GLEnum.ItemCategory.Equipment;
                bool                isLordHero = (m_TerritoryHeroData == null) ? false : m_TerritoryData.IsLordHero(m_TerritoryHeroData);
                // A hero counts as deployed when it is placed in a building, on patrol or in
                // training. Both flags are false when there is no hero data.
                bool                isDeployedHero = (m_TerritoryHeroData == null) ? false : m_TerritoryData.IsHeroDeployedBuilding(m_TerritoryHeroData.HiredID) || 
                                                                                             m_TerritoryData.IsPatrolHero(m_TerritoryHeroData.HiredID) || 
                                                                                             m_TerritoryData.IsTrainingHero(m_TerritoryHeroData.HiredID);

                // The first slot is Drop for equipment and SendHero for anything else. It is left
                // out only when the item is equipped on a lord or a deployed hero.
                if (curItemStoreType != GLEnum.ItemStoreType.Equiped || (isLordHero == false && isDeployedHero == false))
                {
                    btnSlotGroupList.Add(isItemCategoryEquipment == true ? GLEnum.ItemButtonType.Drop : GLEnum.ItemButtonType.SendHero);
                }

                // Example: equipment in the inventory of a free hero, with option None, gives
                // Drop, Storage, Decomp and Equip, which forms a 2x2 grid. A consumable in the
                // inventory gives SendHero, Storage, None and Use, so the left cell of the second
                // row stays empty.
                switch (curItemStoreType)
                {
                    case GLEnum.ItemStoreType.Equiped:
                        {
                            // When the item is equipped on a lord or a deployed hero, the first
                            // slot was skipped, so Close is the only entry and is drawn centred.
                            if (isLordHero == true || isDeployedHero == true)
                            {
                                btnSlotGroupList.Add(GLEnum.ItemButtonType.Close);
                            }
                            else
                            {
                                btnSlotGroupList.Add(GLEnum.ItemButtonType.Storage);
                                // When the item is not equipment, None holds the left cell of the
                                // second row, so Unequip still lands in the right column.
                                btnSlotGroupList.Add(isItemCategoryEquipment == true ? GLEnum.ItemButtonType.Decomp : GLEnum.ItemButtonType.None);
                                btnSlotGroupList.Add(GLEnum.ItemButtonType.Unequip);
                        }  
                        }
                        break;
                    case GLEnum.ItemStoreType.Inventory:
                        {                                    
                            btnSlotGroupList.Add(GLEnum.ItemButtonType.Storage);
                            btnSlotGroupList.Add(isItemCategoryEquipment == true ? GLEnum.ItemButtonType.Decomp : GLEnum.ItemButtonType.None);

                            if (m_HeroItemData.ItemCategory == GLEnum.ItemCategory.Item)
                            {
                                btnSlotGroupList.Add(GLEnum.ItemButtonType.Use);
                            }
                            else if (m_HeroItemData.ItemCategory == GLEnum.ItemCategory.Equipment &&
                                     m_ItemButtonOption == GLEnum.ItemButtonOption.None &&
                                     isLordHero == false && isDeployedHero == false)
                            {
                                btnSlotGroupList.Add(GLEnum.ItemButtonType.Equip);
                            }
                        }
                        break;
                    case GLEnum.ItemStoreType.Storage:
                        {
                            btnSlotGroupList.Add(GLEnum.ItemButtonType.SendHero);

                            if (m_HeroItemData.ItemCategory == GLEnum.ItemCategory.Item)
                            {
                                btnSlotGroupList.Add(GLEnum.ItemButtonType.None);
                                btnSlotGroupList.Add(GLEnum.ItemButtonType.Use);
                            }
                            else if (m_HeroItemData.ItemCategory == GLEnum.ItemCategory.Equipment)
                            {
                                // Example: equipment in storage gives Drop, SendHero and Enchant,
                                // plus Equip when a free hero is attached, which makes a 2x2 grid.
                                btnSlotGroupList.Add(GLEnum.ItemButtonType.Enchant);

                                // Unlike the Inventory case, Equip here requires hero data but
                                // ignores m_ItemButtonOption.
                                if (m_TerritoryHeroData != null && isLordHero == false && isDeployedHero == false)
                                {
                                    btnSlotGroupList.Add(GLEnum.ItemButtonType.Equip);
                                }
                            }
                        }
                        break;
                }
            }       
        }


        GameObject      itemObj = null;
        Vector3         uiPos = Vector3.zero;

        int             xIndex = 0;
        int             yIndex = 0;

        // Even indices use the template's x and odd indices mirror it, giving left and right
        // columns. Each pair of indices shares a row, so index 3 is the right cell of the second
        // row.
        for (int i = 0; i < btnSlotGroupList.Count; ++i)
        {
            xIndex = i % 2;
            yIndex = i / 2;

            GLEnum.ItemButtonType btnType = btnSlotGroupList[i];

            // Skipped slots still use up an index, so the buttons after them keep their intended
            // cells.
            if(btnType == GLEnum.ItemButtonType.None)
            {
                continue;
            }

            itemObj = (GameObject)Instantiate(m_ButtonItemSrcObj);
            itemObj.SetActive(false);
            itemObj.transform.parent = m_ButtonItemSrcObj.transform.parent;
            itemObj.transform.localScale = Vector3.one;

            ItemButton itemBtn = itemObj.AddComponent<ItemButton>();
            itemBtn.m_BtnType = btnType;
            itemBtn.m_ButtonCallBack = OnButtonCallBack;

            uiPos = m_ButtonItemSrcObj.transform.localPosition;

            if(xIndex == 1)
            {
                uiPos.x = -uiPos.x;
            }

            // A single entry is centred horizontally instead of being placed in a column.
            if(btnSlotGroupList.Count == 1)
            {
                uiPos.x = 0.0f;
            }

            uiPos.y -= BUTTON_YGAP * yIndex;
            itemObj.transform.localPosition = uiPos;
            
            m_ItemButtonList.Add(itemBtn);

            itemObj.SetActive(true);
        }

        // The height comes from the row of the last entry. Four entries end on row 1, which gives
        // 2 * 60 = 120; a single entry gives 60.
        return (yIndex + 1) * BUTTON_YGAP;
    }

    /// <summary>
    /// Maps a pressed button type to its handler. In WareHouse mode, Equip, Unequip and Storage do
    /// nothing. Otherwise Unequip and SendHero both move the item to the hero's inventory.
    /// </summary>
    private void OnButtonCallBack(GLEnum.ItemButtonType m_BtnType)
    {
        if (m_ItemButtonOption == GLEnum.ItemButtonOption.WareHouse)
        {
            switch (m_BtnType)
            {
                case GLEnum.ItemButtonType.Drop:        HeroItemDelete();        break;
                case GLEnum.ItemButtonType.SendHero:    ShowSelectHeroPopup();   break;
                case GLEnum.ItemButtonType.Use:         UseItem();               break;
                case GLEnum.ItemButtonType.Close:       OnCloseBtnClick();       break;
                case GLEnum.ItemButtonType.Enchant:     EnchantItem();           break;
                case GLEnum.ItemButtonType.Decomp:      DecomposeItem();         break;
            }
        }
        else
        {
            switch (m_BtnType)                              
            {
                case GLEnum.ItemButtonType.Equip:       MoveItemPosition(GLEnum.ItemStoreType.Equiped);   break;
                case GLEnum.ItemButtonType.Drop:        HeroItemDelete();                                 break;
                case GLEnum.ItemButtonType.Unequip:
                case GLEnum.ItemButtonType.SendHero:    MoveItemPosition(GLEnum.ItemStoreType.Inventory); break;
                case GLEnum.ItemButtonType.Storage:     MoveItemPosition(GLEnum.ItemStoreType.Storage);   break;
                case GLEnum.ItemButtonType.Use:         UseItem();                                        break;
                case GLEnum.ItemButtonType.Close:       OnCloseBtnClick();                                break;
                case GLEnum.ItemButtonType.Enchant:     EnchantItem();                                    break;
                case GLEnum.ItemButtonType.Decomp:      DecomposeItem();                                  break;
            }            
        }
    }

    private void OnCloseBtnClick()
    {
        m_HeroItemProfilePopup.ClosePopup();
    }
    
    /// <summary>
    /// Opens the hero item action popup with this entry's gained id as the only preselected item.
    /// </summary>
    private void ShowSelectHeroPopup()
    {
        if (m_TerritoryHeroItemData == null)
        {
            return;
        }

		var popup = GL.Inst.PopupMgr.ShowPopup<HeroItemActionPopup>();
		popup.m_SelectGaindIDSet = new HashSet<long>() { m_TerritoryHeroItemData.ItemGainedID };
    }

    //---------------------------------------------------------------------------------------------------
    // Request
    //---------------------------------------------------------------------------------------------------
    private void HeroItemDelete()
    {
        // Equipped items cannot be deleted from a lord, a deployed hero, or a hero with no hit
        // points; each case shows its own alert. A stack larger than one opens the move popup on
        // its Delete tab so a count can be chosen, and a single item asks for confirmation, after
        // which ItemDeleteConfirmCallBack continues.
        if (m_TerritoryHeroItemData == null)
        {
            return;
        }

        // These hero checks apply only to equipped items with hero data attached; inventory and
        // storage items skip them.
        if (m_TerritoryHeroData != null && m_TerritoryHeroItemData.ItemStoreType == GLEnum.ItemStoreType.Equiped)
        {
            if (m_TerritoryHeroData.CurrTerritory.IsLordHero(m_TerritoryHeroData))
            {
                GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ItemTransFailTitle, GLEnum.MessageStringType.ItemTransFailLord);
                return;
            }
            else if (m_TerritoryData.IsHeroDeployedBuilding(m_TerritoryHeroData.HiredID) || m_TerritoryData.IsPatrolHero(m_TerritoryHeroData.HiredID) || m_TerritoryData.IsTrainingHero(m_TerritoryHeroData.HiredID))
            {
                GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ItemTransFailTitle, GLEnum.MessageStringType.ItemTransFailDeployHero);
                return;
            }
            else if(m_TerritoryHeroData.HitPoint <= 0)
            {
                GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ItemTransFailTitle, GLEnum.MessageStringType.ItemUntouchableEquip); 
                return;
            }
        }

        if (m_TerritoryHeroItemData.ItemCount > 1)
        {
            HeroItemMovePopup popup = GL.Inst.PopupMgr.ShowPopup<HeroItemMovePopup>();
            popup.m_TerritoryHeroItemData = m_TerritoryHeroItemData;
            popup.m_HeroItemData = m_HeroItemData;
            popup.m_TerritoryHeroData = m_TerritoryHeroData;
            popup.m_TargetItemStoreType = m_TerritoryHeroItemData.ItemStoreType;
            popup.m_ActivatedTab = GLEnum.HeroItemMovePopupType.Delete;
        }
        else
        {
            GL.Inst.ShowConfirmPopup(GLEnum.MessageStringType.ItemDeleteConfirmTitle, GLEnum.MessageStringType.ItemDeleteConfirmMessage, ItemDeleteConfirmCallBack);
        }
    }
    
    /// <summary>
    /// Runs after the first confirmation. Storage items send -1 as the hired id and all other items
    /// send the hero's id. Grade Rare and above needs a second confirmation. The request always
    /// deletes one unit of this gained id.
    /// </summary>
    private void ItemDeleteConfirmCallBack(bool isOK)
    {
        if (!isOK)
        {
            return;
        }

        long curHiredID = -1;
        if (m_TerritoryHeroItemData.ItemStoreType == GLEnum.ItemStoreType.Storage)
        {
            curHiredID = -1;
        }
        else
        {
            curHiredID = m_TerritoryHeroData.HiredID;
        }

        // The comparison depends on the order of the grade enum: every grade ordered at or after
        // Rare gets the extra prompt.
        if (m_HeroItemData.ItemGrade >= GLEnum.ItemGrade.Rare)
        {
            GL.Inst.ShowConfirmPopup(GLEnum.MessageStringType.ItemDeleteConfirmTitle, GLEnum.MessageStringType.ItemDeleteConfirmLastMessage, (isLastOK) =>
            {
                if (isLastOK)
                {
                    // The loading popup is hidden again by HeroItemDeleteCallBack once the
                    // response passes the common check.
                    GL.Inst.ShowLoadingPopup();
                    GL.Inst.HttpNetMgr.HeroItemDelete(curHiredID, (int)m_TerritoryHeroItemData.ItemStoreType, new Dictionary<long, int>() { { m_TerritoryHeroItemData.ItemGainedID, 1 } }, HeroItemDeleteCallBack);
                }
            });
        }
        else
        {
            GL.Inst.ShowLoadingPopup();
            GL.Inst.HttpNetMgr.HeroItemDelete(curHiredID, (int)m_TerritoryHeroItemData.ItemStoreType, new Dictionary<long, int>() { { m_TerritoryHeroItemData.ItemGainedID, 1 } }, HeroItemDeleteCallBack);
        }
    }

    //---------------------------------------------------------------------------------------------------
    // MoveItemPosition
    //---------------------------------------------------------------------------------------------------
    private void MoveItemPosition(GLEnum.ItemStoreType storeType)
    {
        // Equipment is moved locally with no request: after capacity and slot checks, the whole
        // stack moves, m_IsChange is set, and listeners are notified. Other items are checked with
        // CanSendToItem; stacks then go to the move popup with the slot already found, and single
        // units are moved locally and sent to the server as a transfer.
        if (m_TerritoryHeroItemData == null)
        {
            return;
        }

        // These are the same three equipped-item guards that HeroItemDelete uses, each with the
        // same alert.
        if (m_TerritoryHeroData != null && m_TerritoryHeroItemData.ItemStoreType == GLEnum.ItemStoreType.Equiped)
        {
            if (m_TerritoryHeroData.CurrTerritory.IsLordHero(m_TerritoryHeroData))
            {
                GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ItemTransFailTitle, GLEnum.MessageStringType.ItemTransFailLord);
                return;
            }
            else if (m_TerritoryData.IsHeroDeployedBuilding(m_TerritoryHeroData.HiredID) || m_TerritoryData.IsPatrolHero(m_TerritoryHeroData.HiredID) || m_TerritoryData.IsTrainingHero(m_TerritoryHeroData.HiredID))
            {
                GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ItemTransFailTitle, GLEnum.MessageStringType.ItemTransFailDeployHero);
                return;
            }
            else if (m_TerritoryHeroData.HitPoint <= 0)
            {
                GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ItemTransFailTitle, GLEnum.MessageStringType.ItemUntouchableEquip); 
                return;
            }            
        }

        if (m_HeroItemData.ItemCategory == GLEnum.ItemCategory.Equipment)
        {
            switch (storeType)
            {                    
                case GLEnum.ItemStoreType.Inventory:
                    {
                        // Only Inventory and Storage targets are checked for space here; an
                        // Equiped target is checked by the slot lookup below.
                        if (m_TerritoryHeroData.CanItemMoveToInven() == false)
                        {
                            GL.Inst.ShowInstantMessage(GLEnum.MessageStringType.ItemTransFailInvenFull);
                            return;
                        }
                    }
                    break;
                case  GLEnum.ItemStoreType.Storage:
                    {
                        if (m_TerritoryData.CheckItemMoveToStorage(m_TerritoryHeroData) == false)
                        {
                            if (m_TerritoryData.IsExistItemStorage() == true)
                            {
                                GL.Inst.ShowInstantMessage(GLEnum.MessageStringType.ItemTransFailStorageFull);
                            }
                            else
                            {
                                GL.Inst.ShowInstantMessage(GLEnum.MessageStringType.ItemTransFailNotExistStorage);
                            }
                            return;
                        }
                    }
                    break;            
            }

            // A slot id of -1 means no slot was found. For equipping, that stops the move with a
            // message; for other targets, whatever GetEmptySlotID returns is passed straight on.
            int slotID = -1;
            
            if (storeType == GLEnum.ItemStoreType.Equiped)
            {
                slotID = m_TerritoryData.GetEquipableSlotID(m_TerritoryHeroData, m_TerritoryHeroItemData);
                if (slotID == -1)
                {
                    // 이미 전부 장착.
                    GL.Inst.ShowInstantMessage(GLEnum.MessageStringType.ItemTransFailFindEquipSlot);
                    return;
                }
            }
            else
            {
                slotID = m_TerritoryData.GetEmptySlotID(m_TerritoryHeroData, storeType);
            }
            
            // The whole stack count is moved in one step.
            m_TerritoryData.TransItemPosition(m_TerritoryHeroItemData, storeType, m_TerritoryHeroItemData.ItemCount, slotID);
            m_IsChange = true;

            // Notifies any registered listener of the change; with no listener set, only the local
            // data changes.
            if(m_TerritoryData.HeroItemDataUpdatedCallBack != null)
            {
                m_TerritoryData.HeroItemDataUpdatedCallBack();
            }
        }
        else
        {
            bool isTransCount = false;
            int emptySlotID = -1;

            // isTransCount reports whether the move is possible, and emptySlotID gives the target
            // slot that both the move popup and the direct transfer use.
            m_TerritoryData.CanSendToItem(storeType, m_TerritoryHeroData, m_TerritoryHeroItemData, out isTransCount, out emptySlotID);

            if(!isTransCount)
            {
                // Only Inventory and Storage targets have a message; any other target returns
                // without showing anything.
                switch (storeType)
                {
                    case GLEnum.ItemStoreType.Inventory:
                        GL.Inst.ShowInstantMessage(GLEnum.MessageStringType.ItemTransFailInvenFull);
                        break;
                    case GLEnum.ItemStoreType.Storage:
                        if(m_TerritoryData.IsExistItemStorage())
                        {
                            GL.Inst.ShowInstantMessage(GLEnum.MessageStringType.ItemTransFailStorageFull);
                        }
                        else
                        {
                            GL.Inst.ShowInstantMessage(GLEnum.MessageStringType.ItemTransFailNotExistStorage);
                        }
                        break;
                }
                return;
            }

            if(m_TerritoryHeroItemData.ItemCount > 1)
            {
                HeroItemMovePopup popup = GL.Inst.PopupMgr.ShowPopup<HeroItemMovePopup>();
                popup.m_TerritoryHeroItemData = m_TerritoryHeroItemData;
                popup.m_HeroItemData = m_HeroItemData;
                popup.m_TerritoryHeroData = m_TerritoryHeroData;
                popup.m_TargetItemStoreType = storeType;
                popup.m_SlotID = emptySlotID;
            }
            else
            {
                // The local move happens first, so the three lists built next already show the
                // item at its new position. The request then sends the hero's complete storage,
                // equipment and inventory lists.
                m_TerritoryHeroData.CurrTerritory.TransItemPosition(m_TerritoryHeroItemData, storeType, 1, emptySlotID);

                GL.Inst.ShowLoadingPopup();
                List<HeroTransItemInfoData> storageItemInfoDataList = m_TerritoryData.GetStorageItemInfoList(m_TerritoryHeroData);
                List<HeroTransItemInfoData> equipItemInfoDataList = m_TerritoryData.GetEquipItemInfoList(m_TerritoryHeroData);
                List<HeroTransItemInfoData> invenItemInfoDataList = m_TerritoryData.GetInvenItemInfoList(m_TerritoryHeroData);

                GL.Inst.HttpNetMgr.HeroItemTransfer(m_TerritoryHeroData.HiredID, storageItemInfoDataList, equipItemInfoDataList, invenItemInfoDataList, HeroItemTransferCallBack);
            }
        }
    }

    //---------------------------------------------------------------------------------------------------
    // Use
    //---------------------------------------------------------------------------------------------------
    private void UseItem()
    {
        // After validation, disables the buttons and asks the server to consume one unit. The
        // result arrives in HeroItemUseCallBack.
        if(m_TerritoryHeroItemData == null)
        {
            return;
        }

        long curHiredID = -1;
        // As in deletion, storage items send -1 instead of a hired id.
        if (m_TerritoryHeroItemData.ItemStoreType == GLEnum.ItemStoreType.Storage)
        {
            curHiredID = -1;
        }
        else
        {
            curHiredID = m_TerritoryHeroData.HiredID;
        }

        // The category and type are read from the entry's own gained data, not from
        // m_HeroItemData.
        HeroItemData useHeroItemData = m_TerritoryHeroItemData.ItemGainedData.HeroItemData;

        if (useHeroItemData.ItemCategory != GLEnum.ItemCategory.Item)
        {
            GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ItemUseFailTitle, GLEnum.MessageStringType.ItemUseFailOnlyConsumable);
            return;
        }
        if (m_TerritoryHeroItemData.ItemCount <= 0)
        {
            GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ItemUseFailTitle, GLEnum.MessageStringType.ItemUseFailLackCount);
            return;
        }

        // Random hero items need free hiring capacity before the request is sent.
        if (useHeroItemData.ItemType == GLEnum.ItemType.RandomHero)
        {
            if (m_TerritoryData.CheckHiringHeroLineCountCount() == false)
            {
                GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ItemUseFailTitle, GLEnum.MessageStringType.ItemUseFailHireHero);
                return;
            }
        }
        else if (useHeroItemData.ItemType == GLEnum.ItemType.Period)
        {
            // For period items, every reward that names a territory protection shop item is
            // checked. Use is blocked during an ongoing attack or scouting action, while
            // protection is restricted (the alert shows the remaining time), or when the territory
            // is a shrine.
            UserInfoData    userInfoData = DM.Inst.UserInfoData;

            foreach (var reward in useHeroItemData.RewardList)
            {
                // 보호막 확인
                ShopItemData shopItemData = DM.Inst.GetShopItemData(reward.RewardVal1);

                if (shopItemData != null)
                {
                    if (shopItemData.ItemType == GLEnum.ShopItemType.TerritoryProtection)
                    {
                        if (userInfoData.KingdomActionData.HasAttackScoutingAction(userInfoData.CurrTerritoryID))
                        {
                            GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ItemUseFailTitle, GLEnum.MessageStringType.ItemUseFailShield);
                            return;
                        }

                        if (userInfoData.CurrTerritoryData.IsRestrictProtect)
                        {
                            // The remaining restriction seconds are turned into a time span and
                            // then into display text that goes into the message.
                            var protectMessage = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.BuyItemFailShieldRestrict2Message,
                                                                                            StringUtil.GetTextTime(GL.Inst.TimeMgr.GetTimeSpan(userInfoData.CurrTerritoryData.RestrictProtectRemainingSeconds)));
                            GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.BuyItemFailShieldTitle, protectMessage);
                            return;
                        }

						if (m_TerritoryData.IsShrine)
						{
							GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ItemUseFailTitle, GLEnum.MessageStringType.ItemUseFailShrine);
							return;
						}
                    }
                }
            }
        }
        
        // The buttons stay grey and ignore clicks until SetItemUIData rebuilds them. This happens
        // on success and when an alert closes through HeroItemUseErrorCallBack, because the new
        // buttons start out active.
        foreach(ItemButton btn in m_ItemButtonList)
        {
            btn.SetButtonActive(false);
        }

        GL.Inst.ShowLoadingPopup();
        GL.Inst.HttpNetMgr.HeroItemConsume(m_TerritoryHeroItemData.ItemGainedData.HeroItemData, curHiredID, m_TerritoryHeroItemData.ItemGainedID, (int)m_TerritoryHeroItemData.ItemStoreType, 1, HeroItemUseCallBack);
    }
        
    //---------------------------------------------------------------------------------------------------
    // Enchant & Break
    //---------------------------------------------------------------------------------------------------
    private void EnchantItem()
    {
        // Needs both the entry and its gained record. It looks up enchant data for the next level
        // at the item's grade; for example, an item at +3 looks up level 4. When no data is found,
        // it shows the unable alert instead of opening the enchant popup.
        if (m_TerritoryHeroItemData == null)
        {
            return;
        }
        if(m_ItemGainedData == null)
        {
            return;
        }

        HeroItemData.EnchantData enchantData = DM.Inst.GetItemEnchantData(m_ItemGainedData.EnchantValue + 1, m_HeroItemData.ItemGrade);
        if (enchantData == null)
        {
            GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ItemEnchantTitle, GLEnum.MessageStringType.ItemEnchantUnable);
            return;
        }

        HeroItemEnchantPopup popup = GL.Inst.PopupMgr.ShowPopup<HeroItemEnchantPopup>();
        popup.m_TerritoryHeroItemData = m_TerritoryHeroItemData;
        popup.m_HeroItemData = m_HeroItemData;
        popup.m_TerritoryHeroData = m_TerritoryHeroData;
    }

    private void DecomposeItem()
    {
        // Opens the break popup with a list that holds only this entry's gained id, along with the
        // same three data references.
        if (m_TerritoryHeroItemData == null)
        {
            return;
        }

        HeroItemBreakPopup popup = GL.Inst.PopupMgr.ShowPopup<HeroItemBreakPopup>();

        popup.m_TerritoryHeroItemData = m_TerritoryHeroItemData;
        popup.m_HeroItemData = m_HeroItemData;
        popup.m_TerritoryHeroData = m_TerritoryHeroData;
        popup.m_ItemGainedList = new List<long>() { m_TerritoryHeroItemData.ItemGainedID };
    }

    //---------------------------------------------------------------------------------------------------
    // NetResultCallBack
    //---------------------------------------------------------------------------------------------------
    private void HeroItemTransferCallBack(CommonCBData cbData)
    {
        // Results are handled only when the common response check passes, and the loading popup is
        // hidden only in that case. Result 0 sets m_IsChange so the next UpdateUIData closes the
        // popup; results 1 to 6 each show their own alert; any other code does nothing.
        if (GL.Inst.CheckNTCommonCBData(cbData))
        {
            GL.Inst.HideLoadingPopup();

            // The response is cast with as and then read directly, so it has to be a
            // HeroItemTransferCBData.
            HeroItemTransferCBData transferCBData = cbData as HeroItemTransferCBData;

            switch (transferCBData.TransResCode)
            {
                case 0:
                    {
                        m_IsChange = true;
                    }
                    break;
                case 1:
                    {
                        GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ItemTransFailTitle, GLEnum.MessageStringType.ItemTransFailLord);
                    }
                    break;
                case 2:
                    {
                        GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ItemTransFailTitle, GLEnum.MessageStringType.ItemTransFailInvalidHero);
                    }
                    break;
                case 3:
                    {
                        GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ItemTransFailTitle, GLEnum.MessageStringType.ItemTransFailInvalidSlot);
                    }
                    break;
                case 4:
                    {
                        GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ItemTransFailTitle, GLEnum.MessageStringType.ItemTransFailLackSpace);
                    }
                    break;
                case 5:
                    {
                        GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ItemTransFailTitle, GLEnum.MessageStringType.ItemTransFailInvaidCount);
                    }
                    break;
                case 6:
                    {
                        GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ItemTransFailTitle, GLEnum.MessageStringType.ItemTransFailSamePosition);
                    }
                    break;
            }
        }
    }

    private void HeroItemDeleteCallBack(CommonCBData cbData)
    {
        if (GL.Inst.CheckNTCommonCBData(cbData))
        {
            GL.Inst.HideLoadingPopup();

            HeroItemDeleteCBData deleteCBData = cbData as HeroItemDeleteCBData;

            // On success the popup closes straight away; results 1 to 3 show alerts and leave it
            // open.
            switch (deleteCBData.DeleteResCode)
            {
                case 0:
                    m_HeroItemProfilePopup.ClosePopup();
                    break;
                case 1:
                        GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ItemDeleteFailTitle, GLEnum.MessageStringType.ItemDeleteFailLord);
                    break;
                case 2:
                        GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ItemDeleteFailTitle, GLEnum.MessageStringType.ItemDeleteFailInvalidHero);
                    break;
                case 3:
                        GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ItemDeleteFailTitle, GLEnum.MessageStringType.ItemDeleteFailInvalidCount);
                    break;
            }
        }
    }

    private void HeroItemUseCallBack(CommonCBData cbData)
    {
        if (GL.Inst.CheckNTCommonCBData(cbData))
        {
            GL.Inst.HideLoadingPopup();

            HeroItemConsumeCBData consumeCBData = cbData as HeroItemConsumeCBData;

            // Result 0 starts the effect sequence, which ends by rebuilding the view and queueing
            // the result popups. Most failures show an alert whose close rebuilds the view through
            // HeroItemUseErrorCallBack. Result 5 instead switches to the primary territory, and
            // unknown codes rebuild immediately.
            switch (consumeCBData.ConsumeResCode)
            {
                case 0:
                    {
                        StartCoroutine(ShowEffect(consumeCBData));
                    }
                    break;
                case 1:
                    {
                        GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ItemUseFailTitle, GLEnum.MessageStringType.InvalidTargetMessage, HeroItemUseErrorCallBack);
                    }
                    break;
                case 2:
                    {
                        GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ItemUseFailTitle, GLEnum.MessageStringType.ItemUseFailOnlyConsumable, HeroItemUseErrorCallBack);
                    }
                    break;
                case 3:            
                    {
                        GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ItemUseFailTitle, GLEnum.MessageStringType.ItemUseFailLackCount, HeroItemUseErrorCallBack);
                    }
                    break;
                case 4:
                    {
                        GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ItemUseFailTitle, GLEnum.MessageStringType.ItemUseFailUnable, HeroItemUseErrorCallBack);
                    }
                    break;
                case 5:
                    {
                        GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ItemUseFailTitle, GLEnum.MessageStringType.InvalidTargetMessage, InvalidTerritoryCallBack);                        
                    }
                    break;
                case 6:
                    {
                        GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ItemUseFailTitle, GLEnum.MessageStringType.ItemUseFailShield, HeroItemUseErrorCallBack);
                    }
                    break;
                case 7:
                    {
                        GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ItemUseFailTitle, GLEnum.MessageStringType.ItemUseFailPremiumQuest, HeroItemUseErrorCallBack);
                    }
                    break;
                case 8:
                    {
                        // Result 8 tells a full storage apart from having no storage at all.
                        if (m_TerritoryData.IsExistItemStorage() == true)
                        {
                            GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ItemUseFailTitle, GLEnum.MessageStringType.ItemUseFailLackStorage, HeroItemUseErrorCallBack);
                        }
                        else
                        {
                            GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ItemUseFailTitle, GLEnum.MessageStringType.ItemTransFailNotExistStorage, HeroItemUseErrorCallBack);
                        }
                    }
                    break;
                case 9:
                    {
                        GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ItemUseFailTitle, GLEnum.MessageStringType.ItemUseFailHireHero, HeroItemUseErrorCallBack);
                    }
                    break;
                case 10:
                    {                      
                        GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ItemUseFailTitle, GLEnum.MessageStringType.BuyItemFailShieldRestrictMessage, HeroItemUseErrorCallBack);
                    }
                    break;

				default:
                    {
                        HeroItemUseErrorCallBack(true);
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Ignores the flag and simply redraws the labels, effect rows and fresh active buttons from
    /// the current data.
    /// </summary>
    private void HeroItemUseErrorCallBack(bool isOK)
    {
        SetUIData();
        SetItemUIData();
    }

    private void QuestCountCallBack(CommonCBData cbData)
    {
        if(cbData.ResCode == (int)GLEnum.ResultCode.INVALID_ARGUMENT)
        {
        }
    }
    
    /// <summary>
    /// Runs when the invalid-territory alert closes and requests a switch to the user's primary
    /// territory.
    /// </summary>
    private void InvalidTerritoryCallBack(bool ok)
    {
        GL.Inst.RequestSetCurrentTerritory(m_TerritoryData.UserInfoData.PrimaryTerritoryID);
    }

    #region UI Effect

    /// <summary>
    /// Timeline: smoke plays for 0.5 s; then the reward icons start on a staggered schedule and
    /// fireworks play for 0.5 s; then the code waits 0.5 + 0.3 per reward before showing the
    /// results. With two rewards, the result popups come at 0.5 + 1.1 = 1.6 s.
    /// </summary>
    private IEnumerator ShowEffect(HeroItemConsumeCBData consumeCBData)
    {
        float effectDuration = 0.5f;

        StartCoroutine(SmokeEffectFXEffect(effectDuration));
        yield return new WaitForSeconds(effectDuration);

        // The returned wait covers the last icon: reward i starts at 0.3 * i and lasts 0.5, so
        // with n rewards the last one ends at 0.3 * (n - 1) + 0.5, which is inside 0.5 + 0.3 * n.
        float effectDelay = RewardEffectUIData(consumeCBData);

        StartCoroutine(FireworkFXEffect(effectDuration));
        yield return new WaitForSeconds(effectDelay);

        ShowConsumePopup(consumeCBData);
    }

    private float RewardEffectUIData(HeroItemConsumeCBData consumeCBData)
    {
        List<CommonRewardBase> commonRewardBaseList = new List<CommonRewardBase>();

        // Message items take their rewards from the static reward list, where RewardVal1 is the
        // reward type, RewardVal2 the count and RewardVal3 the target.
        if(m_HeroItemData.ItemType == GLEnum.ItemType.Message)
        {
            foreach(var reward in m_HeroItemData.RewardList)
            {
                CommonRewardBase commonRewardBase = new CommonRewardBase();

                commonRewardBase.RewardType = (GLEnum.QuestRewardType)reward.RewardVal1;
                commonRewardBase.RewardTarget = reward.RewardVal3;
                commonRewardBase.RewardCount = reward.RewardVal2;

                commonRewardBaseList.Add(commonRewardBase);
            }
        }
        else if(m_HeroItemData.ItemType == GLEnum.ItemType.Period)
        {

        }
        else if(m_HeroItemData.ItemType == GLEnum.ItemType.InfinityBuff)
        {

        }

        // For random items, the obtained item's rewards are added as well, but only when that item
        // is itself a Message item.
        if (consumeCBData.RewardHeroItemData != null && m_HeroItemData.ItemType == GLEnum.ItemType.RandomItem)
        {
            switch (consumeCBData.RewardHeroItemData.ItemType)
            {
                case GLEnum.ItemType.Message:
                    {
                        foreach (var reward in consumeCBData.RewardHeroItemData.RewardList)
                        {
                            CommonRewardBase commonRewardBase = new CommonRewardBase();

                            commonRewardBase.RewardType = (GLEnum.QuestRewardType)reward.RewardVal1;
                            commonRewardBase.RewardTarget = reward.RewardVal3;
                            commonRewardBase.RewardCount = reward.RewardVal2;

                            commonRewardBaseList.Add(commonRewardBase);
                        }
                    }
                    break;
                default:
                    break;
            }

        }

        // A hero card entry is added whenever the response's hero id matches known unit data.
        HeroUnitData unitData = DM.Inst.GetHeroUnitData(consumeCBData.HeroID);
        if (unitData != null)
        {
            CommonRewardBase commonRewardBase = new CommonRewardBase();

            commonRewardBase.RewardType = GLEnum.QuestRewardType.TakeHeroCard;
            commonRewardBase.RewardTarget = consumeCBData.HeroID;
            commonRewardBase.RewardCount = 1;

            commonRewardBaseList.Add(commonRewardBase);
        }

        int rewardCount = commonRewardBaseList.Count;
        for (int i = 0, icount = commonRewardBaseList.Count; i < icount; ++i)
        {
            ShowRewardEffect(commonRewardBaseList[i], 0.5f, 0.3f * i);
        }

        // The same formula as the wait in ShowEffect: with no rewards it returns 0.5, and with
        // three rewards it returns 1.4.
        return 0.5f + (rewardCount * 0.3f);
    }

    /// <summary>
    /// Floats the reward icon from 190 units above the item profile parent up another 70 units,
    /// while scaling it from 0.6 to 0.7 over the given duration, starting after the given delay.
    /// The effect arguments are positional, so their order in userArgs must be kept.
    /// </summary>
    public void ShowRewardEffect(CommonRewardBase rewardData, float duration, float delay)
    {
        Vector3 uiPos = m_ItemProfileParentObj.transform.localPosition;
        uiPos.y += 190.0f;
        uiPos.z = 0.0f;

        Vector3 dstPos = new Vector3(uiPos.x, uiPos.y + 70.0f, uiPos.z);

        Vector3 srcScale = new Vector3(0.6f, 0.6f, 0.6f);
        Vector3 dstScale = new Vector3(0.7f, 0.7f, 0.7f);

        object[] userArgs = new object[] { rewardData, uiPos, dstPos, srcScale, dstScale, duration };
        GL.Inst.EffectMgr.ShowEffect(null, GLEnum.EffectType.CommonRewardEffect, userArgs, delay);
    }

    /// <summary>
    /// Clones the hidden template at the template's own parent, position and scale, shows the
    /// clone, and destroys it after removeDelay; the smoke coroutine below does the same with the
    /// smoke template.
    /// </summary>
    private IEnumerator FireworkFXEffect(float removeDelay)
    {
        GameObject effectObj = (GameObject)GameObject.Instantiate(m_FireworkEffectSrcObj);
        effectObj.transform.parent = m_FireworkEffectSrcObj.transform.parent;
        effectObj.transform.localPosition = m_FireworkEffectSrcObj.transform.localPosition;
        effectObj.transform.localScale = m_FireworkEffectSrcObj.transform.localScale;
        effectObj.SetActive(true);

        yield return new WaitForSeconds(removeDelay);

        Destroy(effectObj);
    }

    private IEnumerator SmokeEffectFXEffect(float removeDelay)
    {
        GameObject effectObj = (GameObject)GameObject.Instantiate(m_SmokeEffectSrcObj);
        effectObj.transform.parent = m_SmokeEffectSrcObj.transform.parent;
        effectObj.transform.localPosition = m_SmokeEffectSrcObj.transform.localPosition;
        effectObj.transform.localScale = m_SmokeEffectSrcObj.transform.localScale;
        effectObj.SetActive(true);

        yield return new WaitForSeconds(removeDelay);

        Destroy(effectObj);
    }
    #endregion //UI Effect

    /// <summary>
    /// The view is rebuilt first so the updated counts show behind the result popups. The popups
    /// are then queued in order: the obtained item, a new hero, and a premium quest, each only when
    /// the response includes it.
    /// </summary>
    private void ShowConsumePopup(HeroItemConsumeCBData consumeCBData)
    {
        SetUIData();
        SetItemUIData();

        if (consumeCBData.RewardHeroItemData != null)
        {
            // 아이템 획득.
            var itemPopup = GL.Inst.PopupMgr.EnqueuePopup<ItemUseResultPopup>();
            itemPopup.m_OriginalHeroItemData = consumeCBData.UseHeroItemData;
            itemPopup.m_HeroItemData = consumeCBData.RewardHeroItemData;
            itemPopup.m_TerritoryHeroItemData = m_TerritoryHeroItemData;
            itemPopup.m_TerritoryHeroData = m_TerritoryHeroData;
        }

        // 영지 영웅응모권
        HeroUnitData unitData = DM.Inst.GetHeroUnitData(consumeCBData.HeroID);
        if (unitData != null)
        {
            var newHero = GL.Inst.PopupMgr.EnqueuePopup<NewHeroInfoPopup>();
            newHero.m_HeroUnitData = unitData;
        }

        // 기간제 퀘스트
        if (consumeCBData.UserQuestData != null && consumeCBData.UserQuestData.QuestData != null)
        {
            // The quest count request is sent at the same time as the premium quest popup is
            // queued; its callback does not change any state here.
            GL.Inst.HttpNetMgr.QuestCount(QuestCountCallBack);
            var premiumPopup = GL.Inst.PopupMgr.EnqueuePopup<PremiumQuestPopup>();
            premiumPopup.m_UserQuestData = consumeCBData.UserQuestData;
        }
    }

    /// <summary>
    /// Component added at runtime to each cloned button. m_BtnType and m_ButtonCallBack are
    /// assigned right after AddComponent, before Start runs, and Start then uses them to pick the
    /// sprites and label.
    /// </summary>
    private class ItemButton : MonoBehaviour
    {
        /// <summary>
        /// Defaults to Close, but SetButtonUIData always overwrites it.
        /// </summary>
        public  GLEnum.ItemButtonType               m_BtnType = GLEnum.ItemButtonType.Close;
        public  Action<GLEnum.ItemButtonType>       m_ButtonCallBack = null;

        private GameObject                          m_BGSpriteObj;
        private GameObject                          m_IconSpriteObj;
        private GameObject                          m_BtnLabelObj;

        private UISprite                            m_BGSprite;
        private UISprite                            m_IconSprite;        
        private UILabel                             m_BtnLabel;

        private BoxCollider                         m_BoxColloder;

        /// <summary>
        /// While false, the button is drawn with the inactive colour, its collider is disabled, and
        /// clicks are ignored.
        /// </summary>
        private bool                                m_Active = true;

        /// <summary>
        /// Stores the flag and redraws at once, which depends on the references that Start
        /// resolves.
        /// </summary>
        public void SetButtonActive(bool isActive)
        {
            m_Active = isActive;
            SetUIData();
        }
        
        void Start()
        {
            FindGameObjects();
            InitScripts();
            SetUIData();
        }
        
        private void FindGameObjects()
        {
            m_BGSpriteObj               = transform.Find("BGSprite").gameObject;
            m_IconSpriteObj             = transform.Find("IconSprite").gameObject;
            m_BtnLabelObj               = transform.Find("LabelOffset/BtnLabel").gameObject;

            m_BGSprite                  = m_BGSpriteObj.GetComponent<UISprite>();
            m_IconSprite                = m_IconSpriteObj.GetComponent<UISprite>();
            m_BtnLabel                  = m_BtnLabelObj.GetComponent<UILabel>();

            m_BoxColloder               = transform.GetComponent<BoxCollider>();
        }
        
        private void InitScripts()
        {
            // Binds this object's click to the nested OnButtonCallBack by name, so that method has
            // to keep its name.
            GL.Inst.InstallButtonEvent(gameObject, this, "OnButtonCallBack");
        }

        /// <summary>
        /// The icon, background and label come from lookups by button type. An empty icon name
        /// hides the icon and moves the label to x = 0 so it sits centred. Colour and collider both
        /// follow m_Active.
        /// </summary>
        private void SetUIData()
        {
            string      iconSpriteName;
            string      BGSpriteName;
            string      btnLabelName = string.Empty;

            SNConst.GetItemButtonSpriteName(m_BtnType, out iconSpriteName, out BGSpriteName);                   
            StringUtil.GetItemButtonLabelName(m_BtnType, out btnLabelName);

            if (string.IsNullOrEmpty(iconSpriteName))
            {
                m_IconSpriteObj.SetActive(false);

                Vector3 btnLabelPos = m_BtnLabelObj.transform.localPosition;
                btnLabelPos.x = 0;
                m_BtnLabelObj.transform.localPosition = btnLabelPos;
            }

            m_IconSprite.spriteName = iconSpriteName;
            m_BGSprite.spriteName = BGSpriteName;
            
            m_BtnLabel.text = btnLabelName;

            m_IconSprite.color = m_Active ? CLConst.BUTTON_COLOR_ACTIVE : CLConst.BUTTON_COLOR_DEACTIVE;
            m_BGSprite.color = m_Active ? CLConst.BUTTON_COLOR_ACTIVE : CLConst.BUTTON_COLOR_DEACTIVE;
            m_BtnLabel.color = m_Active ? CLConst.BUTTON_COLOR_ACTIVE : CLConst.BUTTON_COLOR_DEACTIVE;

            // Turning off the collider stops the button from receiving hits while it is inactive.
            m_BoxColloder.enabled = m_Active;
        }

        /// <summary>
        /// m_Active is checked again here as a second guard, so a click that still arrives while
        /// the button is inactive neither plays a sound nor calls the handler.
        /// </summary>
        private void OnButtonCallBack()
        {
            if (m_Active && m_ButtonCallBack != null)
            {
                GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
                m_ButtonCallBack(m_BtnType);
            }
        }
    }
}
