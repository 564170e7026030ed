/*
 * Builds one row of a shrine exploration list: it fills a profile, description and up to three
 * reward icons from the exploration's data, then picks which of four buttons (select, cancel,
 * unable, deselect) to show. The button choice rests on two checks. One is whether the exploration
 * is still Ready with no start time. The other is the time left until its end time, extended by
 * the managed cooldown interval. A SimpleTimer refreshes that countdown every quarter second and
 * is removed when it runs out. Selecting spawns an animated member panel from a hidden template,
 * with two queues tracking the live panel and panels waiting for their fade-out callbacks, and
 * m_Animation blocking clicks meanwhile. Cancelling asks for confirmation, sends a server request
 * and applies its result code to the territory data.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HellgateExploreItemUI : PopupCommonItemUIBase
{
	//------------------------------------------------------------------------------
	private const float TIMELABEL_UPDATE_INTERVAL = 0.25f;
	/// <summary>
	/// Horizontal spacing between reward slots: the first slot shown sits at the template's x, the
	/// next at +110, the third at +220.
	/// </summary>
	private const float REWARD_ITEM_GAP = 110f;
	/// <summary>
	/// Uniform scale applied after MakePixelPerfect, so each reward icon is drawn at 55% of its
	/// native sprite size.
	/// </summary>
	private const float REWARD_ICON_SCALE = 0.55f;

// MEMBER ATTRIBUTES ===========================================================
//------------------------------------------------------------------------------
// members
//------------------------------------------------------------------------------
	public ShrineExplorationInfoData m_ShrineExplorationInfoData = null;
	/// <summary>
	/// Passed on to each member panel and updated when a cancel succeeds, so it must be set before
	/// a cancel result arrives.
	/// </summary>
	public TerritoryData			 m_TerritoryData = null;
// OBJECT ======================================================================
	private GameObject m_ProfileObj = null;
	private	GameObject	m_ProfileSpriteObj = null;
	private	GameObject	m_ProfileNameLabelObj = null;
	private GameObject m_DescriptionUIObj = null;
	private	GameObject	m_DescriptionLabelObj = null;
	private	GameObject	m_RewardUIObj = null;
	private	GameObject	m_RewardTitleLabelObj = null;
	private	GameObject	m_RewardItemSrcObj = null;
	private	GameObject	m_RewardIconSpriteObj = null;
	private GameObject m_ExploreMemberUIObj = null;
	private GameObject m_ButtonUIObj = null;
	private	GameObject	m_SelectBtnObj = null;
	private	GameObject	m_SelectBtnLabelObj = null;
	private	GameObject	m_SelectTimeLabelObj = null;
	private	GameObject	m_CancelBtnObj = null;
	private	GameObject	m_CancelBtnLabelObj = null;
	private	GameObject	m_UnableBtnObj = null;
	private	GameObject	m_UnableBtnLabelObj = null;
	private	GameObject	m_UnableTimeLabelObj = null;
	private	GameObject	m_DeselectBtnObj = null;
	private	GameObject	m_DeselectBtnLabelObj = null;
	private	GameObject	m_LeftRingSpriteObj = null;
	private	GameObject	m_RightRingSpriteObj = null;
	
	// SCRIPT ======================================================================
	private	UISprite	m_ProfileSprite = null;
	private	UILabel		m_ProfileNameLabel = null;
	private	UILabel		m_DescriptionLabel = null;
	private	UILabel		m_RewardTitleLabel = null;
	private	UISprite	m_RewardIconSprite = null;
	private	UILabel		m_SelectBtnLabel = null;
	private	UILabel		m_SelectTimeLabel = null;
	private	UILabel		m_CancelBtnLabel = null;
	private	UILabel		m_UnableBtnLabel = null;
	private	UILabel		m_UnableTimeLabel = null;
	private	UILabel		m_DeselectBtnLabel = null;

	// gameobject queue
	private Queue<GameObject> m_UIObjQueue = null;
	/// <summary>
	/// Panels that are fading out, in the order their fades started; DestroyOldUI and DestroySelfUI
	/// each destroy the oldest entry, pairing callbacks with objects by order rather than by
	/// reference.
	/// </summary>
	private Queue<GameObject> m_DestroyUIObjQueue = null;
	
	/// <summary>
	/// Static description of the exploration, copied from the info data in SetUIData; when null, no
	/// profile or rewards are drawn.
	/// </summary>
	private ShrineExplorationData m_ShrineExplorationData = null;
	/// <summary>
	/// Exists only while a Ready exploration is still cooling down, and is destroyed in SetTimerUI
	/// once it is not.
	/// </summary>
	private SimpleTimer	m_Timer = null;

	/// <summary>
	/// True while a member panel animates in or a deselected one animates out; select and deselect
	/// clicks are ignored until ShowAnimationEnd or DestroySelfUI clears it.
	/// </summary>
	private bool m_Animation = false;
	// MEMBER METHODS ==============================================================
	protected override void Awake()
	{
		m_UIObjQueue = new Queue<GameObject>();
		m_DestroyUIObjQueue = new Queue<GameObject>();
		m_ShrineExplorationData = null;
		m_Timer = null;
		m_Animation = false;
		
		base.Awake();
		
		// InitScripts sets the atlas on the reward template before SetUIData clones it, so every
		// reward slot inherits that atlas. SetUIData and SetTimerUI both end in UpdateButtonUI, so
		// a member panel may be shown twice here, with the second one replacing the first through
		// the queue.
		InitScripts();
		SetInitUIData();
		SetUIData();
		SetTimerUI();
	}

	protected override void FindGameObject()
	{
		base.FindGameObject();
		
		// Paths are fixed child names under the anchor objects; Find returns null for a missing
		// child, so reading .gameObject from it throws here.
		m_ProfileObj = m_AnchorLOffsetObj.transform.Find("ProfileUI").gameObject;
		m_ProfileSpriteObj = m_ProfileObj.transform.Find("ProfileSprite").gameObject;
		m_ProfileNameLabelObj = m_ProfileObj.transform.Find("NameLabel").gameObject;
		m_DescriptionUIObj = m_AnchorMOffsetObj.transform.Find("DescriptionUI").gameObject;
		m_DescriptionLabelObj = m_DescriptionUIObj.transform.Find("LabelOffset/DescLabel").gameObject;
		m_RewardUIObj = m_DescriptionUIObj.transform.Find("RewardUI").gameObject;
		m_RewardTitleLabelObj = m_RewardUIObj.transform.Find("LabelOffset/TitleLabel").gameObject;
		m_RewardItemSrcObj = m_RewardUIObj.transform.Find("RewardItem").gameObject;
		m_RewardIconSpriteObj = m_RewardItemSrcObj.transform.Find("IconSprite").gameObject;
		m_ExploreMemberUIObj = m_AnchorMOffsetObj.transform.Find("ExploreMemberUI").gameObject;
		m_ButtonUIObj = m_AnchorROffsetObj.transform.Find("ButtonUI").gameObject;
		m_SelectBtnObj = m_ButtonUIObj.transform.Find("Select").gameObject;
		m_SelectBtnLabelObj = m_SelectBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		m_SelectTimeLabelObj = m_SelectBtnObj.transform.Find("LabelOffset/TimeLabel").gameObject;
		m_CancelBtnObj = m_ButtonUIObj.transform.Find("Cancel").gameObject;
		m_CancelBtnLabelObj = m_CancelBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		m_UnableBtnObj = m_ButtonUIObj.transform.Find("Unable").gameObject;
		m_UnableBtnLabelObj = m_UnableBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		m_UnableTimeLabelObj = m_UnableBtnObj.transform.Find("LabelOffset/TimeLabel").gameObject;
		m_DeselectBtnObj = m_ButtonUIObj.transform.Find("Deselect").gameObject;
		m_DeselectBtnLabelObj = m_DeselectBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		
		m_LeftRingSpriteObj = m_AnchorMOffsetObj.transform.Find("LeftRingSprite").gameObject;
		m_RightRingSpriteObj = m_AnchorMOffsetObj.transform.Find("RightRingSprite").gameObject;

		m_ProfileSprite = m_ProfileSpriteObj.GetComponent<UISprite> ();
		m_ProfileNameLabel = m_ProfileNameLabelObj.GetComponent<UILabel> ();
		m_DescriptionLabel = m_DescriptionLabelObj.GetComponent<UILabel> ();
		m_RewardTitleLabel = m_RewardTitleLabelObj.GetComponent<UILabel> ();
		m_RewardIconSprite = m_RewardIconSpriteObj.GetComponent<UISprite> ();
		m_SelectBtnLabel = m_SelectBtnLabelObj.GetComponent<UILabel> ();
		m_SelectTimeLabel = m_SelectTimeLabelObj.GetComponent<UILabel> ();
		m_CancelBtnLabel = m_CancelBtnLabelObj.GetComponent<UILabel> ();
		m_UnableBtnLabel = m_UnableBtnLabelObj.GetComponent<UILabel> ();
		m_UnableTimeLabel = m_UnableTimeLabelObj.GetComponent<UILabel> ();
		m_DeselectBtnLabel = m_DeselectBtnLabelObj.GetComponent<UILabel> ();

		// The reward item and member panel are templates that are only ever cloned, so they stay
		// hidden; the rings appear only while a member panel is shown.
		m_RewardItemSrcObj.SetActive(false);
		m_ExploreMemberUIObj.SetActive(false);
		m_LeftRingSpriteObj.SetActive(false);
		m_RightRingSpriteObj.SetActive(false);
	}
	
	protected override void DoStretch()
	{
		// The collider size is read before base.DoStretch so that its original height can be
		// restored afterwards while keeping whatever width the stretch leaves. Assigning the
		// Vector2 back also sets z to 0: (400, 120, 1) with a stretched width of 900 ends as (900,
		// 120, 0).
		BoxCollider bgCollider = m_BGSpriteObj.GetComponent<BoxCollider>();
		Vector2 bgSize = (Vector2)bgCollider.size;
		
		base.DoStretch();
		
		Vector3 pos = m_LeftRingSpriteObj.transform.localPosition;
		// Rings sit 45 units inside each edge: a stretch width of 900 gives x = -405 and 405. The
		// right ring also takes the left ring's y and z.
		float dist = m_StretchXWidth * 0.5f - 45f;
		pos.x = -dist;
		m_LeftRingSpriteObj.transform.localPosition = pos;
		pos.x = dist;
		m_RightRingSpriteObj.transform.localPosition = pos;

		bgSize.x = bgCollider.size.x;
		bgCollider.size = bgSize;
	}
	
	private void InitScripts()
	{
		// AtlasMgr
		m_RewardIconSprite.atlas = GL.Inst.LoadResMgrItemProfileAtlas();
		
		// Handlers are passed as strings, which the compiler does not check against the method
		// names below.
		GL.Inst.InstallButtonEvent(m_SelectBtnObj, this, "OnSelectBtnClick");
		GL.Inst.InstallButtonEvent(m_CancelBtnObj, this, "OnCancelBtnClick");
		GL.Inst.InstallButtonEvent(m_UnableBtnObj, this, "OnUnableBtnClick");
		GL.Inst.InstallButtonEvent(m_DeselectBtnObj, this, "OnDeselectBtnClick");
	}
	
	private void SetInitUIData()
	{
		// AtlasMgr
		m_ProfileSprite.atlas = GL.Inst.LoadResMgrQuestNBoardProfileAtlas();

		// These texts do not depend on the exploration, unlike those set in SetUIData.
		m_RewardTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ExploreDiscoverableReward);
		m_SelectBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.SelectExplore);
		m_CancelBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.CancelExplore);
		m_UnableBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.UnableExplore);
		m_DeselectBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.CancelSelection);
	}

	private void SetUIData()
	{
		// m_ShrineExplorationInfoData is read without a null check, so it must be assigned before
		// Awake runs.
		m_ShrineExplorationData = m_ShrineExplorationInfoData.ShrineExplorationData;

		// The profile stays hidden and the description label is left untouched when the
		// exploration data is null.
		m_ProfileObj.SetActive(false);
		if( m_ShrineExplorationData != null )
		{
			m_ProfileSprite.spriteName = m_ShrineExplorationData.ProfileSpriteName;
			m_ProfileNameLabel.text = m_ShrineExplorationData.Title;
			m_ProfileObj.SetActive(true);

			m_DescriptionLabel.text = m_ShrineExplorationData.Description;
		}

		SetRewardItemUI();
		// The select label shows the full exploration duration from managed data, not a live
		// countdown.
		m_SelectTimeLabel.text = StringUtil.GetBuildTimeString( GL.Inst.TimeMgr.GetTimeSpan(DM.Inst.ManageData.ShrineExpDurationTime) );
		UpdateButtonUI();
	}

	private void SetRewardItemUI()
	{
		if( m_ShrineExplorationData == null )
			return ;

		// Takes the largest count among the five element reward types, not their sum. Water 3 and
		// Fire 5 give 5, and with no element rewards it stays 0, so no essence slot is made.
		int essenceCount = 0;
		foreach( ShrineExplorationData.RewardData rewardData in m_ShrineExplorationData.RewardList )
		{
			switch( rewardData.RewardType )
			{
				case GLEnum.QuestRewardType.Water:
				case GLEnum.QuestRewardType.Fire:
				case GLEnum.QuestRewardType.Light:
				case GLEnum.QuestRewardType.Wind:
				case GLEnum.QuestRewardType.Earth:
					essenceCount = Math.Max(essenceCount, (int)rewardData.RewardCount);
					break;
			}
		}

		// posXGap grows by REWARD_ITEM_GAP only when a slot is created, so absent rewards leave no
		// holes: with no essence, the item slot takes the template's own x.
		float posXGap = 0f;
		GameObject itemObj = null;
		GameObject spriteObj = null;
		UISprite sprite = null;
		UILabel label = null;
		Vector3 pos = Vector3.zero;

		if( essenceCount > 0 )
		{
			// Each slot clones the hidden template under the same parent at unit scale, and is
			// activated only at the end of its block.
			itemObj = (GameObject)UnityEngine.Object.Instantiate(m_RewardItemSrcObj);
			itemObj.transform.parent = m_RewardItemSrcObj.transform.parent;
			itemObj.transform.localScale = Vector3.one;

			pos = m_RewardItemSrcObj.transform.localPosition;
			itemObj.transform.localPosition = pos;
			spriteObj = itemObj.transform.Find("IconSprite").gameObject;
			sprite = spriteObj.GetComponent<UISprite>();
			label = itemObj.transform.Find("CountLabel").GetComponent<UILabel>();
			sprite.spriteName = m_ShrineExplorationData.EssenceIconSpriteName;
			sprite.MakePixelPerfect();
			spriteObj.transform.localScale = new Vector3(REWARD_ICON_SCALE, REWARD_ICON_SCALE, REWARD_ICON_SCALE);
			label.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ShrineExpRewardEssence, new object[]{essenceCount.ToString()} );

			posXGap = posXGap + REWARD_ITEM_GAP;
			itemObj.SetActive(true);
		}

		// The item slot appears only when the data names an item icon; its label is a fixed string
		// with no count.
		if( !string.IsNullOrEmpty(m_ShrineExplorationData.ItemIconSpriteName) )
		{
			itemObj = (GameObject)UnityEngine.Object.Instantiate(m_RewardItemSrcObj);
			itemObj.transform.parent = m_RewardItemSrcObj.transform.parent;
			itemObj.transform.localScale = Vector3.one;
			
			pos = m_RewardItemSrcObj.transform.localPosition;
			pos.x = pos.x + posXGap;
			itemObj.transform.localPosition = pos;
			spriteObj = itemObj.transform.Find("IconSprite").gameObject;
			sprite = spriteObj.GetComponent<UISprite>();
			label = itemObj.transform.Find("CountLabel").GetComponent<UILabel>();
			sprite.spriteName = m_ShrineExplorationData.ItemIconSpriteName;
			sprite.MakePixelPerfect();
			spriteObj.transform.localScale = new Vector3(REWARD_ICON_SCALE, REWARD_ICON_SCALE, REWARD_ICON_SCALE);
			label.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ShrineExpRewardItem);

			posXGap = posXGap + REWARD_ITEM_GAP;
			itemObj.SetActive(true);
		}

		// The third slot needs both a hero item for the managed hell item ID and a positive drop
		// chance. It does not advance posXGap because nothing is placed after it.
		HeroItemData heroItemData = DM.Inst.GetHeroItemData( DM.Inst.ManageData.ShrineExpHellItemID );
		if( heroItemData != null && m_ShrineExplorationData.HellItemProb > 0d )
		{
			itemObj = (GameObject)UnityEngine.Object.Instantiate(m_RewardItemSrcObj);
			itemObj.transform.parent = m_RewardItemSrcObj.transform.parent;
			itemObj.transform.localScale = Vector3.one;

			pos = m_RewardItemSrcObj.transform.localPosition;
			pos.x = pos.x + posXGap;
			itemObj.transform.localPosition = pos;
			spriteObj = itemObj.transform.Find("IconSprite").gameObject;
			sprite = spriteObj.GetComponent<UISprite>();
			label = itemObj.transform.Find("CountLabel").GetComponent<UILabel>();
			sprite.spriteName = heroItemData.ProfileSpriteName;
			sprite.MakePixelPerfect();
			spriteObj.transform.localScale = new Vector3(REWARD_ICON_SCALE, REWARD_ICON_SCALE, REWARD_ICON_SCALE);
			// Instead of a count, the label shows the drop chance formatted by
			// StringUtil.GetPercentString.
			label.text = StringUtil.GetPercentString(m_ShrineExplorationData.HellItemProb, 0, false, false);
			
			itemObj.SetActive(true);
		}
	}

	private void SetTimerUI()
	{
		// beforeStatus means the exploration has never started (StartTime is still
		// DateTime.MinValue) and is Ready. The remaining time runs to EndTime plus the cooldown
		// interval: an end ten minutes ago with a thirty-minute interval leaves twenty minutes.
		bool beforeStatus = DateTime.Compare(DateTime.MinValue, m_ShrineExplorationInfoData.StartTime) == 0 && m_ShrineExplorationInfoData.ExplorationStatus == GLEnum.ExplorationStatus.Ready;
		TimeSpan remainTimeSpan = GL.Inst.TimeMgr.GetRemainTime( m_ShrineExplorationInfoData.EndTime );
		TimeSpan shrineExpInterval = GL.Inst.TimeMgr.GetTimeSpan(DM.Inst.ManageData.ShrineExpInterval);
		remainTimeSpan = remainTimeSpan.Add(shrineExpInterval);

		if( beforeStatus && remainTimeSpan.TotalSeconds > 0d )
		{
			// The timer is added only once and reused across calls; each tick calls UpdateTimerUI.
			if( m_Timer == null )
			{
				m_Timer = this.gameObject.AddComponent<SimpleTimer>();
				m_Timer.m_Interval = TIMELABEL_UPDATE_INTERVAL;
				m_Timer.m_IgnoreTimeScale = false;
				m_Timer.m_CallBack = UpdateTimerUI;
			}

			UpdateButtonUI();
		}
		else
		{
			// Outside the cooldown the timer is removed at once, so UpdateTimerUI stops being
			// called.
			if( m_Timer != null )
			{
				GameObject.DestroyImmediate( m_Timer );
				m_Timer = null;
			}
			
			UpdateButtonUI();
		}
	}

	private void UpdateButtonUI()
	{
		bool beforeStatus = DateTime.Compare(DateTime.MinValue, m_ShrineExplorationInfoData.StartTime) == 0 && m_ShrineExplorationInfoData.ExplorationStatus == GLEnum.ExplorationStatus.Ready;
		TimeSpan remainTimeSpan = GL.Inst.TimeMgr.GetRemainTime( m_ShrineExplorationInfoData.EndTime );
		if( beforeStatus )
		{
			// Unlike SetTimerUI, this adds the cooldown interval only in the before state;
			// otherwise the remaining time runs just until EndTime.
			TimeSpan shrineExpInterval = GL.Inst.TimeMgr.GetTimeSpan(DM.Inst.ManageData.ShrineExpInterval);
			remainTimeSpan = remainTimeSpan.Add(shrineExpInterval);
		}

		// All four buttons are hidden first, so each branch below shows exactly one.
		m_SelectBtnObj.SetActive(false);
		m_CancelBtnObj.SetActive(false);
		m_DeselectBtnObj.SetActive(false);
		m_UnableBtnObj.SetActive(false);
		
		// While time remains, a Ready exploration gets the Unable button and any other status gets
		// the member panel with Cancel. Once time is up, at least one hero counted by
		// GetExploreHeroCount(true) also gives the member panel with Cancel, and none gives
		// Select.
		if( remainTimeSpan.TotalSeconds > 0d )
		{
			if( m_ShrineExplorationInfoData.ExplorationStatus == GLEnum.ExplorationStatus.Ready )
			{
				m_UnableBtnObj.SetActive(true);
			}
			else
			{
				ShowMemeberUI();
				m_CancelBtnObj.SetActive(true);
			}
		}
		else
		{
			int count = m_ShrineExplorationInfoData.GetExploreHeroCount(true);
			if( count > 0 )
			{
				ShowMemeberUI();
				m_CancelBtnObj.SetActive(true);
			}
			else
			{
				m_SelectBtnObj.SetActive(true);
			}
		}
	}

	private void UpdateTimerUI()
	{
		// Runs on each timer tick and repeats the SetTimerUI test. While the exploration is still
		// cooling down, it writes the countdown onto the Unable button; once the test fails, it
		// hands back to SetTimerUI, which removes the timer and redraws the buttons.
		bool beforeStatus = DateTime.Compare(DateTime.MinValue, m_ShrineExplorationInfoData.StartTime) == 0 && m_ShrineExplorationInfoData.ExplorationStatus == GLEnum.ExplorationStatus.Ready;
		TimeSpan remainTimeSpan = GL.Inst.TimeMgr.GetRemainTime( m_ShrineExplorationInfoData.EndTime );
		TimeSpan shrineExpInterval = GL.Inst.TimeMgr.GetTimeSpan(DM.Inst.ManageData.ShrineExpInterval);
		remainTimeSpan = remainTimeSpan.Add(shrineExpInterval);

		if( beforeStatus && remainTimeSpan.TotalSeconds > 0d )
		{
			m_UnableTimeLabel.text = StringUtil.GetBuildTimeString( remainTimeSpan );
		}
		else
		{
			SetTimerUI();
		}
	}

	private void OnSelectBtnClick()
	{
		// Ignored while a panel animation runs, so a second click cannot start another panel
		// mid-transition.
		if( m_Animation == true )
			return ;

		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		ShowMemeberUI();

		// Select is swapped for Deselect directly, without going through UpdateButtonUI.
		m_SelectBtnObj.SetActive(false);
		m_DeselectBtnObj.SetActive(true);
	}
	
	private void OnCancelBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		// An exploration that is already Exploring cannot be cancelled, so only an alert is shown
		// and no request is sent.
		if( m_ShrineExplorationInfoData.ExplorationStatus == GLEnum.ExplorationStatus.Exploring )
		{
			// quest, hell is start
			GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ShrineExplorationCancelTitle, GLEnum.MessageStringType.ShrineExplorationCancelFailAlreadyStart);
		}
		else
		{
			TimeSpan shrineExpInterval = GL.Inst.TimeMgr.GetTimeSpan(DM.Inst.ManageData.ShrineExpInterval);
			// The confirmation text includes the cooldown interval written out as text.
			string msg = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.ShrineExplorationCancelConfirm, new object[]{ StringUtil.GetTextTime(shrineExpInterval) } );
			GL.Inst.ShowConfirmPopup(GLEnum.MessageStringType.ShrineExplorationCancelTitle, msg,
			                         delegate(bool isOK) {
				if( isOK == false )
					return ;

				// Only after OK: the loading popup is shown before the request and hidden in
				// ShrineExplorationCancelCallBack.
				GL.Inst.ShowLoadingPopup();
				GL.Inst.HttpNetMgr.ShrineExplorationCancel(m_ShrineExplorationInfoData.ExplorationID, ShrineExplorationCancelCallBack);
			});
		}
	}

	private void OnUnableBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		// Shown during the cooldown; it only informs the player and changes no state.
		GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ShrineExplorationStartTitle, GLEnum.MessageStringType.HeroInviteFailExplorationRestartCooltime);
	}

	private void OnDeselectBtnClick()
	{
		if( m_Animation == true )
			return ;

		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		// The panel tilts away to 90 degrees over 0.3 s, then fades out over another 0.3 s after a
		// 0.3 s delay; DestroySelfUI runs when the fade finishes, about 0.6 s after the click.
		float duration = 0.3f;

		// With no panel queued, only the buttons are swapped and m_Animation stays false.
		GameObject oldUIObj = (m_UIObjQueue.Count > 0)? m_UIObjQueue.Dequeue() : null;
		if( oldUIObj != null )
		{
			m_Animation = true;
			TweenRotation tweenRotation = oldUIObj.AddComponent<TweenRotation>();
			tweenRotation.from = new Vector3(0f,0f,0f);
			tweenRotation.to = new Vector3(90f,0f,0f);
			tweenRotation.duration = duration;
			tweenRotation.method = UITweener.Method.EaseOut;
			TweenAlpha tweenAlpha = oldUIObj.AddComponent<TweenAlpha>();
			tweenAlpha.from = 1f;
			tweenAlpha.to = 0f;
			tweenAlpha.delay = duration;
			tweenAlpha.duration = duration;
			tweenAlpha.method = UITweener.Method.EaseOut;
			tweenAlpha.eventReceiver = this.gameObject;
			tweenAlpha.callWhenFinished = "DestroySelfUI";
			m_DestroyUIObjQueue.Enqueue(oldUIObj);
		}

		m_SelectBtnObj.SetActive(true);
		m_DeselectBtnObj.SetActive(false);
	}

	private void ShowMemeberUI()
	{
		m_LeftRingSpriteObj.SetActive(true);
		m_RightRingSpriteObj.SetActive(true);

		// Blocks select and deselect until the new panel's fade-in calls ShowAnimationEnd after
		// 0.15 s, while its rotation from 90 to 0 degrees runs the full 0.3 s.
		m_Animation = true;
		float duration = 0.3f;
		
		// The template was deactivated in FindGameObject, so the clone starts inactive. The member
		// fields below are therefore set before SetActive(true) at the end brings the component to
		// life.
		GameObject uiObj = (GameObject)UnityEngine.Object.Instantiate(m_ExploreMemberUIObj);
		uiObj.transform.parent = m_ExploreMemberUIObj.transform.parent;
		uiObj.transform.localPosition = m_ExploreMemberUIObj.transform.localPosition;
		uiObj.transform.localScale = m_ExploreMemberUIObj.transform.localScale;
		uiObj.transform.localRotation = Quaternion.Euler(90f, 0f, 0f);
		TweenRotation tweenRotation = uiObj.AddComponent<TweenRotation>();
		tweenRotation.from = new Vector3(90f,0f,0f);
		tweenRotation.to = new Vector3(0f,0f,0f);
		tweenRotation.duration = duration;
		tweenRotation.method = UITweener.Method.EaseIn;
		TweenAlpha tweenAlpha = uiObj.AddComponent<TweenAlpha>();
		tweenAlpha.from = 0f;
		tweenAlpha.to = 1f;
		tweenAlpha.duration = duration/2;
		tweenAlpha.method = UITweener.Method.EaseIn;
		tweenAlpha.eventReceiver = this.gameObject;
		tweenAlpha.callWhenFinished = "ShowAnimationEnd";

		HellgateExploreMemberUI memberUI = uiObj.AddComponent<HellgateExploreMemberUI>();
		memberUI.m_StretchXWidth = m_StretchXWidth;
		memberUI.m_MarginOffset = 15f;
		memberUI.m_ShrineExplorationInfoData = m_ShrineExplorationInfoData;
		memberUI.m_ShrineExplorationData = m_ShrineExplorationData;
		memberUI.m_TerritoryData = m_TerritoryData;
		// The member panel reports changes through MemberUpdateCallBack, which switches this row
		// to its Cancel button.
		memberUI.m_MemberUpdateCallBack = MemberUpdateCallBack;

		// A panel already on screen fades out between 0.15 s and 0.3 s, overlapping the new one;
		// DestroyOldUI then destroys the oldest entry in the destroy queue.
		if( m_UIObjQueue.Count >= 1 )
		{
			GameObject oldUIObj = m_UIObjQueue.Dequeue();
			tweenAlpha = oldUIObj.AddComponent<TweenAlpha>();
			tweenAlpha.from = 1f;
			tweenAlpha.to = 0f;
			tweenAlpha.delay = duration/2;
			tweenAlpha.duration = duration/2;
			tweenAlpha.method = UITweener.Method.EaseIn;
			tweenAlpha.eventReceiver = this.gameObject;
			tweenAlpha.callWhenFinished = "DestroyOldUI";
			m_DestroyUIObjQueue.Enqueue(oldUIObj);
		}

		// Enqueued last, after any old panel was dequeued, which keeps at most one live panel.
		m_UIObjQueue.Enqueue(uiObj);
		uiObj.SetActive(true);
	}

	private void MemberUpdateCallBack()
	{
		// Leaves Cancel as the only button; the member panel and rings stay as they are.
		m_SelectBtnObj.SetActive(false);
		m_DeselectBtnObj.SetActive(false);
		m_UnableBtnObj.SetActive(false);
		m_CancelBtnObj.SetActive(true);
	}

	private void ShowAnimationEnd()
	{
		m_Animation = false;
	}
	
	private void DestroyOldUI()
	{
		GameObject oldUIObj = null;
		// Rings and m_Animation are left alone here because a newer panel is still on screen.
		if( m_DestroyUIObjQueue.Count > 0 )
		{
			oldUIObj = m_DestroyUIObjQueue.Dequeue();
			UnityEngine.Object.Destroy(oldUIObj);
		}
	}
	
	private void DestroySelfUI()
	{
		GameObject oldUIObj = null;
		// Destroys the panel removed by deselect; since no panel is shown any more, it hides the
		// rings and lets clicks through again.
		if( m_DestroyUIObjQueue.Count > 0 )
		{
			oldUIObj = m_DestroyUIObjQueue.Dequeue();
			UnityEngine.Object.Destroy(oldUIObj);
		}

		m_LeftRingSpriteObj.SetActive(false);
		m_RightRingSpriteObj.SetActive(false);
		m_Animation = false;
	}

	private void ShrineExplorationCancelCallBack(CommonCBData cbData)
	{
		// When CheckNTCommonCBData rejects the data, nothing else here runs.
		if( GL.Inst.CheckNTCommonCBData(cbData) == false )
			return;

		GL.Inst.HideLoadingPopup();

		ShrineExplorationCancelCBData a_emCBData = cbData as ShrineExplorationCancelCBData;
		// Result codes: 0 removes this exploration from the territory and fires the hero and
		// exploration update callbacks when they are set. 1 shows an alert and then may leave a
		// shrine territory. 2 and 3 only show an alert, and 4 reports that the exploration has
		// already started. Any other code does nothing.
		switch( a_emCBData.CancelResCode )
		{
			case 0:		// Success
				m_TerritoryData.RemoveHeroShrineExpData(m_ShrineExplorationInfoData.ExplorationID);
				if(m_TerritoryData.HeroDataUpdatedCallBack != null)
				{
					m_TerritoryData.HeroDataUpdatedCallBack();
				}
				if( DM.Inst.UserInfoData.ShrineExplorationUpdatedCallBack != null )
				{
					DM.Inst.UserInfoData.ShrineExplorationUpdatedCallBack();
				}
				break;

			case 1:
				GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.InvalidTargetMessage, InvalidShrineAlertCallBack);
				break;

			case 2:
			case 3:
				GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.InvalidTargetMessage);
				break;

			case 4:
				GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ShrineExplorationCancelTitle, GLEnum.MessageStringType.ShrineExplorationCancelFailAlreadyStart);
				break;
		}
	}

	private void InvalidShrineAlertCallBack(bool ok)
	{
		// The ok flag is ignored; if the current territory is a shrine, the player is sent back to
		// the primary territory.
		if( DM.Inst.UserInfoData.CurrTerritoryData.IsShrine ) 
		{
			GL.Inst.RequestSetCurrentTerritory(DM.Inst.UserInfoData.PrimaryTerritoryID);
		}
	}
}
