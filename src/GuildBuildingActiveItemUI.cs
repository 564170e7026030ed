using System;
using UnityEngine;

/// <summary>
/// One row of the activation tab: shows the active level's bonus, the next level's bonus and its
/// contribution cost, and offers activate, lack-of-condition or lack-of-contribution buttons
/// depending on state.
/// </summary>
[AddComponentMenu("Project/Popup/GuildBuilingPopup/GuildBuildingActiveItemUI")]
public class GuildBuildingActiveItemUI : PopupCommonItemUIBase
{
    // 길드 건물 일반
    public System.Action            m_UpdateItemUIStateCallBack;            // 길드 건물 레벨 활성화 시 UI 갱신을 위한 콜백.
    // data
    public GuildData                m_GuildData;                            // Data: GuildData.
    /// <summary>
    /// Must be assigned before Awake runs, since Awake reads m_GuildData and m_GuildBuildingData
    /// immediately.
    /// </summary>
    public GuildBuildingData        m_GuildBuildingData;                    // Data: GuildBuildingData.
    // object
    private GameObject              m_BuildingProfileParentObj = null;      // Obj: 길드 건물 프로필 UI 어머니 오브젝트.
    private GameObject              m_BuildingProfileUIObj     = null;      // Obj: 길드 건물 프로필 UI 오브젝트.
    private GameObject              m_BuffInfoUIObj            = null;      // Obj: 길드 건물 상세 UI 오브젝트.
    private GameObject              m_BuffNowLabelObj          = null;      // Obj: 길드 건물 현재 라벨 오브젝트.
    private GameObject              m_BuffAfterLabelObj        = null;      // Obj: 길드 건물 다음 레벨 라벨 오브젝트.
    private GameObject              m_ActiveUIObj              = null;      // Obj: 길드 건물 활성화 UI 오브젝트.
    private GameObject              m_LevelItemParentObj       = null;      // Obj: 길드 건물 활성화 어머니 오브젝트.
    private GameObject              m_LevelItemSrcObj          = null;      // Obj: 길드 건물 활성화 원본 오브젝트.
    private GameObject              m_ButtonUIObj              = null;      // Obj: 길드 버튼 UI 오브젝트.
    private GameObject              m_ButtonActiveObj          = null;      // Obj: 길드 건물 활성화 버튼 오브젝트.
    private GameObject              m_ButtonActiveCountLabelObj = null;     // Obj: 길드 건물 활성화 버튼 기부금 라벨 오브젝트.
    private GameObject              m_ButtonActiveLabelObj      = null;     // Obj: 길드 건물 활성화 버튼 라벨 오브젝트.
    private GameObject              m_ButtonLackObj             = null;     // Obj: 길드 건물 활성화 버튼 오브젝트.
    private GameObject              m_ButtonLackLabelObj        = null;     // Obj: 길드 건물 활성화 버튼 라벨 오브젝트.
    private GameObject              m_ButtonLackContributionObj = null;     // Obj: 길드 건물 기여도 부족 활성화 버튼 오브젝트.
    private GameObject              m_ButtonLackContributionLabelObj = null;    // Obj: 길드 건물 기여도 부족 활성화 버튼 라벨 오브젝트.
    // data
    private UILabel                 m_BuffNowLabel;             // Data: 길드 건물 현재 적용중인 버프 라벨.
    private UILabel                 m_BuffAfterLabel;           // Data: 길드 건물 다음 레벨 버프 라벨.
    private UILabel                 m_ButtonActiveCountLabel;   // Data: 길도 건물 활성화 버튼 기부금 UILabel.
    private UILabel                 m_ButtonActiveLabel;        // Data: 길드 건물 활성화 버튼 UILabel.
    private UILabel                 m_ButtonLackLabel;          // Data: 길드 건물 활성화 버튼 UILabel.
    private UILabel                 m_ButtonLackContributionLabel;   // Data: 길드 건물 기여도 부족 활성화 버튼 UILabel.
    // script
    private PopupCommonGuildBuildingProfileUI m_GuildBuildingProfileUI;     // Script: 팝업 리스트 아이템 프로필 UI.
    // other
    private GuildData.MyGuildData   m_MyGuildData       = null;             // other: My Guild Data.
    private SimpleTimer             m_Timer;                                // other: 타이머.
    /// <summary>
    /// Caps the per-level cost shown on the mini level items at five digits.
    /// </summary>
    private const long              COUNT_BUILD_CONST_MAX = 99999L;         // Other: 레벨 아이템 기부금 최대 값.
    /// <summary>
    /// Caps the cost shown on the activate button at six digits.
    /// </summary>
    private const long              COUNT_CONST_MAX = 999999L;              // Other: 6자리 카운트 최대 값.
    private int                     m_CurBuildingLevel  = 0;                // other: 길드 건물 현재 레벨.
    // 필요 기여도 key -> -1, 건물 레벨별 비활성화 되어 있거나 비로소 되어있어서 필요 기여도가 없는 경우 -1임.
    private int                     m_OldActiveBuildingLevel = -1;          // other: UI 갱신 타이밍을 체크하기 위한 old변수.
    private int                     m_OldBuildingLevel = -1;                // other: UI 갱신 타이밍을 체크하기 위한 실제 레벨 old변수.
    private int                     m_CurActiveBuildingLevel = 0;           // other: 활성화된 길드 건물 레벨.
    /// <summary>
    /// -1 means there is no next level, so there is no cost to pay.
    /// </summary>
    private int                     m_ReqContribution = -1;                 // other: 필요 기부금 값.

