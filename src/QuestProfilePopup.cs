using UnityEngine;
using System;

/// <summary>
/// Detail popup for one quest. When it closes, it reports which progress or reward action the user
/// picked.
/// </summary>
public class QuestProfilePopup : MiniFramePopupBase
{
    /* Popup 기본 값 */
    const float POPUP_WIDTH = 650f;
    const float POPUP_HEIGHT = 530f;

    // Content UI 오브젝트
    GameObject m_ContentsUIObj = null;
    QuestProfilePopupContentsUI m_ContentsUI = null;
    // 팝업에 표시할 유저 퀘스트 데이터
    UserQuestData m_UserQuestData = null;

    // 팝업 종료시 호출할 CallBack
    Action<UserQuestData, GLEnum.QuestProgressType> m_ProfileEndingCallBack = null;
    // 선택한 진행 타입
    GLEnum.QuestProgressType m_SelectedProgressType = GLEnum.QuestProgressType.None;

    /* ********** Override Function ********** */
    // Get & Set
    public UserQuestData UserQuestData{ get { return m_UserQuestData; } set { m_UserQuestData = value; } }
    public Action<UserQuestData, GLEnum.QuestProgressType> ProfileEndingCallBack { get { return m_ProfileEndingCallBack; } set { m_ProfileEndingCallBack = value; } }

    // 후처리
    override public void LateLoadPopup()
    {
        // 유저 퀘스트 갱신 이벤트 입력
        m_UserQuestData.UserInfoData.UserQuestDataUpdatedCallBack += m_ContentsUI.UpdateUIData;

        // 성공후에 Base LateLoadPopup 호출(애니메이션 끝나고 구문이 따로 없음)
        base.LateLoadPopup();
    }

    // 제거 호출
    override public void DestroyPopup()
    {
        // 유저 퀘스트 갱신 이벤트 제거
        m_UserQuestData.UserInfoData.UserQuestDataUpdatedCallBack -= m_ContentsUI.UpdateUIData;

        // Ending CallBack 처리
        if (m_ProfileEndingCallBack != null)
        {
            // The callback runs once and is then cleared. If no button was pressed, it reports
            // QuestProgressType.None.
            m_ProfileEndingCallBack(m_UserQuestData, m_SelectedProgressType);
            m_ProfileEndingCallBack = null;
        }

        base.DestroyPopup();
    }

    // 보상 or 진행 버튼 클릭
    public void OnProgressBtnClick(GLEnum.QuestProgressType progressType)
    {
        // The choice is stored here and only delivered when DestroyPopup runs after the hide
        // finishes.
        m_SelectedProgressType = progressType;
        HidePopup();
    }
    /* ********** Override Function ********** */

    /* ********** Popup Default Function ********** */
    // 변수 초기화(Popup Base 멤버 변수)
    protected override void InitVariables()
    {
        base.InitVariables();
        // 팝업 기본 크기
        m_PopupWidth = POPUP_WIDTH;
        m_PopupHeight = POPUP_HEIGHT;
    }

    // GameObject 검색(멤버 변수에 할당하는 작업)
    protected override void FindGameObjects()
    {
        // Prefab 가져와 찾기
        m_PopupRootObj = Instantiate(Resources.Load("Prefabs/Popup/QuestProfilePopup")) as GameObject;
        m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;
        m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;
        m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;
        base.FindGameObjects();
    }

    // 스크립트 초기화
    protected override void InitScripts()
    {
        // The contents UI receives the popup size, so InitVariables must have run before this.
        m_ContentsUI = m_ContentsUIObj.AddComponent<QuestProfilePopupContentsUI>();
        m_ContentsUI.m_ProfilePopup = this;
        m_ContentsUI.m_UserQuestData = m_UserQuestData;
        m_ContentsUI.m_PopupWidth = m_PopupWidth;
        m_ContentsUI.m_PopupHeight = m_PopupHeight;
        base.InitScripts();
    }

    // CommonFrameUI의 데이터 셋팅
    protected override void SetCommonFrameUIData()
    {
        m_CommonFrameUI.Title = GL.Inst.LocalStringMgr.GetPopupTitle(GLEnum.PopupType.QuestProfilePopup);
    }
    /* ********** Popup Default Function ********** */
}
