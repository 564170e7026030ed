/*
 * Drives the hero training popup. The player picks how many training cards to spend, sees the
 * hero's level, gold and cards before and after, sends the training request, and then watches the
 * experience bar animate to the result. Start caches child objects, wires handlers and fills the
 * static labels. ResetDrillData then computes the largest affordable card count and builds the
 * pack buttons, before UpdateUIData and UpdateDrillUpUIData fill the before and after columns.
 * Each count input (pack buttons, min/max, typed text) ends in SetDrillCount, which clamps the
 * count and recomputes the preview and expense list. m_CanAction and the disabled input field
 * block changes and repeat requests until the animation coroutine finishes and recalculates.
 */
using System;
using System.Collections;
using UnityEngine;

[AddComponentMenu("Project/Popup/HeroTrainingPopup/HeroTrainingPopupContentsUI")]
public class HeroTrainingPopupContentsUI : MonoBehaviour
{
    /// <summary>
    /// Upper bounds handed to StringUtil.GetCountString when formatting gold, card, experience and
    /// total-cost values.
    /// </summary>
    private const long COUNT_MAX_GOLD = 999999999;
    private const long COUNT_MAX_CARD = 999;
    private const long COUNT_MAX_EXP = 999999999999;
    private const long COUNT_MAX_TOTAL = 999999999999;

    /// <summary>
    /// Bounds in seconds for the experience-bar animation: 0.3 per level gained plus one, clamped
    /// to the range 1 to 2.
    /// </summary>
    private const float EFFECT_MIN_TIME = 1.0f;
    private const float EFFECT_MAX_TIME = 2.0f;
    private const float EFFECT_PER_LEVEL_MIN_TIME = 0.3f;

    private const float DURATION_EFFECT = 0.8f;                 // 이펙트 
    private const float DURATION_EFFECT_GAB = 0.5f;             // 이펙트 겹치는 시간 간격
    /// <summary>
    /// Smallest selectable card count. It is the clamp minimum for the min button, pack clicks and
    /// submitted input.
    /// </summary>
    private const int DEFAULT_CARD_VALUE = 1;
    /// <summary>
    /// Pack sizes offered as quick-add buttons. SetCardUI stops at the first pack larger than
    /// m_CardCountMax, so this must stay in ascending order.
    /// </summary>
    private int[] m_CardPackArray = new int[] { 1, 5, 10, 50, 100, 200, 300, 400, 500 };
    public HeroTrainingPopup m_HeroTrainingPopup;
    public UIPanel m_HeroTrainingPopupPanel;
    public TerritoryData m_TerritoryData;
    public TerritoryHeroData m_HeroUnitData;
    public UserInfoData m_UserInfoData;
    public ManageInfoData m_ManageInfoData;

    //------------------GameObjects--------------------
    private GameObject m_AnchorMObj;

    //  ProfileUI
    private GameObject m_ProfileParentObj;
    private GameObject m_ProfileUIObj;

    //  InfoUI
    private GameObject m_InfoUIObj;
    private GameObject m_InfoLabelObj;

    //  SubInfo
    private GameObject m_SubInfoObj;

    //      Level
    private GameObject m_LevelBeforeLabelObj;
    private GameObject m_LevelAfterLabelObj;
    private GameObject m_LevelArrowSpriteObj;

    //      Gold
    private GameObject m_GoldBeforeLabelObj;
    private GameObject m_GoldAfterLabelObj;
    private GameObject m_GoldArrowSpriteObj;

    //      Card
    private GameObject m_CardBeforeLabelObj;
    private GameObject m_CardAfterLabelObj;
    private GameObject m_CardArrowSpriteObj;

    //      Exp
    private GameObject m_ExpProgressObj;
    private GameObject m_ExpProgressLabelObj;

    //  InputUI
    private GameObject m_InputUIObj;
    private GameObject m_CountMinBtnObj;
    private GameObject m_CountMaxBtnObj;
    private GameObject m_CountPanelObj;
    private GameObject m_CountItemSrcObj;
    private GameObject m_CountItemSpriteObj;

    private GameObject m_GoldIconSpriteObj;
    private GameObject m_TotalGoldLabelObj; 
    private GameObject m_MessageLabelObj;
    private GameObject m_CountInputObj;

    //  ButtonUI
    private GameObject m_ButtonUIObj;
    private GameObject m_DrillOKObj;
    private GameObject m_DrillOKBtnLabelObj;
    private GameObject m_DrillCancelObj;
    private GameObject m_DrillCancelBtnLabelObj;

    //------------------Scripts------------------------
    private PopupCommonHeroProfileUI m_HeroProfileUI;

    //  InfoUI
    private UILabel m_InfoLabel;

    //  SubInfo
    private UILabel m_LevelBeforeLabel;
    private UILabel m_LevelAfterLabel;
    private UILabel m_GoldBeforeLabel;
    private UILabel m_GoldAfterLabel;
    private UILabel m_CardBeforeLabel;
    private UILabel m_CardAfterLabel;
    private UISlider m_ExpProgressSlider;
    private UILabel m_ExpProgressLabel;

    //  InputUI
    private UIPanel m_ListPanel;
    private UIScrollView m_ListDraggablePanel;
    private BoxCollider m_ItemBoxCollider;
    private UIInput m_CountInput;
    private UILabel m_TotalGoldLabel;
    private UILabel m_MsgLabel;

