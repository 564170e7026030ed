using System;
using UnityEngine;

/// <summary>
/// Quest card: portrait, title and, while the quest runs on a timer, its progress bar and remaining
/// time. When the time runs out m_ProgressTimerEndCallBack is called once. The fields must be set
/// before the object wakes.
/// </summary>
[AddComponentMenu("Project/Popup/Common/PopupCommonQuestProfileUI")]
public class PopupCommonQuestProfileUI : MonoBehaviour
{
	public UserQuestData	m_UserQuestData;
	public Action<UserQuestData, GLEnum.QuestProgressType>	m_ProfileEndingCallBack;
	public Action<UserQuestData, Action<UserQuestData, GLEnum.QuestProgressType>>	m_ProfileClickCallBack;
	public Action			m_ProgressTimerEndCallBack;

	private GameObject		m_ProfileSpriteObj;
	private GameObject		m_ProgressBarObj;
	private UISprite		m_ProfileSprite;
	private UILabel			m_NameLabel;
	private UISlider		m_ProgressBar;
	private UILabel			m_TimeLabel;

	private bool			m_IsTimerRunning;

	void Awake()
	{
		m_ProfileSpriteObj = transform.Find("ProfileSprite").gameObject;
		m_ProgressBarObj = transform.Find("ProgressBar").gameObject;
		m_ProfileSprite = m_ProfileSpriteObj.GetComponent<UISprite>();
		m_NameLabel = transform.Find("LabelOffset/NameLabel").GetComponent<UILabel>();
		m_ProgressBar = m_ProgressBarObj.GetComponent<UISlider>();
		m_TimeLabel = m_ProgressBarObj.transform.Find("LabelOffset/TimeLabel").GetComponent<UILabel>();

		m_ProfileSprite.atlas = GL.Inst.LoadResMgrQuestNBoardProfileAtlas();
		GL.Inst.InstallButtonMsg(m_ProfileSpriteObj, gameObject, "OnProfileClick");

		UpdateProfileUI();
	}

	void Update()
	{
		if (!m_IsTimerRunning)
			return;

		UpdateProgress();
		if (m_UserQuestData.RemainingSeconds > 0)
			return;

		m_IsTimerRunning = false;
		if (m_ProgressTimerEndCallBack != null)
			m_ProgressTimerEndCallBack();
	}

	/// <summary>
	/// Redraws the whole card from m_UserQuestData (set again when a list row is reused).
	/// </summary>
	public void UpdateProfileUI()
	{
		if (m_UserQuestData == null || m_UserQuestData.QuestData == null)
		{
			gameObject.SetActive(false);
			return;
		}

		gameObject.SetActive(true);
		m_ProfileSprite.spriteName = m_UserQuestData.QuestData.ProfileSprite;
		m_NameLabel.text = m_UserQuestData.QuestData.Title;
		UpdateProfileUIState();
	}

	/// <summary>
	/// Redraws only the progress part.
	/// </summary>
	public void UpdateProfileUIState()
	{
		if (m_UserQuestData == null)
			return;

		m_IsTimerRunning = m_UserQuestData.IsTimeProgressive && m_UserQuestData.RemainingSeconds > 0;
		m_ProgressBarObj.SetActive(m_IsTimerRunning);
		if (m_IsTimerRunning)
			UpdateProgress();
	}

	/// <summary>
	/// Opens the quest's profile popup; endingCallBack hears which button closed it.
	/// </summary>
	public void ShowProfilePopup(UserQuestData userQuestData, Action<UserQuestData, GLEnum.QuestProgressType> endingCallBack)
	{
		QuestProfilePopup popup = GL.Inst.PopupMgr.ShowPopup<QuestProfilePopup>();
		popup.UserQuestData = userQuestData;
		popup.ProfileEndingCallBack = endingCallBack;
	}

	private void UpdateProgress()
	{
		m_ProgressBar.value = m_UserQuestData.ProgressValue;
		m_TimeLabel.text = StringUtil.GetBuildTimeString(GL.Inst.TimeMgr.GetTimeSpan(m_UserQuestData.RemainingSeconds));
	}

	private void OnProfileClick()
	{
		if (m_ProfileClickCallBack == null)
			return;

		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		m_ProfileClickCallBack(m_UserQuestData, m_ProfileEndingCallBack);
	}
}
