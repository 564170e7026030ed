/*
 * Drives the contents of the guild building popup. It shows a scrollable list of building rows and
 * a header for whichever of two tabs the owning popup reports. Start finds the child objects, sets
 * the fixed labels, sizes widths to the screen and fills the header. The list itself is built only
 * after the server's building list has been fetched once, which SetItemList arranges. Rows are
 * cloned from three hidden templates, stacked downward by their collider heights, and given the
 * shared guild data before they are activated. Active-tab rows call back into UpdateItemUIStates,
 * and the reset button goes through a diamond check, a confirm popup and a server request before
 * the view refreshes.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GuildBuildingPopupContentsUI : MonoBehaviour
{
    /// <summary>
    /// Passed as the first argument of StringUtil.GetCountString together with the reset diamond
    /// cost.
    /// </summary>
    private const long COUNT_DIA_MAX = 999L;
    /// <summary>
    /// Passed the same way for both the usable and the total contribution values in the Active
    /// header.
    /// </summary>
    private const long COUNT_CONTRIBUTION_MAX = 99999L;

    /// <summary>
    /// ActiveTab reads the current tab from this popup, so it must be assigned before Start runs.
    /// </summary>
    public GuildBuildingPopup m_GuildBuildingPopup;
    /// <summary>
    /// The item panel's depth is set to this panel's depth plus one, so the list draws above the
    /// popup panel.
    /// </summary>
    public UIPanel m_GuildBuildingPopupPanel;

    /// <summary>
    /// These guild data references must be set before Start, since SetUIData and SetStateList read
    /// them straight away.
    /// </summary>
    public GuildData.GuildCodeData m_GuildCodeData;
    public GuildData m_GuildData;
    public GuildData.MyGuildData m_MyGuildData;

    //UISrcObj
    private GameObject m_ScrollBarUIObj;
    private GameObject m_ItemPanelObj;
    private GameObject m_PassiveItemUISrcObj;
    private GameObject m_PassiveItemBGSpriteObj;
    private GameObject m_ShrineItemUISrcObj;
    private GameObject m_ShrineItemBGSpriteObj;
    private GameObject m_ActiveItemUISrcObj;
    private GameObject m_ActiveItemBGSpriteObj;

    private GameObject m_MessageUIObj;
    private GameObject m_MessageBGSpriteObj;
    private GameObject m_MessageLabelObj;

    private GameObject m_InfoUIObj;
    private GameObject m_ContributionUIObj;
    private GameObject m_ContributionIconSpriteObj;
    private GameObject m_ContributionTitleLabelObj;
    private GameObject m_ResetBtnObj;
    private GameObject m_ResetCostLabelObj;
    private GameObject m_ResetBtnLabelObj;

    private GameObject m_GuildCraneObj;
    private GameObject m_GuildCraneIconSpriteObj;
    private GameObject m_GuildCraneLabelObj;

    //UIPanel
    private UIPanel m_ItemPanel;
    private UIScrollView m_ItemDraggablePanel;

    //UISprite
    private UISprite m_MessageBGSprite;

    //UILabel
    private UILabel m_MessageLabel;
    private UILabel m_ContributionTitleLabel;
    private UILabel m_ResetCostLabel;
    private UILabel m_ResetBtnLabel;
    private UILabel m_GuildCraneLabel;


    //Collider
    private BoxCollider m_PassiveItemBGBoxCollider;

    private BoxCollider m_ShrineItemBGBoxCollider;

    private BoxCollider m_ActiveItemBGBoxCollider;

    //value
    private bool m_IsGetBuilingList;
    /// <summary>
    /// Holds the rows built by SetActiveList so UpdateItemUIStates can refresh them in place. It is
    /// cleared at the start of each Active rebuild.
    /// </summary>
    private List<GuildBuildingActiveItemUI> m_GuildBuildingActiveItemUIList;

    /// <summary>
    /// The lookups must come first because InitScripts and DoStretch use the components found
    /// there. DoStretch must also run before any row is cloned, since each row copies the stretched
    /// clip width. No list is built here.
    /// </summary>
    void Start()
    {
        m_GuildBuildingActiveItemUIList = new List<GuildBuildingActiveItemUI>();
        m_IsGetBuilingList = false;
        FindGameObjects();
        InitScripts();
        DoStretch();

        SetUIData();
    }

    /// <summary>
    /// Handed to every Active row as its state callback. It refreshes the header first. On the
    /// State tab it rebuilds the whole list through SetItemList, which fetches first if nothing has
    /// been fetched. On the Active tab it keeps the existing rows and asks each one to redraw.
    /// </summary>
    public void UpdateItemUIStates()
    {
        SetUIData();
        switch (ActiveTab)
        {
            case GLEnum.GuildBuildingPopupType.State:
                SetItemList();

                break;

            case GLEnum.GuildBuildingPopupType.Active:

                foreach(GuildBuildingActiveItemUI uiComp in m_GuildBuildingActiveItemUIList)
                {
                    uiComp.UpdateUIData();
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// The getter forwards to the popup. The setter does not store its value; it re-runs SetUIData
    /// and SetItemList for whatever tab the popup currently reports, so the popup's tab has to
    /// change first.
    /// </summary>
    public GLEnum.GuildBuildingPopupType ActiveTab
    {
        get { return m_GuildBuildingPopup.ActiveTab; }
        set
        {
            SetUIData();
            SetItemList();
        }
    }

    /// <summary>
    /// Every path is a fixed child name. If one is missing, Find returns null and the .gameObject
    /// access throws.
    /// </summary>
    private void FindGameObjects()
    {

        m_ScrollBarUIObj = this.transform.Find("Anchor_TR/Offset/ScrollBarUI").gameObject;
        m_ItemPanelObj = this.transform.Find("Anchor_TL/Offset/ItemPanel").gameObject;
        m_PassiveItemUISrcObj = m_ItemPanelObj.transform.Find("PassiveItemUI").gameObject;
        m_PassiveItemBGSpriteObj = m_PassiveItemUISrcObj.transform.Find("BGSprite").gameObject;

        m_ShrineItemUISrcObj = m_ItemPanelObj.transform.Find("ShrineItemUI").gameObject;
        m_ShrineItemBGSpriteObj = m_ShrineItemUISrcObj.transform.Find("BGSprite").gameObject;

        m_ActiveItemUISrcObj = m_ItemPanelObj.transform.Find("ActiveItemUI").gameObject;
        m_ActiveItemBGSpriteObj = m_ActiveItemUISrcObj.transform.Find("BGSprite").gameObject;

        m_MessageUIObj = this.transform.Find("Anchor_TM/Offset/MessageUI").gameObject;
        m_MessageBGSpriteObj = m_MessageUIObj.transform.Find("BGSprite").gameObject;
        m_MessageLabelObj = m_MessageUIObj.transform.Find("LabelOffset/MessageLabel").gameObject;

        m_InfoUIObj = this.transform.Find("Anchor_TR/Offset/InfoUI").gameObject;
        m_ContributionUIObj = m_InfoUIObj.transform.Find("ContributionUI").gameObject;
        m_ContributionIconSpriteObj = m_InfoUIObj.transform.Find("ContributionUI/IconSprite").gameObject;
        m_ContributionTitleLabelObj = m_InfoUIObj.transform.Find("ContributionUI/LabelOffset/TitleLabel").gameObject;
        m_ResetBtnObj = m_InfoUIObj.transform.Find("ResetBtn").gameObject;
        m_ResetCostLabelObj = m_ResetBtnObj.transform.Find("LabelOffset/CostLabel").gameObject;
        m_ResetBtnLabelObj = m_ResetBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;

        m_GuildCraneObj = this.transform.Find("Anchor_TR/Offset/CraneUI").gameObject;
        m_GuildCraneIconSpriteObj = m_GuildCraneObj.transform.Find("IconSprite").gameObject;
        m_GuildCraneLabelObj = m_GuildCraneObj.transform.Find("LabelOffset/TitleLabel").gameObject;

        m_ItemPanel = m_ItemPanelObj.GetComponent<UIPanel>();
        m_ItemDraggablePanel = m_ItemPanelObj.GetComponent<UIScrollView>();
        m_ItemPanel.depth = m_GuildBuildingPopupPanel.depth + 1;

        m_MessageLabel = m_MessageLabelObj.GetComponent<UILabel>();
        m_ContributionTitleLabel = m_ContributionTitleLabelObj.GetComponent<UILabel>();
        m_ResetCostLabel = m_ResetCostLabelObj.GetComponent<UILabel>();
        m_ResetBtnLabel = m_ResetBtnLabelObj.GetComponent<UILabel>();
        m_GuildCraneLabel = m_GuildCraneLabelObj.GetComponent<UILabel>();

        m_MessageBGSprite = m_MessageBGSpriteObj.GetComponent<UISprite>();

        m_PassiveItemBGBoxCollider = m_PassiveItemBGSpriteObj.GetComponent<BoxCollider>();

        m_ShrineItemBGBoxCollider = m_ShrineItemBGSpriteObj.GetComponent<BoxCollider>();

        m_ActiveItemBGBoxCollider = m_ActiveItemBGSpriteObj.GetComponent<BoxCollider>();

        // Hiding the templates means Instantiate makes inactive copies. The row component added in
        // Set*ItemUI therefore gets its Awake only after its fields are filled. The message stays
        // hidden until a list turns out empty.
        m_PassiveItemUISrcObj.SetActive(false);
        m_ShrineItemUISrcObj.SetActive(false);
        m_ActiveItemUISrcObj.SetActive(false);
        m_MessageUIObj.SetActive(false);
    }

    /// <summary>
    /// The button text and the reset cost are set only once, so a later change to
    /// GuildActiveBuildingResetDiaCount is not shown. The click handler is named here by the string
    /// "OnResetClick".
    /// </summary>
    private void InitScripts()
    {
        //Label
        m_ResetBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildBuildingActivatedReset);

        //Cost
        m_ResetCostLabel.text = StringUtil.GetCountString(COUNT_DIA_MAX, DM.Inst.ManageData.GuildActiveBuildingResetDiaCount);

        GL.Inst.InstallButtonMsg(m_ResetBtnObj, this.gameObject, "OnResetClick");
    }

    /// <summary>
    /// Stretches the list clip region and the empty-list message to the UI camera width.
    /// </summary>
    private void DoStretch()
    {
        float newWidth = GL.Inst.UICameraScreenSize.x;

        Vector4 baseClipRegion = m_ItemPanel.baseClipRegion;
        baseClipRegion.z = newWidth - 90f;
        // With a screen width of 1280, z becomes 1190 and x becomes 595, so the clip region runs
        // from 0 to 1190 relative to the panel.
        baseClipRegion.x = baseClipRegion.z / 2;
        m_ItemPanel.baseClipRegion = baseClipRegion;

        // The background is 60 narrower than the screen and the label 100 narrower. With a width
        // of 1280 that gives 1220 and 1180.
        GL.Inst.StretchUIWidget(m_MessageBGSprite, newWidth - 60);
        GL.Inst.StretchUIWidget(m_MessageLabel, newWidth - 100);

    }

    /// <summary>
    /// Shows only the header for the current tab: the crane counter for State, and the contribution
    /// info and reset button for Active. Any other tab value leaves both hidden.
    /// </summary>
    private void SetUIData()
    {
        m_GuildCraneObj.SetActive(ActiveTab == GLEnum.GuildBuildingPopupType.State);
        m_InfoUIObj.SetActive(ActiveTab == GLEnum.GuildBuildingPopupType.Active);
        switch (ActiveTab)
        {
            case GLEnum.GuildBuildingPopupType.State:
                //건설 화면
                m_GuildCraneLabel.text = String.Format(GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildBuildCraneState),
                                                            StringUtil.GetCountString(999, m_MyGuildData.GuildBuildingContructingCount),
                                                            StringUtil.GetCountString(999, m_MyGuildData.GuildBuildingContructMaxCount));
                // This must follow the text assignment because printedSize depends on the text.
                // The icon is moved left of the label by the scaled printed width plus 20; a label
                // at x 0 with width 150 and scale 1 puts the icon at x -170.
                Vector3 labelPos = m_GuildCraneLabelObj.transform.localPosition;
                labelPos.x -= (m_GuildCraneLabel.printedSize.x * m_GuildCraneLabelObj.transform.localScale.x + 20);
                m_GuildCraneIconSpriteObj.transform.localPosition = labelPos;

                break;

            case GLEnum.GuildBuildingPopupType.Active:
                //기여도 정보
                m_ContributionTitleLabel.text = String.Format(GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildBuildingContribute),
                                                                StringUtil.GetCountString(COUNT_CONTRIBUTION_MAX, (long)m_MyGuildData.UsableContribution),
                                                                StringUtil.GetCountString(COUNT_CONTRIBUTION_MAX, (long)m_MyGuildData.Contribution));
                // Places the contribution icon to the left of its label, using the same rule as
                // the crane icon.
                Vector3 contiLabelPos = m_ContributionTitleLabelObj.transform.localPosition;
                contiLabelPos.x -= (m_ContributionTitleLabel.printedSize.x * m_ContributionTitleLabelObj.transform.localScale.x + 20);
                m_ContributionIconSpriteObj.transform.localPosition = contiLabelPos;

                // The reset button is visible only while IsGuildBuildingdActive returns true. When
                // it is, the contribution block moves to x -160 to make room; otherwise it sits at
                // -10.
                bool isBuildActive = m_MyGuildData.IsGuildBuildingdActive();
                m_ResetBtnObj.SetActive(isBuildActive);

                Vector3 infoPos = m_ContributionUIObj.transform.localPosition;
                infoPos.x = isBuildActive == true ? -160 : -10;
                m_ContributionUIObj.transform.localPosition = infoPos;
                break;

            default:
                break;

        }

    }

    private void SetItemList()
    {
        // The first call only asks the server for the list and builds nothing.
        // GuildBuildingListCallBack sets the flag and calls SetItemList again to draw the rows.
        if( m_IsGetBuilingList == false )
        {
            CheckGuildBuildingList();
        }
        else
        {
            ClearListItem();
            switch (ActiveTab)
            {
                case GLEnum.GuildBuildingPopupType.State:
                    SetStateList();
                    break;
                case GLEnum.GuildBuildingPopupType.Active:
                    SetActiveList();
                    break;
                default:
                    break;
            }
        }

    }

    /// <summary>
    /// Puts the shrine row first if the guild has shrine data, then one passive row for each
    /// constructed building, stacking them downward from y 0.
    /// </summary>
    private void SetStateList()
    {
        float basePosY = 0;
        bool isNoItem = true;
        //내 신성 데이터
        GuildData.BuildingLevelData levelData = m_MyGuildData.GetGuildShrineData();
        if ( levelData != null)
        {
            GuildBuildingData buildData = m_GuildCodeData.GetGuildBuildingData(levelData.BuildingType);

            // A row's height is its background collider's size.y multiplied by the transform's
            // scale.y. This same measure sets the spacing between rows.
            float itemHeight = m_ShrineItemBGBoxCollider.transform.localScale.y * m_ShrineItemBGBoxCollider.size.y;
            Vector3 position = m_ShrineItemUISrcObj.transform.localPosition;
            position.y = -basePosY;
            SetShrineItemUI(buildData, position);
            basePosY += itemHeight;
            isNoItem = false;
        }

        List<GuildBuildingData> listPassive = m_GuildCodeData.GetContructedGuildBuildingDataList();


        float itemHeight2 = m_PassiveItemBGBoxCollider.transform.localScale.y * m_PassiveItemBGBoxCollider.size.y;

        int indexPassive = 0;
        foreach (GuildBuildingData buildData in listPassive)
        {
            Vector3 position = m_PassiveItemUISrcObj.transform.localPosition;
            // With a shrine row 100 tall and passive rows 80 tall, the passive rows land at y
            // -100, -180 and -260. Without a shrine, basePosY stays 0 and they land at 0, -80 and
            // -160.
            position.y = -(itemHeight2 * indexPassive + basePosY);
            SetPassiveItemUI(buildData, position);
            indexPassive++;
            isNoItem = false;
        }
        basePosY += listPassive.Count * itemHeight2;


        // On an empty result only the message is shown; the panel and scroll bar stay hidden from
        // ClearListItem. Otherwise ResetPosition moves the scroll view back to the start for the
        // new rows.
        if (isNoItem == true)
        {
            ShowMessageUI();
        }
        else
        {
            m_ItemPanelObj.SetActive(true);
            m_ScrollBarUIObj.SetActive(true);
            m_ItemDraggablePanel.ResetPosition();
        }



    }

    /// <summary>
    /// Builds one row for each activable building at multiples of the row height. A height of 90
    /// gives rows at 0, -90 and -180. The tracking list is cleared first so UpdateItemUIStates only
    /// touches the current rows.
    /// </summary>
    private void SetActiveList()
    {
        bool isNoItem = true;
        List<GuildBuildingData> listActive = m_GuildCodeData.GetActivableGuildBuildingDataList();

        float itemHeight = m_ActiveItemBGBoxCollider.transform.localScale.y * m_ActiveItemBGBoxCollider.size.y;

        int indexPassive = 0;
        m_GuildBuildingActiveItemUIList.Clear();
        foreach (GuildBuildingData buildData in listActive)
        {
            Vector3 position = m_ActiveItemUISrcObj.transform.localPosition;
            position.y = -(itemHeight * indexPassive);
            SetActiveItemUI(buildData, position);
            indexPassive++;
            isNoItem = false;
        }

        if (isNoItem == true)
        {
            ShowMessageUI();
        }
        else
        {
            m_ItemPanelObj.SetActive(true);
            m_ScrollBarUIObj.SetActive(true);
            m_ItemDraggablePanel.ResetPosition();
        }
    }

    /// <summary>
    /// Clones the hidden shrine template under the same parent, positions the clone and adds the
    /// row component. The clone stays inactive while the fields are set because the shrine row
    /// reads m_GuildData in its Awake, which runs on SetActive(true).
    /// </summary>
    private void SetShrineItemUI(GuildBuildingData buildData, Vector3 position)
    {
        GameObject listItemUIObj = null;

        //0. 복사
        listItemUIObj = GameObject.Instantiate(m_ShrineItemUISrcObj) as GameObject;

        //1. 계층 구조
        listItemUIObj.transform.parent = m_ShrineItemUISrcObj.transform.parent;
        listItemUIObj.SetActive(false);

        //2. Transform 설정
        listItemUIObj.transform.localPosition = position;

        GuildBuildingShrineItemUI itemUI = listItemUIObj.AddComponent<GuildBuildingShrineItemUI>();
        itemUI.m_StretchXWidth = m_ItemPanel.baseClipRegion.z;
        itemUI.m_GuildData = m_GuildData;
        itemUI.m_GuildBuildingData = buildData;

        listItemUIObj.SetActive(true);
    }

    /// <summary>
    /// Follows the same clone, fill and activate order as the shrine row. The row width comes from
    /// the clip width set in DoStretch.
    /// </summary>
    private void SetPassiveItemUI(GuildBuildingData buildData, Vector3 position)
    {
        GameObject listItemUIObj = null;

        //0. 복사
        listItemUIObj = GameObject.Instantiate(m_PassiveItemUISrcObj) as GameObject;

        //1. 계층 구조
        listItemUIObj.transform.parent = m_PassiveItemUISrcObj.transform.parent;
        listItemUIObj.SetActive(false);

        //2. Transform 설정
        listItemUIObj.transform.localPosition = position;

        GuildBuildingPassiveItemUI itemUI = listItemUIObj.AddComponent<GuildBuildingPassiveItemUI>();
        itemUI.m_StretchXWidth = m_ItemPanel.baseClipRegion.z;
        itemUI.m_GuildData = m_GuildData;
        itemUI.m_GuildBuildingData = buildData;

        listItemUIObj.SetActive(true);
    }

    /// <summary>
    /// Follows the same pattern, but also gives the row UpdateItemUIStates as its callback and
    /// records it for in-place refreshes.
    /// </summary>
    private void SetActiveItemUI(GuildBuildingData buildData, Vector3 position)
    {
        GameObject listItemUIObj = null;

        //0. 복사
        listItemUIObj = GameObject.Instantiate(m_ActiveItemUISrcObj) as GameObject;

        //1. 계층 구조
        listItemUIObj.transform.parent = m_ActiveItemUISrcObj.transform.parent;
        listItemUIObj.SetActive(false);

        //2. Transform 설정
        listItemUIObj.transform.localPosition = position;

        GuildBuildingActiveItemUI itemUI = listItemUIObj.AddComponent<GuildBuildingActiveItemUI>();
        itemUI.m_StretchXWidth = m_ItemPanel.baseClipRegion.z;
        itemUI.m_GuildData = m_GuildData;
        itemUI.m_GuildBuildingData = buildData;
        itemUI.m_UpdateItemUIStateCallBack = UpdateItemUIStates;

        m_GuildBuildingActiveItemUIList.Add(itemUI);
        listItemUIObj.SetActive(true);
    }

    private void ClearListItem()
    {
        // Destroys the rows; the hidden templates are inactive, so GL.DestroyChildren keeps them.
        // The Set*ItemUI methods clone those templates afterwards.
        GL.Inst.DestroyChildren(m_ItemPanelObj.transform);
        m_MessageUIObj.SetActive(false);
        m_ScrollBarUIObj.SetActive(false);
        m_ItemPanelObj.SetActive(false);
    }

    // 리셋 버튼 클릭
    private void OnResetClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        //필요한 다이아만큼 소유하고 있지 않는 경우
        if (DM.Inst.UserInfoData.DiamondCount < DM.Inst.ManageData.GuildActiveBuildingResetDiaCount)
        {
            GL.Inst.ShowLackDiamondConfirmPopup();
            return;
        }

        GL.Inst.ShowConfirmPopup(GLEnum.MessageStringType.GuildBuildingActiveResetTitle, GLEnum.MessageStringType.GuildBuildingActiveResetMessage, OnResetConfirmCallBack);
    }

    /// <summary>
    /// Only a confirmed answer sends the request; cancelling does nothing. The loading popup shown
    /// here is hidden in the callback once the response check passes.
    /// </summary>
    private void OnResetConfirmCallBack(bool ok)
    {
        if (ok == true)
        {
            GL.Inst.ShowLoadingPopup();
            GL.Inst.HttpNetMgr.GuildActiveBuildingReset(GuildActiveBuildingResetCallBack);
        }
    }

    /// <summary>
    /// Puts up a loading popup, which GuildBuildingListCallBack hides after a successful response
    /// check.
    /// </summary>
    private void CheckGuildBuildingList()
    {
        GL.Inst.ShowQLoadingPopup();
        GL.Inst.HttpNetMgr.GuildBuildingList(GuildBuildingListCallBack);
    }

    private void ShowMessageUI()
    {
        m_MessageLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.NoGuildBuildingMessage);
        m_MessageUIObj.SetActive(true);
    }

    /// <summary>
    /// All three steps happen only when CheckNTCommonCBData passes. With the flag now true, the
    /// SetItemList call takes the branch that builds rows.
    /// </summary>
    private void GuildBuildingListCallBack(CommonCBData cbData)
    {
        if (GL.Inst.CheckNTCommonCBData(cbData))
        {
            GL.Inst.HideLoadingPopup();
            m_IsGetBuilingList = true;
            SetItemList();
        }
    }

    /// <summary>
    /// On OK, the header and list are rebuilt from local data without a new list request, because
    /// the fetch flag is already true. Each known error code shows its own alert, and any other
    /// code shows the generic alert.
    /// </summary>
    private void GuildActiveBuildingResetCallBack(CommonCBData cbData)
    {
        if (GL.Inst.CheckNTCommonCBData(cbData))
        {
            GL.Inst.HideLoadingPopup();

            GuildActiveBuildingResetCBData resData = cbData as GuildActiveBuildingResetCBData;
            switch (resData.ResetResCode)
            {
                case DefaultCSErrorCode.OK:
                    SetUIData();
                    SetItemList();
                    break;
                case DefaultCSErrorCode.NO_GUILD:
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildBuildingErrorTitle, GLEnum.MessageStringType.GuildBuildingErrorNoGuild);
                    break;
                case DefaultCSErrorCode.LACK_DIAMOND:
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildBuildingErrorTitle, GLEnum.MessageStringType.GuildBuildingErrorLackDiamond);
                    break;
                case DefaultCSErrorCode.GUILD_BUILDING_TARGET_NO_EXIST:
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildBuildingErrorTitle, GLEnum.MessageStringType.GuildBuildingErrorNoTarget);
                    break;

                default:
                    GL.Inst.ShowNoResCodeAlertPopup();
                    break;
            }
        }
    }

}