    //  ButtonUI
    private UILabel m_DrillOKBtnLabel;
    private UILabel m_DrillCancelBtnLabel;

    //------------------Values-------------------------
    private int m_CurHeroDrillCount;
    private double m_CurTerritoryGold;
    /// <summary>
    /// Largest count the player can pick, set by ResetDrillData. m_CardCount is the current
    /// selection: SetDrillCount clamps it, and UpdateDrillUpUIData raises it from 0 to 1.
    /// </summary>
    private int m_CardCountMax;
    private int m_CardCount;
    /// <summary>
    /// Total experience the current selection adds. UpdateDrillUpUIData sums it and
    /// UpdateExpLevelUp replays it.
    /// </summary>
    private long m_AppendExpPoint;
    /// <summary>
    /// Hero level and experience captured just before the request. The animation replays from this
    /// state.
    /// </summary>
    private int m_BeforeLevel;
    private long m_BeforeExpPoint;
    /// <summary>
    /// Negative card and gold amounts for the current selection, shown by ShowExpenseEffect after a
    /// successful request.
    /// </summary>
    private CommonRewardBase[] m_ExpenseData;
    /// <summary>
    /// Gate for every input handler except Cancel. It is false from the request until
    /// UpdateExpLevelUp finishes.
    /// </summary>
    private bool m_CanAction;
    
    /// <summary>
    /// Re-reads the hero by HiredID and refreshes the profile. Drill values are recomputed only
    /// when no request or animation is running, because UpdateExpLevelUp recomputes them itself
    /// when it ends.
    /// </summary>
    public void ResetHeroUnitData()
    {
        m_HeroUnitData = m_TerritoryData.GetHeroData(m_HeroUnitData.HiredID);
        // m_HeroProfileUI stays null until SetUIData runs in Start, so this guard covers calls
        // made before the popup is built.
        if (m_HeroProfileUI != null)
        {
            m_HeroProfileUI.UpdateUI(m_HeroUnitData);
        }

        if (m_CanAction == true)
        {
            ResetDrillData();
            UpdateUIData();
            UpdateDrillUpUIData();
        }
    }

    /// <summary>
    /// Order matters here. Objects must be found before handlers and labels use them, and
    /// ResetDrillData must set m_CardCountMax and the snapshots before the preview is priced.
    /// </summary>
    private void Start()
    {
        m_CurHeroDrillCount = (int)m_TerritoryData.HeroDrillCount;
        m_CurTerritoryGold = m_TerritoryData.GoldCount;
        // ResetDrillData later sets this to 0, and UpdateDrillUpUIData then raises it to 1, so the
        // popup opens with one card selected.
        m_CardCount = DEFAULT_CARD_VALUE;
        m_AppendExpPoint = 0;
        m_CanAction = true;

        FindGameObjects();
        InitScripts();
        SetUIData();
        ResetDrillData();
        UpdateUIData();
        UpdateDrillUpUIData();
    }

