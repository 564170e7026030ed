/// <summary>
/// A popup that shows hero collection progress one grade per page, paging through the grades in
/// DISPLAY_HERO_GRADE with m_CurrentPage as the only page state. Awake picks the starting page from
/// the highest collected grade. Start resolves child objects by path, wires the buttons, sizes the
/// layout to the screen width and then builds the slot grid. The page buttons move m_CurrentPage
/// and call UpdateUIData, which destroys and rebuilds the grid. The reward button sends a server
/// request whose callback rebuilds the grid on success and may open a share popup.
/// </summary>
public class PopupCommonHeroCollectionUI : UnityEngine.MonoBehaviour
{
    private const long                  MAX_COUNT = 999999;

    /// <summary>
    /// Only HeroGradeCollect builds anything: any other value hides the reward button, logs a
    /// warning and leaves the titles and grid untouched.
    /// </summary>
    public GLEnum.CollectType           m_CollectionType;
    public TerritoryData                m_TerritoryData;
    /// <summary>
    /// Must be assigned before Start runs, because FindGameObject reads its depth to place the hero
    /// list panel one level above it.
    /// </summary>
    public UIPanel                      m_ParentPanel;
  
    /// <summary>
    /// Page order: page 0 shows grade 8 and page 5 shows grade 3, so Prev moves toward higher
    /// grades and Next toward lower ones.
    /// </summary>
    private readonly int[]              DISPLAY_HERO_GRADE = {8, 7, 6, 5, 4, 3};
    #region Object

    private UnityEngine.GameObject      m_HeroCollectionUIObj;
    private UnityEngine.GameObject      m_HeroCollectionBGSpriteObj;

    private UnityEngine.GameObject      m_TargetTitleUIObj;
    private UnityEngine.GameObject      m_DescriptionUIObj;
    private UnityEngine.GameObject      m_DescriptionUIBGSpriteObj;
    private UnityEngine.GameObject      m_CollectCountUIObj;

    private UnityEngine.GameObject      m_RewardBtnObj;
    private UnityEngine.GameObject      m_RewardBtnLabelObj;

    private UnityEngine.GameObject      m_NoticeUIObj;
    private UnityEngine.GameObject      m_NoticeLabelObj;
    private UnityEngine.GameObject      m_NoticeBGSpritObj;
    
    private UnityEngine.GameObject      m_HeroListUIBGSpriteObj;
    private UnityEngine.GameObject      m_HeroListUIPanelObj;
   
    private UnityEngine.GameObject      m_TargetTitleLabelObj;
    private UnityEngine.GameObject      m_DescriptionLabelObj;
    private UnityEngine.GameObject      m_CollectCountLabelObj;

    private UnityEngine.GameObject      m_HeroProfileSrcObj;

    private UnityEngine.GameObject      m_AnchorRObj;
    private UnityEngine.GameObject      m_ButtonUIObj;

    private UnityEngine.GameObject      m_PrevBtnObj;
    private UnityEngine.GameObject      m_NextBtnObj;
    private UnityEngine.GameObject      m_PrevEndBtnObj;
    private UnityEngine.GameObject      m_NextEndBtnObj;

    #endregion
    #region Script
    
    private UISprite                m_HeroProfileSrcSprite;

    private UnityEngine.BoxCollider m_HeroProfileSrcCollider;

    private UISprite    m_HeroCollectionBGSprite;
    
    private UILabel     m_TargetTitleLabel;
    private UILabel     m_DescriptionLabel;
    private UISprite    m_DescriptionUIBGSprite;
    private UILabel     m_CollectCountLabel;

    private UILabel     m_RewardBtnLabel;

    private UILabel     m_NoticeLabel;
    private UISprite    m_NoticeBGSprite;

    protected IconTextUI m_DescriptionIconText;

    private UISprite    m_HeroListUIBGSprite;
    
    private UIPanel     m_HeroListUIPanel;
    private UIScrollView          m_HeroListUIScrollView;

    #endregion  end of Script
    #region Data

    /// <summary>
    /// Index into DISPLAY_HERO_GRADE, kept within 0..Length-1 by the navigation handlers; it stays
    /// 0 (grade 8) when the max collected grade is not in the table.
    /// </summary>
    private int                         m_CurrentPage;
    #endregion end of Data

