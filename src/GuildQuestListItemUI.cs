/*
 * Displays one guild quest in the quest list: its profile art, title, description, a countdown for
 * the top sub-quest, a reset button and one row per sub-quest. Awake sets the sub-quest count, the
 * row list and the manager permission, runs base.Awake, then wires the button and a timer and
 * fills the UI. Sub-quest rows are cloned from a hidden template and stacked downward. The item's
 * total height grows with the row count, so the background, shadow and divider are resized to
 * match. Reset requests are checked for permission and guild diamonds, confirmed, then handed to
 * the list's contents UI.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GuildQuestListItemUI : PopupCommonItemUIBase
{
	public Action m_ProgressTimerEndCallBack;
	public GuildQuestListPopupContentsUI m_ContentsUI;
	public GuildQuestData	m_GuildQuestData;

	/// <summary>
	/// ItemHeight adds SUB_QUEST_HEIGHT per row to this base; with 2 sub-quests it is 252 + 274 =
	/// 526.
	/// </summary>
	const float DEFAULT_HEIGHT = 252f;
	const float SUB_QUEST_HEIGHT = 137f;
	/// <summary>
	/// Extra height for the shadow, so it stays 8 units taller than the background.
	/// </summary>
	const float SHADOW_OFFSET = 8f;

	GameObject m_TitleUIObj;
	GameObject m_TitleLabelObj;

	GameObject m_SubBGSpriteObj;

	GameObject m_ProfileUIParentObj;
	GameObject m_ProfileSpriteObj;

	GameObject m_ProfilelUIObj;

	GameObject m_DescUIObj;
	GameObject m_DescLabelObj;
	GameObject m_DescBGSpriteObj;

	GameObject m_ButtonUIObj;
	GameObject m_ChangeBtnObj;
	GameObject m_ChangeBtnLabelObj;
	GameObject m_ChangeCountLabelObj;

	GameObject m_TimeUIObj;
	GameObject m_TimeLabelObj;

	GameObject m_SubQuestUIObj;
	GameObject m_SubQuestItemParentObj;
	GameObject m_SubQuestItemSrcObj;
	GameObject m_SubLineSpriteObj;

	UILabel m_TitleLabel;
	UISprite m_ProfileSprite;

	UISprite m_SubBGSprite;
	UILabel m_DescLabel;
	UISprite m_DescBGSprite;
	UILabel m_ChangeBtnLabel;
	UILabel m_ChangeCountLabel;
	UILabel m_TimeLabel;

	UISprite m_SubLineSprite;

	int m_SubQuestCount;
	SimpleTimer m_Timer;
	List<GuildQuestSubItemUI> m_SubItemList;

	// 길드운영자 권한을 가지고 있는지.

	bool m_IsAuth;

	//=============================================================
	// GuildQuestPopup
	//=============================================================

	public float ItemHeight()
	{
		// m_SubQuestCount is set only by Awake (to 0) and SetSubQuestList, so before the rows are
		// built this returns the base 252.
		return DEFAULT_HEIGHT + SUB_QUEST_HEIGHT * m_SubQuestCount;
	}

	public void UpdateUI()
	{
		foreach (GuildQuestSubItemUI item in m_SubItemList)
		{
			item.UpdateUI();
		}
	}

	//=============================================================
	// UNITY
	//=============================================================
	protected override void Awake()
	{
		m_SubQuestCount = 0;
		m_SubItemList = new List<GuildQuestSubItemUI>();
		// Permission is read once here; a later change in the member's guild role does not update
		// this item.
		m_IsAuth = DM.Inst.GuildData.IsAllowAccess(GLEnum.GuildAuthorityType.Manager);

		base.Awake();

		InitScripts();
		SetUIData();
	}

	//=============================================================
	// GuildQuestListItemUI
	//=============================================================
	protected override void FindGameObject()
	{
		base.FindGameObject();

		m_TitleUIObj = m_AnchorLOffsetObj.transform.Find("TitleUI").gameObject;
		m_TitleLabelObj = m_TitleUIObj.transform.Find("LabelOffset/TitleLabel").gameObject;

		m_SubBGSpriteObj = m_AnchorLOffsetObj.transform.Find("SubBGSprite").gameObject;

		m_ProfileUIParentObj = m_AnchorLOffsetObj.transform.Find("ProfileUI").gameObject;
		m_ProfileSpriteObj = m_ProfileUIParentObj.transform.Find("ProfileSprite").gameObject;

		m_DescUIObj = m_AnchorLOffsetObj.transform.Find("DescUI").gameObject;
		m_DescLabelObj = m_DescUIObj.transform.Find("LabelOffset/InfoLabel").gameObject;
		m_DescBGSpriteObj = m_DescUIObj.transform.Find("BGSprite").gameObject;

		m_SubQuestUIObj = m_AnchorLOffsetObj.transform.Find("SubQuestUI").gameObject;
		m_SubQuestItemParentObj = m_SubQuestUIObj.transform.Find("ItemParent").gameObject;
		m_SubQuestItemSrcObj = m_SubQuestUIObj.transform.Find("SubQuestItem").gameObject;
		m_SubLineSpriteObj = m_SubQuestUIObj.transform.Find("LineSprite").gameObject;

		m_ButtonUIObj = m_AnchorROffsetObj.transform.Find("ButtonUI").gameObject;
		m_ChangeBtnObj = m_ButtonUIObj.transform.Find("ChangeBtn").gameObject;
		m_ChangeBtnLabelObj = m_ChangeBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		m_ChangeCountLabelObj = m_ChangeBtnObj.transform.Find("LabelOffset/CountLabel").gameObject;

		m_TimeUIObj = m_AnchorROffsetObj.transform.Find("TimeUI").gameObject;
		m_TimeLabelObj = m_TimeUIObj.transform.Find("LabelOffset/TimeLabel").gameObject;

		m_TitleLabel = m_TitleLabelObj.GetComponent<UILabel>();
		m_ProfileSprite = m_ProfileSpriteObj.GetComponent<UISprite>();
		m_ProfileSprite.atlas = GL.Inst.LoadResMgrQuestNBoardProfileAtlas();
		m_SubBGSprite = m_SubBGSpriteObj.GetComponent<UISprite>();
		m_SubLineSprite = m_SubLineSpriteObj.GetComponent<UISprite>();
		m_DescLabel = m_DescLabelObj.GetComponent<UILabel>();
		m_DescBGSprite = m_DescBGSpriteObj.GetComponent<UISprite>();
		m_ChangeBtnLabel = m_ChangeBtnLabelObj.GetComponent<UILabel>();
		m_ChangeCountLabel = m_ChangeCountLabelObj.GetComponent<UILabel>();
		m_TimeLabel = m_TimeLabelObj.GetComponent<UILabel>();

		// start에 끄는건 문제가 발생해서 awake에서 꺼 준다.
		m_SubQuestItemSrcObj.SetActive(false);
	}

	protected override void DoStretch()
	{
		base.DoStretch();
		// Each widget is stretched to the item width minus a fixed margin; for a width of 1000 the
		// sub background becomes 960, the description background 742 and the description label
		// 715.
		GL.Inst.StretchUIWidget(m_SubBGSprite, m_StretchXWidth - 40f);
		GL.Inst.StretchUIWidget(m_DescBGSprite, m_StretchXWidth - 258f);
		GL.Inst.StretchUIWidget(m_DescLabel, m_StretchXWidth - 285f);
	}

	void InitScripts()
	{
		GL.Inst.InstallButtonEvent(m_ChangeBtnObj, this, "OnChangeBtnClick");

		// Guarded so the timer component is added only once on this object.
		if (m_Timer == null)
		{
			m_Timer = gameObject.AddComponent<SimpleTimer>();
			m_Timer.m_Interval = 1;
			m_Timer.m_IgnoreTimeScale = false;
			// UpdateUIData is the timer's callback, so the countdown label is rebuilt on each
			// tick.
			m_Timer.m_CallBack = UpdateUIData;
		}
	}

	void SetUIData()
	{
		string iconSpriteName = m_GuildQuestData.QuestData.ProfileSprite;
		// Falls back to the Q_Guild_001 sprite when the quest's profile sprite name is not in the
		// loaded atlas.
		m_ProfileSprite.spriteName = GL.Inst.HasAtlasSprite(m_ProfileSprite.atlas, iconSpriteName) ? iconSpriteName : "Q_Guild_001";

		m_TitleLabel.text = m_GuildQuestData.QuestData.Title;
		m_DescLabel.text = m_GuildQuestData.QuestData.Description;

		m_ChangeBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ChangeQuest);
		m_ChangeCountLabel.text = StringUtil.GetCountString(DM.Inst.GuildCodeData.QuestResetDiaCount);

		UpdateUIData();
		SetSubQuestList();
	}

	void SetSubQuestList()
	{
		m_SubItemList.Clear();

		float listWidth = m_StretchXWidth - 100f;

		List<GuildSubQuestData> subList = m_GuildQuestData.SubQuestDataList();
		m_SubQuestCount = subList.Count;
		for (int i = 0; i < m_SubQuestCount; ++i)
		{
			// Each row is cloned from the hidden template and kept inactive while its fields are
			// set, so Unity defers its Awake and Start until the data is in place.
			GameObject obj = NGUITools.AddChild(m_SubQuestItemParentObj, m_SubQuestItemSrcObj);
			obj.SetActive(false);
			GuildQuestSubItemUI itemUI = obj.AddComponent<GuildQuestSubItemUI>();
			itemUI.m_StretchXWidth = listWidth;
			itemUI.m_GuildQuestData = m_GuildQuestData;
			itemUI.m_GuildSubQuestData = subList[i];
			itemUI.m_IsLast = (i + 1 == m_SubQuestCount);
			itemUI.m_ContentsUI = m_ContentsUI;

			Vector3 localPos = m_SubQuestItemSrcObj.transform.localPosition;
			// Rows stack downward from the template's position: row 0 at its y, row 2 at 274 below
			// it.
			localPos.y -= (i * SUB_QUEST_HEIGHT);
			obj.transform.localPosition = localPos;

			obj.SetActive(true);
			m_SubItemList.Add(itemUI);
		}

		// Background, shadow and divider follow ItemHeight; with 2 rows they become 526, 534 and
		// 212 (526 - 314).
		GL.Inst.StretchUIWidget(m_BGSprite, m_BGSprite.width, ItemHeight());
		GL.Inst.StretchUIWidget(m_ShadowBGSprite, m_ShadowBGSprite.width, ItemHeight() + SHADOW_OFFSET);
		GL.Inst.StretchUIWidget(m_SubLineSprite, m_SubLineSprite.width, ItemHeight() - 314f);
	}

	void UpdateUIData()
	{
		// Stops quietly when the quest, its quest data or a top sub-quest is missing;
		// GetTopSubQuestData is then called again for the real read.
		if (m_GuildQuestData == null || m_GuildQuestData.QuestData == null || m_GuildQuestData.GetTopSubQuestData() == null)
			return;

		GuildSubQuestData topData = m_GuildQuestData.GetTopSubQuestData();

		m_TimeLabel.text = StringUtil.GetBuildTimeString(GL.Inst.TimeMgr.GetTimeSpan(topData.RemainingSeconds));

		// Once the top sub-quest is no longer time progressive the countdown ends: the timer is
		// destroyed so no further ticks occur, the label shows zero and every row refreshes.
		if (topData.IsTimeProgressive == false)
		{
			Destroy(m_Timer);
			m_TimeLabel.text = StringUtil.GetBuildTimeString(GL.Inst.TimeMgr.GetTimeSpan(0));

			foreach (GuildQuestSubItemUI subItem in m_SubItemList)
			{
				subItem.UpdateUI();
			}
		}
	}

	//=============================================================
	// OK or Cancel
	//=============================================================

	void OnChangeBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		if (m_IsAuth == false)
		{
			GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildQuestAuthFailTitle, GLEnum.MessageStringType.GuildQuestAuthFailMessage);
			return;
		}

		// The reset is refused when its diamond cost exceeds the guild's diamonds; equal amounts
		// pass.
		if (DM.Inst.GuildCodeData.QuestResetDiaCount > DM.Inst.GuildData.MyGuild.GetGuildDiaCount())
		{
			GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildBuildingErrorTitle, GLEnum.MessageStringType.GuildBuildingErrorLackGuildDiamond);
			return;
		}

		string message = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.GuildQuestResetMessage, DM.Inst.GuildCodeData.QuestResetDiaCount.ToString());

		GL.Inst.ShowConfirmPopup(GLEnum.MessageStringType.GuildQuestResetTitle, message, delegate (bool isOK)
		{
			// Cancelling the confirmation does nothing; on OK the reset request goes to the
			// contents UI by quest ID.
			if (isOK)
			{
				m_ContentsUI.ResetGuildQuest(m_GuildQuestData.QuestData.ID);
			}
		});
	}
}
