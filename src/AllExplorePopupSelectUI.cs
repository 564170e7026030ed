/*
 * Drives the hero-selection page of an all-explore popup. On Awake it finds its child widgets,
 * sizes them to the UI camera width and fills the localized labels. It then shows the hero at
 * m_ExploreHeroCommanderIndex in a profile slot and builds one clickable item for each other hero
 * in a scroll panel. Clicking an item registers that hero in the shared m_ActionReqData, mirrors
 * the result into m_ExploreHeroHiredIDDict and redraws the summary labels from that request. The
 * back button rebuilds the request through m_ContentsUI, and the change button switches
 * m_ContentsUI to the commander page. The OK button validates the request, sends it over HTTP and
 * closes the popup on success.
 */
using UnityEngine;
using System.Collections.Generic;

public class AllExplorePopupSelectUI : MonoBehaviour
{
    /// <summary>
    /// Upper bound passed to StringUtil.GetCountString for each count and total shown in the info
    /// labels.
    /// </summary>
    private const long COUNT_MAX = 999999999;
    /// <summary>
    /// Extra horizontal spacing added to each hero item's measured width when items are laid out in
    /// a row.
    /// </summary>
    private const float ITEM_GAP = 5.0f;

    /// <summary>
    /// The public fields from here to m_ActionReqData are read inside Awake, so they must be
    /// assigned before Awake runs; a null m_PopupPanel, m_TerritoryHeroList or m_ActionReqData at
    /// that point throws.
    /// </summary>
    public AllExplorePopupContentsUI m_ContentsUI;
    public UIPanel m_PopupPanel;
    public List<TerritoryHeroData> m_TerritoryHeroList;
    /// <summary>
    /// Maps a selected non-commander hero's HiredID to its index in m_TerritoryHeroList;
    /// ExploreHeroClickCallBack keeps it in step with membership in m_ActionReqData.
    /// </summary>
    public Dictionary<long, int> m_ExploreHeroHiredIDDict;
    /// <summary>
    /// Index in m_TerritoryHeroList of the hero shown in the profile slot; this hero gets no list
    /// item, and its Sex picks the start sound on success.
    /// </summary>
    public int m_ExploreHeroCommanderIndex = 0;
    /// <summary>
    /// The request being built; every info label is computed from it, and OnBackBtnClick replaces
    /// it with a new object.
    /// </summary>
    public KingdomActionData.ReqData m_ActionReqData;

    private GameObject m_HeroListUIObj;
    private GameObject m_HeroProfileParentObj;
    private GameObject m_HeroProfileUIObj;
    private GameObject m_HeroProfileBGSpriteObj;
    private GameObject m_HeroListTipBGSpriteObj;
    private GameObject m_HeroListTipLabelObj;
    private GameObject m_HeroItemListUIObj;
    private GameObject m_HeroItemTitleLabelObj;
    private GameObject m_HeroItemPanelObj;
    private GameObject m_HeroItemPanelBGSpriteObj;
    private GameObject m_HeroItemSrcObj;
    private GameObject m_HeroItemBGSpriteObj;
    private GameObject m_InfoUIObj;
    private GameObject m_InfoBGSpriteObj;
    private GameObject m_InfoTitleLabelObj;
    private GameObject m_InfoTipBGSpriteObj;
    private GameObject m_InfoTipLabelObj;
    private GameObject m_InfoPropertiesBGSpriteObj;
    private GameObject m_InfoPropertiesUIObj;
    private GameObject m_HeroCountLabelObj;
    private GameObject m_FoodLabelObj;
    private GameObject m_TimeLabelObj;
    private GameObject m_BigCrackLabelObj;
    private GameObject m_LevelLabelObj;
    private GameObject m_AttackLabelObj;
    private GameObject m_ArmorLabelObj;
    private GameObject m_ConveyLabelObj;
    private GameObject m_ButtonUIObj;
    private GameObject m_BackBtnObj;
    private GameObject m_OKBtnObj;
    private GameObject m_OKBtnLabelObj;
    private GameObject m_ChangeBtnObj;
    private GameObject m_ChangeBtnLabelObj;