    // 길드 건물 레벨 UI 갱신 함수.
    public void UpdateUIData()
    {
        SetUIData();
    }

    // 길드 건물 레벨 리스트 초기화 함수.
    protected override void Awake()
    {
        // My Guild 데이타 셋팅.
        m_MyGuildData = m_GuildData.MyGuild;
        // 값 전처리.
        m_CurBuildingLevel = 0;
        // Reset here so a reused component rebuilds its level icons on the next SetUIData.
        m_OldActiveBuildingLevel = -1;
        m_CurActiveBuildingLevel = 0;
        m_ReqContribution = -1;

        // base.Awake is expected to run FindGameObject, so the labels and buttons used below exist
        // only after this call.
        base.Awake();

        InitScripts();      // 길드 건물 레벨 UI 초기화 셋팅 함수.
        InitUIData();       // 길드 건물 레벨 UI 컨텐츠 셋팅 함수.

        // Reads the activation state once at startup; later refreshes come through UpdateUIData.
        SetUIData();        // 길드 건물 레벨 UI 관련 셋팅 함수.
    }

    // 게임 오브젝트 초기화 함수.
    protected override void FindGameObject()
    {
        base.FindGameObject();

        // init Building Profile UI Object
        m_BuildingProfileParentObj = m_AnchorLOffsetObj.transform.Find("ProfileUI").gameObject;
        // The profile UI is loaded as a child of ProfileUI, and InitScripts attaches its script.
        m_BuildingProfileUIObj = GL.Inst.LoadCommonGuildBuildingProfileUI(m_BuildingProfileParentObj);
        // init Building Buff Info UI Object
        m_BuffInfoUIObj = m_AnchorMOffsetObj.transform.Find("BuffInfoUI").gameObject;
        m_BuffNowLabelObj = m_BuffInfoUIObj.transform.Find("Now/LabelOffset/InfoLabel").gameObject;
        m_BuffAfterLabelObj = m_BuffInfoUIObj.transform.Find("After/LabelOffset/InfoLabel").gameObject;
        // init Building Active UI Object
        m_ActiveUIObj = m_AnchorMOffsetObj.transform.Find("ActiveUI").gameObject;
        m_LevelItemParentObj = m_ActiveUIObj.transform.Find("LevelItemUI").gameObject;
        m_LevelItemSrcObj = m_LevelItemParentObj.transform.Find("ItemUI").gameObject;
        // init Button Section UI Object
        m_ButtonUIObj = m_AnchorROffsetObj.transform.Find("ButtonUI").gameObject;
        m_ButtonActiveObj = m_ButtonUIObj.transform.Find("Active").gameObject;
        m_ButtonActiveCountLabelObj = m_ButtonActiveObj.transform.Find("LabelOffset/CountLabel").gameObject;
        m_ButtonActiveLabelObj = m_ButtonActiveObj.transform.Find("LabelOffset/BtnLabel").gameObject;
        m_ButtonLackObj = m_ButtonUIObj.transform.Find("Lack").gameObject;
        m_ButtonLackLabelObj = m_ButtonLackObj.transform.Find("LabelOffset/BtnLabel").gameObject;
        m_ButtonLackContributionObj = m_ButtonUIObj.transform.Find("LackContribution").gameObject;
        m_ButtonLackContributionLabelObj = m_ButtonLackContributionObj.transform.Find("LabelOffset/BtnLabel").gameObject;

        m_BuffNowLabel = m_BuffNowLabelObj.GetComponent<UILabel>();
        m_BuffAfterLabel = m_BuffAfterLabelObj.GetComponent<UILabel>();
        m_ButtonActiveCountLabel = m_ButtonActiveCountLabelObj.GetComponent<UILabel>();
        m_ButtonActiveLabel = m_ButtonActiveLabelObj.GetComponent<UILabel>();
        m_ButtonLackLabel = m_ButtonLackLabelObj.GetComponent<UILabel>();
        m_ButtonLackContributionLabel = m_ButtonLackContributionLabelObj.GetComponent<UILabel>();
        // 길드 건물 레벨 활성화 원본 오브젝트 비활성화.
        m_LevelItemSrcObj.SetActive(false);
    }

