/*
 * Shows a confirmation popup for trading across all territories at once. Start looks up the child
 * widgets, wires the OK and Cancel buttons, then fills the labels from localized strings, the
 * manage data and the public counts the owner sets. OK plays a click sound, shows the loading
 * popup and sends one TerrAllTrade request. The reply closes the parent popup either directly or
 * after an alert, depending on its result code. Cancel only closes the parent popup.
 */
using UnityEngine;

[AddComponentMenu("Project/Popup/AllTradePopup/AllTradePopupContentsUI")]
public class AllTradePopupContentsUI : MonoBehaviour
{
    //--------------------------------------------------
    // 상수
    //--------------------------------------------------
    private const long  MAX_COUNT       = 999L;
    private const long  MAX_DIA_COUNT   = 99999L;

    //--------------------------------------------------
    // 참조 변수
    //--------------------------------------------------
    public AllTradePopup            m_AllTradePopup;            //  부모 팝업
    public TerritoryData            m_TerritoryData;            //  영토 데이터
    public int                      m_TerritoryTotalCount;      //  영토 전체 개수
    public int                      m_AllTradeCount;            //  전체 거래 개수

    private GameObject              m_ProfileParentObj      = null;     //  프로파일 UI의 부모 오브젝트
    private GameObject              m_ProfileUIObj          = null;     //  프로파일 UI 오브젝트
    private GameObject              m_TitleUIObj            = null;     //  Title UI 뷰 오브젝트
    private GameObject              m_TitleLabelObj         = null;     //  Title UI 라벨 오브젝트
    private GameObject              m_LabelUIObj            = null;     //  Label UI 뷰 오브젝트
    private GameObject              m_InfoLabelObj          = null;     //  Info 라벨 오브젝트
    private GameObject              m_TerrLabelObj          = null;     //  Territory 라벨 오브젝트
    private GameObject              m_TradeLabelObj         = null;     //  Trade 라벨 오브젝트
    private GameObject              m_IconLabelObj          = null;     //  Icon 라벨 오브젝트
    private GameObject              m_SubLabelObj           = null;     //  Sub 라벨 오브젝트
    private GameObject              m_ButtonUIObj           = null;     //  버튼 UI 뷰 오브젝트
    private GameObject              m_CancelBtnObj          = null;     //  Cancel 버튼 오브젝트
    private GameObject              m_CancelBtnLabelObj     = null;     //  Cancel 버튼 라벨 오브젝트
    private GameObject              m_OKBtnObj              = null;     //  OK 버튼 오브젝트
    private GameObject              m_OKBtnLabelObj         = null;     //  OK 버튼 라벨 오브젝트

    private UILabel                 m_TitleLabel            = null;     //  Title 라벨
    private UILabel                 m_InfoLabel             = null;     //  Info 라벨
    private UILabel                 m_TerrLabel             = null;     //  Territory 라벨
    private UILabel                 m_TradeLabel            = null;     //  Trade 라벨
    private IconTextUI              m_IconLabel             = null;     //  Icon 라벨
    private UILabel                 m_SubLabel              = null;     //  Sub 라벨
    private UILabel                 m_CancelBtnLabel        = null;     //  Cancel 버튼 라벨
    private UILabel                 m_OKBtnLabel            = null;     //  OK 버튼 라벨

    private PopupCommonTechProfileUI    m_ProfileUI         = null;     //  프로파일 UI

    //--------------------------------------------------
    // 이벤트
    //--------------------------------------------------
    void Start()
    {
        // Order matters: the later two steps use the references FindGameObjects stores.
        FindGameObjects();
        InitScripts();
        SetUIData();
    }

    //--------------------------------------------------
    // Private
    //--------------------------------------------------
    private void FindGameObjects()
    {
        //--------------------------------------------------
        //  상단 뷰 오브젝트 검색
        //--------------------------------------------------
        m_ProfileParentObj      = transform.Find("ProfileUI").gameObject;
        // The profile object returned here sits under the ProfileUI anchor and is kept so
        // SetUIData can attach the tech profile component to it.
        m_ProfileUIObj          = GL.Inst.LoadCommonTechProfileUI(m_ProfileParentObj);

        // Each Find path must match the prefab hierarchy; a renamed child makes Find return null
        // and .gameObject throw here.
        m_TitleUIObj            = transform.Find("TitleUI").gameObject;
        m_TitleLabelObj         = m_TitleUIObj.transform.Find("LabelOffset/TitleLabel").gameObject;

        m_LabelUIObj            = transform.Find("LabelUI").gameObject;
        m_InfoLabelObj          = m_LabelUIObj.transform.Find("LabelOffset/InfoLabel").gameObject;
        m_TerrLabelObj          = m_LabelUIObj.transform.Find("LabelOffset/TerrLabel").gameObject;
        m_TradeLabelObj         = m_LabelUIObj.transform.Find("LabelOffset/TradeLabel").gameObject;
        m_IconLabelObj          = m_LabelUIObj.transform.Find("LabelOffset/IconLabel").gameObject;
        m_SubLabelObj           = m_LabelUIObj.transform.Find("LabelOffset/SubLabel").gameObject;

        m_ButtonUIObj           = transform.Find("ButtonUI").gameObject;
        m_OKBtnObj              = m_ButtonUIObj.transform.Find("OKBtn").gameObject;
        m_CancelBtnObj          = m_ButtonUIObj.transform.Find("CancelBtn").gameObject;
        m_OKBtnLabelObj         = m_OKBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
        m_CancelBtnLabelObj     = m_CancelBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;

        m_TitleLabel            = m_TitleLabelObj.GetComponent<UILabel>();
        m_InfoLabel             = m_InfoLabelObj.GetComponent<UILabel>();
        m_TerrLabel             = m_TerrLabelObj.GetComponent<UILabel>();
        m_TradeLabel            = m_TradeLabelObj.GetComponent<UILabel>();
        // IconTextUI is added at runtime rather than looked up, and its size and centre alignment
        // are set right after.
        m_IconLabel             = m_IconLabelObj.AddComponent<IconTextUI>();
        m_SubLabel              = m_SubLabelObj.GetComponent<UILabel>();
        m_OKBtnLabel            = m_OKBtnLabelObj.GetComponent<UILabel>();
        m_CancelBtnLabel        = m_CancelBtnLabelObj.GetComponent<UILabel>();

        m_IconLabel.m_IconDefSize = new Vector3(0.8f, 0.8f, 0.8f);
        m_IconLabel.m_Align = IconTextUI.Align.Center;
    }

