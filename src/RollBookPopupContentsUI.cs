/*
 * Builds the login-reward ("roll book") popup body: a five-column calendar grid of daily reward
 * cells, a detail row of today's rewards, a description of today's item and an OK button. Start
 * runs FindGameObjects, InitScripts and SetUIData in that order, because later steps clone
 * templates and fill labels that earlier steps located and prepared. m_LoginEventData and
 * m_RollBookPopup must be assigned before Start runs. When InfoResCode is 1, cells get a delayed
 * stamp animation, result popups are queued, fireworks play and the owner popup's m_IsGetReward is
 * set. Each calendar cell is a nested RewardItemUI that sets itself up in Awake once activated.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RollBookPopupContentsUI : MonoBehaviour
{
	/// <summary>
	/// Passed with the reward count to StringUtil.GetCountString when a cell shows a count above
	/// one.
	/// </summary>
	private const long MAX_ITEM_COUNT = 9999;
	/// <summary>
	/// Grid column count: cell i sits at x = (i % 5) * 65 and y = (i / 5) * -65, so i = 7 lands at
	/// (130, -65), the third cell of the second row.
	/// </summary>
	private const int ITEM_PER_LINE = 5;
	/// <summary>
	/// Shared wait before today's stamp animation and before the daily-reward fireworks, so both
	/// start together.
	/// </summary>
	private const float STAMP_EFFECT_DELAY = 0.5f;
	
	/// <summary>
	/// Owning popup; receives m_IsGetReward, is closed by the OK button and parents the queued
	/// result popups.
	/// </summary>
	public RollBookPopup m_RollBookPopup = null;
	
	public UIPanel m_RollBookMainPanel = null;
	
	/// <summary>
	/// Read throughout SetUIData, so it must be set before Start.
	/// </summary>
	public LoginEventData m_LoginEventData = null;
	
	//# Tip UI
	private GameObject m_TipUIObj = null;
	private GameObject m_TipLabelObj = null;
	
	//# Callender UI
	private GameObject m_CallenderUIObj = null;
	/// <summary>
	/// Hidden template that each calendar cell is cloned from; it gets its "Profile" child in
	/// InitScripts before any clone is made.
	/// </summary>
	private GameObject m_ItemUISrcObj = null;
	
	//# Detail UI
	private GameObject m_DetailUIObj = null;
	private GameObject m_DetailTitleLabelObj = null;
	private GameObject m_DetailSubLabelObj = null;
	private GameObject m_DetailAttendLabelObj = null;
	private GameObject m_DetailRewardUIObj = null;
	private GameObject m_DetailFireWorkObj = null;
	/// <summary>
	/// Hidden template for the detail row, created in InitScripts and cloned once per entry of
	/// DailyRewardList.
	/// </summary>
	private GameObject m_RewardItemSrcObj = null;
	
	//# Desc UI
	private GameObject m_DescUIObj = null;
	private GameObject m_DescItemSpirteObj = null;
	private GameObject m_DescInfoLabelObj = null;
	
	//# Ok Btn
	private GameObject m_OKBtnObj = null;
	private GameObject m_OKBtnLabelObj = null;
	
	//# Components
	private UILabel m_TipLabel = null;
	private UILabel m_DetailTitleLabel = null;
	private UILabel m_DetailSubLabel = null;
	private UILabel m_DetailAttendLabel = null;
	private UILabel m_OKBtnLabel = null;
	private UISprite m_DescItemSpirte = null;
	private UILabel m_DescInfoLabel = null;
	
	/// <summary>
	/// Filled in SetUIData in calendar order and then walked by SetStampUI.
	/// </summary>
	private List<RewardItemUI> m_ItemUIList = null;
	
	void Start()
	{
		m_ItemUIList = new List<RewardItemUI>();
		
		FindGameObjects();
		
		InitScripts();
		
		SetUIData();
	}

	private void FindGameObjects()
	{
		//# Tip UI
		m_TipUIObj = this.transform.Find("Anchor_MM/Offset/Anchor_M/TipUI").gameObject;
		m_TipLabelObj = m_TipUIObj.transform.Find("LabelOffset/TipLabel").gameObject;
	
		//# Callender UI
		m_CallenderUIObj = this.transform.Find("Anchor_MM/Offset/Anchor_M/CallenderUI").gameObject;
		m_ItemUISrcObj = m_CallenderUIObj.transform.Find("ItemUI").gameObject;
		
		//# Detail UI
		m_DetailUIObj = this.transform.Find("Anchor_MM/Offset/Anchor_M/DetailUI").gameObject;
		m_DetailTitleLabelObj = m_DetailUIObj.transform.Find("LabelOffset/TitleLabel").gameObject;
		m_DetailSubLabelObj = m_DetailUIObj.transform.Find("LabelOffset/SubLabel").gameObject;
		m_DetailAttendLabelObj = m_DetailUIObj.transform.Find("LabelOffset/AttendLabel").gameObject;
		m_DetailRewardUIObj = m_DetailUIObj.transform.Find("RewardUI").gameObject;
		m_DetailFireWorkObj = m_DetailRewardUIObj.transform.Find("FireworkEffect").gameObject;
		
		//# Desc UI
		m_DescUIObj = this.transform.Find("Anchor_MM/Offset/Anchor_M/DescUI").gameObject;
		m_DescItemSpirteObj = m_DescUIObj.transform.Find("ItemSprite").gameObject;
		m_DescInfoLabelObj = m_DescUIObj.transform.Find("InfoLabel").gameObject;
		
		//# Ok Btn
		m_OKBtnObj = this.transform.Find("Anchor_MM/Offset/Anchor_M/OKBtn").gameObject;
		m_OKBtnLabelObj = m_OKBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		
		//# Components
		m_TipLabel = m_TipLabelObj.GetComponent<UILabel>();
		m_DetailTitleLabel = m_DetailTitleLabelObj.GetComponent<UILabel>();
		m_DetailSubLabel = m_DetailSubLabelObj.GetComponent<UILabel>();
		m_DetailAttendLabel = m_DetailAttendLabelObj.GetComponent<UILabel>();
		m_OKBtnLabel = m_OKBtnLabelObj.GetComponent<UILabel>();
		m_DescItemSpirte = m_DescItemSpirteObj.GetComponent<UISprite>();
		m_DescInfoLabel = m_DescInfoLabelObj.GetComponent<UILabel>();
		
		// The cell template is hidden so only its clones appear; clones start inactive, which lets
		// fields be set before RewardItemUI.Awake runs.
		m_ItemUISrcObj.SetActive(false);
		// Kept hidden as a template; ShowDailyRewardEffect activates clones of it.
		m_DetailFireWorkObj.SetActive(false);
	}
	
	private void InitScripts()
	{
		// Named "Profile" because RewardItemUI.FindGameObjects looks up that name in every cloned
		// cell.
		GameObject itemProfileObj = GL.Inst.LoadCommonRewardItemUI(m_ItemUISrcObj);
		itemProfileObj.name = "Profile";
		
		m_RewardItemSrcObj = GL.Inst.LoadCommonRewardItemUI(m_DetailRewardUIObj);
		m_RewardItemSrcObj.name = "RewardItem";
		
		m_RewardItemSrcObj.SetActive(false);
		
		// The handler is bound by name, so renaming OnOKBtnClick breaks the button.
		GL.Inst.InstallButtonEvent(m_OKBtnObj, this.gameObject, "OnOKBtnClick");
	}
	
	private void SetUIData()
	{
		//# Tip UI
		m_TipLabel.text = string.Format(GL.Inst.LocalStringMgr.GetPopupTipString(GLEnum.PopupType.RollBookPopup, 0), GL.Inst.TimeMgr.TimeZoneDiff);
	
		//# Detail UI
		m_DetailTitleLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.LoginRewardTitle);
		// Cleared here and filled by SetContinueRewardUI from the first daily reward; it stays
		// empty if there are none.
		m_DetailSubLabel.text = string.Empty;
		m_DetailAttendLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.LoginRewardState, m_LoginEventData.DailyLoginCount.ToString(), m_LoginEventData.DailyRewardTotalCount.ToString());
	
		//# Ok Btn
		m_OKBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.OK);
	
		List<EventData.LoginTotalRewardData> rewardList = DM.Inst.EventData.GetLoginTotalRewardDataList(m_LoginEventData.StartIndex);
		
		GameObject itemObj = null;
		Vector3 itemPos = Vector3.zero;
		EventData.LoginTotalRewardData itemData = null;
		RewardItemUI itemUi = null;
		HeroItemData heroItemData = null;
		
		int count = rewardList.Count;
		int index = 0;
		// Zero-based offset of today within the list: StartIndex 10 and CurrentIndex 13 give 3,
		// the cell labelled "4".
		int todayIndex = m_LoginEventData.CurrentIndex - m_LoginEventData.StartIndex;
		for(int i = 0; i < count; ++i)
		{
			itemData = rewardList[i];
			
			itemObj = GameObject.Instantiate(m_ItemUISrcObj) as GameObject;
			itemObj.transform.parent = m_ItemUISrcObj.transform.parent;
			itemObj.transform.localScale = Vector3.one;
			itemPos.x = (i % ITEM_PER_LINE) * 65;
			itemPos.y = (i / ITEM_PER_LINE) * -65;
			itemObj.transform.localPosition = itemPos;
			itemObj.SetActive(false);
			
			HeroItemData tempHeroItemData = DM.Inst.GetHeroItemData(itemData.m_RewardTarget);
			itemUi = itemObj.AddComponent<RewardItemUI>();
			itemUi.m_HeroItemData = tempHeroItemData;
			itemUi.m_RewardData = itemData;
			// index always equals i, so m_Day is the zero-based position in rewardList.
			itemUi.m_Day = index;
			itemUi.m_TotalDay = m_LoginEventData.TotalLoginCount;
			
			itemObj.SetActive(true);
			
			m_ItemUIList.Add(itemUi);
			
			// Keeps today's item for the description; if no cell matches todayIndex, the
			// description is hidden.
			if(index == todayIndex)
			{
				heroItemData = tempHeroItemData;
			}
			
			index++;
		}
		
		//# Desc UI
		if(heroItemData != null)
		{
			m_DescItemSpirte.atlas = GL.Inst.LoadResMgrItemProfileAtlas();
			m_DescItemSpirte.spriteName = heroItemData.ProfileSpriteName;
			m_DescInfoLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.LoginRewardTodayItemMessage, heroItemData.Name);
		}
		else
		{
			m_DescUIObj.SetActive(false);
		}
		
		// SetStampUI needs m_ItemUIList to be fully built, so it must follow the loop.
		SetStampUI();
		SetContinueRewardUI();
		
		// Uses the same InfoResCode check that starts the stamp animation and the result popups.
		if(m_LoginEventData.InfoResCode == 1)
		{
			m_RollBookPopup.m_IsGetReward = true;
		}
    }
	
	private void SetContinueRewardUI()
	{
		// True when the daily counter has reached its total, which switches on the pulse tweens,
		// the gift message, the result popups and the fireworks.
		bool isLastDailyLogin = (m_LoginEventData.DailyLoginCount == m_LoginEventData.DailyRewardTotalCount);
		
		int rewardCount = m_LoginEventData.DailyRewardList.Count;
		// The row is centered around x = 0. isOddReward is true when the count
		// is odd, and then no half-step shift is added. With 3 rewards, x is -70, 0 and 70. With 2
		// rewards, x is -35 and 35.
		int posOffset = rewardCount / 2;
		bool isOddReward = (rewardCount % 2) == 1;
		
		GameObject rewardObj = null;
		PopupCommonRewardItemProfileUI rewardUi = null;
		LoginEventData.RewardData rewardData = null;
		Vector3 rewardPos = Vector3.zero;
		int rewardSize = 70;
		
		for(int i = 0; i < rewardCount; ++i)
		{
			rewardData = m_LoginEventData.DailyRewardList[i];

			// Same pattern as the calendar: clone, place, deactivate, attach and configure the
			// profile component, then activate.
			rewardObj = GameObject.Instantiate(m_RewardItemSrcObj) as GameObject;
			rewardObj.transform.parent = m_DetailRewardUIObj.transform;
			rewardObj.transform.localScale = Vector3.one;
			rewardPos.x = rewardSize * (i - posOffset) + (isOddReward ? 0 : rewardSize / 2);
			rewardPos.y = 0;
			rewardObj.transform.localPosition = rewardPos;
			rewardObj.SetActive(false);
			
			HeroItemData tempHeroItemData = DM.Inst.GetHeroItemData(rewardData.RewardTarget);
			rewardUi = rewardObj.AddComponent<PopupCommonRewardItemProfileUI>();
			rewardUi.m_HeroItemData = tempHeroItemData;
			// RewardCount is narrowed to int for the profile component.
			rewardUi.m_ItemCount = (int)rewardData.RewardCount;
			rewardUi.m_ProfileClickCallBack = OnItemClick;
			
			rewardObj.SetActive(true);
			
			// Queues one ItemUseResultPopup per reward behind m_RollBookPopup, so several rewards
			// show several result popups in turn.
			if(isLastDailyLogin && m_LoginEventData.InfoResCode == 1)
			{
				ItemUseResultPopup popup = GL.Inst.PopupMgr.EnqueuePopup<ItemUseResultPopup>(m_RollBookPopup);
				popup.m_OriginalHeroItemData = tempHeroItemData;
				popup.m_HeroItemData = tempHeroItemData;
				popup.m_InfoType = ItemUseResultPopup.InfoType.LoginReward;
			}
			//# Desc UI 세팅
			if(i == 0)
			{
				m_DetailSubLabel.text = GL.Inst.LocalStringMgr.GetMessageString(isLastDailyLogin ? GLEnum.MessageStringType.LoginRewardGifitemMessage : GLEnum.MessageStringType.LoginRewardGetItemMessage, m_LoginEventData.DailyRewardTotalCount.ToString(), tempHeroItemData.Name);
			}
			
			//# Effect
			if(isLastDailyLogin)
			{
				TweenScale tw = rewardObj.AddComponent<TweenScale>();
				tw.from = Vector3.one;
				tw.to = new Vector3(1.1f, 1.1f, 1.1f);
				tw.duration = 0.5f;
				tw.style = UITweener.Style.PingPong;
				tw.method = UITweener.Method.EaseInOut;
				tw.ignoreTimeScale = false;
			}
		}
		
		// Runs once after the loop, so the fireworks play once however many rewards there are.
		if(isLastDailyLogin && m_LoginEventData.InfoResCode == 1)
		{
			StartCoroutine(ShowDailyRewardEffect()); 
		}	
	}
	
	/// <summary>
	/// After the stamp delay, clones the hidden firework template into the centre of the reward row
	/// and activates it.
	/// </summary>
	private IEnumerator ShowDailyRewardEffect()
	{
		yield return new WaitForSeconds(STAMP_EFFECT_DELAY);
		
		GameObject successEffect = GameObject.Instantiate(m_DetailFireWorkObj) as GameObject;
		successEffect.transform.parent = m_DetailRewardUIObj.transform;
		successEffect.transform.localPosition = Vector3.zero;
		successEffect.transform.localScale = Vector3.one;
		successEffect.SetActive(true);
	}
	
	/// <summary>
	/// Opens the item profile popup with only the item set and the two territory fields cleared.
	/// </summary>
	private void OnItemClick(HeroItemData itemData)
	{
		HeroItemProfilePopup popup = GL.Inst.PopupMgr.ShowPopup<HeroItemProfilePopup>();
		popup.m_TerritoryHeroData = null;
		popup.m_TerritoryHeroItemData = null;
		popup.m_HeroItemData = itemData;
	}
	
	/// <summary>
	/// With dayIndex 3, cells 0 to 2 get the plain stamp, cell 3 gets the today marker (animated
	/// after a delay if InfoResCode is 1, otherwise static), and cells 4 and up are left untouched.
	/// </summary>
	private void SetStampUI()
	{
		int dayIndex = m_LoginEventData.CurrentIndex - m_LoginEventData.StartIndex;
		
		foreach(RewardItemUI targetUI in m_ItemUIList)
		{
			if(targetUI.m_Day < dayIndex)
			{
				targetUI.SetShowStampUI(false, false);
			}
			else if(targetUI.m_Day == dayIndex)
			{
				if(m_LoginEventData.InfoResCode == 1)
				{
					StartCoroutine(ItemStampEffect(targetUI));
				}
				else
				{
					targetUI.SetShowStampUI(false, true);
				}
			}
		}	
	}
	
	/// <summary>
	/// Delays the animated stamp so it starts with the fireworks.
	/// </summary>
	private IEnumerator ItemStampEffect(RewardItemUI itemUI)
	{
		yield return new WaitForSeconds(STAMP_EFFECT_DELAY);
		
		itemUI.SetShowStampUI(true, true);
	}
	
	//# Button Event
	private void OnOKBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		
		m_RollBookPopup.ClosePopup();
	}
	
	/// <summary>
	/// One calendar cell. Its public fields must be set while the object is inactive, because Awake
	/// reads them through SetUIData and InitScripts.
	/// </summary>
	private class RewardItemUI : MonoBehaviour
	{
		public HeroItemData m_HeroItemData = null;
		public EventData.LoginTotalRewardData m_RewardData = null;
		public int m_Day;
		public int m_TotalDay;
		
		private GameObject m_ProfileObj = null;
		private GameObject m_DayLabelObj = null;
		private GameObject m_StampSpriteObj = null;
		private GameObject m_TodaySpriteObj = null;
		private GameObject m_IconSpriteObj = null;
		private GameObject m_EnchantLabelObj = null;
		private GameObject m_CountLabelObj = null;
		private GameObject m_TodayDayLabelObj = null;
	
		private UILabel m_DayLabel = null;
		private UILabel m_CountLabel = null;
		private UILabel m_TodayDayLabel = null;
		
		private PopupCommonRewardItemProfileUI profileUI = null;
		
		private GameObject m_ItemProfileSpriteObj = null;

		private UISprite m_ItemProfileSprite = null;
		private UISprite m_TodaySprite = null;
		private UISprite m_ShadowSprite = null;
		
		void Awake()
		{
			FindGameObjects();
			InitScripts();
			SetUIData();
		}

		/// <summary>
		/// When isToday is false only the stamp sprite is shown and isAnimation is ignored.
		/// </summary>
		public void SetShowStampUI(bool isAnimation, bool isToday)
		{
			if(isToday)
			{
				if(isAnimation)
				{
					// Step k tweens scale[k] to scale[k+1] over scaleDuration[k]; the delays add
					// up to 0, 0.133, 0.233, 0.299 and 0.332, so the slam from 5x, with overshoots
					// at 0.8, 1.2, 0.95 and 1.02, settles at 1.0 after about 0.365 s.
					float[] scaleDuration = new float[]{ 0.133f, 0.1f, 0.066f, 0.033f, 0.033f };
					
					GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_Sound_02);
					
					Vector3[] scale = new Vector3[]{ new Vector3(5, 5, 5), new Vector3(0.8f, 0.8f, 0.8f), new Vector3(1.2f, 1.2f, 1.2f), new Vector3(0.95f, 0.95f, 0.95f), new Vector3(1.02f, 1.02f, 1.02f), new Vector3(1.00f, 1.00f, 1.00f)};
					
					float startDelay = 0;
				
					//# Alpha
					TweenAlpha twAl = m_TodaySpriteObj.AddComponent<TweenAlpha>();
					twAl.from = 0.8f;
					twAl.to = 1;
					twAl.duration = scaleDuration[0];
					twAl.ignoreTimeScale = false;
					
					//# Scale
					TweenScale scaleTw = m_TodaySpriteObj.AddComponent<TweenScale>();
					scaleTw.from = scale[0];
					scaleTw.to = scale[1];
					scaleTw.duration = scaleDuration[0];
					scaleTw.ignoreTimeScale = false;
					
					startDelay += scaleDuration[0];
					TweenScale scaleTw2 = m_TodaySpriteObj.AddComponent<TweenScale>();
					scaleTw2.from = scale[1];
					scaleTw2.to = scale[2];
					scaleTw2.delay = startDelay;
					scaleTw2.duration = scaleDuration[1];
					scaleTw2.ignoreTimeScale = false;
					
					startDelay += scaleDuration[1];
					TweenScale scaleTw3 = m_TodaySpriteObj.AddComponent<TweenScale>();
					scaleTw3.from = scale[2];
					scaleTw3.to = scale[3];
					scaleTw3.delay = startDelay;
					scaleTw3.duration = scaleDuration[2];
					scaleTw3.ignoreTimeScale = false;
					
					startDelay += scaleDuration[2];
					TweenScale scaleTw4 = m_TodaySpriteObj.AddComponent<TweenScale>();
					scaleTw4.from = scale[3];
					scaleTw4.to = scale[4];
					scaleTw4.delay = startDelay;
					scaleTw4.duration = scaleDuration[3];
					scaleTw4.ignoreTimeScale = false;

					startDelay += scaleDuration[3];
					TweenScale scaleTw5 = m_TodaySpriteObj.AddComponent<TweenScale>();
					scaleTw5.from = scale[4];
					scaleTw5.to = scale[5];
					scaleTw5.delay = startDelay;
					scaleTw5.duration = scaleDuration[4];
					scaleTw5.ignoreTimeScale = false;

					startDelay += scaleDuration[4];
					
					// Activated only after every tween is attached, so all of them start from this
					// frame.
					m_TodaySpriteObj.SetActive(true);
					
					ItemProfileEffect();
				}
				else
				{
					m_TodaySpriteObj.SetActive(true);
				}
			}
			else
			{
				m_StampSpriteObj.SetActive(true);
			}
		}
		
		/// <summary>
		/// The icon, enchant, stamp and today objects start hidden; SetShowStampUI later reveals
		/// the stamp or today sprite.
		/// </summary>
		private void FindGameObjects()
		{
			m_ProfileObj = transform.Find("Profile").gameObject;
			m_DayLabelObj = transform.Find("DayLabel").gameObject;
			m_StampSpriteObj = transform.Find("StampSprite").gameObject;
			m_TodaySpriteObj = transform.Find("TodaySprite").gameObject;
			
			m_IconSpriteObj = m_ProfileObj.transform.Find("IconSprite").gameObject;
			m_EnchantLabelObj = m_ProfileObj.transform.Find("EnchantLabel").gameObject;
			m_CountLabelObj = m_ProfileObj.transform.Find("CountLabel").gameObject;
			
			m_TodayDayLabelObj = m_TodaySpriteObj.transform.Find("DayLabel").gameObject;
			
			m_DayLabel = m_DayLabelObj.GetComponent<UILabel>();
			m_CountLabel = m_CountLabelObj.GetComponent<UILabel>();
			m_TodayDayLabel = m_TodayDayLabelObj.GetComponent<UILabel>();
			
			m_TodaySprite = m_TodaySpriteObj.GetComponent<UISprite>();
			
			m_ItemProfileSpriteObj = m_ProfileObj.transform.Find("ItemProfileSprite").gameObject;
			
			m_IconSpriteObj.SetActive(false);
			m_EnchantLabelObj.SetActive(false);
			m_StampSpriteObj.SetActive(false);
			m_TodaySpriteObj.SetActive(false);

		}
		
		/// <summary>
		/// The profile is turned off while its component is added and configured, then turned back
		/// on.
		/// </summary>
		private void InitScripts()
		{
			m_ProfileObj.SetActive(false);
			profileUI = m_ProfileObj.AddComponent<PopupCommonRewardItemProfileUI>();
        	profileUI.m_HeroItemData = m_HeroItemData;
        	profileUI.m_ProfileClickCallBack = OnItemClick;
        	profileUI.ShowItemType(false);
			m_ProfileObj.SetActive(true);
		}
		
		private void SetUIData()
		{
			// Shown one-based: m_Day 0 displays "1".
			m_DayLabel.text = (m_Day + 1).ToString();
			
			// Counts of one or less leave the count label as it is in the template.
			if(m_RewardData.RewardCount > 1)
			{
				m_CountLabel.text = StringUtil.GetCountString(MAX_ITEM_COUNT, m_RewardData.RewardCount);
			}
			
			// The today marker shows TotalLoginCount, not the cell's own day number.
			m_TodayDayLabel.text = m_TotalDay.ToString();
		}
		
		private void OnItemClick(HeroItemData itemData)
		{
			HeroItemProfilePopup popup = GL.Inst.PopupMgr.ShowPopup<HeroItemProfilePopup>();
			popup.m_TerritoryHeroData = null;
			popup.m_TerritoryHeroItemData = null;
			popup.m_HeroItemData = itemData;
		}
		
		private void ItemProfileEffect()
		{	
			StartCoroutine(ItemProfileEffectCoroutine());
		}
		
		/// <summary>
		/// Clones the item sprite with a black shadow child at 1.1x scale, then bounces it three
		/// times with smaller heights (sprite height + 5, then 40, then 15). Timeline: the first
		/// rise runs 0.5 to 0.65 s, a pause at the top lasts until 0.8 s, the bounces end at 1.25
		/// s, the fade starts at 4.25 s and the clone is destroyed at 5.25 s.
		/// </summary>
		private IEnumerator ItemProfileEffectCoroutine()
		{
			float startDelay = 0.5f;
			float stopDelay = 1.0f;
			
			GameObject profileObj = GameObject.Instantiate(m_ItemProfileSpriteObj) as GameObject;
			m_ItemProfileSprite = profileObj.GetComponent<UISprite>();
			
			// Starts just behind the today sprite, with the shadow one step further back;
			// ProfileBounceUp brings both to the front at the top of the first rise.
			m_ItemProfileSprite.depth = m_TodaySprite.depth - 1;
			profileObj.transform.parent = this.gameObject.transform;
			profileObj.transform.localScale = Vector3.one;
			profileObj.transform.localPosition = Vector3.zero;
			
			GameObject shadowObj = GameObject.Instantiate(m_ItemProfileSpriteObj) as GameObject;
			shadowObj.transform.parent = profileObj.transform;
			shadowObj.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
			shadowObj.transform.localPosition = Vector3.zero;
			
			m_ShadowSprite = shadowObj.GetComponent<UISprite>();
			m_ShadowSprite.depth = m_TodaySprite.depth - 2;
			m_ShadowSprite.color = new Color32(0, 0, 0, 255);
			
			//# Jump Up
			TweenPosition twPos = profileObj.AddComponent<TweenPosition>();
			twPos.from = Vector3.zero;
			twPos.to = new Vector3(0, m_ItemProfileSprite.height + 5.0f, 0);
			twPos.delay = startDelay;
			twPos.duration = 0.15f;
			startDelay += 0.15f;
			twPos.method = UITweener.Method.EaseOut;
			// ProfileBounceUp is called by name when the first rise finishes.
			twPos.eventReceiver = this.gameObject;
			twPos.callWhenFinished = "ProfileBounceUp";
			
			startDelay += 0.15f;
			//# Jump Down
			TweenPosition twPos2= profileObj.AddComponent<TweenPosition>();
			twPos2.from = new Vector3(0, m_ItemProfileSprite.height + 5.0f, 0);
			twPos2.to = Vector3.zero;
			twPos2.delay = startDelay;
			twPos2.duration = 0.15f;
			startDelay += 0.15f;
			twPos2.method = UITweener.Method.EaseIn;
			
			//# Jump Up
			TweenPosition tw2Pos = profileObj.AddComponent<TweenPosition>();
			tw2Pos.from = Vector3.zero;
			tw2Pos.to = new Vector3(0, 40, 0);
			tw2Pos.delay = startDelay;
			tw2Pos.duration = 0.1f;
			startDelay += 0.1f;
			tw2Pos.method = UITweener.Method.EaseOut;
			
			//# Jump Down
			TweenPosition tw2Pos2= profileObj.AddComponent<TweenPosition>();
			tw2Pos2.from = new Vector3(0, 40, 0);
			tw2Pos2.to = Vector3.zero;
			tw2Pos2.delay = startDelay;
			tw2Pos2.duration = 0.1f;
			startDelay += 0.1f;
			tw2Pos2.method = UITweener.Method.EaseIn;
			
			//# Jump Up
			TweenPosition tw3Pos = profileObj.AddComponent<TweenPosition>();
			tw3Pos.from = Vector3.zero;
			tw3Pos.to = new Vector3(0, 15, 0);
			tw3Pos.delay = startDelay;
			tw3Pos.duration = 0.05f;
			startDelay += 0.05f;
			tw3Pos.method = UITweener.Method.EaseOut;
			
			//# Jump Down
			TweenPosition tw3Pos2= profileObj.AddComponent<TweenPosition>();
			tw3Pos2.from = new Vector3(0, 15, 0);
			tw3Pos2.to = Vector3.zero;
			tw3Pos2.delay = startDelay;
			tw3Pos2.duration = 0.05f;
			startDelay += 0.05f;
			tw3Pos2.method = UITweener.Method.EaseIn;
			
			startDelay += 2.0f;
			TweenAlpha twAl = profileObj.AddComponent<TweenAlpha>();
			twAl.from = 1f;
			twAl.to = 0f;
			twAl.delay = startDelay + stopDelay;
			twAl.duration = 1.0f;
			startDelay += stopDelay + 1.0f;
			
			//# Wait For Finish Effect
			yield return new WaitForSeconds(startDelay);
			// Destroying the clone also removes the shadow, which is its child.
			GameObject.DestroyImmediate(profileObj);
		}
		
		/// <summary>
		/// Moves the bounced sprite above the today day label, keeping the shadow one step behind
		/// it; does nothing if no clone was created.
		/// </summary>
		void ProfileBounceUp()
		{
			if(m_ItemProfileSprite == null)
			{
				return;
			}
			
			m_ItemProfileSprite.depth = m_TodayDayLabel.depth + 3;
			m_ShadowSprite.depth = m_TodayDayLabel.depth + 2;
		}
	}
}