    protected override void DoStretch()
    {
        base.DoStretch();
    }

    // 길드 건물 레벨 UI 초기화 셋팅 함수.
    private void InitScripts()
    {
        // Profile UI init
        m_BuildingProfileUIObj.SetActive(false);
        m_GuildBuildingProfileUI = m_BuildingProfileUIObj.AddComponent<PopupCommonGuildBuildingProfileUI>();
        m_GuildBuildingProfileUI.m_MyGuildData = m_MyGuildData;
        m_GuildBuildingProfileUI.m_GuildBuildingData = m_GuildBuildingData;
        m_GuildBuildingProfileUI.m_GuildBuildingLevelData = null;
        m_GuildBuildingProfileUI.m_ProfileClickCallBack = m_GuildBuildingProfileUI.ShowProfilePopup;
        // 프로필 UI 활성화.
        m_BuildingProfileUIObj.SetActive(true);

        // 길드 건물 레벨 UI 버튼 init 및 바인드 함수 설정 작업.
        GL.Inst.InstallButtonMsg(m_ButtonActiveObj, gameObject, "OnActiveClick");
        GL.Inst.InstallButtonMsg(m_ButtonLackObj, gameObject, "OnLackClick");
        GL.Inst.InstallButtonMsg(m_ButtonLackContributionObj, gameObject, "OnLackContributionClick");
    }

