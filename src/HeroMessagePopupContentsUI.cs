using UnityEngine;

/// <summary>
/// Body of HeroMessagePopup: the hero's card, the message and an OK button that closes the popup.
/// </summary>
[AddComponentMenu("Project/Popup/HeroMessagePopup/HeroMessagePopupContentsUI")]
public class HeroMessagePopupContentsUI : MonoBehaviour
{
	public HeroMessagePopup m_HeroMessagePopup;
	public TerritoryData m_TerritoryData;
	public HeroUnitData m_HeroUnitData;
	public string m_MsgText;

	private GameObject m_HeroProfileUIObj;
	private GameObject m_OKBtnObj;
	private UILabel m_MessageLabel;
	private UILabel m_OKBtnLabel;

	void Start()
	{
		FindGameObjects();
		InitScripts();
		SetUIData();
	}

	private void FindGameObjects()
	{
		Transform anchorM = transform.Find("Anchor_MM/Offset/Anchor_M");

		m_HeroProfileUIObj = GL.Inst.LoadCommonHeroProfileUI(anchorM.Find("HeroUI/ProfileUI").gameObject);
		m_MessageLabel = anchorM.Find("MessageUI/LabelOffset/MessageLabel").GetComponent<UILabel>();
		m_OKBtnObj = anchorM.Find("ButtonUI/OK").gameObject;
		m_OKBtnLabel = m_OKBtnObj.transform.Find("LabelOffset/BtnLabel").GetComponent<UILabel>();
	}

	private void InitScripts()
	{
		// Without a hero only the message shows.
		if (m_HeroUnitData == null)
		{
			m_HeroProfileUIObj.SetActive(false);
		}
		else
		{
			// Inactive while the fields are set, so the card draws the hero when it starts.
			m_HeroProfileUIObj.SetActive(false);
			PopupCommonHeroProfileUI heroProfileUI = m_HeroProfileUIObj.AddComponent<PopupCommonHeroProfileUI>();
			heroProfileUI.m_TerritoryData = m_TerritoryData;
			heroProfileUI.m_HeroUnitData = m_HeroUnitData;
			heroProfileUI.m_HeroLevel = m_HeroUnitData.Level;
			heroProfileUI.m_UserNickName = (m_TerritoryData == null) ? string.Empty : m_TerritoryData.UserInfoData.NickName;
			m_HeroProfileUIObj.SetActive(true);
		}

		GL.Inst.InstallButtonMsg(m_OKBtnObj, gameObject, "OnOKBtnClick");
	}

	private void SetUIData()
	{
		m_MessageLabel.text = m_MsgText;
		m_OKBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.OK);
	}

	private void OnOKBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		m_HeroMessagePopup.ClosePopup();
	}
}