    /// <summary>
    /// Caches children by fixed hierarchy paths. If a child is renamed or moved, Find returns null
    /// and the .gameObject access throws.
    /// </summary>
    private void FindGameObjects()
    {
        m_AnchorMObj = transform.Find("Anchor_MM/Offset/Anchor_M").gameObject;

        //  ProfileUI
        m_ProfileParentObj = m_AnchorMObj.transform.Find("ProfileUI").gameObject;
        m_ProfileUIObj = GL.Inst.LoadCommonHeroProfileUI(m_ProfileParentObj);

        //  InfoUI
        m_InfoUIObj = m_AnchorMObj.transform.Find("InfoUI").gameObject;
        m_InfoLabelObj = m_InfoUIObj.transform.Find("LabelOffset/InfoLabel").gameObject;

        //  SubInfo
        m_SubInfoObj = m_InfoUIObj.transform.Find("SubInfo").gameObject;

        //      Level
        m_LevelBeforeLabelObj = m_SubInfoObj.transform.Find("Level/LabelOffset/BeforeLabel").gameObject;
        m_LevelAfterLabelObj = m_SubInfoObj.transform.Find("Level/LabelOffset/AfterLabel").gameObject;
        m_LevelArrowSpriteObj = m_SubInfoObj.transform.Find("Level/ArrowSprite").gameObject;

        //      Gold
        m_GoldBeforeLabelObj = m_SubInfoObj.transform.Find("Gold/LabelOffset/BeforeLabel").gameObject;
        m_GoldAfterLabelObj = m_SubInfoObj.transform.Find("Gold/LabelOffset/AfterLabel").gameObject;
        m_GoldArrowSpriteObj = m_SubInfoObj.transform.Find("Gold/ArrowSprite").gameObject;

        //      Card
        m_CardBeforeLabelObj = m_SubInfoObj.transform.Find("Card/LabelOffset/BeforeLabel").gameObject;
        m_CardAfterLabelObj = m_SubInfoObj.transform.Find("Card/LabelOffset/AfterLabel").gameObject;
        m_CardArrowSpriteObj = m_SubInfoObj.transform.Find("Card/ArrowSprite").gameObject;

        //      Exp
        m_ExpProgressObj = m_InfoUIObj.transform.Find("Exp/ProgressBar").gameObject;
        m_ExpProgressLabelObj = m_InfoUIObj.transform.Find("Exp/LabelOffset/CountLabel").gameObject;

        //  InputUI
        m_InputUIObj = m_AnchorMObj.transform.Find("InputUI").gameObject;
        m_CountMinBtnObj = m_InputUIObj.transform.Find("CountMinBtn").gameObject;
        m_CountMaxBtnObj = m_InputUIObj.transform.Find("CountMaxBtn").gameObject;
        m_CountPanelObj = m_InputUIObj.transform.Find("PanelUI/ListPanel").gameObject;
        m_CountItemSrcObj = m_InputUIObj.transform.Find("PanelUI/ListPanel/CardItemUI").gameObject;
        m_CountItemSpriteObj = m_CountItemSrcObj.transform.Find("ProfileSprite").gameObject;

        m_GoldIconSpriteObj = m_InputUIObj.transform.Find("GoldIconSprite").gameObject;
        m_TotalGoldLabelObj = m_InputUIObj.transform.Find("LabelOffset/TotalGoldLabel").gameObject;
        m_MessageLabelObj = m_InputUIObj.transform.Find("LabelOffset/MessageLabel").gameObject;
        m_CountInputObj = m_InputUIObj.transform.Find("CountInput").gameObject;

        //  ButtonUI
        m_ButtonUIObj = m_AnchorMObj.transform.Find("ButtonUI").gameObject;
        m_DrillOKObj = m_ButtonUIObj.transform.Find("DrillOK").gameObject;
        m_DrillOKBtnLabelObj = m_DrillOKObj.transform.Find("LabelOffset/BtnLabel").gameObject;
        m_DrillCancelObj = m_ButtonUIObj.transform.Find("DrillCancel").gameObject;
        m_DrillCancelBtnLabelObj = m_DrillCancelObj.transform.Find("LabelOffset/BtnLabel").gameObject;

        //  Scripts
        m_InfoLabel = m_InfoLabelObj.GetComponent<UILabel>();
        m_LevelBeforeLabel = m_LevelBeforeLabelObj.GetComponent<UILabel>();
        m_LevelAfterLabel = m_LevelAfterLabelObj.GetComponent<UILabel>();
        m_GoldBeforeLabel = m_GoldBeforeLabelObj.GetComponent<UILabel>();
        m_GoldAfterLabel = m_GoldAfterLabelObj.GetComponent<UILabel>();
        m_CardBeforeLabel = m_CardBeforeLabelObj.GetComponent<UILabel>();
        m_CardAfterLabel = m_CardAfterLabelObj.GetComponent<UILabel>();
        m_ExpProgressSlider = m_ExpProgressObj.GetComponent<UISlider>();
        m_ExpProgressLabel = m_ExpProgressLabelObj.GetComponent<UILabel>();

        m_ListPanel = m_CountPanelObj.GetComponent<UIPanel>();
        m_ListDraggablePanel = m_CountPanelObj.GetComponent<UIScrollView>();
        m_ItemBoxCollider = m_CountItemSpriteObj.GetComponent<BoxCollider>();
        m_CountInput = m_CountInputObj.GetComponent<UIInput>();
        m_TotalGoldLabel = m_TotalGoldLabelObj.GetComponent<UILabel>();
        m_MsgLabel = m_MessageLabelObj.GetComponent<UILabel>();

        m_DrillOKBtnLabel = m_DrillOKBtnLabelObj.GetComponent<UILabel>();
        m_DrillCancelBtnLabel = m_DrillCancelBtnLabelObj.GetComponent<UILabel>();

        //  Additinal.
        m_ListPanel.depth = m_HeroTrainingPopupPanel.depth + 1;

        // The info label appears only during the success animation, and the card item is the
        // source that SetCardUI clones, so both start hidden.
        m_InfoLabelObj.SetActive(false);
        m_CountItemSrcObj.SetActive(false);
    }

    //  Scripts.
    private void InitScripts()
    {
        //  CountMinBtn
        GL.Inst.InstallButtonMsg(m_CountMinBtnObj, gameObject, "OnCountMinClick");
        //  CountMaxBtn
        GL.Inst.InstallButtonMsg(m_CountMaxBtnObj, gameObject, "OnCountMaxClick");
        //  CountInput
        GL.Inst.InstallInputMsg(m_CountInputObj, gameObject, "OnDrillCountInput");
        // Submit and every change go to OnDrillInputSubmit, which clamps with a minimum of 1.
        // Typed-text messages go to OnDrillCountInput with a minimum of 0. Handler names are
        // strings here, so the compiler does not check them against the methods below.
        m_CountInput.onSubmit = GL.Inst.GetEventDelegateList(this, "OnDrillInputSubmit");
        m_CountInput.onChange = GL.Inst.GetEventDelegateList(this, "OnDrillInputSubmit");
        //  DrillOK
        GL.Inst.InstallButtonMsg(m_DrillOKObj, gameObject, "OnDrillOKClick");
        //  DrillCancel
        GL.Inst.InstallButtonMsg(m_DrillCancelObj, gameObject, "OnDrillCancelClick");
    }

