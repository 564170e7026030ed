/*
 * Single-line text input popup used for family registration and naming, configured by setting its
 * properties before it loads. InitScripts copies the icon, the button text type and the
 * pass-on-default flag into a FamilyRegPopupContentsUI. That component reads the other settings
 * live through m_InputPopup. Once the contents validate the text they call OnInputBtnClick, which
 * stores the result and hides the popup. DestroyPopup then reports the result through
 * InputEndingCallBack. A popup closed without OK reports false with an empty string.
 */
using UnityEngine;

public class FamilyRegPopup : MiniFramePopupBase
{
    //-------------------------------------------------------
    private const float POPUP_WIDTH = 560f;
    /// <summary>
    /// Size given to the base frame in InitVariables.
    /// </summary>
    private const float POPUP_HEIGHT = 350f;

    private GameObject m_ContentsUIObj;
    private FamilyRegPopupContentsUI m_ContentsUI;

    private System.Action<bool, string> m_InputEndingCallBack;

    private GLEnum.PopupType m_PopupType;
    private GLEnum.ButtonStringType m_PopupTitle;
    private int m_MinCharCount;
    private int m_MaxCharCount;
    private string m_FilterText;
    private string m_DefaultValue;
    private string m_IconSpriteName;
    private GLEnum.ButtonStringType m_InputButtonStringtype;

    private bool m_InputOK;
    /// <summary>
    /// Trimmed text from the last OK press; stays empty if the popup closes any other way.
    /// </summary>
    private string m_InputString;

    //가문 이름이 바뀌지 않더라도 요청가능
    private bool m_CanDefaultValuePass = false;

    private UserInfoData m_UserInfoData;

    //-------------------------------------------------------
    public FamilyRegPopup()
    {
        m_InputEndingCallBack = null;
        m_MinCharCount = 0;
        // int.MaxValue means no upper length limit and is also passed on as the input's character
        // limit.
        m_MaxCharCount = int.MaxValue;
        m_FilterText = string.Empty;
        m_DefaultValue = string.Empty;
        m_InputOK = false;
        m_InputString = string.Empty;
        m_InputButtonStringtype = GLEnum.ButtonStringType.None;
        // The user data is read once, when the popup object is constructed.
        m_UserInfoData = DM.Inst.UserInfoData;
    }

    //-------------------------------------------------------
    public GLEnum.PopupType PopupType
    {
        get { return m_PopupType; }
        set { m_PopupType = value; }
    }

    public GLEnum.ButtonStringType PopupTitle
    {
        get { return m_PopupTitle; }
        set { m_PopupTitle = value; }
    }

    public System.Action<bool, string> InputEndingCallBack 
    {
        get { return m_InputEndingCallBack; }
        set { m_InputEndingCallBack = value; }
    }

    public int MinCharCount 
    {
        get { return m_MinCharCount; }
        set { m_MinCharCount = value; }
    }

    public int MaxCharCount
    {
        get { return m_MaxCharCount; }
        set { m_MaxCharCount = value; }
    }

    public string FilterText
    {
        get { return m_FilterText; }
        set { m_FilterText = value; }
    }

    public string DefaultValue
    {
        get { return m_DefaultValue; }
        set { m_DefaultValue = value; }
    }

    //-----------------------------------------------------------------------------
    public string IconSpriteName
    {
        get { return this.m_IconSpriteName; }
        set { this.m_IconSpriteName = value; }
    }

    public bool CanDefaultValuePass
    {
        get { return this.m_CanDefaultValuePass; }
        set { this.m_CanDefaultValuePass = value; }
    }

    public GLEnum.ButtonStringType InputButtonStringtype
    {
        get { return m_InputButtonStringtype; }
        set { m_InputButtonStringtype = value; }
    }

    //-------------------------------------------------------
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
        // The callback is cleared after its single call, so a repeated destroy cannot report
        // twice.
        if(m_InputEndingCallBack != null)
        {
            m_InputEndingCallBack(m_InputOK, m_InputString);
            m_InputEndingCallBack = null;
        }

        base.DestroyPopup();
    }

    public void OnInputBtnClick(bool inputOK, string inputString)
    {
        m_InputOK = inputOK;
        // The contents UI trims the text before calling, so trimming again here leaves it
        // unchanged.
        m_InputString = inputString.Trim();
        HidePopup();
    }

    //-------------------------------------------------------
    protected override void InitVariables()
    {
        base.InitVariables();

        m_PopupWidth = POPUP_WIDTH;
        m_PopupHeight = POPUP_HEIGHT;
    }

    protected override void FindGameObjects()
    {
        //m_PopupRootObj
        m_PopupRootObj = Instantiate(Resources.Load("Prefabs/Popup/FamilyRegPopup")) as GameObject;
        m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;

        m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;
        m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;        

        base.FindGameObjects();
        
    }

    protected override void InitScripts()
    {
        // These three values are copied rather than read later, so changing the properties after
        // this point has no effect on the contents.
        m_ContentsUI = m_ContentsUIObj.AddComponent<FamilyRegPopupContentsUI>();
        m_ContentsUI.m_InputPopup = this;
        m_ContentsUI.m_UserInfoData = m_UserInfoData;
        m_ContentsUI.m_IconSpriteName = this.m_IconSpriteName;
        m_ContentsUI.m_InputButtonStringtype = this.m_InputButtonStringtype;
        m_ContentsUI.m_CanDefaultValuePass = this.m_CanDefaultValuePass;

        base.InitScripts();
    }

    protected override void SetCommonFrameUIData()
    {
        // The frame title comes from PopupType; PopupTitle is used only for the label above the
        // input field.
        m_CommonFrameUI.Title = GL.Inst.LocalStringMgr.GetPopupTitle(m_PopupType);
    }    
}
