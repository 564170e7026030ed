/*
 * Shows the confirmation page of a kingdom action popup and starts the action on the server when
 * the player confirms. Awake finds the child widgets, attaches profile components, sizes the
 * layout to the UI camera width, fills the labels and builds a scrolling row of extra heroes and
 * arm units, all from m_ActionReqData. UpdateUI and the resource popup's close callback re-run the
 * label and list steps on the same objects. The OK button runs local checks first, then a chain of
 * bool-callback steps where each confirm popup's answer feeds the next step. The last step sends
 * the request, and the server's result code picks a success path or an alert.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("Project/Popup/KingdomActionPopup/KingdomActionResUI")]
public class KingdomActionResUI : MonoBehaviour
{
    /// <summary>
    /// Passed as the limit argument to the StringUtil count and resource formatters for corps and
    /// resource figures.
    /// </summary>
    const long COUNT_MAX = 999999999;
    /// <summary>
    /// The smaller limit, used only for the master hero's experience values.
    /// </summary>
    const long COUNT_MAX_HP = 99999;

    /// <summary>
    /// Parent contents controller. Back and lord buttons switch its page through it, and both
    /// closing paths go through its ClosePopup.
    /// </summary>
    public KingdomActionPopupContentsUI m_ContentsUI;
    /// <summary>
    /// Must be assigned before Awake runs, because FindGameObjects reads its depth to place the arm
    /// item scroll panel.
    /// </summary>
    public UIPanel m_PopupPanel;

    /// <summary>
    /// Request being confirmed, and also must be set before Awake. Its fields fill every label. It
    /// is passed to the resource and detail popups, and the settlement name and zeroed dispatch
    /// resources are written back into it before it is sent.
    /// </summary>
    public KingdomActionData.ReqData m_ActionReqData;

    GameObject m_HeroArmUnitUIObj;

    GameObject m_HeroProfileParentObj;
    GameObject m_HeroProfileUIObj;
    GameObject m_HeroProfileBGSpriteObj;

    GameObject m_HeroPropertiesUIObj;
    GameObject m_AttackCountLabelObj;
    GameObject m_ArmorCountLabelObj;
    GameObject m_ArmUnitCountLabelObj;
    GameObject m_ExpCountLabelObj;
    GameObject m_ExpProgressObj;

    GameObject m_HeroArmItemUIObj;
    GameObject m_HeroArmItemTitleLabelObj;
    GameObject m_HeroArmItemPanelObj;
    GameObject m_HeroArmItemPanelBGSpriteObj;
    GameObject m_HeroArmItemSrcObj;
    GameObject m_HeroArmItemBGSpriteObj;

    GameObject m_InfoUIObj;
    GameObject m_InfoBGSpriteObj;
    GameObject m_InfoTitleLabelObj;
    GameObject m_InfoTipBGSpriteObj;
    GameObject m_InfoTipLabelObj;
    GameObject m_InfoPropertiesBGSpriteObj;

    GameObject m_InfoPropertiesUIObj;
    GameObject m_ConvoyCountLabelObj;
    GameObject m_MovingCountLabelObj;
    GameObject m_FoodCountLabelObj;
    GameObject m_TimeCountLabelObj;
    GameObject m_LevelCountLabelObj;

    GameObject m_LandUIObj;
    GameObject m_StartLandProfileParentObj;
    GameObject m_StartLandProfileObj;
    GameObject m_TargetLandProfileParentObj;
    GameObject m_TargetLandProfileObj;
    GameObject m_StartLandAddrLabelObj;
    GameObject m_TargetLandAddrLabelObj;

    GameObject m_LordUIObj;
    GameObject m_LordProfileSpriteObj;
    GameObject m_LordProfileBGSpriteObj;
    GameObject m_LordProfileLabelObj;

    GameObject m_ButtonUIObj;
    GameObject m_BackBtnObj;

    GameObject m_ResBtnObj;
    GameObject m_ResBtnLabelObj;

    GameObject m_OKBtnObj;
    GameObject m_OKBtnLabelObj;

    GameObject m_DetailBtnObj;
    GameObject m_DetailBtnLabelObj;

    GameObject m_LordBtnObj;
    GameObject m_LordBtnLabelObj;

    UISprite m_HeroProfileBGSprite;

    UILabel m_AttackCountLabel;
    UILabel m_ArmorCountLabel;
    UILabel m_ArmUnitCountLabel;
    UILabel m_ExpCountLabel;
    UISlider m_ExpProgress;

    UILabel m_HeroArmItemTitleLabel;
    UIPanel m_HeroArmItemPanel;
    UISprite m_HeroArmItemPanelBGSprite;
    UIScrollView m_HeroArmItemDraggablePanel;
    BoxCollider m_HeroArmItemBGBoxCollider;

    UILabel m_StartLandAddrLabel;
    UILabel m_TargetLandAddrLabel;

    UISprite m_InfoBGSprite;
    UILabel m_InfoTitleLabel;
    UISprite m_InfoTipBGSprite;
    UILabel m_InfoTipLabel;
    UISprite m_InfoPropertiesBGSprite;
    UILabel m_ConvoyCountLabel;
    UILabel m_MovingCountLabel;
    UILabel m_FoodCountLabel;
    UILabel m_TimeCountLabel;
    UILabel m_LevelCountLabel;

    UISprite m_LordProfileSprite;
    UILabel m_LordProfileLabel;

    UILabel m_ResBtnLabel;
    UILabel m_OKBtnLabel;
    UILabel m_DetailBtnLabel;
    UILabel m_LordBtnLabel;

    /// <summary>
    /// Profile components are added at runtime in InitScripts, so they stay null until Awake has
    /// run.
    /// </summary>
    PopupCommonHeroProfileUI m_HeroProfileUI = null;
    PopupCommonLandWithLordProfileUI m_StartLandProfileUI = null;
    PopupCommonLandWithLordProfileUI m_TargetLandProfileUI = null;

    /// <summary>
    /// Clones made by SetHeroArmListItem. They are kept so the next rebuild can destroy them before
    /// creating new ones.
    /// </summary>
    List<GameObject> m_ItemObjList;

    /// <summary>
    /// The steps run in this order on purpose. References must exist before InitScripts, and
    /// DoStretch sets the clip region before SetHeroArmListItem calls ResetPosition on the scroll
    /// view.
    /// </summary>
    private void Awake()
    {
        // Created before anything else because SetHeroArmListItem walks this list to destroy old
        // items, even on the first build.
        m_ItemObjList = new List<GameObject>();

        FindGameObjects();
        InitScripts();
        DoStretch();
        SetUIData();
        SetHeroArmListItem();
    }

    /// <summary>
    /// Refreshes labels, button visibility and the item row without finding widgets again or adding
    /// components and button handlers a second time.
    /// </summary>
    public void UpdateUI()
    {
        SetUIData();
        SetHeroArmListItem();
    }

    /// <summary>
    /// Resolves every widget by its hierarchy path under this transform. If a path is renamed in
    /// the prefab, Find returns null and reading gameObject throws, so the paths must match the
    /// prefab exactly.
    /// </summary>
    void FindGameObjects()
    {
        m_HeroArmUnitUIObj = transform.Find("HeroArmUnitUI").gameObject;

        m_HeroProfileParentObj = m_HeroArmUnitUIObj.transform.Find("HeroProfileUI/ProfileUI").gameObject;
        // Loads a shared hero profile prefab under the given parent. InitScripts later adds the
        // profile component to the returned object.
        m_HeroProfileUIObj = GL.Inst.LoadCommonHeroProfileUI(m_HeroProfileParentObj);
        m_HeroProfileBGSpriteObj = m_HeroArmUnitUIObj.transform.Find("HeroProfileUI/BGSprite").gameObject;

        m_HeroPropertiesUIObj = m_HeroArmUnitUIObj.transform.Find("HeroProfileUI/PropertiesUI").gameObject;
        m_AttackCountLabelObj = m_HeroPropertiesUIObj.transform.Find("Attack/LabelOffset/CountLabel").gameObject;
        m_ArmorCountLabelObj = m_HeroPropertiesUIObj.transform.Find("Armor/LabelOffset/CountLabel").gameObject;
        m_ArmUnitCountLabelObj = m_HeroPropertiesUIObj.transform.Find("ArmUnit/LabelOffset/CountLabel").gameObject;
        m_ExpCountLabelObj = m_HeroPropertiesUIObj.transform.Find("Exp/LabelOffset/CountLabel").gameObject;
        m_ExpProgressObj = m_HeroPropertiesUIObj.transform.Find("Exp/ProgressBar").gameObject;

        m_HeroArmItemUIObj = m_HeroArmUnitUIObj.transform.Find("HeroArmItemUI").gameObject;
        m_HeroArmItemTitleLabelObj = m_HeroArmItemUIObj.transform.Find("ArmItemTitle/LabelOffset/TitleLabel").gameObject;
        m_HeroArmItemPanelObj = m_HeroArmItemUIObj.transform.Find("ArmItemPanel").gameObject;
        m_HeroArmItemPanelBGSpriteObj = m_HeroArmItemUIObj.transform.Find("ArmItemPanelBGSprite").gameObject;
        // Template item that sits inside the scroll panel. Every hero and arm unit entry is a
        // clone of it, and its BG sprite's scale and collider give the size of one slot.
        m_HeroArmItemSrcObj = m_HeroArmItemPanelObj.transform.Find("HeroArmItemUI").gameObject;
        m_HeroArmItemBGSpriteObj = m_HeroArmItemSrcObj.transform.Find("BGSprite").gameObject;


        m_InfoUIObj = transform.Find("InfoUI").gameObject;
        m_InfoBGSpriteObj = m_InfoUIObj.transform.Find("BGSprite").gameObject;


        m_InfoTitleLabelObj = m_InfoUIObj.transform.Find("Title/LabelOffset/TitleLabel").gameObject;
        m_InfoTipBGSpriteObj = m_InfoUIObj.transform.Find("TipUI/BGSprite").gameObject;
        m_InfoTipLabelObj = m_InfoUIObj.transform.Find("TipUI/LabelOffset/TipLabel").gameObject;
        m_InfoPropertiesBGSpriteObj = m_InfoUIObj.transform.Find("PropertiesUI/PropertiesBGSprite").gameObject;

        m_InfoPropertiesUIObj = m_InfoUIObj.transform.Find("PropertiesUI").gameObject;
        m_ConvoyCountLabelObj = m_InfoPropertiesUIObj.transform.Find("Convoy/LabelOffset/CountLabel").gameObject;
        m_MovingCountLabelObj = m_InfoPropertiesUIObj.transform.Find("Moving/LabelOffset/CountLabel").gameObject;
        m_FoodCountLabelObj = m_InfoPropertiesUIObj.transform.Find("Food/LabelOffset/CountLabel").gameObject;
        m_TimeCountLabelObj = m_InfoPropertiesUIObj.transform.Find("Time/LabelOffset/TimeLabel").gameObject;
        m_LevelCountLabelObj = m_InfoPropertiesUIObj.transform.Find("Level/LabelOffset/LevelLabel").gameObject;

        m_LandUIObj = m_InfoUIObj.transform.Find("LandUI").gameObject;
        m_StartLandProfileParentObj = m_LandUIObj.transform.Find("StartLandProfile").gameObject;
        // Start and target land cards come from the same loader, each with its own parent.
        m_StartLandProfileObj = GL.Inst.LoadCommonLandWithLoadProfileUI(m_StartLandProfileParentObj);
        m_TargetLandProfileParentObj = m_LandUIObj.transform.Find("TargetLandProfile").gameObject;
        m_TargetLandProfileObj = GL.Inst.LoadCommonLandWithLoadProfileUI(m_TargetLandProfileParentObj);
        m_StartLandAddrLabelObj = m_LandUIObj.transform.Find("AddrLabel").gameObject;
        m_TargetLandAddrLabelObj = m_LandUIObj.transform.Find("TGAddrLabel").gameObject;

        // Lord section sits inside the properties area. SetUIData decides whether it is visible.
        m_LordUIObj = m_InfoUIObj.transform.Find("PropertiesUI/LordUI").gameObject;
        m_LordProfileLabelObj = m_LordUIObj.transform.Find("LordLabel").gameObject;
        m_LordProfileSpriteObj = m_LordUIObj.transform.Find("ProfileSprite").gameObject;
        m_LordProfileBGSpriteObj = m_LordUIObj.transform.Find("ProfileBGSprite").gameObject;

        m_ButtonUIObj = transform.Find("ButtonUI").gameObject;
        m_BackBtnObj = m_ButtonUIObj.transform.Find("BackBtn").gameObject;
        m_ResBtnObj = m_ButtonUIObj.transform.Find("ResBtn").gameObject;
        m_ResBtnLabelObj = m_ButtonUIObj.transform.Find("ResBtn/LabelOffset/BtnLabel").gameObject;

        m_OKBtnObj = m_ButtonUIObj.transform.Find("OkBtn").gameObject;
        m_OKBtnLabelObj = m_ButtonUIObj.transform.Find("OkBtn/LabelOffset/BtnLabel").gameObject;

        m_DetailBtnObj = m_ButtonUIObj.transform.Find("DetailBtn").gameObject;
        m_DetailBtnLabelObj = m_ButtonUIObj.transform.Find("DetailBtn/LabelOffset/BtnLabel").gameObject;

        m_LordBtnObj = m_ButtonUIObj.transform.Find("LordBtn").gameObject;
        m_LordBtnLabelObj = m_LordBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;

        //--------------------------------------------------------------> 

        m_HeroProfileBGSprite = m_HeroProfileBGSpriteObj.GetComponent<UISprite>();

        m_AttackCountLabel = m_AttackCountLabelObj.GetComponent<UILabel>();
        m_ArmorCountLabel = m_ArmorCountLabelObj.GetComponent<UILabel>();
        m_ArmUnitCountLabel = m_ArmUnitCountLabelObj.GetComponent<UILabel>();
        m_ExpCountLabel = m_ExpCountLabelObj.GetComponent<UILabel>();
        m_ExpProgress = m_ExpProgressObj.GetComponent<UISlider>();

        m_HeroArmItemTitleLabel = m_HeroArmItemTitleLabelObj.GetComponent<UILabel>();
        m_HeroArmItemPanel = m_HeroArmItemPanelObj.GetComponent<UIPanel>();
        m_HeroArmItemPanelBGSprite = m_HeroArmItemPanelBGSpriteObj.GetComponent<UISprite>();
        m_HeroArmItemDraggablePanel = m_HeroArmItemPanelObj.GetComponent<UIScrollView>();
        m_HeroArmItemBGBoxCollider = m_HeroArmItemBGSpriteObj.GetComponent<BoxCollider>();

        m_StartLandAddrLabel = m_StartLandAddrLabelObj.GetComponent<UILabel>();
        m_TargetLandAddrLabel = m_TargetLandAddrLabelObj.GetComponent<UILabel>();

        m_InfoBGSprite = m_InfoBGSpriteObj.GetComponent<UISprite>();

        m_InfoTitleLabel = m_InfoTitleLabelObj.GetComponent<UILabel>();
        m_InfoTipBGSprite = m_InfoTipBGSpriteObj.GetComponent<UISprite>();
        m_InfoTipLabel = m_InfoTipLabelObj.GetComponent<UILabel>();
        m_InfoPropertiesBGSprite = m_InfoPropertiesBGSpriteObj.GetComponent<UISprite>();

        m_ConvoyCountLabel = m_ConvoyCountLabelObj.GetComponent<UILabel>();
        m_MovingCountLabel = m_MovingCountLabelObj.GetComponent<UILabel>();
        m_FoodCountLabel = m_FoodCountLabelObj.GetComponent<UILabel>();
        m_TimeCountLabel = m_TimeCountLabelObj.GetComponent<UILabel>();
        m_LevelCountLabel = m_LevelCountLabelObj.GetComponent<UILabel>();

        m_LordProfileLabel = m_LordProfileLabelObj.GetComponent<UILabel>();
        m_LordProfileSprite = m_LordProfileSpriteObj.GetComponent<UISprite>();

        m_ResBtnLabel = m_ResBtnLabelObj.GetComponent<UILabel>();
        m_OKBtnLabel = m_OKBtnLabelObj.GetComponent<UILabel>();
        m_DetailBtnLabel = m_DetailBtnLabelObj.GetComponent<UILabel>();
        m_LordBtnLabel = m_LordBtnLabelObj.GetComponent<UILabel>();

        //--------------------------------------------------------------> 

        m_HeroArmItemPanel.depth = m_PopupPanel.depth + 1;

        // Template stays hidden so only the clones show.
        m_HeroArmItemSrcObj.SetActive(false);

        // Lord section and button start hidden. SetUIData shows them only for shrine attacks or
        // settlements led by the corps master.
        m_LordUIObj.SetActive(false);
        m_LordBtnObj.SetActive(false);
    }

    /// <summary>
    /// Adds the profile components and wires the buttons. It runs once from Awake only, so calling
    /// it again would add duplicate components.
    /// </summary>
    void InitScripts()
    {
        // Deactivating before AddComponent delays the added component's Awake until
        // SetActive(true). Its fields are then already filled when it first runs.
        m_HeroProfileUIObj.SetActive(false);
        m_HeroProfileUI = m_HeroProfileUIObj.AddComponent<PopupCommonHeroProfileUI>();
        m_HeroProfileUI.m_TerritoryData = m_ActionReqData.StartTerritory;
        m_HeroProfileUI.m_HeroUnitData = m_ActionReqData.MasterHero;
        m_HeroProfileUI.m_HeroLevel = m_ActionReqData.MasterHero.Level;
        m_HeroProfileUI.m_UserNickName = m_ActionReqData.StartTerritory.UserInfoData.NickName;
        // Clicking the master hero's portrait opens that hero's profile popup through the
        // component's own method.
        m_HeroProfileUI.m_ProfileClickCallBack = m_HeroProfileUI.ShowProfilePopup;
        m_HeroProfileUIObj.SetActive(true);

        m_StartLandProfileObj.SetActive(false);
        m_StartLandProfileUI = m_StartLandProfileObj.AddComponent<PopupCommonLandWithLordProfileUI>();
        // Start land comes from the user's own land records, looked up by the start territory's
        // ID. The target land comes straight from the request.
        KingdomData.LandData landData = DM.Inst.UserInfoData.GetUserTerrKLandData(m_ActionReqData.StartTerritory.TerritoryID);
        m_StartLandProfileUI.m_LandData = landData;
        m_StartLandProfileUI.m_HeroUnitData = m_ActionReqData.StartTerritory.GetLordHero();
        m_StartLandProfileUI.m_UserNickName = DM.Inst.UserInfoData.NickName;
        m_StartLandProfileObj.SetActive(true);
        m_StartLandAddrLabel.text = landData.AddrString;

        m_TargetLandProfileObj.SetActive(false);
        m_TargetLandProfileUI = m_TargetLandProfileObj.AddComponent<PopupCommonLandWithLordProfileUI>();
        m_TargetLandProfileUI.m_LandData = m_ActionReqData.TargetLandData;
        m_TargetLandProfileUI.m_HeroUnitData = m_ActionReqData.TargetLandData.LordHeroData;
        m_TargetLandProfileUI.m_UserNickName = m_ActionReqData.TargetLandData.UserNickName;
        m_TargetLandProfileObj.SetActive(true);
        m_TargetLandAddrLabel.text = m_ActionReqData.TargetLandData.AddrString;

        // Each button is routed by method name to a handler on this object. The lord sprite, its
        // BG and the lord button all lead to OnLordBtnClick.
        GL.Inst.InstallButtonMsg(m_BackBtnObj, gameObject, "OnBackBtnClick");
        GL.Inst.InstallButtonMsg(m_ResBtnObj, gameObject, "OnResBtnClick");
        GL.Inst.InstallButtonMsg(m_OKBtnObj, gameObject, "OnOkBtnClick");
        GL.Inst.InstallButtonMsg(m_DetailBtnObj, gameObject, "OnDetailBtnClick");
        GL.Inst.InstallButtonMsg(m_LordProfileSpriteObj, gameObject, "OnLordBtnClick");
        GL.Inst.InstallButtonMsg(m_LordProfileBGSpriteObj, gameObject, "OnLordBtnClick");
        GL.Inst.InstallButtonMsg(m_LordBtnObj, gameObject, "OnLordBtnClick");
    }

    /// <summary>
    /// Stretches widths and positions to the UI camera width. For a width of 1280, the clip region
    /// is 840 wide and centred at x 420, the button group sits at x 1265, and the BG widgets become
    /// 1250, 840, 1250, 1080, 1000 and 660 wide.
    /// </summary>
    void DoStretch()
    {
        // Screen width is read once here and reused. Some lines below read UICameraScreenSize.x
        // again, which gives the same value.
        float popupWidth = GL.Inst.UICameraScreenSize.x;
        Vector4 clipRegion = m_HeroArmItemPanel.baseClipRegion;
        // Clip width leaves 440 units for the fixed hero profile area to the left of the list.
        clipRegion.z = GL.Inst.UICameraScreenSize.x - 440.0f;
        // Centring the clip at half its width keeps its left edge at local x 0, which is where the
        // first item is placed.
        clipRegion.x = clipRegion.z / 2.0f;
        m_HeroArmItemPanel.baseClipRegion = clipRegion;

        // Only x changes, so the button group stays at its prefab height and depth and is anchored
        // 15 units from the right edge.
        Vector3 offset = m_ButtonUIObj.transform.localPosition;
        offset.x = popupWidth - 15.0f;
        m_ButtonUIObj.transform.localPosition = offset;

        GL.Inst.StretchUIWidget(m_HeroProfileBGSprite, GL.Inst.UICameraScreenSize.x - 30.0f);
        GL.Inst.StretchUIWidget(m_HeroArmItemPanelBGSprite, GL.Inst.UICameraScreenSize.x - 440.0f);
        GL.Inst.StretchUIWidget(m_InfoBGSprite, popupWidth - 30.0f);
        GL.Inst.StretchUIWidget(m_InfoTipBGSprite, popupWidth - 200.0f);
        GL.Inst.StretchUIWidget(m_InfoTipLabel, popupWidth - 280.0f);
        GL.Inst.StretchUIWidget(m_InfoPropertiesBGSprite, popupWidth - 620.0f);
    }

    /// <summary>
    /// Recomputes every text and the lord section from m_ActionReqData. It also runs when the
    /// resource popup closes, so all visibility flags are reset at the top of the lord part rather
    /// than relying on earlier state.
    /// </summary>
    void SetUIData()
    {
        m_HeroArmItemTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroArmUnit);
        m_InfoTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.KingdomActionInfoCorps);
        m_ResBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.KingdomActionResource);
        m_OKBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.OK);
        m_DetailBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.KingdomActionUnitDetail);
        m_LordBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ActionLordBtn);

        m_InfoTipLabel.text = GL.Inst.LocalStringMgr.GetPopupTipString(GLEnum.PopupType.KingdomActionPopup, 1);

        // Convoy label combines the resources being carried (TotalResCount) with the corps' convoy
        // capacity. OnOkBtnClick blocks the action when the first exceeds the second.
        m_ConvoyCountLabel.text = StringUtil.GetKingdomActionConvoyString(m_ActionReqData.TotalResCount, m_ActionReqData.GetCorpsConvoyPoint(), COUNT_MAX);
        m_MovingCountLabel.text = StringUtil.GetCountString(COUNT_MAX, m_ActionReqData.GetCorpsMovingPoint());
        // Food label pairs the food this action needs with the start territory's food count.
        m_FoodCountLabel.text = StringUtil.GetKingdomActionFoodString(m_ActionReqData.ActionReqFood, m_ActionReqData.StartTerritory.UIFoodCount, COUNT_MAX);
        // ActionReqSeconds is turned into a TimeSpan and then into the build time text format.
        m_TimeCountLabel.text = StringUtil.GetBuildTimeString(GL.Inst.TimeMgr.GetTimeSpan(m_ActionReqData.ActionReqSeconds));
        m_LevelCountLabel.text = GL.Inst.LocalStringMgr.GetTitleValueString(GLEnum.ButtonStringType.CorpsAvgLevel, m_ActionReqData.HeroAvgLevel.ToString());

        m_AttackCountLabel.text = StringUtil.GetCountString(COUNT_MAX, m_ActionReqData.GetCorpsAttackPoint());
        m_ArmorCountLabel.text = StringUtil.GetCountString(COUNT_MAX, m_ActionReqData.GetCorpsArmorPoint());
        m_ArmUnitCountLabel.text = StringUtil.GetCountString(COUNT_MAX, m_ActionReqData.GetCorpsUnitCount());

        m_LordProfileLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ActionLord);

        // Experience shows as "current/max" with the smaller limit, and the progress bar gets
        // their ratio. For 300 of 1200 the bar value is 0.25.
        long masterHeroExpPoint = m_ActionReqData.MasterHero.ExpPoint;
        long masterHeroExpPointMax = m_ActionReqData.MasterHero.ExpPointMax;
        m_ExpCountLabel.text = string.Format("{0}/{1}", StringUtil.GetCountString(COUNT_MAX_HP, masterHeroExpPoint), StringUtil.GetCountString(COUNT_MAX_HP, masterHeroExpPointMax));
        // Double division keeps precision for long values before narrowing to the float the slider
        // needs.
        m_ExpProgress.value = (float)((double)masterHeroExpPoint / (double)masterHeroExpPointMax);

        // Default state is no lord UI, no lord button and OK visible. The branch below overrides
        // it.
        m_LordUIObj.SetActive(false);
        m_LordBtnObj.SetActive(false);
        m_OKBtnObj.SetActive(true);
        // Lord choice only applies to attacks on a shrine and to settlements.
        if ((m_ActionReqData.ActionType == GLEnum.KingdomActionType.Attack && m_ActionReqData.TargetLandData.LandType == GLEnum.KingdomLandType.Shrine) || m_ActionReqData.ActionType == GLEnum.KingdomActionType.Settlement)
        {
            // Only when the master hero is the corps master does the lord section appear.
            // Otherwise the defaults above stay in place.
            if (m_ActionReqData.StartTerritory.IsHeroCorpsMaster(m_ActionReqData.MasterHero.HiredID) == true)
            {
                // Portrait stays hidden unless a lord hero is found below.
                m_LordProfileSpriteObj.SetActive(false);

                // A lord ID of -1 means none is chosen yet. The lord button replaces OK so the
                // player must pick a lord before confirming.
                if (m_ActionReqData.LordHeroHiredID == -1)
                {
                    m_LordBtnObj.SetActive(true);
                    m_OKBtnObj.SetActive(false);
                }
                else
                {
                    // If the ID no longer matches a hero in the start territory, lookup returns
                    // null and the portrait stays hidden while the section still shows.
                    TerritoryHeroData lordHeroData = m_ActionReqData.StartTerritory.GetHeroData(m_ActionReqData.LordHeroHiredID);
                    if (lordHeroData != null)
                    {
                        UIAtlas lordAultas = GL.Inst.LoadResMgrHeroProfileAtlas(lordHeroData.ProfileSpriteName);
                        m_LordProfileSprite.atlas = lordAultas;
                        m_LordProfileSprite.spriteName = lordHeroData.ProfileSpriteName;
                        m_LordProfileSpriteObj.SetActive(true);
                    }
                }

                // Section is shown whether or not a portrait was found.
                m_LordUIObj.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Rebuilds the row: extra heroes first, then arm units, each in a slot one background width
    /// apart. Old clones are destroyed first so repeated calls do not stack items.
    /// </summary>
    void SetHeroArmListItem()
    {
        // Destroy is deferred to the end of the frame, so old items linger until then. The list is
        // cleared at once, though.
        foreach (GameObject armItemObj in m_ItemObjList)
        {
            UnityEngine.Object.Destroy(armItemObj);
        }
        m_ItemObjList.Clear();

        List<ArmUnitData> armUnitList = m_ActionReqData.GetArmUnitList();

        GameObject armItemObj1 = null;
        Vector3 offset = Vector3.zero;
        MilitaryArmUnitItemUI armUnitItemUI = null;

        // Slot size is the template BG's local scale times its collider size, so it follows the
        // prefab. With scale 1 and a 200 by 160 collider, a slot is 200 by 160.
        float bgWidth = m_HeroArmItemBGSpriteObj.transform.localScale.x * m_HeroArmItemBGBoxCollider.size.x;
        float bgHeight = m_HeroArmItemBGSpriteObj.transform.localScale.y * m_HeroArmItemBGBoxCollider.size.y;

        // Items are placed by their centre. Half a width in x and half a height plus 5 down in y
        // puts the first slot's edge at the clip origin: 100 and -85 for the 200 by 160 example.
        float startPosX = bgWidth / 2.0f;
        float startPosY = -bgHeight / 2.0f - 5.0f;

        // HeroList[0] is the master hero, already shown in the main profile, so only the others
        // get list slots. With three heroes, two slots are made, for HeroList[1] and HeroList[2].
        int heroCount = m_ActionReqData.HeroCount - 1;

        GameObject parentObj = null;
        GameObject heroProfileOjb1 = null;
        PopupCommonHeroProfileUI heroProfileUI = null;

        for(int i =0, count = heroCount; i < count; ++i)
        {
            // Cloned under the template's parent so it lives inside the scroll panel and is
            // clipped by it.
            armItemObj1 = UnityEngine.Object.Instantiate(m_HeroArmItemSrcObj);
            armItemObj1.transform.parent = m_HeroArmItemSrcObj.transform.parent;
            // Kept inactive until the profile component is added and filled, as InitScripts does
            // for the main profile.
            armItemObj1.SetActive(false);

            offset = Vector3.zero;
            // With a 200 wide slot, hero i sits at x 100, 300, 500 and so on.
            offset.x = startPosX + bgWidth * (i);
            offset.y = startPosY;
            armItemObj1.transform.localPosition = offset;

            // Each clone's own ProfileUI child receives a freshly loaded profile prefab.
            parentObj = armItemObj1.transform.Find("ProfileUI").gameObject;
            heroProfileOjb1 = GL.Inst.LoadCommonHeroProfileUI(parentObj);
            heroProfileUI = heroProfileOjb1.AddComponent<PopupCommonHeroProfileUI>();
            heroProfileUI.m_TerritoryData = m_ActionReqData.StartTerritory;
            // Offset by one because index 0 is the master hero.
            heroProfileUI.m_HeroUnitData = m_ActionReqData.HeroList[i + 1];
            heroProfileUI.m_HeroLevel = m_ActionReqData.HeroList[i + 1].Level;
            heroProfileUI.m_UserNickName = m_ActionReqData.StartTerritory.UserInfoData.NickName;
            heroProfileUI.m_ProfileClickCallBack = heroProfileUI.ShowProfilePopup;

            armItemObj1.SetActive(true);

            m_ItemObjList.Add(armItemObj1);
        }

        // Arm units continue the row after the heroes. With two extra heroes, unit 0 takes slot 2,
        // at x 500 for 200 wide slots.
        for (int i = 0, count = armUnitList.Count; i < count; ++i)
        {
            armItemObj1 = UnityEngine.Object.Instantiate(m_HeroArmItemSrcObj);
            armItemObj1.transform.parent = m_HeroArmItemSrcObj.transform.parent;
            // Unlike hero slots, this clone is active before the component is added, so the
            // component's Awake runs before the fields below are set.
            armItemObj1.SetActive(true);

            offset = Vector3.zero;
            offset.x = startPosX + bgWidth * (i + heroCount);
            offset.y = startPosY;
            armItemObj1.transform.localPosition = offset;

            armUnitItemUI = armItemObj1.AddComponent<MilitaryArmUnitItemUI>();
            armUnitItemUI.m_TerritoryData = m_ActionReqData.StartTerritory;
            armUnitItemUI.m_ArmUnitData = armUnitList[i];
            armUnitItemUI.m_ArmCorpsData = m_ActionReqData;
            // Null callback means clicking an arm unit here does nothing extra.
            armUnitItemUI.m_ArmUnitProfileClickCallBack = null;

            m_ItemObjList.Add(armItemObj1);
        }


        // Scrolls the panel back to its start so a rebuilt list is shown from the first item.
        m_HeroArmItemDraggablePanel.ResetPosition();
    }

    /// <summary>
    /// Tells the player the settlement cooldown is still running and shows the remaining time. The
    /// callback runs when the alert closes; OnOkBtnClick passes the reset offer, the server-result
    /// path passes null.
    /// </summary>
    void ShowSettleActionIntervalAlert(Action<bool> callBack)
    {
        string titleString = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.CantActionSettlementIntervalTitle);
        string messageFormat = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.CantActionSettlementIntervalMessage);
        // Remaining seconds are read at the moment the alert opens.
        string messageString = string.Format(messageFormat, StringUtil.GetBuildTimeString(GL.Inst.TimeMgr.GetTimeSpan(m_ActionReqData.StartTerritory.UserInfoData.SettlementActionRemainingSeconds)));
        GL.Inst.ShowAlertPopup(titleString, messageString, callBack);
    }

    /// <summary>
    /// Offers to clear the settlement cooldown for diamonds. Accepting goes to
    /// SettleActionResetConfirmCallBack.
    /// </summary>
    void ShowSettleActionResetConfirm(bool ok)
    {
        string titleString = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.SettlementIntervalResetConfirmTitle);
        string messageFormat = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.SettlementIntervalResetConfirmMessage);

        long remainingSeconds = m_ActionReqData.StartTerritory.UserInfoData.SettlementActionRemainingSeconds;
        // Diamond cost is derived from the remaining seconds by the user data, so it reflects the
        // time at the moment the popup opens.
        long diaCount = m_ActionReqData.StartTerritory.UserInfoData.GetSettleDiaCount(remainingSeconds);

        string messageString = string.Format(messageFormat, StringUtil.GetBuildTimeString(GL.Inst.TimeMgr.GetTimeSpan(remainingSeconds)), diaCount);

        GL.Inst.ShowConfirmPopup(titleString, messageString, SettleActionResetConfirmCallBack);
    }

    /// <summary>
    /// Shared alert for attacking a target that has a dispatch, or dispatching to one under attack.
    /// Closing it closes the popup and refreshes the target kingdom.
    /// </summary>
    void ShowAttackDispatchAlert()
    {
        GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.CantActionAttackDispatchTitle, GLEnum.MessageStringType.CantActionAttackDispatchMessage, ActionStartResultCallBack);
    }

    /// <summary>
    /// Same pattern as the settlement version, but uses the shrine cooldown.
    /// </summary>
    void ShowShrineActionIntervalAlert(Action<bool> callBack)
    {
        string titleString = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.CantActionShrineIntervalTitle);
        string messageFormat = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.CantActionShrineIntervalMessage);
        string messageString = string.Format(messageFormat, StringUtil.GetBuildTimeString(GL.Inst.TimeMgr.GetTimeSpan(m_ActionReqData.StartTerritory.UserInfoData.ShrineActionRemainingSeconds)));
        GL.Inst.ShowAlertPopup(titleString, messageString, callBack);
    }

    /// <summary>
    /// Shrine reset offer. Its price comes from GetETCDiaCount rather than the settlement pricing.
    /// </summary>
    void ShowShrineActionResetConfirm(bool ok)
    {
        string titleString = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.ShrineIntervalResetConfirmTitle);
        string messageFormat = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.ShrineIntervalResetConfirmMessage);

        long remainingSeconds = m_ActionReqData.StartTerritory.UserInfoData.ShrineActionRemainingSeconds;
        long diaCount = m_ActionReqData.StartTerritory.UserInfoData.GetETCDiaCount(remainingSeconds);

        string messageString = string.Format(messageFormat, StringUtil.GetBuildTimeString(GL.Inst.TimeMgr.GetTimeSpan(remainingSeconds)), diaCount);

        GL.Inst.ShowConfirmPopup(titleString, messageString, ShrineActionResetConfirmCallBack);
    }

    /// <summary>
    /// Goes back to the corps page of the same popup.
    /// </summary>
    private void OnBackBtnClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
        // Switches the content page; this component is not closed or destroyed here.
        m_ContentsUI.SetContentsType(GLEnum.KingdomActionPopupType.Corps);
    }

    /// <summary>
    /// Opens the lord selection page. The lord sprite, its BG and the lord button all reach here.
    /// </summary>
    private void OnLordBtnClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
        m_ContentsUI.SetContentsType(GLEnum.KingdomActionPopupType.Lord);
    }

    /// <summary>
    /// Carrying resources is not allowed for dispatch. Other actions open the resource popup on the
    /// same request object.
    /// </summary>
    private void OnResBtnClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
        if (m_ActionReqData.ActionType == GLEnum.KingdomActionType.Dispatch)
        {
            GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.CantActionDispatchResTitle, GLEnum.MessageStringType.CantActionDispatchResMessage);
        }
        else
        {
            KingdomActionResPopup resPopup = GL.Inst.PopupMgr.ShowPopup<KingdomActionResPopup>();
            resPopup.ActionReqData = m_ActionReqData;
            // Resource changes are made directly on the shared request, so refreshing the labels
            // when that popup closes is enough. The item row is not rebuilt.
            resPopup.DestroyCallBack = SetUIData;
        }
    }

    /// <summary>
    /// Local checks run in a fixed order, and the first one that fails shows its popup and stops.
    /// If all pass, CheckHasAlreadyAction starts the confirm chain. The server repeats many of
    /// these checks and reports them through result codes.
    /// </summary>
    private void OnOkBtnClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
        UserInfoData userInfoData = m_ActionReqData.StartTerritory.UserInfoData;

        // Attack is refused if the start territory has a hero dispatched to that target, or a
        // dispatch action already heads there.
        if (m_ActionReqData.ActionType == GLEnum.KingdomActionType.Attack)
        {
            if (m_ActionReqData.StartTerritory.HasDispatchingHero(m_ActionReqData.TargetLandData.TerritoryID) == true
                || userInfoData.KingdomActionData.HasDispatchingAction(m_ActionReqData.TargetLandData.TerritoryID) == true)
            {
                ShowAttackDispatchAlert();
                return;
            }

        }

        // Dispatch is refused if an attack on that target is already under way.
        if (m_ActionReqData.ActionType == GLEnum.KingdomActionType.Dispatch)
        {
            if (userInfoData.KingdomActionData.HasAttackingAction(m_ActionReqData.TargetLandData.TerritoryID) == true)
            {
                ShowAttackDispatchAlert();
                return;
            }
        }

        if (m_ActionReqData.ActionType == GLEnum.KingdomActionType.Attack)
        {
            // Attacking a resource village is refused once the user holds the maximum. With 3 held
            // and a maximum of 3, the check fails.
            if (m_ActionReqData.TargetLandData.IsResourceVil == true)
            {
                int userResourceVilCount = userInfoData.GetUserTerrKLandResourceVilCount();
                int userResourceVilMaxCount = m_ActionReqData.StartTerritory.ResourceVilMaxCount;
                if (userResourceVilCount >= userResourceVilMaxCount)
                {
                    GL.Inst.ShowTechLackAlertPopup(GLEnum.MessageStringType.CantActionResVilCountTitle, GLEnum.MessageStringType.CantActionResVilCountMessage, GLEnum.BuffEffectType.ResourceVilMaxCount, ActionStartResultCallBack);
                    return;
                }
            }
        }

        // Shrine attacks wait for a full cooldown (progress 1.0). The alert chains into the
        // diamond reset offer, and after a reset the player presses OK again.
        if ((m_ActionReqData.ActionType == GLEnum.KingdomActionType.Attack) && m_ActionReqData.TargetLandData.IsShrine)
        {
            if (userInfoData.ShrineActionProgressValue < 1.0f)
            {
                ShowShrineActionIntervalAlert(ShowShrineActionResetConfirm);
                return;
            }
        }

        // Settlement checks: no settling from a shrine, a count limit, the kingdom address rule
        // and the cooldown.
        if (m_ActionReqData.ActionType == GLEnum.KingdomActionType.Settlement)
        {
            if (m_ActionReqData.StartTerritory.IsShrine == true)
            {
                GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.CantActionSettleShrineTitle, GLEnum.MessageStringType.CantActionSettleShrineMessage, ActionStartResultCallBack);
                return;
            }

            // With 4 territories, the count is 3. If the maximum is 3, settlement is blocked.
            int territoryCount = userInfoData.GetUserTerrKLandCount(GLEnum.KingdomLandType.Territory) - 1;//입식할 영지는 포함시키지 않는다.
            int settlementMaxCount = m_ActionReqData.StartTerritory.SettlementMaxCount;
            if(territoryCount >= settlementMaxCount)
            {
                GL.Inst.ShowTechLackAlertPopup(GLEnum.MessageStringType.CantActionSettleCountTitle, GLEnum.MessageStringType.CantActionSettleCountMessage, GLEnum.BuffEffectType.SettlementMaxCount, ActionStartResultCallBack);
                return;
            }

            // Settlement is refused when the target kingdom's address is greater than the start
            // kingdom's.
            long myKingAddr = (long)m_ActionReqData.StartTerritory.KingdomAddress;
            long targetKingAddr = (long)m_ActionReqData.TargetLandData.Kingdom.KingdomAddress;
            if(targetKingAddr > myKingAddr)
            {
                GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.CantActionSettleStrongTitle, GLEnum.MessageStringType.CantActionSettleStrongMessage, ActionStartResultCallBack);
                return;
            }

            if (userInfoData.SettlementActionProgressValue < 1.0f)
            {
                ShowSettleActionIntervalAlert(ShowSettleActionResetConfirm);
                return;
            }
        }

        // Flag set on the request for resources the player cannot cover. It blocks every action
        // type.
        if (m_ActionReqData.IsLackResources == true)
        {
            GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.CantActionLackResourcesTitle, GLEnum.MessageStringType.CantActionLackResourcesMessage);
            return;
        }

        // Carried total must fit the corps' convoy capacity. For example, 12000 of resources
        // against 10000 of capacity is refused.
        if (m_ActionReqData.TotalResCount > m_ActionReqData.GetCorpsConvoyPoint())
        {
            GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.CantActionLackConvoyTitle, GLEnum.MessageStringType.CantActionLackConvoyMessage);
            return;
        }

        // Convoy that carries nothing beyond the food it needs asks for confirmation. With a total
        // of 500 and food of 500, the difference is 0. Accepting continues the same chain.
        if (m_ActionReqData.ActionType == GLEnum.KingdomActionType.Convoy && m_ActionReqData.TotalResCount-m_ActionReqData.ActionReqFood == 0 )
        {
            GL.Inst.ShowConfirmPopup(GLEnum.MessageStringType.ConvoyEmptyTitle, GLEnum.MessageStringType.ConvoyEmptyMessage, (bool isOK) => { if (isOK) { CheckHasAlreadyAction(); }; });
            return;
        }

        CheckHasAlreadyAction();
    }

    /// <summary>
    /// Start of the confirm chain. Each following step takes the previous confirm's answer, stops
    /// on false, and either asks its own question with the next step as callback or calls the next
    /// step with true.
    /// </summary>
    private void CheckHasAlreadyAction()
    {
        // Warns when a matching moving action already exists. Confirming goes on to the attack
        // penalty step.
        if (m_ActionReqData.StartTerritory.UserInfoData.KingdomActionData.HasAlreadyMovingAction(m_ActionReqData))
        {
            GL.Inst.ShowConfirmPopup(GLEnum.MessageStringType.ActionAlreadyConfirmTitle, GLEnum.MessageStringType.ActionAlreadyConfirmMessage, CheckAttackPenalty);
            return;
        }

        // No warning needed, so the next step is called as if confirmed.
        CheckAttackPenalty(true);
    }

    /// <summary>
    /// Asks for confirmation when attacking another kingdom reduces the attack's power.
    /// </summary>
    private void CheckAttackPenalty(bool ok)
    {
        if (ok == false)
        {
            return;
        }

        if ((m_ActionReqData.ActionType == GLEnum.KingdomActionType.Attack))
        {
            if (m_ActionReqData.StartTerritory.IsKingdomAttackPenalty(m_ActionReqData.TargetLandData) == true)
            {
                // Kingdom distance is the absolute difference of the two addresses. Start 7 and
                // target 3 give 4.
                long diffKingdomCount = System.Math.Abs((long)m_ActionReqData.StartTerritory.KingdomAddress - (long)m_ActionReqData.TargetLandData.Kingdom.KingdomAddress);
                string messageString = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.AttackPenaltyMessage, StringUtil.GetCountString(diffKingdomCount), StringUtil.GetPercentString(m_ActionReqData.StartTerritory.GetKingdomAttackReduceRate(m_ActionReqData.TargetLandData)), StringUtil.GetCountString(DM.Inst.ManageData.ATKRedKingdomDiff));
                // Message shows the distance, the reduction percent for this target and the
                // configured kingdom difference.
                GL.Inst.ShowConfirmPopup(GLEnum.MessageStringType.AttackPenaltyTitle, messageString, CheckShrineAttackPenalty);
                return;
            }
        }

        CheckShrineAttackPenalty(true);
    }

    /// <summary>
    /// Asks for confirmation when the shrine attack penalty applies, showing the configured kingdom
    /// difference for shrine battles.
    /// </summary>
    private void CheckShrineAttackPenalty(bool ok)
    {
        if (ok == false)
        {
            return;
        }

        if ((m_ActionReqData.ActionType == GLEnum.KingdomActionType.Attack))
        {
            if (m_ActionReqData.StartTerritory.IsShrineAttackPenalty(m_ActionReqData.TargetLandData) == true)
            {
                string messageString = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.ShrineAttackPenaltyMessage, StringUtil.GetCountString(DM.Inst.ManageData.ShrineTempBattleKingdomDiff));
                GL.Inst.ShowConfirmPopup(GLEnum.MessageStringType.ShrineAttackPenaltyTitle, messageString, CheckLordInven);
                return;
            }
        }

        CheckLordInven(true);
    }

    /// <summary>
    /// Warns when the master hero's inventory is full, for actions that can bring items back.
    /// </summary>
    private void CheckLordInven(bool ok)
    {
        if (ok == false)
        {
            return;
        }

        // Exploration always applies. Attacks apply only on Crack or BigCrack land; the null check
        // guards that land type read.
        if (m_ActionReqData.ActionType == GLEnum.KingdomActionType.Exploration || 
            (m_ActionReqData.ActionType == GLEnum.KingdomActionType.Attack && m_ActionReqData.TargetLandData != null && (m_ActionReqData.TargetLandData.LandType == GLEnum.KingdomLandType.Crack || m_ActionReqData.TargetLandData.LandType == GLEnum.KingdomLandType.BigCrack)))
        {
            if (m_ActionReqData.MasterHero.IsInventoryFull == true)
            {
                GL.Inst.ShowConfirmPopup(GLEnum.MessageStringType.ItemWarningTitle, GLEnum.MessageStringType.ItemHeroInventoryFull, CheckShieldAction);
                return;
            }
        }

        CheckShieldAction(true);
    }

    private void OnDetailBtnClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
        KingdomActionDetailPopup detailPopup = GL.Inst.PopupMgr.ShowPopup<KingdomActionDetailPopup>();
        detailPopup.m_ActionReqData = m_ActionReqData;
    }

    /// <summary>
    /// Shield actions ask first. The message shows the protection restriction interval, and success
    /// later sets the territory state back to Normal.
    /// </summary>
    private void CheckShieldAction(bool ok)
    {
        if (ok == false)
            return;

        if (m_ActionReqData.IsShieldAction)
        {
            string messageFormat = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.ActionAttackShieldConfirmNewMessage, StringUtil.GetBuildTimeString(GL.Inst.TimeMgr.GetTimeSpan(DM.Inst.ManageData.TerrProtectionRestrictInterval)));
            GL.Inst.ShowConfirmPopup(GLEnum.MessageStringType.ActionAttackShieldConfirmTitle, messageFormat, CheckNeighborAction);
            return;
        }

        CheckNeighborAction(true);
    }

    /// <summary>
    /// Asks before attacking a territory in the player's own kingdom, unless the attack starts from
    /// a shrine.
    /// </summary>
    private void CheckNeighborAction(bool ok)
    {
        if (ok == false)
            return;

        if (m_ActionReqData.ActionType == GLEnum.KingdomActionType.Attack)
        {
            if (m_ActionReqData.TargetLandData.IsTerritory && m_ActionReqData.StartTerritory.KingdomID == m_ActionReqData.TargetLandData.Kingdom.KingdomID)
            {
                if (m_ActionReqData.StartTerritory.IsShrine == false)
                {
                    GL.Inst.ShowConfirmPopup(GLEnum.MessageStringType.ActionAttackNeighborConfirmTitle, GLEnum.MessageStringType.ActionAttackNeighborConfirmMessage, CheckShrineAction);
                    return;
                }
            }
        }

        CheckShrineAction(true);
    }

    /// <summary>
    /// Every shrine attack asks for confirmation with its cooldown length, even when nothing is
    /// wrong.
    /// </summary>
    private void CheckShrineAction(bool ok)
    {
        if (ok == false)
            return;

        if (m_ActionReqData.ActionType == GLEnum.KingdomActionType.Attack && m_ActionReqData.TargetLandData.IsShrine)
        {
            string titleString = 
            GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.ShrineIntervalConfirmTitle);
            string messageFormat = 
            GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.ShrineIntervalConfirmMessage);

            // Cooldown is the base interval times the guild reduction effect, rounded up to whole
            // seconds. For 100 and 0.555 the result is 55.5, shown as 56 seconds.
            string messageString = 
            string.Format(messageFormat, StringUtil.GetBuildTimeString(
                GL.Inst.TimeMgr.GetTimeSpan((long)Math.Ceiling
                (DM.Inst.ManageData.ShrineActionInterval * 
                DM.Inst.GuildData.GetReducingShrineActionIntervalEffectValue)
                ))
            );
            GL.Inst.ShowConfirmPopup
                (titleString, messageString, CheckSettleAction);
            return;
        }

        CheckSettleAction(true);
    }

    /// <summary>
    /// Settlement first asks for a name for the new territory. The chain resumes from the input
    /// popup's callback. Other actions skip straight to the guild check.
    /// </summary>
    private void CheckSettleAction(bool ok)
    {
        if (ok == false)
            return;

        if (m_ActionReqData.ActionType == GLEnum.KingdomActionType.Settlement)
        {
            ManageInfoData manageData = DM.Inst.ManageData;
            // Popup properties are set right after ShowPopup returns, so they must be in place
            // before it reads them.
            InputWithTipPopup inputPopup = GL.Inst.PopupMgr.ShowPopup<InputWithTipPopup>();

            inputPopup.PopupTitle = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.SettlementIntervalConfirmTitle);
            inputPopup.TipText = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.SettlementInputNameTip);
            inputPopup.MessageText = string.Format(GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.InputCharLengthMessage), GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.KingdomTerrName), manageData.MinCharTerrName, manageData.MaxCharTerrName);
            inputPopup.InputTitle = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.KingdomTerrName);

            inputPopup.MinCharCount = manageData.MinCharTerrName;
            inputPopup.MaxCharCount = manageData.MaxCharTerrName;
            inputPopup.FilterText = manageData.NameFilterText;

            // Empty default, no masking and no empty input. Length limits and the name filter come
            // from the managed data.
            inputPopup.DefaultValue = string.Empty;
            inputPopup.IsPassword = false;
            inputPopup.AllowEmpty = false;

            inputPopup.InputEndingCallBack = SettleTerritoryNameInputCallBack;

            return;
        }

        CheckGuildDiplomacy(true);
    }

    /// <summary>
    /// Stops when input is cancelled or empty. Otherwise it stores the name on the request and asks
    /// for final confirmation with the settlement cooldown length.
    /// </summary>
    private void SettleTerritoryNameInputCallBack(bool inputOK, string inputString)
    {
        if (inputOK == false)
            return;

        if (string.IsNullOrEmpty(inputString) == true)
            return;

        // Name is kept on the request even if the following confirm is declined.
        m_ActionReqData.Value = inputString;

        string titleString = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.SettlementIntervalConfirmTitle);
        string messageFormat = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.SettlementIntervalConfirmMessage);

        string messageString = string.Format(messageFormat, StringUtil.GetBuildTimeString(GL.Inst.TimeMgr.GetTimeSpan(DM.Inst.ManageData.SettlementActionInterval)));

        GL.Inst.ShowConfirmPopup(titleString, messageString, CheckGuildDiplomacy);
    }

    //연합 우호 불가시 컨펌창
    private void CheckGuildDiplomacy(bool ok)
    {
        // Only attacks on land owned by a member of some guild are checked, and only when the
        // player has a guild. Other actions go straight to the request.
        if (ok == false)
            return;

        GuildData.MyGuildData myGuild = DM.Inst.GuildData.MyGuild;
        if (m_ActionReqData.ActionType == GLEnum.KingdomActionType.Attack &&
            myGuild != null && m_ActionReqData.TargetLandData.UserGuildID != -1)
        {
            // Alliance and Peace only ask for confirmation. Dependency and Master allow only the
            // six resource village types, and any other land is refused with an alert.
            switch (myGuild.GetGuildDiplomacy(m_ActionReqData.TargetLandData.UserGuildID))
            {
                case GLEnum.GuildDiplomacyStatus.Alliance:
                    GL.Inst.ShowConfirmPopup(GLEnum.MessageStringType.ActionAttackAllianceGuildConfirmTitle, GLEnum.MessageStringType.ActionAttackAllianceGuildConfirmMessage, RequestActionStart);
                    return;
                case GLEnum.GuildDiplomacyStatus.Peace:
                    GL.Inst.ShowConfirmPopup(GLEnum.MessageStringType.ActionAttackPeaceGuildConfirmTitle, GLEnum.MessageStringType.ActionAttackPeaceGuildConfirmMessage, RequestActionStart);
                    return;
                case GLEnum.GuildDiplomacyStatus.Dependency:
                    switch (m_ActionReqData.TargetLandData.LandType)
                    {
                        case GLEnum.KingdomLandType.MarketVil:
                        case GLEnum.KingdomLandType.MineVil:
                        case GLEnum.KingdomLandType.LoggingVil:
                        case GLEnum.KingdomLandType.TradingVil:
                        case GLEnum.KingdomLandType.FarmVil:
                        case GLEnum.KingdomLandType.TradingVil2:
                            break;
                        default:
                            GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ActionAttackDependencyGuildAlertTitle, GLEnum.MessageStringType.ActionAttackDependencyGuildAlertMessage, ActionStartResultCallBack);
                            return;
                    }
                    break;
                case GLEnum.GuildDiplomacyStatus.Master:
                    switch (m_ActionReqData.TargetLandData.LandType)
                    {
                        case GLEnum.KingdomLandType.MarketVil:
                        case GLEnum.KingdomLandType.MineVil:
                        case GLEnum.KingdomLandType.LoggingVil:
                        case GLEnum.KingdomLandType.TradingVil:
                        case GLEnum.KingdomLandType.FarmVil:
                        case GLEnum.KingdomLandType.TradingVil2:
                            break;
                        default:
                            GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ActionAttackMasterGuildAlertTitle, GLEnum.MessageStringType.ActionAttackMasterGuildAlertMessage, ActionStartResultCallBack);
                            return;
                    }
                    break;
            }

            // Guild members can attack each other's resource villages only. Other land is refused.
            if (myGuild.GuildID == m_ActionReqData.TargetLandData.UserGuildID)
            {
                switch (m_ActionReqData.TargetLandData.LandType)
                {
                    case GLEnum.KingdomLandType.MarketVil:
                    case GLEnum.KingdomLandType.MineVil:
                    case GLEnum.KingdomLandType.LoggingVil:
                    case GLEnum.KingdomLandType.TradingVil:
                    case GLEnum.KingdomLandType.FarmVil:
                    case GLEnum.KingdomLandType.TradingVil2:
                        break;
                    default:
                        GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ActionAttackGuildMemberAlertTitle, GLEnum.MessageStringType.ActionAttackGuildMemberAlertMessage, ActionStartResultCallBack);
                        return;
                }
            }
        }

        // All checks passed, so the request is sent with no further question.
        RequestActionStart(true);
    }

    /// <summary>
    /// Last step: sends the request and shows the loading popup until the server answers.
    /// </summary>
    private void RequestActionStart(bool ok)
    {
        if (ok == false)
            return;

        // Dispatch sends no resources, so the four counts are zeroed on the shared request before
        // sending.
        if (m_ActionReqData.ActionType == GLEnum.KingdomActionType.Dispatch)
        {
            m_ActionReqData.GoldCount = 0;
            m_ActionReqData.FoodCount = 0;
            m_ActionReqData.WoodCount = 0;
            m_ActionReqData.IronCount = 0; 
        }

        GL.Inst.ShowLoadingPopup();
        GL.Inst.HttpNetMgr.KingdomActionStart(m_ActionReqData, KingdomActionStartCallBack);
    }

    /// <summary>
    /// Checks the diamond balance locally for the current remaining time. If short, the
    /// lack-diamond popup is shown and nothing is sent.
    /// </summary>
    private void SettleActionResetConfirmCallBack(bool ok)
    {
        if (ok == false)
            return;

        UserInfoData userData = m_ActionReqData.StartTerritory.UserInfoData;
        if (!userData.CheckSettleDiaCount(userData.SettlementActionRemainingSeconds))
        {
            GL.Inst.ShowLackDiamondConfirmPopup();
            return;
        }

        GL.Inst.ShowLoadingPopup();
        GL.Inst.HttpNetMgr.KingdomSettleActReset(KingdomSettleActResetCallBack);
    }

    /// <summary>
    /// Shrine version of the reset request, using the ETC diamond check.
    /// </summary>
    void ShrineActionResetConfirmCallBack(bool ok)
    {
        if (ok == false)
            return;

        UserInfoData userData = m_ActionReqData.StartTerritory.UserInfoData;
        if (!userData.CheckETCDiaCount(userData.ShrineActionRemainingSeconds))
        {
            GL.Inst.ShowLackDiamondConfirmPopup();
            return;
        }

        GL.Inst.ShowLoadingPopup();
        GL.Inst.HttpNetMgr.KingdomShrineActReset(KingdomShrineActResetCallBack);
    }

    /// <summary>
    /// Handles the start result. Code 0 closes the popup and records local state. Most failure
    /// codes show an alert whose closing closes the popup and refreshes the target kingdom. Codes
    /// 11, 12, 13, 15 and 16 leave the popup open, and 24 and unlisted codes do nothing.
    /// </summary>
    private void KingdomActionStartCallBack(CommonCBData cbData)
    {
        // Loading popup is hidden only after the common check passes.
        if (GL.Inst.CheckNTCommonCBData(cbData) == false)
            return;

        GL.Inst.HideLoadingPopup();

        KingdomActionStartCBData actionStartCBData = cbData as KingdomActionStartCBData;

        switch (actionStartCBData.ActionResCode)
        {
            case 0:
                // Set before ClosePopup so closing does not ask the player to confirm.
                m_ContentsUI.m_ActionPopup.IsCloseConfirm = true;
                m_ContentsUI.ClosePopup();
                GL.Inst.PlayKingdomActionSound(m_ActionReqData.ActionType, m_ActionReqData.MasterHero.Sex);
                // Local user data is updated right away rather than waiting for a refresh. Shield
                // actions end protection, and shrine attacks and settlements start their cooldown
                // at the current server time.
                if (m_ActionReqData.IsShieldAction)
                    m_ActionReqData.StartTerritory.UserInfoData.ChangeCurrTerritoryState(GLEnum.KingdomLandState.Normal, GL.Inst.TimeMgr.ServerTime, 0);
                if ((m_ActionReqData.ActionType == GLEnum.KingdomActionType.Attack && m_ActionReqData.TargetLandData.IsShrine))
                    m_ActionReqData.StartTerritory.UserInfoData.ShrineActionTime = GL.Inst.TimeMgr.ServerTime;
                if (m_ActionReqData.ActionType == GLEnum.KingdomActionType.Settlement)
                    m_ActionReqData.StartTerritory.UserInfoData.SettlementActionTime = GL.Inst.TimeMgr.ServerTime;
                break;
            case 1:
                GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.CantActionOwnAttackTitle, GLEnum.MessageStringType.CantActionOwnAttackMessage, ActionStartResultCallBack);
                break;
            case 2:
                GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.CantActionAttackTitle, GLEnum.MessageStringType.CantActionAttackMessage, ActionStartResultCallBack);
                break;
            case 3:
                GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.CantActionScoutingTitle, GLEnum.MessageStringType.CantActionScoutingMessage, ActionStartResultCallBack);
                break;
            case 4:
                GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.CantActionOthersTitle, GLEnum.MessageStringType.CantActionOthersMessage, ActionStartResultCallBack);
                break;
            case 5:
                GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.CantActionSelfTitle, GLEnum.MessageStringType.CantActionSelfMessage, ActionStartResultCallBack);
                break;
            case 6:
                GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.CantActionNotEmptyTitle, GLEnum.MessageStringType.CantActionNotEmptyMessage, ActionStartResultCallBack);
                break;
            case 7:
                GL.Inst.ShowTechLackAlertPopup(GLEnum.MessageStringType.CantActionSettleCountTitle, GLEnum.MessageStringType.CantActionSettleCountMessage, GLEnum.BuffEffectType.SettlementMaxCount, ActionStartResultCallBack);
                break;
            case 8:
                GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.CantActionSettleStrongTitle, GLEnum.MessageStringType.CantActionSettleStrongMessage, ActionStartResultCallBack);
                break;
            case 9:
                GL.Inst.ShowTechLackAlertPopup(GLEnum.MessageStringType.CantActionResVilCountTitle, GLEnum.MessageStringType.CantActionResVilCountMessage, GLEnum.BuffEffectType.ResourceVilMaxCount, ActionStartResultCallBack);
                break;
            case 10:
                GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidInputTitle, GLEnum.MessageStringType.InvalidInputMessage, ActionStartResultCallBack);
                break;
            case 11:
                GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.CantActionLackResourcesTitle, GLEnum.MessageStringType.CantActionLackResourcesMessage);
                break;
            case 12:
                GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.CantActionLackConvoyTitle, GLEnum.MessageStringType.CantActionLackConvoyMessage);
                break;
            case 13:
                // Null callback: the cooldown alert just closes, without the reset offer the local
                // check gives.
                ShowShrineActionIntervalAlert(null);
                break;
            case 14:
                ShowAttackDispatchAlert();
                break;
            case 15:
                GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.CantActionSettleShrineTitle, GLEnum.MessageStringType.CantActionSettleShrineMessage);
                break;
            case 16:
                ShowSettleActionIntervalAlert(null);
                break;
            case 17:
                GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.CantActionAttackDestroyedCrackTitle, GLEnum.MessageStringType.CantActionAttackDestroyedCrackMessage, ActionStartResultCallBack);
                break;
            case 18:
                GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.CantActionAttackDependencyTitle, GLEnum.MessageStringType.CantActionAttackDependencyMessage, ActionStartResultCallBack);
                break;
            case 19:
                GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.CantActionAttackGuildMemberTitle, GLEnum.MessageStringType.CantActionAttackGuildMemberMessage, ActionStartResultCallBack);
                break;
            case 20:
                GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.CantActionAllExploreResearchTitle, GLEnum.MessageStringType.CantActionAllExploreResearchMessage, ActionStartResultCallBack);
                break;
            case 21:
                GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.CantActionLockHeroTitle, GLEnum.MessageStringType.CantActionLockHeroMessage, ActionStartResultCallBack);
                break;
            case 22:
                GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.CantActionBankruptcyTitle, GLEnum.MessageStringType.CantActionBankruptcyMessage, ActionStartResultCallBack);
                break;
            case 23:
                GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.CantActionBankruptcyTitle, GLEnum.MessageStringType.CantActionBankruptcyDispatchMessage, ActionStartResultCallBack);
                break;
            // Result code with no visible reaction.
            case 24:
                break;
            case 25:
                GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.CantActionAlreadyInterceptTitle, GLEnum.MessageStringType.CantActionAlreadyInterceptMessage, ActionStartResultCallBack);
                break;
            case 99:
                GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.CantActionAbnormalDataTitle, GLEnum.MessageStringType.CantActionAbnormalDataMessage, ActionStartResultCallBack);
                break;
        }
    }

    /// <summary>
    /// Reports the settlement cooldown reset result. This action is not retried, so the player
    /// presses OK again.
    /// </summary>
    private void KingdomSettleActResetCallBack(CommonCBData cbData)
    {
        if (GL.Inst.CheckNTCommonCBData(cbData) == false)
            return;

        GL.Inst.HideLoadingPopup();

        KingdomSettleActResetCBData settleActResetCBData = cbData as KingdomSettleActResetCBData;

        switch (settleActResetCBData.ResetResCode)
        {
            case 0:
                GL.Inst.ShowInstantMessage(GLEnum.MessageStringType.SettlementIntervalResetSuccessMessage);
                break;
            case 1:
                GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.LackDiamondTitle, GLEnum.MessageStringType.LackDiamondMessage);
                break;
            case 2:
                GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.InvalidTargetMessage);
                break;
            default:
                GL.Inst.ShowNoResCodeAlertPopup();
                break;
        }
    }

    /// <summary>
    /// Shrine counterpart, with the same result code meanings.
    /// </summary>
    void KingdomShrineActResetCallBack(CommonCBData cbData)
    {
        if (GL.Inst.CheckNTCommonCBData(cbData) == false)
            return;

        GL.Inst.HideLoadingPopup();

        KingdomShrineActResetCBData shrineActResetCB = cbData as KingdomShrineActResetCBData;
        switch (shrineActResetCB.ResetResCode)
        {
            case 0:
                GL.Inst.ShowInstantMessage(GLEnum.MessageStringType.ShrineIntervalResetSuccessMessage);
                break;
            case 1:
                GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.LackDiamondTitle, GLEnum.MessageStringType.LackDiamondMessage);
                break;
            case 2:
                GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.InvalidTargetMessage);
                break;
            default:
                GL.Inst.ShowNoResCodeAlertPopup();
                break;
        }
    }

    /// <summary>
    /// Closing action for refused or failed actions. It ignores the alert's answer, closes the
    /// popup and requests the land list around the target so its shown state is current.
    /// </summary>
    void ActionStartResultCallBack(bool ok)
    {
        // Refresh uses the target's kingdom ID and land index, and its result is handled by
        // NothingTodoCallBack.
        m_ContentsUI.ClosePopup();
        //enemy info refresh
        GL.Inst.HttpNetMgr.KingdomLandList(m_ActionReqData.TargetLandData.Kingdom.KingdomID, m_ActionReqData.TargetLandData.LandIndex, NothingTodoCallBack);
    }

    /// <summary>
    /// Empty on purpose: the land list request is made for its side effects, and this callback's
    /// result is not used here.
    /// </summary>
    void NothingTodoCallBack(CommonCBData cbData)
    {

    }
}