    private UISprite m_HeroProfileBGSprite;
    private UILabel m_HeroListTipLabel;
    private UILabel m_HeroItemTitleLabel;
    private UIPanel m_HeroItemPanel;
    private UISprite m_HeroListTipBGSprite;
    private UISprite m_HeroItemPanelBGSprite;
    private UIScrollView m_HeroItemDraggablePanel;
    private BoxCollider m_HeroItemBGBoxCollider;
    private UISprite m_InfoBGSprite;
    private UILabel m_InfoTitleLabel;
    private UISprite m_InfoTipBGSprite;
    private UILabel m_InfoTipLabel;
    private UISprite m_InfoPropertiesBGSprite;
    private UILabel m_HeroCountLabel;
    private UILabel m_FoodLabel;
    private UILabel m_TimeLabel;
    private UILabel m_BigCrackLabel;
    private UILabel m_LevelLabel;
    private UILabel m_AttackLabel;
    private UILabel m_ArmorLabel;
    private UILabel m_ConveyLabel;
    private UILabel m_OKBtnLabel;
    private UILabel m_ChangeBtnLabel;

    private PopupCommonHeroWithUnitUI m_HeroProfileUI;

    /// <summary>
    /// One entry per hero item created in SetHeroUIData, in list order without the commander;
    /// OnBackBtnClick walks it to reset every item.
    /// </summary>
    private List<ExploreHeroItemUI> m_ExploreHeroItemUIListData = null;

    /// <summary>
    /// The order matters: every later step uses references resolved by FindGameObjects, and
    /// SetHeroUIData overwrites the zero-valued labels that InitScripts writes.
    /// </summary>
    void Awake()
    {
        FindGameObjects();
        InitScripts();
        DoStretch();
        SetUIData();
        SetHeroUIData();
    }

