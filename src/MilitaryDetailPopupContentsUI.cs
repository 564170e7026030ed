/*
 * Shows the detail of one kingdom action: the heroes hired for it, the units they bring, and unit
 * totals per section. On Start it looks up prefab widgets, stretches panels to the screen width,
 * and fills the localized labels. It then resolves each hired hero ID against the territory and
 * sums every hero's unit counts, both per unit type and per section. The lead hero gets its own
 * profile, the other heroes go in a horizontal row, and unit types fill a grid that is padded to
 * whole rows. When no units are present, a message replaces the unit panels. The owning popup sets
 * the public fields before Start runs.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[AddComponentMenu("Project/Popup/MilitaryDetailPopup/MilitaryDetailPopupContentsUI")]
public class MilitaryDetailPopupContentsUI : MonoBehaviour
{
    /// <summary>
    /// Extra horizontal spacing used only between hero items; the unit grid places cells edge to
    /// edge.
    /// </summary>
    private const float ITEM_GAP = 5f;
    /// <summary>
    /// Passed as the first argument to StringUtil.GetCountString for every section count label.
    /// </summary>
    private const long MAX_UNIT_COUNT = 999999L;

    /// <summary>
    /// These four fields are assigned by the owning popup before Start and are read from there
    /// onward.
    /// </summary>
    public MilitaryDetailPopup            m_MainPopup;
    public UIPanel                        m_PopupPanel;
    public TerritoryData                  m_TerritoryData;
    public KingdomActionData.ActionData   m_ActionData;

    private GameObject                  m_InfoUIObj;

    private GameObject                  m_HeroListUIObj;
    private GameObject                  m_HeroListTitleLabelObj;
    private GameObject                  m_HeroListBGSpriteObj;
    private GameObject                  m_HeroProfileUIParnetObj;
    private GameObject                  m_HeroProfileUIObj;
    private GameObject                  m_HeroItemListUIObj;
    private GameObject                  m_HeroItemListBGSpriteObj;
    private GameObject                  m_HeroItemPanelObj;
    private GameObject                  m_HeroItemUISrcObj;
    private GameObject                  m_HeroItemBGSpriteObj;

    private GameObject                  m_UnitInfoUIObj;
    private GameObject                  m_UnitInfoBGSpriteObj;
    private GameObject                  m_ArmItemPanelObj;
    private GameObject                  m_ArmItemUISrcObj;
    private GameObject                  m_ArmItemBGSpriteObj;
    private GameObject                  m_ArmScrollBarUIObj;
    private GameObject                  m_MessageUIObj;
    private GameObject                  m_MessageBGSpriteObj;
    private GameObject                  m_MessageLabelObj;

    private GameObject                  m_UnitSummaryUIObj;
    private GameObject                  m_UnitSummaryTitleLabelObj;
    private GameObject                  m_InfantryTitleLabelObj;
    private GameObject                  m_ArcheryTitleLabelObj;
    private GameObject                  m_CavalryTitleLabelObj;
    private GameObject                  m_WizardTitleLabelObj;
    private GameObject                  m_SiegeUnitTitleLabelObj;
    private GameObject                  m_InfantryLabelObj;
    private GameObject                  m_ArcheryLabelObj;
    private GameObject                  m_CavalryLabelObj;
    private GameObject                  m_WizardLabelObj;
    private GameObject                  m_SiegeUnitLabelObj;
    private GameObject                  m_SpecialForceTitleLabelObj;
    private GameObject                  m_SpecialForceLabelObj;
    private GameObject                  m_TransportTitleLabelObj;
    private GameObject                  m_TransportLabelObj;

    private GameObject                  m_CloseBtnObj;
    private GameObject                  m_CloseBtnLabelObj;

    private UILabel                     m_HeroListTitleLabel;
    private UIPanel                     m_HeroItemPanel;
    private UIScrollView                m_HeroItemDraggablePanel;
    private BoxCollider                 m_HeroItemBGBoxCollider;
    private UIPanel                     m_ArmItemPanel;
    private UIScrollView                m_ArmItemDraggablePanel;
    private BoxCollider                 m_ArmItemBGBoxCollider;
    private UILabel                     m_MessageLabel;
    private UILabel                     m_UnitSummaryTitleLabel;
    private UILabel                     m_InfantryTitleLabel;
    private UILabel                     m_ArcheryTitleLabel;
    private UILabel                     m_CavalryTitleLabel;
    private UILabel                     m_WizardTitleLabel;
    private UILabel                     m_SiegeUnitTitleLabel;
    private UILabel                     m_InfantryLabel;
    private UILabel                     m_ArcheryLabel;
    private UILabel                     m_CavalryLabel;
    private UILabel                     m_WizardLabel;
    private UILabel                     m_SiegeUnitLabel;
    private UILabel                     m_SpecialForceTitleLabel;
    private UILabel                     m_SpecialForceLabel;
    private UILabel                     m_TransportTitleLabel;
    private UILabel                     m_TransportLabel;
    private UILabel                     m_CloseBtnLabel;

    private UISprite                    m_HeroListBGSprite;
    private UISprite                    m_HeroItemListBGSprite;
    private UISprite                    m_UnitInfoBGSprite;
    private UISprite                    m_MessageBGSprite;

    private PopupCommonHeroProfileUI    m_HeroProfileUI;

    /// <summary>
    /// Index into m_ActionHeroDataList of the hero whose ID matches the action's master hero. It
    /// stays 0 if no ID matches, and the first hired hero is then shown as the lead.
    /// </summary>
    private int                     m_MasterHeroIndex;

    /// <summary>
    /// Filled in the order of HeroHiredIDList, so its indices match that list and
    /// m_MasterHeroIndex.
    /// </summary>
    private List<TerritoryHeroData> m_ActionHeroDataList;

    /// <summary>
    /// Per-unit-type counts summed over all of the action's heroes; it drives both the grid
    /// contents and each grid item.
    /// </summary>
    private ArmCorpsData            m_TotalArmCorpData;
    /// <summary>
    /// Unit counts summed per section, read by the summary labels.
    /// </summary>
    private Dictionary<GLEnum.ArmSectionType, long> m_ArmSectionUnitDict;

    /// <summary>
    /// The order matters: the containers must exist before SetMilitaryUIData fills them, and
    /// DoStretch must run before SetMilitaryUIData because the grid's column count is taken from
    /// the clip width that DoStretch sets.
    /// </summary>
    void Start()
    {
        m_TotalArmCorpData = new ArmCorpsData();
        m_ArmSectionUnitDict = new Dictionary<GLEnum.ArmSectionType, long>();

        FindGameObjects();
        InitScripts();
        DoStretch();
        SetUIData();
        SetMilitaryUIData();
    }

    private void FindGameObjects()
    {
        m_InfoUIObj = transform.Find("Anchor_TL/Offset/InfoUI").gameObject;

        m_HeroListUIObj = m_InfoUIObj.transform.Find("HeroListUI").gameObject;
        m_HeroListBGSpriteObj = m_HeroListUIObj.transform.Find("BGSprite").gameObject;
        m_HeroListTitleLabelObj = m_HeroListUIObj.transform.Find("TitleUI/LabelOffset/TitleLabel").gameObject;
        m_HeroProfileUIParnetObj = m_HeroListUIObj.transform.Find("HeroProfileUI/ProfileUI").gameObject;
        m_HeroProfileUIObj = GL.Inst.LoadCommonHeroProfileUI(m_HeroProfileUIParnetObj);

        m_HeroItemListUIObj = m_HeroListUIObj.transform.Find("HeroItemListUI").gameObject;
        m_HeroItemListBGSpriteObj = m_HeroItemListUIObj.transform.Find("HeroItemPanelBGSprite").gameObject;
        m_HeroItemPanelObj = m_HeroItemListUIObj.transform.Find("HeroItemPanel").gameObject;
        m_HeroItemUISrcObj = m_HeroItemPanelObj.transform.Find("HeroItemUI").gameObject;
        m_HeroItemBGSpriteObj = m_HeroItemUISrcObj.transform.Find("BGSprite").gameObject;

        m_UnitInfoUIObj = m_InfoUIObj.transform.Find("UnitInfoUI").gameObject;
        m_UnitInfoBGSpriteObj = m_UnitInfoUIObj.transform.Find("BGSprite").gameObject;

        m_ArmItemPanelObj = m_UnitInfoUIObj.transform.Find("ArmItemListUI/ArmItemPanel").gameObject;
        m_ArmItemUISrcObj = m_ArmItemPanelObj.transform.Find("ArmItemUI").gameObject;
        m_ArmItemBGSpriteObj = m_ArmItemUISrcObj.transform.Find("BGSprite").gameObject;
        m_ArmScrollBarUIObj = transform.Find("Anchor_TR/Offset/ArmScrollBarUI").gameObject;

        m_MessageUIObj = transform.Find("Anchor_TM/Offset/MessageUI").gameObject;
        m_MessageBGSpriteObj = m_MessageUIObj.transform.Find("BGSprite").gameObject;
        m_MessageLabelObj = m_MessageUIObj.transform.Find("LabelOffset/MessageLabel").gameObject;

        m_UnitSummaryUIObj = transform.Find("Anchor_TR/Offset/UnitSummaryUI").gameObject;
        m_UnitSummaryTitleLabelObj = m_UnitSummaryUIObj.transform.Find("LabelOffset/TitleLabel").gameObject;
        m_InfantryTitleLabelObj = m_UnitSummaryUIObj.transform.Find("LabelOffset/InfantryTitleLabel").gameObject;
        m_ArcheryTitleLabelObj = m_UnitSummaryUIObj.transform.Find("LabelOffset/ArcheryTitleLabel").gameObject;
        m_CavalryTitleLabelObj = m_UnitSummaryUIObj.transform.Find("LabelOffset/CavalryTitleLabel").gameObject;
        m_WizardTitleLabelObj = m_UnitSummaryUIObj.transform.Find("LabelOffset/WizardTitleLabel").gameObject;
        m_SiegeUnitTitleLabelObj = m_UnitSummaryUIObj.transform.Find("LabelOffset/SiegeUnitTitleLabel").gameObject;
        m_InfantryLabelObj = m_UnitSummaryUIObj.transform.Find("LabelOffset/InfantryLabel").gameObject;
        m_ArcheryLabelObj = m_UnitSummaryUIObj.transform.Find("LabelOffset/ArcheryLabel").gameObject;
        m_CavalryLabelObj = m_UnitSummaryUIObj.transform.Find("LabelOffset/CavalryLabel").gameObject;
        m_WizardLabelObj = m_UnitSummaryUIObj.transform.Find("LabelOffset/WizardLabel").gameObject;
        m_SiegeUnitLabelObj = m_UnitSummaryUIObj.transform.Find("LabelOffset/SiegeUnitLabel").gameObject;
        m_SpecialForceTitleLabelObj = m_UnitSummaryUIObj.transform.Find("LabelOffset/SpecialForceTitleLabel").gameObject;
        m_SpecialForceLabelObj = m_UnitSummaryUIObj.transform.Find("LabelOffset/SpecialForceLabel").gameObject;
        m_TransportTitleLabelObj = m_UnitSummaryUIObj.transform.Find("LabelOffset/TransportTitleLabel").gameObject;
        m_TransportLabelObj = m_UnitSummaryUIObj.transform.Find("LabelOffset/TransportLabel").gameObject;

        m_CloseBtnObj = transform.Find("Anchor_TR/Offset/ButtonUI/CloseBtn").gameObject;
        m_CloseBtnLabelObj = m_CloseBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;


        m_HeroItemPanel = m_HeroItemPanelObj.GetComponent<UIPanel>();
        m_HeroItemDraggablePanel = m_HeroItemPanelObj.GetComponent<UIScrollView>();
        m_HeroItemBGBoxCollider = m_HeroItemBGSpriteObj.GetComponent<BoxCollider>();
        m_ArmItemPanel = m_ArmItemPanelObj.GetComponent<UIPanel>();
        m_ArmItemDraggablePanel = m_ArmItemPanelObj.GetComponent<UIScrollView>();
        m_ArmItemBGBoxCollider = m_ArmItemBGSpriteObj.GetComponent<BoxCollider>();
        m_MessageLabel = m_MessageLabelObj.GetComponent<UILabel>();
        m_UnitSummaryTitleLabel = m_UnitSummaryTitleLabelObj.GetComponent<UILabel>();
        m_InfantryTitleLabel = m_InfantryTitleLabelObj.GetComponent<UILabel>();
        m_ArcheryTitleLabel = m_ArcheryTitleLabelObj.GetComponent<UILabel>();
        m_CavalryTitleLabel = m_CavalryTitleLabelObj.GetComponent<UILabel>();
        m_WizardTitleLabel = m_WizardTitleLabelObj.GetComponent<UILabel>();
        m_SiegeUnitTitleLabel = m_SiegeUnitTitleLabelObj.GetComponent<UILabel>();
        m_InfantryLabel = m_InfantryLabelObj.GetComponent<UILabel>();
        m_ArcheryLabel = m_ArcheryLabelObj.GetComponent<UILabel>();
        m_CavalryLabel = m_CavalryLabelObj.GetComponent<UILabel>();
        m_WizardLabel = m_WizardLabelObj.GetComponent<UILabel>();
        m_SiegeUnitLabel = m_SiegeUnitLabelObj.GetComponent<UILabel>();
        m_SpecialForceTitleLabel = m_SpecialForceTitleLabelObj.GetComponent<UILabel>();
        m_SpecialForceLabel = m_SpecialForceLabelObj.GetComponent<UILabel>();
        m_TransportTitleLabel = m_TransportTitleLabelObj.GetComponent<UILabel>();
        m_TransportLabel = m_TransportLabelObj.GetComponent<UILabel>();
        m_HeroListTitleLabel = m_HeroListTitleLabelObj.GetComponent<UILabel>();
        m_CloseBtnLabel = m_CloseBtnLabelObj.GetComponent<UILabel>();

        m_HeroListBGSprite = m_HeroListBGSpriteObj.GetComponent<UISprite>();
        m_HeroItemListBGSprite = m_HeroItemListBGSpriteObj.GetComponent<UISprite>();
        m_UnitInfoBGSprite = m_UnitInfoBGSpriteObj.GetComponent<UISprite>();
        m_MessageBGSprite = m_MessageBGSpriteObj.GetComponent<UISprite>();

        // Both scroll panels are drawn above the popup panel, with the unit list one step above
        // the hero list.
        m_HeroItemPanel.depth = m_PopupPanel.depth + 1;
        m_ArmItemPanel.depth = m_PopupPanel.depth + 2;

        // Both templates stay hidden; visible items are clones of them, made in SetHeroListUIData
        // and SetArmListUIData.
        m_HeroItemUISrcObj.SetActive(false);
        m_ArmItemUISrcObj.SetActive(false);

        // Hidden by default; SetArmListUIData shows it only when no unit types are found.
        m_MessageUIObj.SetActive(false);
    }

    private void InitScripts()
    {
        // The method is named by a string, so renaming OnCloseBtnClick would break the close
        // button.
        GL.Inst.InstallButtonMsg(m_CloseBtnObj, gameObject, "OnCloseBtnClick");
    }

    /// <summary>
    /// Widths are the screen width minus fixed margins. In NGUI, baseClipRegion holds center x,
    /// center y, width and height. Setting x to half of z puts the left edge at the panel origin.
    /// For example, on a 1280-wide screen the hero clip width is 1020 with its center at 510,
    /// spanning 0 to 1020; the unit clip width is 920 with its center at 460.
    /// </summary>
    private void DoStretch()
    {
        float screeenWidth = GL.Inst.UICameraScreenSize.x;

        Vector4 clipRegion = m_HeroItemPanel.baseClipRegion;
        clipRegion.z = screeenWidth - 260f;
        clipRegion.x = clipRegion.z / 2f;
        m_HeroItemPanel.baseClipRegion = clipRegion;

        clipRegion = m_ArmItemPanel.baseClipRegion;
        clipRegion.z = screeenWidth - 360f;
        clipRegion.x = clipRegion.z / 2f;
        m_ArmItemPanel.baseClipRegion = clipRegion;

        GL.Inst.StretchUIWidget(m_HeroListBGSprite, screeenWidth - 30f);
        GL.Inst.StretchUIWidget(m_HeroItemListBGSprite, screeenWidth - 255f);
        GL.Inst.StretchUIWidget(m_UnitInfoBGSprite, screeenWidth - 280f);
        GL.Inst.StretchUIWidget(m_MessageBGSprite, screeenWidth - 30f);
        GL.Inst.StretchUIWidget(m_MessageLabel, screeenWidth - 70f);
    }

    private void SetUIData()
    {
        m_HeroListTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.MilitaryBatchHero);
        m_CloseBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Close);

        m_UnitSummaryTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.MilitarySummaryUnit);
        m_InfantryTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.MilitaryInfantry);
        m_ArcheryTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.MilitaryArchery);
        m_CavalryTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.MilitaryCavalry);
        m_WizardTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.MilitaryWizardry);
        m_SiegeUnitTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.MilitarySiegeUnit);
        m_SpecialForceTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.MilitarySpecialForces);
        m_TransportTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.MilitaryTransport);

        // The message text is set here even though the message is shown only when the action has
        // no units.
        m_MessageLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.NoMilitaryActionArmUnitMessage);
    }

    private void SetMilitaryUIData()
    {
        // With no action data or no master hero, the popup closes and nothing is built, so the
        // lists and totals stay empty.
        if(m_ActionData == null)
        {
            GL.Inst.DebugLogWarning("MilitaryDetailPopupContentsUI::SetMilitaryUIData:: m_ActionData null");
            m_MainPopup.ClosePopup();
            return;
        }

        if(m_ActionData.MasterHeroData == null)
        {
            GL.Inst.DebugLogWarning("MilitaryDetailPopupContentsUI::SetMilitaryUIData:: m_ActionData:MasterHeroData null");
            m_MainPopup.ClosePopup();
            return;
        }

        int masterHeroID = m_ActionData.MasterHeroData.ID;
        m_ActionHeroDataList = new List<TerritoryHeroData>();
        // Each hired ID is resolved to its hero through the territory data, in list order.
        long cnt = m_ActionData.HeroHiredIDList.Count;

        for (int ix = 0; ix < cnt; ix++)
        {
            long id = m_ActionData.HeroHiredIDList[ix];
            TerritoryHeroData heroData = m_TerritoryData.GetHeroData(id);
            m_ActionHeroDataList.Add(heroData);

            // Records where the lead hero sits in the list; the hero list UI shows it separately
            // and skips it in the row.
            if(heroData.ID == masterHeroID)
            {
                m_MasterHeroIndex = ix;
            }

            List<int> armUnitTypeList = heroData.GetArmUnitTypeList();
            long heroArmCnt = armUnitTypeList.Count;

            for (int jx = 0; jx < heroArmCnt; jx++)
            {
                int iArmUnitType = armUnitTypeList[jx];
                ArmUnitData armUnitData = DM.Inst.GetArmUnitData(iArmUnitType);
                long armUnitCount = heroData.GetArmUnitCount(iArmUnitType);

                // Totals per unit type across heroes; for example, two heroes each holding 30 of
                // type 5 give a total of 60 for type 5.
                m_TotalArmCorpData.AddArmUnitCount(iArmUnitType, armUnitCount);

                // The first unit type of a section creates the entry and later ones add to it; for
                // example, two infantry types with 10 and 20 units give Infantry 30.
                if(!m_ArmSectionUnitDict.ContainsKey(armUnitData.SectionType))
                {
                    m_ArmSectionUnitDict.Add(armUnitData.SectionType, armUnitCount);
                }
                else
                {
                    m_ArmSectionUnitDict[armUnitData.SectionType] += armUnitCount;
                }
            }
        }

        // These run only after both totals are complete, because each one reads the totals.
        SetHeroListUIData();
        SetArmListUIData();
        SetArmUnitSummaryUIData();
    }

    private void SetHeroListUIData()
    {
        long heroCount = m_ActionData.HeroHiredIDList.Count;
        TerritoryHeroData masterHeroData = m_ActionHeroDataList[m_MasterHeroIndex];

        // 대표영웅 프로필 UI
        m_HeroProfileUIObj.SetActive(false);
        m_HeroProfileUI = m_HeroProfileUIObj.AddComponent<PopupCommonHeroProfileUI>();
        m_HeroProfileUI.m_HeroUnitData = masterHeroData;
        m_HeroProfileUI.m_HeroLevel = masterHeroData.Level;
        m_HeroProfileUI.m_TerritoryData = m_TerritoryData;
        m_HeroProfileUI.m_UserNickName = m_ActionData.StartLandData.UserNickName;
        m_HeroProfileUIObj.SetActive(true);

        // 대표영웅 제외 리스트
        if(heroCount <= 1L) return;

        GameObject obj = null;
        Vector3 vec = Vector3.zero;
        // The step is the scaled collider width of the template plus ITEM_GAP; the row height is
        // the scaled collider height.
        float itemGapX = m_HeroItemBGSpriteObj.transform.localScale.x * m_HeroItemBGBoxCollider.size.x + ITEM_GAP;
        float itemGapY = m_HeroItemBGSpriteObj.transform.localScale.y * m_HeroItemBGBoxCollider.size.y;
        float startPosX = itemGapX / 2f;
        float startPosY = -itemGapY / 2f - 8f; // 인디케이터 + 보정물량

        int count = 0;
        for (int ix = 0; ix < heroCount; ix++)
        {
            // The lead hero is skipped, and positions come from count rather than ix, so no gap is
            // left. For example, with the lead at index 1 of three heroes, heroes 0 and 2 take
            // slots 0 and 1.
            if (m_MasterHeroIndex == ix) continue;

            TerritoryHeroData heroData = m_ActionHeroDataList[ix];

            obj = GameObject.Instantiate(m_HeroItemUISrcObj) as GameObject;
            // The clone is kept inactive while its profile component is set up and is activated
            // only after it has been positioned.
            obj.SetActive(false);
            obj.transform.parent = m_HeroItemUISrcObj.transform.parent;
            GameObject heroProfileUIParnetObj = obj.transform.Find("ProfileUI").gameObject;
            GameObject heroProfileUIObj = GL.Inst.LoadCommonHeroProfileUI(heroProfileUIParnetObj);
            PopupCommonHeroProfileUI heroProfileUI = heroProfileUIObj.AddComponent<PopupCommonHeroProfileUI>();
            heroProfileUI.m_HeroUnitData = heroData;
            heroProfileUI.m_HeroLevel = heroData.Level;
            heroProfileUI.m_TerritoryData = m_TerritoryData;
            heroProfileUI.m_UserNickName = m_ActionData.StartLandData.UserNickName;

            vec = Vector3.zero;
            // count puts the first non-lead hero half a step right of the origin. For example,
            // with a step of 100, the x positions are 50, 150, 250.
            vec.x = startPosX + (itemGapX * count);
            vec.y = startPosY;
            obj.transform.localPosition = vec;

            count++;
            obj.SetActive(true);
        }

        // Called after all items are added, so the scroll view starts at its beginning with the
        // full content bounds.
        m_HeroItemDraggablePanel.ResetPosition();
    }

    private void SetArmListUIData()
    {
        // Sorted so the grid shows unit types in ascending type order.
        List<int> totalArmUnitTypeList = m_TotalArmCorpData.GetArmUnitTypeList();
        totalArmUnitTypeList.Sort();
        bool isShowArmUnitInfo = totalArmUnitTypeList.Count > 0;

        // The message and the unit panels are mutually exclusive, depending on whether any unit
        // type exists.
        m_MessageUIObj.SetActive(!isShowArmUnitInfo);
        m_UnitInfoUIObj.SetActive(isShowArmUnitInfo);
        m_UnitSummaryUIObj.SetActive(isShowArmUnitInfo);
        m_ArmScrollBarUIObj.SetActive(isShowArmUnitInfo);

        if(!isShowArmUnitInfo) return;

        GameObject obj = null;
        Vector3 vec = Vector3.zero;
        MilitaryArmUnitItemUI itemUI = null;

        // 첫번째 종류 위치값으로 그리드 계산
        float itemGapX = m_ArmItemBGSpriteObj.transform.localScale.x * m_ArmItemBGBoxCollider.size.x;
        float itemGapY = m_ArmItemBGSpriteObj.transform.localScale.y * m_ArmItemBGBoxCollider.size.y;
        float startPosX = itemGapX / 2f;
        float startPosY = -itemGapY / 2f;

        // Column count is the clip width divided by the cell width, rounded down, and the leftover
        // width is split on both sides to center the grid. For example, a width of 920 with
        // 200-wide cells gives 4 columns, a residual of 60, and a first cell center of 100 + 60 =
        // 160.
        int column = (int)(m_ArmItemPanel.baseClipRegion.z / itemGapX);
        float residualSpace = (m_ArmItemPanel.baseClipRegion.z - itemGapX * column) / 2f;
        startPosX += residualSpace;

        int totalArmUnitTypeCount = totalArmUnitTypeList.Count;
        // After the last unit type the loop continues until ix reaches a multiple of column,
        // filling the last row with empty cells. For example, 6 types in 4 columns also creates
        // cells 6 and 7 and stops at 8; a count that divides evenly adds none.
        for (int ix = 0; ix < totalArmUnitTypeCount || (ix >= totalArmUnitTypeCount && ix % column > 0); ix++)
        {
            obj = GameObject.Instantiate(m_ArmItemUISrcObj) as GameObject;
            obj.transform.parent = m_ArmItemUISrcObj.transform.parent;
            obj.SetActive(true);

            vec = Vector3.zero;
            vec.x = startPosX + (itemGapX * (ix % column));
            // Integer division gives the row, and each row moves one cell height downward.
            vec.y = startPosY - (itemGapY * (ix / column));
            obj.transform.localPosition = vec;

            itemUI = obj.AddComponent<MilitaryArmUnitItemUI>();
            itemUI.m_TerritoryData = m_TerritoryData;
            // Padding cells get null unit data.
            itemUI.m_ArmUnitData = ix < totalArmUnitTypeCount ? DM.Inst.GetArmUnitData(totalArmUnitTypeList[ix]) : null;
            // Every item shares the same totals object and reads its own type's count from it.
            itemUI.m_ArmCorpsData = m_TotalArmCorpData;
            // The callback does nothing, so clicking a unit profile has no effect here.
            itemUI.m_ArmUnitProfileClickCallBack = ArmUnitProfileClickCallBack;
        }

        m_ArmItemDraggablePanel.ResetPosition();
    }

    private void SetArmUnitSummaryUIData()
    {
        long sectionCount = 0L;
        
        // TryGetValue sets sectionCount to 0 when a section has no entry, so sections without
        // units show a zero count.
        m_ArmSectionUnitDict.TryGetValue(GLEnum.ArmSectionType.Infantry, out sectionCount);
        m_InfantryLabel.text = StringUtil.GetCountString(MAX_UNIT_COUNT, sectionCount);

        sectionCount = 0L;
        m_ArmSectionUnitDict.TryGetValue(GLEnum.ArmSectionType.Archery, out sectionCount);
        m_ArcheryLabel.text = StringUtil.GetCountString(MAX_UNIT_COUNT, sectionCount);

        sectionCount = 0L;
        m_ArmSectionUnitDict.TryGetValue(GLEnum.ArmSectionType.Cavalry, out sectionCount);
        m_CavalryLabel.text = StringUtil.GetCountString(MAX_UNIT_COUNT, sectionCount);

        sectionCount = 0L;
        m_ArmSectionUnitDict.TryGetValue(GLEnum.ArmSectionType.Wizardry, out sectionCount);
        m_WizardLabel.text = StringUtil.GetCountString(MAX_UNIT_COUNT, sectionCount);

        sectionCount = 0L;
        m_ArmSectionUnitDict.TryGetValue(GLEnum.ArmSectionType.SiegeUnit, out sectionCount);
        m_SiegeUnitLabel.text = StringUtil.GetCountString(MAX_UNIT_COUNT, sectionCount);

        sectionCount = 0L;
        m_ArmSectionUnitDict.TryGetValue(GLEnum.ArmSectionType.SpecialForces, out sectionCount);
        m_SpecialForceLabel.text = StringUtil.GetCountString(MAX_UNIT_COUNT, sectionCount);

        sectionCount = 0L;
        m_ArmSectionUnitDict.TryGetValue(GLEnum.ArmSectionType.Transport, out sectionCount);
        m_TransportLabel.text = StringUtil.GetCountString(MAX_UNIT_COUNT, sectionCount);
    }

    /// <summary>
    /// Passed to every unit grid item as its profile click handler; the body is empty.
    /// </summary>
    private void ArmUnitProfileClickCallBack(TerritoryData territoryData, ArmUnitData armUnitdata, IArmCorpsData armCorpsData, long additionalCount)
    {
        // nothing
    }

    /// <summary>
    /// Plays the standard button sound, then closes the owning popup, the same way the frame's
    /// close button and a background click do.
    /// </summary>
    private void OnCloseBtnClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        m_MainPopup.ClosePopup();
    }
}
