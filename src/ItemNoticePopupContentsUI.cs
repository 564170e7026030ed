/*
 * Contents of the notice popup: on Start it finds its labels and buttons, builds a shop item
 * profile from m_ShopItemData, and fills the labels with the strings copied in by ItemNoticePopup.
 * The OK and Cancel buttons play a click sound, record the choice in m_IsOK and close the popup,
 * and ItemNoticePopup.DestroyPopup reads that choice to decide whether to open its link.
 */
using UnityEngine;

public class ItemNoticePopupContentsUI : MonoBehaviour
{
  public ItemNoticePopup m_ItemNoticePopup;
  public string m_TitleString;
  public string m_MainString;
  public string m_SubString;
  public string m_InfoString;
  public IShopItemData m_ShopItemData;
  /// <summary>
  /// Set only by the two buttons; it defaults to false, so closing the popup any other way counts
  /// as not OK.
  /// </summary>
  public bool m_IsOK;
  // ---------------------------------------
  private GameObject m_AnchorMObj;
  private GameObject m_TitleLabelObj;
  private GameObject m_PopupUIObj;
  private GameObject m_ConfirmUIObj;
  private GameObject m_ProfileParentObj;
  private GameObject m_ProfileUIObj;
  private GameObject m_MainLabelObj;
  private GameObject m_SubLabelObj;
  private GameObject m_InfoLabelObj;
  private GameObject m_OKBtnObj;
  private GameObject m_OKBtnLabelObj;
  private GameObject m_CancelBtnObj;
  private GameObject m_CancelBtnLabelObj;
  // ----------------------------------------
  private UILabel m_TitleLabel;
  private UILabel m_MainLabel;
  private UILabel m_SubLabel;
  private UILabel m_InfoLabel;
  private UILabel m_OKBtnLabel;
  private UILabel m_CancelBtnLabel;
  // ---------------------------------------
  private PopupCommonShopItemProfileUI m_ProfileUI;

  // ---------------------------------------------------
  // Start
  // ---------------------------------------------------

  private void Start()
  {
    FindGameObjects();
    InitScripts();
    SetUIData();
  }

  // ---------------------------------------------------
  // FindGameObjects
  // ---------------------------------------------------

  private void FindGameObjects()
  {
    m_AnchorMObj = transform.Find("Anchor_MM/Offset/Anchor_M").gameObject;
    m_TitleLabelObj = m_AnchorMObj.transform.Find("TitleUI/LabelOffset/TitleLabel").gameObject;
    m_PopupUIObj = m_AnchorMObj.transform.Find("PopupUI").gameObject;
    m_ConfirmUIObj = m_PopupUIObj.transform.Find("ConfirmUI").gameObject;
    m_ProfileParentObj = m_ConfirmUIObj.transform.Find("ProfileUI").gameObject;
    // Creates the common shop item profile under the ProfileUI object and returns it.
    m_ProfileUIObj = GL.Inst.LoadCommonShopItemProfileUI(m_ProfileParentObj);
    m_MainLabelObj = m_ConfirmUIObj.transform.Find("LabelOffset/MainLabel").gameObject;
    m_SubLabelObj = m_ConfirmUIObj.transform.Find("LabelOffset/SubLabel").gameObject;
    m_InfoLabelObj = m_ConfirmUIObj.transform.Find("LabelOffset/InfoLabel").gameObject;
    m_OKBtnObj = m_ConfirmUIObj.transform.Find("ButtonUI/OKBtn").gameObject;
    m_OKBtnLabelObj = m_OKBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
    m_CancelBtnObj = m_ConfirmUIObj.transform.Find("ButtonUI/CancelBtn").gameObject;
    m_CancelBtnLabelObj = m_CancelBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
    // ----------------------------------------
    m_TitleLabel = m_TitleLabelObj.GetComponent<UILabel>();
    m_MainLabel = m_MainLabelObj.GetComponent<UILabel>();
    m_SubLabel = m_SubLabelObj.GetComponent<UILabel>();
    m_InfoLabel = m_InfoLabelObj.GetComponent<UILabel>();
    m_OKBtnLabel = m_OKBtnLabelObj.GetComponent<UILabel>();
    m_CancelBtnLabel = m_CancelBtnLabelObj.GetComponent<UILabel>();
    // ----------------------------------------
  }

  // ---------------------------------------------------
  // InitScripts
  // ---------------------------------------------------

  private void InitScripts()
  {
    // ---------------------------------------
    m_ProfileUIObj.SetActive(false);
    m_ProfileUI = m_ProfileUIObj.AddComponent<PopupCommonShopItemProfileUI>();
    m_ProfileUI.m_ShopItemData = m_ShopItemData;
    // Shrinks the profile's title label to 90% of its size.
    m_ProfileUI.m_TitleLabelLocalScale = 0.9f;
    // No callback, so clicking the profile does nothing extra.
    m_ProfileUI.m_ProfileClickCallBack = null;
    m_ProfileUIObj.SetActive(true);
    // ---------------------------------------
    GL.Inst.InstallButtonMsg(m_OKBtnObj, gameObject, "OnOKBtnClick");
    GL.Inst.InstallButtonMsg(m_CancelBtnObj, gameObject, "OnCancelBtnClick");
  }

  // ---------------------------------------------------
  // SetUIData
  // ---------------------------------------------------

  private void SetUIData()
  {
    // Copies the strings received from ItemNoticePopup; an empty string leaves a label blank.
    m_TitleLabel.text = m_TitleString;
    m_MainLabel.text = m_MainString;
    m_SubLabel.text = m_SubString;
    m_InfoLabel.text = m_InfoString;
    // Button texts come from the localized button strings, not from the popup.
    m_OKBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.OK);
    m_CancelBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Cancel);
  }

  // ---------------------------------------------------
  // OnOKBtnClick
  // ---------------------------------------------------

  private void OnOKBtnClick()
  {
    // ----------------------------------------
    // Sound
    // ----------------------------------------
    GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
    // ----------------------------------------
    m_IsOK = true;
    // ---------------------------------------
    ClosePopup();
  }

  // ---------------------------------------------------
  // OnCancelBtnClick
  // ---------------------------------------------------

  private void OnCancelBtnClick()
  {
    // ----------------------------------------
    // Sound
    // ----------------------------------------
    GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
    // ----------------------------------------
    m_IsOK = false;
    // ---------------------------------------
    ClosePopup();
  }

  // ---------------------------------------------------
  // Etc
  // ---------------------------------------------------

  private void ClosePopup()
  {
    // Closing goes through the popup, whose DestroyPopup acts on m_IsOK.
    m_ItemNoticePopup.ClosePopup();
  }
}