    /// <summary>
    /// Resolves a fixed child hierarchy by path; a renamed or missing child makes Find return null,
    /// and the following .gameObject then throws. It also loads the shared hero-with-unit widget
    /// under the profile parent.
    /// </summary>
    void FindGameObjects()
    {
        m_HeroListUIObj = transform.Find("HeroListUI").gameObject;
        m_HeroProfileParentObj = m_HeroListUIObj.transform.Find("HeroProfileUI/ProfileUI").gameObject;
        m_HeroProfileUIObj = GL.Inst.LoadCommonHeroWithUnitUI(m_HeroProfileParentObj);
        m_HeroProfileBGSpriteObj = m_HeroListUIObj.transform.Find("HeroProfileUI/BGSprite").gameObject;
        m_HeroListTipBGSpriteObj = m_HeroListUIObj.transform.Find("TipUI/BGSprite").gameObject;
        m_HeroListTipLabelObj = m_HeroListUIObj.transform.Find("TipUI/LabelOffset/TipLabel").gameObject;
        m_HeroItemListUIObj = m_HeroListUIObj.transform.Find("HeroItemListUI").gameObject;
        m_HeroItemTitleLabelObj = m_HeroItemListUIObj.transform.Find("HeroItemTitle/LabelOffset/TitleLabel").gameObject;
        m_HeroItemPanelObj = m_HeroItemListUIObj.transform.Find("HeroItemPanel").gameObject;
        m_HeroItemPanelBGSpriteObj = m_HeroItemListUIObj.transform.Find("HeroItemPanelBGSprite").gameObject;
        m_HeroItemSrcObj = m_HeroItemPanelObj.transform.Find("HeroItemUI").gameObject;
        m_HeroItemBGSpriteObj = m_HeroItemSrcObj.transform.Find("BGSprite").gameObject;
        m_InfoUIObj = transform.Find("InfoUI").gameObject;
        m_InfoBGSpriteObj = m_InfoUIObj.transform.Find("BGSprite").gameObject;
        m_InfoTitleLabelObj = m_InfoUIObj.transform.Find("Title/LabelOffset/TitleLabel").gameObject;
        m_InfoTipBGSpriteObj = m_InfoUIObj.transform.Find("TipUI/BGSprite").gameObject;
        m_InfoTipLabelObj = m_InfoUIObj.transform.Find("TipUI/LabelOffset/TipLabel").gameObject;
        m_InfoPropertiesBGSpriteObj = m_InfoUIObj.transform.Find("PropertiesBGSprite").gameObject;
        m_InfoPropertiesUIObj = m_InfoUIObj.transform.Find("PropertiesUI").gameObject;
        m_HeroCountLabelObj = m_InfoPropertiesUIObj.transform.Find("HeroCount/LabelOffset/CountLabel").gameObject;
        m_FoodLabelObj = m_InfoPropertiesUIObj.transform.Find("Food/LabelOffset/CountLabel").gameObject;
        m_TimeLabelObj = m_InfoPropertiesUIObj.transform.Find("Time/LabelOffset/CountLabel").gameObject;
        m_BigCrackLabelObj = m_InfoPropertiesUIObj.transform.Find("BigCrack/LabelOffset/CountLabel").gameObject;
        m_LevelLabelObj = m_InfoPropertiesUIObj.transform.Find("Level/LabelOffset/CountLabel").gameObject;
        m_AttackLabelObj = m_InfoPropertiesUIObj.transform.Find("Attack/LabelOffset/CountLabel").gameObject;
        m_ArmorLabelObj = m_InfoPropertiesUIObj.transform.Find("Armor/LabelOffset/CountLabel").gameObject;
        m_ConveyLabelObj = m_InfoPropertiesUIObj.transform.Find("Convey/LabelOffset/CountLabel").gameObject;
        m_ButtonUIObj = transform.Find("ButtonUI").gameObject;
        m_BackBtnObj = m_ButtonUIObj.transform.Find("BackBtn").gameObject;
        m_ChangeBtnObj = m_ButtonUIObj.transform.Find("ChangeBtn").gameObject;
        m_ChangeBtnLabelObj = m_ButtonUIObj.transform.Find("ChangeBtn/LabelOffset/BtnLabel").gameObject;
        m_OKBtnObj = m_ButtonUIObj.transform.Find("OKBtn").gameObject;
        m_OKBtnLabelObj = m_ButtonUIObj.transform.Find("OKBtn/LabelOffset/BtnLabel").gameObject;

        m_HeroProfileBGSprite = m_HeroProfileBGSpriteObj.GetComponent<UISprite>();
        m_HeroListTipBGSprite = m_HeroListTipBGSpriteObj.GetComponent<UISprite>();
        m_HeroListTipLabel = m_HeroListTipLabelObj.GetComponent<UILabel>();
        m_HeroItemTitleLabel = m_HeroItemTitleLabelObj.GetComponent<UILabel>();
        m_HeroItemPanel = m_HeroItemPanelObj.GetComponent<UIPanel>();
        m_HeroItemPanelBGSprite = m_HeroItemPanelBGSpriteObj.GetComponent<UISprite>();
        m_HeroItemDraggablePanel = m_HeroItemPanelObj.GetComponent<UIScrollView>();
        m_HeroItemBGBoxCollider = m_HeroItemBGSpriteObj.GetComponent<BoxCollider>();
        m_InfoBGSprite = m_InfoBGSpriteObj.GetComponent<UISprite>();
        m_InfoTitleLabel = m_InfoTitleLabelObj.GetComponent<UILabel>();
        m_InfoTipBGSprite = m_InfoTipBGSpriteObj.GetComponent<UISprite>();
        m_InfoTipLabel = m_InfoTipLabelObj.GetComponent<UILabel>();
        m_InfoPropertiesBGSprite = m_InfoPropertiesBGSpriteObj.GetComponent<UISprite>();
        m_HeroCountLabel = m_HeroCountLabelObj.GetComponent<UILabel>();
        m_FoodLabel = m_FoodLabelObj.GetComponent<UILabel>();
        m_TimeLabel = m_TimeLabelObj.GetComponent<UILabel>();
        m_BigCrackLabel = m_BigCrackLabelObj.GetComponent<UILabel>();
        m_LevelLabel = m_LevelLabelObj.GetComponent<UILabel>();
        m_AttackLabel = m_AttackLabelObj.GetComponent<UILabel>();
        m_ArmorLabel = m_ArmorLabelObj.GetComponent<UILabel>();
        m_ConveyLabel = m_ConveyLabelObj.GetComponent<UILabel>();
        m_ChangeBtnLabel = m_ChangeBtnLabelObj.GetComponent<UILabel>();
        m_OKBtnLabel = m_OKBtnLabelObj.GetComponent<UILabel>();

        // Puts the scrolling hero list one depth above the popup's own panel so it renders on top
        // of it.
        m_HeroItemPanel.depth = m_PopupPanel.depth + 1;
        // Hides the template item; SetHeroUIData clones it for each hero and activates only the
        // clones.
        m_HeroItemSrcObj.SetActive(false);
    }

