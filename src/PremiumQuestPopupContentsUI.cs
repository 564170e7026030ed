using UnityEngine;
using System.Collections.Generic;

// 프리미엄 퀘스트 수락 버튼 눌렀을때
public class PremiumQuestPopupContentsUI : MonoBehaviour {
	/// <summary>
	/// Every close path in this component, including server callbacks and the quest timer, goes
	/// through this reference.
	/// </summary>
	public PremiumQuestPopup	m_PremiumQuestPopup;	// 부모 모듈
    /// <summary>
    /// Required: SetUIData reads QuestData and MissionData from it with no null check.
    /// </summary>
    public UserQuestData        m_UserQuestData;        // 퀘스트 데이터
	private GameObject      m_AnchorMObj;               // 앵커들
	private GameObject      m_TitleLabelObj;            // 타이틀 라벨
	private GameObject      m_PopupUIObj;               // 팝업 UI
	private GameObject      m_QuestUIObj;               // Quest UI
	private GameObject      m_QuestProfileParentObj;    // Quest 프로필 내용물
	private GameObject      m_QuestProfileUIObj;        // Quest 프로필 내용물
    private GameObject      m_DescUIObj;                // 설명 UI
    private GameObject      m_DescTitleLabelObj;        // 설명 타이틀 라벨
    private GameObject      m_ConditionObj;             // 조건 오브젝트
    private GameObject      m_ConditionLabelObj;        // 조건 라벨
    private GameObject      m_RewardUIObj;              // 보상 UI
    private GameObject      m_RewardItemSrcObj;         // 보상 아이템 원본
    /// <summary>
    /// Shown only when the mission has no rewards; hidden at startup in FindGameObjects.
    /// </summary>
    private GameObject      m_RewardMessageLabelObj;    // 보상 없음 라벨
    private	GameObject		m_MessageLabelObj;			// 메시지 아이디
	private GameObject		m_OKBtnObj;					// OK 버튼
	private GameObject		m_OKBtnLabelObj;			// OK 버튼 라벨
	private GameObject		m_CancelBtnObj;				// Cancel 버튼
	private GameObject		m_CancelBtnLabelObj;		// Cancel 버튼 라벨
	private UILabel     m_TitleLabel;               // 타이틀 라벨
    private UILabel     m_DescTitleLabel;           // 설명 타이틀 라벨
    private UILabel     m_ConditionLabel;           // 조건 라벨
    private UILabel     m_RewardMessageLabel;       // 보상 없음 라벨
    private UILabel		m_MessageLabel;				// 메시지 아이디
	private UILabel		m_OKBtnLabel;				// OK 버튼 라벨
	private UILabel		m_CancelBtnLabel;			// Cancel 버튼 라벨
	private PopupCommonQuestProfileUI	m_QuestProfileUI;	// 프로필 스크립트

    /////////////////////////////////////////////////////////
    //  상속 함수
    /////////////////////////////////////////////////////////

    void Start()
	{
		FindGameObjects();	// 게임 오브젝트들을 찾는다
		
		InitScripts();		// 스크립트들을 초기화 한다
		
		// 데이터를 설정한다
		SetUIData();
	}
	
	/////////////////////////////////////////////////////////
	//  private 함수
	/////////////////////////////////////////////////////////

