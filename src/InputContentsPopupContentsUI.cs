/*
 * Sets up the popup body when Unity calls Start. It finds fixed child paths under
 * Anchor_MM/Offset/Anchor_M, wires OK and Cancel by method name, and fills the title and the input
 * from m_InputContentsPopup. Unlike the single-line input bodies, it runs no length or filter
 * check and sets no character limit.
 */
using UnityEngine;

/// <summary>
/// Body of InputContentsPopup: a titled multi-line input with OK and Cancel.
/// </summary>
public class InputContentsPopupContentsUI : MonoBehaviour
{
	/// <summary>
	/// InputContentsPopup.InitScripts assigns this before Start runs.
	/// </summary>
	public InputContentsPopup m_InputContentsPopup;

	private GameObject	m_OKBtnObj;
	private GameObject	m_CancelBtnObj;

	private UILabel		m_InputTitleLabel;
	private UIInput		m_InputInputComp;
	private UILabel		m_OKBtnLabel;
	private UILabel		m_CancelBtnLabel;

	private void Start()
	{
		FindGameObjects();
		InitScripts();
		SetUIData();
	}

	private void FindGameObjects()
	{
		Transform anchorM = transform.Find("Anchor_MM/Offset/Anchor_M");
		m_OKBtnObj = anchorM.Find("ButtonUI/OK").gameObject;
		m_CancelBtnObj = anchorM.Find("ButtonUI/Cancel").gameObject;

		m_InputTitleLabel = anchorM.Find("InputUI/LabelOffset/TitleLabel").GetComponent<UILabel>();
		m_InputInputComp = anchorM.Find("InputUI/InputBGSprite").GetComponent<UIInput>();
		m_OKBtnLabel = m_OKBtnObj.transform.Find("LabelOffset/BtnLabel").GetComponent<UILabel>();
		m_CancelBtnLabel = m_CancelBtnObj.transform.Find("LabelOffset/BtnLabel").GetComponent<UILabel>();
	}

	private void InitScripts()
	{
		// Handlers are named by string, so the method names below must match.
		GL.Inst.InstallButtonMsg(m_OKBtnObj, gameObject, "OnOKBtnClick");
		GL.Inst.InstallButtonMsg(m_CancelBtnObj, gameObject, "OnCancelBtnClick");
	}

	private void SetUIData()
	{
		m_InputTitleLabel.text = m_InputContentsPopup.InputTitle;
		m_OKBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.OK);
		m_CancelBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Cancel);

		m_InputInputComp.value = (m_InputContentsPopup.DefaultValue == null) ? string.Empty : m_InputContentsPopup.DefaultValue;
		// The empty defaultText means no placeholder shows when the field is blank.
		m_InputInputComp.defaultText = string.Empty;
	}

	private void OnOKBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		// Any text is accepted, even empty. The value goes untrimmed, and the popup trims it.
		m_InputContentsPopup.OnInputBtnClick(true, m_InputInputComp.value);
	}

	private void OnCancelBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		// Cancel discards the typed text and reports an empty string.
		m_InputContentsPopup.OnInputBtnClick(false, string.Empty);
	}
}