    /// <summary>
    /// Seeds each info label with a zero value so the page reads sensibly when the hero list is
    /// empty, because SetHeroUIData then returns before SetInfoUIData runs. The handlers are passed
    /// as name strings, which must match the method names below.
    /// </summary>
    void InitScripts()
    {
        m_ExploreHeroItemUIListData = new List<ExploreHeroItemUI>();

        m_HeroCountLabel.text   = GetTitleValueString(GLEnum.ButtonStringType.AllExploreHeroCnt, "0");
        m_LevelLabel.text       = GetTitleValueString(GLEnum.ButtonStringType.AllExploreHeroLevelAvg, "0");
        m_FoodLabel.text        = GetTitleValueString(GLEnum.ButtonStringType.AllExploreFoodTotal, "0");
        m_TimeLabel.text        = GetTitleValueString(GLEnum.ButtonStringType.AllExploreTime, "0");
        m_AttackLabel.text      = GetTitleValueString(GLEnum.ButtonStringType.AllExploreAttackTotal, "0");
        m_ArmorLabel.text       = GetTitleValueString(GLEnum.ButtonStringType.AllExploreDefenceTotal, "0");
        m_ConveyLabel.text      = GetTitleValueString(GLEnum.ButtonStringType.AllExploreConveyTotal, "0");
        m_BigCrackLabel.text    = GetTitleValueString(GLEnum.ButtonStringType.AllExploreBigCrack, "0");

        GL.Inst.InstallButtonMsg(m_BackBtnObj, gameObject, "OnBackBtnClick");
        GL.Inst.InstallButtonMsg(m_ChangeBtnObj, gameObject, "OnChangeBtnClick");
        GL.Inst.InstallButtonMsg(m_OKBtnObj, gameObject, "OnExploreBtnClick");
    }

    /// <summary>
    /// Widths follow GL.Inst.UICameraScreenSize.x minus fixed margins. The list panel's clip region
    /// gets width screen-260 and centre x at half that width, so its left edge sits at local x 0:
    /// on a 1280-wide screen z=1020 and x=510, clipping 0 to 1020. The button group moves to x
    /// equal to the screen width.
    /// </summary>
    private void DoStretch()
    {
        float uiCameraScreenWidth = GL.Inst.UICameraScreenSize.x;

        Vector4 baseClipRegion = m_HeroItemPanel.baseClipRegion;
        baseClipRegion.z = uiCameraScreenWidth - 260;
        baseClipRegion.x = baseClipRegion.z / 2;
        m_HeroItemPanel.baseClipRegion = baseClipRegion;

        Vector3 buttonUILocalPosition = m_ButtonUIObj.transform.localPosition;
        buttonUILocalPosition.x = uiCameraScreenWidth;
        m_ButtonUIObj.transform.localPosition = buttonUILocalPosition;

        GL.Inst.StretchUIWidget(m_HeroProfileBGSprite, uiCameraScreenWidth - 30);
        GL.Inst.StretchUIWidget(m_HeroListTipBGSprite, uiCameraScreenWidth - 415);
        GL.Inst.StretchUIWidget(m_HeroListTipLabel, uiCameraScreenWidth - 485);
        GL.Inst.StretchUIWidget(m_HeroItemPanelBGSprite, uiCameraScreenWidth - 260);
        GL.Inst.StretchUIWidget(m_InfoBGSprite, uiCameraScreenWidth - 30);
        GL.Inst.StretchUIWidget(m_InfoTipBGSprite, uiCameraScreenWidth - 390);
        GL.Inst.StretchUIWidget(m_InfoTipLabel, uiCameraScreenWidth - 460);
        GL.Inst.StretchUIWidget(m_InfoPropertiesBGSprite, uiCameraScreenWidth - 260);
    }