	// 게임 오브젝트들을 찾는다
	private void FindGameObjects()
	{
		// 앵커들
		m_AnchorMObj			= transform.Find ("Anchor_MM/Offset/Anchor_M").gameObject;
		// 타이틀 라벨
		m_TitleLabelObj   = m_AnchorMObj.transform.Find( "TitleUI/LabelOffset/TitleLabel" ).gameObject;
		// 팝업 UI
		m_PopupUIObj			= m_AnchorMObj.transform.Find ("PopupUI").gameObject;
		// Quest UI
		m_QuestUIObj			= m_PopupUIObj.transform.Find ("QuestUI").gameObject;
        // Quest 프로필 UI
        m_QuestProfileParentObj = m_QuestUIObj.transform.Find ("ProfileUI").gameObject;
        // 부모 오브젝트 아래에 공통 퀘스트 프로필 UI 오브젝트를 불러온다.
        m_QuestProfileUIObj     = GL.Inst.LoadCommonQuestProfileUI(m_QuestProfileParentObj);        
        // 설명 UI
        m_DescUIObj             = m_QuestUIObj.transform.Find ("DescriptionUI").gameObject;
        // 설명 타이틀 라벨
        m_DescTitleLabelObj     = m_DescUIObj.transform.Find ("Title/LabelOffset/TitleLabel").gameObject;
        // 조건 오브젝트
        m_ConditionObj          = m_DescUIObj.transform.Find ("Condition").gameObject;
        // 조건 라벨
        m_ConditionLabelObj     = m_ConditionObj.transform.Find ("LabelOffset/DescLabel").gameObject;
        // 보상 UI
        m_RewardUIObj           = m_DescUIObj.transform.Find ("RewardUI").gameObject;
        // 보상 아이템 원본
        m_RewardItemSrcObj      = m_RewardUIObj.transform.Find ("RewardItemSrc").gameObject;
        // 보상 없음 라벨
        m_RewardMessageLabelObj = m_RewardUIObj.transform.Find ("LabelOffset/MessageLabel").gameObject;
        // 메시지 아이디
        m_MessageLabelObj		= m_QuestUIObj.transform.Find ("LabelOffset/MessageLabel").gameObject;
		// OK 버튼
		m_OKBtnObj				= m_QuestUIObj.transform.Find ("ButtonUI/OKBtn").gameObject;
		// OK 버튼 라벨
		m_OKBtnLabelObj			= m_OKBtnObj.transform.Find ("LabelOffset/BtnLabel").gameObject;
		// Cancel 버튼
		m_CancelBtnObj			= m_QuestUIObj.transform.Find ("ButtonUI/CancelBtn").gameObject;
		// Cancel 버튼 라벨
		m_CancelBtnLabelObj		= m_CancelBtnObj.transform.Find ("LabelOffset/BtnLabel").gameObject;
        // 타이틀 라벨
        m_TitleLabel        = m_TitleLabelObj.GetComponent<UILabel>();
		// 설명 타이틀 라벨
        m_DescTitleLabel        = m_DescTitleLabelObj.GetComponent<UILabel>();
		// 조건 라벨
        m_ConditionLabel        = m_ConditionLabelObj.GetComponent<UILabel>();
		// 보상 없음 라벨
        m_RewardMessageLabel    = m_RewardMessageLabelObj.GetComponent<UILabel>();
		// 메시지 아이디
        m_MessageLabel          = m_MessageLabelObj.GetComponent<UILabel>();
		// OK 버튼 라벨
		m_OKBtnLabel			= m_OKBtnLabelObj.GetComponent<UILabel>();
		// Cancel 버튼 라벨
		m_CancelBtnLabel		= m_CancelBtnLabelObj.GetComponent<UILabel>();
        // Both start hidden: the no-reward label appears only for an empty list, and the source
        // item serves only as a template for clones.
        m_RewardMessageLabelObj.SetActive(false);
        m_RewardItemSrcObj.SetActive(false);
    }
	
	// 스크립트들을 초기화 한다
	private void InitScripts()
	{
        // Deactivated so the profile component is configured with quest data and timer callback
        // before its own startup runs.
        m_QuestProfileUIObj.SetActive(false);
        // PopupCommonQuestProfileUI 스크립트 초기화
        m_QuestProfileUI = m_QuestProfileUIObj.AddComponent<PopupCommonQuestProfileUI>();
        // The timer callback set next closes the whole popup when the quest's time runs out.
        m_QuestProfileUI.m_UserQuestData = m_UserQuestData;
        // 퀘스트 시간 종료 돌아올때
        m_QuestProfileUI.m_ProgressTimerEndCallBack    = QuestTimeEndCallBack;
        m_QuestProfileUIObj.SetActive(true);

        // OK 버튼 터치 함수 설치
        GL.Inst.InstallButtonMsg( m_OKBtnObj, gameObject, "OnOKBtnClick" );
		// NO 버튼 터치 함수 설치
		GL.Inst.InstallButtonMsg( m_CancelBtnObj, gameObject, "OnCancelBtnClick" );
	}
	
