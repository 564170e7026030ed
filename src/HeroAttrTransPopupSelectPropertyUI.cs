/*
 * Runs the selection step of a popup that moves a hero property from one hero (the "trans" hero)
 * to another (the "target" hero). Awake reads the public hero data and builds two checkbox lists
 * of each hero's learned properties. The two lists are coupled: any selection change re-runs
 * CheckTransHeroAttr and CheckTargetHeroAttr, which lock items that may not be chosen together
 * with the current selection. UpdateUIData then derives the transfer type and its diamond cost
 * from which sides have a selection. The Trans button validates locally, asks for confirmation and
 * sends the request; the server's answer either moves the contents UI to the result view or shows
 * an alert.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HeroAttrTransPopupSelectPropertyUI : MonoBehaviour
{

    /// <summary>
    /// Upper bound passed to StringUtil when formatting the diamond cost shown on the button and in
    /// the confirm message.
    /// </summary>
    private const long COUNT_MAX_DIA = 99999;
    private const long COUNT_MAX_EXP = 99999;

    /// <summary>
    /// Length in seconds of the experience drain animation run by HeroDataUpdateCoroutine.
    /// </summary>
    private const float EFFECT_DURATION = 1f;

    ////////////////////////////////////////////////////
    // UI Data
    ////////////////////////////////////////////////////
    public HeroAttrTransPopupContentsUI m_ContentsUI;
    /// <summary>
    /// Its depth is read in FindGameObjects during Awake, so it and the other public fields below
    /// must be assigned before this component wakes.
    /// </summary>
    public UIPanel m_PopupPanel;
    public TerritoryData m_TerritoryData;
    public TerritoryHeroData m_TargetHeroData;
    public TerritoryHeroData m_TransHeroData;
    /// <summary>
    /// When set, Awake plays the experience drain animation and applies these stats to the trans
    /// hero before its property list is built.
    /// </summary>
    public HeroUnitData.UpdateStat m_UpdateStat;

    ////////////////////////////////////////////////////
    // Hero Ui
    ////////////////////////////////////////////////////
    private GameObject m_TransHeroUIObj = null;
    private GameObject m_TransProfileUIParentObj = null;
    private GameObject m_TransHeroProfileUIObj = null;
    private GameObject m_TransInfoLabelObj = null;
    private GameObject m_TransExpProgressObj = null;
    private GameObject m_TransExpCountLabelObj = null;
    private GameObject m_TransItemPanelObj = null;
    private GameObject m_TransItemSrcObj = null;
    private GameObject m_TargetHeroUIObj = null;
    private GameObject m_TargetProfileUIParentObj = null;
    private GameObject m_TargetHeroProfileUIObj = null;
    private GameObject m_TargetInfoLabelObj = null;
    private GameObject m_TargetExpProgressObj = null;
    private GameObject m_TargetExpCountLabelObj = null;
    private GameObject m_TargetItemPanelObj = null;
    private GameObject m_TargetItemSrcObj = null;

    ////////////////////////////////////////////////////
    // Button Ui
    ////////////////////////////////////////////////////
    private GameObject m_ButtonUIObj = null;
    private GameObject m_InfoUIObj = null;
    private GameObject m_InfoLabelObj = null;
    private GameObject m_CancelBtnObj = null;
    private GameObject m_CancelBtnLabelObj = null;
    private GameObject m_TransBtnObj = null;
    private GameObject m_TransBtnLabelObj = null;
    private GameObject m_TransBtnCountLabelObj = null;
    private UILabel m_TransInfoLabel = null;
    private UISlider m_TransExpProgress = null;
    private UILabel m_TransExpCountLabel = null;
    private UIPanel m_TransItemPanel = null;
    private UILabel m_TargetInfoLabel = null;
    private UISlider m_TargetExpProgress = null;
    private UILabel m_TargetExpCountLabel = null;
    private UIPanel m_TargetItemPanel = null;
    private UILabel m_InfoLabel = null;
    private UILabel m_CancelBtnLabel = null;
    private UILabel m_TransBtnLabel = null;
    private UILabel m_TransBtnCountLabel = null;
    /// <summary>
    /// Atlas handed to every property row for its icon; rows hide their icon when it is null.
    /// </summary>
    private UIAtlas m_PropertyIconAtlas = null;

    private PopupCommonHeroProfileUI m_TransHeroProfileUI;
    private PopupCommonHeroProfileUI m_TargetHeroProfileUI;

    ////////////////////////////////////////////////////
    // User Data
    ////////////////////////////////////////////////////
    private List<HeroAttrSelectItemUI> m_TransPropertyUIList = null;
    private List<HeroAttrSelectItemUI> m_TargetPropertyUIList = null;
    /// <summary>
    /// Slot ID of the checked property on each side, or -1 when nothing is checked; UpdateUIData
    /// treats any value above -1 as a selection.
    /// </summary>
    private int m_SelectTransPropertySlotID;
    private int m_SelectTargetPropertySlotID;
    /// <summary>
    /// Recomputed by every UpdateUIData call and sent with the request, so it always matches the
    /// current pair of selections.
    /// </summary>
    private GLEnum.HeroAttrTransType m_TransType;
    /// <summary>
    /// Number of property rows actually built for the trans hero; zero makes the Trans button show
    /// the "unable" alert.
    /// </summary>
    private int m_EnableTransAttiCount;
    /// <summary>
    /// Stays false until the trans property list and its locks are built, so early Trans clicks are
    /// ignored.
    /// </summary>
    private bool m_EnableProcess;
    private ManageInfoData m_ManageData;

    /// <summary>
    /// Selection state is reset before the UI is built because SetPropertyUIData and the lock
    /// checks read it.
    /// </summary>
    void Awake()
    {
        m_ManageData = DM.Inst.ManageData;
        m_TransPropertyUIList = new List<HeroAttrSelectItemUI>();
        m_TargetPropertyUIList = new List<HeroAttrSelectItemUI>();
        m_SelectTransPropertySlotID = -1;
        m_SelectTargetPropertySlotID = -1;
        m_TransType = GLEnum.HeroAttrTransType.Random;
        m_EnableTransAttiCount = 0;
        m_EnableProcess = false;

        FindGameObjects();
        InitScripts();
        SetUIData();
        SetPropertyUIData();
    }

    /// <summary>
    /// Caches every child object by hierarchy path; a renamed child in the prefab makes Find return
    /// null and the following .gameObject throw.
    /// </summary>
    void FindGameObjects()
    {
        m_TransHeroUIObj = transform.Find("TransHeroUI").gameObject;
        m_TransProfileUIParentObj = m_TransHeroUIObj.transform.Find("ProfileUI").gameObject;
        m_TransHeroProfileUIObj = GL.Inst.LoadCommonHeroProfileUI(m_TransProfileUIParentObj);
        m_TransInfoLabelObj = m_TransHeroUIObj.transform.Find("InfoUI/LabelOffset/InfoLabel").gameObject;
        m_TransExpProgressObj = m_TransHeroUIObj.transform.Find("ExpUI/ProgressBar").gameObject;
        m_TransExpCountLabelObj = m_TransHeroUIObj.transform.Find("ExpUI/LabelOffset/CountLabel").gameObject;
        m_TransItemPanelObj = m_TransHeroUIObj.transform.Find("ItemPanel").gameObject;
        m_TransItemSrcObj = m_TransItemPanelObj.transform.Find("PropertyItemUI").gameObject;

        m_TargetHeroUIObj = transform.Find("TargetHeroUI").gameObject;
        m_TargetProfileUIParentObj = m_TargetHeroUIObj.transform.Find("ProfileUI").gameObject;
        m_TargetHeroProfileUIObj = GL.Inst.LoadCommonHeroProfileUI(m_TargetProfileUIParentObj);
        m_TargetInfoLabelObj = m_TargetHeroUIObj.transform.Find("InfoUI/LabelOffset/InfoLabel").gameObject;
        m_TargetExpProgressObj = m_TargetHeroUIObj.transform.Find("ExpUI/ProgressBar").gameObject;
        m_TargetExpCountLabelObj = m_TargetHeroUIObj.transform.Find("ExpUI/LabelOffset/CountLabel").gameObject;
        m_TargetItemPanelObj = m_TargetHeroUIObj.transform.Find("ItemPanel").gameObject;
        m_TargetItemSrcObj = m_TargetItemPanelObj.transform.Find("PropertyItemUI").gameObject;

        m_ButtonUIObj = transform.Find("ButtonUI").gameObject;
        m_InfoUIObj = m_ButtonUIObj.transform.Find("InfoUI").gameObject;
        m_InfoLabelObj = m_InfoUIObj.transform.Find("LabelOffset/InfoLabel").gameObject;

        m_CancelBtnObj = m_ButtonUIObj.transform.Find("Cancel").gameObject;
        m_CancelBtnLabelObj = m_CancelBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
        m_TransBtnObj = m_ButtonUIObj.transform.Find("Trans").gameObject;
        m_TransBtnLabelObj = m_TransBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
        m_TransBtnCountLabelObj = m_TransBtnObj.transform.Find("LabelOffset/CountLabel").gameObject;

        m_TransInfoLabel = m_TransInfoLabelObj.GetComponent<UILabel>();
        m_TransExpProgress = m_TransExpProgressObj.GetComponent<UISlider>();
        m_TransExpCountLabel = m_TransExpCountLabelObj.GetComponent<UILabel>();
        m_TargetInfoLabel = m_TargetInfoLabelObj.GetComponent<UILabel>();
        m_TargetExpProgress = m_TargetExpProgressObj.GetComponent<UISlider>();
        m_TargetExpCountLabel = m_TargetExpCountLabelObj.GetComponent<UILabel>();
        m_TransItemPanel = m_TransItemPanelObj.GetComponent<UIPanel>();
        m_TargetItemPanel = m_TargetItemPanelObj.GetComponent<UIPanel>();
        m_InfoLabel = m_InfoLabelObj.GetComponent<UILabel>();
        m_CancelBtnLabel = m_CancelBtnLabelObj.GetComponent<UILabel>();
        m_TransBtnLabel = m_TransBtnLabelObj.GetComponent<UILabel>();
        m_TransBtnCountLabel = m_TransBtnCountLabelObj.GetComponent<UILabel>();
        m_PropertyIconAtlas = GL.Inst.LoadResMgrHeroSkillIconAtlas();

        // The row templates stay hidden; each visible row is a clone of them.
        m_TransItemSrcObj.SetActive(false);
        m_TargetItemSrcObj.SetActive(false);

        m_TransItemPanel.alpha = 1f;
        m_TargetItemPanel.alpha = 1f;
        // Puts both scrollable item panels above the popup panel, with the target list one step
        // above the trans list.
        m_TransItemPanel.depth = m_PopupPanel.depth + 1;
        m_TargetItemPanel.depth = m_PopupPanel.depth + 2;
    }

    /// <summary>
    /// Button clicks reach OnTransBtnClick and OnCancelBtnClick by method name, so renaming them
    /// breaks the buttons.
    /// </summary>
    void InitScripts()
    {
        GL.Inst.InstallButtonMsg(m_TransBtnObj, gameObject, "OnTransBtnClick");
        GL.Inst.InstallButtonMsg(m_CancelBtnObj, gameObject, "OnCancelBtnClick");
    }

    void SetUIData()
    {
        m_CancelBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Cancel);
        m_TransBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroAttrTransProcess);
    }

    /// <summary>
    /// Runs the experience update path only when update stats were supplied.
    /// </summary>
    private void CheckUpdateStat()
    {
        if (null == m_UpdateStat)
        {
            return;
        }

        SetHeroDataUpdate(m_UpdateStat);
    }

    #region Property Ui Function
    /// <summary>
    /// Without update stats the trans property list is built at once; with them, SetHeroDataUpdate
    /// builds it after starting the drain animation, and it also sets m_EnableProcess.
    /// </summary>
    void SetPropertyUIData()
    {
        if (null == m_UpdateStat)
        {
            SetTransHeroUIData();
            SetTransHeroAttrUIData();
            SetTargetHeroUIData();
            UpdateUIData();
            CheckTransHeroAttr();
            m_EnableProcess = true;
        }
        else
        {
            SetTransHeroUIData();
            SetTargetHeroUIData();
            UpdateUIData();
            SetHeroDataUpdate(m_UpdateStat);
        }
    }

    /// <summary>
    /// Builds the trans hero's profile card on the first call and refreshes it afterwards, then
    /// shows experience as "current/max" and fills the progress bar with their ratio.
    /// </summary>
    void SetTransHeroUIData()
    {
        if (null == m_TransHeroData)
        {
            return;
        }

        if (null == m_TransHeroProfileUI)
        {
            // The object is disabled while the component is added so its Awake runs only on
            // SetActive(true), after the fields below are assigned.
            m_TransHeroProfileUIObj.SetActive(false);
            m_TransHeroProfileUI = m_TransHeroProfileUIObj.AddComponent<PopupCommonHeroProfileUI>();
            m_TransHeroProfileUI.m_TerritoryData = m_TerritoryData;
            m_TransHeroProfileUI.m_HeroUnitData = m_TransHeroData;
            m_TransHeroProfileUI.m_HeroLevel = m_TransHeroData.Level;
            m_TransHeroProfileUI.m_UserNickName = m_TerritoryData.UserInfoData.NickName;
            m_TransHeroProfileUI.m_ProfileClickCallBack = m_TransHeroProfileUI.ShowProfilePopup;
            m_TransHeroProfileUIObj.SetActive(true);
        }
        else
        {
            m_TransHeroProfileUI.UpdateUI(m_TransHeroData);
        }

        long curVal = m_TransHeroData.ExpPoint;
        long maxVal = m_TransHeroData.ExpPointMax;
        m_TransExpCountLabel.text = string.Format("{0}/{1}", StringUtil.GetCountString(COUNT_MAX_EXP, curVal), StringUtil.GetCountString(COUNT_MAX_EXP, maxVal));
        m_TransExpProgress.value = (float)curVal / (float)maxVal;
    }

    /// <summary>
    /// Rebuilds the trans hero's checkbox rows from scratch and recounts m_EnableTransAttiCount.
    /// </summary>
    void SetTransHeroAttrUIData()
    {
        m_EnableTransAttiCount = 0;
        TerritoryHeroData.LearnedSkillData learnedSkillData = null;
        HeroSkillData heroSkillData = null;

        // Property slots are numbered from 4, so a hero with 3 learned properties is scanned at
        // slots 4, 5 and 6.
        int learnedCount = 4 + m_TransHeroData.GetLearnedPropertyDataCount(true);
        ClearTransPropertyUIList();

        float accGap = 0f;
        for (int i = 4; i < learnedCount; i++)
        {
            learnedSkillData = m_TransHeroData.GetLearnedPropertyDataBySlot(i, true);
            heroSkillData = learnedSkillData == null ? null : learnedSkillData.HeroSkillData;
            // Empty slots create no row, so the row count can be lower than the learned count.
            if (null != heroSkillData)
            {
                GameObject itemObj = GameObject.Instantiate(m_TransItemSrcObj) as GameObject;
                // Kept inactive until its fields are set, so the row's Awake sees the slot, skill
                // data and atlas.
                itemObj.SetActive(false);

                Vector3 localPos = Vector3.zero;
                localPos.y = -accGap;
                itemObj.transform.parent = m_TransItemPanelObj.transform;
                itemObj.transform.localPosition = localPos;

                HeroAttrSelectItemUI itemUI = itemObj.AddComponent<HeroAttrSelectItemUI>();
                itemUI.m_SkillSlotID = i;
                itemUI.m_HeroSkillData = heroSkillData;
                itemUI.m_PropertyIconAtlas = m_PropertyIconAtlas;
                itemUI.m_CheckCallBack = TransPropertyUICallBack;
                m_TransPropertyUIList.Add(itemUI);

                itemObj.SetActive(true);
                // Rows are stacked downwards: ItemHeight is known only after activation, and a 5
                // unit gap follows each row, so a first row of height 140 puts the next at y =
                // -145.
                accGap = accGap + itemUI.ItemHeight + 5f;
                m_EnableTransAttiCount = m_EnableTransAttiCount + 1;
            }
        }
    }

    /// <summary>
    /// Same as the trans side, but the target hero's rows are built here in one pass and are not
    /// counted.
    /// </summary>
    void SetTargetHeroUIData()
    {
        if (null == m_TargetHeroData)
        {
            return;
        }

        if (null == m_TargetHeroProfileUI)
        {
            m_TargetHeroProfileUIObj.SetActive(false);
            m_TargetHeroProfileUI = m_TargetHeroProfileUIObj.AddComponent<PopupCommonHeroProfileUI>();
            m_TargetHeroProfileUI.m_TerritoryData = m_TerritoryData;
            m_TargetHeroProfileUI.m_HeroUnitData = m_TargetHeroData;
            m_TargetHeroProfileUI.m_HeroLevel = m_TargetHeroData.Level;
            m_TargetHeroProfileUI.m_UserNickName = m_TerritoryData.UserInfoData.NickName;
            m_TargetHeroProfileUI.m_ProfileClickCallBack = m_TargetHeroProfileUI.ShowProfilePopup;
            m_TargetHeroProfileUIObj.SetActive(true);
        }
        else
        {
            m_TargetHeroProfileUI.UpdateUI(m_TargetHeroData);
        }

        long curVal = m_TargetHeroData.ExpPoint;
        long maxVal = m_TargetHeroData.ExpPointMax;
        m_TargetExpCountLabel.text = string.Format("{0}/{1}", StringUtil.GetCountString(COUNT_MAX_EXP, curVal), StringUtil.GetCountString(COUNT_MAX_EXP, maxVal));
        m_TargetExpProgress.value = (float)curVal / (float)maxVal;

        TerritoryHeroData.LearnedSkillData learnedSkillData = null;
        HeroSkillData heroSkillData = null;

        int learnedCount = 4 + m_TargetHeroData.GetLearnedPropertyDataCount(true);
        ClearTargetPropertyUIList();

        float accGap = 0f;
        for (int i = 4; i < learnedCount; i++)
        {
            learnedSkillData = m_TargetHeroData.GetLearnedPropertyDataBySlot(i, true);
            heroSkillData = learnedSkillData == null ? null : learnedSkillData.HeroSkillData;
            if (null != heroSkillData)
            {
                GameObject itemObj = GameObject.Instantiate(m_TargetItemSrcObj) as GameObject;
                itemObj.SetActive(false);

                Vector3 localPos = Vector3.zero;
                localPos.y = -accGap;
                itemObj.transform.parent = m_TargetItemPanelObj.transform;
                itemObj.transform.localPosition = localPos;

                HeroAttrSelectItemUI itemUI = itemObj.AddComponent<HeroAttrSelectItemUI>();
                itemUI.m_SkillSlotID = i;
                itemUI.m_HeroSkillData = heroSkillData;
                itemUI.m_PropertyIconAtlas = m_PropertyIconAtlas;
                itemUI.m_CheckCallBack = TargetPropertyUICallBack;
                m_TargetPropertyUIList.Add(itemUI);

                itemObj.SetActive(true);
                accGap = accGap + itemUI.ItemHeight + 5f;
            }
        }
    }

    /// <summary>
    /// Destroys every row under the panel and forgets their components before the list is rebuilt.
    /// </summary>
    void ClearTransPropertyUIList()
    {
        GL.Inst.DestroyChildren(m_TransItemPanelObj.transform);
        m_TransPropertyUIList.Clear();
    }

    /// <summary>
    /// Called by a trans row after its checkbox toggles; unchecking clears the selection instead of
    /// picking another row.
    /// </summary>
    void TransPropertyUICallBack(int slotID, bool isSelect)
    {
        /**
         * 라디오 버튼과 같이 한개의 아이템만을 선택할 수 있게 한다
         * 
         */
        if (isSelect)
        {
            m_SelectTransPropertySlotID = slotID;
            foreach (HeroAttrSelectItemUI itemUI in m_TransPropertyUIList)
            {
                if (itemUI.m_SkillSlotID != m_SelectTransPropertySlotID)
                {
                    itemUI.UpdateUI(false);
                }
            }
        }
        else
        {
            m_SelectTransPropertySlotID = -1;
        }

        // The target locks depend on the trans selection, so they are recomputed before the labels
        // and cost refresh.
        CheckTargetHeroAttr();
        UpdateUIData();
    }

    void ClearTargetPropertyUIList()
    {
        GL.Inst.DestroyChildren(m_TargetItemPanelObj.transform);
        m_TargetPropertyUIList.Clear();
    }

    /// <summary>
    /// Mirror of TransPropertyUICallBack for the target list; its change re-locks the trans list.
    /// </summary>
    void TargetPropertyUICallBack(int slotID, bool isSelect)
    {
        /**
         * 라디오 버튼과 같이 한개의 아이템만을 선택할 수 있게 한다
         * 
         */
        if (isSelect)
        {
            m_SelectTargetPropertySlotID = slotID;
            foreach (HeroAttrSelectItemUI itemUI in m_TargetPropertyUIList)
            {
                if (itemUI.m_SkillSlotID != m_SelectTargetPropertySlotID)
                {
                    itemUI.UpdateUI(false);
                }
            }
        }
        else
        {
            m_SelectTargetPropertySlotID = -1;
        }

        CheckTransHeroAttr();
        UpdateUIData();
    }

    /// <summary>
    /// Builds a set of trans slot IDs that may not be chosen and applies it to the trans rows. It
    /// only works while no trans property is checked; otherwise it hands over to
    /// CheckTargetHeroAttr, whose own branch for that case calls back here, so the two never loop.
    /// </summary>
    void CheckTransHeroAttr()
    {
        /**
         * 선택된 Target Prop이 없다면 Random으로 액티브 되는 아이템을 선택할 수 없게한다
         * 
         * 선택된 Target Prop이 있지만 타입이 다르다면 Random으로 액티브 되는 아이템이 현재 선택된 것과 겹친다면 초기화 시킨다
         * 
         */
        HashSet<int> fashionLockIDSet = new HashSet<int>();

        if (m_SelectTransPropertySlotID == -1)
        {
            // No selection on either side: a trans property is locked when any target property
            // shares its SkillTransType, and every target row is unlocked.
            if (m_SelectTargetPropertySlotID == -1)
            {
                foreach (TerritoryHeroData.LearnedSkillData learnedSkillData in m_TargetHeroData.GetLearnedPropertyDataList(false))
                {
                    foreach (TerritoryHeroData.LearnedSkillData transLearnedSkillData in m_TransHeroData.GetLearnedPropertyDataList(true))
                    {
                        if (learnedSkillData.HeroSkillData.SkillTransType == transLearnedSkillData.HeroSkillData.SkillTransType)
                        {
                            fashionLockIDSet.Add(transLearnedSkillData.SlotID);
                        }
                    }
                }

                foreach (HeroAttrSelectItemUI itemUI in m_TargetPropertyUIList)
                {
                    itemUI.UpdateLockUI(false);
                }
            }
            else
            {
                // Assumes the checked target slot still has learned data; a null result here
                // throws.
                HeroSkillData targetSkillData = m_TargetHeroData.GetLearnedPropertyDataBySlot(m_SelectTargetPropertySlotID, true).HeroSkillData;
                int targetSkillTransType = targetSkillData.SkillTransType;
                // True when some other target property has the same SkillTransType as the checked
                // one.
                bool enableDupSkillType = false;

                foreach (TerritoryHeroData.LearnedSkillData learnedSkillData in m_TargetHeroData.GetLearnedPropertyDataList(false))
                {
                    if (learnedSkillData.SlotID != m_SelectTargetPropertySlotID && targetSkillTransType == learnedSkillData.HeroSkillData.SkillTransType)
                    {
                        enableDupSkillType = true;
                    }
                }

                foreach (TerritoryHeroData.LearnedSkillData learnedSkillData in m_TargetHeroData.GetLearnedPropertyDataList(false))
                {
                    foreach (TerritoryHeroData.LearnedSkillData transLearnedSkillData in m_TransHeroData.GetLearnedPropertyDataList(true))
                    {
                        // Example: target types {1, 2}, trans types {2, 3}, target type 1 checked;
                        // trans type 2 matches a target type but differs from 1, so it is locked,
                        // and type 3 stays free.
                        if (learnedSkillData.HeroSkillData.SkillTransType == transLearnedSkillData.HeroSkillData.SkillTransType && targetSkillTransType != transLearnedSkillData.HeroSkillData.SkillTransType)
                        {
                            fashionLockIDSet.Add(transLearnedSkillData.SlotID);
                        }

                        // If the checked target's type also appears on another target slot, trans
                        // properties of that type are locked as well.
                        if (enableDupSkillType && targetSkillTransType == transLearnedSkillData.HeroSkillData.SkillTransType)
                        {
                            fashionLockIDSet.Add(transLearnedSkillData.SlotID);
                        }
                    }
                }
            }

            // A checked row that became locked is unchecked before its lock icon is shown.
            foreach (HeroAttrSelectItemUI itemUI in m_TransPropertyUIList)
            {
                if (itemUI.IsSelect == true && fashionLockIDSet.Contains(itemUI.m_SkillSlotID) == true)
                {
                    itemUI.UpdateUI(false);
                    m_SelectTransPropertySlotID = -1;
                }

                itemUI.UpdateLockUI(fashionLockIDSet.Contains(itemUI.m_SkillSlotID));
            }
        }
        else
        {
            // A trans property is checked, so the locks go on the target list instead.
            CheckTargetHeroAttr();
        }
    }

    /// <summary>
    /// Builds a set of target slot IDs that may not be chosen and applies it to the target rows;
    /// the trans list is not touched while a trans property is checked.
    /// </summary>
    void CheckTargetHeroAttr()
    {
        /**
         * 선택된 Trans Prop이 없다면 Random으로 액티브 되는 아이템을 선택할 수 없게한다
         * 
         * 선택된 Trans Prop이 있지만 타입이 다르다면 Random으로 액티브 되는 아이템이 현재 선택된 것과 겹친다면 초기화 시킨다
         * 
         */
        HashSet<int> fashionLockIDSet = new HashSet<int>();

        // With no trans selection the set stays empty, so after CheckTransHeroAttr returns every
        // target row is unlocked by the loop at the end.
        if (m_SelectTransPropertySlotID == -1)
        {
            CheckTransHeroAttr();
        }
        else
        {
            // Assumes the checked trans slot still has learned data; a null result here throws.
            HeroSkillData transSkillData = m_TransHeroData.GetLearnedPropertyDataBySlot(m_SelectTransPropertySlotID, true).HeroSkillData;
            int transSkillTransType = transSkillData.SkillTransType;
            if (m_SelectTargetPropertySlotID == -1)
            {
                // Example: trans type 2 checked, target slots 4 (type 1), 5 (type 2) and 6 (type
                // 2); the matching set is {5, 6}, so slot 4 is locked. With no type 2 on the
                // target, nothing is locked.
                HashSet<int> transTypeValidSlotIDSet = new HashSet<int>();

                foreach (TerritoryHeroData.LearnedSkillData learnedSkillData in m_TargetHeroData.GetLearnedPropertyDataList(false))
                {
                    if (transSkillTransType == learnedSkillData.HeroSkillData.SkillTransType)
                    {
                        transTypeValidSlotIDSet.Add(learnedSkillData.SlotID);
                    }
                }

                if (transTypeValidSlotIDSet.Count > 0)
                {
                    foreach (TerritoryHeroData.LearnedSkillData learnedSkillData in m_TargetHeroData.GetLearnedPropertyDataList(false))
                    {
                        if (transTypeValidSlotIDSet.Contains(learnedSkillData.SlotID) == false)
                        {
                            fashionLockIDSet.Add(learnedSkillData.SlotID);
                        }
                    }
                }
                else
                {
                    foreach (TerritoryHeroData.LearnedSkillData learnedSkillData in m_TargetHeroData.GetLearnedPropertyDataList(false))
                    {
                        if (transSkillTransType == learnedSkillData.HeroSkillData.SkillTransType && transSkillTransType != learnedSkillData.HeroSkillData.SkillTransType)
                        {
                            fashionLockIDSet.Add(learnedSkillData.SlotID);
                        }
                    }
                }
            }
            else
            {
                // With a target also checked, the same matching rule applies, and a checked target
                // row outside the matching set is unchecked below.
                HashSet<int> transTypeValidSlotIDSet = new HashSet<int>();

                foreach (TerritoryHeroData.LearnedSkillData learnedSkillData in m_TargetHeroData.GetLearnedPropertyDataList(false))
                {
                    if (transSkillTransType == learnedSkillData.HeroSkillData.SkillTransType)
                    {
                        transTypeValidSlotIDSet.Add(learnedSkillData.SlotID);
                    }
                }

                if (transTypeValidSlotIDSet.Count > 0)
                {
                    foreach (TerritoryHeroData.LearnedSkillData learnedSkillData in m_TargetHeroData.GetLearnedPropertyDataList(false))
                    {
                        if (transTypeValidSlotIDSet.Contains(learnedSkillData.SlotID) == false)
                        {
                            fashionLockIDSet.Add(learnedSkillData.SlotID);
                        }
                    }
                }
            }
        }

        // Unchecking a locked row also clears m_SelectTargetPropertySlotID, so the request never
        // carries a locked slot.
        foreach (HeroAttrSelectItemUI itemUI in m_TargetPropertyUIList)
        {
            if (itemUI.IsSelect == true && fashionLockIDSet.Contains(itemUI.m_SkillSlotID) == true)
            {
                itemUI.UpdateUI(false);
                m_SelectTargetPropertySlotID = -1;
            }

            itemUI.UpdateLockUI(fashionLockIDSet.Contains(itemUI.m_SkillSlotID));
        }
    }
    #endregion

    /// <summary>
    /// Derives the transfer type from the two selections: both checked gives SelectBoth, one
    /// checked gives SelectOne, none gives Random, and each case has its own info message.
    /// </summary>
    void UpdateUIData()
    {
        bool isSelectTrans = m_SelectTransPropertySlotID > -1;
        bool isSelectTarget = m_SelectTargetPropertySlotID > -1;

        m_TransInfoLabel.text = GL.Inst.LocalStringMgr.GetMessageString(isSelectTrans == true ? GLEnum.MessageStringType.HeroAttrTransSelectTransY : GLEnum.MessageStringType.HeroAttrTransSelectTransN);
        m_TargetInfoLabel.text = GL.Inst.LocalStringMgr.GetMessageString(isSelectTarget == true ? GLEnum.MessageStringType.HeroAttrTransSelectTargetY : GLEnum.MessageStringType.HeroAttrTransSelectTargetN);

        GLEnum.MessageStringType msgStrType = GLEnum.MessageStringType.None;
        // Reset first so that the case with no selection leaves Random.
        m_TransType = GLEnum.HeroAttrTransType.Random;
        if (isSelectTrans == true && isSelectTarget == true)
        {
            msgStrType = GLEnum.MessageStringType.HeroAttrSelectSelect;
            m_TransType = GLEnum.HeroAttrTransType.SelectBoth;
        }
        else if (isSelectTrans == true && isSelectTarget == false)
        {
            msgStrType = GLEnum.MessageStringType.HeroAttrSelectRandom;
            m_TransType = GLEnum.HeroAttrTransType.SelectOne;
        }
        else if (isSelectTrans == false && isSelectTarget == true)
        {
            msgStrType = GLEnum.MessageStringType.HeroAttrRandomSelect;
            m_TransType = GLEnum.HeroAttrTransType.SelectOne;
        }
        else
        {
            msgStrType = GLEnum.MessageStringType.HeroAttrRandomRandom;
        }

        m_InfoLabel.text = GL.Inst.LocalStringMgr.GetMessageString(msgStrType);
        // The displayed cost is looked up for the type just chosen, and OnTransBtnClick checks
        // diamonds against the same lookup.
        m_TransBtnCountLabel.text = StringUtil.GetCountString(COUNT_MAX_DIA, m_ManageData.GetAttributeTransDiaCount(m_TransType));
    }

    /// <summary>
    /// Checks run in a fixed order and only the first failure is reported: no transferable
    /// property, too few diamonds, trans hero is NPC or unique, trans hero is delete-locked, target
    /// hero is not unique. Only when all pass is the confirm popup shown.
    /// </summary>
    void OnTransBtnClick()
    {
        if (m_EnableProcess == false)
        {
            return;
        }

        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
        if (m_EnableTransAttiCount == 0)
        {
            GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.HeroAttrTransFailTitle, GLEnum.MessageStringType.HeroAttrTransUnable);
        }
        else if (m_TerritoryData.UserInfoData.DiamondCount < m_ManageData.GetAttributeTransDiaCount(m_TransType))
        {
            GL.Inst.ShowLackDiamondConfirmPopup();
        }
        else if (m_TransHeroData.IsNPCorUniqueHero == true)
        {
            GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.HeroAttrTransFailTitle, GLEnum.MessageStringType.HeroAttrTransFailInvalidHero);
        }
        else if (m_TransHeroData.IsDeleteLock == true)
        {
            GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.HeroAttrTransFailTitle, GLEnum.MessageStringType.HeroAttrTransFailLockHero);
        }
        else if (m_TargetHeroData.IsUniqueHero == false)
        {
            GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.HeroAttrTransFailTitle, GLEnum.MessageStringType.HeroAttrTransFailNoUnique);
        }
        else
        {
            // The message shows the diamond cost for the current transfer type; confirming
            // continues in HeroAttrTransConfirmCallBack.
            SpriteMessageData spriteMsgData = new SpriteMessageData(SNConst.GetGuildResourceIconSpriteName(GLEnum.GuildResourceType.Diamond), 0.5f, string.Empty);
            int countVal = m_ManageData.GetAttributeTransDiaCount(m_TransType);
            string msgStr = string.Format(GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.HeroAttrTransConfirm), StringUtil.GuildResourceGetCountString(GLEnum.GuildResourceType.Diamond, COUNT_MAX_DIA, (long)countVal));
            GL.Inst.ShowResourceReqConfirmPopup(GLEnum.MessageStringType.HeroAttrTransConfirmTitle, msgStr, spriteMsgData, HeroAttrTransConfirmCallBack);
        }
    }

    /// <summary>
    /// Returns the contents UI to hero selection; the selections made here are not sent anywhere.
    /// </summary>
    void OnCancelBtnClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
        m_ContentsUI.SetContentsType(GLEnum.HeroAttrTransPopupType.SelectHero);
    }

    /// <summary>
    /// Level and experience are read before DecreaseExp and UpdateStatData are called, so the
    /// animation starts from the hero's pre-update values and ends at the update stats.
    /// </summary>
    private void SetHeroDataUpdate(HeroUnitData.UpdateStat updateStat)
    {
        int curLevel = m_TransHeroData.Level;
        long curExpValue = m_TransHeroData.ExpPoint;
        long curExpMaxValue = m_TransHeroData.ExpPointMax;
        int nextLevel = updateStat.Level;
        long nextExp = updateStat.ExpPoint;

        long dicreaseExp = m_TransHeroData.DecreaseExp(nextLevel, nextExp);

        // The animation runs over the next frames while the property list below is rebuilt at
        // once.
        StartCoroutine(HeroDataUpdateCoroutine(curLevel, curExpValue, curExpMaxValue, nextLevel, nextExp, dicreaseExp));
        updateStat.UpdateStatData(m_TransHeroData);

        // The property list is rebuilt after the stats are applied, then locks are set and the
        // Trans button is enabled.
        SetTransHeroAttrUIData();
        CheckTransHeroAttr();
        m_EnableProcess = true;
    }

    /// <summary>
    /// Drains decreaseExp over EFFECT_DURATION, one share per frame, dropping a level whenever
    /// experience would fall below zero, then snaps the bar, count and level to the final values.
    /// </summary>
    IEnumerator HeroDataUpdateCoroutine(int curLevel, long curExpValue, long curExpMaxValue, int nextLevel, long nextExp, long decreaseExp)
    {
        float totalTime = EFFECT_DURATION;
        float time = 0;

        long decreaseTotalsExp = 0;
        time = time + Time.deltaTime;
        while (time < totalTime)
        {
            // The share is proportional to the frame time and truncated: 600 experience over 1
            // second with 0.016 second frames gives 9 per frame.
            long decreaseExpGap = (long)(decreaseExp * Time.deltaTime / totalTime);
            decreaseTotalsExp = decreaseTotalsExp + decreaseExpGap;

            // Wraps into the level below: with 5 experience, a share of 9 and a lower-level max of
            // 100, the new value is 100 + 5 - 9 = 96. Only one level is dropped per frame.
            if ((curExpValue - decreaseExpGap) < 0)
            {
                curLevel = curLevel - 1;
                curExpMaxValue = m_TransHeroData.ExpPointMaxWithLevel(curLevel);
                curExpValue = curExpMaxValue + curExpValue - decreaseExpGap;
            }
            else
            {
                curExpValue = curExpValue - decreaseExpGap;
            }

            m_TransExpProgress.value = (float)curExpValue / (float)curExpMaxValue;
            m_TransExpCountLabel.text = string.Format("{0}/{1}", StringUtil.GetCountString(COUNT_MAX_EXP, curExpValue), StringUtil.GetCountString(COUNT_MAX_EXP, curExpMaxValue));

            m_TransHeroProfileUI.m_HeroLevel = curLevel;
            m_TransHeroProfileUI.UpdateLevelUI();

            yield return null;

            time = time + Time.deltaTime;
        }

        // Truncation and frame timing make the drained total inexact, so the final state is taken
        // from nextLevel and nextExp, not from the running values.
        curLevel = nextLevel;
        curExpMaxValue = m_TransHeroData.ExpPointMaxWithLevel(curLevel);
        curExpValue = nextExp;

        m_TransExpProgress.value = (float)curExpValue / (float)curExpMaxValue;
        m_TransExpCountLabel.text = string.Format("{0}/{1}", StringUtil.GetCountString(COUNT_MAX_EXP, curExpValue), StringUtil.GetCountString(COUNT_MAX_EXP, curExpMaxValue));

        m_TransHeroProfileUI.m_HeroLevel = curLevel;
        m_TransHeroProfileUI.UpdateLevelUI();
    }

    /// <summary>
    /// Sends both heroes' hired IDs, both checked slots (-1 for an unchecked side) and the transfer
    /// type; a loading popup stays up until the response arrives.
    /// </summary>
    void HeroAttrTransConfirmCallBack(bool isOK)
    {
        if (isOK == false)
        {
            return;
        }

        long targetHiredID = m_TargetHeroData.HiredID;
        long transHiredID = m_TransHeroData.HiredID;

        GL.Inst.ShowLoadingPopup();
        GL.Inst.HttpNetMgr.HeroAttributeTransInfo(targetHiredID, m_SelectTargetPropertySlotID, transHiredID, m_SelectTransPropertySlotID, m_TransType, HeroAttributeTransInfoCallBack);
    }

    /// <summary>
    /// Returns early when the common response check fails; otherwise hides the loading popup and
    /// branches on the result code.
    /// </summary>
    void HeroAttributeTransInfoCallBack(CommonCBData cbData)
    {
        if (GL.Inst.CheckNTCommonCBData(cbData) == false)
        {
            return;
        }

        GL.Inst.HideLoadingPopup();
        HeroAttributeTransInfoCBData revCBData = cbData as HeroAttributeTransInfoCBData;
        switch (revCBData.InfoResCode)
        {
            case LocalStringManager.ReqResCodeType.Success:
                {
                    // The slot IDs come from the response, not from the local selection, so a side
                    // picked at random is still known to the result view.
                    m_ContentsUI.m_TargetPropertySlotID = revCBData.TargetSlotID;
                    m_ContentsUI.m_TransPropertySlotID = revCBData.TransSlotID;
                    m_ContentsUI.SetContentsType(GLEnum.HeroAttrTransPopupType.TransProperty);
                }
                break;
            case LocalStringManager.ReqResCodeType.FailLord:
                GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.HeroAttrTransFailTitle, GLEnum.MessageStringType.HeroAttrTransFailLord);
                break;
            case LocalStringManager.ReqResCodeType.FailTerritory:
                GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.HeroAttrTransFailTitle, GLEnum.MessageStringType.HeroAttrTransFailTerritory);
                break;
            case LocalStringManager.ReqResCodeType.FailHero:
                GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.HeroAttrTransFailTitle, GLEnum.MessageStringType.HeroAttrTransFailInvalidHero);
                break;
            case LocalStringManager.ReqResCodeType.FailLock:
                GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.HeroAttrTransFailTitle, GLEnum.MessageStringType.HeroAttrTransFailLockHero);
                break;
            case LocalStringManager.ReqResCodeType.FailUnique:
                GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.HeroAttrTransFailTitle, GLEnum.MessageStringType.HeroAttrTransFailNoUnique);
                break;
            case LocalStringManager.ReqResCodeType.FailSlot:
                GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.HeroAttrTransFailTitle, GLEnum.MessageStringType.HeroAttrTransFailInvalidSlot);
                break;
            case LocalStringManager.ReqResCodeType.FailTransType:
                GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.HeroAttrTransFailTitle, GLEnum.MessageStringType.HeroAttrTransFailSkillTransType);
                break;
            case LocalStringManager.ReqResCodeType.FailOwnProp:
                GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.HeroAttrTransFailTitle, GLEnum.MessageStringType.HeroAttrTransFailAlearyProperty);
                break;
            case LocalStringManager.ReqResCodeType.FailDia:
                GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.HeroAttrTransFailTitle, GLEnum.MessageStringType.HeroAttrTransFailLackDia);
                break;
            // Any result code not listed here falls back to a generic alert.
            default:
                GL.Inst.ShowNoResCodeAlertPopup();
                break;
        }
    }

    /// <summary>
    /// One checkbox row for a learned property. Its public fields must be set before it is
    /// activated, because Awake fills the labels and measures the row height from them.
    /// </summary>
    class HeroAttrSelectItemUI : MonoBehaviour
    {

        /// <summary>
        /// Identifies the row to the parent's callbacks and also picks its icon sprite name.
        /// </summary>
        public int m_SkillSlotID;
        public UIAtlas m_PropertyIconAtlas;
        public HeroSkillData m_HeroSkillData;
        /// <summary>
        /// Receives the slot ID and the new checked state after every click.
        /// </summary>
        public System.Action<int, bool> m_CheckCallBack;

        private GameObject m_BGSpriteObj = null;
        private GameObject m_IconSpriteObj = null;
        private GameObject m_TitleLabelObj = null;
        private GameObject m_ContentsLabelObj = null;
        private GameObject m_LockSpriteObj = null;
        private GameObject m_CheckBoxObj = null;
        private GameObject m_CheckBoxFGSpriteObj = null;
        private UISprite m_BGSprite = null;
        private UISprite m_IconSprite = null;
        private UILabel m_TitleLabel = null;
        private UILabel m_ContentsLabel = null;
        /// <summary>
        /// Height of background plus description, computed in Awake and read by the parent to stack
        /// rows.
        /// </summary>
        private float m_ItemHeight;
        private bool m_IsSelect;
        private bool m_IsLock;

        public float ItemHeight
        {
            get { return m_ItemHeight; }
        }

        /// <summary>
        /// Sets the checked state without calling m_CheckCallBack, which lets the parent uncheck
        /// rows without triggering its own callbacks.
        /// </summary>
        public void UpdateUI(bool check)
        {
            m_IsSelect = check;
            UpdateUIData();
        }

        /// <summary>
        /// Locking hides the checkbox and shows the lock sprite; the checked state itself is left
        /// as it is.
        /// </summary>
        public void UpdateLockUI(bool isLock)
        {
            m_IsLock = isLock;
            UpdateUIData();
        }

        public bool IsSelect
        {
            get { return m_IsSelect; }
        }

        /// <summary>
        /// Reads the public fields through SetUIData, so they must be set before the object becomes
        /// active.
        /// </summary>
        void Awake()
        {
            m_ItemHeight = 0f;
            m_IsSelect = false;
            m_IsLock = false;

            FindGameObjects();
            InitScripts();
            SetUIData();
        }

        void FindGameObjects()
        {
            m_BGSpriteObj = transform.Find("BGSprite").gameObject;
            m_IconSpriteObj = transform.Find("IconSprite").gameObject;
            m_TitleLabelObj = transform.Find("LabelOffset/TitleLabel").gameObject;
            m_ContentsLabelObj = transform.Find("LabelOffset/ContentsLabel").gameObject;
            m_LockSpriteObj = transform.Find("LockSprite").gameObject;
            m_CheckBoxObj = transform.Find("CheckBox").gameObject;
            m_CheckBoxFGSpriteObj = m_CheckBoxObj.transform.Find("FGSprite").gameObject;

            m_BGSprite = m_BGSpriteObj.GetComponent<UISprite>();
            m_IconSprite = m_IconSpriteObj.GetComponent<UISprite>();
            m_TitleLabel = m_TitleLabelObj.GetComponent<UILabel>();
            m_ContentsLabel = m_ContentsLabelObj.GetComponent<UILabel>();

            // Rows start unchecked and unlocked on screen.
            m_CheckBoxFGSpriteObj.SetActive(false);
            m_LockSpriteObj.SetActive(false);
        }

        void InitScripts()
        {
            GL.Inst.InstallButtonMsg(m_CheckBoxObj, gameObject, "OnCheckBoxBtnClick");
        }

        void SetUIData()
        {
            if (null == m_PropertyIconAtlas)
            {
                m_IconSprite.gameObject.SetActive(false);
            }
            else
            {
                // Falls back to the "Skill_None" sprite when the atlas has no sprite with the
                // derived name.
                string spriteName = SNConst.GetSkillAttributeName(m_SkillSlotID);
                m_IconSprite.atlas = m_PropertyIconAtlas;
                m_IconSprite.spriteName = GL.Inst.HasAtlasSprite(m_PropertyIconAtlas, spriteName) == true ? spriteName : "Skill_None";
            }

            m_TitleLabel.text = m_HeroSkillData.Name;
            m_ContentsLabel.text = m_HeroSkillData.Description;

            // Example: a description printed 40 units tall at scale 1 gives an item height of 140,
            // with 50 above and 50 below, and the background is stretched to match.
            float descHeight = m_ContentsLabel.printedSize.y * m_ContentsLabel.transform.localScale.y;
            m_ItemHeight = descHeight + 100f; // 상단, 하단 50
            GL.Inst.StretchUIWidget(m_BGSprite, m_BGSprite.width, m_ItemHeight);
        }

        /// <summary>
        /// Shows exactly one of checkbox or lock sprite, and the checkbox mark follows the checked
        /// state.
        /// </summary>
        void UpdateUIData()
        {
            m_CheckBoxObj.SetActive(m_IsLock == false);
            m_LockSpriteObj.SetActive(m_IsLock == true);
            m_CheckBoxFGSpriteObj.SetActive(m_IsSelect);
        }

        /// <summary>
        /// Toggles the checked state and reports it; clicking a checked row unchecks it, which the
        /// parent turns into -1.
        /// </summary>
        void OnCheckBoxBtnClick()
        {
            GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
            m_IsSelect = !m_IsSelect;
            UpdateUIData();

            if (null != m_CheckCallBack)
            {
                m_CheckCallBack(m_SkillSlotID, m_IsSelect);
            }
        }
    }
}
