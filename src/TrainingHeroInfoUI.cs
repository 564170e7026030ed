/*
 * Drives the info panel of a hero training popup, showing either an experience-transfer view or a
 * skill-transfer view depending on the sub-tab index held by m_ContentsUI. Start caches the child
 * objects, wires the two transfer buttons, fills the fixed labels and then renders the active
 * view, after which UpdateUI re-renders on request. Both views read hero IDs from m_ContentsUI and
 * resolve them through the territory data cached at Start, creating profile components on first
 * use and refreshing them on later passes. The skill view records whether the consumed hero has
 * any real skill, and the skill button reads that flag to choose between an alert and the transfer
 * popup.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 영웅 강화 팝업 - 정보다이얼로그
/// </summary>

public class TrainingHeroInfoUI : MonoBehaviour
{
    /// <summary>
    /// Shared state with the surrounding popup: it supplies SubTabIndex, the target hero ID, the
    /// single skill source ID and the list of experience source IDs. It is dereferenced from Start
    /// onward, so it must be assigned before then.
    /// </summary>
    public TrainingHeroInfoPopupContentsUI m_ContentsUI;

    /// <summary>
    /// Number of experience source slots shown and summed; IDs past this count are neither
    /// displayed nor added to the total, while OnExpTransBtnClick still passes every resolvable ID.
    /// </summary>
    private const int MAX_EXP_COUNT = 4;
    private const int SKILL_SLOT_COUNT = 4;
    /// <summary>
    /// Upper bound handed to StringUtil.GetCountString together with the summed experience when
    /// building the info label.
    /// </summary>
    private const long COUNT_MAX_PROP = 999999999;

    private GameObject m_ExpUIObj;
    private GameObject m_ExpTargetHeroParentObj;
    private GameObject m_ExpTargetHeroObj;
    private GameObject m_ExpSlotUIObj;
    /// <summary>
    /// Holds the profile objects loaded under Slot00 to Slot03; the profile component is attached
    /// later, the first time a hero fills that slot.
    /// </summary>
    private GameObject[] m_ExpHeroSlotUIObj = new GameObject[MAX_EXP_COUNT];
    private GameObject m_ExpSummaryObj;
    private GameObject m_ExpNoticeLabelObj;
    private GameObject m_ExpBeforeLvLabelObj;
    private GameObject m_ExpAfterLvLabelObj;
    private GameObject m_ExpInfoLabelObj;
    private GameObject m_ExpTransBtnObj;
    private GameObject m_ExpTransBtnLabelObj;

    private GameObject m_SkillUIObj;
    private GameObject m_SkillTargetHeroParentObj;
    private GameObject m_SkillTargetHeroObj;
    private GameObject m_SkillSourceHeroParentObj;
    private GameObject m_SkillSourceHeroObj;
    private GameObject m_TargetSkillSlotUIObj;
    private GameObject m_SourceSkillSlotUIObj;
    private GameObject[] m_TargetSkillSlotObj = new GameObject[SKILL_SLOT_COUNT];
    private GameObject[] m_SourceSkillSlotObj = new GameObject[SKILL_SLOT_COUNT];
    private GameObject m_SkillTransBtnObj;
    private GameObject m_SkillTransBtnLabelObj;

    private PopupCommonHeroProfileUI m_ExpTargetHeroProfileUI;
    /// <summary>
    /// Each entry stays null until a hero is first shown in its slot; the null check in
    /// UpdateExpUIData chooses between full setup and UpdateUI.
    /// </summary>
    private PopupCommonHeroProfileUI[] m_ExpSourceHeroProfileUI = new PopupCommonHeroProfileUI[MAX_EXP_COUNT];
    private PopupCommonHeroProfileUI m_SkillTargetHeroProfileUI;
    private PopupCommonHeroProfileUI m_SkillSourceHeroProfileUI;

    private UISprite[] m_TargetSkillSlotSprite = new UISprite[SKILL_SLOT_COUNT];
    private UISprite[] m_SourceSkillSlotSprite = new UISprite[SKILL_SLOT_COUNT];

    private UILabel m_ExpNoticeLabel;
    private UILabel m_ExpBeforeLvLabel;
    private UILabel m_ExpAfterLvLabel;
    private UILabel m_ExpInfoLabel;
    private UILabel m_ExpTransBtnLabel;
    private UILabel m_SkillTransBtnLabel;

    private TerritoryData m_TerritoryData;
    private UIAtlas m_SkillAtlas;

    /// <summary>
    /// Reset to true at the start of every skill view refresh and cleared when any consumed-hero
    /// slot holds a skill whose type is not None. It keeps the result of the last render, and stays
    /// false if the skill view has never been rendered.
    /// </summary>
    private bool m_NotHaveSkills = false;
    /// <summary>
    /// Lets UpdateUI ignore calls that arrive before Start has cached the objects, which would
    /// otherwise hit null references.
    /// </summary>
    private bool m_InitComplete;

    public TrainingHeroInfoUI()
    {
        m_InitComplete = false;
    }

    void Start()
    {
        // Captured once, so a later change of the current territory is not picked up by this
        // panel.
        m_TerritoryData = DM.Inst.UserInfoData.CurrTerritoryData;
        // FindObjects must run first, since InitScript and SetUIData both use the references it
        // caches.
        FindObjects();
        InitScript();
        SetUIData();

        m_InitComplete = true;
    }

    public void UpdateUI()
    {
        if (!m_InitComplete)
        {
            return;
        }

        SetTabUIData();
    }

    void FindObjects()
    {
        m_ExpUIObj = transform.Find("ExpUI").gameObject;
        m_ExpTargetHeroParentObj = m_ExpUIObj.transform.Find("ProfileUI").gameObject;
        // Loads a profile object under the given parent; the PopupCommonHeroProfileUI component
        // itself is added later, when a hero is known.
        m_ExpTargetHeroObj = GL.Inst.LoadCommonHeroProfileUI(m_ExpTargetHeroParentObj);
        m_ExpSlotUIObj = m_ExpUIObj.transform.Find("InfoUI/HeroSlotUI").gameObject;
        for (int i = 0; i < MAX_EXP_COUNT; i++)
        {
            // The format pads the index to two digits, so i = 2 looks up the child "Slot02".
            GameObject heroParentObj = m_ExpSlotUIObj.transform.Find(string.Format("Slot{0:00}", i)).gameObject;
            m_ExpHeroSlotUIObj[i] = GL.Inst.LoadCommonHeroProfileUI(heroParentObj);
        }
        
        m_ExpNoticeLabelObj = m_ExpUIObj.transform.Find("InfoUI/NoticeLabel").gameObject;
        m_ExpSummaryObj = m_ExpUIObj.transform.Find("InfoUI/ExpSummary").gameObject;
        m_ExpBeforeLvLabelObj = m_ExpSummaryObj.transform.Find("BeforeLvLabel").gameObject;
        m_ExpAfterLvLabelObj = m_ExpSummaryObj.transform.Find("AfterLvLabel").gameObject;
        m_ExpInfoLabelObj = m_ExpSummaryObj.transform.Find("ExpInfoLabel").gameObject;
        m_ExpTransBtnObj = m_ExpUIObj.transform.Find("ButtonUI/ExpTrans").gameObject;
        m_ExpTransBtnLabelObj = m_ExpTransBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;

        m_SkillUIObj = transform.Find("SkillUI").gameObject;
        m_SkillTargetHeroParentObj = m_SkillUIObj.transform.Find("ProfileUI").gameObject;
        m_SkillTargetHeroObj = GL.Inst.LoadCommonHeroProfileUI(m_SkillTargetHeroParentObj);
        m_SkillSourceHeroParentObj = m_SkillUIObj.transform.Find("SourceProfileUI").gameObject;
        m_SkillSourceHeroObj = GL.Inst.LoadCommonHeroProfileUI(m_SkillSourceHeroParentObj);

        // 적용받는 영영의 스킬 슬롯
        m_TargetSkillSlotUIObj = m_SkillUIObj.transform.Find("SkillUI/TargetSlotUI").gameObject;
        // 소비될 영영의 스킬 슬롯
        m_SourceSkillSlotUIObj = m_SkillUIObj.transform.Find("SkillUI/SourceSlotUI").gameObject;
        // The atlas is loaded once and shared by all eight skill sprites; when it is null the
        // sprites keep whatever atlas they already had.
        m_SkillAtlas = GL.Inst.LoadResMgrHeroSkillIconAtlas();
        for (int i = 0; i < SKILL_SLOT_COUNT; i++)
        {
            m_TargetSkillSlotObj[i] = m_TargetSkillSlotUIObj.transform.Find(string.Format("Slot{0:00}", i)).gameObject;
            m_TargetSkillSlotSprite[i] = m_TargetSkillSlotObj[i].GetComponent<UISprite>();
            m_SourceSkillSlotObj[i] = m_SourceSkillSlotUIObj.transform.Find(string.Format("Slot{0:00}", i)).gameObject;
            m_SourceSkillSlotSprite[i] = m_SourceSkillSlotObj[i].GetComponent<UISprite>();
            if (m_SkillAtlas != null)
            {
                m_TargetSkillSlotSprite[i].atlas = m_SkillAtlas;
                m_SourceSkillSlotSprite[i].atlas = m_SkillAtlas;
            }
        }
        m_SkillTransBtnObj = m_SkillUIObj.transform.Find("ButtonUI/SkillTrans").gameObject;
        m_SkillTransBtnLabelObj = m_SkillTransBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;

        m_ExpNoticeLabel = m_ExpNoticeLabelObj.GetComponent<UILabel>();
        m_ExpBeforeLvLabel = m_ExpBeforeLvLabelObj.GetComponent<UILabel>();
        m_ExpAfterLvLabel = m_ExpAfterLvLabelObj.GetComponent<UILabel>();
        m_ExpInfoLabel = m_ExpInfoLabelObj.GetComponent<UILabel>();
        m_ExpTransBtnLabel = m_ExpTransBtnLabelObj.GetComponent<UILabel>();
        m_SkillTransBtnLabel = m_SkillTransBtnLabelObj.GetComponent<UILabel>();
    }

    void InitScript()
    {
        // Handlers are passed by name as strings, so these must keep matching the method names
        // OnExpTransBtnClick and OnSkillTransBtnClick.
        GL.Inst.InstallButtonEvent(m_ExpTransBtnObj, this, "OnExpTransBtnClick");
        GL.Inst.InstallButtonEvent(m_SkillTransBtnObj, this, "OnSkillTransBtnClick");
    }

    void SetUIData()
    {
        // Set once; the notice only becomes visible when no target hero is selected in the
        // experience view.
        m_ExpNoticeLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.SelectExpTargetHero);

        m_ExpTransBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.TrainingExpTrans);
        m_SkillTransBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.TrainingSkillTrans);

        SetTabUIData();
    }

    void SetTabUIData()
    {
        // Index 0 selects the experience view and any other value the skill view; the data is
        // refreshed before the panel is switched on.
        if (m_ContentsUI.SubTabIndex == 0)
        {
            UpdateExpUIData();
            m_ExpUIObj.SetActive(true);
            m_SkillUIObj.SetActive(false);
        }
        else
        {
            UpdateSkillUIData();
            m_ExpUIObj.SetActive(false);
            m_SkillUIObj.SetActive(true);
        }
    }

    void UpdateExpUIData()
    {
        // A missing target hides its profile here and, further down, swaps the level summary for
        // the notice label.
        TerritoryHeroData targetHeroData = m_TerritoryData.GetHeroData(m_ContentsUI.m_TargetHeroHiredID);
        if (targetHeroData != null)
        {
            // First use: the object is deactivated while the component is added and its fields
            // set, then reactivated; later passes reuse the component through UpdateUI.
            if (m_ExpTargetHeroProfileUI == null)
            {
                m_ExpTargetHeroObj.SetActive(false);
                m_ExpTargetHeroProfileUI = m_ExpTargetHeroObj.AddComponent<PopupCommonHeroProfileUI>();
                m_ExpTargetHeroProfileUI.m_TerritoryData = m_TerritoryData;
                m_ExpTargetHeroProfileUI.m_HeroUnitData = targetHeroData;
                m_ExpTargetHeroProfileUI.m_HeroLevel = targetHeroData.Level;
                m_ExpTargetHeroProfileUI.m_UserNickName = m_TerritoryData.UserInfoData.NickName;
                m_ExpTargetHeroProfileUI.m_ProfileClickCallBack = m_ExpTargetHeroProfileUI.ShowProfilePopup;
                m_ExpTargetHeroProfileUI.m_IsStarSpace = true;
                m_ExpTargetHeroObj.SetActive(true);
            }
            else
            {
                m_ExpTargetHeroProfileUI.UpdateUI(targetHeroData);
                m_ExpTargetHeroObj.SetActive(true);
            }
        }
        else
        {
            m_ExpTargetHeroObj.SetActive(false);
        }

        List<long> sourceHeroHiredIDList = m_ContentsUI.m_SourceHeroHiredIDList;
        int addExpCount = sourceHeroHiredIDList.Count;

        long totalExp = 0L;

        // Always walks all four slots, hiding a slot when its index is past the list length or its
        // ID no longer resolves to a hero.
        for (int i = 0; i < MAX_EXP_COUNT; i++)
        {
            TerritoryHeroData sourceHeroData = null;
            if (addExpCount > i)
            {
                sourceHeroData = m_TerritoryData.GetHeroData(sourceHeroHiredIDList[i]);
            }

            if (sourceHeroData != null)
            {
                if (m_ExpSourceHeroProfileUI[i] == null)
                {
                    m_ExpHeroSlotUIObj[i].SetActive(false);
                    m_ExpSourceHeroProfileUI[i] = m_ExpHeroSlotUIObj[i].AddComponent<PopupCommonHeroProfileUI>();
                    m_ExpSourceHeroProfileUI[i].m_TerritoryData = m_TerritoryData;
                    m_ExpSourceHeroProfileUI[i].m_HeroUnitData = sourceHeroData;
                    m_ExpSourceHeroProfileUI[i].m_HeroLevel = sourceHeroData.Level;
                    m_ExpSourceHeroProfileUI[i].m_UserNickName = m_TerritoryData.UserInfoData.NickName;
                    m_ExpSourceHeroProfileUI[i].m_ProfileClickCallBack = m_ExpSourceHeroProfileUI[i].ShowProfilePopup;
                    m_ExpSourceHeroProfileUI[i].m_IsStarSpace = true;
                    m_ExpHeroSlotUIObj[i].SetActive(true);
                }
                else
                {
                    m_ExpSourceHeroProfileUI[i].UpdateUI(sourceHeroData);
                    m_ExpHeroSlotUIObj[i].SetActive(true);
                }

                // Each source hero contributes floor(TotalExpPoint × UnionHeroExpPointRate), e.g.
                // 1250 × 0.8 = 1000 and 333 × 0.5 = 166.5 → 166. Flooring per hero means two
                // heroes of 166.5 each add 332, not 333.
                totalExp += (long)System.Math.Floor((double)sourceHeroData.TotalExpPoint * m_TerritoryData.UnionHeroExpPointRate);
            }
            else
            {
                m_ExpHeroSlotUIObj[i].SetActive(false);
            }
        }


        if (targetHeroData != null)
        {
            // Returns the level reached after adding totalExp to the target's current level and
            // experience; both level labels use the same LevelFormat string.
            int afterLevel = targetHeroData.NextLevelAppendExp(targetHeroData.Level, targetHeroData.ExpPoint, totalExp);
            m_ExpBeforeLvLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.LevelFormat, targetHeroData.Level);
            m_ExpAfterLvLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.LevelFormat, afterLevel);
            m_ExpInfoLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.TransExpPoint, StringUtil.GetCountString(COUNT_MAX_PROP, totalExp));
            m_ExpSummaryObj.SetActive(true);
            m_ExpNoticeLabelObj.SetActive(false);
        }
        else
        {
            m_ExpSummaryObj.SetActive(false);
            m_ExpNoticeLabelObj.SetActive(true);
        }
    }

    void UpdateSkillUIData()
    {
        // Same lazy setup as the experience view, but with its own profile objects and components,
        // so each view keeps separate instances.
        TerritoryHeroData targetHeroData = m_TerritoryData.GetHeroData(m_ContentsUI.m_TargetHeroHiredID);
        if (targetHeroData != null)
        {
            if (m_SkillTargetHeroProfileUI == null)
            {
                m_SkillTargetHeroObj.SetActive(false);
                m_SkillTargetHeroProfileUI = m_SkillTargetHeroObj.AddComponent<PopupCommonHeroProfileUI>();
                m_SkillTargetHeroProfileUI.m_TerritoryData = m_TerritoryData;
                m_SkillTargetHeroProfileUI.m_HeroUnitData = targetHeroData;
                m_SkillTargetHeroProfileUI.m_HeroLevel = targetHeroData.Level;
                m_SkillTargetHeroProfileUI.m_UserNickName = m_TerritoryData.UserInfoData.NickName;
                m_SkillTargetHeroProfileUI.m_ProfileClickCallBack = m_SkillTargetHeroProfileUI.ShowProfilePopup;
                m_SkillTargetHeroProfileUI.m_IsStarSpace = true;
                m_SkillTargetHeroObj.SetActive(true);
            }
            else
            {
                m_SkillTargetHeroProfileUI.UpdateUI(targetHeroData);
                m_SkillTargetHeroObj.SetActive(true);
            }
        }
        else
        {
            m_SkillTargetHeroObj.SetActive(false);
        }

        // 적용받는 영웅의 스킬정보
        TerritoryHeroData.LearnedSkillData tmpLearnedSkillData = null;
        HeroSkillData tmpHeroSkillData = null;
        // For each of the four slots, a missing learned skill, a null skill definition or a sprite
        // name absent from the atlas all fall back to "Skill_None".
        for (int i = 0; i < SKILL_SLOT_COUNT; i++)
        {
            // 적용
            tmpLearnedSkillData = targetHeroData != null ? targetHeroData.GetLearnedSkillDataBySlot(i, true) : null;
            tmpHeroSkillData = tmpLearnedSkillData == null ? null : tmpLearnedSkillData.HeroSkillData;

            if (tmpHeroSkillData == null)
            {
                // 스킬이 없을 경우
                m_TargetSkillSlotSprite[i].spriteName = "Skill_None";
            }
            else
            {
                m_TargetSkillSlotSprite[i].spriteName = GL.Inst.HasAtlasSprite(m_SkillAtlas, tmpHeroSkillData.ProfileSpriteName) ? tmpHeroSkillData.ProfileSpriteName : "Skill_None";
            }
        }

        // 소비되는 영웅의 스킬정보
        TerritoryHeroData consumeHeroData = m_TerritoryData.GetHeroData(m_ContentsUI.m_SourceHeroHiredID);
        // Cleared below only by a real skill, so a missing consumed hero or one with only empty
        // slots leaves it true.
        m_NotHaveSkills = true;

        // 소비되는 영웅 UI 설정
        if (consumeHeroData != null)
        {
            if (m_SkillSourceHeroProfileUI == null)
            {
                m_SkillSourceHeroObj.SetActive(false);
                m_SkillSourceHeroProfileUI = m_SkillSourceHeroObj.AddComponent<PopupCommonHeroProfileUI>();
                m_SkillSourceHeroProfileUI.m_TerritoryData = m_TerritoryData;
                m_SkillSourceHeroProfileUI.m_HeroUnitData = consumeHeroData;
                m_SkillSourceHeroProfileUI.m_HeroLevel = consumeHeroData.Level;
                m_SkillSourceHeroProfileUI.m_UserNickName = m_TerritoryData.UserInfoData.NickName;
                m_SkillSourceHeroProfileUI.m_ProfileClickCallBack = m_SkillSourceHeroProfileUI.ShowProfilePopup;
                m_SkillSourceHeroProfileUI.m_IsStarSpace = true;
                m_SkillSourceHeroObj.SetActive(true);
            }
            else
            {
                m_SkillSourceHeroProfileUI.UpdateUI(consumeHeroData);
                m_SkillSourceHeroObj.SetActive(true);
            }
        }
        else
        {
            m_SkillSourceHeroObj.SetActive(false);
        }
        
        // The same icon logic as the target slots, plus the check that decides m_NotHaveSkills.
        for (int i = 0; i < SKILL_SLOT_COUNT; i++)
        {
            // 소비
            tmpLearnedSkillData = consumeHeroData != null ? consumeHeroData.GetLearnedSkillDataBySlot(i, true) : null;
            tmpHeroSkillData = tmpLearnedSkillData == null ? null : tmpLearnedSkillData.HeroSkillData;

            if (tmpHeroSkillData == null)
            {
                // 스킬이 없을 경우
                m_SourceSkillSlotSprite[i].spriteName = "Skill_None";
            }
            else
            {
                m_SourceSkillSlotSprite[i].spriteName = GL.Inst.HasAtlasSprite(m_SkillAtlas, tmpHeroSkillData.ProfileSpriteName) ? tmpHeroSkillData.ProfileSpriteName : "Skill_None";
                // A skill of type None still gets its icon but does not count as a skill that can
                // be transferred.
                if (tmpHeroSkillData.SkillType != GLEnum.HeroSkillType.None)
                {
                    m_NotHaveSkills = false;
                }
            }
        }
    }

    // 경험치 이전
    void OnExpTransBtnClick()
    {
        // The click sound plays even when the handler returns early below.
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        TerritoryHeroData targetHeroData = m_TerritoryData.GetHeroData(m_ContentsUI.m_TargetHeroHiredID);
        List<TerritoryHeroData> expHeroUnitDataList = new List<TerritoryHeroData>();        
        // Uses the whole ID list, not only the first four, and silently drops IDs that no longer
        // resolve to a hero.
        foreach(long hiredID in m_ContentsUI.m_SourceHeroHiredIDList)
        {
            TerritoryHeroData addExpHeroData = m_TerritoryData.GetHeroData(hiredID);
            if (addExpHeroData != null)
            {
                expHeroUnitDataList.Add(addExpHeroData);
            }
        }
        // Nothing opens when the target is gone or no source hero resolves.
        if (targetHeroData == null || 0 == expHeroUnitDataList.Count)
        {
            return;
        }

        // The popup's fields are filled after ShowPopup returns, so it receives its data only
        // after being shown.
        HeroUnionPopup popup = GL.Inst.PopupMgr.ShowPopup<HeroUnionPopup>();
        popup.m_TerritoryData = m_TerritoryData;
        popup.m_TargetHeroUnitData = targetHeroData;
        popup.m_ExpHeroUnitDataList = expHeroUnitDataList;
    }

    // 스킬 이전
    void OnSkillTransBtnClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        TerritoryHeroData targetHeroData = m_TerritoryData.GetHeroData(m_ContentsUI.m_TargetHeroHiredID);
        // Both heroes are looked up again at click time rather than taken from the last render.
        TerritoryHeroData transHeroData = m_TerritoryData.GetHeroData(m_ContentsUI.m_SourceHeroHiredID);
        if (targetHeroData == null || transHeroData == null)
        {
            return;
        }

        // Relies on the flag from the most recent UpdateSkillUIData, so it reflects the source
        // hero as of the last skill view render.
        if(m_NotHaveSkills)
        {
            GL.Inst.ShowAlertPopup(
                GL.Inst.LocalStringMgr.GetPopupTitle(GLEnum.PopupType.HeroTrainingPopup),
                GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.SourceHeroNotSkill));
            return;
        }

        HeroSkillTransPopup popup = GL.Inst.PopupMgr.ShowPopup<HeroSkillTransPopup>();
        popup.TargetHeroData = targetHeroData;
        popup.TransHeroData = transHeroData;
    }
}