    private void InitScripts()
    {
        // The handlers are named by string, so renaming OnBtnOKClick or OnBtnCancelClick must be
        // matched here.
        GL.Inst.InstallButtonMsg(m_OKBtnObj, gameObject, "OnBtnOKClick");
        GL.Inst.InstallButtonMsg(m_CancelBtnObj, gameObject, "OnBtnCancelClick");
    }

    private void SetUIData()
    {
        m_TitleLabel.text = GL.Inst.LocalStringMgr.GetPopupTitle(GLEnum.PopupType.AllTradePopup);

        //  프로파일
        TechnologyData  techData = DM.Inst.GetTechData(DM.Inst.ManageData.AllTradeReqTechType);
        // The object is deactivated before AddComponent so the profile component does not wake
        // until SetActive(true), after its territory and tech data are assigned.
        m_ProfileUIObj.SetActive(false);
        m_ProfileUI             = m_ProfileUIObj.AddComponent<PopupCommonTechProfileUI>();
        m_ProfileUI.m_TerritoryData = m_TerritoryData;
        m_ProfileUI.m_TechData  = techData;

        m_ProfileUIObj.SetActive(true);

        //  정보 라벨
        int             setDiaCount     = DM.Inst.ManageData.AllTradeDiaCount;
        // setDiaCount is the per-trade diamond count from manage data; it fills the description
        // and, multiplied by m_AllTradeCount, the total in the icon label.
        m_InfoLabel.text                = string.Format(GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.AllTradeDescription), 
                                            StringUtil.GetCountString(MAX_COUNT, setDiaCount));
        m_TerrLabel.text                = string.Format(GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.AllTradeTerritory),
                                            StringUtil.GetCountString(MAX_COUNT, m_TerritoryTotalCount));
        m_TradeLabel.text               = string.Format(GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.AllTradeEnableTradeCount), 
                                            StringUtil.GetCountString(MAX_COUNT, m_AllTradeCount));
        // The total is an int product: for example, 12 tradable entries at 50 diamonds each gives
        // 600, formatted with MAX_DIA_COUNT as the cap argument.
        m_IconLabel.SetData(GLEnum.PopupIconType.CashDia, 
                            string.Format(GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.AllTradeDiaInfo), 
                            StringUtil.GetCountString(MAX_DIA_COUNT, m_AllTradeCount * setDiaCount)));
        m_SubLabel.text                 = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.AllTradeConfirm);

        //  버튼 라벨
        m_OKBtnLabel.text               = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.OK);
        m_CancelBtnLabel.text           = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Cancel);
    }

    private void OnBtnCancelClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
        m_AllTradePopup.ClosePopup();
    }

    private void OnBtnOKClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
        // The loading popup stays up until the reply arrives; TerrAllTradeCallBack hides it only
        // when GL.Inst.CheckNTCommonCBData accepts the reply.
        GL.Inst.ShowLoadingPopup();
        GL.Inst.HttpNetMgr.TerrAllTrade(TerrAllTradeCallBack);
    }

    private void TerrAllTradeCallBack(CommonCBData cbData)
    {
        if (GL.Inst.CheckNTCommonCBData(cbData))
        {
            GL.Inst.HideLoadingPopup();
            // The cast assumes an accepted reply is a TerrAllTradeCBData; any other type leaves
            // addData null.
            TerrAllTradeCBData      addData     = cbData as TerrAllTradeCBData;

            // Result code 0 and any unknown code close the popup at once; codes 1, 2 and 3 first
            // show an alert with their own message, whose callback then closes it.
            switch (addData.AllTradeResCode)
            {
                case 0: m_AllTradePopup.ClosePopup();
                    break;
                case 1: GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.AllTradeTitle, GLEnum.MessageStringType.AllTradeUnableMessage, TerrAllTradeCallBackError);
                    break;
                case 2: GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.AllTradeTitle, GLEnum.MessageStringType.AllTradeFailResearch, TerrAllTradeCallBackError);
                    break;
                case 3: GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.AllTradeTitle, GLEnum.MessageStringType.AllTradeFailLackDia, TerrAllTradeCallBackError);
                    break;
                default: m_AllTradePopup.ClosePopup();
                    break;
            }
        }
    }

    /// <summary>
    /// Runs when the alert is dismissed; isOK is ignored, so every dismissal closes the parent
    /// popup.
    /// </summary>
    private void TerrAllTradeCallBackError(bool isOK)
    {
        m_AllTradePopup.ClosePopup();
    }
}