    //  SetUIData
    private void SetUIData()
    {
        // The object is inactive while the component is added and its fields are set. Unity defers
        // the component's Awake and Start until reactivation, so both see filled fields.
        m_ProfileUIObj.SetActive(false);
        m_HeroProfileUI = m_ProfileUIObj.AddComponent<PopupCommonHeroProfileUI>();
        m_HeroProfileUI.m_TerritoryData = m_TerritoryData;
        m_HeroProfileUI.m_HeroUnitData = m_HeroUnitData;
        m_HeroProfileUI.m_HeroLevel = m_HeroUnitData.Level;
        m_HeroProfileUI.m_UserNickName = m_TerritoryData.UserInfoData.NickName;
        m_HeroProfileUI.m_ProfileClickCallBack = null;
        m_ProfileUIObj.SetActive(true);

        m_InfoLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroDrillProcess);
        m_MsgLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroDrillReduce);
        m_DrillOKBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroDrillStart);
        m_DrillCancelBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroDrillCancel);
    }

    /// <summary>
    /// Recomputes the snapshots and m_CardCountMax by simulating one card at a time from the hero's
    /// current level, then rebuilds the pack buttons for the new maximum.
    /// </summary>
    private void ResetDrillData()
    {
        m_CurHeroDrillCount = (int)m_TerritoryData.HeroDrillCount;
        m_CurTerritoryGold = m_TerritoryData.GoldCount;
        m_CardCount = 0;
        m_CardCountMax = 0;

        long appendExp;
        long reqGold;

        appendExp = (long)Mathf.Floor(m_HeroUnitData.ExpPointMax * m_ManageInfoData.HeroDrillExpPointRate);
        reqGold = (long)Mathf.Floor(appendExp * m_ManageInfoData.HeroDrillReqGoldCoef);

        int nextLevel;
        float nextSlider;
        long nextExpPoint;
        long nextExpPointMax;

        int level = m_HeroUnitData.Level;
        long expPoint = m_HeroUnitData.ExpPoint; ;
        long expPointMax = m_HeroUnitData.ExpPointMax;

        nextLevel = 0;

        long accumReqGoldLimit = 0;
        // Each pass adds one card. Its experience is HeroDrillExpPointRate times the max
        // experience at the simulated level, and its gold cost is that experience times
        // HeroDrillReqGoldCoef, so cost per card follows the level as it rises.
        while (true)
        {
            m_CardCountMax++;

            appendExp = (long)Mathf.Floor(m_HeroUnitData.ExpPointMaxWithLevel(level) * m_ManageInfoData.HeroDrillExpPointRate);
            reqGold = (long)Mathf.Floor(appendExp * m_ManageInfoData.HeroDrillReqGoldCoef);

            m_HeroUnitData.NextInfoAppendExp(level, expPoint, appendExp, out nextLevel, out nextSlider, out nextExpPoint, out nextExpPointMax);

            level = nextLevel;
            expPoint = nextExpPoint;
            expPointMax = nextExpPointMax;
            accumReqGoldLimit += reqGold;

            // When the hero level cap is reached, the card that reached it stays counted and the
            // simulation stops.
            bool isLimit = level >= m_ManageInfoData.HeroMaxLevel;
            if (isLimit == true)
                break;

            // Example: with 250 gold, 5 cards and 100 gold per card, passes 1 and 2 reach 100 and
            // 200. Pass 3 reaches 300, which exceeds 250, so the count drops back to 2. With no
            // cards, the first pass gives 1 > 0 and ends at 0, unless the cap check ends it first.
            if (accumReqGoldLimit > m_CurTerritoryGold || m_CardCountMax > m_CurHeroDrillCount)
            {
                m_CardCountMax--;
                break;
            }
        }

        // Old pack buttons are cleared before rebuilding so a smaller maximum leaves no stale
        // packs.
        ClearCardUI();
        SetCardUI();
    }

    /// <summary>
    /// Fills the "before" column from the live hero and territory data. It then lines up the arrows
    /// and "after" labels just past the widest "before" label.
    /// </summary>
    private void UpdateUIData()
    {
        var heroName = DM.Inst.GetHeroUnitName(m_HeroUnitData, m_TerritoryData.UserInfoData.NickName);
        m_LevelBeforeLabel.text = StringUtil.GetTitleWithValue(heroName, m_HeroUnitData.Level.ToString());
        m_GoldBeforeLabel.text = StringUtil.GetCountString(COUNT_MAX_GOLD, (long)m_TerritoryData.GoldCount);
        m_CardBeforeLabel.text = StringUtil.GetTitleWithValue(GLEnum.ButtonStringType.HeroDrillCardName,
                                                                StringUtil.GetCountString(COUNT_MAX_CARD, m_CurHeroDrillCount));

        // Printed widths are multiplied by each label's local scale so the three can be compared
        // in the parent's space.
        float levelWidth = m_LevelBeforeLabel.printedSize.x * m_LevelBeforeLabel.transform.localScale.x;
        float goldWidth = m_GoldBeforeLabel.printedSize.x * m_GoldBeforeLabelObj.transform.localScale.x;
        float cardWidth = m_CardBeforeLabel.printedSize.x * m_CardBeforeLabelObj.transform.localScale.x;
        float maxLabelWidth = Mathf.Max(levelWidth, goldWidth, cardWidth);
        float arrowWidth = m_LevelArrowSpriteObj.transform.localScale.x * 28.0f;
        Vector2 arrowPosition = m_LevelArrowSpriteObj.transform.localPosition;

        // Arrows sit one arrow width past the widest label, and the after labels one more arrow
        // width beyond, so all three rows share a single column.
        arrowPosition.x = m_LevelBeforeLabel.transform.localPosition.x + maxLabelWidth + arrowWidth;
        m_LevelArrowSpriteObj.transform.localPosition = arrowPosition;
        m_GoldArrowSpriteObj.transform.localPosition = arrowPosition;
        m_CardArrowSpriteObj.transform.localPosition = arrowPosition;

        arrowPosition.x += arrowWidth;
        m_LevelAfterLabelObj.transform.localPosition = arrowPosition;
        m_GoldAfterLabelObj.transform.localPosition = arrowPosition;
        m_CardAfterLabelObj.transform.localPosition = arrowPosition;

        m_ExpProgressLabel.text = string.Format("{0}/{1}",
            StringUtil.GetCountString(COUNT_MAX_EXP, m_HeroUnitData.ExpPoint),
            StringUtil.GetCountString(COUNT_MAX_EXP, m_HeroUnitData.ExpPointMax));
        // The slider shows how far the hero is through the current level, as experience divided by
        // that level's maximum.
        m_ExpProgressSlider.value = (float)((double)m_HeroUnitData.ExpPoint / (double)m_HeroUnitData.ExpPointMax);
    }

    /// <summary>
    /// Prices the selection with the same per-card simulation as ResetDrillData, summing gold and
    /// m_AppendExpPoint. It then fills the "after" column and total cost, and rebuilds the expense
    /// data.
    /// </summary>
    private void UpdateDrillUpUIData()
    {
        // A selection of 0, from ResetDrillData or typed input, is displayed and priced as 1 card.
        if (m_CardCount == 0)
        {
            m_CardCount = 1;
        }

        m_CountInput.value = m_CardCount.ToString();
        m_CountInput.defaultText = string.Empty;

        m_AppendExpPoint = 0;
        long appendExp;
        long reqGold;

        long totalAccumReqGold = 0;

        int nextLevel;
        float nextSlider;
        long nextExpPoint;
        long nextExpPointMax;

        int level = m_HeroUnitData.Level;
        long expPoint = m_HeroUnitData.ExpPoint; ;
        long expPointMax = m_HeroUnitData.ExpPointMax;

        for (int i = 0; i < m_CardCount; i++)
        {
            appendExp = (long)Mathf.Floor(m_HeroUnitData.ExpPointMaxWithLevel(level) * m_ManageInfoData.HeroDrillExpPointRate);
            reqGold = (long)Mathf.Floor(appendExp * m_ManageInfoData.HeroDrillReqGoldCoef);

            m_HeroUnitData.NextInfoAppendExp(level, expPoint, appendExp, out nextLevel, out nextSlider, out nextExpPoint, out nextExpPointMax);

            level = nextLevel;
            expPoint = nextExpPoint;
            expPointMax = nextExpPointMax;
            totalAccumReqGold += reqGold;
            m_AppendExpPoint += appendExp;
        }

        string heroName = DM.Inst.GetHeroUnitName(m_HeroUnitData, m_TerritoryData.UserInfoData.NickName);
        m_LevelAfterLabel.text = StringUtil.GetTitleWithValue(heroName, level.ToString());
        // Gold and cards "after" are the snapshots minus this selection's totals, not values read
        // back from the territory.
        m_GoldAfterLabel.text = StringUtil.GetCountString(COUNT_MAX_GOLD, (long)m_CurTerritoryGold - totalAccumReqGold);
        m_CardAfterLabel.text = StringUtil.GetTitleWithValue(GLEnum.ButtonStringType.HeroDrillCardName, StringUtil.GetCountString(COUNT_MAX_CARD, m_CurHeroDrillCount - m_CardCount));
        m_TotalGoldLabel.text = StringUtil.GetCountString(COUNT_MAX_TOTAL, totalAccumReqGold);
        
        Vector3 v = m_GoldIconSpriteObj.transform.localPosition;
        // The icon's x is the label's x minus the label's scaled printed width minus 5, so the
        // icon moves left as the total text grows.
        v.x = m_TotalGoldLabelObj.transform.localPosition.x - (m_TotalGoldLabel.printedSize.x * m_TotalGoldLabelObj.transform.localScale.x) - 5.0f;
        m_GoldIconSpriteObj.transform.localPosition = v;

        MakeExpenseData(m_CardCount, totalAccumReqGold);
    }

    private void MakeExpenseData(int reqCard, long reqGold)
    {
        // Amounts are negated so the reward effect shows them as spent. The array is replaced on
        // every preview, so the effect shows the last preview made before the request.
        m_ExpenseData = new CommonRewardBase[]
        {
            new CommonRewardBase(GLEnum.QuestRewardType.HeroDrillCard, -reqCard),
            new CommonRewardBase(GLEnum.QuestRewardType.Gold, -reqGold)
        };
    }

    private void ClearCardUI()
    {
        GL.Inst.DestroyChildren(m_CountPanelObj.transform);
    }

    /// <summary>
    /// Clones the hidden item for each pack size not above m_CardCountMax and lays the clones left
    /// to right, one collider width apart. When the row overflows, it scrolls so the end of the row
    /// is visible.
    /// </summary>
    private void SetCardUI()
    {
        GameObject newObj = null;
        Vector3 vector = Vector3.zero;
        HeroDrillCardItemUI script = null;
        float startPosX = m_CountItemSrcObj.transform.localPosition.x;
        float gabX = (m_CountItemSpriteObj.transform.localScale.x * m_ItemBoxCollider.size.x);
        int packCount = 0;
        for (int i = 0; i < m_CardPackArray.Length; i++)
        {
            int pack = m_CardPackArray[i];
            // Example: with m_CardCountMax 37, packs 1, 5 and 10 are created, and the loop stops
            // at 50.
            if (m_CardCountMax < pack)
                break;

            packCount = (packCount + 1);
            newObj = Instantiate(m_CountItemSrcObj) as GameObject;
            newObj.transform.parent = m_CountItemSrcObj.transform.parent;
            newObj.transform.localScale = Vector3.one;
            // Each clone stays inactive while its component and fields are set, so
            // HeroDrillCardItemUI.Start reads a filled m_UnitPack and callback.
            newObj.SetActive(false);
            vector.x = startPosX + (gabX * i);
            newObj.transform.localPosition = vector;
            script = newObj.AddComponent<HeroDrillCardItemUI>();
            script.m_UnitPack = pack;
            script.m_HeroDrillCardClickCallBack = HeroDrillCardClickCallBack;
            newObj.SetActive(true);
        }

        m_ListDraggablePanel.ResetPosition();
        float containSize = (m_CountItemSpriteObj.transform.localScale.x * m_ItemBoxCollider.size.x) * packCount;
        // The content width is item width times pack count. baseClipRegion.z is the panel's
        // clipped width.
        float panelWidth = m_ListPanel.baseClipRegion.z;

        if (containSize > panelWidth)
        {
            // Shifts the content left by the overflow plus 20 units, bringing the largest packs
            // into view.
            m_ListDraggablePanel.MoveRelative(new Vector3(panelWidth - containSize - 20.0f, 0.0f, 0.0f));
        }
    }

    /// <summary>
    /// Text that is not an integer counts as clampMin. When the text was empty, the field is
    /// emptied again with clampMin as placeholder. Example: empty text from OnDrillCountInput gives
    /// 0, UpdateDrillUpUIData prices 1 card, and the field is left blank with placeholder "0".
    /// </summary>
    private void SetDrillCount(string countValue, int clampMin, int clampMax)
    {
        int count = 0;
        if (int.TryParse(countValue, out count) == false)
        {
            count = clampMin;
        }
        SetDrillCount(count, clampMin, clampMax);

        if (string.IsNullOrEmpty(countValue))
        {
            m_CountInput.value = string.Empty;
            m_CountInput.defaultText = clampMin.ToString();
        }
    }

    /// <summary>
    /// Max runs before Min, so when clampMin exceeds clampMax the result is clampMax. The preview
    /// is refreshed afterwards.
    /// </summary>
    private void SetDrillCount(int countValue, int clampMin, int clampMax)
    {
        countValue = Math.Max(clampMin, countValue);
        countValue = Math.Min(clampMax, countValue);
        m_CardCount = countValue;
        UpdateDrillUpUIData();
    }

    /// <summary>
    /// A count of 1 is treated as untouched: pack 10 sets 10 rather than 11, though pack 1 makes 2.
    /// Otherwise the pack is added, so 10 then pack 5 gives 15. The result is clamped to 1 through
    /// m_CardCountMax.
    /// </summary>
    private void HeroDrillCardClickCallBack(int packCount)
    {
        if (m_CanAction == false)
            return;

        int setValue = 0;
        if(packCount == 1 && m_CardCount == 1)
        {
            setValue = m_CardCount + packCount;
        }
        else if (m_CardCount == 1)
        {
            setValue = packCount;
        }
        else
        {
            setValue = m_CardCount + packCount;
        }

        SetDrillCount(setValue, DEFAULT_CARD_VALUE, m_CardCountMax);
    }

    //  ButtonClickCallBacks.
    private void OnCountMinClick()
    {
        if (m_CanAction == false)
            return;

        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
        SetDrillCount(DEFAULT_CARD_VALUE, DEFAULT_CARD_VALUE, m_CardCountMax);
    }

    private void OnCountMaxClick()
    {
        if (m_CanAction == false)
            return;

        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
        // Passing m_CardCountMax as both bounds makes the clamp return the maximum whatever value
        // is given. If the maximum is 0, UpdateDrillUpUIData still prices 1 card.
        SetDrillCount(DEFAULT_CARD_VALUE, m_CardCountMax, m_CardCountMax);
    }

    private void OnDrillOKClick()
    {
        if (m_CanAction == false)
            return;

        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
        HeroDrill();
    }

    private void OnDrillCancelClick()
    {
        // Cancel is not gated by m_CanAction, so it can close the popup while a request or
        // animation is running.
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
        m_HeroTrainingPopup.Close();
    }

    //  InputCallBacks.
    private void OnDrillCountInput(string text)
    {
        // The minimum of 0 differs from OnDrillInputSubmit's 1. A 0 here is still priced as 1 by
        // UpdateDrillUpUIData.
        SetDrillCount(text, 0, m_CardCountMax);
    }

    private void OnDrillInputSubmit()
    {
        SetDrillCount(m_CountInput.value, DEFAULT_CARD_VALUE, m_CardCountMax);
    }

    //  NetWork.
    private void HeroDrill()
    {
        // Checks the local card snapshot first. With no cards, an alert is shown and confirming it
        // closes the popup.
        if (m_CurHeroDrillCount <= 0)
        {
            GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.LackHeroDrillTitle,
                                   GLEnum.MessageStringType.LackHeroDrillMessage, CloseCallBack);
            return;
        }

        // Saved before the request so UpdateExpLevelUp and CheckHeroNewSkill can work from the
        // pre-training state.
        m_BeforeLevel = m_HeroUnitData.Level;
        m_BeforeExpPoint = m_HeroUnitData.ExpPoint;

        // Locks every gated handler and the input field until UpdateExpLevelUp unlocks them.
        // HeroDrillCallBack receives the server result.
        m_CanAction = false;
        m_CountInput.enabled = false;
        GL.Inst.ShowLoadingPopup();
        GL.Inst.HttpNetMgr.HeroDrill(m_HeroUnitData.HiredID, m_CardCount, HeroDrillCallBack);
    }

    private void HeroDrillCallBack(CommonCBData cbData)
    {
        // The result is handled only when CheckNTCommonCBData accepts the data.
        if (GL.Inst.CheckNTCommonCBData(cbData) == true)
        {
            GL.Inst.HideLoadingPopup();

            HeroDrillCBData heroDrillCBData = cbData as HeroDrillCBData;
            switch (heroDrillCBData.DrillResCode)
            {
                case (int)GLEnum.HeroDrillPopupResCode.Success:
                    // On success, the before/after rows are swapped for the info label while the
                    // expense effect and experience animation play.
                    m_InfoLabelObj.SetActive(true);
                    m_SubInfoObj.SetActive(false);

                    ShowExpenseEffect();
                    StartCoroutine(UpdateExpLevelUp());
                    break;
                // Each listed error code shows an alert whose confirmation closes the popup. An
                // unknown code shows a generic alert instead.
                case (int)GLEnum.HeroDrillPopupResCode.CantUnhireState:
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.CantUnhireLordHeroTitle,
                                           GLEnum.MessageStringType.CantUnhireLordHeroMessage, CloseCallBack);
                    break;
                case (int)GLEnum.HeroDrillPopupResCode.NoHero:
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle,
                                           GLEnum.MessageStringType.InvalidTargetMessage, CloseCallBack);
                    break;
                case (int)GLEnum.HeroDrillPopupResCode.LackGold:
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.CantActionLackGoldTitle,
                                           GLEnum.MessageStringType.CantActionLackGoldMessage, CloseCallBack);
                    break;
                case (int)GLEnum.HeroDrillPopupResCode.LackHeroDrill:
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.LackHeroDrillTitle,
                                           GLEnum.MessageStringType.LackHeroDrillMessage, CloseCallBack);
                    break;
                case (int)GLEnum.HeroDrillPopupResCode.NoTerritory:
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle,
                                           GLEnum.MessageStringType.InvalidTargetMessage, CloseCallBack);
                    break;
                default:
                    GL.Inst.ShowNoResCodeAlertPopup();
                    break;
            }
        }
    }

    private void CloseCallBack(bool isOK)
    {
        m_HeroTrainingPopup.Close();
    }

    //  Effects.
    private IEnumerator UpdateExpLevelUp()
    {
        // Animates from the pre-training state toward that state plus m_AppendExpPoint. The level
        // and slider on screen roll over levels as the added amount grows.
        float perTime = EFFECT_PER_LEVEL_MIN_TIME;
        float minTime = EFFECT_MIN_TIME;
        float maxTime = EFFECT_MAX_TIME;
        // Example: 2 levels gained gives 3 × 0.3 = 0.9 s, raised to 1.0. Gaining 10 levels gives
        // 3.3 s, capped at 2.0.
        float totalTime = (((m_HeroUnitData.Level - m_BeforeLevel) + 1) * perTime);
        int curLevel = m_BeforeLevel;
        long curExpValue = m_BeforeExpPoint;

        if (totalTime < minTime) totalTime = minTime;
        if (totalTime > maxTime) totalTime = maxTime;

        float time = 0f;

        int nextLevel;
        float nextSlide;
        long nextExp;
        long nextExpMax;
        long increaseExp;

        while ((time += Time.deltaTime) < totalTime)
        {
            // curLevel and curExpValue never change in the loop, so each frame recomputes from the
            // saved state with the total added so far, not a per-frame step. Example: 1000 total
            // over 1.0 s gives 250 at 0.25 s.
            increaseExp = (long)(m_AppendExpPoint * time / totalTime);
            m_HeroUnitData.NextInfoAppendExp(curLevel, curExpValue, increaseExp, out nextLevel, out nextSlide, out nextExp, out nextExpMax);
            m_ExpProgressSlider.value = nextSlide;
            m_ExpProgressLabel.text = string.Format("{0}/{1}",
                StringUtil.GetCountString(COUNT_MAX_EXP, nextExp),
                StringUtil.GetCountString(COUNT_MAX_EXP, nextExpMax));

            m_HeroProfileUI.m_HeroLevel = nextLevel;
            m_HeroProfileUI.UpdateLevelUI();

            yield return null;
        }

        // The loop exits before time reaches totalTime, so the final state is set here with the
        // full amount.
        m_HeroUnitData.NextInfoAppendExp(m_BeforeLevel, m_BeforeExpPoint, m_AppendExpPoint, out nextLevel, out nextSlide, out nextExp, out nextExpMax);
        m_ExpProgressSlider.value = nextSlide;
        m_ExpProgressLabel.text = string.Format("{0}/{1}",
                StringUtil.GetCountString(COUNT_MAX_EXP, nextExp),
                StringUtil.GetCountString(COUNT_MAX_EXP, nextExpMax));
        yield return null;

        // The skill check runs in its own coroutine after a 0.1 s wait, while the reset below
        // continues at once.
        StartCoroutine(CheckHeroNewSkill());

        // Recomputes the maximum and preview from the hero data, restores the rows, and only then
        // unlocks input.
        ResetDrillData();
        UpdateUIData();
        UpdateDrillUpUIData();

        m_InfoLabelObj.SetActive(false);
        m_SubInfoObj.SetActive(true);
        m_CanAction = true;
        m_CountInput.enabled = true;
    }

    private void ShowExpenseEffect()
    {
        // Nothing is shown if no preview has built expense data yet.
        if (m_ExpenseData == null)
            return;

        // One rising effect per expense entry starts at the info label's world position. Each
        // starts 0.5 s after the previous one, rises 150 units and grows from 1.2 to 1.44 scale
        // over 0.8 s.
        Vector3 effectScale = new Vector3(1.2f, 1.2f, 1.2f);
        Vector3 effectAfterScale = effectScale * 1.2f;
        float effectTime = DURATION_EFFECT;
        float effectGab = DURATION_EFFECT_GAB;
        float upYSpace = 150f;
        float delayTime = 0.0f;
        for (int i = 0; i < m_ExpenseData.Length; i++)
        {
            Vector3 fromVec = new Vector3(m_InfoLabelObj.transform.position.x, m_InfoLabelObj.transform.position.y, 0.0f);
            Vector3 toVec = new Vector3(fromVec.x, fromVec.y + upYSpace, fromVec.z);
            object[] arg = new object[]
                {
                    m_ExpenseData[i],
                    fromVec,
                    toVec,
                    effectScale,
                    effectAfterScale,
                    effectTime
                };

            GL.Inst.EffectMgr.ShowEffect(null, GLEnum.EffectType.CommonRewardEffect, arg, delayTime);
            delayTime += effectGab;
        }
    }

    private IEnumerator CheckHeroNewSkill()
    {
        // Waits 0.1 s, then gives the territory's skill notifier the hero and its level from
        // before training.
        yield return new WaitForSeconds(0.1f);

        DM.Inst.UserInfoData.CurrTerritoryData.SklllNotifyMgr.CheckHeroNewSkill(m_HeroUnitData, m_BeforeLevel);

        yield return null;
    }

    //Script.
    private class HeroDrillCardItemUI : MonoBehaviour
    {
        private const long MAX_UNIT_COUNT = 99999999;

        public Action<int> m_HeroDrillCardClickCallBack;
        public int m_UnitPack;
        //  Objects.
        private GameObject m_ProfileSpriteObj;
        private GameObject m_ProfileNameLabelObj;

        //  Scripts.
        private UISprite m_ProfileSprite;
        private UILabel m_ProfileNameLabel;

        private void Start()
        {
            FindGameObject();
            InitScripts();
            SetUIData();
        }

        private void FindGameObject()
        {
            m_ProfileSpriteObj = transform.Find("ProfileSprite").gameObject;
            m_ProfileNameLabelObj = transform.Find("LabelOffset/NameLabel").gameObject;

            m_ProfileSprite = m_ProfileSpriteObj.GetComponent<UISprite>();
            m_ProfileNameLabel = m_ProfileNameLabelObj.GetComponent<UILabel>();
        }

        private void InitScripts()
        {
            GL.Inst.InstallButtonMsg(m_ProfileSpriteObj, gameObject, "OnProfileClick");
        }

        private void DoStretch()
        {
            GL.Inst.StretchUIWidget(m_ProfileNameLabel, m_ProfileNameLabel.width);
        }

        private void SetUIData()
        {
            m_ProfileSprite.spriteName = SNConst.GetHeroDrillCardCountIconSpriteName(m_UnitPack);
            // The label is a plus sign followed by the count string for the pack, capped at
            // MAX_UNIT_COUNT.
            m_ProfileNameLabel.text = string.Format("+{0}", StringUtil.GetCountString(MAX_UNIT_COUNT, m_UnitPack));
        }

        private void OnProfileClick()
        {
            // Without a callback the click is ignored and no sound plays.
            if (m_HeroDrillCardClickCallBack != null)
            {
                GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
                m_HeroDrillCardClickCallBack(m_UnitPack);
            }
        }
    }
}
