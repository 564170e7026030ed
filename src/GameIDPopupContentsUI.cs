/*
 * Drives the contents of the game ID popup, where the player edits the password, its confirmation
 * and the email. On Start it looks up child objects by fixed hierarchy paths, binds each button to
 * a handler by method name through GL.Inst.InstallButtonMsg, then fills the labels with localized
 * strings. It also hides the ID row and pre-fills the inputs from DM.Inst.ConfigData.LoginPW and
 * m_UserInfoData. OKBtnClick checks the inputs and passes them to m_GameIDPopup.OnInputBtnClick
 * with true, and Cancel passes false. The three public fields must be assigned before Start, since
 * SetUIData and the click handlers read them.
 */
using UnityEngine;

[AddComponentMenu("Project/Popup/GameIDPopup/GameIDPopupContentsUI")]
public class GameIDPopupContentsUI : MonoBehaviour
{
	/// <summary>
	/// Owning popup that receives the result of OK and Cancel through OnInputBtnClick.
	/// </summary>
	public GameIDPopup m_GameIDPopup;
	/// <summary>
	/// Supplies the current email, used both to pre-fill the email input and to detect an unchanged
	/// submit.
	/// </summary>
	public UserInfoData m_UserInfoData;
	/// <summary>
	/// Supplies the minimum and maximum lengths used in the tip text and in the password length
	/// check.
	/// </summary>
	public ManageInfoData m_ManageInfoData;

	GameObject m_AnchorMObj;
	GameObject m_InputUIObj;
	GameObject m_ButtonUIObj;

	GameObject m_TipLabelObj;

	GameObject m_InputIDObj;
	GameObject m_InputIDTitleLabelObj;
	GameObject m_InputIDBGSpriteObj;
	GameObject m_InputIDChangeBtnObj;
	GameObject m_InputIDChangeBtnLabelObj;

	GameObject m_ChangeUIObj;

	GameObject m_InputPWObj;
	GameObject m_InputPWTitleLabelObj;
	GameObject m_InputPWBGSpriteObj;
	GameObject m_InputPWChangeBtnObj;
	GameObject m_InputPWChangeBtnLabelObj;

	GameObject m_InputPWREObj;
	GameObject m_InputPWRETitleLabelObj;
	GameObject m_InputPWREBGSpriteObj;
	GameObject m_InputPWREChangeBtnObj;
	GameObject m_InputPWREChangeBtnLabelObj;

	GameObject m_InputEmailObj;
	GameObject m_InputEmailTitleLabelObj;
	GameObject m_InputEmailBGSpriteObj;
	GameObject m_InputEmailChangeBtnObj;
	GameObject m_InputEmailChangeBtnLabelObj;

	GameObject m_OKBtnObj;
	GameObject m_OKBtnLabelObj;

	GameObject m_CancelBtnObj;
	GameObject m_CancelBtnLabelObj;

	UILabel m_TipLabel;

	UILabel m_InputIDTitleLabel;
	UILabel m_InputIDChangeBtnLabel;
	UIInput m_InputIDInputComp;

	UILabel m_InputPWTitleLabel;
	UILabel m_InputPWChangeBtnLabel;
	UIInput m_InputPWInputComp;

	UILabel m_InputPWRETitleLabel;
	UILabel m_InputPWREChangeBtnLabel;
	UIInput m_InputPWREInputComp;

	UILabel m_InputEmailTitleLabel;
	UILabel m_InputEmailChangeBtnLabel;
	UIInput m_InputEmailInputComp;

	UILabel m_OKBtnLabel;
	UILabel m_CancelBtnLabel;

	/// <summary>
	/// The order matters because InitScripts and SetUIData use the fields that FindGameObjects
	/// fills.
	/// </summary>
	void Start()
	{
		FindGameObjects();
		InitScripts();
		SetUIData();
	}

