/*
 * Four-tab popup for editing the user's mark and flag, plus their colors. The four IDs start from
 * DM.Inst.UserInfoData and are snapshotted in the constructor as defaults.
 * FlagCreatePopupContentsUI is given this popup and the tab state. The change callback fires from
 * DestroyPopup, but only once m_IsConfirm is set and the values differ from the snapshot, or
 * always in visual-novel mode. In visual-novel mode the close button and background click are
 * disabled, and OnClose becomes the way out.
 */
using System.Collections.Generic;
using UnityEngine;

public class FlagCreatePopup : MiniTab4FramePopupBase
{
    public bool m_IsVisualNovel = false;

	/// <summary>
	/// Arguments are passed in the order mark, mark color, flag, flag color.
	/// </summary>
	public System.Action<int, int, int, int> m_ChangeUserSymbolCallback;

    private GameObject m_ContentsUIObj; 
    private FlagCreatePopupContentsUI m_ContentsUI; 

    private GLEnum.FlagCreateType m_ActivatedTab = GLEnum.FlagCreateType.FlagUI;
    /// <summary>
    /// Maps each tab type to its tab button index. It is filled in SetCommonFrameUIData, so lookups
    /// before then find nothing.
    /// </summary>
    private Dictionary<GLEnum.FlagCreateType, int> m_TabIndexDict = new Dictionary<GLEnum.FlagCreateType, int>();

    public int m_MarkID = DM.Inst.UserInfoData.MarkID;
    public int m_FlagID = DM.Inst.UserInfoData.FlagID;
    public int m_MarkColorID = DM.Inst.UserInfoData.MarkColorID;
    public int m_FlagColorID = DM.Inst.UserInfoData.FlagColorID;

    public bool m_IsConfirm = false;

    private int m_DefaultMarkID;
    private int m_DefaultFlagID;
    private int m_DefaultMarkColorID;
    private int m_DefaultFlagColorID;

    //---------------------------------------------------------------------------------
    public FlagCreatePopup()
    {
        // Field initializers run before this body, so the defaults equal the user's values when
        // the popup was created.
        m_DefaultMarkID = m_MarkID;
        m_DefaultMarkColorID = m_MarkColorID;
        m_DefaultFlagID = m_FlagID;
        m_DefaultFlagColorID = m_FlagColorID;
    }
    //---------------------------------------------------------------------------------
    public override void LoadPopup()
    {
        base.LoadPopup();

    }

    public override void LateLoadPopup()
    {
        base.LateLoadPopup();
    }

    public override void DestroyPopup()
    {
        if (m_IsConfirm && m_ChangeUserSymbolCallback != null)
        {
            //ADV에선 항상 콜백이 불려야함.
            if (m_IsVisualNovel == true || IsChangeSymbolValues() == true)
            {
                m_ChangeUserSymbolCallback(m_MarkID, m_MarkColorID, m_FlagID, m_FlagColorID);
            }
        }

        base.DestroyPopup();
    }

    public GLEnum.FlagCreateType ActiveTab
    {
        get { return m_ActivatedTab; }
        set
        {
            m_ActivatedTab = value;
            // Before loading completes only the value is stored, and SetCommonFrameUIData applies
            // it later.
            if (m_LoadPopupComplete)
            {
                int tabIndex = 0;
                // An unmapped type leaves tabIndex at 0, selecting the first tab.
                m_TabIndexDict.TryGetValue(m_ActivatedTab, out tabIndex);

                m_CommonFrameUI.ActiveTab = tabIndex;
                m_ContentsUI.ActiveTab = m_ActivatedTab;
            }
        }
    }

    //---------------------------------------------------------------------------------
    protected override void FindGameObjects()
    {
        //m_PopupRootObj
        m_PopupRootObj = Instantiate(Resources.Load("Prefabs/Popup/FlagCreatePopup")) as GameObject;
        m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;

        m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;
        m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;

        base.FindGameObjects();
    }

    protected override void InitScripts()
    {
        m_ContentsUI = m_ContentsUIObj.AddComponent<FlagCreatePopupContentsUI>();
        m_ContentsUI.m_FlagCreatePopup = this;
        m_ContentsUI.m_PopupPanel = m_PopupPanel;

        base.InitScripts();
    }

    protected override void SetCommonFrameUIData()
    {
        m_CommonFrameUI.ActiveTip = false;
        // In visual-novel mode the close button is hidden as well as blocked in OnCloseBtnClick.
        m_CommonFrameUI.ActiveCloseBtn = !m_IsVisualNovel;

        int tabCount = 4;
        string[] tabTitles = new string[tabCount];
        for (int i = 0; i < tabCount; ++i)
        {
            tabTitles[i] = GL.Inst.LocalStringMgr.GetPopupTabTitle(GLEnum.PopupType.FlagCreatePopup, i);

            // Tab i maps to FlagCreateType value i, so the enum's first four values must follow
            // the tab order.
            m_TabIndexDict.Add((GLEnum.FlagCreateType)i, i);
        }

        m_CommonFrameUI.TabTitles = tabTitles;

        if (m_ActivatedTab != GLEnum.FlagCreateType.None)
        {
            // This goes through the setter so that the frame and contents receive the tab once
            // loading is complete.
            ActiveTab = m_ActivatedTab;
        }
    }

    protected override void OnTabBtnClick(int index)
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        // Reverse lookup from a button index to its tab type; an index with no entry changes
        // nothing.
        foreach(GLEnum.FlagCreateType key in m_TabIndexDict.Keys)
        {
            if(m_TabIndexDict[key] == index)
            {
                ActiveTab = key;
                break;
            }
        }
    }

    protected override void OnCloseBtnClick()
    {
        if (m_IsVisualNovel)
            return;

        base.OnCloseBtnClick();
    }

    protected override void OnBGClick()
    {
        if (m_IsVisualNovel)
            return;

        base.OnBGClick();
    }

    public void OnClose()
    {
        // Calls the base close directly, skipping the visual-novel guard above, so the contents
        // can close the popup in either mode.
        base.OnCloseBtnClick();
    }

    private bool IsChangeSymbolValues()
    {
        return m_DefaultMarkID != m_MarkID 
            || m_DefaultFlagID != m_FlagID 
            || m_DefaultMarkColorID != m_MarkColorID 
            || m_DefaultFlagColorID != m_FlagColorID;
    }

}