    /// <summary>
    /// Fills the static localized titles, button captions and tips; none of them depend on hero
    /// data.
    /// </summary>
    void SetUIData()
    {
        m_HeroItemTitleLabel.text   = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.AllHeroExploreList);
        m_InfoTitleLabel.text       = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.AllHeroExploreInfo);
        m_ChangeBtnLabel.text       = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ChangeCommander);
        m_OKBtnLabel.text           = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.OK);

        m_HeroListTipLabel.text     = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.AllHeroExploreSelectTip);
        m_InfoTipLabel.text         = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.AllHeroExploreInfoTip);
    }
    
    /// <summary>
    /// Builds the profile and the item list from m_TerritoryHeroList. With no heroes it returns at
    /// once and leaves the zero labels. With exactly one hero it shows only the commander profile,
    /// creates no items and then fills the info labels.
    /// </summary>
    void SetHeroUIData()
    {
        m_ExploreHeroItemUIListData.Clear();

        TerritoryHeroData herodata = null;

        int heroListCount = m_TerritoryHeroList.Count;

        if (heroListCount == 0)
        {
            return;
        }

        // The list is indexed without a range check, so m_ExploreHeroCommanderIndex must lie
        // within 0..count-1.
        herodata = m_TerritoryHeroList[m_ExploreHeroCommanderIndex];

        // The object is deactivated before AddComponent, so any Awake of the added component is
        // deferred until SetActive(true) below, after its fields are filled.
        m_HeroProfileUIObj.SetActive(false);
        m_HeroProfileUI = m_HeroProfileUIObj.AddComponent<PopupCommonHeroWithUnitUI>();
        m_HeroProfileUI.m_TerritoryHeroData = herodata;
        m_HeroProfileUI.m_HeroLevel = herodata.Level;
        m_HeroProfileUI.m_UserNickName = m_ActionReqData.StartTerritory.UserInfoData.NickName;
        m_HeroProfileUIObj.SetActive(true);

        if (heroListCount == 1)
        {
            SetInfoUIData();

            return;
        }

        GameObject heroItemObj = null;
        Vector3 heroItemPos = Vector3.zero;
        // Item step is the template background's scale times its collider width, plus ITEM_GAP;
        // the height sets the row's y.
        float heroItemBGSizeX = m_HeroItemBGSpriteObj.transform.localScale.x * m_HeroItemBGBoxCollider.size.x + ITEM_GAP;
        float heroItemBGSizeY = m_HeroItemBGSpriteObj.transform.localScale.y * m_HeroItemBGBoxCollider.size.y;
        float heroItemStartX = heroItemBGSizeX / 2;
        // All items share one row, placed half an item height plus 8 units below the panel origin.
        float heroItemStartY = -heroItemBGSizeY / 2 - 8;
        int selectedCount = 0;

        for (int i = 0; i < heroListCount; ++i)
        {
            if (m_ExploreHeroCommanderIndex == i)
            {
                continue;
            }

            herodata = m_TerritoryHeroList[i];

            // Each clone is parented under the template's parent, the scroll panel, and stays
            // inactive until its ExploreHeroItemUI fields are filled, so that component's Awake
            // sees them.
            heroItemObj = (GameObject)Object.Instantiate(m_HeroItemSrcObj);
            heroItemObj.SetActive(false);
            heroItemObj.transform.parent = m_HeroItemSrcObj.transform.parent;
            ExploreHeroItemUI heroItemUI = heroItemObj.AddComponent<ExploreHeroItemUI>();

            // The item shares this page's request object, so its clicks register heroes in the
            // same request that SetInfoUIData reads.
            heroItemUI.m_TerritoryHeroData = herodata;
            heroItemUI.m_ActionReqData = m_ActionReqData;
            
            if (m_ExploreHeroHiredIDDict.ContainsKey(herodata.HiredID) == true)
            {
                heroItemUI.m_IsSelect = true;
            }
            else
            {
                heroItemUI.m_IsSelect = false;
            }
            
            heroItemUI.m_MaskClickCallBack = ExploreHeroClickCallBack;

            heroItemPos = Vector3.zero;
            // selectedCount counts only created items, so skipping the commander leaves no gap.
            // With a step of 155, startX is 77.5 and x = 77.5 + 155*(n-1), giving -77.5, 77.5 and
            // 232.5 for n = 0, 1, 2.
            heroItemPos.x = heroItemStartX + heroItemBGSizeX * (selectedCount - 1);
            heroItemPos.y = heroItemStartY;
            heroItemObj.transform.localPosition = heroItemPos;

            selectedCount++;

            m_ExploreHeroItemUIListData.Add(heroItemUI);

            heroItemObj.SetActive(true);
        }

        // Resets the scroll view once all items exist.
        m_HeroItemDraggablePanel.ResetPosition();

        SetInfoUIData();
    }

    /// <summary>
    /// Redraws every summary label from m_ActionReqData and keeps no selection state of its own, so
    /// callers must update the request before calling it.
    /// </summary>
    void SetInfoUIData()
    {
        m_HeroCountLabel.text = GetTitleValueString(GLEnum.ButtonStringType.AllExploreHeroCnt, m_ActionReqData.HeroCount.ToString());
        m_LevelLabel.text = GetTitleValueString(GLEnum.ButtonStringType.AllExploreHeroLevelAvg, m_ActionReqData.HeroAvgLevel.ToString());
        // The food value comes already coloured from GetKingdomActionFoodString, so passing false
        // turns off the default yellow wrapping.
        m_FoodLabel.text = GetTitleValueString(GLEnum.ButtonStringType.AllExploreFoodTotal
                                                , GetKingdomActionFoodString(m_ActionReqData.ActionReqFood, m_ActionReqData.StartTerritory.UIFoodCount, COUNT_MAX), false);
        m_TimeLabel.text = GetTitleValueString(GLEnum.ButtonStringType.AllExploreTime, StringUtil.GetBuildTimeString(GL.Inst.TimeMgr.GetTimeSpan(m_ActionReqData.ActionReqSeconds)));
        m_AttackLabel.text = GetTitleValueString(GLEnum.ButtonStringType.AllExploreAttackTotal, StringUtil.GetCountString(COUNT_MAX, m_ActionReqData.GetCorpsAttackPoint()));
        m_ArmorLabel.text = GetTitleValueString(GLEnum.ButtonStringType.AllExploreDefenceTotal, StringUtil.GetCountString(COUNT_MAX, m_ActionReqData.GetCorpsArmorPoint()));
        m_ConveyLabel.text = GetTitleValueString(GLEnum.ButtonStringType.AllExploreConveyTotal, StringUtil.GetCountString(COUNT_MAX, m_ActionReqData.GetCorpsConvoyPoint()));

        // Turns a probability into a percentage truncated to two decimals: 0.123456 gives
        // floor(1234.56)=1234 and then 12.34, while 0.5 gives 50, and the format drops trailing
        // zeros.
        string bigCrackValueStr = ((System.Math.Floor((m_ActionReqData.GetBigCrackProbability() * 10000)) / 100.0d).ToString("0.###"));
        m_BigCrackLabel.text = GetTitleValueString(GLEnum.ButtonStringType.AllExploreBigCrack, string.Format("{0}{1}", bigCrackValueStr, StringUtil.GetPercentSimbol()));
    }

    private string GetTitleValueString(GLEnum.ButtonStringType buttonType, string value)
    {
        return GetTitleValueString(buttonType, value, true);
    }

    /// <summary>
    /// Builds the localized title, a delimiter and the value, and wraps the value in NGUI yellow
    /// colour tags when isTextColor is true.
    /// </summary>
    private string GetTitleValueString(GLEnum.ButtonStringType buttonType, string value, bool isTextColor)
    {
        System.Text.StringBuilder returnStr = new System.Text.StringBuilder();

        returnStr.Append(GL.Inst.LocalStringMgr.GetButtonString(buttonType));
        returnStr.Append(StringUtil.GetDelimiterSimbol(true));

        if (isTextColor == true) { returnStr.Append(StringUtil.NGUIColorStartSimbol(CLConst.TEXT_YELLOW_COLOR)); }
        returnStr.Append(value);
        if (isTextColor == true) { returnStr.Append(StringUtil.NGUIColorEndSimbol()); }

        return returnStr.ToString();
    }

    /// <summary>
    /// Uses the lack colour when the required food exceeds the stock held, for example 500 required
    /// against 300 held, and yellow otherwise, including equal amounts. maxCount is passed to
    /// GetCountString together with the required amount.
    /// </summary>
    private string GetKingdomActionFoodString(long requiredCount, long foodCount, long maxCount)
    {
        System.Text.StringBuilder returnStr = new System.Text.StringBuilder();

        bool isLack = (requiredCount > foodCount);
        returnStr.Append(StringUtil.NGUIColorStartSimbol((isLack == true) ? CLConst.LACK_CONDITION_COLOR : CLConst.TEXT_YELLOW_COLOR));
        returnStr.Append(StringUtil.GetCountString(maxCount, requiredCount));
        returnStr.Append(StringUtil.NGUIColorEndSimbol());

        return returnStr.ToString();
    }

    /// <summary>
    /// Replaces m_ActionReqData with a new request from m_ContentsUI, marks every item selected and
    /// gives each item the new request. Without that hand-over, item clicks would register heroes
    /// in the discarded request. m_ExploreHeroHiredIDDict is not touched here.
    /// </summary>
    private void OnBackBtnClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        m_ActionReqData = m_ContentsUI.RegenerateActionReqData(true);

        foreach (var exploreItemUI in m_ExploreHeroItemUIListData)
        {
            exploreItemUI.SetSelect(true);
            exploreItemUI.m_ActionReqData = m_ActionReqData;
        }

        SetInfoUIData();
    }

    /// <summary>
    /// Switches the popup's contents to the commander page; the request data is not changed here.
    /// </summary>
    private void OnChangeBtnClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
        m_ContentsUI.SetContentsType(GLEnum.AllExplorePopupType.Commander);
    }

    /// <summary>
    /// Receives each item's membership after a click and mirrors it in m_ExploreHeroHiredIDDict. On
    /// select it stores the HiredID with the hero's first matching list index, skipping an existing
    /// key so Add cannot throw on a duplicate. A hero whose HiredID is not in the list is not
    /// added. On deselect it removes the key if present, and in every case the labels are redrawn.
    /// </summary>
    private void ExploreHeroClickCallBack(TerritoryHeroData herodata, bool isSelect)
    {
        if (isSelect == true)
        {
            if (m_ExploreHeroHiredIDDict.ContainsKey(herodata.HiredID) == false)
            {
                for (int i = 0, count = m_TerritoryHeroList.Count; i < count; ++i)
                {
                    if (herodata.HiredID == m_TerritoryHeroList[i].HiredID)
                    {
                        m_ExploreHeroHiredIDDict.Add(herodata.HiredID, i);
                        break;
                    }
                }
            }
        }
        else
        {
            if (m_ExploreHeroHiredIDDict.ContainsKey(herodata.HiredID) == true)
            {
                m_ExploreHeroHiredIDDict.Remove(herodata.HiredID);
            }
        }

        SetInfoUIData();
    }

    /// <summary>
    /// Checks run in order, and each failed check stops with an alert: first missing resources,
    /// then a total resource count above the corps convoy capacity. A full master-hero inventory
    /// only asks for confirmation, with AllExploreAction as the answer callback; otherwise the
    /// method proceeds as if confirmed.
    /// </summary>
    private void OnExploreBtnClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        if (m_ActionReqData.IsLackResources == true)
        {
            GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.CantActionLackResourcesTitle, GLEnum.MessageStringType.CantActionLackResourcesMessage);

            return;
        }

        if (m_ActionReqData.TotalResCount > m_ActionReqData.GetCorpsConvoyPoint())
        {
            GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.CantActionLackConvoyTitle, GLEnum.MessageStringType.CantActionLackConvoyMessage);

            return;
        }

        if (m_ActionReqData.MasterHero.IsInventoryFull == true)
        {
            GL.Inst.ShowConfirmPopup(GLEnum.MessageStringType.ItemWarningTitle, GLEnum.MessageStringType.ItemHeroInventoryFull, AllExploreAction);
        }
        else
        {
            AllExploreAction(true);
        }
    }

    /// <summary>
    /// ok is false when the confirmation is declined, and then nothing is sent. The loading popup
    /// stays up until the server reply is handled.
    /// </summary>
    private void AllExploreAction(bool ok)
    {
        if (ok == false) { return; }

        GL.Inst.ShowLoadingPopup();
        GL.Inst.HttpNetMgr.KingdomActionStart(m_ActionReqData, KingdomActionStartCallBack);
    }

    /// <summary>
    /// Acts only when GL.Inst.CheckNTCommonCBData passes, and hides the loading popup inside that
    /// branch. Code 0 plays an effect on the OK button and a sound chosen by action type and the
    /// commander's Sex, then closes the popup. Codes 11, 12, 20 and 99 show the matching alert and
    /// leave the popup open; any other code shows nothing.
    /// </summary>
    private void KingdomActionStartCallBack(CommonCBData cbData)
    {
        if (GL.Inst.CheckNTCommonCBData(cbData) == true)
        {
            GL.Inst.HideLoadingPopup();

            KingdomActionStartCBData kingdomActionStartCBData = cbData as KingdomActionStartCBData;

            switch (kingdomActionStartCBData.ActionResCode)
            {
                case 0:
                    GL.Inst.EffectMgr.ShowCommonEffect(GLEnum.CommmonPopupEffectType.HeroExplore, m_OKBtnObj);
                    GL.Inst.PlayKingdomActionSound(m_ActionReqData.ActionType, m_TerritoryHeroList[m_ExploreHeroCommanderIndex].Sex);
                    m_ContentsUI.ClosePopup();
                    break;
                case 11:
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.CantActionLackResourcesTitle, GLEnum.MessageStringType.CantActionLackResourcesMessage);
                    break;
                case 12:
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.CantActionLackConvoyTitle, GLEnum.MessageStringType.CantActionLackConvoyMessage);
                    break;
                case 20:
                case 99:
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.CantActionAbnormalDataTitle, GLEnum.MessageStringType.CantActionAbnormalDataMessage);
                    break;
            }
        }
    }

    /// <summary>
    /// One entry in the hero list. In Awake it loads a hero-with-unit widget under its ProfileUI
    /// child and fills it, so m_TerritoryHeroData and m_ActionReqData must be set before its object
    /// is activated. Its selection display comes from m_ActionReqData.IsCorpsHero unless SetSelect
    /// forces it.
    /// </summary>
    private class ExploreHeroItemUI : MonoBehaviour
    {
        public TerritoryHeroData m_TerritoryHeroData;
        public KingdomActionData.ReqData m_ActionReqData;
        public System.Action<TerritoryHeroData, bool> m_MaskClickCallBack;
        public bool m_IsSelect;

        private GameObject m_HeroUnitProfileParentObj;
        private GameObject m_HeroUnitProfileUIObj;

        private PopupCommonHeroWithUnitUI m_HeroWithUnitUI;
        
        void Awake()
        {
            FindGameObjects();
            SetUIData();
        }

        /// <summary>
        /// Re-reads this hero's membership from the request and redraws the widget.
        /// </summary>
        public void UpdateItemUIState()
        {
            m_HeroWithUnitUI.m_IsSelect = m_ActionReqData.IsCorpsHero(m_TerritoryHeroData);
            m_HeroWithUnitUI.UpdateUIData();
        }

        /// <summary>
        /// Forces the displayed state without touching the request; the null check covers calls
        /// made before Awake has created the widget.
        /// </summary>
        public void SetSelect(bool isSelect)
        {
            if (m_HeroWithUnitUI != null)
            {
                m_HeroWithUnitUI.m_IsSelect = isSelect;
                m_HeroWithUnitUI.UpdateUIData();
            }
        }
        
        void FindGameObjects()
        {
            m_HeroUnitProfileParentObj = transform.Find("ProfileUI").gameObject;
            m_HeroUnitProfileUIObj = GL.Inst.LoadCommonHeroWithUnitUI(m_HeroUnitProfileParentObj);
        }

        /// <summary>
        /// Uses the same deferred-Awake pattern as the outer class, filling fields while the widget
        /// object is inactive; the initial selection is read from the request.
        /// </summary>
        void SetUIData()
        {
            m_HeroUnitProfileUIObj.SetActive(false);
            m_HeroWithUnitUI = m_HeroUnitProfileUIObj.AddComponent<PopupCommonHeroWithUnitUI>();
            m_HeroWithUnitUI.m_TerritoryHeroData = m_TerritoryHeroData;
            m_HeroWithUnitUI.m_HeroLevel = m_TerritoryHeroData.Level;
            m_HeroWithUnitUI.m_UserNickName = m_ActionReqData.StartTerritory.UserInfoData.NickName;
            m_HeroWithUnitUI.m_MaskClickCallBack = OnBGClick;
            m_HeroWithUnitUI.m_IsSelect = m_ActionReqData.IsCorpsHero(m_TerritoryHeroData);
            m_HeroUnitProfileUIObj.SetActive(true);
        }

        /// <summary>
        /// Registers the clicked hero in the shared request and redraws. It then reports the
        /// membership read back from the request, not the widget's isSelect argument, so the outer
        /// class's dictionary matches the request.
        /// </summary>
        private void OnBGClick(TerritoryHeroData herodata, bool isSelect)
        {
            m_ActionReqData.RegisterCorpsHero(herodata);

            UpdateItemUIState();

            if (m_MaskClickCallBack != null)
            {
                m_MaskClickCallBack(herodata, m_ActionReqData.IsCorpsHero(herodata));
            }
        }
    }
}
