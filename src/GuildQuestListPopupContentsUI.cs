/*
 * Drives the guild quest popup body, switching between a scrolling list of quest rows and a "no
 * info" message. On Start it caches child objects, sizes the clip region and message widgets to
 * the screen width, then shows the message and asks the server for the quest list. Rebuilding the
 * list destroys the table's children, reads quest data from m_MyGuildData and clones a hidden
 * template row per quest, stacking rows downward with staggered fade and scale tweens. Quest
 * resets and list refreshes go through HTTP calls that show a loading popup which the callbacks
 * hide once the common result check passes.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class GuildQuestListPopupContentsUI : MonoBehaviour
{
	public GuildQuestListPopup m_GuildQuestListPopup = null;
	public GuildData.MyGuildData m_MyGuildData = null;
	public UIPanel m_PopupPanel = null;

	GameObject m_QuestUIObj = null;
	GameObject m_QuestPanelObj = null;
	GameObject m_QuestTableObj = null;
	GameObject m_QuestMainItemSrcObj = null;

	GameObject m_TogethernessUIObj = null;
	GameObject m_TogethernessLabelObj = null;

	GameObject m_MessageUIObj = null;
	GameObject m_MessageLabelObj = null;
	GameObject m_MessageBGSpriteObj = null;

	GameObject m_ScrollBarUIObj = null;

	UIPanel m_QuestPanel = null;
	UIScrollView m_QuestScrollView = null;
	UITable m_QuestTable = null;

	UILabel m_TogethernessLabel = null;

	UILabel m_MessageLabel = null;
	UISprite m_MessageBGSprite = null;

	List<GuildQuestData> m_GuildQuestDataList = null;

	List<GuildQuestListItemUI> m_GuildQuestItemUIList = null;

	public void UpdateGuildQuestUI()
	{
		ClearGuildQuestList();
		SetGuildQuestList();
	}

	/// <summary>
	/// Relies on Start having created m_GuildQuestItemUIList, and matches rows by quest ID, so
	/// every row holding that ID is refreshed in place without rebuilding the table.
	/// </summary>
	public void UpdateGuildQuestDataUI(int questID)
	{
		foreach(GuildQuestListItemUI itemUI in m_GuildQuestItemUIList)
		{
			if( itemUI.m_GuildQuestData.QuestData.ID == questID )
			{
				itemUI.UpdateUI();
			}
		}
	}

	public void UpdateGuildQuest()
	{
		RequestQuestList();
	}

	public void ResetGuildQuest(int questID)
	{
		ResetQuestList(questID);
	}

	// Use this for initialization
	void Start()
	{
		m_GuildQuestItemUIList = new List<GuildQuestListItemUI>();

		FindGameObjects();

		InitScripts();

		DoStretch();

		SetUIData();
	}

	/// <summary>
	/// Lookups use fixed child paths under the popup's anchors, so renaming or moving a child in
	/// the prefab makes the matching Find return null and throws here.
	/// </summary>
	void FindGameObjects()
	{
		m_QuestUIObj = this.transform.Find("Anchor_TL/Offset/QuestUI").gameObject;
		m_QuestPanelObj = m_QuestUIObj.transform.Find("ItemPanel").gameObject;
		m_QuestTableObj = m_QuestPanelObj.transform.Find("Table").gameObject;
		m_QuestMainItemSrcObj = m_QuestPanelObj.transform.Find("QuestMainItemUI").gameObject;

		m_TogethernessUIObj = this.transform.Find("Anchor_TR/Offset/TogethernessUI").gameObject;
		m_TogethernessLabelObj = m_TogethernessUIObj.transform.Find("LabelOffset/TitleLabel").gameObject;

		m_MessageUIObj = this.transform.Find("Anchor_TM/Offset/MessageUI").gameObject;
		m_MessageLabelObj = m_MessageUIObj.transform.Find("LabelOffset/MessageLabel").gameObject;
		m_MessageBGSpriteObj = m_MessageUIObj.transform.Find("BGSprite").gameObject;

		m_ScrollBarUIObj = this.transform.Find("Anchor_TR/Offset/ScrollBarUI").gameObject;

		// The template row is only a clone source for SetGuildQuestList, so it is hidden to keep
		// it from drawing inside the list itself.
		m_QuestMainItemSrcObj.SetActive(false);

		m_QuestPanel = m_QuestPanelObj.GetComponent<UIPanel>();
		// Putting the quest panel one depth above m_PopupPanel draws the rows over the popup;
		// m_PopupPanel must be assigned before Start runs.
		m_QuestPanel.depth = m_PopupPanel.depth+1;
		m_QuestScrollView = m_QuestPanelObj.GetComponent<UIScrollView>();
		m_QuestTable = m_QuestTableObj.GetComponent<UITable>();
		m_TogethernessLabel = m_TogethernessLabelObj.GetComponent<UILabel>();
		m_MessageLabel = m_MessageLabelObj.GetComponent<UILabel>();
		m_MessageBGSprite = m_MessageBGSpriteObj.GetComponent<UISprite>();


		m_MessageUIObj.SetActive(false);
	}

	void InitScripts()
	{
	}

	void SetUIData()
	{
		m_MessageLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.NoInfoQuestListMessage);
		m_TogethernessLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildTogetherness
																			, StringUtil.GetPercentString(m_MyGuildData.Togetherness,0,false,false));


		// Until a list has been built, only the message is visible; SetGuildQuestList later swaps
		// these three states according to whether any quest data exists.
		m_ScrollBarUIObj.SetActive(false);
		m_QuestPanelObj.SetActive(false);
		m_MessageUIObj.SetActive(true);

		RequestQuestList();
	}

	/// <summary>
	/// Makes the clip region 90 units narrower than the screen and centres it at half its own
	/// width, so its left edge sits at the panel origin; with a 1280-wide screen, z is 1190 and x
	/// is 595. Rows are placed at the same half-width x in SetGuildQuestList.
	/// </summary>
	void DoStretch()
	{
		float fScreenWidth = GL.Inst.UICameraScreenSize.x;

		Vector4 v4ClipRegion = m_QuestPanel.baseClipRegion;
		v4ClipRegion.z = fScreenWidth - 90f;
		v4ClipRegion.x = v4ClipRegion.z / 2f;
		m_QuestPanel.baseClipRegion = v4ClipRegion;

        GL.Inst.StretchUIWidget(m_MessageBGSprite, fScreenWidth - 60f);
        GL.Inst.StretchUIWidget(m_MessageLabel, fScreenWidth - 100f);

    }


	void RequestQuestList()
	{
		GL.Inst.ShowLoadingPopup();
		GL.Inst.HttpNetMgr.GuildQuestList(GuildQuestListCallBack);
	}


	void ResetQuestList(int questID)
	{
		GL.Inst.ShowLoadingPopup();
		GL.Inst.HttpNetMgr.GuildQuestReset(questID,GuildQuestResetCallBack);
	}

	/// <summary>
	/// Only hides the loading popup when the common check passes; it does not rebuild the rows
	/// itself.
	/// </summary>
	void GuildQuestListCallBack(CommonCBData cbData)
	{
		if(GL.Inst.CheckNTCommonCBData(cbData))
		{
			GL.Inst.HideLoadingPopup();
		}
	}

	void GuildQuestResetCallBack(CommonCBData cbData)
	{
		if(GL.Inst.CheckNTCommonCBData(cbData))
		{
			GL.Inst.HideLoadingPopup();

			GuildQuestResetCBData szLvUpCB = cbData as GuildQuestResetCBData;

			// Codes 1 to 4 each show an alert under the guild building error title, while code 0
			// and any other value show nothing.
			switch(szLvUpCB.ResetResCode)
			{
			case 0:
				break;
			case 1:
				//no guild
				GL.Inst.ShowAlertPopup( GLEnum.MessageStringType.GuildBuildingErrorTitle, 
																	GLEnum.MessageStringType.GuildBuildingErrorNoGuild );
				break;
			case 2:
				GL.Inst.ShowAlertPopup( GLEnum.MessageStringType.GuildBuildingErrorTitle, 
																	GLEnum.MessageStringType.GuildBuildingErrorLackGuildDiamond );
				break;
			case 3:
				//member reset error
				GL.Inst.ShowAlertPopup( GLEnum.MessageStringType.GuildBuildingErrorTitle, 
																	GLEnum.MessageStringType.GuildQuestAuthFailMessage );
				break;
			case 4:
				//already reset completed
				GL.Inst.ShowAlertPopup( GLEnum.MessageStringType.GuildBuildingErrorTitle, 
																	GLEnum.MessageStringType.GuildQuestRefreshFailMessage );
				break;
			}
		}
	}


	void ClearGuildQuestList()
	{
		GL.Inst.DestroyChildren(m_QuestTableObj.transform);
	}

	void SetGuildQuestList()
	{
		m_TogethernessLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildTogetherness
																			, StringUtil.GetPercentString(m_MyGuildData.Togetherness,0,false,false));

		// The item list is cleared together with the destroyed rows so it never refers to row
		// components from an earlier build.
		m_GuildQuestDataList = m_MyGuildData.GetGuildQuestDataList();
		m_GuildQuestItemUIList.Clear();

		// The Count is logged as 0 when the list is null; the empty-list branch below handles
		// both cases.
		Debug.LogWarning("m_GuildQuestDataList "+(m_GuildQuestDataList == null ? 0 : m_GuildQuestDataList.Count));
		// With no quests, the table is left empty and the no-info message is shown instead of the
		// panel and scroll bar.
		if(m_GuildQuestDataList == null || m_GuildQuestDataList.Count == 0)
		{
			m_ScrollBarUIObj.SetActive(false);
			m_QuestPanelObj.SetActive(false);
			m_MessageUIObj.SetActive(true);
			return;
		}

		m_ScrollBarUIObj.SetActive(true);
		m_QuestPanelObj.SetActive(true);
		m_MessageUIObj.SetActive(false);

		float fScreenWidth = GL.Inst.UICameraScreenSize.x;

		float fXPosBase = fScreenWidth - 90f;

		float fYPosBase = 0f;
		float fItemGap = 5f;

		float fAniTime = 0.3f;
		float fDelayTime = 0.1f;

		for(int i=0, nMax = m_GuildQuestDataList.Count; i<nMax; i++)
		{
			GameObject itemObj = NGUITools.AddChild(m_QuestTableObj, m_QuestMainItemSrcObj);
			// The clone stays inactive while its tweens and item fields are set, and is activated
			// only after setup; alpha starts at 0 so a row whose tween is still delayed stays
			// invisible.
			itemObj.SetActive(false);

			UIWidget widget = itemObj.GetComponent<UIWidget>();
			widget.alpha = 0f;

			TweenScale szScaleAni = itemObj.AddComponent<TweenScale>();
			szScaleAni.from = new Vector3(0.8f, 0.8f, 1f);
			szScaleAni.to = Vector3.one;
			szScaleAni.duration = fAniTime;
			// The delays stagger the rows by 0.1 seconds each, so row 3 starts at 0.3 seconds and
			// finishes its 0.3-second tween at 0.6 seconds.
			szScaleAni.delay = fDelayTime * i;
			szScaleAni.method = UITweener.Method.EaseIn;

			TweenAlpha szAlphaAni = itemObj.AddComponent<TweenAlpha>();
			szAlphaAni.from = 0f;
			szAlphaAni.to = 1f;
			szAlphaAni.duration = fAniTime;
			szAlphaAni.delay = fDelayTime * i;
			szAlphaAni.method = UITweener.Method.EaseIn;

			GuildQuestListItemUI szItemUI = itemObj.AddComponent<GuildQuestListItemUI>();

			szItemUI.m_StretchXWidth = fXPosBase;
			szItemUI.m_GuildQuestData = m_GuildQuestDataList[i];
			szItemUI.m_ContentsUI = this;
			// When a row's progress timer ends, the whole list is fetched from the server again.
			szItemUI.m_ProgressTimerEndCallBack = RequestQuestList;

			Vector3 pos = new Vector3(fXPosBase * 0.5f, -fYPosBase);
			itemObj.transform.localPosition = pos;

			itemObj.SetActive(true);

			m_GuildQuestItemUIList.Add(szItemUI);

			// Rows stack downward by each row's own height plus a 5-unit gap; with a first row 100
			// high, the second row is placed at y = -105.
			fYPosBase += (szItemUI.ItemHeight() + fItemGap);
		}

		// The scroll view is reset after all rows are added so it fits the new content bounds and
		// snaps back to its start.
		m_QuestScrollView.ResetPosition();

	}
}
