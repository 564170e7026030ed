/*
 * Shows a scrollable list of heroes that the player can pick for a hero attribute transfer, and
 * reports the chosen hero through a callback. On Awake the outer view finds its widgets, gets the
 * territory's consumable heroes minus the target hero, and passes that list to the RecyclerView
 * base. The base calls SetViewUIData to give each HeroAttrTransItemUI row its hero, territory and
 * callback. A row draws the hero's profile, arm section, experience and up to six property icons,
 * then shows either a Select or an Unable button depending on its learned properties.
 * UpdateUIListData re-reads each visible row's hero and redraws it.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using static GLEnum;

#region Hero Attribute Transfer Select Hero UI
public class HeroAttrTransPopupSelectHeroUI : RecyclerView
{
    #region UI Script Child Class
    /// <summary>
    /// One list row. The outer view fills its public fields, and UpdateItemUI and UpdateItemUIState
    /// then rebuild the icons and the arm and experience display from m_HeroUnitData.
    /// </summary>
    public class HeroAttrTransItemUI : PopupCommonItemUIBase, IRecyclerView
    {
        /// <summary>
        /// Limit passed to StringUtil.GetCountString for both numbers in the experience label.
        /// </summary>
        private const long COUNT_MAX_EXP = 999999;
        /// <summary>
        /// Number of property icon sprites in a row, found as Slot00 to Slot05.
        /// </summary>
        private const int PROPERTY_SLOT_COUNT = 6;
        /// <summary>
        /// Learned-skill slot index where properties start: slot 4 maps to icon 0, slot 5 to icon
        /// 1, and so on.
        /// </summary>
        private const int PROPERTY_SLOT_BEGIN = 4;
        /// <summary>
        /// Sprite shown for an empty slot, or for a property whose icon is missing from the atlas.
        /// </summary>
        private const string SKILL_ICON_NONE = "Skill_None";

        public TerritoryHeroData m_HeroUnitData;
        public System.Action<TerritoryHeroData> m_SelectTransHeroDataCallBack;
        public TerritoryData m_TerritoryData;

        private GameObject m_PropertiesUIObj;
        private GameObject m_ItemTitleLabelObj;

        private GameObject m_HeroProfileParentObj;
        private GameObject m_HeroProfileUIObj;
        private GameObject m_ArmSectionSpriteObj;

        private GameObject m_ExpProgressObj;
        private GameObject m_ExpCountLabelObj;

        private GameObject m_PropertyUIObj;
        private GameObject m_PropertyCountLabelObj;
        private GameObject m_PropertySlotUIObj;
        private GameObject[] m_PropertySlotObj;

        private GameObject m_SelectBtnObj;
        private GameObject m_SelectBtnLabelObj;

        private GameObject m_HeroLockSpriteObj;
        private GameObject m_UnableBtnObj;
        private GameObject m_UnableBtnLabelObj;

        private UILabel m_ItemTitleLabel;

        private UISprite m_ArmSectionSprite;

        private UISlider m_ExpProgress;
        private UILabel m_ExpCountLabel;

        private UILabel m_PropertyCountLabel;
        private UIAtlas m_PropertyIconAtlas;
        private UISprite[] m_PropertySlotSprite;

        private UILabel m_SelectBtnLabel;
        private UILabel m_UnableBtnLabel;

        private PopupCommonHeroProfileUI m_HeroProfileUI;

        /// <summary>
        /// The generic value is cast with as, so any type other than TerritoryHeroData leaves
        /// m_HeroUnitData null. The profile widget is refreshed only if InitScripts created it.
        /// </summary>
        public void UpdateItemUI<T>(T heroData)
        {
            m_HeroUnitData = heroData as TerritoryHeroData;
            if (m_HeroProfileUI != null)
            {
                m_HeroProfileUI.UpdateUI(m_HeroUnitData);
            }
            SetPropertyUIData();
            UpdateUIData();
        }

        /// <summary>
        /// Redraws from the current m_HeroUnitData without touching the profile widget.
        /// UpdateUIListData calls this after swapping in a fresh hero object.
        /// </summary>
        public void UpdateItemUIState()
        {
            SetPropertyUIData();
            UpdateUIData();
        }

        #region UI Engine
        protected override void Awake()
        {
            // Both arrays are created before base.Awake so they already exist when FindGameObject
            // fills them slot by slot.
            m_PropertySlotObj = new GameObject[PROPERTY_SLOT_COUNT];
            m_PropertySlotSprite = new UISprite[PROPERTY_SLOT_COUNT];

            base.Awake();
            // InitScripts and SetUIData use the objects and components stored by FindGameObject,
            // so they must run after base.Awake.
            InitScripts();
            SetUIData();
        }
        #endregion UI Engine

        #region Back End
        protected override void FindGameObject()
        {
            base.FindGameObject();
            // GL.Inst.LoadCommonHeroProfileUI creates the profile widget under the ProfileUI
            // anchor, and InitScripts attaches its script later.
            m_HeroProfileParentObj = m_AnchorLOffsetObj.transform.Find("ProfileUI").gameObject;
            m_HeroProfileUIObj = GL.Inst.LoadCommonHeroProfileUI(m_HeroProfileParentObj);

            m_PropertiesUIObj = m_AnchorMOffsetObj.transform.Find("PropertiesUI").gameObject;
            m_ItemTitleLabelObj = m_PropertiesUIObj.transform.Find("Title/LabelOffset/TitleLabel").gameObject;
            m_ArmSectionSpriteObj = m_PropertiesUIObj.transform.Find("Contents/ArmSectionSprite").gameObject;

            m_ExpProgressObj = m_PropertiesUIObj.transform.Find("Contents/ExpUI/ProgressBar").gameObject;
            m_ExpCountLabelObj = m_PropertiesUIObj.transform.Find("Contents/ExpUI/LabelOffset/CountLabel").gameObject;

            m_PropertyUIObj = m_PropertiesUIObj.transform.Find("Contents/PropertyUI").gameObject;
            m_PropertyCountLabelObj = m_PropertyUIObj.transform.Find("LabelOffset/PropertyCountLabel").gameObject;
            m_PropertySlotUIObj = m_PropertyUIObj.transform.Find("PropertySlotUI").gameObject;

            // If the skill icon atlas fails to load, the slot sprites keep their own atlas and
            // SetUIData hides the whole slot group.
            m_PropertyIconAtlas = GL.Inst.LoadResMgrHeroSkillIconAtlas();
            for (int iCount = 0; iCount < PROPERTY_SLOT_COUNT; ++iCount)
            {
                // Slot children use two-digit names, so iCount 3 looks up "Slot03".
                m_PropertySlotObj[iCount] = m_PropertySlotUIObj.transform.Find(string.Format("Slot{0:00}", iCount)).gameObject;
                m_PropertySlotSprite[iCount] = m_PropertySlotObj[iCount].GetComponent<UISprite>();
                if (m_PropertyIconAtlas != null)
                {
                    m_PropertySlotSprite[iCount].atlas = m_PropertyIconAtlas;
                }
            }

            m_SelectBtnObj = m_AnchorROffsetObj.transform.Find("ButtonUI/Select").gameObject;
            m_SelectBtnLabelObj = m_SelectBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
            m_HeroLockSpriteObj = m_SelectBtnObj.transform.Find("HeroLockSprite").gameObject;
            m_UnableBtnObj = m_AnchorROffsetObj.transform.Find("ButtonUI/Unable").gameObject;
            m_UnableBtnLabelObj = m_UnableBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;        
            
            // Get UI Component
            m_ItemTitleLabel = m_ItemTitleLabelObj.GetComponent<UILabel>();

            m_ArmSectionSprite = m_ArmSectionSpriteObj.GetComponent<UISprite>();

            m_ExpProgress = m_ExpProgressObj.GetComponent<UISlider>();
            m_ExpCountLabel = m_ExpCountLabelObj.GetComponent<UILabel>();

            m_PropertyCountLabel = m_PropertyCountLabelObj.GetComponent<UILabel>();
            
            m_SelectBtnLabel = m_SelectBtnLabelObj.GetComponent<UILabel>();
            m_UnableBtnLabel = m_UnableBtnLabelObj.GetComponent<UILabel>();

            // Both objects start hidden, and SetPropertyUIData later decides which button is
            // visible.
            m_HeroLockSpriteObj.SetActive(false);
            m_UnableBtnObj.SetActive(false);
        } 
        private void InitScripts()
        {
            // The profile script is set up only if a hero was already assigned when Awake runs.
            // Otherwise m_HeroProfileUI stays null and UpdateItemUI skips it.
            if (m_HeroUnitData != null)
            {
                // The object is deactivated while the component is added, so in Unity the new
                // script's Awake waits until its fields are filled and the object is reactivated.
                m_HeroProfileUIObj.SetActive(false);

                m_HeroProfileUI = m_HeroProfileUIObj.AddComponent<PopupCommonHeroProfileUI>();
                m_HeroProfileUI.m_TerritoryData = m_TerritoryData;
                m_HeroProfileUI.m_HeroUnitData = m_HeroUnitData;
                m_HeroProfileUI.m_HeroLevel = m_HeroUnitData.Level;
                
                m_HeroProfileUI.m_UserNickName = m_TerritoryData.UserInfoData.NickName;
                m_HeroProfileUI.m_ProfileClickCallBack = m_HeroProfileUI.ShowProfilePopup;
                
                m_HeroProfileUIObj.SetActive(true);
            }
            // Clicks are routed by method name to OnSelectBtnClick and OnUnableBtnClick on this
            // row.
            GL.Inst.InstallButtonMsg(m_SelectBtnObj, gameObject, "OnSelectBtnClick");
            GL.Inst.InstallButtonMsg(m_UnableBtnObj, gameObject, "OnUnableBtnClick");
        }

        private void SetUIData()
        {
            m_ItemTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroAttrTransHeroInfo);
            
            m_SelectBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroAttrTransHeroSelect);
            m_UnableBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroAttrTransUnable);

            // Without the atlas, the count label and the button choice are first set when
            // UpdateItemUI or UpdateItemUIState calls SetPropertyUIData.
            if (m_PropertyIconAtlas == null)
            {
                m_PropertySlotUIObj.SetActive(false); 
            }
            else
            {
                SetPropertyUIData();
            }

            UpdateUIData();
        }

        private void SetPropertyUIData()
        {
            TerritoryHeroData.LearnedSkillData learnedPropertyData = null;
            HeroSkillData propertyData = null;

            // This is the exclusive end of the slot range: with 3 learned-property slots, the loop
            // reads slots 4, 5 and 6.
            int learnedPropertyCount = PROPERTY_SLOT_BEGIN + m_HeroUnitData.GetLearnedPropertyDataCount(true);
            int propertySlotCount = 0;
            int learnCount = 0;

            for (int targetSlot = PROPERTY_SLOT_BEGIN; targetSlot < learnedPropertyCount; ++targetSlot)
            {
                // A slot counts as learned only when both the slot entry and its HeroSkillData
                // exist. If either is null, the slot shows the empty icon.
                learnedPropertyData = m_HeroUnitData.GetLearnedPropertyDataBySlot(targetSlot, true);
                propertyData = learnedPropertyData == null ? null : learnedPropertyData.HeroSkillData;

                if (propertyData == null)
                {
                    m_PropertySlotSprite[propertySlotCount].spriteName = SKILL_ICON_NONE;    
                }
                else
                {
                    learnCount++;
                    // The icon name comes from the slot index, not from the skill itself, and it
                    // falls back to the empty icon when the atlas lacks that sprite.
                    string spriteName = SNConst.GetSkillAttributeName(targetSlot);
                    m_PropertySlotSprite[propertySlotCount].spriteName = 
                        GL.Inst.HasAtlasSprite(m_PropertyIconAtlas, spriteName) ? spriteName : SKILL_ICON_NONE;
                }
                // The icon index advances for every slot read, filled or not, so each icon stays
                // aligned with its slot.
                ++propertySlotCount;
            }
            
            // Icons past the hero's slot count are blanked so icons from an earlier call do not
            // remain. For example, 3 slots with slot 5 empty give learnCount 2, the label "2 / 3",
            // and icons 3 to 5 blanked.
            for (int nullCount = propertySlotCount; nullCount < PROPERTY_SLOT_COUNT; ++nullCount)
            {
                m_PropertySlotSprite[nullCount].spriteName = SKILL_ICON_NONE;
            }

            // 속성 개수 표기
            m_PropertyCountLabel.text = string.Format("{0} / {1}", learnCount, m_HeroUnitData.GetLearnedPropertyDataCount(true));

            // 학습된 속성의 수에 따른 버튼의 표기 변경
            if (learnCount == 0)
            {
                // With no learned property, the Unable button replaces Select, and its click only
                // shows an alert.
                m_UnableBtnObj.SetActive(true);
                m_SelectBtnObj.SetActive(false);
            }
            else
            {
                m_UnableBtnObj.SetActive(false);
                m_SelectBtnObj.SetActive(true);
                // The lock marker only shows on the Select button. OnSelectBtnClick checks
                // IsDeleteLock again.
                m_HeroLockSpriteObj.SetActive(m_HeroUnitData.IsDeleteLock);
            }           
        }

        private void UpdateUIData()
        {
            // ArmSection
            if (m_HeroUnitData.SectionType == ArmSectionType.None)
            {
                // A hero without an arm section has the marker hidden, while any other hero gets
                // the sprite SNConst names for its section.
                m_ArmSectionSpriteObj.SetActive(false);
            }
            else
            {
                m_ArmSectionSpriteObj.SetActive(true);
                m_ArmSectionSprite.spriteName = SNConst.GetArmMarkSpriteName(m_HeroUnitData.SectionType);
            }

            // ExpInfo
            long expPoint = m_HeroUnitData.ExpPoint;
            // Both values go through StringUtil.GetCountString with COUNT_MAX_EXP before being
            // joined as "current/max".
            long expPointMax = m_HeroUnitData.ExpPointMax;
            m_ExpCountLabel.text = string.Format("{0}/{1}", StringUtil.GetCountString(COUNT_MAX_EXP, expPoint), StringUtil.GetCountString(COUNT_MAX_EXP, expPointMax));
            // The slider gets the ratio as a float: 250 out of 1000 experience gives 0.25.
            m_ExpProgress.value = (float)expPoint / (float)expPointMax;
        }

        private void OnSelectBtnClick()
        {
            GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

            // A locked hero is refused with an alert before the callback runs, so the callback
            // only receives heroes whose IsDeleteLock is false.
            if (m_HeroUnitData.IsDeleteLock)
            {
                GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.HeroAttrTransFailTitle, GLEnum.MessageStringType.HeroAttrTransFailLockHero);
                return;
            }
            // With no callback assigned, clicking an unlocked hero only plays the sound.
            if (m_SelectTransHeroDataCallBack != null)
            {
                m_SelectTransHeroDataCallBack(m_HeroUnitData);
            }
        }

        private void OnUnableBtnClick()
        {
            GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

            // Tells the player that a hero without learned properties cannot be picked.
            GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.HeroAttrTransFailTitle, GLEnum.MessageStringType.HeroAttrTransUnable);
        }
        #endregion Back End
    }
    #endregion UI Script Child Class

    #region Variables
    public HeroAttrTransPopupContentsUI m_ContentsUI;
    /// <summary>
    /// Must be set before Awake, because FindGameObjects places the item panel one depth above it.
    /// </summary>
    public UIPanel m_PopupPanel;
    public TerritoryData m_TerritoryData;
    /// <summary>
    /// Its HiredID is the hero left out of the list. When it is null, -1 is passed instead.
    /// </summary>
    public TerritoryHeroData m_TargetHeroData;
    /// <summary>
    /// Handed to every row by SetViewUIData and invoked with that row's hero when Select succeeds.
    /// </summary>
    public System.Action<TerritoryHeroData> m_SelectTransHeroDataCallBack;

    private GameObject m_ItemPanelObj;
    private GameObject m_HeroItemSrcObj;
    private GameObject m_HeroItemBGSpriteObj;
    private GameObject m_ScrollBarUIObj;

    private GameObject m_MessageUIObj;
    private GameObject m_MessageLabelObj;

    private UIPanel m_ItemPanel;
    private UILabel m_MessageLabel;

    /// <summary>
    /// Set to true once SetRecyclerView has built the list, and reset by ClearListItem.
    /// </summary>
    private bool m_IsSelectHeroLoad;

    private BoxCollider m_HeroItemBGBoxCollider;
    #endregion Variables

    #region UI Engine
    private void Awake()
    {
        FindGameObjects();
        SetHeroListUIData();
    }
    #endregion UI Engine

    #region Public Methods
    public void UpdateUIListData()
    {
        // ViewItemUIDataList comes from RecyclerView. Each row's hero is replaced by the
        // territory's current object with the same HiredID.
        foreach (HeroAttrTransItemUI heroItemUI in ViewItemUIDataList)
        {
            if (heroItemUI.m_HeroUnitData != null)
            {
                heroItemUI.m_HeroUnitData = m_TerritoryData.GetHeroData(heroItemUI.m_HeroUnitData.HiredID);
            }
            // If the lookup yields null, the row is left as drawn and keeps a null hero reference.
            if (heroItemUI.m_HeroUnitData != null)
            {
                heroItemUI.UpdateItemUIState();
            }
        }
    }
    #endregion Public Methods

    #region Back End
    private void FindGameObjects()
    {
        m_ItemPanelObj = gameObject.transform.Find("HeroListUI/ItemPanel").gameObject;
        m_HeroItemSrcObj = m_ItemPanelObj.transform.Find("HeroItemUI").gameObject;
        m_HeroItemBGSpriteObj = m_HeroItemSrcObj.transform.Find("BGSprite").gameObject;
        m_ScrollBarUIObj = gameObject.transform.Find("ScrollBarUI").gameObject;

        m_MessageUIObj = gameObject.transform.Find("MessageUI").gameObject;
        m_MessageLabelObj = m_MessageUIObj.transform.Find("LabelOffset/MessageLabel").gameObject;

        m_MessageUIObj.SetActive(false);

        m_ItemPanel = m_ItemPanelObj.GetComponent<UIPanel>();
        m_HeroItemBGBoxCollider = m_HeroItemBGSpriteObj.GetComponent<BoxCollider>();

        m_MessageLabel = m_MessageLabelObj.GetComponent<UILabel>();

        // One depth above the popup panel so the rows draw over the popup. This makes m_PopupPanel
        // a precondition of Awake.
        m_ItemPanel.depth = m_PopupPanel.depth + 1;
        m_ItemPanel.alpha = 1f;

        // The template row is kept inactive and passed to SetRecyclerView as the source row.
        m_HeroItemSrcObj.SetActive(false);
    }

    private void ClearListItem()
    {
        // Destroys the rows; the template row is inactive, so GL.DestroyChildren keeps it.
        GL.Inst.DestroyChildren(m_ItemPanelObj.transform);
        // Makes the next list build go through SetRecyclerView again.
        m_IsSelectHeroLoad = false;

        m_ScrollBarUIObj.SetActive(false);
        m_ItemPanelObj.SetActive(false);
        m_MessageUIObj.SetActive(false);
    }

    private void SetHeroListUIData()
    {
        SetHeroManageListItem();
    }
    
    private void SetHeroManageListItem()
    {
        ClearListItem();
        
        // Holds the target hero's HiredID, or -1 when there is no target hero.
        long ignoreHeroIndex = -1L;
        if (m_TargetHeroData != null)
        {
            ignoreHeroIndex = m_TargetHeroData.HiredID;
        }

        List<TerritoryHeroData> ls = m_TerritoryData.GetConsumableHeroDataList(ignoreHeroIndex);
        
        if (m_IsSelectHeroLoad == false)
        {
            m_IsSelectHeroLoad = true;
            // The view receives the panel's clip height (the w of baseClipRegion), the row height
            // from the template background's collider, and the hero list.
            SetRecyclerView<TerritoryHeroData, HeroAttrTransItemUI>(m_ItemPanelObj, m_HeroItemSrcObj, m_ItemPanel.baseClipRegion.w, m_HeroItemBGBoxCollider.size.y, ls);
        }
        else
        {
            UpdateRecyclerView<TerritoryHeroData, HeroAttrTransItemUI>(ls, false);
        }
    }

    protected override void SetViewUIData<T, U>(U itemUIObj, T itemDataObj)
    {
        HeroAttrTransItemUI selectHeroItem = itemUIObj as HeroAttrTransItemUI;
        TerritoryHeroData heroUnitData = itemDataObj as TerritoryHeroData;

        // Rows are stretched to the panel's clip width, which is the z of baseClipRegion.
        selectHeroItem.m_StretchXWidth = m_ItemPanel.baseClipRegion.z;
        selectHeroItem.m_SelectTransHeroDataCallBack = m_SelectTransHeroDataCallBack;

        selectHeroItem.m_TerritoryData = m_TerritoryData;
        // Only fields are set here; the row draws them in its own SetUIData or in UpdateItemUI.
        selectHeroItem.m_HeroUnitData = heroUnitData;
    }

    protected override void ShowEmptyMessageUI(bool isEmpty)
    {
        // The text is set on every call, and the empty message and the scroll bar are never shown
        // together.
        m_MessageLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.NoInfoConsumableHeroMessage);

        m_MessageUIObj.SetActive(isEmpty);
        m_ScrollBarUIObj.SetActive(!isEmpty);
    }
    #endregion Back End
}
#endregion Hero Attribute Transfer Select Hero UI