    void Awake() 
    {
        // Captured once here and handed to every profile created in SetCollectedListItem.
        m_TerritoryData = DM.Inst.UserInfoData.CurrTerritoryData;

        int maxGrade = DM.Inst.CollectedMaxHeroGrade;
        // The loop has no break, but the grades are distinct, so at most one index matches; for
        // example a max grade of 6 gives page 2.
        for (int i = 0; i < DISPLAY_HERO_GRADE.Length; ++i)
        {
            if (DISPLAY_HERO_GRADE[i] == maxGrade)
            {
                m_CurrentPage = i;
            }
        }
    }

    void Start()
    {
        // Order matters: later steps use the references found here, and DoStretch must set the
        // clip width before SetCollectedListItem computes how many slots fit per row.
        FindGameObject();
        InitScripts();
        SetUIData();

        DoStretch();

        SetCollectedListItem();
    }

    private void FindGameObject()
    {
        // Transform.Find returns null for a path that doesn't exist, so a renamed child in the
        // prefab makes the .gameObject access throw a NullReferenceException here.
        m_HeroCollectionUIObj       = base.transform.Find("Anchor_L/Offset/HeroCollectionUI").gameObject;
        m_HeroCollectionBGSpriteObj = m_HeroCollectionUIObj.transform.Find("BGSprite").gameObject;

        m_TargetTitleUIObj          = m_HeroCollectionUIObj.transform.Find("TitleLabelUI/TargetTitleUI").gameObject;
        m_DescriptionUIObj          = m_HeroCollectionUIObj.transform.Find("TitleLabelUI/DescriptionUI").gameObject;
        m_DescriptionUIBGSpriteObj  = m_DescriptionUIObj.transform.Find("BGSprite").gameObject;
        m_CollectCountUIObj         = m_HeroCollectionUIObj.transform.Find("TitleLabelUI/CollectCountUI").gameObject;

        m_HeroListUIBGSpriteObj     = m_HeroCollectionUIObj.transform.Find("HeroListUI/BGSprite").gameObject;
        m_HeroListUIPanelObj        = m_HeroCollectionUIObj.transform.Find("HeroListUI/HeroPanel").gameObject;

        m_TargetTitleLabelObj       = m_TargetTitleUIObj.transform.Find("LabelOffset/TitleLabel").gameObject;
        m_DescriptionLabelObj       = m_DescriptionUIObj.transform.Find("LabelOffset/DescLabel").gameObject;
        m_CollectCountLabelObj      = m_CollectCountUIObj.transform.Find("LabelOffset/CountLabel").gameObject;
    
        //Reward
        m_RewardBtnObj              = m_CollectCountUIObj.transform.Find("RewardBtn").gameObject;
        m_RewardBtnLabelObj         = m_RewardBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
        
        //Notice
        m_NoticeUIObj               = m_CollectCountUIObj.transform.Find("NoticeUI").gameObject;
        m_NoticeBGSpritObj          = m_NoticeUIObj.transform.Find("BGSprite").gameObject;
        m_NoticeLabelObj            = m_NoticeUIObj.transform.Find("LabelOffset/NoticeLabel").gameObject;

        // Template slot that is cloned once per grid cell; it is deactivated further down so that
        // the template itself never shows.
        m_HeroProfileSrcObj         = m_HeroListUIPanelObj.transform.Find("HeroProfile").gameObject;
        
        m_AnchorRObj                = base.transform.Find("Anchor_R/Offset").gameObject;
        m_ButtonUIObj               = m_AnchorRObj.transform.Find("ButtonUI").gameObject;

        m_PrevBtnObj                = m_ButtonUIObj.transform.Find("Prev").gameObject;
        m_NextBtnObj                = m_ButtonUIObj.transform.Find("Next").gameObject;
        m_PrevEndBtnObj             = m_ButtonUIObj.transform.Find("PrevEnd").gameObject;
        m_NextEndBtnObj             = m_ButtonUIObj.transform.Find("NextEnd").gameObject;

        m_HeroCollectionBGSprite    = m_HeroCollectionBGSpriteObj.GetComponent<UISprite>();
        m_TargetTitleLabel          = m_TargetTitleLabelObj.GetComponent<UILabel>();
        m_DescriptionLabel          = m_DescriptionLabelObj.GetComponent<UILabel>();
        m_DescriptionUIBGSprite     = m_DescriptionUIBGSpriteObj.GetComponent<UISprite>();
        m_CollectCountLabel         = m_CollectCountLabelObj.GetComponent<UILabel>();

        m_RewardBtnLabel            = m_RewardBtnLabelObj.GetComponent<UILabel>();
        
        m_NoticeLabel               = m_NoticeLabelObj.GetComponent<UILabel>();
        m_NoticeBGSprite            = m_NoticeBGSpritObj.GetComponent<UISprite>();


        // IconTextUI is added at runtime, and its icons are scaled to 0.8 of their default size.
        m_DescriptionIconText       = m_DescriptionLabelObj.AddComponent<IconTextUI>();

        m_DescriptionIconText.m_IconDefSize     = new UnityEngine.Vector3(0.8f, 0.8f, 0.8f);

        m_HeroListUIBGSprite        = m_HeroListUIBGSpriteObj.GetComponent<UISprite>();
        
        m_HeroListUIPanel           = m_HeroListUIPanelObj.GetComponent<UIPanel>();
        m_HeroListUIScrollView       = m_HeroListUIPanelObj.GetComponent<UIScrollView>();
        
        m_HeroProfileSrcSprite      = m_HeroProfileSrcObj.GetComponent<UISprite>();

        m_HeroProfileSrcCollider    = m_HeroProfileSrcObj.GetComponent<UnityEngine.BoxCollider>();
        
        // Puts the scrolling hero list one depth above the parent popup panel so that it draws
        // over it.
        m_HeroListUIPanel.depth     = m_ParentPanel.depth + 1;

        m_HeroProfileSrcObj.SetActive(false);
        m_NoticeUIObj.SetActive(false);

        m_RewardBtnObj.SetActive(false);
    }

