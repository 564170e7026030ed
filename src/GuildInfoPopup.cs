using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 길드 정보 팝업.
/// 게시판 우당탕이 팝업과 비슷하지만 이건 탭창을 지원한다.
///  Frame 구성은 이렇게 되어있다.
///  Title
///  Tip
///     BackBtn
///  프레임
///  프레임
///      탭창
///      길드 정보
///      길드 가입 신청
/// </summary>
public class GuildInfoPopup : TabbedFramePopupBase
{
    public GuildData.GuildMasterBaseData m_GuildMasterBaseData;

    // UI
    
    //  PopupPanel
    private GameObject m_ContentsUIObj;

    // Data
    private GuildInfoPopupContentsUI m_ContentsUI;
    private GuildData m_GuildData;
    private GuildData.GuildCodeData m_GuildCodeData;

    /// <summary>
    /// Maps each tab type to its tab button index. It is filled in SetCommonFrameUIData, so it
    /// stays empty until the frame has been set up.
    /// </summary>
    private Dictionary<GLEnum.GuildInfoType, int> m_TabIndexDict;
    private GLEnum.GuildInfoType m_ActivatedTab;

    // 팝업 콜백 데이터
    private System.Action<bool> m_InfoEndingCallBack;

    /// <summary>
    /// Passed to InfoEndingCallBack when the popup is destroyed. It stays false unless OnInfoEnding
    /// sets it.
    /// </summary>
    private bool m_ResetGuildInfo; // 콜백 결과 ok, canclce 여부. 길드 합류의 경우 true;
    
    

    /// <summary>
    /// 팝업 생성자.
    /// </summary>
    public GuildInfoPopup() : base()
    {
        m_InfoEndingCallBack = null;
        m_ResetGuildInfo = false;

        m_GuildData = DM.Inst.GuildData;
        m_GuildCodeData = DM.Inst.GuildCodeData;
        m_ActivatedTab = GLEnum.GuildInfoType.None;

        m_TabIndexDict = new Dictionary<GLEnum.GuildInfoType, int>();
    }

    /// <summary>
    /// 정보 팝업 종료 처리 콜백
    /// </summary>
    public System.Action<bool> InfoEndingCallBack
    {
        get { return m_InfoEndingCallBack; }
        set { m_InfoEndingCallBack = value; }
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
        // The callback runs once and is then cleared, so the owner hears the result exactly once
        // even if destroy is called again.
        if (m_InfoEndingCallBack != null)
        {
            m_InfoEndingCallBack(m_ResetGuildInfo);
            m_InfoEndingCallBack = null;
        }

        base.DestroyPopup();
    }


    /// <summary>
    /// 길드 정보 팝업에서 표시할 탭을 지정합니다.
    /// </summary>
    public GLEnum.GuildInfoType ActiveTab
    {
        get { return m_ActivatedTab; }
        set
        {
            m_ActivatedTab = value;

        // Before loading is done only the value is stored. SetCommonFrameUIData applies it later,
        // once the frame exists.
        if (m_LoadPopupComplete)
        {
            int activeIndex = 0;
            // An unknown tab leaves activeIndex at 0, which selects the first tab.
            m_TabIndexDict.TryGetValue(m_ActivatedTab, out activeIndex);
            m_CommonFrameUI.ActiveTab = activeIndex;
            // Setting the tab on the contents UI clears the current view and sends a new server
            // request each time it is set.
            m_ContentsUI.ActiveTab = m_ActivatedTab;

            m_CommonFrameUI.Tip = GL.Inst.LocalStringMgr.GetPopupTipString(GLEnum.PopupType.GuildInfoPopup, (int)m_ActivatedTab);
        }
        }
    }


    /// <summary> 공통팝업 인터페이스 구현. 게임오브젝트들 최상위 부모 Transform 획득 단계.
    /// </summary>
    protected override void FindGameObjects()
    {
        m_PopupRootObj = Object.Instantiate(Resources.Load("Prefabs/Popup/GuildInfoPopup")) as GameObject;
        m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;

        m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;
        m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;

        base.FindGameObjects();
    }

    /// <summary> 공통팝업 인터페이스 구현. 스크립트 초기화 단계.
    /// </summary>
    protected override void InitScripts()
    {
        m_ContentsUI = m_ContentsUIObj.AddComponent<GuildInfoPopupContentsUI>();
        m_ContentsUI.m_GuildInfoPopup = this;
        m_ContentsUI.m_GuildInfoPopupPanel = m_PopupPanel;
        m_ContentsUI.m_GuildData = m_GuildData;
        m_ContentsUI.m_GuildCodeData = m_GuildCodeData;
        m_ContentsUI.m_GuildMasterBaseData = m_GuildMasterBaseData;

        base.InitScripts();
    }
    
    /// <summary>
    /// 팝업 프레임 상단 제목, 하단 Tip 텍스트 지정.
    /// </summary>
    protected override void SetCommonFrameUIData()
    {
        m_CommonFrameUI.Title = GL.Inst.LocalStringMgr.GetPopupTitle(GLEnum.PopupType.GuildInfoPopup);
        m_CommonFrameUI.Tip = GL.Inst.LocalStringMgr.GetPopupTipString(GLEnum.PopupType.GuildInfoPopup, 0);

        // There are two tabs, and the index of each is cast straight to GuildInfoType. This relies
        // on GuildInfo and Diplomacy being 0 and 1 in the enum.
        int tabCount = 2;
        string[] tabTitlesTemp = new string[tabCount];

        for (int i = 0; i < tabCount; ++i)
        {
            tabTitlesTemp[i] = GL.Inst.LocalStringMgr.GetPopupTabTitle(GLEnum.PopupType.GuildInfoPopup, i);
            // Dictionary.Add throws on a repeated key, so this method must run only once for each
            // popup instance.
            m_TabIndexDict.Add((GLEnum.GuildInfoType)i, i);
        }
        m_CommonFrameUI.TabTitles = tabTitlesTemp;

        // Applies a tab that was requested before loading finished.
        if (m_ActivatedTab != GLEnum.GuildInfoType.None)
            ActiveTab = m_ActivatedTab;
    }

    protected override void OnTabBtnClick(int index)
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        // A reverse lookup by index. If no tab matches, the active tab stays the same.
        foreach(var key in m_TabIndexDict.Keys)
        {
            if (m_TabIndexDict[key] == index)
            {
                ActiveTab = key;
                break;
            }
        }
    }

    public void OnInfoEnding(bool resetGuildInfo)
    {
        m_ResetGuildInfo = resetGuildInfo;
        // The flag is stored before hiding, because DestroyPopup passes it to the callback.
        HidePopup();
    }
}