    // 길드 건물 레벨 UI 컨텐츠 셋팅 함수.
    private void InitUIData()
    {
        // button contents init
        m_ButtonActiveLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildShrineActive);
        m_ButtonLackLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildBuildingLackCondition);
        m_ButtonLackContributionLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildBuildingLackContribution);
    }

    // 길드 건물 레벨 UI 컨텐츠 갱신 함수.
    private void SetUIData()
    {
        // 길드 건물이 활성화 된 상태의 길드 건물 레벨.
        m_CurActiveBuildingLevel = m_MyGuildData.GetCurGuildBuildingActive(m_GuildBuildingData.BuildingType);
        // 길드 건물 실제 레벨.
        m_CurBuildingLevel = m_MyGuildData.GetActualBuildingLevel(m_GuildBuildingData.BuildingType);

        // 활성화 중인 현재 건물 레벨의 정보 셋팅.
        GuildBuildingData.LevelData currActiveLevelData = m_GuildBuildingData.GetLevelData(m_CurActiveBuildingLevel);
        // 프로필 UI 셋팅 및 재 갱신.
        m_GuildBuildingProfileUI.m_GuildBuildingLevelData = currActiveLevelData;
        m_GuildBuildingProfileUI.UpdateUIData();
        // 버프 UI 라벨 정보 셋팅.
        m_BuffNowLabel.text = (currActiveLevelData != null) ? currActiveLevelData.BuffInfo : StringUtil.GetNoInfoSimbol();   // null이면 '-'
        // 다음 레벨의 정보 셋팅.
        GuildBuildingData.LevelData afterActiveLevelData = m_GuildBuildingData.GetLevelData(m_CurActiveBuildingLevel + 1);
        m_BuffAfterLabel.text = (afterActiveLevelData != null) ? afterActiveLevelData.BuffInfo : StringUtil.GetNoInfoSimbol();
        m_ReqContribution = (afterActiveLevelData != null) ? afterActiveLevelData.ReqContribution : -1;

        // 활성화 버튼 영역 내 LV 아이콘 UI 셋팅.
        SetLevelIconUIData();

        // 버튼 상태 셋팅.
        if (m_CurActiveBuildingLevel < m_CurBuildingLevel)
        {
            // 버튼 라벨 갱신.
            m_ButtonActiveCountLabel.text = StringUtil.GetCountString(COUNT_CONST_MAX, afterActiveLevelData.ReqContribution);
            // Compares against the contribution the guild can spend, not the total it has earned.
            bool isSatisfied = (m_ReqContribution <= m_MyGuildData.UsableContribution);   // 기부금의 경우 활동 가능 기부금으로 체크.
            m_ButtonActiveObj.SetActive(isSatisfied);
            m_ButtonLackContributionObj.SetActive(!isSatisfied);
            m_ButtonLackObj.SetActive(false);
        }
        else
        {
            // When every built level is already active, the lack button appears only while a
            // higher level still has a cost; at the top level all three buttons stay hidden.
            m_ButtonLackObj.SetActive(m_ReqContribution != -1);
            m_ButtonActiveObj.SetActive(false);
            m_ButtonLackContributionObj.SetActive(false);
        }
    }


    // 길드 건물 레벨 활성화 UI 갱신 함수.
    private void SetLevelIconUIData()
    {
        // update 전 타이밍 체크.
        if (m_OldActiveBuildingLevel == m_CurActiveBuildingLevel && m_OldBuildingLevel == m_CurBuildingLevel)
        {
            // The icons depend on the active and actual levels, so they are rebuilt only when one
            // changes and repeated refreshes are cheap.
            return;
        }
        m_OldActiveBuildingLevel = m_CurActiveBuildingLevel;
        m_OldBuildingLevel = m_CurBuildingLevel;

        // 기존 오브젝트 삭제
        GL.Inst.DestroyChildren(m_LevelItemParentObj.transform);

        // 길드 건물 레벨 정보 셋팅.
        if (m_MyGuildData != null)
        {
            // 다음 레벨을 계산 및 현재 레벨이 0이라면 1로 설정.
            int startLevel = (m_CurActiveBuildingLevel == 0) ? 1 : m_CurActiveBuildingLevel;
            // Shows at most 6 icons, from the active level (or level 1 if none is active) up to
            // the actual level. Example: active 2, actual 9 gives min(8, 6) = 6 icons for levels 2
            // to 7. If the actual level is below the start, the count is zero or negative and no
            // icon is made.
            for (int i = 0; i < System.Math.Min(m_CurBuildingLevel - startLevel + 1, 6); ++i)
            {
                GameObject itemObj = null;
                itemObj = UnityEngine.Object.Instantiate(m_LevelItemSrcObj);
                itemObj.transform.parent = m_LevelItemParentObj.transform;
                Vector3 pos = m_LevelItemSrcObj.transform.localPosition;
                // Icons are laid out left to right from the template position, 80 units apart.
                pos.x += 80*i;
                itemObj.transform.localPosition = pos;

                // The clone is deactivated before AddComponent so the mini item's Awake waits
                // until its fields are set below.
                itemObj.SetActive(false);
                GuildBuildingLevelInfoMiniItemUI script = itemObj.AddComponent<GuildBuildingLevelInfoMiniItemUI>();
                int itemLevel = startLevel + i;
                bool isActive = (m_CurActiveBuildingLevel == itemLevel);
                GuildBuildingData.LevelData currLevelData = m_GuildBuildingData.GetLevelData(itemLevel);
                script.m_LevelString = string.Format("{0}{1}", GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildBuildingLevelMark), StringUtil.GetCountString(itemLevel));
                // The active level shows the activated label; the others show their own cost, so
                // each of those levels needs level data.
                script.m_InfoString = (isActive) ? GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildBuildingActivated) : StringUtil.GetCountString(COUNT_BUILD_CONST_MAX, currLevelData.ReqContribution);
                script.m_IsActive = isActive;    // 값 먼저 하고 SetActive 해야 함.
                itemObj.SetActive(true);
            }
        }
    }

    // 길드 건물 레벨 활성화 버튼 터치 시 호출하는 함수.
    void OnActiveClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        // 길드 건물 레벨 활성화 팝업 호출.
        string message = string.Format(GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.GuildBuildingActiveConfirmMessage), m_ReqContribution.ToString());
        GL.Inst.ShowConfirmPopup(GLEnum.MessageStringType.GuildBuildingActiveConfirmTitle, message, ActiveConfirmCallBack);
    }

    // 길드 건물 레벨 활성화 버튼 팝업 호출한 후 선택 값에 따른 추가 처리 콜백 함수.
    void ActiveConfirmCallBack(bool ok)
    {
        if (ok == false)
        {
            return;
        }
        GL.Inst.ShowLoadingPopup();
        // The loading popup is hidden in the result callback only when the common check passes.
        GL.Inst.HttpNetMgr.GuildBuildingActivate(m_GuildBuildingData.BuildingType, GuildBuildingActivateCallBack);
    }

    // 길드 레벨 업요건 부고 시 활성화 버튼 터치 시 호출하는 함수.
    void OnLackClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        // 길드 건물 레벨 활성화 요건 미충족 팝업 호출.
        GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildBuildingActiveConfirmTitle, GLEnum.MessageStringType.GuildBuildingActiveLackCondition);
    }

    // 길드 레벨 기여도 부족 버튼 터치 시 호출하는 함수.
    void OnLackContributionClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        // 길드 건물 레벨 활성화 요건 미충족 팝업 호출.
        GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildBuildingActiveConfirmTitle, GLEnum.MessageStringType.GuildBuildingActiveLackContribution);
    }

    // 길드 건물 레벨 활성화 요청 결과 콜백 함수.
    void GuildBuildingActivateCallBack(CommonCBData cbData)
    {
        // Any other outcome is left to CheckNTCommonCBData, and this method does not hide the
        // loading popup then.
        if (GL.Inst.CheckNTCommonCBData(cbData))
        {
            GL.Inst.HideLoadingPopup();
            GuildBuildingActivateCBData activateCBData = cbData as GuildBuildingActivateCBData;
            switch (activateCBData.ActivateResCode)
            {
                // 성공: UI 갱신 콜백 호출.
                case 0:
                    if (m_UpdateItemUIStateCallBack != null)
                    {
                        // On success the owner is notified and refreshes the rows; this row does
                        // not update itself here.
                        m_UpdateItemUIStateCallBack();
                    }
                    break;
                case 1:
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildBuildingErrorTitle, GLEnum.MessageStringType.GuildBuildingErrorNoGuild);
                    break;
                case 2:
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildBuildingErrorTitle, GLEnum.MessageStringType.GuildBuildingErrorNoTarget);
                    break;
                case 3:
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildBuildingErrorTitle, GLEnum.MessageStringType.GuildBuildingErrorConstucting);
                    break;
                case 4:
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildBuildingErrorTitle, GLEnum.MessageStringType.GuildBuildingErrorContribution);
                    break;
                case 5:
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildBuildingErrorTitle, GLEnum.MessageStringType.GuildBuildingErrorOverLevel);
                    break;
                default:
                    GL.Inst.ShowNoResCodeAlertPopup();
                    break;
            }
        }
    }

    // 레벨 정보 미니 아이템 클래스.
    private class GuildBuildingLevelInfoMiniItemUI : MonoBehaviour
    {
        public string m_LevelString;
        public string m_InfoString;
        public bool m_IsActive;
        private GameObject m_LevelLabelObj;
        private GameObject m_InfoLabelObj;
        private GameObject m_BGSpriteObj;
        private UILabel m_LevelLabel;
        private UILabel m_InfoLabel;
        private UISprite m_BGSprite;

        public void UpdateUI()
        {
            UpdateUIData();
        }
        private void Awake()
        {
            // 게임 오브젝트 초기화 함수.
            FindGameObjects();

            // 데이타 셋팅 및 UI 갱신 함수.
            SetUIData();
        }

        // 게임 오브젝트 초기화 함수.
        private void FindGameObjects()
        {
            m_LevelLabelObj = transform.Find("LabelOffset/LevelLabel").gameObject;
            m_InfoLabelObj = transform.Find("LabelOffset/InfoLabel").gameObject;
            m_BGSpriteObj = transform.transform.Find("BGSprite").gameObject;
            m_LevelLabel = m_LevelLabelObj.GetComponent<UILabel>();
            m_InfoLabel = m_InfoLabelObj.GetComponent<UILabel>();
            m_BGSprite = m_BGSpriteObj.GetComponent<UISprite>();
        }

        // 길드 건물 레벨 UI 컨텐츠 셋팅 함수.
        private void SetUIData()
        {
            m_LevelLabel.text = m_LevelString;
            m_InfoLabel.text = m_InfoString;
            UpdateUIData();
        }

        // 길드 건물 성전 UI 갱신 함수.
        private void UpdateUIData()
        {
            if (m_IsActive)
            {
                m_LevelLabel.color = new Color32(255, 185, 0, 255);
                m_InfoLabel.color = new Color32(255, 255, 255, 255);
                m_BGSprite.color = new Color32(255, 255, 255, 255);
            }
            else
            {
                m_LevelLabel.color = new Color32(128, 128, 128, 255);
                m_InfoLabel.color = new Color32(128, 128, 128, 255);
                m_BGSprite.color = new Color32(128, 128, 128, 255);
            }
        }
    }
}
