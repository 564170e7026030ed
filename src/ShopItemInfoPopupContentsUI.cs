/*
 * Start finds the labels and buttons, attaches the item to the shared profile UI and sets fixed
 * localized texts. Both buttons close the popup; the popup passes its IsOK flag to m_CloseAction
 * when it goes away, so only OK lets the purchase go on.
 */
using UnityEngine;

/// <summary>
/// Body of ShopItemInfoPopup: the item's profile with the coffee package's confirm message. OK sets
/// the popup's IsOK and closes it, so the purchase goes on; Cancel closes it without.
/// </summary>
public class ShopItemInfoPopupContentsUI : MonoBehaviour
{
	public ShopItemInfoPopup	m_ShopItemInfoPopup;
	public ShopItemData			m_ShopItemData;

	private GameObject	m_ProfileUIObj;
	private GameObject	m_OKBtnObj;
	private GameObject	m_CancelBtnObj;
	private UILabel		m_TitleLabel;
	private UILabel		m_InfoLabel;
	private UILabel		m_OKBtnLabel;
	private UILabel		m_CancelBtnLabel;

	void Start()
	{
		FindGameObjects();
		InitScripts();
		SetUIData();
	}

	void FindGameObjects()
	{
		Transform anchorM = transform.Find("Anchor_MM/Offset/Anchor_M");
		m_TitleLabel = anchorM.Find("TitleUI/LabelOffset/TitleLabel").GetComponent<UILabel>();
		// The profile UI is loaded here because InitScripts attaches m_ShopItemData to it, so this
		// method must run first.
		m_ProfileUIObj = GL.Inst.LoadCommonShopItemProfileUI(anchorM.Find("ProfileUI").gameObject);
		m_InfoLabel = anchorM.Find("LabelOffset/InfoLabel").GetComponent<UILabel>();
		m_OKBtnObj = anchorM.Find("ButtonUI/OKBtn").gameObject;
		m_OKBtnLabel = m_OKBtnObj.transform.Find("LabelOffset/BtnLabel").GetComponent<UILabel>();
		m_CancelBtnObj = anchorM.Find("ButtonUI/CancelBtn").gameObject;
		m_CancelBtnLabel = m_CancelBtnObj.transform.Find("LabelOffset/BtnLabel").GetComponent<UILabel>();
	}

	void InitScripts()
	{
		PopupCommonShopItemProfileUI.Attach(m_ProfileUIObj, m_ShopItemData);

		GL.Inst.InstallButtonMsg(m_OKBtnObj, gameObject, "OnOKBtnClick");
		GL.Inst.InstallButtonMsg(m_CancelBtnObj, gameObject, "OnCancelBtnClick");
	}

	void SetUIData()
	{
		m_TitleLabel.text = GL.Inst.LocalStringMgr.GetPopupTitle(GLEnum.PopupType.ShopItemInfoPopup);
		// The info text is one fixed message, whatever item is shown.
		m_InfoLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.CoffeePackageConfirmMessage);
		m_OKBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.OK);
		m_CancelBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Cancel);
	}

	void OnOKBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		// IsOK is set before ClosePopup, so the close action receives true.
		m_ShopItemInfoPopup.IsOK = true;
		m_ShopItemInfoPopup.ClosePopup();
	}

	void OnCancelBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		// IsOK is left untouched here, so it stays false from the constructor unless it was set
		// earlier.
		m_ShopItemInfoPopup.ClosePopup();
	}
}
