/*
 * Lists the player's family members one server page at a time and sends invitations for a shrine
 * exploration. Start caches child objects, installs button handlers, stretches widgets to the
 * screen width, sets the labels and requests page 0. Each list response stores the paging values
 * and rebuilds the rows by cloning a hidden template. Selected user IDs live in one hash set that
 * page changes never clear, so a selection can span pages. The invite buttons ask for confirmation
 * before sending a request, and the result code decides which message appears and whether the
 * popup closes.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 헬게이트 유저 초대 팝업 컨텐츠 UI
/// </summary>
[AddComponentMenu("Project/Popup/HellgateUserInvitePopup/HellgateUserInvitePopupContentsUI")]
public class HellgateUserInvitePopupContentsUI : MonoBehaviour
{
    /// <summary>
    /// Read by SetUIData for the member count and by the invite handlers for the exploration ID;
    /// the success path also writes its InviteTime.
    /// </summary>
    public ShrineExplorationInfoData m_ShrineExplorationInfoData;
    public ShrineExplorationData m_ShrineExplorationData;
    /// <summary>
    /// Owning popup, closed after a successful invite and by AlertCallBack.
    /// </summary>
    public HellgateUserInvitePopup m_HellgateUserInvitePopup;
    /// <summary>
    /// Must be assigned before Start, because FindGameObjects reads its depth to stack the item
    /// panel above it.
    /// </summary>
    public UIPanel m_PopupPanel;

    // GameObject
    private GameObject m_BGSpriteObj;
    private GameObject m_ItemTitleObj;
    private GameObject m_FamilyTitleUIObj;
    private GameObject m_ItemPanelObj;
    private GameObject m_FamilyItemUISrcObj;
    private GameObject m_FamilyItemUIBGSpriteObj;
    private GameObject m_SelectedInviteBtnObj;
    private GameObject m_SelectedInviteBtnLabelObj;
    private GameObject m_AllInviteBtnObj;
    private GameObject m_AllInviteBtnLabelObj;
    private GameObject m_PageButtonsObj;
    private GameObject m_PrevEndBtnObj;
    private GameObject m_PrevBtnObj;
    private GameObject m_NextBtnObj;
    private GameObject m_NextEndBtnObj;
    private GameObject m_MessageUIObj;
    private GameObject m_MessageBGSpriteObj;
    private GameObject m_MessageLabelObj;
    private GameObject m_ScrollBarUIObj;
    private GameObject m_MemberUIObj;
    private GameObject m_MemberLabelObj;

    // Script
    private UISprite m_BGSprite;
    private UIPanel m_ItemPanel;
    private UIScrollView m_ItemDraggablePanel;
    private BoxCollider m_FamilyItemUIBoxCollider;
    private UILabel m_SelectedInviteBtnLabel;
    private UILabel m_AllInviteBtnLabel;
    private UISprite m_MessageBGSprite;
    private UILabel m_MessageLabel;
    private UILabel m_MemberLabel;

    // Data
    private int m_CurrPageIndex;
    /// <summary>
    /// Stays 0 until the first list response arrives, and GetTotalPageCount divides by it.
    /// </summary>
    private int m_CountPerPage;
    /// <summary>
    /// Total family count reported by the server, used only to compute the page count.
    /// </summary>
    private long m_TotalFamilyCount;
    private UserInfoData m_UserInfoData;
    private List<ManageInfoData.SignalLightData> m_LightDataList;
    /// <summary>
    /// User IDs chosen for a selected-invite request; SetFamilyData toggles them and the list
    /// callback never resets them.
    /// </summary>
    private HashSet<long> m_SelectFamilyHashSet;

    /// <summary>
    /// 초기화
    /// </summary>
    void Start()
    {
        // References are cached before the lookups and setup below, and every later step uses
        // them, so this order matters.
        m_UserInfoData = DM.Inst.UserInfoData;

        m_LightDataList = DM.Inst.ManageData.GetLightList();
        m_SelectFamilyHashSet = new HashSet<long>();

        m_CurrPageIndex = 0;
        m_CountPerPage = 0;
        m_TotalFamilyCount = 0;

        FindGameObjects();
        InitScripts();
        DoStretch();
        SetUIData();
        // Only clears and sends the first request; the rows are built later in
        // RequestFamilyListCallBack.
        SetListItem();
    }

    /// <summary>
    /// 선택한 가족 데이터 저장
    /// </summary>
    /// <param name="selectUserID"></param>
    /// <returns></returns>
    public bool SetFamilyData(long selectUserID)
    {
        // Toggles membership and returns the new state. For example, ID 7 absent gives add and
        // true; a second call with 7 removes it and gives false.
        if (m_SelectFamilyHashSet.Contains(selectUserID) == true)
        {
            m_SelectFamilyHashSet.Remove(selectUserID);
            return false;
        }

        m_SelectFamilyHashSet.Add(selectUserID);
        return true;
    }

    /// <summary>
    /// 선택한 가족 데이터인지 체크
    /// </summary>
    /// <param name="selectUserID"></param>
    /// <returns></returns>
    public bool IsSelectedFamily(long selectUserID)
    {
        // Rows get their starting check state from this when they are built.
        return m_SelectFamilyHashSet.Contains(selectUserID);
    }

    /// <summary>
    /// 게임오브젝트 찾기
    /// </summary>
    private void FindGameObjects()
    {
        m_BGSpriteObj = transform.Find("Anchor_TL/Offset/BGSprite").gameObject;
        m_ItemTitleObj = transform.Find("Anchor_TL/Offset/ItemTitle").gameObject;
        m_FamilyTitleUIObj = m_ItemTitleObj.transform.Find("FamilyTitleUI").gameObject;
        m_ItemPanelObj = transform.Find("Anchor_TL/Offset/ItemPanel").gameObject;
        m_FamilyItemUISrcObj = m_ItemPanelObj.transform.Find("FamilyItemUI").gameObject;
        m_FamilyItemUIBGSpriteObj = m_FamilyItemUISrcObj.transform.Find("BGSprite").gameObject;
        m_SelectedInviteBtnObj = transform.Find("Anchor_TL/Offset/ButtonUI/SelectedInvite").gameObject;
        m_SelectedInviteBtnLabelObj = m_SelectedInviteBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
        m_AllInviteBtnObj = transform.Find("Anchor_TL/Offset/ButtonUI/AllInvite").gameObject;
        m_AllInviteBtnLabelObj = m_AllInviteBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
        m_PageButtonsObj = transform.Find("Anchor_TR/Offset/ButtonUI/PageButtons").gameObject;
        m_PrevEndBtnObj = m_PageButtonsObj.transform.Find("PrevEnd").gameObject;
        m_PrevBtnObj = m_PageButtonsObj.transform.Find("Prev").gameObject;
        m_NextBtnObj = m_PageButtonsObj.transform.Find("Next").gameObject;
        m_NextEndBtnObj = m_PageButtonsObj.transform.Find("NextEnd").gameObject;
        m_MessageUIObj = transform.Find("Anchor_TM/Offset/MessageUI").gameObject;
        m_MessageBGSpriteObj = m_MessageUIObj.transform.Find("BGSprite").gameObject;
        m_MessageLabelObj = m_MessageUIObj.transform.Find("LabelOffset/MessageLabel").gameObject;
        m_MemberUIObj = transform.Find("Anchor_TR/Offset/InfoUI/Member").gameObject;
        m_MemberLabelObj = m_MemberUIObj.transform.Find("MemberLabel").gameObject;
        m_ScrollBarUIObj = transform.Find("Anchor_TR/Offset/ScrollBarUI").gameObject;
        m_ItemPanelObj = transform.Find("Anchor_TL/Offset/ItemPanel").gameObject;

        m_BGSprite = m_BGSpriteObj.GetComponent<UISprite>();
        m_ItemPanel = m_ItemPanelObj.GetComponent<UIPanel>();
        // One above the popup panel so the clipped rows draw over the popup background.
        m_ItemPanel.depth = m_PopupPanel.depth + 1;
        m_ItemDraggablePanel = m_ItemPanelObj.GetComponent<UIScrollView>();
        m_FamilyItemUIBoxCollider = m_FamilyItemUIBGSpriteObj.GetComponent<BoxCollider>();
        m_SelectedInviteBtnLabel = m_SelectedInviteBtnLabelObj.GetComponent<UILabel>();
        m_AllInviteBtnLabel = m_AllInviteBtnLabelObj.GetComponent<UILabel>();
        m_MessageBGSprite = m_MessageBGSpriteObj.GetComponent<UISprite>();
        m_MessageLabel = m_MessageLabelObj.GetComponent<UILabel>();
        m_MemberLabel = m_MemberLabelObj.GetComponent<UILabel>();

        // The title row and the row template start hidden; the template is only a source for
        // clones, and ClearListItem's DestroyChildren leaves it in place because it is inactive.
        m_FamilyTitleUIObj.SetActive(false);
        m_FamilyItemUISrcObj.SetActive(false);
    }

    /// <summary>
    /// 스크립트 초기화
    /// </summary>
    private void InitScripts()
    {
        // The two invite buttons are wired by message name on this GameObject, while the four page
        // buttons are wired as events on this component.
        GL.Inst.InstallButtonMsg(m_AllInviteBtnObj, gameObject, "OnAllInviteBtnClick");
        GL.Inst.InstallButtonMsg(m_SelectedInviteBtnObj, gameObject, "OnSelectedInviteBtnClick");

        GL.Inst.InstallButtonEvent(m_PrevBtnObj, this, "OnPrevClick");
        GL.Inst.InstallButtonEvent(m_NextBtnObj, this, "OnNextClick");
        GL.Inst.InstallButtonEvent(m_PrevEndBtnObj, this, "OnPrevEndClick");
        GL.Inst.InstallButtonEvent(m_NextEndBtnObj, this, "OnNextEndClick");
    }

    /// <summary>
    /// 스트레치
    /// </summary>
    private void DoStretch()
    {
        float screenW = GL.Inst.UICameraScreenSize.x;

        // Margins are subtracted from the UI camera width. With a width of 1280, the background
        // gets 1240, the message background 1220 and the message label 1180.
        GL.Inst.StretchUIWidget(m_BGSprite, screenW - 40);

        // Not used in this method.
        Vector3 fixVec = Vector3.zero;
        GL.Inst.StretchUIWidget(m_MessageBGSprite, screenW - 60);
        GL.Inst.StretchUIWidget(m_MessageLabel, screenW - 100);

        Vector4 clipRegion = m_ItemPanel.baseClipRegion;
        clipRegion.z = screenW - 100;
        // NGUI clip regions are (centerX, centerY, width, height). Putting the center at half the
        // width puts the left edge at the panel's local x of 0: width 1180 gives center 590.
        clipRegion.x = clipRegion.z / 2;
        m_ItemPanel.baseClipRegion = clipRegion;
    }

    /// <summary>
    /// UI 데이터 셋팅
    /// </summary>
    private void SetUIData()
    {
        // UI 텍스트
        m_SelectedInviteBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.InviteSelectedFamily);
        m_AllInviteBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.InviteAllFamily);
        m_MessageLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.NoInfoFamilyDataMessage);
        // Two format arguments, the current explore hero count and the exploration's maximum
        // member count, are passed into the localized member string.
        m_MemberLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ExploreMembers, m_ShrineExplorationInfoData.GetExploreHeroCount(false).ToString(), m_ShrineExplorationData.MemberMaxCount.ToString());
    }

    /// <summary>
    /// 리스트 아이템 삭제
    /// </summary>
    private void ClearListItem()
    {
        // Destroys the rows; the hidden FamilyItemUI template is inactive, so GL.DestroyChildren
        // keeps it.
        GL.Inst.DestroyChildren(m_ItemPanel.transform);
        // Every list section is hidden here, including the empty-list message, so
        // SetHellgateFamilyList can show exactly one of them afterwards.
        m_FamilyTitleUIObj.SetActive(false);
        m_BGSpriteObj.SetActive(false);
        m_ScrollBarUIObj.SetActive(false);
        m_ItemPanelObj.SetActive(false);
        m_MessageUIObj.SetActive(false);
    }

    /// <summary>
    /// 리스트 아이템 셋팅
    /// </summary>
    private void SetListItem()
    {
        ClearListItem();
        // The current page index is kept, so a refresh reloads the same page.
        RequestFamilyList();
    }

    /// <summary>
    /// 초대할 가족 목록 셋팅
    /// </summary>
    private void SetHellgateFamilyList()
    {
        List<FamilyData.FamilyMgrData> familyMgrDataList = m_UserInfoData.GetFamilyMgrDataList();
        int itemCount = familyMgrDataList.Count;

        // On an empty page only the message shows; the list, background and scroll bar stay hidden
        // from ClearListItem.
        if (itemCount <= 0)
        {
            ShowMessageUI();
            return;
        }
        
        // Sorts in place using FamilyMgrData's own comparison before the rows are laid out.
        familyMgrDataList.Sort();

        m_ScrollBarUIObj.SetActive(true);
        m_ItemPanelObj.SetActive(true);
        m_BGSpriteObj.SetActive(true);

        HellgateUserInvitePopupContentsUI.FamilyTitleUI familyTitleUI = m_FamilyTitleUIObj.GetComponent<HellgateUserInvitePopupContentsUI.FamilyTitleUI>();

        // The header component is added only once and is reused on later rebuilds.
        if (familyTitleUI == null)
        {
            // Deactivating before AddComponent defers the new component's Awake in Unity, so the
            // stretch width is set before Awake runs when the object is activated again.
            m_FamilyTitleUIObj.SetActive(false);
            familyTitleUI = m_FamilyTitleUIObj.AddComponent<HellgateUserInvitePopupContentsUI.FamilyTitleUI>();
            familyTitleUI.m_StretchXWidth = m_ItemPanel.baseClipRegion.z;
        }

        m_FamilyTitleUIObj.SetActive(true);

        GameObject addItem = null;
        Vector3 fixVec = Vector3.zero;
        HellgateFamilyItemUI familyItemUI = null;
        // Row pitch is the template background's Y scale times its collider height. A pitch of 80
        // puts row 2 at 160 below the template.
        float itemBoxHeight = m_FamilyItemUIBGSpriteObj.transform.localScale.y * m_FamilyItemUIBoxCollider.size.y;

        for (int i = 0; i < itemCount; ++i)
        {
            addItem = GameObject.Instantiate(m_FamilyItemUISrcObj) as GameObject;
            // Clones go under the same parent as the template, the item panel, so the panel clips
            // and scrolls them.
            addItem.transform.parent = m_FamilyItemUISrcObj.transform.parent;
            // Kept inactive while the component is added and filled, so its Awake sees the family
            // data, light list, owner and selection flag. SetActive(true) below then wakes it.
            addItem.SetActive(false);
            fixVec = m_FamilyItemUISrcObj.transform.localPosition;
            fixVec.y -= itemBoxHeight * i;
            addItem.transform.localPosition = fixVec;

            familyItemUI = addItem.AddComponent<HellgateFamilyItemUI>();
            familyItemUI.m_StretchXWidth = m_ItemPanel.baseClipRegion.z;
            familyItemUI.m_FamilyData = familyMgrDataList[i];
            familyItemUI.m_LightDataList = m_LightDataList;
            familyItemUI.m_ContentsUI = this;
            familyItemUI.m_IsSelected = IsSelectedFamily(familyMgrDataList[i].UserID);

            addItem.SetActive(true);
        }

        // After a rebuild the scroll view moves back to its starting position so a new page opens
        // at the top.
        m_ItemDraggablePanel.ResetPosition();
    }

    #region BundyEvent
    /// <summary>
    /// 전체초대 버튼 클릭
    /// </summary>
    private void OnAllInviteBtnClick()
    {
        GL.Inst.ShowConfirmPopup(GLEnum.MessageStringType.HeroInviteTitle, GLEnum.MessageStringType.HeroInviteAllFamilyConfirm, (bool isOK) =>
        {
            if (isOK == true)
            {
                GL.Inst.ShowQLoadingPopup();
                // An empty ID list goes out with the all-family target type; no individual IDs are
                // sent for this button.
                List<long> selectUserIDList = new List<long>();
                GL.Inst.HttpNetMgr.ShrineExplorationInvite((int)GLEnum.ExploreInviteTargetType.InviteAllFamily, m_ShrineExplorationInfoData.ExplorationID, selectUserIDList, ShrineExplorationInviteCallBack);
            }
        });
    }

    /// <summary>
    /// 선택 초대 버튼 클릭
    /// </summary>
    private void OnSelectedInviteBtnClick()
    {
        // With nothing selected the button does nothing, and no confirmation appears.
        if (m_SelectFamilyHashSet.Count == 0)
        {
            return;
        }

        GL.Inst.ShowConfirmPopup(GLEnum.MessageStringType.HeroInviteTitle, GLEnum.MessageStringType.HeroInviteSelectedFamilyConfirm, (bool isOK) =>
        {
            if (isOK == true)
            {
                GL.Inst.ShowQLoadingPopup();
                // The snapshot is taken when the player confirms, so it includes IDs picked on
                // other pages.
                List<long> selectUserIDList = new List<long>(m_SelectFamilyHashSet);
                GL.Inst.HttpNetMgr.ShrineExplorationInvite((int)GLEnum.ExploreInviteTargetType.InviteSelectedFamily, m_ShrineExplorationInfoData.ExplorationID, selectUserIDList, ShrineExplorationInviteCallBack);
            }
        });
    }

    /// <summary>
    /// 초대 콜백
    /// </summary>
    /// <param name="cbData">CB데이터</param>
    private void ShrineExplorationInviteCallBack(CommonCBData cbData)
    {
        // A failed check returns before HideLoadingPopup below.
        if (GL.Inst.CheckNTCommonCBData(cbData) == false)
        {			
			return;
		}

        GL.Inst.HideLoadingPopup();

        ShrineExplorationInviteCBData shrineExplorationInviteCBData = cbData as ShrineExplorationInviteCBData;        

        switch (shrineExplorationInviteCBData.InviteResCode)
        {
            case (int)GLEnum.ExploreInviteResCode.InviteSuccess:
                {
                    GL.Inst.ShowInstantMessage(GLEnum.MessageStringType.HeroInviteSuccess);
                    // Server time is stored as the last invite time on the shared exploration data
                    // before the popup closes.
                    m_ShrineExplorationInfoData.InviteTime = GL.Inst.TimeMgr.ServerTime;
                    m_HellgateUserInvitePopup.ClosePopup();
                }
                break;
            case (int)GLEnum.ExploreInviteResCode.ShrineInspect:
                {
                    // Only this result uses InvalidShrineAlertCallBack, which does not close the
                    // invite popup.
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.InvalidTargetMessage, InvalidShrineAlertCallBack);
                }
                break;
            case (int)GLEnum.ExploreInviteResCode.BeginnerCannotInvite:
                {
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.HeroInviteFailBeginner, AlertCallBack);
                }
                break;
            case (int)GLEnum.ExploreInviteResCode.TargetIsBeginner:
                {
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.InvalidTargetMessage, AlertCallBack);
                }
                break;
            case (int)GLEnum.ExploreInviteResCode.AlreadyInvited:
                {
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.InvalidTargetMessage, AlertCallBack);
                }
                break;
            case (int)GLEnum.ExploreInviteResCode.ExploreStarted:
                {
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.HeroInviteTitle, GLEnum.MessageStringType.HeroInviteFailExplorationAlreadyStart, AlertCallBack);
                }
                break;
            case (int)GLEnum.ExploreInviteResCode.ExploreRestartCooltime:
                {
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.HeroInviteTitle, GLEnum.MessageStringType.HeroInviteFailExplorationRestartCooltime, AlertCallBack);
                }
                break;
            case (int)GLEnum.ExploreInviteResCode.AlreadyParticipation:
                {
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.HeroInviteTitle, GLEnum.MessageStringType.HeroInviteFailExplorationAlreadyJoin, AlertCallBack);
                }
                break;
            case (int)GLEnum.ExploreInviteResCode.InviteCooltime:
                {
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.HeroInviteTitle, GLEnum.MessageStringType.HeroInviteFailExplorationInviteCooltime, AlertCallBack);
                }
                break;
            case (int)GLEnum.ExploreInviteResCode.FullMemeber:
                {
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.HeroInviteTitle, GLEnum.MessageStringType.HeroInviteFailFullMemeber, AlertCallBack);
                }
                break;
            // Any unlisted result code falls back to the generic invalid-target alert, which
            // closes the popup.
            default:
                GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.InvalidTargetMessage, AlertCallBack);
                break;
        }
    }
    #endregion BundyEvent

    /// <summary>
    /// 얼럿 콜백
    /// </summary>
    private void AlertCallBack(bool ok)
    {
        // Closes the popup however the alert was dismissed; the ok flag is ignored.
        m_HellgateUserInvitePopup.ClosePopup();
    }

    /// <summary>
    /// 얼럿 콜백
    /// </summary>
    private void InvalidShrineAlertCallBack(bool ok)
    {
        // 내 성지로 가기
        if (DM.Inst.UserInfoData.CurrTerritoryData.IsShrine)
        {
            // Requests a move to the primary territory only while the current territory is a
            // shrine; otherwise the alert just closes and the invite popup stays open.
            GL.Inst.RequestSetCurrentTerritory(DM.Inst.UserInfoData.PrimaryTerritoryID);
        }
    }

    #region PageControl
    /// <summary>
    /// 이전 클릭(-1)
    /// </summary>
    private void OnPrevClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        // On the first page no request is sent; a "no previous" notice shows instead.
        if (m_CurrPageIndex > 0)
        {
            --m_CurrPageIndex;
            RequestFamilyList();
        }
        else
        {
            GL.Inst.ShowInstantMessage(GLEnum.MessageStringType.NoInfoPrevMessage);
        }
    }

    /// <summary>
    /// 다음 클릭(+1)
    /// </summary>
    private void OnNextClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        // Example: 23 families at 10 per page gives 3 pages, so Next works from index 0 or 1 and
        // shows the "no next" notice at 2.
        long totalPageCount = GetTotalPageCount();

        if (m_CurrPageIndex < (totalPageCount - 1))
        {
            ++m_CurrPageIndex;
            RequestFamilyList();
        }
        else
        {
            GL.Inst.ShowInstantMessage(GLEnum.MessageStringType.NoInfoNextMessage);
        }
    }

    /// <summary>
    /// 시작끝 클릭
    /// </summary>
    private void OnPrevEndClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        // Re-requesting page 0 while already on it is skipped in favour of the notice.
        if (m_CurrPageIndex != 0)
        {
            m_CurrPageIndex = 0;
            RequestFamilyList();
        }
        else
        {
            GL.Inst.ShowInstantMessage(GLEnum.MessageStringType.NoInfoPrevMessage);
        }
    }

    /// <summary>
    /// 마지막끝 클릭
    /// </summary>
    private void OnNextEndClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        int totalPageCount = GetTotalPageCount();

        // The count check keeps an empty result (0 pages) from setting the index to -1.
        if (totalPageCount > 0 && m_CurrPageIndex != (totalPageCount - 1))
        {
            m_CurrPageIndex = (totalPageCount - 1);
            RequestFamilyList();
        }
        else
        {
            GL.Inst.ShowInstantMessage(GLEnum.MessageStringType.NoInfoNextMessage);
        }
    }
    #endregion PageControl

    /// <summary>
    /// 메세지 UI 보여주기
    /// </summary>
    private void ShowMessageUI()
    {
        m_MessageUIObj.SetActive(true);
    }

    /// <summary>
    /// 전체 페이지 수 얻기
    /// </summary>
    /// <returns>전체 페이지 수</returns>
    private int GetTotalPageCount()
    {
        // The double division makes Ceiling round up partial pages: 23 / 10 = 2.3 gives 3. It
        // depends on both fields having come from a list response.
        return (int)Math.Ceiling((double)m_TotalFamilyCount / m_CountPerPage);
    }

    /// <summary>
    /// 가족 목록 요청
    /// </summary>
    private void RequestFamilyList()
    {
        GL.Inst.ShowLoadingPopup();
        // Rows are replaced only in the callback, after the server answers for this page index.
        GL.Inst.HttpNetMgr.FamilyMgrList(m_CurrPageIndex, RequestFamilyListCallBack);
    }

    /// <summary>
    /// 가족 목록 요청 콜백
    /// </summary>
    /// <param name="cbData">CB데이터</param>
    private void RequestFamilyListCallBack(CommonCBData cbData)
    {
        if (GL.Inst.CheckNTCommonCBData(cbData) == false)
        {
			return;
		}

        GL.Inst.HideLoadingPopup();

        FamilyMgrListCBData familyMgrListCBData = cbData as FamilyMgrListCBData;

        // Paging values are refreshed on every response, so the Next and NextEnd bounds follow the
        // latest totals.
        m_CountPerPage = familyMgrListCBData.CountPerPage;
        m_TotalFamilyCount = familyMgrListCBData.FamilyCount;

        ClearListItem();
        SetHellgateFamilyList();
    }

    /// <summary>
    /// Header row shown above the family rows. Its labels are filled once in Awake with localized
    /// column titles.
    /// </summary>
    private class FamilyTitleUI : PopupCommonItemUIBase
    {
        // Object
        private GameObject m_VIPLabelObj;
        private GameObject m_RankingLabelObj;
        private GameObject m_LordNameLabelObj;
        private GameObject m_ContributionLabelObj;
        private GameObject m_LastLoginLabelObj;

        // Script
        private UILabel m_VIPLabel;
        private UILabel m_RankingLabel;
        private UILabel m_LordNameLabel;
        private UILabel m_ContributionLabel;
        private UILabel m_LastLoginLabel;

        /// <summary>
        /// 초기화
        /// </summary>
        override protected void Awake()
        {
            base.Awake();

            SetUIData();
        }

        /// <summary>
        /// 게임오브젝트 찾기
        /// </summary>
        override protected void FindGameObject()
        {
            base.FindGameObject();

            m_VIPLabelObj = m_AnchorLOffsetObj.transform.Find("VIPLabel").gameObject;
            m_RankingLabelObj = m_AnchorLOffsetObj.transform.Find("RankingLabel").gameObject;
            m_LordNameLabelObj = m_AnchorLOffsetObj.transform.Find("LordNameLabel").gameObject;
            m_ContributionLabelObj = m_AnchorLOffsetObj.transform.Find("ContributionLabel").gameObject;
            m_LastLoginLabelObj = m_AnchorLOffsetObj.transform.Find("LastLoginLabel").gameObject;

            m_VIPLabel = m_VIPLabelObj.GetComponent<UILabel>();
            m_RankingLabel = m_RankingLabelObj.GetComponent<UILabel>();
            m_LordNameLabel = m_LordNameLabelObj.GetComponent<UILabel>();
            m_ContributionLabel = m_ContributionLabelObj.GetComponent<UILabel>();
            m_LastLoginLabel = m_LastLoginLabelObj.GetComponent<UILabel>();
        }

        /// <summary>
        /// 스트레치
        /// </summary>
        override protected void DoStretch()
        {
            BoxCollider boxCollider = m_BGSpriteObj.GetComponent<BoxCollider>();
            Vector2 itemSize = boxCollider.size;

            // The collider height is read before the base stretch and put back afterwards, so only
            // its width follows the stretch. For example, (100, 80) stretched to 1180 wide ends as
            // (1180, 80).
            base.DoStretch();

            itemSize.x = boxCollider.size.x;
            boxCollider.size = itemSize;
        }

        /// <summary>
        /// UI 데이터 셋팅
        /// </summary>
        private void SetUIData()
        {
            // UI 텍스트
            m_VIPLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.FamilyTitleVIP);
            m_RankingLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.FamilyTitleRanking);
            m_LordNameLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.FamilyTitleLordName);
            m_ContributionLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.FamilyTitleContribution);
            m_LastLoginLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.FamilyTitleLastLogin);
        }
    }

}