	void FindGameObjects()
	{
		// Transform.Find with a slash path walks down the hierarchy, and a missing segment returns
		// null, so the .gameObject access throws.
		m_AnchorMObj = transform.Find("Anchor_MM/Offset/Anchor_M").gameObject;
		m_InputUIObj = m_AnchorMObj.transform.Find("InputUI").gameObject;
		m_ButtonUIObj = m_AnchorMObj.transform.Find("ButtonUI").gameObject;

		m_TipLabelObj = m_InputUIObj.transform.Find("LabelOffset/TipLabel").gameObject;

		m_InputIDObj = m_InputUIObj.transform.Find("InputID").gameObject;
		m_InputIDTitleLabelObj = m_InputIDObj.transform.Find("LabelOffset/TitleLabel").gameObject;
		m_InputIDBGSpriteObj = m_InputIDObj.transform.Find("InputBGSprite").gameObject;
		m_InputIDChangeBtnObj = m_InputIDObj.transform.Find("ChangeBtn").gameObject;
		m_InputIDChangeBtnLabelObj = m_InputIDChangeBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;

		// ChangeUI groups the PW, PWRE and Email rows so SetUIData can move them together.
		m_ChangeUIObj = m_InputUIObj.transform.Find("ChangeUI").gameObject;

		m_InputPWObj = m_ChangeUIObj.transform.Find("InputPW").gameObject;
		m_InputPWTitleLabelObj = m_InputPWObj.transform.Find("LabelOffset/TitleLabel").gameObject;
		m_InputPWBGSpriteObj = m_InputPWObj.transform.Find("InputBGSprite").gameObject;
		m_InputPWChangeBtnObj = m_InputPWObj.transform.Find("ChangeBtn").gameObject;
		m_InputPWChangeBtnLabelObj = m_InputPWChangeBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;

		m_InputPWREObj = m_ChangeUIObj.transform.Find("InputPWRE").gameObject;
		m_InputPWRETitleLabelObj = m_InputPWREObj.transform.Find("LabelOffset/TitleLabel").gameObject;
		m_InputPWREBGSpriteObj = m_InputPWREObj.transform.Find("InputBGSprite").gameObject;
		m_InputPWREChangeBtnObj = m_InputPWREObj.transform.Find("ChangeBtn").gameObject;
		m_InputPWREChangeBtnLabelObj = m_InputPWREChangeBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;

		m_InputEmailObj = m_ChangeUIObj.transform.Find("InputEmail").gameObject;
		m_InputEmailTitleLabelObj = m_InputEmailObj.transform.Find("LabelOffset/TitleLabel").gameObject;
		m_InputEmailBGSpriteObj = m_InputEmailObj.transform.Find("InputBGSprite").gameObject;
		m_InputEmailChangeBtnObj = m_InputEmailObj.transform.Find("ChangeBtn").gameObject;
		m_InputEmailChangeBtnLabelObj = m_InputEmailChangeBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;

		m_OKBtnObj = m_ButtonUIObj.transform.Find("OK").gameObject;
		m_OKBtnLabelObj = m_OKBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;

		m_CancelBtnObj = m_ButtonUIObj.transform.Find("Cancel").gameObject;
		m_CancelBtnLabelObj = m_CancelBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;

		m_TipLabel = m_TipLabelObj.GetComponent<UILabel>();

		m_InputIDTitleLabel = m_InputIDTitleLabelObj.GetComponent<UILabel>();
		m_InputIDChangeBtnLabel = m_InputIDChangeBtnLabelObj.GetComponent<UILabel>();
		// The UIInput component sits on the row's background sprite, not on the row root.
		m_InputIDInputComp = m_InputIDBGSpriteObj.GetComponent<UIInput>();

		m_InputPWTitleLabel = m_InputPWTitleLabelObj.GetComponent<UILabel>();
		m_InputPWChangeBtnLabel = m_InputPWChangeBtnLabelObj.GetComponent<UILabel>();
		m_InputPWInputComp = m_InputPWBGSpriteObj.GetComponent<UIInput>();

		m_InputPWRETitleLabel = m_InputPWRETitleLabelObj.GetComponent<UILabel>();
		m_InputPWREChangeBtnLabel = m_InputPWREChangeBtnLabelObj.GetComponent<UILabel>();
		m_InputPWREInputComp = m_InputPWREBGSpriteObj.GetComponent<UIInput>();

		m_InputEmailTitleLabel = m_InputEmailTitleLabelObj.GetComponent<UILabel>();
		m_InputEmailChangeBtnLabel = m_InputEmailChangeBtnLabelObj.GetComponent<UILabel>();
		m_InputEmailInputComp = m_InputEmailBGSpriteObj.GetComponent<UIInput>();

		m_OKBtnLabel = m_OKBtnLabelObj.GetComponent<UILabel>();
		m_CancelBtnLabel = m_CancelBtnLabelObj.GetComponent<UILabel>();
	}

	void InitScripts()
	{
		// 버튼 트리거 코드 등록
		GL.Inst.InstallButtonMsg(m_InputIDChangeBtnObj, gameObject, "OnIDChangeBtnClick");
		GL.Inst.InstallButtonMsg(m_InputPWChangeBtnObj, gameObject, "OnPWChangeBtnClick");
		GL.Inst.InstallButtonMsg(m_InputPWREChangeBtnObj, gameObject, "OnPWREChangeBtnClick");
		GL.Inst.InstallButtonMsg(m_InputEmailChangeBtnObj, gameObject, "OnEmailChangeBtnClick");
		// Handlers are bound by string name, so renaming any handler below, including OKBtnClick,
		// which has no On prefix, silently unbinds its button.
		GL.Inst.InstallButtonMsg(m_OKBtnObj, gameObject, "OKBtnClick");
		GL.Inst.InstallButtonMsg(m_CancelBtnObj, gameObject, "OnCancelBtnClick");
	}

	void SetUIData()
	{
		// 팁 메시지
		string tipMessage = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.CreateIDInfoTipMessage);
		// The localized pattern takes four arguments in this order: min ID, max ID, min password,
		// max password.
		m_TipLabel.text = string.Format(tipMessage,
			m_ManageInfoData.MinCharGameID, m_ManageInfoData.MaxCharGameID,
			m_ManageInfoData.MinCharPassword, m_ManageInfoData.MaxCharPassword);

