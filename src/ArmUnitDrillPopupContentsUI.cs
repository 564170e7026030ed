/*
 * Drives the popup body where the player picks how many units of one type to drill, or to recruit
 * when m_IsMercenary is set, and sees the resource cost, the surcharge percentage and the training
 * time. Start runs a fixed sequence. InitVariables builds the required-resource list and the
 * affordable maximum, FindGameObjects caches the prefab's children, and SetArmResUIData clones one
 * resource row per requirement. InitScripts then wires the buttons and the input, and SetUIData
 * fills the labels and builds the +1/+10/... strip. Every count change goes through SetDrillCount,
 * which clamps the value and recomputes costs in SetUpdateUIData, and OK or Cancel hands the
 * result to m_DrillPopup.OnDrillClick.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// <see cref="ArmUnitDrillPopupContentsUI"/>
/// </summary>
[AddComponentMenu("Project/Popup/ArmUnitDrillPopup/ArmUnitDrillPopupContentsUI")]
public class ArmUnitDrillPopupContentsUI : MonoBehaviour
{
    private const long COUNT_MAX_RES = 999999999L;

    private const long DRILL_COUNT_MIN = 1L;

    private const float SPACE_GAP = 3f;

    private const float ITEM_OFFSET = 10f;

    public ArmUnitDrillPopup m_DrillPopup;

    public UIPanel m_ArmUnitDrillPopupPanel;

    /// <summary>
    /// Territory whose resource stock, owned unit count and price rules drive both the maximum and
    /// the cost calculations.
    /// </summary>
    public TerritoryData m_CurrTerritoryData;

    /// <summary>
    /// Territory given to the profile UI and used for the drill time effect, separately from
    /// m_CurrTerritoryData.
    /// </summary>
    public TerritoryData m_CorpsTerritoryData;

    public ArmUnitData m_UnitData;

    /// <summary>
    /// When true the popup shows recruit wording, hides the time row and skips the time
    /// calculation.
    /// </summary>
    public bool m_IsMercenary;

    public List<ShopItemData> m_ShopItemDataList;

    private GameObject m_AnchorMObj;

    private GameObject m_ArmUnitProfileParentObj;

    private GameObject m_ArmUnitProfileUIObj;

    private GameObject m_ResParentObj;

    private GameObject m_ResUISrcObj;

    private GameObject m_DrillTimeLabelObj;

    private GameObject m_DrillTaxLabelObj;

    private GameObject m_DrillTimeObj;

    private GameObject m_DrillPanelUIObj;

    private GameObject m_DrillPanelObj;

    private GameObject m_DrillPanelBGSpriteObj;

    private GameObject m_DrillItemUISrcObj;

    private GameObject m_DrillItemBGSpriteObj;

    private GameObject m_DrillCountInputObj;

    private GameObject m_DrillNameIconObj;

    private GameObject m_DrillNameLabelObj;

    private GameObject m_DrillMsgLabelObj;

    private GameObject m_DrillCountMaxBtnObj;

    private GameObject m_DrillCountMinBtnObj;

    private GameObject m_DrillOKBtnObj;

    private GameObject m_DrillOKBtnLabelObj;

    private GameObject m_DrillCancelBtnObj;

    private GameObject m_DrillCancelBtnLabelObj;

    private UILabel m_DrillTaxLabel;

    private UILabel m_DrillTimeLabel;

    private UISprite m_DrillPanelBGSprite;

    private UIPanel m_DrillPanel;

    private UIScrollView m_DrillDraggablePanel;

    private BoxCollider m_DrillItemBGBoxCollider;

    private UIInput m_DrillCountInput;

    private UISprite m_DrillNameIcon;

    private UILabel m_DrillNameLabel;

    private UILabel m_DrillMsgLabel;

    private UILabel m_DrillOKBtnLabel;

    private UILabel m_DrillCancelBtnLabel;

    private PopupCommonArmUnitProfileUI m_ArmUnitProfileUI;

    /// <summary>
    /// Count the player has chosen; SetDrillCount keeps it within its clamp bounds and
    /// SetUpdateUIData raises 0 to 1.
    /// </summary>
    private long m_DrillCount;

    /// <summary>
    /// Most extra units the current stock can pay for, computed once in InitVariables; its digit
    /// count also decides how many increment buttons are built.
    /// </summary>
    private long m_DrillCountMax;

    private double m_DrillResIncRate;

    /// <summary>
    /// Drill time fed to TimeMgr.GetTimeSpan; it stays 0 for mercenaries, and that 0 is what the
    /// one-month check in OnDrillOKClick then receives.
    /// </summary>
    private long m_ReqTimeCount;

    /// <summary>
    /// Resources with a nonzero drill requirement, in fixed Gold-to-Earth order; the first entry is
    /// the base of the surcharge percentage.
    /// </summary>
    private List<GLEnum.ReqResourceType> m_ReqResList;

    /// <summary>
    /// One on-screen row per entry of m_ReqResList, keyed by resource.
    /// </summary>
    private Dictionary<GLEnum.ReqResourceType, ArmUnitResItemUI> m_ReqResItemDict;

    private void Start()
    {
        // Both collections must exist before InitVariables fills the list and SetArmResUIData
        // fills the dictionary.
        m_ReqResList = new List<GLEnum.ReqResourceType>();
        m_ReqResItemDict = new Dictionary<GLEnum.ReqResourceType, ArmUnitResItemUI>();
        // Order matters: the list and maximum come first, the cached children are needed for
        // cloning and wiring, and SetUIData builds the strip from m_DrillCountMax. DoStretch runs
        // last so the name label already holds its text when its printed width is measured.
        InitVariables();
        FindGameObjects();
        SetArmResUIData();
        InitScripts();
        SetUIData();
        DoStretch();
    }

    /// <summary>
    /// Refreshes only the embedded unit profile; the cost rows and the count are not recomputed
    /// here.
    /// </summary>
    public void UpdateUIData()
    {
        m_ArmUnitProfileUI.UpdateUIData();
    }

    private void InitVariables()
    {
        m_ReqTimeCount = 0L;
        // Each further unit of this type costs more: the k-th owned unit (from 0) costs ReqNum *
        // (1 + k * averageRatio), an arithmetic series.
        double averageRatio = m_CurrTerritoryData.GetArmUnitDrillResIncRateForUnit();
        long armUnitDataCount = m_CurrTerritoryData.GetTotalArmUnitDataCount(m_UnitData.UnitType);
        // Only resources the unit actually requires get a row and take part in the maximum.
        if (m_UnitData.DrillReqGold > 0)
        {
            m_ReqResList.Add(GLEnum.ReqResourceType.Gold);
        }
        if (m_UnitData.DrillReqFood > 0)
        {
            m_ReqResList.Add(GLEnum.ReqResourceType.Food);
        }
        if (m_UnitData.DrillReqWood > 0)
        {
            m_ReqResList.Add(GLEnum.ReqResourceType.Wood);
        }
        if (m_UnitData.DrillReqIron > 0)
        {
            m_ReqResList.Add(GLEnum.ReqResourceType.Iron);
        }
        if (m_UnitData.DrillReqWater > 0)
        {
            m_ReqResList.Add(GLEnum.ReqResourceType.Water);
        }
        if (m_UnitData.DrillReqFire > 0)
        {
            m_ReqResList.Add(GLEnum.ReqResourceType.Fire);
        }
        if (m_UnitData.DrillReqLight > 0)
        {
            m_ReqResList.Add(GLEnum.ReqResourceType.Light);
        }
        if (m_UnitData.DrillReqWind > 0)
        {
            m_ReqResList.Add(GLEnum.ReqResourceType.Wind);
        }
        if (m_UnitData.DrillReqEarth > 0)
        {
            m_ReqResList.Add(GLEnum.ReqResourceType.Earth);
        }
        // isFirst records whether m_DrillCountMax has been seeded: the first resource sets it and
        // each later one can only lower it, so the scarcest resource decides. With no required
        // resources it keeps its default 0.
        bool isFirst = false;
        double currCount = 0.0;
        double aSum;
        long ReqNum;
        foreach (GLEnum.ReqResourceType key in m_ReqResList)
        {
            // Price after the territory's price effect, used as the first term of the series.
            ReqNum = m_CurrTerritoryData.DrillResourcePriceEffectValue(m_UnitData.DrillReqRes(key));
            // Total already paid for the owned units, n * (2a + (n - 1) * a * r) / 2; with 2
            // owned, ReqNum 100 and ratio 0.1 this is 2 * (200 + 10) / 2 = 210.
            aSum = ((armUnitDataCount != 0L) ? ((double)(armUnitDataCount * (2L * ReqNum + (armUnitDataCount - 1L) * ReqNum * averageRatio)) * 0.5) : 0.0);
            // Adding back the amount already spent lets the formula below solve for the total
            // count, owned plus new, as if every unit were bought from zero.
            long currRes = m_CurrTerritoryData.GetResCount(key) + (long)aSum;
            // Positive root of n^2 * a * r / 2 + n * a * (1 - r / 2) = currRes, the real n whose
            // series total equals the budget. Continuing with a stock of 1000: currRes is 1210,
            // sqrt(1 - 40 + 400 + 968) = 36.46, and (36.46 + 1 - 20) / 2 = 8.73.
            currCount = (Math.Sqrt(ReqNum * averageRatio * averageRatio - 4.0 * ReqNum * averageRatio + 4.0 * ReqNum + 8.0 * averageRatio * currRes) + Math.Sqrt(ReqNum) * averageRatio - 2.0 * Math.Sqrt(ReqNum)) / (2.0 * Math.Sqrt(ReqNum) * averageRatio);
            if (isFirst)
            {
                // The cast truncates toward zero and drops the partial unit, so 8.73 becomes 8.
                m_DrillCountMax = (long)Math.Min(m_DrillCountMax, currCount);
                continue;
            }
            m_DrillCountMax = (long)currCount;
            isFirst = true;
        }
        // Converts the total into an extra count: 8 total minus 2 owned leaves 6 more units.
        m_DrillCountMax -= m_CurrTerritoryData.GetTotalArmUnitDataCount(m_UnitData.UnitType);
        // Clamped so a stock that cannot cover even the owned units gives a maximum of 0, not a
        // negative one.
        if (m_DrillCountMax < 0L)
        {
            m_DrillCountMax = 0L;
        }
        // The count starts at 1 even when the maximum is 0.
        m_DrillCount = 1L;
    }

    private void FindGameObjects()
    {
        // These paths follow the popup prefab's hierarchy, so renaming a child there breaks the
        // lookups.
        m_AnchorMObj = transform.Find("Anchor_MM/Offset/Anchor_M").gameObject;
        m_ArmUnitProfileParentObj = m_AnchorMObj.transform.Find("ProfileUI").gameObject;
        // The shared profile widget is instantiated under ProfileUI; its script is attached later
        // in InitScripts.
        m_ArmUnitProfileUIObj = GL.Inst.LoadCommonArmUnitProfileUI(m_ArmUnitProfileParentObj);
        m_ResParentObj = m_AnchorMObj.transform.Find("ResourceUI/ResParent").gameObject;
        m_ResUISrcObj = m_AnchorMObj.transform.Find("ResourceUI/ResUI").gameObject;
        m_DrillTaxLabelObj = m_AnchorMObj.transform.Find("ResourceUI/Tax/LabelOffset/TaxLabel").gameObject;
        m_DrillTimeLabelObj = m_AnchorMObj.transform.Find("ResourceUI/Time/LabelOffset/TimeLabel").gameObject;
        m_DrillTimeObj = m_AnchorMObj.transform.Find("ResourceUI/Time").gameObject;
        m_DrillPanelUIObj = m_AnchorMObj.transform.Find("InputUI/DrillPanelUI").gameObject;
        m_DrillPanelBGSpriteObj = m_DrillPanelUIObj.transform.Find("DrillPanelBGSprite").gameObject;
        m_DrillPanelObj = m_DrillPanelUIObj.transform.Find("DrillPanel").gameObject;
        m_DrillItemUISrcObj = m_DrillPanelObj.transform.Find("DrillItem/DrillItemUI").gameObject;
        m_DrillItemBGSpriteObj = m_DrillItemUISrcObj.transform.Find("ProfileSprite").gameObject;
        m_DrillCountInputObj = m_AnchorMObj.transform.Find("InputUI/DrillCountInput").gameObject;
        m_DrillNameIconObj = m_AnchorMObj.transform.Find("InputUI/IconSprite").gameObject;
        m_DrillNameLabelObj = m_AnchorMObj.transform.Find("InputUI/LabelOffset/NameLabel").gameObject;
        m_DrillMsgLabelObj = m_AnchorMObj.transform.Find("InputUI/LabelOffset/MessageLabel").gameObject;
        m_DrillCountMaxBtnObj = m_AnchorMObj.transform.Find("InputUI/CountMaxBtn").gameObject;
        m_DrillCountMinBtnObj = m_AnchorMObj.transform.Find("InputUI/CountMinBtn").gameObject;
        m_DrillOKBtnObj = m_AnchorMObj.transform.Find("ButtonUI/DrillOK").gameObject;
        m_DrillOKBtnLabelObj = m_DrillOKBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
        m_DrillCancelBtnObj = m_AnchorMObj.transform.Find("ButtonUI/DrillCancel").gameObject;
        m_DrillCancelBtnLabelObj = m_DrillCancelBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
        m_DrillTimeLabel = m_DrillTimeLabelObj.GetComponent<UILabel>();
        m_DrillTaxLabel = m_DrillTaxLabelObj.GetComponent<UILabel>();
        m_DrillPanelBGSprite = m_DrillPanelBGSpriteObj.GetComponent<UISprite>();
        m_DrillPanel = m_DrillPanelObj.GetComponent<UIPanel>();
        m_DrillDraggablePanel = m_DrillPanelObj.GetComponent<UIScrollView>();
        m_DrillItemBGBoxCollider = m_DrillItemBGSpriteObj.GetComponent<BoxCollider>();
        m_DrillCountInput = m_DrillCountInputObj.GetComponent<UIInput>();
        m_DrillNameIcon = m_DrillNameIconObj.GetComponent<UISprite>();
        m_DrillNameLabel = m_DrillNameLabelObj.GetComponent<UILabel>();
        m_DrillMsgLabel = m_DrillMsgLabelObj.GetComponent<UILabel>();
        m_DrillOKBtnLabel = m_DrillOKBtnLabelObj.GetComponent<UILabel>();
        m_DrillCancelBtnLabel = m_DrillCancelBtnLabelObj.GetComponent<UILabel>();
        // One depth above the popup panel so the scrolling increment strip draws on top of it.
        m_DrillPanel.depth = m_ArmUnitDrillPopupPanel.depth + 1;
        if (m_IsMercenary)
        {
            m_DrillTimeObj.SetActive(false);
        }
        // The item and resource-row objects serve only as templates for cloning and stay hidden
        // themselves.
        m_DrillItemUISrcObj.SetActive(false);
        m_ResUISrcObj.SetActive(false);
    }

    private void InitScripts()
    {
        // The object is inactive while the component is added and its fields are set, so Unity
        // callbacks that run on activation already see the territory and unit data.
        m_ArmUnitProfileUIObj.SetActive(false);
        m_ArmUnitProfileUI = m_ArmUnitProfileUIObj.AddComponent<PopupCommonArmUnitProfileUI>();
        m_ArmUnitProfileUI.m_TerritoryData = m_CorpsTerritoryData;
        m_ArmUnitProfileUI.m_ArmUnitData = m_UnitData;
        m_ArmUnitProfileUI.m_ArmCorpsData = m_CorpsTerritoryData;
        m_ArmUnitProfileUI.m_AdditionalCount = 0L;
        m_ArmUnitProfileUI.m_ProfileClickCallBack = null;
        m_ArmUnitProfileUIObj.SetActive(value: true);
        // Clicks are routed to this component by method name, so renaming these handlers silently
        // breaks the wiring.
        GL.Inst.InstallButtonMsg(m_DrillCountMaxBtnObj, base.gameObject, "OnDrillCountMaxClick");
        GL.Inst.InstallButtonMsg(m_DrillCountMinBtnObj, base.gameObject, "OnDrillCountMinClick");
        GL.Inst.InstallButtonMsg(m_DrillOKBtnObj, base.gameObject, "OnDrillOKClick");
        GL.Inst.InstallButtonMsg(m_DrillCancelBtnObj, base.gameObject, "OnDrillCancelClick");
        // Typing goes to OnDrillCountInput with lower bound 0, while submit and every change also
        // call OnDrillInputSubmit with lower bound 1.
        GL.Inst.InstallInputMsg(m_DrillCountInputObj, base.gameObject, "OnDrillCountInput");
        UIInput drillCountInput = m_DrillCountInput;
        drillCountInput.onSubmit = GL.Inst.GetEventDelegateList(this, "OnDrillInputSubmit");
        UIInput drillCountInput2 = m_DrillCountInput;
        drillCountInput2.onChange = GL.Inst.GetEventDelegateList(this, "OnDrillInputSubmit");
    }

    private void SetUIData()
    {
        m_DrillNameLabel.text = m_UnitData.Name;
        if (m_IsMercenary)
        {
            m_DrillMsgLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.DoRecruit);
            m_DrillOKBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Recruit);
            m_DrillCancelBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.RecruitCancel);
        }
        else
        {
            m_DrillMsgLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.DoDrill);
            m_DrillOKBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Drill);
            m_DrillCancelBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.DrillCancel);
        }
        m_DrillCountInput.keyboardType = UIInput.KeyboardType.NumberPad;
        // Placeholder until SetUpdateUIData computes the real surcharge.
        m_DrillTaxLabel.text = "0%";
        // Fills the input, cost rows, time and surcharge for the initial count, then builds the
        // increment strip.
        SetUpdateUIData();
        SetArmyUnitList();
    }
    private void DoStretch()
    {
        // Places the icon just left of the name text: the offset is the printed width times the
        // label's scale plus a 3-unit gap, and the icon sits 3 units higher.
        Vector2 localPosition = m_DrillNameLabelObj.transform.localPosition;
        localPosition.x -= m_DrillNameLabel.printedSize.x * m_DrillNameLabelObj.transform.localScale.x + 3f;
        localPosition.y += 3f;
        m_DrillNameIcon.transform.localPosition = localPosition;
    }

    private void SetUpdateUIData()
    {
        // A count of 0, reachable through OnDrillCountInput, is shown and priced as 1.
        if (m_DrillCount == 0L)
        {
            m_DrillCount = 1L;
        }
        m_DrillCountInput.value = m_DrillCount.ToString();
        m_DrillCountInput.defaultText = string.Empty;
        double averageRatio = m_CurrTerritoryData.GetArmUnitDrillResIncRateForUnit();
        long armUnitDataCount = m_CurrTerritoryData.GetTotalArmUnitDataCount(m_UnitData.UnitType);
        // Total units after this drill, owned plus chosen.
        long reqUnitCount = m_DrillCount + armUnitDataCount;
        // Flat base cost for the first required resource only, with no growth series and no price
        // effect; it is the reference for the surcharge.
        double currRes = m_ReqResList.Count == 0 ? 0 : m_DrillCount * m_UnitData.DrillReqRes(m_ReqResList[0]);
        Dictionary<GLEnum.ReqResourceType, long> reqResDict = new Dictionary<GLEnum.ReqResourceType, long>();
        foreach (GLEnum.ReqResourceType item in m_ReqResList)
        {
            reqResDict.Add(item, 0L);
        }
        double aSum;
        double bSum;
        long ReqNum;
        foreach (GLEnum.ReqResourceType key in m_ReqResList)
        {
            ReqNum = m_CurrTerritoryData.DrillResourcePriceEffectValue(m_UnitData.DrillReqRes(key));
            // Same series as in InitVariables: aSum covers the owned units and bSum the owned plus
            // chosen ones, so their difference is the price of the new units alone. With 2 owned,
            // 3 chosen, ReqNum 100 and ratio 0.1: bSum = 5 * (200 + 40) / 2 = 600, and 600 - 210 =
            // 390.
            aSum = ((armUnitDataCount != 0L) ? ((double)(armUnitDataCount * (2L * ReqNum + (armUnitDataCount - 1L) * ReqNum * averageRatio)) * 0.5) : 0.0);
            bSum = ((double)(reqUnitCount * (2L * ReqNum + (reqUnitCount - 1L) * ReqNum * averageRatio)) * 0.5);
            reqResDict[key] = (long)Math.Floor(bSum - aSum);
        }
        if (!m_IsMercenary)
        {
            // Time grows linearly with the count, is modified by the corps territory's time
            // effect, then is rounded up.
            m_ReqTimeCount = (long)Math.Ceiling(m_CorpsTerritoryData.ArmUnitDrillTimeEffectValue(m_UnitData.DrillReqTime * (double)m_DrillCount));
            m_DrillTimeLabel.text = StringUtil.GetBuildTimeString(GL.Inst.TimeMgr.GetTimeSpan(m_ReqTimeCount));
        }
        UpdateArmResUIData(reqResDict);
        // Surcharge of the real price over the flat price for the first resource: with a raw
        // requirement of 100, 3 units give a base of 300 and (390 - 300) / 300 = 0.3, shown as
        // 30%. Multiplying by 1000 here and dividing by 1000 below leaves the value unchanged.
        double taxNum = ((m_ReqResList.Count == 0) ? 0 : (reqResDict[m_ReqResList[0]] - currRes) / currRes * 1000);
        m_DrillTaxLabel.text = StringUtil.GetPercentString(taxNum / 1000, 0, true, false);
    }

    private void SetArmResUIData()
    {
        int listCount = 0;
        foreach (GLEnum.ReqResourceType item in m_ReqResList)
        {
            Vector2 localPosition = m_ResUISrcObj.transform.localPosition;
            // Rows fill a two-row grid column by column: index i goes to column i / 2, 185 units
            // apart, and row i % 2, 45 units down, so index 3 lands at +185, -45.
            localPosition.x += listCount / 2 * 185f;
            localPosition.y -= listCount % 2 * 45f;
            GameObject obj = UnityEngine.Object.Instantiate(m_ResUISrcObj);
            obj.transform.parent = m_ResParentObj.transform;
            obj.transform.localScale = Vector2.one;
            obj.transform.localPosition = localPosition;
            // Fields are set while the row is inactive, so its Awake, which runs on
            // SetActive(true), draws them on first show.
            obj.SetActive(false);
            ArmUnitResItemUI armUnitResItemUI = obj.AddComponent<ArmUnitResItemUI>();
            armUnitResItemUI.m_ReqType = item;
            armUnitResItemUI.m_CurrCount = 0L;
            armUnitResItemUI.m_NeedCount = 0L;
            obj.SetActive(value: true);
            listCount++;
            // Each resource occurs at most once in m_ReqResList, so Add never meets a duplicate
            // key here.
            m_ReqResItemDict.Add(item, armUnitResItemUI);
        }
    }
    /// <summary>
    /// Pushes freshly computed needs into the existing rows; stock is reread from
    /// m_CurrTerritoryData on each call, so the colour reflects the stock at that moment.
    /// </summary>
    private void UpdateArmResUIData(Dictionary<GLEnum.ReqResourceType, long> reqResDict)
    {
        ArmUnitResItemUI armUnitResItemUI = null;
        foreach (GLEnum.ReqResourceType key in reqResDict.Keys)
        {
            if (m_ReqResItemDict.TryGetValue(key, out armUnitResItemUI))
            {
                long count = m_CurrTerritoryData.GetResCount(key);
                armUnitResItemUI.m_ReqType = key;
                armUnitResItemUI.m_CurrCount = count;
                armUnitResItemUI.m_NeedCount = reqResDict[key];
                armUnitResItemUI.UpdateUI();
            }
        }
    }
    private void SetArmyUnitList()
    {
        // One button per decimal digit of the maximum: a maximum of 6 gives 1 button (+1), and
        // 1234 gives 4 (+1, +10, +100, +1000).
        int unitItemCount = (int)Math.Floor(Math.Log10(m_DrillCountMax) + 1.0);
        GameObject unitProfileObj = null;
        Vector3 zero = Vector3.zero;
        ArmUnitItemUI armUnitItemUI = null;
        float num = m_DrillPanelBGSprite.transform.localPosition.x;
        // Width of one item is its collider width times the sprite's scale; the first item is
        // centred half a width right of the background's x, and each next one sits a full width
        // further.
        float num2 = m_DrillItemBGSpriteObj.transform.localScale.x * m_DrillItemBGBoxCollider.size.x;
        float x = num + (num2 / 2f);
        long UnitPack = 1L;
        for (int i = 0; i < unitItemCount; i++)
        {
            unitProfileObj = UnityEngine.Object.Instantiate(m_DrillItemUISrcObj);
            unitProfileObj.transform.parent = m_DrillItemUISrcObj.transform.parent;
            unitProfileObj.transform.localScale = Vector3.one;
            unitProfileObj.SetActive(false);
            zero.x = x + (num2 * i);
            unitProfileObj.transform.localPosition = zero;
            // Added while inactive so ArmUnitItemUI's Start, which runs after activation, already
            // reads the pack value set here.
            armUnitItemUI = unitProfileObj.AddComponent<ArmUnitItemUI>();
            armUnitItemUI.m_UnitPack = UnitPack;
            armUnitItemUI.m_DrillArmUnitClickCallBack = ShopItemProfileClickCallBack;
            // Pack values run 1, 10, 100, ... in step with the button index.
            UnitPack *= 10L;
            unitProfileObj.SetActive(value: true);
        }
        // The strip is reset, then shifted left by any overflow beyond the clip width so its right
        // end is in view; e.g. 4 items of width 100 give 410 against a clip of 300, a shift of
        // -110.
        m_DrillDraggablePanel.ResetPosition();
        float ItemListMaxWidth = m_DrillItemBGSpriteObj.transform.localScale.x * m_DrillItemBGBoxCollider.size.x * unitItemCount + 10f;
        float clipWidth = m_DrillPanel.baseClipRegion.z;
        if (ItemListMaxWidth > clipWidth)
        {
            m_DrillDraggablePanel.MoveRelative(new Vector3(clipWidth - ItemListMaxWidth, 0f, 0f));
        }
    }

    /// <summary>
    /// Click handler of the increment buttons. While the count is still 1, +1 gives 2 but a larger
    /// pack replaces the 1, so +10 yields 10 rather than 11; otherwise the pack is added. The
    /// result is clamped to 1..m_DrillCountMax.
    /// </summary>
    private void ShopItemProfileClickCallBack(long unitPack)
    {
        long num = 0L;
        num = ((unitPack == 1 && m_DrillCount == 1) ? (m_DrillCount + unitPack) : ((m_DrillCount != 1) ? (m_DrillCount + unitPack) : unitPack));
        SetDrillCount(num, 1L, m_DrillCountMax);
    }

    /// <summary>
    /// A need above the stock selects the shortage colour; an equal amount keeps the default
    /// colour.
    /// </summary>
    private Color CheckResCountColor(long needCount, long haveCount)
    {
        Color result = CLConst.DEFAULT_RESOURCES_COLOR;
        if (needCount > haveCount)
        {
            result = CLConst.LACK_RESOURCES_COLOR;
        }
        return result;
    }

    /// <summary>
    /// Parses text input, and anything that is not a whole number falls back to clampMin. An empty
    /// field is blanked again after the refresh has rewritten it, with clampMin shown as the
    /// placeholder.
    /// </summary>
    private void SetDrillCount(string countValue, long clampMin, long clampMax)
    {
        long result = 0L;
        if (!long.TryParse(countValue, out result))
        {
            result = clampMin;
        }
        SetDrillCount(result, clampMin, clampMax);
        if (string.IsNullOrEmpty(countValue))
        {
            m_DrillCountInput.value = string.Empty;
            m_DrillCountInput.defaultText = clampMin.ToString();
        }
    }

    /// <summary>
    /// Single entry point for count changes: it clamps to the bounds and refreshes every derived
    /// display. When clampMax is below clampMin, as with a maximum of 0, the Min step wins and
    /// gives 0, which SetUpdateUIData then raises to 1.
    /// </summary>
    private void SetDrillCount(long countValue, long clampMin, long clampMax)
    {
        countValue = Math.Max(clampMin, countValue);
        countValue = Math.Min(clampMax, countValue);
        m_DrillCount = countValue;
        SetUpdateUIData();
    }

    /// <summary>
    /// A lower bound of 0 lets the field hold 0 or be cleared while typing, although the count is
    /// still priced as 1.
    /// </summary>
    private void OnDrillCountInput(string text)
    {
        SetDrillCount(text, 0L, m_DrillCountMax);
    }

    /// <summary>
    /// Rereads the field and enforces the real lower bound of 1.
    /// </summary>
    private void OnDrillInputSubmit()
    {
        SetDrillCount(m_DrillCountInput.value, 1L, m_DrillCountMax);
    }

    private void OnDrillCountMaxClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
        SetDrillCount(m_DrillCountMax, 1L, m_DrillCountMax);
    }

    private void OnDrillCountMinClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
        SetDrillCount(1L, 1L, m_DrillCountMax);
    }

    private void OnDrillOKClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
        // An out-of-range count is only corrected here and not sent, so the player must press OK
        // again.
        if (m_DrillCount < 1L || m_DrillCount > m_DrillCountMax)
        {
            OnDrillInputSubmit();
        }
        else if (GL.Inst.TimeMgr.IsTimeOverOneMonth(m_ReqTimeCount))
        {
            // Long drills need confirmation first; the drill itself then happens in
            // OnDrillOneMonthCallBack.
            GL.Inst.ShowOverOneMonthConfirmPopup(string.Format(GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.OverOneMonthTypeDrill), m_UnitData.Name), OnDrillOneMonthCallBack);
        }
        else
        {
            // The owning popup receives the chosen count, and the effect is anchored on the OK
            // button.
            m_DrillPopup.OnDrillClick(isDrill: true, m_DrillCount);
            GL.Inst.EffectMgr.ShowCommonEffect(GLEnum.CommmonPopupEffectType.UnitDrill, m_DrillOKBtnObj);
        }
    }

    /// <summary>
    /// Declining leaves the popup open and unchanged.
    /// </summary>
    private void OnDrillOneMonthCallBack(bool ok)
    {
        if (ok)
        {
            m_DrillPopup.OnDrillClick(isDrill: true, m_DrillCount);
            GL.Inst.EffectMgr.ShowCommonEffect(GLEnum.CommmonPopupEffectType.UnitDrill, m_DrillOKBtnObj);
        }
    }

    private void OnDrillCancelClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
        // Cancel reports isDrill false with a count of 0.
        m_DrillPopup.OnDrillClick(isDrill: false, 0L);
    }
    /// <summary>
    /// One required-resource row showing the icon for m_ReqType and the needed amount, coloured by
    /// whether the stock covers it. The owner sets the public fields before the first activation
    /// and calls UpdateUI after each recompute.
    /// </summary>
    private class ArmUnitResItemUI : MonoBehaviour
    {
        private const long COUNT_MAX = 999999999L;

        public GLEnum.ReqResourceType m_ReqType;

        public long m_CurrCount;

        public long m_NeedCount;

        private GameObject m_IconSpriteObj;

        private GameObject m_CountLabelObj;

        private UILabel m_CountLabel;

        private UISprite m_IconSprite;

        public void UpdateUI()
        {
            SetUIData();
        }

        private void Awake()
        {
            FindGameObjects();
            SetUIData();
        }

        private void FindGameObjects()
        {
            m_IconSpriteObj = transform.Find("IconSprite").gameObject;
            m_CountLabelObj = transform.Find("LabelOffset/CountLabel").gameObject;
            m_IconSprite = m_IconSpriteObj.GetComponent<UISprite>();
            m_CountLabel = m_CountLabelObj.GetComponent<UILabel>();
        }

        private void SetUIData()
        {
            m_IconSprite.spriteName = SNConst.GetResourceIconSpriteName(m_ReqType);
            SetResourceUI(m_NeedCount, m_CurrCount);
        }

        private void SetResourceUI(long needCount, long count)
        {
            // The needed amount is shown, not the stock; 999999999 is passed as the limit argument
            // of GetCountString.
            m_CountLabel.text = StringUtil.GetCountString(999999999L, needCount);
            m_CountLabel.color = CheckResCountColor(needCount, count);
        }

        private Color CheckResCountColor(long needCount, long haveCount)
        {
            Color result = CLConst.DEFAULT_RESOURCES_COLOR;
            if (needCount > haveCount)
            {
                result = CLConst.LACK_RESOURCES_COLOR;
            }
            return result;
        }
    }
}