	// 데이터를 설정한다
	private void SetUIData()
	{

        // 타이틀 라벨
        m_TitleLabel.text    = GL.Inst.LocalStringMgr.GetPopupTitle(GLEnum.PopupType.PremiumQuestConfirmPopup);
		// OK 버튼 라벨
		m_OKBtnLabel.text		= GL.Inst.LocalStringMgr.GetButtonString( GLEnum.ButtonStringType.OK );
		// Cancel 버튼 라벨
		m_CancelBtnLabel.text	= GL.Inst.LocalStringMgr.GetButtonString( GLEnum.ButtonStringType.Abandon );
        // 설명 타이틀 라벨
        m_DescTitleLabel.text    = m_UserQuestData.QuestData.Title;
        // 조건 라벨
        m_ConditionLabel.text    = StringUtil.GetQuestEndConditionString(m_UserQuestData);
        // Rewards are filled after the condition label and before the message; SetRewardItemData
        // may return early without touching other labels.
        SetRewardItemData();
		// 메시지 아이디
        m_MessageLabel.text
												= string.Format( GL.Inst.LocalStringMgr.GetMessageString( GLEnum.MessageStringType.PremiumQuestMessage ), m_UserQuestData.QuestData.Title ); 

    }

    // 보상 아이템 데이터를 설정한다
    private void SetRewardItemData()
    {
        // An empty list shows the no-reward message and creates no clones.
        List<MissionRewardData> rewardDataList = m_UserQuestData.MissionData.GetRewardDataList();
        if (rewardDataList.Count == 0)
        {
            // 보상없음 라벨을 보여준다
            m_RewardMessageLabelObj.SetActive(true);
            // 보상 없음 라벨
            m_RewardMessageLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.QuestNoRewardMessage);
            // Returning here leaves the source template hidden and no items laid out.
            return;
        }
        GameObject copiedItemObj = null;
        QuestRewardItemUI residueItem = null;
        int idx = 0;
        // Rewards beyond the first five are dropped silently, not paged.
        const int MAX_REWARD_COUNT = 5;
        Vector3 itemPos = Vector3.zero;
        List<QuestRewardItemUI> itemUIList = new List<QuestRewardItemUI>();
        foreach (MissionRewardData missionRewardData in rewardDataList)
        {
            // 보상 개수는 5개까지만 노출한다
            if (idx >= MAX_REWARD_COUNT)
                break;

            // 보상 아이템 리스트는 기획이 늘어질 수 있기 때문에 보상아이템을 인스턴스화시켜 올리도록 수정한다.
            copiedItemObj = Instantiate<GameObject>(m_RewardItemSrcObj);
            // Instantiate appends a "(Clone)" suffix; resetting keeps every clone named like the
            // template.
            copiedItemObj.name = m_RewardItemSrcObj.name;// 너저분한 이름 리셋
            // Same parent and local transform as the template so clones inherit its layout space
            // before repositioning below.
            copiedItemObj.transform.parent = m_RewardItemSrcObj.transform.parent;// 부모 오브젝트: 원본과 같은 부모에 둔다.
            copiedItemObj.transform.localScale = m_RewardItemSrcObj.transform.localScale;// 원본 보상 오브젝트를 참조한다.
            itemPos = m_RewardItemSrcObj.transform.localPosition;// 원본 보상 오브젝트 위치를 받는다.
            // Temporary position; the layout loop below sets the final one.
            copiedItemObj.transform.localPosition = itemPos;
            // QuestRewardItemUI 스크립트 초기화
            residueItem = copiedItemObj.AddComponent<QuestRewardItemUI>();
            // Set before SetActive(true) so the item's startup sees its reward data.
            residueItem.m_RewardData = missionRewardData;
            // 새로 생성된 게임오브젝트를 활성화한다.
            copiedItemObj.SetActive(true);
            itemUIList.Add(residueItem);
            // Counts only created items, so it equals itemUIList.Count when the loop ends.
            idx++;
        }//foreach 끝

