using UnityEngine;

/// <summary>
/// 길드 역사 팝업.
/// 외교 역사, 길드 생성 정보 표시
///  Title
///  Tip
///     BackBtn
///  프레임
///      역사 이벤트 아이콘,내용
///      역사 이벤트 아이콘,내용
///      역사 이벤트 아이콘,내용
/// </summary>
public class GuildHistoryPopup : MainFramePopupBase
{
    /// <summary>
    /// Set by the caller after ShowPopup returns and passed on to the contents UI in InitScripts,
    /// so it must be assigned before the scripts are initialized.
    /// </summary>
    public GuildData.GuildMasterBaseData m_GuildMasterBaseData;

    // UI
    
    //  PopupPanel
    private GameObject m_ContentsUIObj;

    // Data
    private GuildHistoryPopupContentsUI m_ContentsUI;
    private GuildData m_GuildData;


    /// <summary>
    /// 팝업 생성자.
    /// </summary>
    public GuildHistoryPopup()
    {
        m_GuildData = DM.Inst.GuildData;
    }


    /// <summary>
    /// 팝업을 처음 로드하는 단계.
    /// </summary>
    public override void LoadPopup()
    {
        base.LoadPopup();
    }

    /// <summary>
    /// 팝업이 로드된 직후.
    /// </summary>
    public override void LateLoadPopup()
    {
        base.LateLoadPopup();
    }

    /// <summary>
    /// 팝업이 파괴되는 시점.
    /// </summary>
    public override void DestroyPopup()
    {
        base.DestroyPopup();
    }


    /// <summary> 공통팝업 인터페이스 구현. 게임오브젝트들 최상위 부모 Transform 획득 단계.
    /// </summary>
    protected override void FindGameObjects()
    {
        // The popup root is created from the prefab under the shared UI root so that it draws with
        // the rest of the game UI.
        m_PopupRootObj = Object.Instantiate(Resources.Load("Prefabs/Popup/GuildHistoryPopup")) as GameObject;
        m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;
        
        m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;
        m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;

        // The base call runs after the panel objects are found, because the base setup depends on
        // m_PopupPanelObj.
        base.FindGameObjects();
    }

    /// <summary> 공통팝업 인터페이스 구현. 스크립트 초기화 단계.
    /// </summary>
    protected override void InitScripts()
    {
        // The contents component gets all its fields here, before its Start runs, since Start
        // reads the panel depth and the guild data.
        m_ContentsUI = m_ContentsUIObj.AddComponent<GuildHistoryPopupContentsUI>();
        m_ContentsUI.m_GuildHistoryPopup = this;
        m_ContentsUI.m_GuildHistoryPopupPanel = m_PopupPanel;
        m_ContentsUI.m_GuildMasterBaseData = m_GuildMasterBaseData;
        m_ContentsUI.m_GuildData = m_GuildData;

        base.InitScripts();
    }

    /// <summary>
    /// 팝업 프레임 상단 제목, 하단 Tip 텍스트 지정.
    /// </summary>
    protected override void SetCommonFrameUIData()
    {
        m_CommonFrameUI.Title = GL.Inst.LocalStringMgr.GetPopupTitle(GLEnum.PopupType.GuildHistoryPopup);
        // Tip index 0 is the only tip this popup uses.
        m_CommonFrameUI.Tip = GL.Inst.LocalStringMgr.GetPopupTipString(GLEnum.PopupType.GuildHistoryPopup, 0);
    }
}
