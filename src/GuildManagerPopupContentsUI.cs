/*
 * Builds one guild-management popup whose sections, buttons and texts depend on m_GuildActionType,
 * and wires its buttons to confirm dialogs and HTTP requests. Start runs five steps in order.
 * InitVariables picks the sections and buttons. FindGameObjects caches children and hides every
 * optional part and template. InitScripts attaches behaviour components while their objects are
 * still inactive, then switches sections on. SetUIData fills labels, buttons and property rows,
 * and DoStretch sizes and positions everything from the counts gathered so far. Clicks pass
 * through localized popups to GL.Inst.HttpNetMgr, whose callbacks show results, close the parent
 * popup or call UpdateUIData to rebuild.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Component on the popup's content root. The parent GuildManagerPopup, the guild data, the action
/// type and the IDs are public fields. The creator must fill them before Start, because nothing
/// before Start reads them.
/// </summary>
public class GuildManagerPopupContentsUI : MonoBehaviour {
    /// <summary>
    /// Caps passed as the first argument of StringUtil.GetCountString: the block-user button
    /// counts, the block-user cost on the input popup and the guild diamond label, respectively.
    /// </summary>
    private const long MAX_BUTTON_COUNT = 99;
    private const long MAX_BUTTON_POP_COUNT = 999;
	private const long MAX_GUILD_DIA = 99999;
    /// <summary>
    /// Heights in local UI units used by DoStretch. TIPUI_HEIGHT enters the join-panel offset; with
    /// two property lines that offset is -(30*2+10) - (50+60) = -180.
    /// </summary>
    private const int TITLEUI_HEIGHT = 74;
    private const int TIPUI_HEIGHT = 50;

    /// <summary>
    /// BASE_SPACE_HEIGHT lowers the first button row in CreateButton by 40. SPACE_HEIGHT is the
    /// 5-unit gap DoStretch adds after each stretched section.
    /// </summary>
    private const int BASE_SPACE_HEIGHT = 40;
    private const int SPACE_HEIGHT = 5;

    /// <summary>
    /// Property grid used by CreateIconText. Even-numbered cells sit at x = -250 and odd ones at x
    /// = 0. Cell row r sits at y = -(20 + 30*r), and each row adds 30 to the properties background
    /// height.
    /// </summary>
    private const int PROPERTI_POS = 250;
    private const int PROPERTI_HEIGHT_START = 20;
    private const int PROPERTI_HEIGHT = 30;

    /// <summary>
    /// Added to the contents height only when the join-flag panel is shown, which happens only in
    /// Personnel mode.
    /// </summary>
    private const int GUILD_JOIN_HEIGHT = 55;

    /// <summary>
    /// Button grid used by CreateButton and DoStretch. Columns are at x = -135 and +135, and rows
    /// are 55 high with a 5 gap, so the row pitch is 60. Button i sits in row i/2.
    /// </summary>
    private const int BUTTON_POS = 135;
    private const int BUTTON_HEIGHT = 55;
    private const int BUTTON_HEIGHTGAP = 5;
    //------------------------------------------------------------------------------
    // Inspector에 표시되는 변수
    //------------------------------------------------------------------------------
    public GuildManagerPopup        m_GuildManagerPopup;
    /// <summary>
    /// Data of the viewing user. NickName fills the Person row and TotalDiaDonationCount the
    /// DonateInfo line, and the object is handed on to every GuildManagerListPopup opened from
    /// here.
    /// </summary>
    public UserInfoData             m_UserInfoData;
    /// <summary>
    /// Read once in Start to cache MyGuild into m_MyGuildData, and forwarded unchanged to the list
    /// popups.
    /// </summary>
    public GuildData                m_GuildData;
    /// <summary>
    /// Guild rules table supplying costs (name change, bankruptcy, user block), time intervals,
    /// name length limits and mark sprite names. It is also passed to GuildAppointUI.
    /// </summary>
    public GuildData.GuildCodeData  m_GuildCodeData;

    /// <summary>
    /// Chooses the whole layout. InitVariables, SetUIData and UpdateUIData each switch on it, so a
    /// new mode needs a case in all three, kept in the same row order.
    /// </summary>
    public GLEnum.GuildActionType   m_GuildActionType;

    /// <summary>
    /// Cached MyGuild of m_GuildData. It is null until Start assigns it, so no method that reads it
    /// may run earlier.
    /// </summary>
    private GuildData.MyGuildData   m_MyGuildData;
    /// <summary>
    /// The other guild in Diplomacy mode. It supplies the second mark, the name, the relation
    /// status and date, and the GuildID sent with requests.
    /// </summary>
    public  GuildData.IDiplomacy    m_GuildDiplomacyData;
    /// <summary>
    /// User ID looked up through DM.Inst.GuildData in Appoint mode, both for the info rows and for
    /// the appointment panel.
    /// </summary>
    public  long                    m_MemberID;

    //------------------------------------------------------------------------------
    // GameObject, Script 레퍼런스 변수
    //------------------------------------------------------------------------------
    private GameObject              m_AnchorMObj;

    //상단, 하단 타이틀 패널
    private GameObject              m_PopupUIObj; //서브 UI들이 모여있는 패널
    /// <summary>
    /// Whole-popup background, stretched to the total height computed in DoStretch.
    /// </summary>
    private GameObject              m_PopupBGSpriteObj;

    private GameObject              m_CloseBtnObj;      //닫기 버튼

    private GameObject              m_TitleLabelObj;

    private GameObject              m_TipUIObj;
    private GameObject              m_TipLabelObj;

    private GameObject              m_ContentsUIObj; //상단 정보 표시
    private GameObject              m_ContentsBGSpriteObj; //상단 정보 표시

    /// <summary>
    /// GL.Inst.LoadCommonGuildMarkUI places the mark object under this parent; the mark is shown
    /// only in Appoint mode.
    /// </summary>
    private GameObject              m_GuildMarkUIParentObj;
    private GameObject              m_GuildMarkUIObj;

    //Diplomacy//
    private GameObject              m_DiplomacyUIObj;
    /// <summary>
    /// Parents for the two marks compared side by side in Diplomacy mode: this guild's mark and the
    /// other guild's mark.
    /// </summary>
    private GameObject              m_DiplomacyMyMarkParentObj;
    private GameObject              m_DiplomacyOtherMarkParentObj;
    private GameObject              m_DiplomacyMyMarkObj;
    private GameObject              m_DiplomacyOtherMarkObj;
    //End Diplomacy//

    private GameObject              m_InfoTitleLabelObj;

    //GuildDia
    private GameObject              m_GuildDiaUIObj;
    private GameObject              m_GuildDiaLabelObj;

    /// <summary>
    /// Property area whose background DoStretch stretches. The text templates beneath it stay
    /// inactive and are cloned once per row.
    /// </summary>
    private GameObject              m_PropertiesUIObj;
    private GameObject              m_PropertiesBGSpriteObj;
    private GameObject              m_IconTextUISrcObj;
    private GameObject              m_IconTextItemUISrcObj;
    private GameObject              m_TextItemUISrcObj;

    private GameObject              m_GuildJoinUIObj;

    /// <summary>
    /// Shared host for whichever select sub-panel the mode needs, GuildAppointUI or
    /// GuildDiplomacyUI.
    /// </summary>
    private GameObject              m_SelectUIObj;
    private GameObject              m_SelectUIBGSpriteObj;

    private GameObject              m_ButtonUIObj; //하단 정보 표시
    private GameObject              m_ButtonInfoTitleLabelObj;
    private GameObject              m_ButtonBGSpriteObj;

    /// <summary>
    /// Inner button list. Its ButtonItemUI child is the inactive template that CreateButton clones.
    /// </summary>
    private GameObject              m_ButtonListUIObj; //하단 정보 표시
    private GameObject              m_ButtonListBGSpriteObj;
    private GameObject              m_ButtonItemUISrcObj;


    private UILabel                 m_TitleLabel;
    private UISprite                m_PopupBGSprite;
    private UILabel                 m_TipLabel;
    private UISprite                m_ContentsBGSprite;
    private UILabel                 m_InfoTitleLabel;
    private UILabel                 m_GuildDiaLabel;
    private UISprite                m_PropertiesBGSprite;
    /// <summary>
    /// Background of SelectUI, the same BGSprite object that SelectUIBase resizes in its Awake. Its
    /// height feeds nAppointHeight in DoStretch.
    /// </summary>
    private UISprite                m_AppointBGSprite;
    private UILabel                 m_ButtonInfoTitleLabel;
    private UISprite                m_ButtonBGSprite;
    private UISprite                m_ButtonListBGSprite;

    /// <summary>
    /// Atlas for guild mark sprites. Only the guild-mark overload of SetIconTextUI uses it; the
    /// other overloads pass null.
    /// </summary>
    private UIAtlas                 m_GuildMarkAtlas;

    /// <summary>
    /// Number of property lines shown. CreateIconText sets it to counter/2, while SetIconTextUI
    /// adds one per line, and DoStretch multiplies it by 30 for the properties height.
    /// </summary>
    private int                     m_PropertiesLine;
    /// <summary>
    /// Section switches. InitVariables only ever sets them to true and Awake resets them, so they
    /// stay fixed for the object's life. InitScripts shows sections from them, and DoStretch
    /// reserves space only for set ones.
    /// </summary>
    private bool                    m_IsJoinUI;
    private bool                    m_IsAppointUI;
    private bool                    m_IsDiplomacyUI;
    private bool                    m_IsGuildDiaUI;
    private bool                    m_IsGuildMarkUI;
    private bool                    m_IsButtonUI;
    
    /// <summary>
    /// Buttons for the current mode, rebuilt by every InitVariables call. Appoint, Diplomacy and
    /// DonateInfo leave it null, which makes CreateButton add nothing and DoStretch count zero
    /// rows.
    /// </summary>
    private ButtonData[]            m_ButtonDataList;
    /// <summary>
    /// Cells created by CreateIconText so far. Its parity picks the column and its half picks the
    /// row.
    /// </summary>
    private int                     m_PropertiesCounter;
    /// <summary>
    /// TextItemUI components in creation order, which UpdateIconText rewrites by index.
    /// </summary>
    private List<GuildPropertiesItemUI.TextItemUI>  m_ItemUIList;

    /// <summary>
    /// Read position in m_ItemUIList for UpdateIconText. UpdateUIData resets it to 0 so rows are
    /// rewritten from the first.
    /// </summary>
    private int                     m_PropertiesUpdateCounter;
    /// <summary>
    /// Live button clones. UpdateUIData destroys them before CreateButton makes new ones.
    /// </summary>
    private List<GameObject>        m_ButtonItemUIList;

    /// <summary>
    /// Mark behaviours added in InitScripts and filled in SetUIData with the mark data and a depth
    /// before Init.
    /// </summary>
    PopupCommonGuildMarkUI      m_CommonGuildMarkUI;
    PopupCommonGuildMarkUI      m_CommonMyMarkUI;
    PopupCommonGuildMarkUI      m_CommonOtherMarkUI;


    //------------------------------------------------------------------------------
    // Unity Function
    //------------------------------------------------------------------------------
    void Awake() {
        // Awake runs as soon as the object is created, before the creator can set the public
        // fields. So only internal counters, flags and lists are reset here, and all reads of
        // guild data wait for Start.
        m_PropertiesCounter         = 0;
        m_PropertiesUpdateCounter   = 0;
        m_PropertiesLine            = 0;
        
        m_IsJoinUI                  = false;
        m_IsAppointUI               = false;
        m_IsDiplomacyUI             = false;
        m_IsGuildDiaUI              = false;
        m_IsGuildMarkUI             = false;
        m_IsButtonUI                = false;
        m_ButtonDataList            = null;

        // Lists are created once here so CreateIconText, CreateButton and UpdateUIData never meet
        // a null list.
        m_ItemUIList                = new List<GuildPropertiesItemUI.TextItemUI>();
        m_ButtonItemUIList          = new List<GameObject>();
    }


	/// <summary>
	/// The step order is required. InitVariables reads m_MyGuildData, InitScripts needs the objects
	/// found by FindGameObjects, and SetUIData must create rows before DoStretch. DoStretch also
	/// relies on the sub-panel heights produced when InitScripts activated them.
	/// </summary>
	void Start () {
        // Dereferences m_GuildData, so the creator must have assigned it; a null reference throws
        // here before any UI is built.
        m_MyGuildData = m_GuildData.MyGuild;

        InitVariables();
        FindGameObjects();
        InitScripts();
        SetUIData();
        DoStretch();
    }
    

    //------------------------------------------------------------------------------
    // Custom Function(UI)
    //------------------------------------------------------------------------------
    private void InitVariables() {
        // Collects ButtonData in display order. CreateButton places them two per row, left then
        // right, so the list order fixes each button's position on screen.
        List<ButtonData> buttonDataList = new List<ButtonData>();
        
        switch(m_GuildActionType) {
            // Leave and Donate are always present. Authority Resign is added only for an authority
            // holder who is not master, and Delegate only for the master. That makes 2 buttons for
            // a plain member and 3 otherwise.
            case GLEnum.GuildActionType.Person :
                m_IsButtonUI = true;
                buttonDataList.Add(new ButtonData(GLEnum.ButtonColorType.Red, GLEnum.PopupIconType.Withdrawal, 
                                                  GLEnum.ButtonStringType.GuildLeave, "OnGuildWithdrawalClick")); 
                buttonDataList.Add(new ButtonData(GLEnum.ButtonColorType.Yellow, GLEnum.PopupIconType.Donate,
                                                  GLEnum.ButtonStringType.GuildDonate, "OnGuildDonateClick"));

                if(m_MyGuildData.IsAuthority && (m_MyGuildData.IsGuildMaster == false)) {
                    buttonDataList.Add(new ButtonData(GLEnum.ButtonColorType.Yellow, GLEnum.PopupIconType.AuthorityResign,
                                                      GLEnum.ButtonStringType.GuildAuthorityResign, "OnAuthorityResignClick"));
                }
                
                if(m_MyGuildData.IsGuildMaster) {
                    buttonDataList.Add(new ButtonData(GLEnum.ButtonColorType.Orange, GLEnum.PopupIconType.MasterMandate,
                                                      GLEnum.ButtonStringType.GuildMasterMandate, "OnMasterDelegateClick"));
                }


                // ToArray takes a snapshot, so later data changes reach the buttons only through
                // another InitVariables call, as UpdateUIData makes.
                m_ButtonDataList = buttonDataList.ToArray();
                break;
            // No buttons in this mode; it shows the guild mark and the appointment sub-panel
            // instead.
            case GLEnum.GuildActionType.Appoint :
                m_IsGuildMarkUI             = true;
                m_IsAppointUI               = true;
                break;
            // A master gets 5 buttons in rows (MarkChange, MarkBuy), (Dismantling, NameChange),
            // (Bankruptcy). Other members get 3: (MarkChange, MarkBuy), (NameChange). The guild
            // diamond panel is switched on as well.
            case GLEnum.GuildActionType.Manager :
                m_IsButtonUI = true;
                buttonDataList.Add(new ButtonData(GLEnum.ButtonColorType.Orange, GLEnum.PopupIconType.MarkChange,
                                                  GLEnum.ButtonStringType.GuildMarkChange, "OnGuildMarkChangeClick"));
                buttonDataList.Add(new ButtonData(GLEnum.ButtonColorType.Yellow, GLEnum.PopupIconType.Guild,
                                                  GLEnum.ButtonStringType.GuildMarkBuy, "OnGuildMarkBuyClick"));

                if(m_MyGuildData.IsGuildMaster) {
                    buttonDataList.Add(new ButtonData(GLEnum.ButtonColorType.Red, GLEnum.PopupIconType.Dismantling,
                                                      GLEnum.ButtonStringType.GuildDismantling, "OnGuildDismantlingClick"));
                }

                buttonDataList.Add(new ButtonData(GLEnum.ButtonColorType.Orange, GLEnum.PopupIconType.NameChange,
                                                  GLEnum.ButtonStringType.GuildNameChange, "OnGuildNameChangeClick"));

                if(m_MyGuildData.IsGuildMaster) {
                    buttonDataList.Add(new ButtonData(GLEnum.ButtonColorType.Red, GLEnum.PopupIconType.Bankruptcy,
                                                      GLEnum.ButtonStringType.GuildBankruptcy, "OnGuildBankruptcyClick"));
                }

                m_IsGuildDiaUI = true;

                m_ButtonDataList = buttonDataList.ToArray();
                break;
            // Three fixed buttons plus the join-flag panel, and a fourth Block User button only
            // when the guild has at least one block slot.
            case GLEnum.GuildActionType.Personnel :
                m_IsButtonUI = true;
                m_IsJoinUI = true;
                buttonDataList.Add(new ButtonData(GLEnum.ButtonColorType.Orange, GLEnum.PopupIconType.MemberManager,
                                                  GLEnum.ButtonStringType.GuildMemberManager, "OnGuildMemberMgrClick"));
                buttonDataList.Add(new ButtonData(GLEnum.ButtonColorType.Yellow, GLEnum.PopupIconType.JoinReq,
                                                  GLEnum.ButtonStringType.GuildJoinReq, "OnGuildJoinRequestClick"));
                buttonDataList.Add(new ButtonData(GLEnum.ButtonColorType.Orange, GLEnum.PopupIconType.Info,
                                                  GLEnum.ButtonStringType.GuildInfo, "OnInfoChangeClick"));
                //활동 정지 가입자가 없으면 표시되지 않는다
                if(m_MyGuildData.GetBlockUserMaxCount > 0) {
                    // Builds "text(count/max)" with both numbers passed through
                    // StringUtil.GetCountString. The text is baked into ButtonData here, so a
                    // later count change shows only after InitVariables runs again.
                    string btnLabel = string.Format("{0}({1}/{2})", GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildBlockUser),
                                                                    StringUtil.GetCountString(MAX_BUTTON_COUNT, m_MyGuildData.GetBlockUserCount),
                                                                    StringUtil.GetCountString(MAX_BUTTON_COUNT, m_MyGuildData.GetBlockUserMaxCount));
                    buttonDataList.Add(new ButtonData(GLEnum.ButtonColorType.Red, GLEnum.PopupIconType.BlockUser, 
                                                      btnLabel, "OnBlockUserRegisterClick"));
                }
                m_ButtonDataList = buttonDataList.ToArray();
                break;
            // Only the diplomacy marks and the diplomacy select panel; no buttons.
            case GLEnum.GuildActionType.Diplomacy :
                m_IsDiplomacyUI             = true;
                break;
            // Sets no flags, so only the base contents block with the two text lines from
            // SetUIData is shown.
            case GLEnum.GuildActionType.DonateInfo :
                break;
        }
    }

    private void FindGameObjects() {
        // Paths follow the prefab hierarchy. Transform.Find returns null for a wrong path, and
        // .gameObject on it then throws, so renaming a child in the prefab needs the matching
        // string changed here.
        m_AnchorMObj            = transform.Find("Anchor_MM/Offset/Anchor_M").gameObject;
        
        m_PopupUIObj            = m_AnchorMObj.transform.Find("PopupUI").gameObject;
        m_PopupBGSpriteObj      = m_PopupUIObj.transform.Find("BGSprite").gameObject;

        m_CloseBtnObj           = m_PopupUIObj.transform.Find("CloseBtn").gameObject;

        m_TitleLabelObj         = m_PopupUIObj.transform.Find("TitleUI/LabelOffset/TitleLabel").gameObject;

        m_TipLabelObj           = m_PopupUIObj.transform.Find("TipUI/LabelOffset/TipLabel").gameObject;

        m_ContentsUIObj         = m_PopupUIObj.transform.Find("ContentsUI").gameObject;
        m_ContentsBGSpriteObj   = m_ContentsUIObj.transform.Find("BGSprite").gameObject;

        m_GuildMarkUIParentObj  = m_ContentsUIObj.transform.Find("GuildMarkUI").gameObject;
        // The returned mark object is kept and hidden below until InitScripts attaches its
        // behaviour.
        m_GuildMarkUIObj        = GL.Inst.LoadCommonGuildMarkUI(m_GuildMarkUIParentObj);

        //Diplomacy//
        m_DiplomacyUIObj        = m_ContentsUIObj.transform.Find("DiplomacyUI").gameObject;
        m_DiplomacyMyMarkParentObj      = m_DiplomacyUIObj.transform.Find("MyMark").gameObject;
        m_DiplomacyOtherMarkParentObj   = m_DiplomacyUIObj.transform.Find("OtherMark").gameObject;
        // One mark per side of the diplomacy view, each created under its own parent.
        m_DiplomacyMyMarkObj            = GL.Inst.LoadCommonGuildMarkUI(m_DiplomacyMyMarkParentObj);
        m_DiplomacyOtherMarkObj         = GL.Inst.LoadCommonGuildMarkUI(m_DiplomacyOtherMarkParentObj);
        //End Diplomacy//

        m_InfoTitleLabelObj     = m_ContentsUIObj.transform.Find("InfoTitleUI/LabelOffset/TitleLabel").gameObject;

        m_GuildDiaUIObj         = m_ContentsUIObj.transform.Find("GuildDiaUI").gameObject;
        m_GuildDiaLabelObj      = m_GuildDiaUIObj.transform.Find("LabelOffset/TitleLabel").gameObject; 

        m_PropertiesUIObj       = m_ContentsUIObj.transform.Find("PropertiesUI").gameObject;
        m_PropertiesBGSpriteObj = m_PropertiesUIObj.transform.Find("BGSprite").gameObject;
        m_IconTextUISrcObj      = m_PropertiesUIObj.transform.Find("IconTextUI").gameObject;
        m_IconTextItemUISrcObj  = m_PropertiesUIObj.transform.Find("IconTextItemUI").gameObject;
        m_TextItemUISrcObj      = m_PropertiesUIObj.transform.Find("TextItemUI").gameObject;

        m_GuildJoinUIObj        = m_ContentsUIObj.transform.Find("GuildJoinUI").gameObject;

        m_SelectUIObj           = m_PopupUIObj.transform.Find("SelectUI").gameObject;
        m_SelectUIBGSpriteObj   = m_SelectUIObj.transform.Find("BGSprite").gameObject;

        m_ButtonUIObj           = m_PopupUIObj.transform.Find("ButtonUI").gameObject;
        m_ButtonInfoTitleLabelObj = m_ButtonUIObj.transform.Find("InfoTitleUI/LabelOffset/TitleLabel").gameObject;
        m_ButtonBGSpriteObj     = m_ButtonUIObj.transform.Find("BGSprite").gameObject;

        m_ButtonListUIObj       = m_ButtonUIObj.transform.Find("ButtonListUI").gameObject;
        m_ButtonListBGSpriteObj = m_ButtonListUIObj.transform.Find("BGSprite").gameObject;
        m_ButtonItemUISrcObj    = m_ButtonListUIObj.transform.Find("ButtonItemUI").gameObject;

        // Components are cached once so later steps set text and sizes without further lookups.
        m_TitleLabel            = m_TitleLabelObj.GetComponent<UILabel>();
        m_PopupBGSprite         = m_PopupBGSpriteObj.GetComponent<UISprite>();
        m_TipLabel              = m_TipLabelObj.GetComponent<UILabel>();
        m_ContentsBGSprite      = m_ContentsBGSpriteObj.GetComponent<UISprite>();
        m_InfoTitleLabel        = m_InfoTitleLabelObj.GetComponent<UILabel>();
        m_GuildDiaLabel         = m_GuildDiaLabelObj.GetComponent<UILabel>();
        m_PropertiesBGSprite    = m_PropertiesBGSpriteObj.GetComponent<UISprite>();
        m_ButtonInfoTitleLabel  = m_ButtonInfoTitleLabelObj.GetComponent<UILabel>();
        m_AppointBGSprite       = m_SelectUIBGSpriteObj.GetComponent<UISprite>();
        m_ButtonBGSprite        = m_ButtonBGSpriteObj.GetComponent<UISprite>();
        m_ButtonListBGSprite    = m_ButtonListBGSpriteObj.GetComponent<UISprite>();

        // Every optional section starts hidden, and InitScripts turns on only what the flags ask
        // for. Hiding them also makes Unity defer the Awake of components added to them until
        // their fields are assigned.
        m_GuildMarkUIObj.SetActive(false);
        m_DiplomacyUIObj.SetActive(false);

        // The templates stay inactive, so each Instantiate copy also starts inactive. This lets a
        // component added to a copy be configured before it wakes.
        m_IconTextUISrcObj.SetActive(false);
        m_IconTextItemUISrcObj.SetActive(false);
        m_TextItemUISrcObj.SetActive(false);

        m_ButtonItemUISrcObj.SetActive(false);

        m_GuildJoinUIObj.SetActive(false);
        m_SelectUIObj.SetActive(false);
        m_GuildDiaUIObj.SetActive(false);


        // Loaded once and used only for the guild-mark line in Diplomacy mode.
        m_GuildMarkAtlas = GL.Inst.LoadResMgrGuildMarkAtlas();
    }
    
    /// <summary>
    /// Adds behaviours first and switches sections on last. Unity runs a component's Awake only
    /// when its object becomes active in the hierarchy. So each sub-panel's public fields are
    /// assigned here before the final SetActive calls trigger its Awake.
    /// </summary>
    private void InitScripts() {
        // The handler is named by string and must match OnCloseClick in this class, so renaming
        // that method means changing this string too.
        GL.Inst.InstallButtonMsg(m_CloseBtnObj, gameObject, "OnCloseClick"); //닫기 버튼
        
        // Mark behaviours are added to all three mark objects in every mode, but only the ones
        // whose section is shown receive data and Init in SetUIData.
        m_CommonGuildMarkUI = m_GuildMarkUIObj.AddComponent<PopupCommonGuildMarkUI>();
        // Activating here wakes the mark component even in modes where the section-level SetActive
        // below hides it again.
        m_GuildMarkUIObj.SetActive(true);

        //Diplomacy//
        m_CommonMyMarkUI = m_DiplomacyMyMarkObj.AddComponent<PopupCommonGuildMarkUI>();
        // The parent m_DiplomacyUIObj is still inactive, so these calls do not wake the diplomacy
        // marks yet. They wake only if m_DiplomacyUIObj is activated below.
        m_DiplomacyMyMarkObj.SetActive(true);
        m_CommonOtherMarkUI = m_DiplomacyOtherMarkObj.AddComponent<PopupCommonGuildMarkUI>();
        m_DiplomacyOtherMarkObj.SetActive(true);
        //End Diplomacy//

        if(m_IsJoinUI) {
            // m_GuildJoinUIObj was hidden in FindGameObjects, so GuildJoinUI.Awake, which draws
            // the marks from m_IsLock, runs only at the SetActive below, after m_IsLock is set.
            GuildJoinUI guildJoinUI = m_GuildJoinUIObj.AddComponent<GuildJoinUI>();
            // Locked means joining is closed: a JoinFlag of false gives m_IsLock true.
            guildJoinUI.m_IsLock = (m_MyGuildData.JoinFlag == false);
        }

        if(m_IsAppointUI) {
            // The Awake of GuildAppointUI calls InitVariables, which reads m_MemberData. So all
            // four fields must be set before m_SelectUIObj is activated below.
            GuildAppointUI appointUI = m_SelectUIObj.AddComponent<GuildAppointUI>();
            appointUI.m_GuildManagerPopupContentsUI = this;
            appointUI.m_MemberData = DM.Inst.GuildData.GetGuildMemberData(m_MemberID);
            appointUI.m_GuildCodeData = m_GuildCodeData;
            appointUI.m_MyGuildData = m_MyGuildData;
        }
        // Appoint and Diplomacy share m_SelectUIObj. InitVariables sets only one of the two flags
        // per mode, so at most one select behaviour is added.
        if(m_IsDiplomacyUI) {
            GuildDiplomacyUI diplomacyUI = m_SelectUIObj.AddComponent<GuildDiplomacyUI>();
            diplomacyUI.m_GuildManagerPopup = m_GuildManagerPopup;
            diplomacyUI.m_GuildDiplomacyData = m_GuildDiplomacyData;
            diplomacyUI.m_MyGuildData = m_MyGuildData;
        }

        //---
        m_GuildJoinUIObj.SetActive(m_IsJoinUI);
        // These calls wake the sub-panels configured above. That includes SelectUIBase.SetUIPos,
        // which fixes m_AppointBGSprite's height, so all of it happens before SetUIData and
        // DoStretch.
        m_SelectUIObj.SetActive(m_IsAppointUI || m_IsDiplomacyUI);
        m_GuildDiaUIObj.SetActive(m_IsGuildDiaUI);
        // Hides the mark again outside Appoint mode after it was activated above to wake its
        // component.
        m_GuildMarkUIObj.SetActive(m_IsGuildMarkUI);
        m_DiplomacyUIObj.SetActive(m_IsDiplomacyUI);
        m_ButtonUIObj.SetActive(m_IsButtonUI);
    }

    /// <summary>
    /// Stacks contents, the optional select panel and the optional button panel, plus a fixed 164
    /// for title, tip and margins. Example for a master in Person mode: 3 buttons give 2 rows, and
    /// 4 cells give 2 lines. That makes properties 70, contents 70+90+0+5 = 165, list 2*55+3*5+10 =
    /// 135, panel 225 plus 5, and popup 164+165+230 = 559.
    /// </summary>
    private void DoStretch() {
        //--------------------------------------------------------
        //VariablesCount
        //--------------------------------------------------------
        int nButtonCount = 0;
        if(m_ButtonDataList != null) {
            // Buttons come two per row, so 5 buttons give CeilToInt(2.5) = 3 rows and 2 buttons
            // give 1 row.
            nButtonCount = Mathf.CeilToInt(((float)m_ButtonDataList.Length/2));
        }

        // The +10 is a margin. m_PropertiesLine must already be final, which is why SetUIData runs
        // before this in Start.
        int nPropertiesHeight   = (PROPERTI_HEIGHT * m_PropertiesLine) + 10;
        int nGuildJoinHeight    = (m_IsJoinUI) ? GUILD_JOIN_HEIGHT : 0;
        int nContentsHeigth     = nPropertiesHeight + 90 + nGuildJoinHeight + SPACE_HEIGHT;

        // Uses the SelectUI background height set by SelectUIBase.SetUIPos during its Awake. An
        // Appoint panel with input, 4 items and buttons is 85+60+110+60 = 315, so 320 is reserved
        // here.
        int nAppointHeight      = (m_IsAppointUI || m_IsDiplomacyUI) ? m_AppointBGSprite.height + SPACE_HEIGHT  : 0;

        // n rows need n+1 gaps plus a 10 margin: 2 rows give 110+15+10 = 135, and zero rows still
        // give 15.
        int nButtonListHeight   = (nButtonCount * BUTTON_HEIGHT) + ((nButtonCount + 1) * BUTTON_HEIGHTGAP) + 10;
        int nButtonHeigth       = nButtonListHeight + 90;

        // Modes without buttons reserve no space, so their popup is shorter.
        int nButtonListUIHeight = (m_IsButtonUI) ? nButtonHeigth + SPACE_HEIGHT : 0;
        int nPopupHeight        = 164 + nContentsHeigth + nAppointHeight + nButtonListUIHeight;

        // Moves the root up by half the total height using integer division: 559 gives 279.
        int nPopupPos           = nPopupHeight / 2;
        // Offset of the join-flag panel, taken from the properties height; with 2 lines it is -70
        // - 110 = -180.
        int nAppointPos         = -nPropertiesHeight - (TIPUI_HEIGHT + 60); //최하단에서의 높이
        // Both panels go directly below the contents block. With contents at 165, the select panel
        // lands at -410 and the button panel at -320, and no mode here shows both.
        int nSelectPos          = -nContentsHeigth - 245;
        int nButtonPos          = -nContentsHeigth - 155;


        //--------------------------------------------------------
        //Position
        //--------------------------------------------------------
        Vector2 posVec2 = (Vector2)m_PopupUIObj.transform.localPosition;
        // Only y changes. Casting to Vector2 drops z, so writing back sets local z to 0.
        posVec2.y = nPopupPos;
        m_PopupUIObj.transform.localPosition = posVec2;

        posVec2 = (Vector2)m_GuildJoinUIObj.transform.localPosition;
        posVec2.y = nAppointPos;
        m_GuildJoinUIObj.transform.localPosition = posVec2;
        
        posVec2 = (Vector2)m_SelectUIObj.transform.localPosition;
        posVec2.y = nSelectPos;
        m_SelectUIObj.transform.localPosition = posVec2;

        posVec2 = (Vector2)m_ButtonUIObj.transform.localPosition;
        posVec2.y = nButtonPos;
        m_ButtonUIObj.transform.localPosition = posVec2;

        //--------------------------------------------------------
        //Stretch
        //--------------------------------------------------------
        GL.Inst.StretchUIWidget(m_PopupBGSprite, m_PopupBGSprite.width, nPopupHeight);
        // Only heights change; each widget keeps its current width.
        GL.Inst.StretchUIWidget(m_ContentsBGSprite, m_ContentsBGSprite.width, nContentsHeigth);

        GL.Inst.StretchUIWidget(m_PropertiesBGSprite, m_PropertiesBGSprite.width, nPropertiesHeight);

        // The button panel background includes the 90-unit title strip, while the inner list
        // background covers just the rows.
        GL.Inst.StretchUIWidget(m_ButtonBGSprite, m_ButtonBGSprite.width, nButtonHeigth);
        GL.Inst.StretchUIWidget(m_ButtonListBGSprite, m_ButtonListBGSprite.width, nButtonListHeight);
    }

    /// <summary>
    /// Lays buttons out two per row. A lone button sits at (0,0); otherwise even i goes left and
    /// odd i goes right. Example: i = 3 gives x = 135 and y = -(55+5)*1 - 40 = -100.
    /// </summary>
    private void CreateButton() {
        if(m_ButtonDataList != null) {
            for(int i = 0 ; i < m_ButtonDataList.Length ; i++) {
                Vector2 posVec2;
                if(m_ButtonDataList.Length == 1) {
                    posVec2 = Vector2.zero;
                } else {
                    posVec2 = (i % 2 == 0) ? new Vector2(-BUTTON_POS, -(BUTTON_HEIGHT + BUTTON_HEIGHTGAP) * (i/2) - BASE_SPACE_HEIGHT) 
                                           : new Vector2( BUTTON_POS, -(BUTTON_HEIGHT + BUTTON_HEIGHTGAP) * (i/2) - BASE_SPACE_HEIGHT);
                }
                // Clones the inactive template and puts the copy under the same parent, so it
                // shares the list's coordinate space.
                GameObject srcObj = Instantiate(m_ButtonItemUISrcObj) as GameObject;

                srcObj.transform.parent = m_ButtonItemUISrcObj.transform.parent;
                srcObj.transform.localScale = Vector2.one;
                srcObj.transform.localPosition = posVec2;

                // Kept inactive while ButtonUI is added, because ButtonUI.Awake reads the three
                // fields. SetActive(true) then runs Awake with them set.
                srcObj.SetActive(false);
                ButtonUI buttonUI = srcObj.AddComponent<ButtonUI>();
                buttonUI.m_ButtonColorType = m_ButtonDataList[i].Color;
                buttonUI.m_ButtonIcon = m_ButtonDataList[i].IconType;
                buttonUI.m_ButtonLabel = m_ButtonDataList[i].BtnLabel;
                srcObj.SetActive(true);
                // The click is sent by name to the method in CallBackName, such as
                // OnGuildDonateClick, on this popup, so ButtonData strings must match method names
                // here.
                GL.Inst.InstallButtonMsg(srcObj, gameObject, m_ButtonDataList[i].CallBackName);

                // Tracked so UpdateUIData can destroy this clone before rebuilding.
                m_ButtonItemUIList.Add(srcObj);
            }
        }
    }

    /// <summary>
    /// Text-only line: no atlas and an empty icon name.
    /// </summary>
    private void SetIconTextUI(GameObject srcObj, string text) {
        SetIconTextUI(srcObj, null, string.Empty, text);
    }
    
    /// <summary>
    /// Guild-mark line: the code data turns the mark ID into a sprite name, drawn from the guild
    /// mark atlas.
    /// </summary>
    private void SetIconTextUI(GameObject srcObj, int guildMarkID, string text) {
        SetIconTextUI(srcObj, m_GuildMarkAtlas, m_GuildCodeData.GetGuildMarkSpriteName(guildMarkID), text);
    }
    
    /// <summary>
    /// Popup-icon line: a null atlas with the popup icon sprite name.
    /// </summary>
    private void SetIconTextUI(GameObject srcObj, GLEnum.PopupIconType iconType, string text) {
        SetIconTextUI(srcObj, null, SNConst.GetPopupIconSpriteName(iconType), text);
    }
    
    /// <summary>
    /// Clones the template 30 units lower for each line already shown: the first call sits on the
    /// template, the second 30 below. It then bumps m_PropertiesLine, which DoStretch turns into
    /// background height.
    /// </summary>
    private void SetIconTextUI(GameObject srcObj, UIAtlas atlas, string iconName, string text) {
        GameObject inObj = Instantiate(srcObj) as GameObject;
        inObj.transform.parent      = srcObj.transform.parent;
        inObj.transform.localScale  = Vector2.one;
        Vector2 posVec2 = (Vector2)srcObj.transform.localPosition;
        posVec2.y += -PROPERTI_HEIGHT * m_PropertiesLine;
        inObj.transform.localPosition = posVec2;

        // The icon-text UI loaded under the clone is configured while inactive, then activated
        // along with its holder.
        GameObject popupIconTextUIObj = GL.Inst.LoadCommonIconTextUI(inObj);
        popupIconTextUIObj.SetActive(false);
        PopupCommonIconTextUI popupIconTextUI = popupIconTextUIObj.AddComponent<PopupCommonIconTextUI>();
        popupIconTextUI.m_Align         = PopupCommonIconTextUI.Align.Center;
        popupIconTextUI.m_UIAtlas       = atlas;
        popupIconTextUI.m_IconName      = iconName;
        popupIconTextUI.m_Text          = text;
        popupIconTextUI.m_TextScale     = 1.1f;
        popupIconTextUIObj.SetActive(true);
        inObj.SetActive(true);

        m_PropertiesLine++;
    }

    /// <summary>
    /// Adds one cell to the two-column grid. Counter 0 goes to (-250,-20), 1 to (0,-20), 2 to
    /// (-250,-50) and 3 to (0,-50). Afterwards m_PropertiesLine is counter/2, so four cells give 2
    /// lines and an odd count rounds down.
    /// </summary>
    private void CreateIconText(GLEnum.PopupIconType titleIconType, GLEnum.ButtonStringType title, string msg) {
        GameObject srcObj = Instantiate(m_TextItemUISrcObj) as GameObject;
        srcObj.transform.parent     = m_TextItemUISrcObj.transform.parent;
        srcObj.transform.localScale = Vector2.one;
        srcObj.transform.localPosition = new Vector2(PROPERTI_POS * ((m_PropertiesCounter % 2 == 0) ? -1 : 0), 
                                                    -(PROPERTI_HEIGHT_START + PROPERTI_HEIGHT * (m_PropertiesCounter/2)));

        // Configured while inactive and activated only after its fields are assigned.
        srcObj.SetActive(false);
        GuildPropertiesItemUI.TextItemUI property = srcObj.AddComponent<GuildPropertiesItemUI.TextItemUI>();
        property.m_TitleIconType = titleIconType;
        property.m_TitleText = title;
        property.m_MessageText = msg;
        srcObj.SetActive(true);

        // Addition order is the order UpdateIconText later rewrites in.
        m_ItemUIList.Add(property);
        m_PropertiesCounter++;
        m_PropertiesLine = m_PropertiesCounter / 2;
    }

    private void UpdateIconText(string msg) {
        // Rewrites the next row in creation order and advances the cursor. Calls must match the
        // number and order of CreateIconText calls for the mode, because List indexing past the
        // end throws ArgumentOutOfRangeException.
        GuildPropertiesItemUI.TextItemUI textItemUI = m_ItemUIList[m_PropertiesUpdateCounter++];
        if(textItemUI != null) {
            textItemUI.UpdateMessageText(msg);
        }
    }

    //------------------------------------------------------------------------------
    // Callback Function
    //------------------------------------------------------------------------------
    private void OnInfoChangeClick() {
        // Called by name from the Personnel Info button. It opens a text popup prefilled with the
        // current description, and ContentsInputCallBack sends the result.
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        InputContentsPopup popup = GL.Inst.PopupMgr.ShowPopup<InputContentsPopup>();
        popup.InputTitle = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildDesc);
        popup.DefaultValue = m_MyGuildData.Description;
        popup.InputEndingCallBack = ContentsInputCallBack;
    }

    /// <summary>
    /// Checks the block limit on the client first, then opens a nickname input bounded by the
    /// manage data's nickname lengths. Two callbacks are handed over.
    /// OnBlockUserRegisterConfirmCallBack checks diamonds and asks for confirmation, and
    /// OnBlockUserRegisterCallBack sends the request when input ends.
    /// </summary>
    private void OnBlockUserRegisterClick() {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
        //만약 max일 경우 활동 정지 목록이 가득참을 알려준다
        if(m_MyGuildData.GetBlockUserCount >= m_MyGuildData.GetBlockUserMaxCount) {
            // A count at or above the maximum, for example 5 of 5, ends here without a request.
            GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildBlockUserTitle, GLEnum.MessageStringType.GuildBlockUserFailLimit);
            return; 
        }
        IconTextInputPopup iconTextInputPopup = GL.Inst.PopupMgr.ShowPopup<IconTextInputPopup>();

        ManageInfoData manageData = DM.Inst.ManageData;
        
        iconTextInputPopup.PopupType = GLEnum.PopupType.GuildBlockUserPopup;
        iconTextInputPopup.PopupTitle = GLEnum.ButtonStringType.GuildBlockUserRegister;
        iconTextInputPopup.MinCharCount = manageData.MinCharNickName;
        iconTextInputPopup.MaxCharCount = manageData.MaxCharNickName;
        iconTextInputPopup.FilterText = string.Empty;
        iconTextInputPopup.DefaultValue = string.Empty;
        iconTextInputPopup.CanDefaultValuePass = true;
        // Button text is the localized format filled with the block cost from the code data.
        iconTextInputPopup.InputButtonString = string.Format(GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildBlockUserRegisterButton),
                                                             //max인 999 보다 커 보이면 깨져 넘어가니 뜻과 상관없이 최대 값으로 표기하도록 하기 위해
                                                             //반대 인자에 넣는다.
                                                             StringUtil.GetCountString(MAX_BUTTON_POP_COUNT, m_GuildCodeData.GuildUserBlockDiaCount));
        iconTextInputPopup.IconSpriteName = "Icon_GuildUserBlock";
        iconTextInputPopup.ButtonIconSpriteName = "Icon_GuildDiamond";
        iconTextInputPopup.InputConfirmCallBack = OnBlockUserRegisterConfirmCallBack;
        iconTextInputPopup.InputEndingCallBack = OnBlockUserRegisterCallBack;
    }

    /// <summary>
    /// Called by name from the Person button shown to non-master authority holders. It asks for
    /// confirmation, then AuthorityResignConfirmCallBack sends the request.
    /// </summary>
    private void OnAuthorityResignClick() {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        GL.Inst.ShowConfirmPopup(GLEnum.MessageStringType.GuildAuthorityResignTitle, GLEnum.MessageStringType.GuildAuthorityResignConfirm, AuthorityResignConfirmCallBack);
    }

    /// <summary>
    /// Only a guild with at most one member reaches the confirm. The server can still reject with
    /// OTHERS_MEMBER, which GuildDeleteCallBack handles.
    /// </summary>
    private void OnGuildDismantlingClick() {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
        if(m_MyGuildData.MemberCount > 1) {
            GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildDismantlingTitle, GLEnum.MessageStringType.GuildCantDismantlingMember);
            return;
        }

        GL.Inst.ShowConfirmPopup(GLEnum.MessageStringType.GuildDismantlingTitle, GLEnum.MessageStringType.GuildDismantlingConfirm, 
                                 GuildDismantlingConfirmCallBack);
    }

    /// <summary>
    /// Runs three client checks in order, each ending with an alert: already bankrupt, too soon
    /// after creation, and too soon after the last bankruptcy state began. Passing all opens a cost
    /// confirm, after which GuildBankruptcyConfirmCallBack and GuildBankruptcyFinalConfirmCallBack
    /// ask twice more before the request.
    /// </summary>
    private void OnGuildBankruptcyClick() {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        //파산상태이니?
        if(m_MyGuildData.IsBankruptcy) {
            GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildBankruptcyTitle, GLEnum.MessageStringType.GuildBankruptcyFailAlready);
            return;
        }

        //최초길드가입가능시간이 지났니?
        System.TimeSpan timeSpan01 = GL.Inst.TimeMgr.GetRemainTime(GL.Inst.TimeMgr.GetCompleteTime(m_MyGuildData.CreatedTime, m_GuildCodeData.BankruptcyReqInterval));
        // Remaining time until CreatedTime plus BankruptcyReqInterval. A positive TotalSeconds
        // means that moment is still ahead, and the alert shows both the full interval and the
        // time left.
        if(timeSpan01.TotalSeconds > 0) {
            GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildBankruptcyTitle, 
                                   string.Format(GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.GuildBankruptcyFailFirstWithLeftTime),
                                                 StringUtil.GetTextTime(GL.Inst.TimeMgr.GetTimeSpan(m_GuildCodeData.BankruptcyReqInterval)), StringUtil.GetTextTime(timeSpan01)));
            return;
        }

        //쿨데멀 시간이 지났니?
        System.TimeSpan timeSpan02 = GL.Inst.TimeMgr.GetRemainTime(GL.Inst.TimeMgr.GetCompleteTime(m_MyGuildData.BankruptcyStateStartTime, m_GuildCodeData.BankruptcyReqInterval));
        // Same test against BankruptcyStateStartTime with the same interval. The alert shows only
        // the time left.
        if(timeSpan02.TotalSeconds > 0) {
            GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildBankruptcyTitle, 
                                   string.Format(GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.GuildBankruptcyFailCoolDownWithLeftTime),
                                                 StringUtil.GetTextTime(timeSpan02)));
            return;
        }
        
        //확인 팝업
        GLEnum.QuestRewardType questRewardType = GLEnum.QuestRewardType.Diamond;
        // The confirm shows the diamond reward icon with the bankruptcy cost from the code data.
        SpriteMessageData msgData = new SpriteMessageData(SNConst.GetQuestRewardIconSpriteName(questRewardType), 0.5f, m_GuildCodeData.BankruptcyDiaCount);
        GL.Inst.ShowResourceReqConfirmPopup(GLEnum.MessageStringType.GuildBankruptcyTitle, 
                                            GLEnum.MessageStringType.GuildBankruptcyMessage, 
                                            msgData, 
                                            GuildBankruptcyConfirmCallBack);

    }

    /// <summary>
    /// Called by name from the Person Donate button. The donate popup receives this guild's data
    /// directly.
    /// </summary>
    private void OnGuildDonateClick() {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        GuildDonatePopup donatePopup = GL.Inst.PopupMgr.ShowPopup<GuildDonatePopup>();
        donatePopup.m_MyGuildData = m_MyGuildData;
    }

    /// <summary>
    /// Picks the confirm text by role: a master with other members, a master alone, or an ordinary
    /// member. All three lead to the same GuildWithdrawalConfirmCallBack and GuildLeave request.
    /// </summary>
    private void OnGuildWithdrawalClick() {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        if(m_MyGuildData.IsGuildMaster && m_MyGuildData.MemberCount > 1) {
            GL.Inst.ShowConfirmPopup(GLEnum.MessageStringType.GuildWithdrawalTitle, GLEnum.MessageStringType.GuildWithdrawalConfirmDelegate, 
                                     GuildWithdrawalConfirmCallBack);
            return;
        } else if(m_MyGuildData.IsGuildMaster) {
            GL.Inst.ShowConfirmPopup(GLEnum.MessageStringType.GuildWithdrawalTitle, GLEnum.MessageStringType.GuildWithdrawalConfirmDismantling, 
                                     GuildWithdrawalConfirmCallBack);
            return;
        } else {
            GL.Inst.ShowConfirmPopup(GLEnum.MessageStringType.GuildWithdrawalTitle, GLEnum.MessageStringType.GuildWithdrawalConfirm, 
                                     GuildWithdrawalConfirmCallBack);
        }
    }
    
    /// <summary>
    /// The message is formatted with the name-change diamond cost. Length limits come from the code
    /// data and the filter text from the manage data, and GuildNameChangeInputCallBack validates
    /// the entry.
    /// </summary>
    private void OnGuildNameChangeClick() {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        InputPopup inputPopup = GL.Inst.PopupMgr.ShowPopup<InputPopup>();
        inputPopup.InputTitle = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildName);
        inputPopup.MessageText = string.Format(GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.GuildNameChangeConfirm), 
                                               m_GuildCodeData.GuildNameChangeDiaCount);
        inputPopup.MinCharCount = m_GuildCodeData.MinCharGuildName;
        inputPopup.MaxCharCount = m_GuildCodeData.MaxCharGuildName;
        inputPopup.FilterText   = DM.Inst.ManageData.NameFilterText;
        inputPopup.DefaultValue = string.Empty;
        inputPopup.IsPassword   = false;
        inputPopup.InputEndingCallBack = GuildNameChangeInputCallBack;
    }

    /// <summary>
    /// This and the next four handlers open GuildManagerListPopup and differ only in
    /// m_GuildActionType. Each hands over the same user, code and guild data.
    /// </summary>
    private void OnGuildJoinRequestClick() {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
        GuildManagerListPopup popup = GL.Inst.PopupMgr.ShowPopup<GuildManagerListPopup>();
        popup.m_GuildActionType = GLEnum.GuildActionType.JoinRequest;
        popup.m_UserInfoData = m_UserInfoData;
        popup.m_GuildCodeData = m_GuildCodeData;
        popup.m_GuildData = m_GuildData;
    }

    private void OnGuildMemberMgrClick() {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
        GuildManagerListPopup popup = GL.Inst.PopupMgr.ShowPopup<GuildManagerListPopup>();
        popup.m_GuildActionType = GLEnum.GuildActionType.Member;
        popup.m_UserInfoData = m_UserInfoData;
        popup.m_GuildCodeData = m_GuildCodeData;
        popup.m_GuildData = m_GuildData;
    }

    private void OnMasterDelegateClick() {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
        GuildManagerListPopup popup = GL.Inst.PopupMgr.ShowPopup<GuildManagerListPopup>();
        popup.m_GuildActionType = GLEnum.GuildActionType.MasterDelegate;
        popup.m_UserInfoData = m_UserInfoData;
        popup.m_GuildCodeData = m_GuildCodeData;
        popup.m_GuildData = m_GuildData;
    }

    private void OnGuildMarkBuyClick() {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
        GuildManagerListPopup popup = GL.Inst.PopupMgr.ShowPopup<GuildManagerListPopup>();
        popup.m_GuildActionType = GLEnum.GuildActionType.MarkBuy;
        popup.m_UserInfoData = m_UserInfoData;
        popup.m_GuildCodeData = m_GuildCodeData;
        popup.m_GuildData = m_GuildData;
    }

    private void OnGuildMarkChangeClick() {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        //아직 문장을 구매하지 않았으면
        if(m_MyGuildData.GuildMarkID == -1) {
            // A mark ID of -1 stops here, before the list popup opens.
            GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildCantNoBuyMarkTitle, GLEnum.MessageStringType.GuildCantNoBuyMarkMessage);
            return;
        }
    
        GuildManagerListPopup popup = GL.Inst.PopupMgr.ShowPopup<GuildManagerListPopup>();
        popup.m_GuildActionType = GLEnum.GuildActionType.MarkChange;
        popup.m_UserInfoData = m_UserInfoData;
        popup.m_GuildCodeData = m_GuildCodeData;
        popup.m_GuildData = m_GuildData;
    }

    //------------------------------------------------------------------------------
    // InputCallbackFunction
    //------------------------------------------------------------------------------
    private void ContentsInputCallBack(bool inputOK, string inputString) {
        // A false inputOK ends here with no request. On OK the loading popup is shown before
        // sending, and GuildChangeDescCallBack hides it.
        if(inputOK == false) {
            return;
        }

        GL.Inst.ShowLoadingPopup();
        GL.Inst.HttpNetMgr.GuildChangeDesc(inputString, GuildChangeDescCallBack);
    }

    //------------------------------------------------------------------------------
    // ConfirmCallBackFunction
    //------------------------------------------------------------------------------
    private void AuthorityResignConfirmCallBack(bool isOK) {
        // Every confirm callback below follows one pattern: a false answer ends quietly; otherwise
        // the loading popup is shown and the request sent, and the matching HTTP callback hides
        // it.
        if(isOK == false) {
            return;
        }

        GL.Inst.ShowLoadingPopup();
        GL.Inst.HttpNetMgr.GuildAuthorityResign(GuildAuthorityResignCallBack);
    }

    private void GuildDismantlingConfirmCallBack(bool isOK) {
        if(isOK == false) {
            return;
        }
        
        GL.Inst.ShowLoadingPopup();
        GL.Inst.HttpNetMgr.GuildDelete(GuildDeleteCallBack);
    }

    private void GuildWithdrawalConfirmCallBack(bool isOK) {
        if(isOK == false) {
            return;
        }
        
        GL.Inst.ShowLoadingPopup();
        GL.Inst.HttpNetMgr.GuildLeave(GuildLeaveCallBack);
    }

    /// <summary>
    /// Checks on the client before sending: a name equal to the current one, and guild diamonds
    /// below GuildNameChangeDiaCount. The server answers the same cases as SAME_NAME and
    /// LOW_GUILD_DIA.
    /// </summary>
    private void GuildNameChangeInputCallBack(bool inputOK, string inputString) {
        if(inputOK == false) {
            return;
        }

        //현재 이름하고 같냐?
        if(inputString == m_MyGuildData.GuildName) {
            GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildNameChangeTitle, GLEnum.MessageStringType.GuildCantNameChangeSameName);
            return;
        }
        

        //돈은 비교...
        if(m_GuildCodeData.GuildNameChangeDiaCount > m_MyGuildData.GetGuildDiaCount()) {
            GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildNameChangeTitle, GLEnum.MessageStringType.GuildCantNameChangeLackDia);
            return;
        }

        GL.Inst.ShowLoadingPopup();
        GL.Inst.HttpNetMgr.GuildChangeName(inputString, GuildChangeNameCallBack);
    }

    /// <summary>
    /// Second step of bankruptcy: a diamond check, then a confirm whose text states the bankruptcy
    /// duration and the guild-join interval.
    /// </summary>
    private void GuildBankruptcyConfirmCallBack(bool isOK) {
        if(isOK == false) {
            return;
        }

        //돈이 없을 경우 파산이 불가능하다.
        if(m_GuildCodeData.BankruptcyDiaCount > m_MyGuildData.GetGuildDiaCount()) {
            GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildBankruptcyTitle, GLEnum.MessageStringType.GuildCantNameChangeLackDia);
            return;
        }

        //파탄시 어떻게 되는지 알려준 후 결정할지 결정한다
        string message = string.Format(GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.GuildBankruptcyConfirm),
                                        StringUtil.GetTextTime(GL.Inst.TimeMgr.GetTimeSpan(m_GuildCodeData.BankruptcyDurationTime)),
                                        StringUtil.GetBuildTimeString(GL.Inst.TimeMgr.GetTimeSpan(DM.Inst.GuildCodeData.BankruptcyGuildJoinInterval)));
        GL.Inst.ShowConfirmPopup(GLEnum.MessageStringType.GuildBankruptcyTitle, message, GuildBankruptcyFinalConfirmCallBack);
    }

    /// <summary>
    /// Third and last step; only here is the bankruptcy request sent.
    /// </summary>
    private void GuildBankruptcyFinalConfirmCallBack(bool isOK) {
        if(isOK == false) {
            return;
        }

        GL.Inst.ShowLoadingPopup();
        GL.Inst.HttpNetMgr.GuildBankruptcy(GuildBankruptcyCallBack);
    }

    /// <summary>
    /// Gate called with the typed nickname and a continuation. Too few guild diamonds answers
    /// false. A non-empty name shows a confirm whose answer is passed on, while an empty name shows
    /// nothing and leaves confirmAction uncalled.
    /// </summary>
    private void OnBlockUserRegisterConfirmCallBack(string inputString, System.Action<bool> confirmAction) {
        string curTitle = GL.Inst.LocalStringMgr.GetPopupTitle(GLEnum.PopupType.GuildBlockUserPopup);
        string curMsg = string.Format(GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.GuildBlockUserConfirmMessage), inputString);
        
        //가지고 있는 다이아가 부족하면 알림
        if(m_GuildCodeData.GuildUserBlockDiaCount > m_MyGuildData.GetGuildResCount(GLEnum.GuildResourceType.Diamond)) {
            GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildBlockUserTitle, GLEnum.MessageStringType.GuildBlockUserFailLackDiamond);
            confirmAction(false);
            return;
        }

        if(!string.IsNullOrEmpty(inputString)) {
            GL.Inst.ShowConfirmPopup(curTitle, curMsg, (ok)=> { if(confirmAction != null) { confirmAction(ok); } });
        }
    }

    /// <summary>
    /// Ending step of the block input popup: on OK it sends the nickname with GuildBlockUser.
    /// </summary>
    private void OnBlockUserRegisterCallBack(bool isOK, string inputString) {
        if(isOK == false) {
            return;
        }

        GL.Inst.ShowLoadingPopup();

        GL.Inst.HttpNetMgr.GuildBlockUser(inputString, GuildBlockUserCallBack);
    }

    //------------------------------------------------------------------------------
    // HTTP Network CallBack Function
    private void GuildAuthorityResignCallBack(CommonCBData cbData) {
        // Every HTTP callback here is gated by CheckNTCommonCBData; when it returns false, nothing
        // in the branch runs, not even HideLoadingPopup. Inside, cbData is cast with as to the
        // request's result type, and its code picks one alert, with unknown codes going to
        // ShowNoResCodeAlertPopup.
        if(GL.Inst.CheckNTCommonCBData(cbData)) {
            GL.Inst.HideLoadingPopup();

            GuildAuthorityResignCBData realCBData = cbData as GuildAuthorityResignCBData;
            switch(realCBData.ResignResCode) {
                case GuildAuthorityResignReq.ResultCode.OK : //무조건 성공
                    // The alert's closing callback is the bool overload of ClosePopup, which
                    // closes the whole manager popup once the message is dismissed.
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildAuthorityResignTitle, GLEnum.MessageStringType.GuildAuthorityResignMessage, ClosePopup);
                    break;
                case GuildAuthorityResignReq.ResultCode.NO_DATA :
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildAuthorityResignTitle, GLEnum.MessageStringType.InvalidTargetMessage);
                    break;
                default :
                    GL.Inst.ShowNoResCodeAlertPopup();
                    break;
            }
        }
    }

    private void GuildDeleteCallBack(CommonCBData cbData) {
        if(GL.Inst.CheckNTCommonCBData(cbData)) {
            GL.Inst.HideLoadingPopup();

            GuildDeleteCBData realCBData = cbData as GuildDeleteCBData;
            switch(realCBData.DeleteResCode) {
                // After a delete, the parent popup is told that the join status changed, then
                // closed.
                case GuildDeleteReq.ResultCode.OK : 
                    GL.Inst.ShowInstantMessage(GLEnum.MessageStringType.GuildDismantlingMessage);
                    m_GuildManagerPopup.SetJoinStatusChange();
                    m_GuildManagerPopup.ClosePopup();
                    break;
                case GuildDeleteReq.ResultCode.NO_DATA :
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildDismantlingTitle, GLEnum.MessageStringType.InvalidTargetMessage);
                    break;
                case GuildDeleteReq.ResultCode.OTHERS_MEMBER :
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildDismantlingTitle, GLEnum.MessageStringType.GuildCantDismantlingMember);
                    break;
                default :
                    GL.Inst.ShowNoResCodeAlertPopup();
                    break;
            }
        }
    }

    private void GuildLeaveCallBack(CommonCBData cbData) {
        if(GL.Inst.CheckNTCommonCBData(cbData)) {
            GL.Inst.HideLoadingPopup();

            GuildLeaveCBData realCBData = cbData as GuildLeaveCBData;
            switch(realCBData.LeaveResCode) {
                // Leaving does the same as deleting: it flags the join-status change on the
                // parent, then closes it.
                case GuildLeaveReq.ResultCode.OK : 
                    GL.Inst.ShowInstantMessage(GLEnum.MessageStringType.GuildLeaveSuccessMessage);
                    m_GuildManagerPopup.SetJoinStatusChange();
                    m_GuildManagerPopup.ClosePopup();
                    break;
                case GuildLeaveReq.ResultCode.NO_DATA :
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.InvalidTargetMessage);
                    break;
                default :
                    GL.Inst.ShowNoResCodeAlertPopup();
                    break;
            }
        }
    }

    private void GuildChangeNameCallBack(CommonCBData cbData) {
        if(GL.Inst.CheckNTCommonCBData(cbData)) {
            GL.Inst.HideLoadingPopup();

            GuildChangeNameCBData realCBData = cbData as GuildChangeNameCBData;
            switch(realCBData.ChangeResCode) {
                // On success only a message appears; the popup stays open and its rows are not
                // refreshed.
                case GuildChangeNameReq.ResultCode.OK :
                    GL.Inst.ShowInstantMessage(GLEnum.MessageStringType.GuildNameChangeMessage);
                    break;
                case GuildChangeNameReq.ResultCode.SK_WARD_WORD :
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildNameChangeTitle, GLEnum.MessageStringType.InvalidTargetMessage);
                    break;
                case GuildChangeNameReq.ResultCode.INVALID_INPUT :
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildNameChangeTitle, GLEnum.MessageStringType.InvalidTargetMessage);
                    break;
                case GuildChangeNameReq.ResultCode.SAME_NAME :
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildNameChangeTitle, GLEnum.MessageStringType.GuildCantNameChangeAlreadyName);
                    break;
                case GuildChangeNameReq.ResultCode.LOW_GUILD_DIA :
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildNameChangeTitle, GLEnum.MessageStringType.GuildCantNameChangeLackDia);
                    break;
                default :
                    GL.Inst.ShowNoResCodeAlertPopup();
                    break;
            }
        }
    }

    private void GuildChangeDescCallBack(CommonCBData cbData) {
        if(GL.Inst.CheckNTCommonCBData(cbData)) {
            GL.Inst.HideLoadingPopup();

            GuildChangeDescCBData realCBData = cbData as GuildChangeDescCBData;
            switch(realCBData.ChangeResCode) {
                // The description change confirms with a message and leaves the popup as it is.
                case GuildChangeDescReq.ResultCode.OK :
                    GL.Inst.ShowInstantMessage(GLEnum.MessageStringType.GuildChangeInfoSuccessMessage);
                    break;
                case GuildChangeDescReq.ResultCode.NO_DATA :
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.InvalidTargetMessage);
                    break;
                case GuildChangeDescReq.ResultCode.INVALID_INPUT :
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidInputTitle, GLEnum.MessageStringType.InvalidInputMessage);
                    break;
                default :
                    GL.Inst.ShowNoResCodeAlertPopup();
                    break;
            }
        }
    }

    private void GuildBankruptcyCallBack(CommonCBData cbData) {
        if(GL.Inst.CheckNTCommonCBData(cbData)) {
            // 세팅 마무리
            GL.Inst.HideLoadingPopup();

            GuildBankruptcyCBData realCBData = cbData as GuildBankruptcyCBData;
            switch(realCBData.BankruptcyResCode) {
                // Success only calls GL.Inst.RequestTerritoryInfo; unlike a delete or leave, the
                // popup is not closed here.
                case GuildBankruptcyReq.ResultCode.OK :
                    GL.Inst.RequestTerritoryInfo();
                    break;
                case GuildBankruptcyReq.ResultCode.NO_DATA :
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildBankruptcyTitle, GLEnum.MessageStringType.GuildBankruptcyInvalid);
                    break;
                case GuildBankruptcyReq.ResultCode.COOL_DOWN :
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildBankruptcyTitle, GLEnum.MessageStringType.GuildBankruptcyFailCoolDown);
                    break;
                case GuildBankruptcyReq.ResultCode.AREADY :
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildBankruptcyTitle, GLEnum.MessageStringType.GuildBankruptcyFailAlready);
                    break;
                case GuildBankruptcyReq.ResultCode.NOT_ENOUGH :
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildBankruptcyTitle, GLEnum.MessageStringType.GuildBankruptcyFailLackDia);
                    break;
                default :
                    GL.Inst.ShowNoResCodeAlertPopup();
                    break;
            }
        }
    }

    private void GuildBlockUserCallBack(CommonCBData cbData) {
        if(GL.Inst.CheckNTCommonCBData(cbData)) {
            //로딩팝업을 닫고
            GL.Inst.HideLoadingPopup();

            GuildBlockUserCBData realCBData = cbData as GuildBlockUserCBData;
            switch(realCBData.BlockResCode) {
                case GuildBlockUserReq.ResultCode.OK :
                    //안내 메세지 출력 후 화면을 갱신한다
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildBlockUserTitle, 
                                            string.Format(GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.GuildBlockUserSuccessMessage),
                                                        realCBData.BlockNickName));
                    // UpdateUIData rebuilds the buttons, whose Block User label carries the
                    // counts, and rewrites the Personnel rows from m_MyGuildData's current values.
                    UpdateUIData();
                    break;
                case GuildBlockUserReq.ResultCode.NO_DATA :
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildBlockUserTitle, GLEnum.MessageStringType.GuildBlockUserFailInvalid);
                    break;
                case GuildBlockUserReq.ResultCode.WRONG_AUTHORITY :
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildBlockUserTitle, GLEnum.MessageStringType.GuildBlockUserFailAuth);
                    break;
                case GuildBlockUserReq.ResultCode.OVER_MAX_LIST_COUNT :
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildBlockUserTitle, GLEnum.MessageStringType.GuildBlockUserFailLimit);
                    break;
                case GuildBlockUserReq.ResultCode.WRONG_GUILD :
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildBlockUserTitle, GLEnum.MessageStringType.GuildBlockUserFailMember);
                    break;
                case GuildBlockUserReq.ResultCode.EXIST_BLOCK_USER_LIST :
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildBlockUserTitle, GLEnum.MessageStringType.GuildBlockUserFailAlready);
                    break;
                case GuildBlockUserReq.ResultCode.NO_MONEY_DIA : 
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildBlockUserTitle, GLEnum.MessageStringType.GuildBlockUserFailLackDiamond);
                    break;
                case GuildBlockUserReq.ResultCode.FAIL_ABNORMAL :
                    GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildBlockUserTitle, GLEnum.MessageStringType.GuildBlockUserFailAbnormal);
                    break;
                default :
                    GL.Inst.ShowNoResCodeAlertPopup();
                    break;
            }
        }
    }

    //------------------------------------------------------------------------------
    // Set UIData Function
    private void SetUIData() {
        // Creates buttons first, then fills the mark panels, then writes per-mode labels and rows.
        // It must follow InitScripts, which added the mark components, and precede DoStretch,
        // which needs the resulting line count.
        CreateButton();
        
        //Anchor에 명시된 최상단 UI의 위치는 타이틀UI의 것이므로 백그라운드UI의 위치는 그것보다 낮게 배치함
        if(m_IsGuildMarkUI) {
            // All three mark UIs get depth 3 and their data before Init, which applies them.
            m_CommonGuildMarkUI.m_BGSpriteDepth             = 3;
            m_CommonGuildMarkUI.m_GuildMarkData             = m_MyGuildData;
            m_CommonGuildMarkUI.Init();
        }
        //Diplomacy//
        if(m_IsDiplomacyUI) {
            m_CommonMyMarkUI.m_BGSpriteDepth                = 3;
            m_CommonMyMarkUI.m_GuildMarkData                = m_MyGuildData;
            m_CommonMyMarkUI.m_MarkStyle                    = GLEnum.GuildMarkStyle.GuildDiplomacyPopup;
            m_CommonMyMarkUI.Init();

            m_CommonOtherMarkUI.m_BGSpriteDepth             = 3;
            m_CommonOtherMarkUI.m_GuildMarkData             = m_GuildDiplomacyData;
            m_CommonOtherMarkUI.m_MarkStyle                 = GLEnum.GuildMarkStyle.GuildDiplomacyPopup;
            m_CommonOtherMarkUI.Init();
        }
        //End Diplomacy//
        switch(m_GuildActionType) {
            // Four rows: nickname, authority name or empty text, join date and contribution.
            // UpdateUIData rewrites the same four in this order.
            case GLEnum.GuildActionType.Person :
                m_TitleLabel.text           = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildActionPersonTitle);
                m_TipLabel.text             = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildActionPersonTip);
                m_InfoTitleLabel.text       = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildActionPersonInfoTitle);
                m_ButtonInfoTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildActionPersonTitle); 

                CreateIconText(GLEnum.PopupIconType.LordName, GLEnum.ButtonStringType.GuildActionTextLordName, 
                               string.Format(GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.GuildActionTextFormatNormal), m_UserInfoData.NickName));
                CreateIconText(GLEnum.PopupIconType.Authority, GLEnum.ButtonStringType.GuildActionTextAuthority,
                               string.Format(GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.GuildActionTextFormatNormal),
                                                                       (m_MyGuildData.IsAuthority) ? m_MyGuildData.AuthorityName
                                                                                                   : GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.GuildActionTextEmpty)));
                CreateIconText(GLEnum.PopupIconType.Date, GLEnum.ButtonStringType.GuildActionTextJoinDate, 
                               string.Format(GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.GuildActionTextFormatNormal), 
                                                                                                   GL.Inst.TimeMgr.DateString(m_MyGuildData.JoinTime)));
                CreateIconText(GLEnum.PopupIconType.Contribution, GLEnum.ButtonStringType.GuildActionTextContribution, 
                               string.Format(GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.GuildActionTextFormatNormal), 
                                                                                                StringUtil.GetCountString((int)m_MyGuildData.Contribution)));
                break;
            // Rows describe the member found by m_MemberID, not the viewing user: nickname, and
            // authority name or empty text.
            case GLEnum.GuildActionType.Appoint :
                m_TitleLabel.text           = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildActionAppointTitle);
                m_TipLabel.text             = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildActionAppointTip);
                m_InfoTitleLabel.text       = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildActionAppointInfoTitle);
                // Same lookup by m_MemberID that InitScripts used for GuildAppointUI, so both
                // panels describe the same member.
                GuildData.MemberData memberData = DM.Inst.GuildData.GetGuildMemberData(m_MemberID);

                CreateIconText(GLEnum.PopupIconType.LordName, GLEnum.ButtonStringType.GuildActionTextLordName, 
                               string.Format(GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.GuildActionTextFormatNormal), memberData.NickName));
                CreateIconText(GLEnum.PopupIconType.Authority, GLEnum.ButtonStringType.GuildActionTextAuthority,
                               string.Format(GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.GuildActionTextFormatNormal),
                                                                       (memberData.IsAuthority) ? memberData.AuthorityName
                                                                                                : GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.GuildActionTextEmpty)));
                break;
            // Sets the guild diamond label plus four rows: name, rank (or a no-info symbol when
            // Ranking is 0 or less), shrine count and members out of the maximum.
            case GLEnum.GuildActionType.Manager :
                m_TitleLabel.text           = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildActionManagerTitle);
                m_TipLabel.text             = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildActionManagerTip);
                m_InfoTitleLabel.text       = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildActionManagerInfoTitle);

                m_GuildDiaLabel.text        = StringUtil.GetCountString(MAX_GUILD_DIA, m_MyGuildData.GetGuildDiaCount());

                m_ButtonInfoTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildActionManagerTitle); 

                CreateIconText(GLEnum.PopupIconType.Guild, GLEnum.ButtonStringType.GuildActionTextGuildName, 
                               string.Format(GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.GuildActionTextFormatNormal), m_MyGuildData.GuildName));
                CreateIconText(GLEnum.PopupIconType.Ranking, GLEnum.ButtonStringType.GuildActionTextGuildRanking, 
                               string.Format(GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.GuildActionTextFormatNormal),            
                                                                                        (m_MyGuildData.Ranking > 0) ? StringUtil.GetRankText(m_MyGuildData.Ranking) : StringUtil.GetNoInfoSimbol()));
                CreateIconText(GLEnum.PopupIconType.TakenShrine, GLEnum.ButtonStringType.GuildActionTextShrine, 
                               string.Format(GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.GuildActionTextFormatNormal),
                                                                                        StringUtil.GetCountString(m_MyGuildData.ShrineCount)));
                CreateIconText(GLEnum.PopupIconType.LordName, GLEnum.ButtonStringType.GuildActionTextMember, 
                               string.Format(GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.GuildActionTextFormatMember),
                                                                                            m_MyGuildData.MemberCount, m_MyGuildData.GuildMemberMaxCount));
                break;
            // Four rows: name, pending join requests, members out of the maximum, and inactive
            // members. UpdateUIData rewrites them in this order.
            case GLEnum.GuildActionType.Personnel :
                m_TitleLabel.text           = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildActionPersonnelTitle);
                m_TipLabel.text             = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildActionPersonnelTip);
                m_InfoTitleLabel.text       = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildActionPersonnelInfoTitle);
                m_ButtonInfoTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildActionPersonnelTitle); 

                CreateIconText(GLEnum.PopupIconType.Guild, GLEnum.ButtonStringType.GuildActionTextGuildName, 
                               string.Format(GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.GuildActionTextFormatNormal), m_MyGuildData.GuildName));
                CreateIconText(GLEnum.PopupIconType.JoinReq, GLEnum.ButtonStringType.GuildActionTextRequestMembert, 
                               string.Format(GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.GuildActionTextFormatUserCount),
                                                                                                       m_MyGuildData.RequestMemberCount));
                CreateIconText(GLEnum.PopupIconType.LordName, GLEnum.ButtonStringType.GuildActionTextMember, 
                               string.Format(GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.GuildActionTextFormatMember),
                                                                                            m_MyGuildData.MemberCount, m_MyGuildData.GuildMemberMaxCount));
                CreateIconText(GLEnum.PopupIconType.MemberManager, GLEnum.ButtonStringType.GuildActionTextInactiveMember, 
                               string.Format(GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.GuildActionTextFormatUserCount),
                                                                                                       m_MyGuildData.InactiveMemberCount));
                break;
            // Uses SetIconTextUI instead of the cell grid. The first line shows the other guild's
            // mark and name, and a second line shows the current relation with its date. Status
            // None adds no second line and switches the tip text instead, so m_PropertiesLine ends
            // at 1 or 2.
            case GLEnum.GuildActionType.Diplomacy :
                GLEnum.ButtonStringType tipButtonStrType = GLEnum.ButtonStringType.GuildActionDiplomacyTip;

                SetIconTextUI(m_IconTextUISrcObj, m_GuildDiplomacyData.GuildMarkID, string.Format(GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildActionDiplomacyStart), m_GuildDiplomacyData.GuildName));
                switch(m_GuildDiplomacyData.DiplomacyStatus) {
                    case GLEnum.GuildDiplomacyStatus.None :
                        tipButtonStrType = GLEnum.ButtonStringType.GuildActionDiplomacyTipNone;
                        break;
                    case GLEnum.GuildDiplomacyStatus.Alliance :
                        SetIconTextUI(m_IconTextUISrcObj, GLEnum.PopupIconType.Alliance, string.Format(GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildActionDiplomacyAlliance), GL.Inst.TimeMgr.DateString(m_GuildDiplomacyData.DiplomacyTime)));
                        break;
                    case GLEnum.GuildDiplomacyStatus.Peace :
                        SetIconTextUI(m_IconTextUISrcObj, GLEnum.PopupIconType.DemandPeace, string.Format(GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildActionDiplomacyPeace), GL.Inst.TimeMgr.DateString(m_GuildDiplomacyData.DiplomacyTime)));
                        break;
                    case GLEnum.GuildDiplomacyStatus.War :
                        SetIconTextUI(m_IconTextUISrcObj, GLEnum.PopupIconType.War, string.Format(GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildActionDiplomacyWar), GL.Inst.TimeMgr.DateString(m_GuildDiplomacyData.DiplomacyTime)));
                        break;
                    case GLEnum.GuildDiplomacyStatus.Master :
                        SetIconTextUI(m_IconTextUISrcObj, GLEnum.PopupIconType.Dependency, string.Format(GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildActionDiplomacyDependency), GL.Inst.TimeMgr.DateString(m_GuildDiplomacyData.DiplomacyTime)));
                        break;
                }

                m_TitleLabel.text           = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildActionDiplomacyTitle);
                m_TipLabel.text             = GL.Inst.LocalStringMgr.GetButtonString(tipButtonStrType);
                m_InfoTitleLabel.text       = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildActionDiplomacyInfoTitle);
                break;
            // Two text-only lines, the donation total and a fixed message, so m_PropertiesLine
            // ends at 2.
            case GLEnum.GuildActionType.DonateInfo :
            SetIconTextUI(m_IconTextUISrcObj, string.Format(GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildActionDonateDiaCount), m_UserInfoData.TotalDiaDonationCount));
                SetIconTextUI(m_IconTextUISrcObj, GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildActionDonateLackVIPPoint));

                m_TitleLabel.text           = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildActionDonateTitle);
                m_TipLabel.text             = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildActionDonateTip);
                m_InfoTitleLabel.text       = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildActionDonateInfoTitle);

                break;
            // Any other action type only logs a warning and keeps the prefab's texts.
            default :
                Debug.LogWarning("GuildManagerPopupContentsUI::SetUIData Error!!! Undefined GuildActionType : " + m_GuildActionType);
                break;
        }
    }

    /// <summary>
    /// Refreshes after a data change without rebuilding rows. Buttons are destroyed and recreated
    /// from a fresh InitVariables, the layout is recomputed, and existing row texts are rewritten
    /// in creation order. Diplomacy and DonateInfo lines are left untouched.
    /// </summary>
    public void UpdateUIData() {
        m_PropertiesUpdateCounter = 0;
        m_ButtonDataList = null;
        foreach(GameObject btnItemUI in m_ButtonItemUIList) {
            // Unity destroys the clones at the end of the frame, but the list is cleared at once
            // so CreateButton starts fresh.
            Destroy(btnItemUI);
        }
        m_ButtonItemUIList.Clear();
        
        // InitVariables only sets flags to true and rebuilds m_ButtonDataList, so the shown
        // sections stay the same. DoStretch reuses the unchanged m_PropertiesLine.
        InitVariables();
        DoStretch();
        CreateButton();

        switch(m_GuildActionType) {
            case GLEnum.GuildActionType.Person :
                UpdateIconText(string.Format(GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.GuildActionTextFormatNormal), m_UserInfoData.NickName));
                UpdateIconText(string.Format(GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.GuildActionTextFormatNormal), 
                                                                       (m_MyGuildData.IsAuthority) ?                   m_MyGuildData.AuthorityName
                                                                                                   : GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.GuildActionTextEmpty)));
                UpdateIconText(string.Format(GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.GuildActionTextFormatNormal),
                                                                                                   GL.Inst.TimeMgr.DateString(m_MyGuildData.JoinTime)));
                UpdateIconText(string.Format(GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.GuildActionTextFormatNormal),
                                                                                                StringUtil.GetCountString((int)m_MyGuildData.Contribution)));
                break;
            case GLEnum.GuildActionType.Appoint :
                UpdateIconText(string.Format(GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.GuildActionTextFormatNormal), m_UserInfoData.NickName));
                UpdateIconText(string.Format(GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.GuildActionTextFormatNormal),
                                                                       (m_MyGuildData.IsAuthority) ? m_MyGuildData.AuthorityName
                                                                                                   : GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.GuildActionTextEmpty)));
                break;
            case GLEnum.GuildActionType.Manager :
                // The diamond label is refreshed along with the four rows in this mode.
                m_GuildDiaLabel.text = StringUtil.GetCountString(MAX_GUILD_DIA, m_MyGuildData.GetGuildDiaCount());

                UpdateIconText(string.Format(GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.GuildActionTextFormatNormal), m_MyGuildData.GuildName));
                UpdateIconText(string.Format(GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.GuildActionTextFormatNormal),            
                                                                                        (m_MyGuildData.Ranking > 0) ? StringUtil.GetRankText(m_MyGuildData.Ranking) : StringUtil.GetNoInfoSimbol()));
                UpdateIconText(string.Format(GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.GuildActionTextFormatNormal),
                                                                                        StringUtil.GetCountString(m_MyGuildData.ShrineCount)));
                UpdateIconText(string.Format(GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.GuildActionTextFormatMember),
                                                                                            m_MyGuildData.MemberCount, m_MyGuildData.GuildMemberMaxCount));
                break;
            case GLEnum.GuildActionType.Personnel :
                UpdateIconText(string.Format(GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.GuildActionTextFormatNormal), m_MyGuildData.GuildName));
                UpdateIconText(string.Format(GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.GuildActionTextFormatUserCount),
                                                                                                       m_MyGuildData.RequestMemberCount));
                UpdateIconText(string.Format(GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.GuildActionTextFormatMember),
                                                                                            m_MyGuildData.MemberCount, m_MyGuildData.GuildMemberMaxCount));
                UpdateIconText(string.Format(GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.GuildActionTextFormatUserCount),
                                                                                                       m_MyGuildData.InactiveMemberCount));
                break;
        }
        
    }

    //------------------------------------------------------------------------------
    // Action Function
    private void OnCloseClick() {
        // Target of the close button message installed in InitScripts by name.
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        ClosePopup();
    }

    //------------------------------------------------------------------------------
    // 표시되는 팝업 닫기 구현
    private void ClosePopup(bool isOK) {
        // Lets ClosePopup serve where a bool callback is expected, as with an alert's closing
        // callback; the flag is ignored.
        ClosePopup();
    }

    private void ClosePopup() {
        // Closes the parent popup, not just this content.
        m_GuildManagerPopup.ClosePopup();
    }


    //------------------------------------------------------------------------------
    // UI 클래스
    //------------------------------------------------------------------------------


    private class ButtonData {
        /// <summary>
        /// Fixed description of one button: colour, icon, label text and the name of the handler
        /// method messaged on click.
        /// </summary>
        private GLEnum.ButtonColorType  m_Color;
        private GLEnum.PopupIconType    m_IconType;
        private string                  m_BtnLabel;
        private string                  m_CallBackName;
        
        /// <summary>
        /// Resolves the localized label now, so the text is fixed when InitVariables runs.
        /// </summary>
        public ButtonData(GLEnum.ButtonColorType color, GLEnum.PopupIconType iconType, 
                          GLEnum.ButtonStringType btnStrType, string callBackName) {
            m_Color         = color;
            m_IconType      = iconType;
            m_BtnLabel      = GL.Inst.LocalStringMgr.GetButtonString(btnStrType);
            m_CallBackName  = callBackName;
            
        }

        /// <summary>
        /// Takes a prebuilt label, as for the Block User button whose text includes counts.
        /// </summary>
        public ButtonData(GLEnum.ButtonColorType color, GLEnum.PopupIconType iconType, 
                          string btnString, string callBackName) {
            m_Color         = color;
            m_IconType      = iconType;
            m_BtnLabel      = btnString;
            m_CallBackName  = callBackName;
            
        }

        public GLEnum.ButtonColorType Color { get { return m_Color; } }
        public GLEnum.PopupIconType   IconType { get { return m_IconType; } }
        public string                  BtnLabel { get { return m_BtnLabel; } }
        public string                  CallBackName { get { return m_CallBackName; } }
    }

    //Button UI
    private class ButtonUI : MonoBehaviour {
        //------------------------------------------------------------------------------
        // Inspector에 표시되는 변수
        //------------------------------------------------------------------------------
        public GLEnum.ButtonColorType       m_ButtonColorType;
        public GLEnum.PopupIconType         m_ButtonIcon;
        public string                       m_ButtonLabel;
    
        //------------------------------------------------------------------------------
        // GameObject, Script 레퍼런스 변수
        //------------------------------------------------------------------------------
        private GameObject              m_BGSpriteObj;
        private GameObject              m_IconSpriteObj;
        private GameObject              m_BtnLabelObj;

        private UISprite                m_BGSprite;
        private UISprite                m_IconSprite;
        private UILabel                 m_BtnLabel;


        //------------------------------------------------------------------------------
        // Unity Function
        //------------------------------------------------------------------------------
        void Awake() {
            // All work happens in Awake, so the three public fields must be set while the object
            // is inactive, as CreateButton does.
            FindGameObjects();
            SetUIData();
        }

        //------------------------------------------------------------------------------
        // Custom Function(UI)
        //------------------------------------------------------------------------------
        private void FindGameObjects() {
            m_BGSpriteObj   = transform.Find("BGSprite").gameObject;
            m_IconSpriteObj = transform.Find("IconSprite").gameObject;
            m_BtnLabelObj   = transform.Find("LabelOffset/BtnLabel").gameObject;

            m_BGSprite      = m_BGSpriteObj.GetComponent<UISprite>();
            m_IconSprite    = m_IconSpriteObj.GetComponent<UISprite>();
            m_BtnLabel      = m_BtnLabelObj.GetComponent<UILabel>();
        }

        //------------------------------------------------------------------------------
        // Set UIData Function
        private void SetUIData() {
            // The background sprite follows the colour and the icon sprite follows the icon type;
            // both are set once and never updated.
            m_BGSprite.spriteName               = SNConst.GetMidBtnSpriteName(m_ButtonColorType);
            m_IconSprite.spriteName             = SNConst.GetPopupIconSpriteName(m_ButtonIcon);
            m_BtnLabel.text                     = m_ButtonLabel;
        }
    }
    
    //Join Allow Lock or Unlock UI
    private class GuildJoinUI : MonoBehaviour {
        //------------------------------------------------------------------------------
        // Inspector에 표시되는 변수
        //------------------------------------------------------------------------------
        public bool m_IsLock;

        //------------------------------------------------------------------------------
        // GameObject, Script 레퍼런스 변수
        //------------------------------------------------------------------------------
        private GameObject              m_InfoTitleLabelObj;
        private GameObject              m_UnlockCheckObj;
        private GameObject              m_UnlockCheckFGSpriteObj;
        private GameObject              m_LockCheckObj;
        private GameObject              m_LockCheckFGSpriteObj;

        private UILabel                 m_InfoTitleLabel;


        //------------------------------------------------------------------------------
        // Unity Function
        //------------------------------------------------------------------------------
        void Awake() {
            // SetUIData reads m_IsLock, so the outer InitScripts sets it before activating this
            // object.
            FindGameObjects();
            InitScripts();
            SetUIData();
        }

        //------------------------------------------------------------------------------
        // Custom Function(UI)
        //------------------------------------------------------------------------------
        private void FindGameObjects() {
            m_InfoTitleLabelObj     = transform.Find("InfoTitleUI/LabelOffset/TitleLabel").gameObject;
            // The two check boxes act as a pair of options, and each FGSprite is the mark on the
            // selected one.
            m_UnlockCheckObj        = transform.Find("UnlockCheck/CheckBox").gameObject;
            m_UnlockCheckFGSpriteObj = m_UnlockCheckObj.transform.Find("FGSprite").gameObject;
            m_LockCheckObj          = transform.Find("LockCheck/CheckBox").gameObject;
            m_LockCheckFGSpriteObj  = m_LockCheckObj.transform.Find("FGSprite").gameObject;

            m_InfoTitleLabel        = m_InfoTitleLabelObj.GetComponent<UILabel>();
        }

        private void InitScripts() {
            GL.Inst.InstallButtonMsg(m_UnlockCheckObj, gameObject, "OnUnlockCheckClick");
            GL.Inst.InstallButtonMsg(m_LockCheckObj, gameObject, "OnLockCheckClick");

        }

        //------------------------------------------------------------------------------
        // Set UIData Function
        private void SetUIData() {
            // The title text is fixed; only the two marks change afterwards, via SetUpdateUIData.
            m_InfoTitleLabel.text   = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildJoinFlag);

            SetUpdateUIData();
        }
        
        private void SetUpdateUIData() {
            // Exactly one mark is visible: unlocked shows the Unlock mark, locked the Lock mark.
            m_UnlockCheckFGSpriteObj.SetActive(!m_IsLock);
            m_LockCheckFGSpriteObj.SetActive(m_IsLock);
        }

        //------------------------------------------------------------------------------
        // Callback Function
        private void OnUnlockCheckClick() {
            GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

            // Clicking the option that is already selected does nothing; otherwise a confirm
            // precedes the change.
            if(m_IsLock == false) {
                return;
            }
            
            GL.Inst.ShowConfirmPopup(GLEnum.MessageStringType.GuildJoinTitle, GLEnum.MessageStringType.GuildJoinConfirmStart, (isOK) => {
                if(isOK == false) {
                    return;
                }
                GuildChangeJoin(false);
            });
        }

        private void OnLockCheckClick() {
            GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

            // Mirror of the unlock handler: if already locked, nothing happens.
            if(m_IsLock) {
                return;
            }
            
            GL.Inst.ShowConfirmPopup(GLEnum.MessageStringType.GuildJoinTitle, GLEnum.MessageStringType.GuildJoinConfirmStop, (isOK) => {
                if(isOK == false) {
                    return;
                }
                GuildChangeJoin(true);
            });
        }
        
        private void GuildChangeJoin(bool isLock) {
            // Stores the new state first, then sends the negation as join-allowed, so isLock false
            // sends true. The marks are redrawn from m_IsLock only when the server answers OK.
            m_IsLock = isLock;
            GL.Inst.ShowLoadingPopup();
            GL.Inst.HttpNetMgr.GuildChangeJoin(!m_IsLock, GuildChangeJoinCallBack);
        }

        private void GuildChangeJoinCallBack(CommonCBData cbData) {
            if(GL.Inst.CheckNTCommonCBData(cbData)) {
                GL.Inst.HideLoadingPopup();

                GuildChangeJoinCBData realCBData = cbData as GuildChangeJoinCBData;
                switch(realCBData.ChangeResCode) {
                    case GuildChangeJoinReq.ResultCode.OK :
                        SetUpdateUIData();
                        break;
                    case GuildChangeJoinReq.ResultCode.NO_DATA :
                        GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.InvalidTargetMessage);
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Shared frame for the select sub-panels: a title, an optional text input, an optional grid of
    /// check items and a left/right button pair. Subclasses read their fields in InitVariables,
    /// then set texts, add items and switch parts on in SetUIData. SetUIPos then stacks the visible
    /// parts and sizes the background.
    /// </summary>
    private abstract class SelectUIBase : MonoBehaviour {
        /// <summary>
        /// Set by the outer InitScripts before the panel's object is activated.
        /// </summary>
        public GuildData.MyGuildData m_MyGuildData;

        /// <summary>
        /// Row pitch of the check-item grid, also used per row in the check area height.
        /// </summary>
        private const int CHECK_ITEM_GAP = 50;
        //------------------------------------------------------------------------------
        // GameObject, Script 레퍼런스 변수
        //------------------------------------------------------------------------------
        private GameObject              m_BGSpriteObj;
        private GameObject              m_InfoTitleLabelObj;
        protected GameObject            m_InputUIObj;
        private GameObject              m_InputTextInputObj;
        private GameObject              m_InputTextLabelObj;
        protected GameObject            m_CheckUIObj;
        protected GameObject            m_ButtonUIObj;
        protected GameObject            m_LeftBtnObj;
        private GameObject              m_LeftBtnLabelObj;
        private GameObject              m_LeftBtnIconSpriteObj;
        protected GameObject            m_RightBtnObj;
        private GameObject              m_RightBtnIconSpriteObj;
        private GameObject              m_RightBtnLabelObj;

        private GameObject              m_CheckUIBGSpriteObj;
        private GameObject              m_CheckItemSrcObj;

        private UISprite                m_BGSprite;
        protected UILabel               m_InfoTitleLabel;
        private UISprite                m_CheckUIBGSprite;
        protected UIInput               m_InputTextInput;
        protected UILabel               m_InputTextLabel;
        protected UISprite              m_LeftBtnIconSprite;
        protected UILabel               m_LeftBtnLabel;
        protected UISprite              m_RightBtnIconSprite;
        protected UILabel               m_RightBtnLabel;

        //check item option
        protected bool                      m_IsOptionMode;
        private int                         m_CheckItemCount;
        private List<GuildCheckItemUI>      m_GuildCheckItemUIList;


        //------------------------------------------------------------------------------
        // Unity Function
        //------------------------------------------------------------------------------
        void Awake() {
            // Runs when the outer InitScripts activates m_SelectUIObj. The subclass InitVariables
            // comes first, then lookups, button messages and the subclass SetUIData. SetUIPos
            // comes last because it needs the active state and item count SetUIData sets.
            m_CheckItemCount            = 0;
            m_IsOptionMode              = false;
            m_GuildCheckItemUIList      = new List<GuildCheckItemUI>();

            InitVariables();
            FindGameObjects();
            InitScripts();
            SetUIData();
            SetUIPos();
        }   
        /// <summary>
        /// Empty by default; subclasses override it to read their public fields before any UI is
        /// built.
        /// </summary>
        protected virtual void InitVariables() {}

        //------------------------------------------------------------------------------
        // Custom Function(UI)
        //------------------------------------------------------------------------------
        private void FindGameObjects() {
            // The left and right buttons are found as DismissBtn and AppointBtn whatever a
            // subclass uses them for.
            m_BGSpriteObj           = transform.Find("BGSprite").gameObject;
            m_InfoTitleLabelObj     = transform.Find("InfoTitleUI/LabelOffset/TitleLabel").gameObject;

            m_InputUIObj            = transform.Find("InputUI").gameObject;
            m_InputTextInputObj     = m_InputUIObj.transform.Find("TextInput").gameObject;
            m_InputTextLabelObj     = m_InputUIObj.transform.Find("LabelOffset/TextLabel").gameObject;
            
            m_CheckUIObj            = transform.Find("CheckUI").gameObject;
            m_CheckUIBGSpriteObj    = m_CheckUIObj.transform.Find("BGSprite").gameObject;
            m_CheckItemSrcObj       = m_CheckUIObj.transform.Find("CheckItem").gameObject;
            
            m_ButtonUIObj           = transform.Find("ButtonUI").gameObject;
            m_LeftBtnObj            = m_ButtonUIObj.transform.Find("DismissBtn").gameObject;
            m_LeftBtnIconSpriteObj  = m_LeftBtnObj.transform.Find("IconSprite").gameObject;
            m_LeftBtnLabelObj       = m_LeftBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
            m_RightBtnObj           = m_ButtonUIObj.transform.Find("AppointBtn").gameObject;
            m_RightBtnIconSpriteObj = m_RightBtnObj.transform.Find("IconSprite").gameObject;
            m_RightBtnLabelObj      = m_RightBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;

            m_BGSprite              = m_BGSpriteObj.GetComponent<UISprite>();
            m_InfoTitleLabel        = m_InfoTitleLabelObj.GetComponent<UILabel>();
            m_CheckUIBGSprite       = m_CheckUIBGSpriteObj.GetComponent<UISprite>();

            m_InputTextInput        = m_InputTextInputObj.GetComponent<UIInput>();
            m_InputTextLabel        = m_InputTextLabelObj.GetComponent<UILabel>();
            m_LeftBtnIconSprite     = m_LeftBtnIconSpriteObj.GetComponent<UISprite>();
            m_LeftBtnLabel          = m_LeftBtnLabelObj.GetComponent<UILabel>();
            m_RightBtnIconSprite    = m_RightBtnIconSpriteObj.GetComponent<UISprite>();
            m_RightBtnLabel         = m_RightBtnLabelObj.GetComponent<UILabel>();

            // Every optional part starts hidden. A subclass must activate what it uses, and
            // SetUIPos counts only active parts.
            m_InputUIObj.SetActive(false);
            m_CheckUIObj.SetActive(false);
            m_ButtonUIObj.SetActive(false);
            m_LeftBtnObj.SetActive(false);
            m_RightBtnObj.SetActive(false);
            m_CheckItemSrcObj.SetActive(false);


        }

        //------------------------------------------------------------------------------
        // Set UIData Function
        protected virtual void SetUIData() {}

        /// <summary>
        /// Stacks the check UI under the input UI and the buttons under the check UI, each with a
        /// 10 gap, starting from the input UI's position. Appoint example: input 50, four items at
        /// 100 and buttons 50. The check UI goes 60 below the input, the buttons 110 lower still,
        /// and the background is 85+60+110+60 = 315.
        /// </summary>
        private void SetUIPos() {
            int inputHeight = (m_InputUIObj.activeSelf) ? 50 : 0;
            // Items come two per row, so there are (count+1)/2 rows: 1 item gives 1 row (50) and 4
            // items give 2 rows (100).
            int checkHeight = (m_CheckUIObj.activeSelf) ? (((m_CheckItemCount + 1)/2) * CHECK_ITEM_GAP) : 0;
            int buttonHeight = (m_ButtonUIObj.activeSelf) ? 50 : 0;


            Vector2 posVec2 = (Vector2)m_InputUIObj.transform.localPosition;
            posVec2.y -= (inputHeight > 0) ? inputHeight + 10 : 0;
            m_CheckUIObj.transform.localPosition = posVec2;
            posVec2.y -= (checkHeight > 0) ? checkHeight + 10 : 0;
            m_ButtonUIObj.transform.localPosition = posVec2;

            // Set even when the check area is hidden, in which case it becomes 0.
            m_CheckUIBGSprite.height = checkHeight;

            m_BGSprite.height = 85 + ((inputHeight > 0) ? inputHeight + 10 : 0) + ((checkHeight > 0) ? checkHeight + 10 : 0) + ((buttonHeight > 0) ? buttonHeight + 10 : 0);
        }

        //------------------------------------------------------------------------------
        // Callback Function
        private void InitScripts() {
            // Both clicks are sent by name to the virtual handlers below, which subclasses
            // override.
            GL.Inst.InstallButtonMsg(m_LeftBtnObj, gameObject, "OnLeftBtnClick");
            GL.Inst.InstallButtonMsg(m_RightBtnObj, gameObject, "OnRightBtnClick");
        }
        
        /// <summary>
        /// Shorthand for an item that is never blocked and has no block callback.
        /// </summary>
        protected void AddCheckItemUI(GLEnum.PopupIconType iconType, GLEnum.ButtonStringType text, bool isCheck, System.Action<bool> checkCallBack) {
            AddCheckItemUI(iconType, text, isCheck, false, checkCallBack, null);
        }

        /// <summary>
        /// Places item n: even n at the template x, odd n mirrored to -x, and row n/2 lowered by
        /// 50. Example: n = 3 lands at (-templateX, templateY - 50). The clone comes from the
        /// hidden template, so its fields are set before SetActive(true).
        /// </summary>
        protected void AddCheckItemUI(GLEnum.PopupIconType iconType, GLEnum.ButtonStringType text, bool isCheck, bool isBlock, System.Action<bool> checkCallBack, System.Action actionblockCallBack) {    
            Vector2 posVec2 = (Vector2)m_CheckItemSrcObj.transform.localPosition;
            posVec2.x = (m_CheckItemCount % 2 == 0) ? posVec2.x : -posVec2.x;
            posVec2.y -= (m_CheckItemCount/2) * CHECK_ITEM_GAP;

            GameObject srcObj = Instantiate(m_CheckItemSrcObj) as GameObject;
            srcObj.transform.parent         = m_CheckItemSrcObj.transform.parent;
            srcObj.transform.localScale     = Vector2.one;
            srcObj.transform.localPosition  = posVec2;
            GuildCheckItemUI guildCheckItemUI = srcObj.AddComponent<GuildCheckItemUI>();
            guildCheckItemUI.m_IconType     = iconType;
            guildCheckItemUI.m_Text         = text;
            guildCheckItemUI.m_IsCheck      = isCheck;
            guildCheckItemUI.m_IsBlock         = isBlock;
            guildCheckItemUI.m_CheckClickCallBack = checkCallBack;
            guildCheckItemUI.m_BlockClickCallBack = actionblockCallBack;
            // Every item reports to UpdateCheck, which acts only in option mode.
            guildCheckItemUI.m_CheckOptionCallBack = UpdateCheck;
            m_GuildCheckItemUIList.Add(guildCheckItemUI);
            srcObj.SetActive(true);
            m_CheckItemCount++; 
        }

        /// <summary>
        /// In option mode with two or more items, unchecks every item but the target and calls each
        /// one's callback with false. Since callbacks clear only their own request, order does not
        /// matter. Choosing War after Alliance yields DeclarationWar whether OnWarCheckClick(true)
        /// runs before or after OnAllianceCheckClick(false).
        /// </summary>
        private void UpdateCheck(GuildCheckItemUI targetGuildCheckItemUI)    {
            //목록 중에 타겟이 아닌 다른 항목이 개방되어 있으면 모두 닫는다
            if(m_IsOptionMode == false || m_CheckItemCount <= 1) {
                return;
            }
            foreach(GuildCheckItemUI checkUI in m_GuildCheckItemUIList) {
                if(checkUI == targetGuildCheckItemUI) {
                    continue;
                }
                checkUI.SetCheck(false);
                if(checkUI.m_CheckClickCallBack != null) {
                    checkUI.m_CheckClickCallBack(false);
                }
            }
        }

        /// <summary>
        /// Empty by default; the subclass decides what each button does.
        /// </summary>
        protected virtual void OnLeftBtnClick() {}
        protected virtual void OnRightBtnClick() {}
    }

    /// <summary>
    /// Appointment panel with an editable title name, four permission check boxes, and dismiss and
    /// appoint buttons.
    /// </summary>
    private class GuildAppointUI : SelectUIBase {
        /// <summary>
        /// Used to close the whole popup after a successful dismiss or appoint.
        /// </summary>
        public GuildManagerPopupContentsUI  m_GuildManagerPopupContentsUI;
        
        public GuildData.GuildCodeData      m_GuildCodeData;
        public GuildData.MemberData         m_MemberData;
        
        /// <summary>
        /// Mirror the four check boxes. They start from the member's current permissions and are
        /// read when the appoint button builds its request.
        /// </summary>
        private bool                        m_IsManager;
        private bool                        m_IsBuilding;
        private bool                        m_IsDiplomacy;
        private bool                        m_IsPersonnel;

        protected override void InitVariables() {
            // Runs inside Awake, which is why the outer class assigns m_MemberData before
            // activating the panel.
            m_IsManager = m_MemberData.IsAllowAccess(GLEnum.GuildAuthorityType.Manager);
            m_IsBuilding = m_MemberData.IsAllowAccess(GLEnum.GuildAuthorityType.Building);
            m_IsDiplomacy = m_MemberData.IsAllowAccess(GLEnum.GuildAuthorityType.Diplomacy);
            m_IsPersonnel = m_MemberData.IsAllowAccess(GLEnum.GuildAuthorityType.Personnel);
        }

        protected override void SetUIData() {
            m_InfoTitleLabel.text           = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildAppointInfoTitle);
            m_InputTextLabel.text           = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildAppointInput);
            m_LeftBtnLabel.text             = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildAppointDismissBtn);
            m_LeftBtnIconSprite.spriteName  = SNConst.GetPopupIconSpriteName(GLEnum.PopupIconType.AuthorityResign);
            m_RightBtnLabel.text            = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildAppointBtn);
            m_RightBtnIconSprite.spriteName = SNConst.GetPopupIconSpriteName(GLEnum.PopupIconType.Appoint);

            // Prefills the member's current title. characterLimit caps typing at the maximum, and
            // OnRightBtnClick checks the minimum.
            m_InputTextInput.value          =  m_MemberData.AuthorityName;
            m_InputTextInput.characterLimit = m_GuildCodeData.MaxCharAuthorityName; //限制数

            // The Manager item is blocked unless the viewer is master, and clicking the block
            // shows OnManagerBlockClick's alert. The other three items are always free.
            AddCheckItemUI(GLEnum.PopupIconType.Admin, GLEnum.ButtonStringType.GuildAppointManager, m_IsManager, !m_MyGuildData.IsGuildMaster, OnManagerCheckClick, OnManagerBlockClick);
            AddCheckItemUI(GLEnum.PopupIconType.BuildingManagement, GLEnum.ButtonStringType.GuildAppointBuilding, m_IsBuilding, OnBuildingCheckClick);
            AddCheckItemUI(GLEnum.PopupIconType.DiplomaticManagement, GLEnum.ButtonStringType.GuildAppointDiplomacy, m_IsDiplomacy, OnDiplomacyCheckClick);
            AddCheckItemUI(GLEnum.PopupIconType.HRManagement, GLEnum.ButtonStringType.GuildAppointPersonnel, m_IsPersonnel, OnPersonnelCheckClick);
            
            m_InputUIObj.SetActive(true);
            m_CheckUIObj.SetActive(true);
            m_ButtonUIObj.SetActive(true);
            // Dismiss shows only for a member who holds an authority, and only if the viewer is
            // master or the member lacks Manager access. A non-master viewing a Manager-level
            // member gets no dismiss button.
            m_LeftBtnObj.SetActive(m_MemberData.IsAuthority && (m_MyGuildData.IsGuildMaster || (!m_MemberData.IsAllowAccess(GLEnum.GuildAuthorityType.Manager))));
            m_RightBtnObj.SetActive(true);
        }
        private void OnManagerBlockClick() {
            //자물쇠 이벤트
            GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildAuthorityAppoint, GLEnum.MessageStringType.GuildAuthorityAppointManagerCheck);
        }
        private void OnManagerCheckClick(bool isCheck) {
            // The check handlers only record state; nothing is sent until the appoint button is
            // pressed.
            m_IsManager = isCheck;
        }
        
        private void OnBuildingCheckClick(bool isCheck) {
            m_IsBuilding = isCheck;
        }
        
        private void OnDiplomacyCheckClick(bool isCheck) {
            m_IsDiplomacy = isCheck;
        }
        
        private void OnPersonnelCheckClick(bool isCheck) {
            m_IsPersonnel = isCheck;
        }
        
        protected override void OnLeftBtnClick() {
            GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

            // A confirm precedes the dismiss, which GuildAuthorityDismissConfirmCallBack sends
            // with the member's UserID.
            GL.Inst.ShowConfirmPopup(GLEnum.MessageStringType.GuildAuthorityDismissTitle, GLEnum.MessageStringType.GuildAuthorityDismissConfirm, GuildAuthorityDismissConfirmCallBack);
        }

        private void GuildAuthorityDismissConfirmCallBack(bool isOK) {
            if(isOK == false) {
                return;
            }

            GL.Inst.ShowLoadingPopup();
            GL.Inst.HttpNetMgr.GuildAuthorityDismiss(m_MemberData.UserID, GuildAuthorityDismissCallBack);
        }

        /// <summary>
        /// Validates in order: a non-empty trimmed name, a length within the code-data limits, at
        /// least one permission, and some change from the current state. Only then is the request
        /// sent.
        /// </summary>
        protected override void OnRightBtnClick() {
            GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

            // Trimming means leading and trailing spaces count toward neither the length check nor
            // the change check.
            string newAuthorityName = m_InputTextInput.value.Trim();
            if(string.IsNullOrEmpty(newAuthorityName)) {
                GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildAuthorityAppointTitle, GLEnum.MessageStringType.GuildCantAuthorityAppointInputName);
                return;
            }

            //작위명 제한확인
            if(newAuthorityName.Length < m_GuildCodeData.MinCharAuthorityName || newAuthorityName.Length > m_GuildCodeData.MaxCharAuthorityName) {
                string text = string.Format(GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.InputCharLengthMessage), 
                                            GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.GuildAuthorityAppoint),
                                            m_GuildCodeData.MinCharAuthorityName,
                                            m_GuildCodeData.MaxCharAuthorityName);
                GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidInputTitle, text);
                return;
            }

            if(!m_IsManager && !m_IsBuilding && !m_IsDiplomacy && !m_IsPersonnel) {
                GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildAuthorityAppointTitle, GLEnum.MessageStringType.GuildCantAuthorityAppointChoice);
                return;
            }

            // Permissions become a bit mask: Manager 1, Building 2, Diplomacy 4, Personnel 8.
            // Manager plus Personnel gives 1|8 = 9.
            int nManagerCode = ((m_IsManager)? 1 : 0);
            int nBuildingCode = ((m_IsBuilding)? 2 : 0);
            int nDiplomacyCode = ((m_IsDiplomacy)? 4 : 0);
            int nPersonnelCode = ((m_IsPersonnel)? 8 : 0);

            int nNewAuthorityId = nManagerCode | nBuildingCode | nDiplomacyCode | nPersonnelCode;
                
            // Rejects only when both the mask and the name are unchanged; changing either is
            // enough to send.
            if(nNewAuthorityId == m_MemberData.AuthorityID && newAuthorityName == m_MemberData.AuthorityName) {
                GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildAuthorityAppointTitle, GLEnum.MessageStringType.GuildCantAuthorityAppointNoChange);
                return;
            }
            
            GL.Inst.ShowLoadingPopup();
            GL.Inst.HttpNetMgr.GuildAuthorityAppoint(m_MemberData.UserID, nNewAuthorityId, newAuthorityName, GuildAuthorityAppointCallBack);
        }

        //------------------------------------------------------------------------------
        // HTTP Network CallBack Function
        private void GuildAuthorityDismissCallBack(CommonCBData cbData) {
            if(GL.Inst.CheckNTCommonCBData(cbData)) {
                GL.Inst.HideLoadingPopup();

                GuildAuthorityDismissCBData realCBData = cbData as GuildAuthorityDismissCBData;
                switch(realCBData.DismissResCode) {
                    case GuildAuthorityDismissReq.ResultCode.OK :
                        // On success the alert closes the whole manager popup through the outer
                        // class's bool ClosePopup.
                        GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildAuthorityDismissTitle, GLEnum.MessageStringType.GuildAuthorityDismissMessage, m_GuildManagerPopupContentsUI.ClosePopup);
                        break;
                    case GuildAuthorityDismissReq.ResultCode.NO_DATA :
                        GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildAuthorityDismissTitle, GLEnum.MessageStringType.InvalidTargetMessage);
                        break;
                    case GuildAuthorityDismissReq.ResultCode.NOT_AUTHORITY_MEMBER :
                        GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildAuthorityDismissTitle, GLEnum.MessageStringType.GuildCantAuthorityDismissNoMember);
                        break;
                    default :
                        GL.Inst.ShowNoResCodeAlertPopup();
                        break;
                }
            }
        }

        private void GuildAuthorityAppointCallBack(CommonCBData cbData) {
            if(GL.Inst.CheckNTCommonCBData(cbData)) {
                GL.Inst.HideLoadingPopup();

                GuildAuthorityAppointCBData realCBData = cbData as GuildAuthorityAppointCBData;
                switch(realCBData.AppointResCode) {
                    case GuildAuthorityAppointReq.ResultCode.OK :
                        // Same closing path as a dismiss; failures leave the panel open for
                        // another try.
                        GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildAuthorityAppointTitle, GLEnum.MessageStringType.GuildAuthorityAppointMessage, m_GuildManagerPopupContentsUI.ClosePopup);
                        break;
                    case GuildAuthorityAppointReq.ResultCode.SK_WARD_WORD :
                        GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildAuthorityAppointTitle, GLEnum.MessageStringType.InvalidTargetMessage);
                        break;
                    case GuildAuthorityAppointReq.ResultCode.INVALID_INPUT :
                        GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildAuthorityAppointTitle, GLEnum.MessageStringType.InvalidTargetMessage);
                        break;
                    case GuildAuthorityAppointReq.ResultCode.NOT_AUTHORITY_MEMBER :
                        GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildAuthorityAppointTitle, GLEnum.MessageStringType.GuildCantAuthorityAppointNoMember);
                        break;
                    default :
                        GL.Inst.ShowNoResCodeAlertPopup();
                        break;
                }
            }
        }
    }

// Diplomacy Manager //
    private class GuildDiplomacyUI : SelectUIBase {
        /// <summary>
        /// Closed after any known result of a diplomacy request.
        /// </summary>
        public GuildManagerPopup        m_GuildManagerPopup;
        public GuildData.IDiplomacy     m_GuildDiplomacyData;

        /// <summary>
        /// The currently chosen request, None until an item is checked; the send button refuses
        /// None.
        /// </summary>
        private GLEnum.GuildDiplomacyReqType m_DiplomacyReq;

        protected override void InitVariables() {
            m_DiplomacyReq = GLEnum.GuildDiplomacyReqType.None;
            // Option mode makes the check items a single choice.
            m_IsOptionMode = true;
        }

        protected override void SetUIData() {
            m_InfoTitleLabel.text       = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildDiplomacyMessage);
            m_RightBtnLabel.text        = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildDiplomacyMsgSend);
            m_RightBtnIconSprite.spriteName = SNConst.GetPopupIconSpriteName(GLEnum.PopupIconType.DiplomaticManagement);
            
            // The offered actions depend on the current relation. From None there are four
            // proposals, all unchecked. From an existing relation there is only its ending action,
            // passed isCheck true.
            switch(m_GuildDiplomacyData.DiplomacyStatus) {
                case GLEnum.GuildDiplomacyStatus.None :
                    AddCheckItemUI(GLEnum.PopupIconType.Alliance, GLEnum.ButtonStringType.GuildAskAlliance, false, OnAllianceCheckClick);
                    AddCheckItemUI(GLEnum.PopupIconType.DemandPeace, GLEnum.ButtonStringType.GuildDemandPeace, false, OnPeaceCheckClick);
                    AddCheckItemUI(GLEnum.PopupIconType.War, GLEnum.ButtonStringType.GuildDeclarationWar, false, OnWarCheckClick);
                    AddCheckItemUI(GLEnum.PopupIconType.Dependency, GLEnum.ButtonStringType.GuildDependency, false, OnDependencyCheckClick);
                    break;
                case GLEnum.GuildDiplomacyStatus.Alliance :
                    AddCheckItemUI(GLEnum.PopupIconType.RenounceAnAlliance, GLEnum.ButtonStringType.GuildRenounceAnAlliance, true, OnRenounceAnAllianceCheckClick);
                    break;
                case GLEnum.GuildDiplomacyStatus.Peace :
                    AddCheckItemUI(GLEnum.PopupIconType.CancelPeace, GLEnum.ButtonStringType.GuildCancelPeaceTreaty, true, OnCancelPeaceTreatyCheckClick);
                    break;
                case GLEnum.GuildDiplomacyStatus.War :
                    AddCheckItemUI(GLEnum.PopupIconType.Armistice, GLEnum.ButtonStringType.GuildArmistice, true, OnRequestArmisticeCheckClick);
                    break;
                case GLEnum.GuildDiplomacyStatus.Master :
                    AddCheckItemUI(GLEnum.PopupIconType.Independence, GLEnum.ButtonStringType.GuildRequestIndependence, true, OnRequestIndependenceCheckClick);
                    break;

                default :
                    GL.Inst.DebugLogWarning("GuildDiplomacyUI::SetUIData Undefined DiplomacyStatus : " + m_GuildDiplomacyData.DiplomacyStatus);
                    break;
            }
            
            // No input field here, so SetUIPos stacks only the check area and the buttons. Four
            // items give a 255 background and one item gives 205.
            m_CheckUIObj.SetActive(true);
            m_ButtonUIObj.SetActive(true);
            m_RightBtnObj.SetActive(true);
        }

        private void OnAllianceCheckClick(bool isCheck) {
            // Each handler sets its request when checked and clears it when unchecked only if it
            // is still the current one, so unchecking a stale item cannot wipe another choice.
            if(isCheck) {
                m_DiplomacyReq = GLEnum.GuildDiplomacyReqType.AskAlliance;
            }else if(m_DiplomacyReq == GLEnum.GuildDiplomacyReqType.AskAlliance) {
                m_DiplomacyReq = GLEnum.GuildDiplomacyReqType.None;
            }
        }
        private void OnPeaceCheckClick(bool isCheck) {
            if(isCheck) {
                m_DiplomacyReq = GLEnum.GuildDiplomacyReqType.DemandPeace;
            }else if(m_DiplomacyReq == GLEnum.GuildDiplomacyReqType.DemandPeace) {
                m_DiplomacyReq = GLEnum.GuildDiplomacyReqType.None;
            }
        }
        private void OnWarCheckClick(bool isCheck) {
            if(isCheck) {
                m_DiplomacyReq = GLEnum.GuildDiplomacyReqType.DeclarationWar;
            }else if(m_DiplomacyReq == GLEnum.GuildDiplomacyReqType.DeclarationWar) {
                m_DiplomacyReq = GLEnum.GuildDiplomacyReqType.None;
            }
        }
        private void OnDependencyCheckClick(bool isCheck) {
            if(isCheck) {
                m_DiplomacyReq = GLEnum.GuildDiplomacyReqType.Dependency;
            }else if(m_DiplomacyReq == GLEnum.GuildDiplomacyReqType.Dependency) {
                m_DiplomacyReq = GLEnum.GuildDiplomacyReqType.None;
            }
        }

        private void OnCancelPeaceTreatyCheckClick(bool isCheck) {
            if(isCheck) {
                m_DiplomacyReq = GLEnum.GuildDiplomacyReqType.CancelPeaceTreaty;
            }else if(m_DiplomacyReq == GLEnum.GuildDiplomacyReqType.CancelPeaceTreaty) {
                m_DiplomacyReq = GLEnum.GuildDiplomacyReqType.None;
            }
        }
        private void OnRenounceAnAllianceCheckClick(bool isCheck) {
            if(isCheck) {
                m_DiplomacyReq = GLEnum.GuildDiplomacyReqType.RenounceAnAlliance;
            }else if(m_DiplomacyReq == GLEnum.GuildDiplomacyReqType.RenounceAnAlliance) {
                m_DiplomacyReq = GLEnum.GuildDiplomacyReqType.None;
            }
        }
        private void OnRequestArmisticeCheckClick(bool isCheck) {
            if(isCheck) {
                m_DiplomacyReq = GLEnum.GuildDiplomacyReqType.Armistice;
            }else if(m_DiplomacyReq == GLEnum.GuildDiplomacyReqType.Armistice) {
                m_DiplomacyReq = GLEnum.GuildDiplomacyReqType.None;
            }
        }

        private void OnRequestIndependenceCheckClick(bool isCheck) {
            if(isCheck) {
                m_DiplomacyReq = GLEnum.GuildDiplomacyReqType.RequestIndependence;
            }else if(m_DiplomacyReq == GLEnum.GuildDiplomacyReqType.RequestIndependence) {
                m_DiplomacyReq = GLEnum.GuildDiplomacyReqType.None;
            }
        }

        /// <summary>
        /// None means nothing was chosen, so an alert appears. Otherwise a GuildActionPopup
        /// previews the send, and its close callback ResultCallBack receives the answer.
        /// </summary>
        protected override void OnRightBtnClick() {
            GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

            if(m_DiplomacyReq == GLEnum.GuildDiplomacyReqType.None) {
                GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildDiplomacyTitle, GLEnum.MessageStringType.GuildDiplomacyChoiceMsg);
                return;
            }

            GuildActionPopup guildActionPopup = GL.Inst.PopupMgr.ShowPopup<GuildActionPopup>();
            guildActionPopup.m_GuildDiplomacyRequest = m_DiplomacyReq;
            guildActionPopup.m_ActionType = GuildActionPopup.ActionType.Send;
            guildActionPopup.m_FromGuildData = m_MyGuildData;
            guildActionPopup.m_ToGuildData = m_GuildDiplomacyData;
            guildActionPopup.m_PopupCloseCallBack = ResultCallBack;
        }

        /// <summary>
        /// Proposals (alliance, peace, war, dependency) go through GuildDiplomacyRequest, while
        /// ending a relation goes through GuildDiplomacyDelete. Both send the other guild's ID and
        /// the chosen type.
        /// </summary>
        private void ResultCallBack(bool isOK) {
            if(!isOK) {
                return;
            }

            switch(m_DiplomacyReq) {
                case GLEnum.GuildDiplomacyReqType.AskAlliance :
                case GLEnum.GuildDiplomacyReqType.DemandPeace :
                case GLEnum.GuildDiplomacyReqType.DeclarationWar :
                case GLEnum.GuildDiplomacyReqType.Dependency :
                    GL.Inst.HttpNetMgr.GuildDiplomacyRequest(m_GuildDiplomacyData.GuildID, m_DiplomacyReq, GuildRequestDiplomacyCallBack);
                    break;
                case GLEnum.GuildDiplomacyReqType.Armistice :
                case GLEnum.GuildDiplomacyReqType.CancelPeaceTreaty :
                case GLEnum.GuildDiplomacyReqType.RenounceAnAlliance :
                case GLEnum.GuildDiplomacyReqType.RequestIndependence :
                    GL.Inst.HttpNetMgr.GuildDiplomacyDelete(m_GuildDiplomacyData.GuildID, m_DiplomacyReq, GuildDeleteDiplomacyCallBack);
                    break;
                default :
                    GL.Inst.DebugLogWarning("GuildManagerPopupContentsUI::ResultCallBack Unknow GuildDiplomacyRequest : " + m_DiplomacyReq);
                    break;
            }
        }

        //------------------------------------------------------------------------------
        // HTTP Network CallBack Function
        private void GuildRequestDiplomacyCallBack(CommonCBData cbData) {
            // Every known result code closes the whole manager popup: OK straight after a message,
            // and failures when their alert closes. Unknown codes only alert.
            if(GL.Inst.CheckNTCommonCBData(cbData)) {
                GL.Inst.HideLoadingPopup();

                GuildDiplomacyRequestCBData realCBData = cbData as GuildDiplomacyRequestCBData;
                switch(realCBData.RequestResCode) {
                    case GuildDiplomacyRequestReq.ResultCode.OK :
                        GL.Inst.ShowInstantMessage(GLEnum.MessageStringType.GuildDiplomacySuccess);
                        ClosePopup();
                        break;
                    case GuildDiplomacyRequestReq.ResultCode.NO_DATA :
                        GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildDiplomacyTitle, GLEnum.MessageStringType.GuildInvalidGuild, ClosePopup);
                        break;
                    case GuildDiplomacyRequestReq.ResultCode.COOL_DOWN :
                        GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildDiplomacyTitle, GLEnum.MessageStringType.GuildDiplomacyFailCollDown, ClosePopup);
                        break;
                    case GuildDiplomacyRequestReq.ResultCode.NOT_MASTER :
                        GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildDiplomacyTitle, GLEnum.MessageStringType.GuildDiplomacyFailAuthorized, ClosePopup);
                        break;
                    case GuildDiplomacyRequestReq.ResultCode.ALREADY :
                        GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildDiplomacyTitle, GLEnum.MessageStringType.GuildDiplomacyFailAlready, ClosePopup);
                        break;
                    case GuildDiplomacyRequestReq.ResultCode.ALREADY_COMPLETE :
                        GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildDiplomacyTitle, GLEnum.MessageStringType.GuildDiplomacyFailDone, ClosePopup);
                        break;
                    case GuildDiplomacyRequestReq.ResultCode.OTHER_SLAVE :
                        GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildDiplomacyTitle, GLEnum.MessageStringType.GuildDiplomacyFailOtherSlave, ClosePopup);
                        break;
                    case GuildDiplomacyRequestReq.ResultCode.IS_SLAVE :
                        GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildDiplomacyTitle, GLEnum.MessageStringType.GuildDiplomacyFailSlave, ClosePopup);
                        break;
                    case GuildDiplomacyRequestReq.ResultCode.OTHER_BANKRUPTCY :
                        GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildDiplomacyTitle, GLEnum.MessageStringType.GuildDiplomacyFailOtherBankruptcy, ClosePopup);
                        break;
                    case GuildDiplomacyRequestReq.ResultCode.MY_BANKRUPTCY :
                        GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildDiplomacyTitle, GLEnum.MessageStringType.GuildDiplomacyFailBankruptcy, ClosePopup);
                        break;
                    default :
                        GL.Inst.ShowNoResCodeAlertPopup();
                        break;
                }
            }
        }

        private void GuildDeleteDiplomacyCallBack(CommonCBData cbData) {
            if(GL.Inst.CheckNTCommonCBData(cbData)) {
                GL.Inst.HideLoadingPopup();

                GuildDiplomacyDeleteCBData realCBData = cbData as GuildDiplomacyDeleteCBData;
                // Same closing rule as requests; NO_REPEAT shows the wait message before closing.
                switch(realCBData.DeleteResCode) {
                    case GuildDiplomacyDeleteReq.ResultCode.OK :
                        GL.Inst.ShowInstantMessage(GLEnum.MessageStringType.GuildDiplomacySuccess);
                        ClosePopup();
                        break;
                    case GuildDiplomacyDeleteReq.ResultCode.NO_DATA :
                        GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildDiplomacyTitle, GLEnum.MessageStringType.GuildInvalidDiplomacy, ClosePopup);
                        break;
                    case GuildDiplomacyDeleteReq.ResultCode.COOL_DOWN :
                        GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildDiplomacyTitle, GLEnum.MessageStringType.GuildDiplomacyFailCollDown, ClosePopup);
                        break;
                    case GuildDiplomacyDeleteReq.ResultCode.NOT_MASTER :
                        GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildDiplomacyTitle, GLEnum.MessageStringType.GuildDiplomacyFailAuthorized, ClosePopup);
                        break;
                    case GuildDiplomacyDeleteReq.ResultCode.NO_REPEAT :
                        GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildDiplomacyTitle, GLEnum.MessageStringType.GuildDiplomacyChoiceWait, ClosePopup);
                        break;
                    default :
                        GL.Inst.ShowNoResCodeAlertPopup();
                        break;
                }
            }
        }

        /// <summary>
        /// Bool overload so ClosePopup can close an alert, ignoring the flag.
        /// </summary>
        private void ClosePopup(bool isOK) {
            ClosePopup();
        }

        private void ClosePopup() {
            // Closes the outer manager popup, not only this panel.
            m_GuildManagerPopup.ClosePopup();
        }
    }
// End Diplomacy Manager //
}
