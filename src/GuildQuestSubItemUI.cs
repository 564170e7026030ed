using System;
using UnityEngine;

/// <summary>
/// One mission row under a guild quest: title, who took it, the time left, and an action button
/// (take a new mission, collect a finished one's reward). UpdateUI redraws the state; the owning
/// quest row calls it every second.
/// </summary>
public class GuildQuestSubItemUI : PopupCommonItemUIBase
{
	public GuildQuestListPopupContentsUI	m_ContentsUI;
	public GuildQuestData					m_GuildQuestData;
	public GuildSubQuestData				m_GuildSubQuestData;
	// The last row hides its separator line.
	public bool								m_IsLast;

	private GameObject	m_LineSpriteObj;
	private GameObject	m_ActionBtnObj;

	private UILabel		m_TitleLabel;
	private UILabel		m_OrdererLabel;
	private UILabel		m_TimeLabel;
	private UILabel		m_ActionBtnLabel;

	protected override void Awake()
	{
		base.Awake();

		GL.Inst.InstallButtonMsg(m_ActionBtnObj, gameObject, "OnActionBtnClick");

		m_LineSpriteObj.SetActive(!m_IsLast);
		m_TitleLabel.text = m_GuildSubQuestData.MissionData.Title;

		UpdateUI();
	}

	protected override void FindGameObject()
	{
		base.FindGameObject();

		Transform offset = m_AnchorLOffsetObj.transform;
		m_LineSpriteObj = transform.Find("LineSprite").gameObject;
		m_TitleLabel = offset.Find("LabelOffset/TitleLabel").GetComponent<UILabel>();
		m_OrdererLabel = offset.Find("LabelOffset/OrdererLabel").GetComponent<UILabel>();
		m_ActionBtnObj = m_AnchorROffsetObj.transform.Find("ActionBtn").gameObject;
		m_ActionBtnLabel = m_ActionBtnObj.transform.Find("LabelOffset/BtnLabel").GetComponent<UILabel>();
		m_TimeLabel = m_AnchorROffsetObj.transform.Find("LabelOffset/TimeLabel").GetComponent<UILabel>();
	}

	public void UpdateUI()
	{
		GuildSubQuestData data = m_GuildSubQuestData;

		m_OrdererLabel.text = (data.IsNew == false && data.UserInfoData != null) ? data.UserInfoData.NickName : string.Empty;
		m_TimeLabel.text = data.IsTimeProgressive ? StringUtil.GetTextTime(TimeSpan.FromSeconds(data.RemainingSeconds)) : string.Empty;

		// New missions can be taken and finished ones give their reward; others have no action.
		m_ActionBtnObj.SetActive(data.IsNew || data.IsReward);
		if (data.IsNew)
			m_ActionBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Accept);
		else if (data.IsReward)
			m_ActionBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Reward);
	}

	private void OnActionBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		if (m_GuildSubQuestData.IsNew)
		{
			GL.Inst.ShowLoadingPopup();
			GL.Inst.HttpNetMgr.GuildQuestProgressOrder(m_GuildSubQuestData.OrderedID, GLEnum.GuildQuestProgressType.Ordered, GuildQuestProgressCallBack);
		}
		else if (m_GuildSubQuestData.IsReward)
		{
			GL.Inst.ShowLoadingPopup();
			GL.Inst.HttpNetMgr.GuildQuestProgressEnd(m_GuildSubQuestData.OrderedID, GuildQuestProgressCallBack);
		}
	}

	// The protocols update the held quest data and its listeners; only a failure is shown here.
	private void GuildQuestProgressCallBack(CommonCBData cbData)
	{
		if (GL.Inst.CheckNTCommonCBData(cbData))
		{
			GL.Inst.HideLoadingPopup();

			int questResCode = (cbData is GuildQuestProgressOrderCBData) ? ((GuildQuestProgressOrderCBData)cbData).QuestResCode
																		: ((GuildQuestProgressEndCBData)cbData).QuestResCode;
			if (questResCode != (int)GL.ErrorCode.SUCCESS)
			{
				GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.InvalidTargetMessage);
				return;
			}

			m_ContentsUI.UpdateGuildQuestDataUI(m_GuildQuestData.QuestData.ID);
		}
	}
}