        // Items are laid left to right from the template position, each shifted by the preceding
        // widths; e.g. widths 100 and 120 put the third item at x+220.
        Vector3 chaserPosition = m_RewardItemSrcObj.transform.localPosition;
        // 아이템 배치(원하는 정렬방식으로 배치)
        foreach (QuestRewardItemUI tempItemUi in itemUIList)
        {
            tempItemUi.gameObject.transform.localPosition = chaserPosition;
            // RewardWidth is read after activation, so it reflects the item's initialised state.
            chaserPosition.x += tempItemUi.RewardWidth;
        }
    }

    /////////////////////////////////////////////////////////
    // 버튼 함수
    /////////////////////////////////////////////////////////

    // 확인 버튼 눌렀을때
    private void OnOKBtnClick()
	{
		// 버턴 소리 까가강
		GL.Inst.SoundMgr.PlayGlobalSound( GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal );
		
		// 팝업을 닫는다
		ClosePopup(true);
	}
	
	// 취소 버튼 눌렀을때
	private void OnCancelBtnClick()
	{
		// 버턴 소리 까가강
		GL.Inst.SoundMgr.PlayGlobalSound( GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal );
        // Cancel abandons the quest, only after a second confirmation; this popup stays open
        // meanwhile.
        GL.Inst.ShowConfirmPopup(GLEnum.MessageStringType.PremiumQuestAbandonConfirmTitle, GLEnum.MessageStringType.PremiumQuestAbandonConfirmMessage, AbandonConfirmCallBack);
    }

    // 포기하기 확정 여부창 콜백
    private void AbandonConfirmCallBack(bool ok)
    {
        // Declining the confirmation leaves the quest and popup untouched.
        if ( !ok )
            return;
        // 서버 호출
        GL.Inst.ShowLoadingPopup();
        // The loading popup stays up until QuestProgressOrderCallBack or, on success,
        // QuestCountCallBack hides it.
        GL.Inst.HttpNetMgr.QuestProgressOrder(m_UserQuestData.OrderedID, GLEnum.QuestProgressType.Abandon, QuestProgressOrderCallBack);
    }

    // 서버 호출 결과
    private void QuestProgressOrderCallBack(CommonCBData cbData)
    {
        // When the common check fails, nothing here hides the loading popup or closes this one.
        if (GL.Inst.CheckNTCommonCBData(cbData))
        {
            // Hidden before the result switch; success shows it again for the follow-up count
            // request.
            GL.Inst.HideLoadingPopup();

            // Assumes the callback data for this request is always QuestProgressOrderCBData; a
            // different type gives null and the switch throws.
            QuestProgressOrderCBData data = cbData as QuestProgressOrderCBData;

            // Result codes used: 0 success, 1 quest not found, anything else a generic alert.
            switch (data.QuestResCode)
            {
                // 성공
                case 0:
                    // 퀘스트 포기 성공 시
                    GL.Inst.ShowLoadingPopup();
                    // 업데이트 퀘스트 갯수
                    GL.Inst.HttpNetMgr.QuestCount(QuestCountCallBack);
                    // The popup closes only after the quest count request returns.
                    break;
                // 없는 퀘스트
                case 1:
                    // The alert's callback closes this popup once the alert is dismissed.
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.InvalidTargetMessage, ClosePopup);
                    break;
                default:
                    // Unknown codes leave this popup open.
                    GL.Inst.ShowNoResCodeAlertPopup();
                    break;
            }
        }
    }

    // 포기처리 시 팝업처리
    private void ClosePopup(bool isOK)
    {
        // The flag is ignored; every caller closes the popup the same way.
        m_PremiumQuestPopup.ClosePopup();
    }

    // 퀘스트 남은 시간이 끝났을때
    void QuestTimeEndCallBack()
    {
        // Called by the profile UI when the quest timer ends, so an expired quest cannot stay on
        // screen.
        m_PremiumQuestPopup.ClosePopup();
    }

    // 퀘스트 갯수 호출
    private void QuestCountCallBack(CommonCBData cbData)
    {
        // The count result is not inspected; the popup closes even if that request failed.
        GL.Inst.HideLoadingPopup();

        // 파업창 무조건 닫아준다.
        m_PremiumQuestPopup.ClosePopup();
    }
}
