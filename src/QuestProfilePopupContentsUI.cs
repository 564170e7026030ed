using UnityEngine;

/// <summary>
/// Body of QuestProfilePopup: the quest card, its description and the buttons the quest's state
/// allows. A button closes the popup through m_ProfilePopup.OnProgressBtnClick with the progress
/// it asks for; the caller carries it out.
/// </summary>
[AddComponentMenu("Project/Popup/QuestProfilePopup/QuestProfilePopupContentsUI")]
public class QuestProfilePopupContentsUI : MonoBehaviour
{
	public QuestProfilePopup m_ProfilePopup;
	public UserQuestData m_UserQuestData;
	public float m_PopupWidth;
	public float m_PopupHeight;

	private GameObject m_ProfileUIObj;
	private GameObject m_AcceptBtnObj;
	private GameObject m_AbandonBtnObj;
	private GameObject m_RewardBtnObj;
	private GameObject m_AgainBtnObj;

	private UILabel m_DescLabel;
	private UILabel m_AcceptBtnLabel;
	private UILabel m_AbandonBtnLabel;
	private UILabel m_RewardBtnLabel;
	private UILabel m_AgainBtnLabel;

	private PopupCommonQuestProfileUI m_ProfileUI;

	void Start()
	{
		FindGameObjects();
		InitScripts();
		SetUIData();
	}

	/// <summary>
	/// Redraws after the user's quest data changed; the id of the changed quest is not needed.
	/// </summary>
	public void UpdateUIData(long orderedID)
	{
		if (m_ProfileUI == null)
			return;

		m_ProfileUI.UpdateProfileUI();
		SetButtonUIData();
	}

	private void FindGameObjects()
	{
		Transform anchorM = transform.Find("Anchor_MM/Offset/Anchor_M");

		m_ProfileUIObj = GL.Inst.LoadCommonQuestProfileUI(anchorM.Find("ProfileUI").gameObject);
		m_DescLabel = anchorM.Find("DescUI/LabelOffset/DescLabel").GetComponent<UILabel>();

		m_AcceptBtnObj = anchorM.Find("ButtonUI/Accept").gameObject;
		m_AbandonBtnObj = anchorM.Find("ButtonUI/Abandon").gameObject;
		m_RewardBtnObj = anchorM.Find("ButtonUI/Reward").gameObject;
		m_AgainBtnObj = anchorM.Find("ButtonUI/Again").gameObject;

		m_AcceptBtnLabel = m_AcceptBtnObj.transform.Find("LabelOffset/BtnLabel").GetComponent<UILabel>();
		m_AbandonBtnLabel = m_AbandonBtnObj.transform.Find("LabelOffset/BtnLabel").GetComponent<UILabel>();
		m_RewardBtnLabel = m_RewardBtnObj.transform.Find("LabelOffset/BtnLabel").GetComponent<UILabel>();
		m_AgainBtnLabel = m_AgainBtnObj.transform.Find("LabelOffset/BtnLabel").GetComponent<UILabel>();
	}

	private void InitScripts()
	{
		// Inactive while the fields are set, because the card draws itself in Awake.
		m_ProfileUIObj.SetActive(false);
		m_ProfileUI = m_ProfileUIObj.AddComponent<PopupCommonQuestProfileUI>();
		m_ProfileUI.m_UserQuestData = m_UserQuestData;
		m_ProfileUIObj.SetActive(true);

		GL.Inst.InstallButtonMsg(m_AcceptBtnObj, gameObject, "OnAcceptBtnClick");
		GL.Inst.InstallButtonMsg(m_AbandonBtnObj, gameObject, "OnAbandonBtnClick");
		GL.Inst.InstallButtonMsg(m_RewardBtnObj, gameObject, "OnRewardBtnClick");
		GL.Inst.InstallButtonMsg(m_AgainBtnObj, gameObject, "OnAgainBtnClick");
	}

	private void SetUIData()
	{
		m_DescLabel.text = (m_UserQuestData.QuestData == null) ? string.Empty : m_UserQuestData.QuestData.Description;

		m_AcceptBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Accept);
		m_AbandonBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Abandon);
		m_RewardBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Reward);
		m_AgainBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Again);

		SetButtonUIData();
	}

	/// <summary>
	/// A new quest can be accepted, a running one abandoned, a done one rewarded, and a finished
	/// one seen again.
	/// </summary>
	private void SetButtonUIData()
	{
		m_AcceptBtnObj.SetActive(m_UserQuestData.IsNew);
		m_AbandonBtnObj.SetActive(m_UserQuestData.IsOrdered);
		m_RewardBtnObj.SetActive(m_UserQuestData.IsReward);
		m_AgainBtnObj.SetActive(m_UserQuestData.IsFinish);
	}

	private void OnAcceptBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		m_ProfilePopup.OnProgressBtnClick(GLEnum.QuestProgressType.Ordered);
	}

	private void OnAbandonBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		m_ProfilePopup.OnProgressBtnClick(GLEnum.QuestProgressType.Abandon);
	}

	private void OnRewardBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		m_ProfilePopup.OnProgressBtnClick(GLEnum.QuestProgressType.Reward);
	}

	private void OnAgainBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		m_ProfilePopup.OnProgressBtnClick(GLEnum.QuestProgressType.Again);
	}
}
