/*
 * Fills one board row in the diplomacy popup from a BoardData entry. FindGameObject locates the
 * title, description and move-button labels and loads a board profile object under the left
 * anchor. Awake then attaches and configures the profile script and writes the texts. The move
 * button plays a click sound and opens the entry's BoardURL. m_BoardData is read during Awake, so
 * it has to be assigned before this component wakes, or SetUIData throws on the null entry.
 */
using UnityEngine;

[AddComponentMenu("Project/Popup/DiplomacyPopup/DiplomacyBoardItemUI")]
public class DiplomacyBoardItemUI : PopupCommonItemUIBase {
    public DiplomacyPopupContentsUI m_ContentsUI;

    public TerritoryData m_TerritoryData;

    public ManageInfoData.BoardData m_BoardData;

    GameObject m_BoardProfileParentObj;

    GameObject m_BoardProfileUIObj;

    GameObject m_DescTitleLabelObj;

    GameObject m_DescLabelObj;

    GameObject m_MoveBtnObj;

    GameObject m_MoveBtnLabelObj;

    UILabel m_DescTitleLabel;

    UILabel m_DescLabel;

    UILabel m_MoveBtnLabel;

    PopupCommonBoardProfileUI m_BoardProfileUI;

    protected override void Awake() {
        base.Awake();
        InitScripts();
        SetUIData();
    }

    protected override void FindGameObject() {
        base.FindGameObject();
        m_BoardProfileParentObj = m_AnchorLOffsetObj.transform.Find("ProfileUI").gameObject;
        m_BoardProfileUIObj = GL.Inst.LoadCommonBoardProfileUI(m_BoardProfileParentObj);
        m_DescTitleLabelObj = m_AnchorMOffsetObj.transform.Find("DescriptionUI/Title/LabelOffset/TitleLabel").gameObject;
        m_DescLabelObj = m_AnchorMOffsetObj.transform.Find("DescriptionUI/Desc/LabelOffset/DescLabel").gameObject;
        m_MoveBtnObj = m_AnchorROffsetObj.transform.Find("ButtonUI/Move").gameObject;
        m_MoveBtnLabelObj = m_AnchorROffsetObj.transform.Find("ButtonUI/Move/LabelOffset/BtnLabel").gameObject;
        m_DescTitleLabel = m_DescTitleLabelObj.GetComponent<UILabel>();
        m_DescLabel = m_DescLabelObj.GetComponent<UILabel>();
        m_MoveBtnLabel = m_MoveBtnLabelObj.GetComponent<UILabel>();
    }

    void InitScripts() {
        // The object is deactivated while the script is added so that the new component's Awake
        // waits until its m_BoardData is set, and then runs when the object is reactivated.
        m_BoardProfileUIObj.SetActive(false);
        m_BoardProfileUI = m_BoardProfileUIObj.AddComponent<PopupCommonBoardProfileUI>();
        m_BoardProfileUI.m_BoardData = m_BoardData;
        m_BoardProfileUI.m_ProfileClickCallBack = null;
        m_BoardProfileUIObj.SetActive(true);
        // The handler is named by a string, so this text has to match the method name below.
        GL.Inst.InstallButtonEvent(m_MoveBtnObj, this, "OnMoveBtnClick");
    }

    void SetUIData() {
        m_DescTitleLabel.text = m_BoardData.BoardTitle;
        m_DescLabel.text = m_BoardData.Description;
        m_MoveBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Move);
    }

    void OnMoveBtnClick() {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
        GL.Inst.GoURL(m_BoardData.BoardURL);
    }
}
