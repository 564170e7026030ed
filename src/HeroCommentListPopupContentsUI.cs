/*
 * Fills the hero comment list popup. Start finds the UI nodes and stretches widths to the screen.
 * It then fills the hero profile and, only when hero data exists, wires the buttons, builds the
 * star marks, lays out the greeting and requests the first page. The server reply is handled by
 * HeroCommentListCallBack, which rebuilds the rows from DM.Inst.HeroCommentData by cloning the
 * hidden ItemSrc template. Paging keeps a zero-based page index, and every page change, write or
 * row reload sends a new request. Update holds the star animation back until
 * STARMARK_ANIM_STARTTIME seconds have passed.
 */
using System;
using UnityEngine;

public class HeroCommentListPopupContentsUI : MonoBehaviour
{
    /// <summary>
    /// Spacing added between adjacent stars in local units.
    /// </summary>
    private const float STARMARK_GAP = 1.0f;
    /// <summary>
    /// The negative gaps for grades 6 and 7–8 make neighbouring stars overlap so longer rows stay
    /// compact.
    /// </summary>
    private const float STARMARK_LEVEL6_GAP = -2.0f;
    private const float STARMARK_LEVEL7_GAP = -4.0f;
    private const float STARMARK_ANIM_STARTTIME = 0.2f;    // Unity UI의 PopupInvisibleFwd01_ANI의 마지막 Frame의 시간이 0.2 
    /// <summary>
    /// Length of both star arrays, so at most this many star clones exist.
    /// </summary>
    private const int MAX_HERO_GRADE = 8;

    /// <summary>
    /// These three fields are assigned by HeroCommentListPopup.InitScripts and are read from Start
    /// onward.
    /// </summary>
    public HeroCommentListPopup m_HeroCommentListPopup = null;
    public UIPanel m_HeroCommentListPopupPanel = null;
    public HeroUnitData m_HeroUnitData = null;

    // HeroProfile
    private GameObject m_HeroProfileUIObj = null;
    private GameObject m_ProfileSpriteObj = null;
    private GameObject m_IconBGSpriteObj = null;
    private GameObject m_HeroNameLabelObj = null;
    private GameObject m_StarMarkSpriteObj = null;
    private GameObject m_NoticeUIObj = null;
    private GameObject m_NoticeSpriteObj = null;
    private GameObject m_NoticeLabelObj = null;

    // CommentList
    private GameObject m_CommentListUIObj = null;
    private GameObject m_CommentListBGSpriteObj = null;
    private GameObject m_CommentItemPanelObj = null;
    private GameObject m_CommentItemSrcObj = null;
    private GameObject m_CommentItemBGSpriteObj = null;
    private GameObject m_MessageUIObj = null;
    private GameObject m_MessageBGSpriteObj = null;
    private GameObject m_MessageLabelObj = null;

    // Write
    private GameObject m_ListBtnUIObj = null;
    private GameObject m_WriteBtnObj = null;
    private GameObject m_WriteBtnLabelObj = null;

    // Paging
    private GameObject m_PagingBtnObj = null;
    private GameObject m_PrevBtnObj = null;
    private GameObject m_NextBtnObj = null;
    private GameObject m_PrevEndBtnObj = null;
    private GameObject m_NextEndBtnObj = null;

    // Etc
    private GameObject m_CommentListScrollBarUIObj = null;

    private UISprite m_ProfileSprite = null;
    private UISprite m_IconBGSprite = null;
    private UILabel m_HeroNameLabel = null;
    private UISprite m_StarMarkSprite = null;
    private UISprite m_NoticeSprite = null;
    private UILabel m_NoticeLabel = null;
    private UISprite m_CommentListBGSprite = null;
    private UIPanel m_CommentItemPanel = null;
    private UIScrollView m_CommentItemDraggablePanel = null;
    private BoxCollider m_CommentItemBGBoxCollider = null;
    private UISprite m_MessageBGSprite = null;
    private UILabel m_MessageLabel = null;
    private UILabel m_WriteBtnLabel = null;

    /// <summary>
    /// Profile depth from the prefab, before the atlas number is added in SetUIData.
    /// </summary>
    private int m_DefaultProfileDepth = 0;