		// ID
		m_InputIDTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.OptID);
		m_InputIDChangeBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.OptPropChange);
		m_InputIDInputComp.value = string.Empty;
		// Clearing defaultText as well keeps any placeholder text from showing in the empty field.
		m_InputIDInputComp.defaultText = string.Empty;

		// PW
		m_InputPWTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.OptPW);
		m_InputPWChangeBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.OptPropChange);
		m_InputPWInputComp.value = string.Empty;
		m_InputPWInputComp.defaultText = string.Empty;

		// PWRE
		m_InputPWRETitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.OptPWRE);
		m_InputPWREChangeBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.OptPropChange);
		m_InputPWREInputComp.value = string.Empty;
		m_InputPWREInputComp.defaultText = string.Empty;

		// Email
		m_InputEmailTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.OptEmail);
		m_InputEmailChangeBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.OptPropChange);
		m_InputEmailInputComp.value = string.Empty;
		m_InputEmailInputComp.defaultText = string.Empty;

		// 버튼
		m_OKBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.OK);
		m_CancelBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Cancel);

		// ID 인풋을 숨기고 인풋 위치 변경
		m_InputIDObj.SetActive(false);
		// Only y is replaced, so x and z are kept, and the rows move into the space left by the
		// deactivated ID row.
		Vector3 changeUIObjPos = m_ChangeUIObj.transform.localPosition;
		changeUIObjPos.y = 20f;
		m_ChangeUIObj.transform.localPosition = changeUIObjPos;

		// 로그인한 계정 정보 인풋에 넣기
		m_InputPWInputComp.value = DM.Inst.ConfigData.LoginPW;
		// Both password fields get the same stored password, so the match check in OKBtnClick
		// passes when only the email is edited.
		m_InputPWREInputComp.value = DM.Inst.ConfigData.LoginPW;
		m_InputEmailInputComp.value = m_UserInfoData.EmailAddr;
	}

	void OnIDChangeBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		// Selecting the input gives it keyboard focus, so each change button jumps straight into
		// its field.
		m_InputIDInputComp.isSelected = true;
	}

	void OnPWChangeBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		m_InputPWInputComp.isSelected = true;
	}

	void OnPWREChangeBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		m_InputPWREInputComp.isSelected = true;
	}

	void OnEmailChangeBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		m_InputEmailInputComp.isSelected = true;
	}

	void OKBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		// Trimming keeps leading and trailing spaces out of the length checks and comparisons;
		// inputID stays empty here because SetUIData cleared it and hid its row.
		string inputID = m_InputIDInputComp.value.Trim();
		string inputPW = m_InputPWInputComp.value.Trim();
		string inputPWRE = m_InputPWREInputComp.value.Trim();
		string inputEmail = m_InputEmailInputComp.value.Trim();

		string messageTitle = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.InvalidInputTitle);
		// This is a format pattern, and the first failing check below formats or replaces it.
		string message = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.InputCharLengthMessage);

		// 비밀번호 체크
		if (inputPW.Length < m_ManageInfoData.MinCharPassword || inputPW.Length > m_ManageInfoData.MaxCharPassword)
		{
			// The arguments are the field title, min and max, and the bounds are inclusive: with
			// min 6 and max 16, lengths 5 and 17 fail while 6 and 16 pass.
			message = string.Format(message, m_InputPWTitleLabel.text,
				m_ManageInfoData.MinCharPassword, m_ManageInfoData.MaxCharPassword);
			GL.Inst.ShowAlertPopup(messageTitle, message, null);
			// Each failed check returns at once, so only the first broken rule is reported and the
			// popup stays open.
			return;
		}

		// 비밀번호 확인 체크
		if (inputPW.Equals(inputPWRE) == false)
		{
			// Equals is an ordinal, case-sensitive comparison of the two trimmed strings.
			message = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.CreateIDInfoPasswordMessage);
			GL.Inst.ShowAlertPopup(messageTitle, message, null);
			return;
		}

		// 이메일 형식 체크
		System.Text.RegularExpressions.Regex rex = new System.Text.RegularExpressions.Regex(StringUtil.GetMailCheckRegexPattern());
		// The Regex is built on every click from StringUtil's pattern, and IsMatch succeeds on a
		// match anywhere in the input unless the pattern is anchored.
		if (rex.IsMatch(inputEmail) == false)
		{
			message = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.CreateIDInfoEmailMessage);
			GL.Inst.ShowAlertPopup(messageTitle, message, null);
			return;
		}

		// When both values equal the pre-filled ones, the click does nothing: there is no alert
		// and no callback, and the popup stays open.
		if (inputPW.Equals(DM.Inst.ConfigData.LoginPW) && inputEmail.Equals(m_UserInfoData.EmailAddr))
			return;

		// true marks a confirmed submit; the values passed are the trimmed ones.
		m_GameIDPopup.OnInputBtnClick(true, inputID, inputPW, inputEmail);
	}

	void OnCancelBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		// false marks cancellation, and empty strings stand for no values.
		m_GameIDPopup.OnInputBtnClick(false, string.Empty, string.Empty, string.Empty);
	}
}