    private void InitScripts()
    {
        // DestroyImmediate, unlike Destroy, removes this object's UIPanel within the current frame
        // rather than at the end of it.
        DestroyImmediate(base.GetComponent<UIPanel>());

        // Clicks are routed by method name, so these strings must match the private handler names
        // below.
        GL.Inst.InstallButtonMsg(m_PrevBtnObj, base.gameObject, "OnPrevClick");
        GL.Inst.InstallButtonMsg(m_NextBtnObj, base.gameObject, "OnNextClick");
        GL.Inst.InstallButtonMsg(m_PrevEndBtnObj, base.gameObject, "OnPrevEndClick");
        GL.Inst.InstallButtonMsg(m_NextEndBtnObj, base.gameObject, "OnNextEndClick");

        GL.Inst.InstallButtonMsg(m_RewardBtnObj, base.gameObject, "OnRewardClick");
    }

    private void SetUIData()
    {
        m_RewardBtnLabel.text   = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroCollectReward);
    }

    private void DoStretch()
    {
        // All widths are derived from the UI camera's screen width; for a width of 1280 the list
        // clip becomes 1160 wide, the backgrounds 1240, 1200 and 980, and Anchor_R moves to x =
        // 320.
        float screenSizeX = GL.Inst.UICameraScreenSize.x;        
        
        UnityEngine.Vector3 screenPos;

        //ListUI ClipRegion 중앙정렬
        UnityEngine.Vector4 list_ClipRegion = m_HeroListUIPanel.baseClipRegion;
        list_ClipRegion.z = screenSizeX - 120;
        // Centring the clip at half its own width makes the region span from 0 to its width in
        // panel space; with a 1160 width, x becomes 580.
        list_ClipRegion.x = list_ClipRegion.z / 2; 
 
        m_HeroListUIPanel.baseClipRegion = list_ClipRegion;
        
        GL.Inst.StretchUIWidget(m_HeroCollectionBGSprite, screenSizeX - 40);
        GL.Inst.StretchUIWidget(m_HeroListUIBGSprite, screenSizeX - 80);
        GL.Inst.StretchUIWidget(m_DescriptionUIBGSprite, screenSizeX - 300);
        
        // 내 순서현황 UI 중앙정렬
        screenPos   = m_CollectCountUIObj.transform.localPosition;
        screenPos.x = screenSizeX - 145;
 
        // 버튼 정렬
        screenPos   = m_AnchorRObj.transform.localPosition;
        // Screen width minus 960, for example 1280 - 960 = 320, moves the right-hand navigation
        // buttons with the screen edge.
        screenPos.x = screenSizeX - 960;
        m_AnchorRObj.transform.localPosition = screenPos;
    }

    /// <summary>
    /// Full rebuild used after a page change and after a successful reward: the old slots are
    /// removed first so that clones do not pile up.
    /// </summary>
    public void UpdateUIData()
    {
        ClearListItem();
        SetCollectedListItem();
    }

    /// <summary>
    /// Sets the localized notice text and then sizes its background from the rendered text.
    /// </summary>
    private void SetNoticeMsg(GLEnum.MessageStringType msgType)
    {
        string msgStr = GL.Inst.LocalStringMgr.GetMessageString(msgType);
        m_NoticeLabel.text = msgStr;   
        
        //Stretch
        float textWidth = m_NoticeLabel.printedSize.x * m_NoticeLabelObj.transform.localScale.x;
        GL.Inst.StretchUIWidget(m_NoticeBGSprite, 40, textWidth + 30);
    }

    private void SetCollectUI()
    {
        var rewardDatas = DM.Inst.ManageData.GetHeroGradeCollectRewardDataList(DISPLAY_HERO_GRADE[m_CurrentPage]);

        System.Collections.Generic.List<object> rewordDesc = new System.Collections.Generic.List<object>();

        if (rewardDatas.Count > 0)
        {
            rewordDesc.Add(GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroCollectRewardInfo));
            rewordDesc.Add(" ");
        }

        foreach (var data in rewardDatas)
        {
            switch ((GLEnum.QuestRewardType)data.RewardType)
            {
                case GLEnum.QuestRewardType.Diamond:
                rewordDesc.Add(GLEnum.PopupIconType.CashDia);
                rewordDesc.Add(string.Format(GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroRewardDia), StringUtil.GetCountString(MAX_COUNT, data.RewardCount)));
                break;

                case GLEnum.QuestRewardType.Reputation:
                    rewordDesc.Add(GLEnum.PopupIconType.Reputation);
                    rewordDesc.Add(string.Format(GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroRewardReputation), StringUtil.GetCountString(MAX_COUNT, data.RewardCount)));
                break;

                case GLEnum.QuestRewardType.OpenCollectHeroSkill:
                    rewordDesc.Add(GLEnum.PopupIconType.Hero);
                    rewordDesc.Add(string.Format(GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroRewardOpenInfo), StringUtil.GetCountString(MAX_COUNT, data.RewardTarget)));
                break;
            }
        }

        m_DescriptionIconText.SetData(rewordDesc.ToArray());
    }

    private void ClearListItem()
    {
        // Removes the children of the hero panel through the GL helper; the grid is rebuilt from
        // scratch afterwards.
        GL.Inst.DestroyChildren(m_HeroListUIPanelObj.transform);
    }

    /// <summary>
    /// Builds the grid for the current grade: it sets the title, the collected/total counter and
    /// the notice, then lays out a left-to-right, top-to-bottom grid of cloned slots inside the
    /// clip width.
    /// </summary>
    private void SetCollectedListItem()
    {
        System.Collections.Generic.List<HeroUnitData>      collectedHeroList   = null;
        int count_Total             = 0;
        int count_Slot              = 0;
        string targetTitle          = string.Empty;
        string description          = string.Empty;
        
        switch(m_CollectionType)
        {
            case GLEnum.CollectType.HeroGradeCollect:
                targetTitle     = string.Format(GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GradeCollectTitle), DISPLAY_HERO_GRADE[m_CurrentPage]);
                // count_Total comes back through the out parameter as the grade's total, while the
                // returned list holds the collected heroes, so count_Slot is at most the number of
                // filled cells.
                collectedHeroList = DM.Inst.GetCollectedGradeHeroList(DISPLAY_HERO_GRADE[m_CurrentPage], out count_Total);

                count_Slot        = collectedHeroList.Count;

                // The notice text reflects whether this grade's reward has already been received.
                if (DM.Inst.UserInfoData.IsHeroCollectionReward(DISPLAY_HERO_GRADE[m_CurrentPage]))
                {
                    SetNoticeMsg(GLEnum.MessageStringType.HeroCollectRewardComplete);
                }
                else
                {
                    SetNoticeMsg(GLEnum.MessageStringType.HeroCollectRewardNotComplete);
                }

                break;

            default:
                m_RewardBtnObj.SetActive(false);
                GL.Inst.DebugLogWarning("PopupCommonHeroCollectionUI::SetCollectedListItem Unknow Collection Type : " + m_CollectionType.ToString());
                return;
        }

        m_TargetTitleLabel.text     = targetTitle;
        m_DescriptionLabel.text     = description; 
        // The counter reads collected over total, for example 4 of 12.
        m_CollectCountLabel.text    = string.Format(GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroCollectionCounter), count_Slot, count_Total);  
        

        UnityEngine.Vector3 colliderSize = m_HeroProfileSrcCollider.size;
        // The collider is made 4 units larger than the sprite in each direction, and that collider
        // size is also used as the cell pitch below.
        colliderSize.x = m_HeroProfileSrcSprite.width + 4;
        colliderSize.y = m_HeroProfileSrcSprite.height + 4;
        m_HeroProfileSrcCollider.size = colliderSize;
        
        UnityEngine.Vector3 slotProfilePos = UnityEngine.Vector3.zero;
        // The cell size is the template's local scale times the collider size, so scaling the
        // prefab changes the grid spacing.
        float profileScaleW = m_HeroProfileSrcObj.transform.localScale.x * m_HeroProfileSrcCollider.size.x;
        float profileScaleH = m_HeroProfileSrcObj.transform.localScale.y * m_HeroProfileSrcCollider.size.y;

        // Positions are cell centres: the first cell's centre sits half a cell right of and below
        // the panel origin.
        float posX = profileScaleW / 2;
        float posY = -profileScaleH / 2;
 
        // Integer division gives the whole cells per row, and the leftover width is split evenly
        // on both sides; a clip of 1160 with 104-wide cells gives 11 per row, a 16 leftover and an
        // 8 margin, so the first centre is at 52 + 8 = 60. The clip must be at least one cell
        // wide, or the modulo below divides by zero.
        int slotCountByLine = (int)(m_HeroListUIPanel.baseClipRegion.z / profileScaleW);
        float clipRegionX   = (m_HeroListUIPanel.baseClipRegion.z - (profileScaleW * slotCountByLine)) / 2;
        posX = posX + clipRegionX;
        
        // Keeps going past count_Total until the last row is full; with 25 heroes and 11 per row
        // it creates 33 cells, 8 of them blank. With zero heroes no cells are made, because 0 % n
        // is 0.
        for (int i=0; i < count_Total || (i >= count_Total && i % slotCountByLine > 0); ++i)
        {
            UnityEngine.GameObject eachHeroProfileObj = Instantiate(m_HeroProfileSrcObj);
            eachHeroProfileObj.transform.parent = m_HeroProfileSrcObj.transform.parent;
            
            slotProfilePos   = UnityEngine.Vector3.zero;
            slotProfilePos.x = posX + (profileScaleW * (i % slotCountByLine));
            // Column is i % slotCountByLine and row is i / slotCountByLine; for example, i = 12 at
            // 11 per row lands in column 1 of the second row, one cell height lower.
            slotProfilePos.y = posY - (profileScaleH * (i / slotCountByLine));

            eachHeroProfileObj.transform.localPosition = slotProfilePos;

            if (i < count_Total)
            {
                // Cells between count_Slot and count_Total stay as plain template clones with no
                // profile component, marking heroes of this grade that are not yet collected.
                if (i < count_Slot)
                {
                    HeroUnitData heroUnitData           = collectedHeroList[i];
                    PopupCommonCollectionHeroProfileUI  heroCollectionProfile = eachHeroProfileObj.AddComponent<PopupCommonCollectionHeroProfileUI>();

                    heroCollectionProfile.m_TerritoryData = m_TerritoryData;

                    // A new HeroUnitData is built from the list entry, and Level is set on that
                    // new object, so the entry returned by DM is not modified.
                    HeroUnitData colelctedHeroData      = new HeroUnitData(heroUnitData);
                    colelctedHeroData.Level             = DM.Inst.GetCollectedHeroLevel(heroUnitData.ID);
                    heroCollectionProfile.m_HeroUnitData = colelctedHeroData;
                }
            }
            else
            {
                // Filler cells only complete the last row: their widgets are disabled so that they
                // take up space without drawing.
                UIWidget[] comWidgets = eachHeroProfileObj.GetComponentsInChildren<UIWidget>();
                foreach (var comWidget in comWidgets)
                {
                    comWidget.enabled = false;
                }
            }

            eachHeroProfileObj.SetActive(true);
        }

        // Returns the scroll view to its start after the content has been replaced.
        m_HeroListUIScrollView.ResetPosition();
    }


    private void OnRewardClick()
    {
        // Requests the reward for the grade on the current page; the loading popup shown here is
        // hidden in the callback.
        int targetValue = DISPLAY_HERO_GRADE[m_CurrentPage];

        GL.Inst.ShowLoadingPopup();
        GL.Inst.HttpNetMgr.RewardHeroGradeCollect(targetValue, -1, RewardHeroGradeCollectCallBack);
    }

    private void OnPrevClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        // At the first page (grade 8) a message is shown instead of wrapping around.
        if (m_CurrentPage > 0)
        {
            m_CurrentPage--;
            UpdateUIData();
        }
        else
        {
            GL.Inst.ShowInstantMessage(GLEnum.MessageStringType.NoInfoPrevMessage);
        }
    }

    private void OnNextClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        if (m_CurrentPage < DISPLAY_HERO_GRADE.Length - 1)
        {
            m_CurrentPage++;
            UpdateUIData();
        }
        else
        {
            GL.Inst.ShowInstantMessage(GLEnum.MessageStringType.NoInfoNextMessage);
        }
    }
    private void OnPrevEndClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        // Jumps to page 0; if it is already there, it shows the same no-previous message as Prev.
        if (m_CurrentPage != 0)
        {
            m_CurrentPage = 0;
            UpdateUIData();
        }
        else
        {
            GL.Inst.ShowInstantMessage(GLEnum.MessageStringType.NoInfoPrevMessage);
        }
    }

    private void OnNextEndClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
        // Jumps to the last page (grade 3), or shows the no-next message when it is already there.
        if (m_CurrentPage != DISPLAY_HERO_GRADE.Length - 1)
        {
            m_CurrentPage = DISPLAY_HERO_GRADE.Length - 1;
            UpdateUIData();
        }
        else
        {
            GL.Inst.ShowInstantMessage(GLEnum.MessageStringType.NoInfoNextMessage);
        }
    }

    #region Callback

    private void RewardHeroGradeCollectCallBack(CommonCBData cbData)
    {
        // Response codes are handled, and the loading popup hidden, only when CheckNTCommonCBData
        // accepts the callback data.
        if (GL.Inst.CheckNTCommonCBData(cbData))
        {   
            GL.Inst.HideLoadingPopup();

            //Response
            RewardHeroGradeCollectCBData response = cbData as RewardHeroGradeCollectCBData;

            switch(response.ReceiveResCode)
            {
                // Code 0 is success: the grid and notice are rebuilt so that they show the
                // received state, and then the share popup is offered.
                case 0:
                    UpdateUIData();
                    ShowFacebookSharePopup();
                    break;

                // Code 1 means the collection is incomplete and code 2 means the reward was
                // already taken; any other code gets the generic alert.
                case 1: 
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.HeroCollectTitle, GLEnum.MessageStringType.HeroCollectRewardFailIncomplete);
                    break;
                    
                case 2:
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.HeroCollectTitle, GLEnum.MessageStringType.HeroCollectRewardFailAlready);
                    break;
                    
                default:
                    GL.Inst.ShowNoResCodeAlertPopup();
                    break;
            }
        }
    }
    #endregion

    #region Sns
    private void ShowFacebookSharePopup()
    {
        // No share popup is shown when the Kakao flag is set.
        if(GL.Inst.IsKakao == true)
        {
            return;
        }
        
        int hero_c = DISPLAY_HERO_GRADE[m_CurrentPage];

        // Shares the grade just rewarded, which is read from the same page index the request used.
        DM.Inst.FacebookShare(GLEnum.FacebookShareType.CollectHero, null,hero_c);        
    }
    #endregion Sns
}