    /// <summary>
    /// Entries are nulled once their animation starts, so each star animates at most once.
    /// </summary>
    private HeroCardStarMarkAnim[] m_StarMarkAnimArray = null;
    private GameObject[] m_HeroStarObjArray = null;

    private bool m_IsStarMarkAnimStarted = false;
    /// <summary>
    /// Accumulated Time.deltaTime, compared against STARMARK_ANIM_STARTTIME.
    /// </summary>
    private float m_ShowingDeltaTime = 0.0f;

    /// <summary>
    /// Zero-based page sent to the server; write and reload paths reset it to 0.
    /// </summary>
    private int m_CurrPageIndex = 0;

    /// <summary>
    /// Both values are taken from the latest successful reply and feed GetTotalPageCount.
    /// </summary>
    private int m_CountPerPage = 0;
    private long m_TotalItemCount = 0;

    private void Awake()
    {
        m_StarMarkAnimArray = new HeroCardStarMarkAnim[MAX_HERO_GRADE];
        m_HeroStarObjArray = new GameObject[MAX_HERO_GRADE];
        m_CurrPageIndex = 0;
    }

    // Use this for initialization
    private void Start()
    {
        // FindGameObjects must run first, because DoStretch and SetUIData use the references it
        // fills and SetUIData needs m_DefaultProfileDepth.
        FindGameObjects();
        DoStretch();
        SetUIData();
        // SetUIData has already deactivated the object when hero data is null; everything below
        // reads m_HeroUnitData.
        if (null == m_HeroUnitData)
        {
            return;
        }
        InitScripts();
        MakeStarMark();
        SetGreetingMessageUI();
        ReqHeroCommentList();
    }

    // Update is called once per frame
    private void Update()
    {
        if (false == m_IsStarMarkAnimStarted)
        {
            // Time.deltaTime is scaled by the time scale, so at 60 fps and normal speed the stars
            // start after about 12 frames.
            m_ShowingDeltaTime += Time.deltaTime;
            if (m_ShowingDeltaTime >= STARMARK_ANIM_STARTTIME)
            {
                m_IsStarMarkAnimStarted = true;
                StartStarMarkAnim();
            }
        }
    }

