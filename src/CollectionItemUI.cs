/*
 * Builds one row of a hero collection list: a title, a horizontal strip of hero profile cells
 * cloned from a hidden template, a collect-point label and one of three button states. The state
 * comes from counting heroes whose collection level has reached the collection's level limit,
 * unless the data already marks the collection complete. UpdateItemUI reuses the row for new data
 * by destroying the cloned cells and rebuilding. The reward button sends a network request, and a
 * result code of 0 invokes m_ListResetCallBack so the owner can refresh.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


public class CollectionItemUI : PopupCommonItemUIBase, IRecyclerView
{
    /// <summary>
    /// Per-hero cell component; its public fields are set right after AddComponent while the cloned
    /// cell is still inactive, so they are filled before Start runs once the cell is activated.
    /// </summary>
    private class CollectHeroItemUI : MonoBehaviour
    {
        public TerritoryData m_TerritoryData;
        public HeroUnitData m_HeroUnitData;
        public UIScrollView m_ParentScrollView;

        /// <summary>
        /// m_CurLevel below m_LimitLevel shows the ReadyUI overlay on the cell.
        /// </summary>
        public int  m_CurLevel;
        public int  m_LimitLevel;

        private GameObject  m_ProfileParentObj;
        private GameObject  m_ProfileObj;
        private GameObject  m_CommonProfileSpriteObj;
        private GameObject m_ReadyUIObj;

        PopupCommonHeroProfileUI2 m_HeroProfileUI;

        private bool m_InitComp;

        #region STATE METHODS ------------------------------------

        void Start ()
        {
            m_InitComp = false;
            FindGameObject();
            SetUIData();
        }

        #endregion

        #region DATA REFRESH ------------------------------------

        public void UpdateUI()
        {
            if(m_InitComp)
            {
            }
        }

        #endregion

        #region MAIN METHODS ------------------------------------

        private void FindGameObject()
        {
            m_ProfileParentObj = transform.Find("ProfileParent").gameObject;
            // The profile UI must be loaded under ProfileParent before its ProfileSprite child can
            // be looked up.
            m_ProfileObj = GL.Inst.LoadCommonHeroProfileUI(m_ProfileParentObj);
            m_ReadyUIObj = transform.Find("ReadyUI").gameObject;
            m_CommonProfileSpriteObj = m_ProfileObj.transform.Find("ProfileSprite").gameObject;

            m_InitComp = true;
        }

        private void SetUIData()
        {

            // Unity delays Awake and the other start-up calls of a component added to an inactive
            // object until it is activated, so the profile component sees these fields already
            // set.
            m_ProfileObj.SetActive(false);
            m_HeroProfileUI = m_ProfileObj.AddComponent<PopupCommonHeroProfileUI2>();
            m_HeroProfileUI.m_TerritoryData = m_TerritoryData;
            m_HeroProfileUI.m_HeroUnitData = m_HeroUnitData;
            m_HeroProfileUI.m_UserNickName = m_TerritoryData.UserInfoData.NickName;
            m_HeroProfileUI.m_ProfileClickCallBack = m_HeroProfileUI.ShowProfilePopup;
            m_HeroProfileUI.m_IsStarSpace = true;
            // The profile shows the collection's limit level, not the hero's current level.
            m_HeroProfileUI.m_HeroLevel = m_LimitLevel;
            m_HeroProfileUI.m_IsShowNewItem = false;
            m_ProfileObj.SetActive(true);

            // Drags over the profile sprite are forwarded to the outer list's scroll view so the
            // list still scrolls when a drag starts on a cell.
            UIDragScrollView dragScrollView = m_CommonProfileSpriteObj.AddComponent<UIDragScrollView>();
            dragScrollView.scrollView = m_ParentScrollView;

            // Current level 3 with limit 5 shows ReadyUI; level 5 or higher hides it.
            m_ReadyUIObj.SetActive(m_CurLevel < m_LimitLevel);
        }

        #endregion
    }


    #region OBJECTS ---------------------------------------------
    

    /// <summary>
    /// Replaced through UpdateItemUI; SetUIData reads its title, type, level limit, complete flag
    /// and collect point.
    /// </summary>
    public HeroCollectionData m_HeroCollectionData;
    /// <summary>
    /// Outer list's panel; its depth places the hero scroll panel above it and its UIScrollView
    /// receives drags from the cells.
    /// </summary>
    public UIPanel m_ParentPanel;


    /// <summary>
    /// Optional; invoked only when the reward request returns code 0.
    /// </summary>
    public Action m_ListResetCallBack;

    private GameObject m_TitleLabelObj;

    private GameObject m_HeroScrollViewObj;

    private GameObject m_HeroScrollBGSpriteObj;

    private GameObject m_HeroItemUISrcObj;

    private GameObject m_InfoLabelObj;

    private GameObject m_ButtonUIObj;

    private GameObject m_RewardBtnObj;
    private GameObject m_RewardBtnLabelObj;

    private GameObject m_IncompleteBtnObj;
    private GameObject m_IncompleteBtnLabelObj;
    private GameObject m_IncompleteCountLabelObj;

    private GameObject m_CompleteObj;
    private GameObject m_CompleteLabelObj;


    private UIPanel m_HeroScrollItemPanel;
    private UIScrollView m_HeroScrollView;
    private UISprite m_HeroScrollBGSprite;

    private UILabel m_TitleLabel;
    private UILabel m_InfoLabel;
    private UILabel m_RewardBtnLabel;
    private UILabel m_IncompleteBtnLabel;
    private UILabel m_IncompleteCountLabel;
    private UILabel m_CompleteLabel;

    private List<CollectHeroItemUI> m_ItemUIList;

    #endregion


    #region ControlGUI ------------------------------------

    public void UpdateItemUI<T>(T collectData)
    {
        // The cast yields null for any other type, and SetUIData then fails when it reads the
        // title.
        m_HeroCollectionData = collectData as HeroCollectionData;

        // The hidden HeroItemUI template is inactive, so GL.DestroyChildren keeps it for later
        // rebuilds.
        GL.Inst.DestroyChildren(m_HeroScrollViewObj.transform);

        // Scrolls the hero strip back to its start before the new cells are laid out.
        m_HeroScrollView.ResetPosition();

        SetUIData();
    }

    #endregion


    #region STATE METHODS -------------------------------------
    protected override void Awake()
    {

        m_ItemUIList = new List<CollectHeroItemUI>();

        base.Awake();

        // These read fields that FindGameObject fills, so that override must already have run.
        InitScripts();
        SetInitUIData();
        SetUIData();
    }

    #endregion



    #region COMMON ------------------------------------

    protected override void FindGameObject()
    {
        base.FindGameObject();

        m_TitleLabelObj = m_AnchorLOffsetObj.transform.Find("Title/LabelOffset/TitleLabel").gameObject;

        m_HeroScrollViewObj = m_AnchorLOffsetObj.transform.Find("HeroUI/ScrollView").gameObject;
        m_HeroScrollBGSpriteObj = m_AnchorLOffsetObj.transform.Find("HeroUI/BGSprite").gameObject;
        m_HeroItemUISrcObj = m_HeroScrollViewObj.transform.Find("HeroItemUI").gameObject;

        m_InfoLabelObj = m_AnchorROffsetObj.transform.Find("InfoUI/InfoLabel").gameObject;

        m_ButtonUIObj = m_AnchorROffsetObj.transform.Find("ButtonUI").gameObject;

        m_RewardBtnObj = m_ButtonUIObj.transform.Find("Reward").gameObject;
        m_RewardBtnLabelObj = m_RewardBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;

        m_IncompleteBtnObj = m_ButtonUIObj.transform.Find("Incomplete").gameObject;
        m_IncompleteBtnLabelObj = m_IncompleteBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
        m_IncompleteCountLabelObj = m_IncompleteBtnObj.transform.Find("LabelOffset/CountLabel").gameObject;

        m_CompleteObj = m_ButtonUIObj.transform.Find("Complete").gameObject;
        m_CompleteLabelObj = m_CompleteObj.transform.Find("LabelOffset/BtnLabel").gameObject;



        m_HeroScrollView = m_HeroScrollViewObj.GetComponent<UIScrollView>();

        m_HeroScrollItemPanel = m_HeroScrollViewObj.GetComponent<UIPanel>();
        // Adds the parent depth plus one to the panel's own depth so it draws above the parent;
        // own depth 2 with parent depth 10 gives 13.
        m_HeroScrollItemPanel.depth += m_ParentPanel.depth + 1;

        m_HeroScrollBGSprite = m_HeroScrollBGSpriteObj.GetComponent<UISprite>();

        m_TitleLabel = m_TitleLabelObj.GetComponent<UILabel>();

        m_InfoLabel = m_InfoLabelObj.GetComponent<UILabel>();

        m_RewardBtnLabel = m_RewardBtnLabelObj.GetComponent<UILabel>();

        m_IncompleteBtnLabel = m_IncompleteBtnLabelObj.GetComponent<UILabel>();
        m_IncompleteCountLabel = m_IncompleteCountLabelObj.GetComponent<UILabel>();

        m_CompleteLabel = m_CompleteLabelObj.GetComponent<UILabel>();



        // Kept inactive so it never shows; each clone is activated on its own after its cell
        // component is configured.
        m_HeroItemUISrcObj.SetActive(false);
    }

    protected override void DoStretch()
    {
        base.DoStretch();


        Vector4 vec = m_HeroScrollItemPanel.baseClipRegion;
        // 225 units of the stretched width are reserved; the clip width is the rest, and its
        // center sits at half that width so the clip starts at x 0. A width of 1000 gives clip
        // width 775 and center 387.5.
        vec.z = m_StretchXWidth - 225;
        vec.x = vec.z/2;
        m_HeroScrollItemPanel.baseClipRegion = vec;

        Vector3 tempPos = m_HeroScrollViewObj.transform.localPosition;
        tempPos.x = ((m_StretchXWidth - 225) - 6) * 0.5f;

        // The background sprite is 10 units wider than the clip, 785 for a width of 1000.
        GL.Inst.StretchUIWidget(m_HeroScrollBGSprite, (m_StretchXWidth - 225) + 10);
    }

    #endregion


    #region INIT DATA ------------------------------------

    private void InitScripts()
    {
        GL.Inst.InstallButtonEvent(m_IncompleteBtnObj, this, "OnIncompleteBtnClick");
        GL.Inst.InstallButtonEvent(m_RewardBtnObj, this, "OnRewardBtnClick");
    }

    private void SetInitUIData()
    {
        m_IncompleteBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroCollectIncomplete);
        m_RewardBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroCollectComplete);
        m_CompleteLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroCollectFinish);
    }

    private void SetUIData()
    {
        m_TitleLabel.text = m_HeroCollectionData.Title;

        SetCollectionHeroListUIData();
    }

    private void SetCollectionHeroListUIData()
    {
        // Only the list is cleared here; old cell objects are destroyed by UpdateItemUI before it
        // calls SetUIData.
        m_ItemUIList.Clear();

        List<HeroUnitData> heroUnitListObjCreator = DM.Inst.GetCollectionHeroUnitList(m_HeroCollectionData.CollectionType);

        GameObject cellObj;
        CollectHeroItemUI itemUI;

        int idx = 0;
        Vector3 cellItemPosVec = Vector3.zero;
        float moveXWidth = 115;

        TerritoryData myTerritoryData = DM.Inst.UserInfoData.CurrTerritoryData;
        int totalCount = heroUnitListObjCreator.Count;
        int reachedCount = 0;
        // A hero counts as reached when its collection level is at least this limit.
        int limitLevel = m_HeroCollectionData.LevelLimit;
        int curLevel;

        foreach(HeroUnitData itemData in heroUnitListObjCreator)
        {
            curLevel = DM.Inst.GetCollectionHeroLevel(itemData.ID);
            if(limitLevel <= curLevel)
            {
                ++reachedCount;
            }

            cellObj = Instantiate(m_HeroItemUISrcObj) as GameObject;
            // Clones share the template's parent and are spaced 115 units apart on x: the third
            // hero (idx 2) sits 230 units right of the template.
            cellObj.transform.parent = m_HeroItemUISrcObj.transform.parent;

            cellItemPosVec = m_HeroItemUISrcObj.transform.localPosition;
            cellItemPosVec.x += moveXWidth * idx;

            cellObj.transform.localPosition = cellItemPosVec;
            cellObj.transform.localScale = Vector3.one;
            itemUI = cellObj.AddComponent<CollectHeroItemUI>();

            itemUI.m_TerritoryData = myTerritoryData;
            itemUI.m_HeroUnitData = itemData;
            itemUI.m_CurLevel = curLevel;
            itemUI.m_LimitLevel = limitLevel;
            // Cells forward drags to the outer list's scroll view, not to this row's hero scroll
            // view.
            itemUI.m_ParentScrollView = m_ParentPanel.GetComponent<UIScrollView>();

            cellObj.SetActive(true);

            m_ItemUIList.Add(itemUI);

            ++idx;
        }

        // Reward needs every hero reached and at least one hero; without the count check an empty
        // list would give 0 of 0 and show the reward button.
        bool isRewardState = totalCount <= reachedCount &&
                             heroUnitListObjCreator.Count > 0;

        bool isCompleteState = m_HeroCollectionData.Complete;

        // A completed collection shows only the finished marker, whatever the counts; otherwise
        // exactly one of the incomplete and reward buttons is shown.
        if(isCompleteState)
        {
            m_CompleteObj.SetActive(true);
            m_IncompleteBtnObj.SetActive(false);
            m_RewardBtnObj.SetActive(false);
        }
        else
        {
            m_CompleteObj.SetActive(false);
            m_IncompleteBtnObj.SetActive(!isRewardState);
            m_RewardBtnObj.SetActive(isRewardState);
        }

        // The count label is written in every state, even when its button is hidden.
        m_IncompleteCountLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroCollectState,
                                                                             reachedCount, totalCount);
        m_InfoLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.HeroCollectPoint,
                                                                             StringUtil.GetCountString(m_HeroCollectionData.CollectPoint));
    }

    #endregion


    #region CALL BACK METHODS ------------------------------------

    private void OnIncompleteBtnClick()
    {

    }

    private void OnRewardBtnClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot,
                                         GLEnum.GlobalSound.EFM_ButtonNormal);

        // The loading popup covers the wait for the reply and is hidden in the callback once the
        // reply passes CheckNTCommonCBData.
        GL.Inst.ShowLoadingPopup();

        GL.Inst.HttpNetMgr.RewardHeroGradeCollect(m_HeroCollectionData.CollectionType,
                                                  m_HeroCollectionData.CollectionStep,
                                                  RewardHeroGradeCollectCallBack);
    }

    private void RewardHeroGradeCollectCallBack(CommonCBData cbData)
    {
        if(GL.Inst.CheckNTCommonCBData(cbData))
        {
            GL.Inst.HideLoadingPopup();

            RewardHeroGradeCollectCBData revCbData = cbData as RewardHeroGradeCollectCBData;

            // Code 0 is the only case that invokes the reset callback; 1 and 2 show the incomplete
            // and already-rewarded alerts, and any other code shows the generic no-result-code
            // alert.
            switch(revCbData.ReceiveResCode)
            {
                case 0:
                    if(m_ListResetCallBack != null)
                    {
                        m_ListResetCallBack.Invoke();
                    }
                    break;


                case 1:
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.HeroCollectTitle,
                                           GLEnum.MessageStringType.HeroCollectRewardFailIncomplete
                        );
                    break;


                case 2:
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.HeroCollectTitle,
                                           GLEnum.MessageStringType.HeroCollectRewardFailAlready
                        );
                    break;


                default:
                    GL.Inst.ShowNoResCodeAlertPopup();
                    break;
            }
        }
    }

    #endregion
}