    private void FindGameObjects()
    {
        // HeroProfile
        m_HeroProfileUIObj = transform.Find("Anchor_TL/Offset/HeroProfileUI").gameObject;
        m_ProfileSpriteObj = m_HeroProfileUIObj.transform.Find("ProfileSprite").gameObject;
        m_IconBGSpriteObj = m_HeroProfileUIObj.transform.Find("IconBGSprite").gameObject;
        m_HeroNameLabelObj = m_HeroProfileUIObj.transform.Find("NameLabel").gameObject;
        m_StarMarkSpriteObj = m_HeroProfileUIObj.transform.Find("StarMarkSprite").gameObject;
        m_NoticeUIObj = m_HeroProfileUIObj.transform.Find("NoticeUI").gameObject;
        m_NoticeSpriteObj = m_NoticeUIObj.transform.Find("NoticeSprite").gameObject;
        m_NoticeLabelObj = m_NoticeUIObj.transform.Find("LabelOffset/NoticeLabel").gameObject;

        // CommentList
        m_CommentListUIObj = transform.Find("Anchor_TL/Offset/CommentListUI").gameObject;
        m_CommentListBGSpriteObj = m_CommentListUIObj.transform.Find("BGSprite").gameObject;
        m_CommentItemPanelObj = m_CommentListUIObj.transform.Find("ItemPanel").gameObject;
        m_CommentItemSrcObj = m_CommentItemPanelObj.transform.Find("ItemSrc").gameObject;
        m_CommentItemBGSpriteObj = m_CommentItemSrcObj.transform.Find("BGSprite").gameObject;
        m_MessageUIObj = transform.Find("Anchor_TM/Offset/MessageUI").gameObject;
        m_MessageBGSpriteObj = m_MessageUIObj.transform.Find("BGSprite").gameObject;
        m_MessageLabelObj = m_MessageUIObj.transform.Find("LabelOffset/MessageLabel").gameObject;

        // Write
        m_ListBtnUIObj = transform.Find("Anchor_TR/Offset/ListBtnUI").gameObject;
        m_WriteBtnObj = m_ListBtnUIObj.transform.Find("WriteBtn").gameObject;
        m_WriteBtnLabelObj = m_WriteBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;

        // Paging
        m_PagingBtnObj = m_ListBtnUIObj.transform.Find("PagingBtnUI").gameObject;
        m_PrevBtnObj = m_PagingBtnObj.transform.Find("Prev").gameObject;
        m_NextBtnObj = m_PagingBtnObj.transform.Find("Next").gameObject;
        m_PrevEndBtnObj = m_PagingBtnObj.transform.Find("PrevEnd").gameObject;
        m_NextEndBtnObj = m_PagingBtnObj.transform.Find("NextEnd").gameObject;

        // Etc
        m_CommentListScrollBarUIObj = transform.Find("Anchor_TR/Offset/CommentListScrollBarUI").gameObject;

        m_ProfileSprite = m_ProfileSpriteObj.GetComponent<UISprite>();
        m_IconBGSprite = m_IconBGSpriteObj.GetComponent<UISprite>();
        m_HeroNameLabel = m_HeroNameLabelObj.GetComponent<UILabel>();
        m_StarMarkSprite = m_StarMarkSpriteObj.GetComponent<UISprite>();
        m_NoticeSprite = m_NoticeSpriteObj.GetComponent<UISprite>();
        m_NoticeLabel = m_NoticeLabelObj.GetComponent<UILabel>();
        m_CommentListBGSprite = m_CommentListBGSpriteObj.GetComponent<UISprite>();
        m_CommentItemPanel = m_CommentItemPanelObj.GetComponent<UIPanel>();
        m_CommentItemDraggablePanel = m_CommentItemPanelObj.GetComponent<UIScrollView>();
        m_CommentItemBGBoxCollider = m_CommentItemBGSpriteObj.GetComponent<BoxCollider>();
        m_MessageBGSprite = m_MessageBGSpriteObj.GetComponent<UISprite>();
        m_MessageLabel = m_MessageLabelObj.GetComponent<UILabel>();
        m_WriteBtnLabel = m_WriteBtnLabelObj.GetComponent<UILabel>();

        // The comment panel's depth is one above the popup panel, so the rows draw over the popup.
        m_CommentItemPanel.depth = m_HeroCommentListPopupPanel.depth + 1;
        // List, message, paging and scroll bar stay hidden until the first reply chooses between
        // rows and the empty message.
        m_CommentListUIObj.SetActive(false);
        m_MessageUIObj.SetActive(false);
        m_PagingBtnObj.SetActive(false);
        // ItemSrc serves only as a template for clones and stays hidden itself.
        m_CommentItemSrcObj.SetActive(false);
        m_CommentListScrollBarUIObj.SetActive(false);

        m_DefaultProfileDepth = m_ProfileSprite.depth;
    }

    private void DoStretch()
    {
        var popupWidth = GL.Inst.UICameraScreenSize.x;

        // NGUI's clip region holds the centre in x and the width in z. For a 1280 wide screen the
        // width is 1170 and the centre 585, so the clip starts at local x 0.
        var region = m_CommentItemPanel.baseClipRegion;
        region.z = popupWidth - 110.0f;
        region.x = region.z / 2.0f;
        m_CommentItemPanel.baseClipRegion = region;

        var writeBtnLocalPos = m_WriteBtnObj.transform.localPosition;
        // With 1280 the write button sits at x -1230.
        writeBtnLocalPos.x = -(popupWidth - 50.0f);
        m_WriteBtnObj.transform.localPosition = writeBtnLocalPos;

        // Continuing the 1280 example: list background 1240, message background 1220, message
        // label 1180.
        GL.Inst.StretchUIWidget(m_CommentListBGSprite, popupWidth - 40.0f);
        GL.Inst.StretchUIWidget(m_MessageBGSprite, popupWidth - 60.0f);
        GL.Inst.StretchUIWidget(m_MessageLabel, popupWidth - 100.0f);
    }

    private void SetUIData()
    {
        // The message label always holds the empty-list text; callbacks only toggle its
        // visibility.
        m_MessageLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroCommentEmpty);
        m_WriteBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroCommentWrite);

        if (null == m_HeroUnitData)
        {
            // Without hero data the whole contents object is hidden. Start then skips the later
            // steps, which read m_HeroUnitData.
            gameObject.SetActive(false);
        }
        else
        {
            var pathName = m_HeroUnitData.ProfileSpriteName;

            var atlas = GL.Inst.LoadResMgrHeroProfileAtlas(m_HeroUnitData.ProfileSpriteName);
            m_ProfileSprite.atlas = atlas;
            // If the atlas lacks the profile sprite, the sprite named TransParent is shown
            // instead.
            m_ProfileSprite.spriteName = GL.Inst.HasAtlasSprite(atlas, pathName) ? pathName : "TransParent";
            // The final depth is the saved default plus whatever GetAtlasNumber returns for the
            // loaded atlas.
            m_ProfileSprite.depth = m_DefaultProfileDepth + GL.Inst.GetAtlasNumber(atlas);

            if (string.IsNullOrEmpty(m_HeroUnitData.Modifier))
            {
                m_HeroNameLabel.text = DM.Inst.GetHeroUnitName(m_HeroUnitData, DM.Inst.UserInfoData.NickName);
            }
            else
            {
                // A non-empty Modifier is appended to the name through the pen name format string.
                m_HeroNameLabel.text = DM.Inst.GetHeroUnitName(m_HeroUnitData, DM.Inst.UserInfoData.NickName) + GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroPenNameFormat, m_HeroUnitData.Modifier);
            }

            m_IconBGSprite.spriteName = SNConst.GetArmMarkSpriteName(m_HeroUnitData.SectionType);
        }
    }

    private void InitScripts()
    {
        // Buttons call these handlers by method name on this object, so renaming a handler breaks
        // its button.
        GL.Inst.InstallButtonMsg(m_WriteBtnObj, gameObject, "OnWriteBtnClick");
        GL.Inst.InstallButtonMsg(m_PrevBtnObj, gameObject, "OnPrevClick");
        GL.Inst.InstallButtonMsg(m_NextBtnObj, gameObject, "OnNextClick");
        GL.Inst.InstallButtonMsg(m_PrevEndBtnObj, gameObject, "OnPrevEndClick");
        GL.Inst.InstallButtonMsg(m_NextEndBtnObj, gameObject, "OnNextEndClick");
    }

    private void ClearListItem()
    {
        // Also hides the empty message, so the callback can decide afresh which of list or message
        // to show.
        GL.Inst.DestroyChildren(m_CommentItemPanel.transform);
        m_MessageUIObj.SetActive(false);
    }

    private void ReqHeroCommentList()
    {
        // The loading popup is hidden inside the callback's success branch.
        GL.Inst.ShowLoadingPopup();

        // Sends the hero ID and the current page index; the reply arrives in
        // HeroCommentListCallBack.
        GL.Inst.HttpNetMgr.HeroCommentList(m_HeroUnitData.ID, m_CurrPageIndex, HeroCommentListCallBack);
    }

    private void HeroCommentListCallBack(CommonCBData cbData)
    {
        if (true == GL.Inst.CheckNTCommonCBData(cbData))
        {
            GL.Inst.HideLoadingPopup();
            ClearListItem();

            // The reply is cast to HeroCommentListCBData to read the paging fields.
            var hCBData = cbData as HeroCommentListCBData;

            // 페이징 사용을 위한 정보
            m_CountPerPage = hCBData.CountPerPage;
            m_TotalItemCount = hCBData.CommentCount;

            // The rows come from the shared comment data in DM, not from cbData itself.
            var userCommentList = DM.Inst.HeroCommentData.GetUserCommentList;

            bool isListEmpty = (0 == userCommentList.Count);
            m_CommentListUIObj.SetActive(!isListEmpty);
            m_MessageUIObj.SetActive(isListEmpty);
            m_PagingBtnObj.SetActive(!isListEmpty);
            m_CommentListScrollBarUIObj.SetActive(!isListEmpty);

            if (true == isListEmpty)
            {
                return;
            }

            int index = 0;
            // Row pitch is the template collider height truncated to int. With a height of 95.6
            // the pitch is 95, so the row at index 2 sits 190 below the template.
            var gap = (int)m_CommentItemBGBoxCollider.size.y;

            foreach (var iter in userCommentList)
            {
                var newItemObj = Instantiate(m_CommentItemSrcObj) as GameObject;
                // Clones share the template's parent, so they sit inside the clipped item panel.
                newItemObj.transform.parent = m_CommentItemSrcObj.transform.parent;
                newItemObj.transform.localScale = Vector2.one;
                // The clone stays inactive while its CommentBoardItemUI fields are set, and is
                // activated only afterwards.
                newItemObj.SetActive(false);

                var localPos = m_CommentItemSrcObj.transform.localPosition;
                localPos.y -= gap * index;
                newItemObj.transform.localPosition = localPos;

                var itemScript = newItemObj.AddComponent<CommentBoardItemUI>();
                itemScript.m_HeroID = m_HeroUnitData.ID;
                itemScript.m_UserComment = iter;
                // After a row-level change, the list returns to the first page and marks the owner
                // popup so its reload callback fires on close.
                itemScript.m_ReloadCallBack = () =>
                {
                    m_CurrPageIndex = 0;
                    m_HeroCommentListPopup.m_IsReload = true;
                    ReqHeroCommentList();
                };

                newItemObj.SetActive(true);

                index++;
            }

            // Returns the scroll view to its start after the old rows are replaced.
            m_CommentItemDraggablePanel.ResetPosition();
        }
    }

    private void OnWriteBtnClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        var popup = GL.Inst.PopupMgr.ShowPopup<HeroCommentPopup>();
        popup.m_HeroID = m_HeroUnitData.ID;
        // A null comment opens the editor for a new comment rather than an existing one.
        popup.m_UserComment = null;
        // Once the editor reports a change, the list restarts at page 0 and flags the owner popup
        // for reload.
        popup.m_DataChangeCallBack = () =>
        {
            m_CurrPageIndex = 0;
            m_HeroCommentListPopup.m_IsReload = true;
            ReqHeroCommentList();
        };
    }

    private void OnPrevClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        // On page 0 there is no earlier page, so only a message is shown.
        if (0 < m_CurrPageIndex)
        {
            m_CurrPageIndex--;
            ReqHeroCommentList();
        }
        else
        {
            GL.Inst.ShowInstantMessage(GLEnum.MessageStringType.NoInfoPrevMessage);
        }
    }

    private void OnNextClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        // Example: 23 comments at 10 per page give 3 pages, indexes 0 to 2, so Next advances only
        // while the index is below 2.
        var totalPageCount = GetTotalPageCount();

        if (m_CurrPageIndex < (totalPageCount - 1))
        {
            m_CurrPageIndex++;
            ReqHeroCommentList();
        }
        else
        {
            GL.Inst.ShowInstantMessage(GLEnum.MessageStringType.NoInfoNextMessage);
        }
    }

    private void OnPrevEndClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        if (0 != m_CurrPageIndex)
        {
            m_CurrPageIndex = 0;
            ReqHeroCommentList();
        }
        else
        {
            GL.Inst.ShowInstantMessage(GLEnum.MessageStringType.NoInfoPrevMessage);
        }
    }

    private void OnNextEndClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        var totalPageCount = GetTotalPageCount();

        // The count check keeps the jump from targeting index -1 when there are no pages.
        if ((0 < totalPageCount) && (m_CurrPageIndex != (totalPageCount - 1)))
        {
            m_CurrPageIndex = totalPageCount - 1;
            ReqHeroCommentList();
        }
        else
        {
            GL.Inst.ShowInstantMessage(GLEnum.MessageStringType.NoInfoNextMessage);
        }
    }

    private int GetTotalPageCount()
    {
        // Ceiling division: 20 items at 10 per page give 2 pages, and 21 give 3.
        return (int)Math.Ceiling((double)m_TotalItemCount / m_CountPerPage);
    }

    private void MakeStarMark()
    {
        // Widths are multiplied by local scale to get their on-screen size in the parent's space.
        float heroProfileWidth = m_ProfileSprite.width * m_ProfileSprite.transform.localScale.x;
        float heroStarWidth = m_StarMarkSprite.width * m_StarMarkSprite.transform.localScale.x;
        float gap = CalcStarGep();

        GameObject newObj = null;
        HeroCardStarMarkAnim starAnim = null;
        Vector3 localPos = Vector3.zero;

        // Every slot gets a clone spaced by star width plus gap. For a width of 30 at grade 6 the
        // step is 28, so star i sits 28·i right of the template.
        for (int i = 0; i < MAX_HERO_GRADE; ++i)
        {
            newObj = Instantiate(m_StarMarkSpriteObj) as GameObject;
            newObj.transform.parent = m_StarMarkSpriteObj.transform.parent;

            localPos = m_StarMarkSpriteObj.transform.localPosition;
            localPos.x += (heroStarWidth + gap) * i;
            newObj.transform.localPosition = localPos;
            newObj.transform.localScale = m_StarMarkSpriteObj.transform.localScale;

            newObj.SetActive(false);

            starAnim = newObj.AddComponent<HeroCardStarMarkAnim>();
            starAnim.m_Index = i;
            // Each star slides from half the profile width to its laid-out x.
            starAnim.m_AnimStartPosX = heroProfileWidth / 2.0f;
            starAnim.m_AnimTargetPosX = newObj.transform.localPosition.x;
            starAnim.m_IgnoreTimeScale = false;
            m_StarMarkAnimArray[i] = starAnim;

            // Only the first Grade clones are visible; the rest stay hidden.
            newObj.SetActive(i < m_HeroUnitData.Grade);

            m_HeroStarObjArray[i] = newObj;
        }
    }

    private void StartStarMarkAnim()
    {
        // Walks only the first Grade entries, which are the visible stars.
        for (int i = 0; i < m_HeroUnitData.Grade; ++i)
        {
            if (null != m_StarMarkAnimArray[i])
            {
                m_StarMarkAnimArray[i].StartAnim();
                m_StarMarkAnimArray[i] = null;
            }
        }
    }

    private void SetGreetingMessageUI()
    {
        m_NoticeLabel.text = m_HeroUnitData.Greeting;

        // notice bg
        var maxWith = GL.Inst.UICameraScreenSize.x - m_HeroNameLabel.width - 200.0f;            // 펜 네임을 고려하여... 그냥대충...처리함..ㅠㅠ
        // Example: screen 1280 with a 300 wide name label gives a max of 780 and a label width of
        // 750. A printed width of 400 then passes 425 to the stretch call.
        m_NoticeLabel.width = (int)maxWith - 30;
        GL.Inst.StretchUIWidget(m_NoticeSprite, m_NoticeSprite.width, Mathf.Min(m_NoticeLabel.printedSize.x + 25, maxWith));

        // notice pos
        float heroNameEndPos = m_HeroNameLabelObj.transform.localPosition.x + m_HeroNameLabel.width;
        float heroStarWidth = m_StarMarkSprite.width * m_StarMarkSprite.transform.localScale.x;
        // Matches the star row width plus 60. For grade 5 with width 30 and gap 1, this is 150 + 4
        // + 60 = 214.
        float heroStarAllWidth = (m_HeroUnitData.Grade * heroStarWidth) + ((m_HeroUnitData.Grade - 1) * CalcStarGep()) + 60;

        Vector2 uiPos = m_NoticeUIObj.transform.localPosition;
        // The notice is placed past whichever ends further right, the name or the star row, plus
        // half the notice height and 20.
        uiPos.x = Math.Max(heroNameEndPos, heroStarAllWidth) + (m_NoticeSprite.height / 2.0f) + 20;
        m_NoticeUIObj.transform.localPosition = uiPos;
    }

    private float CalcStarGep()
    {
        // Grade is cast to int: 6 maps to -2, 7 and 8 map to -4, and every other grade maps to 1.
        switch ((int)m_HeroUnitData.Grade)
        {
            case 6:
                return STARMARK_LEVEL6_GAP;

            case 7:
            case 8:
                return STARMARK_LEVEL7_GAP;

            default:
                return STARMARK_GAP;
        }
    }
}
