/*
 * Runs the hero corps editing panel inside a corps popup. It lays out the commander and formation
 * slots using a per-formation offset table and the formation data, and lists heroes that are not
 * yet in the corps. Slot assignments are kept in the contents UI's CorpsHeroDict, which also
 * drives the buff and level summary. Start resolves the scene objects, sizes them to the screen,
 * builds the slots and sets the cooldown state, in that order. Later edits go through a
 * one-frame-delayed rebuild of the list, slot positions and slot heroes. Submitting passes through
 * local checks and confirm popups before the server request, whose result code closes the popup or
 * shows an error.
 */
using UnityEngine;
using System.Collections.Generic;

public class CorpsCreateHeroUI : MonoBehaviour
{
	/// <summary>
	/// Seconds between refreshes of the cooldown label by the SimpleTimer that SetUIData creates.
	/// </summary>
	private const float UPDATE_PROGRESS_INTERVAL = 0.5f;

	/// <summary>
	/// Ghost icon cloned into empty slots to show where the candidate hero would go; it pulses its
	/// main widget's alpha using time accumulated from RealTimeDeltaCalc.
	/// </summary>
	private class PreviewCorpsUI : MonoBehaviour
	{
		private const float PREVIEW_BUILDING_ALPHA_MIN = 0.5f;
		private const float PREVIEW_BUILDING_ALPHA_MAX = 0.9f;
		/// <summary>
		/// Length of one full fade-in and fade-out cycle in seconds, so the pulse repeats every 2
		/// seconds of accumulated time.
		/// </summary>
		private const float PREVIEW_BLINK_DURATION = 2f;

		/// <summary>
		/// Assigned right after AddComponent in SetPreviewItemUIData and read in Start; if it is
		/// still null there, SetUIData leaves the sprites untouched.
		/// </summary>
		public TerritoryHeroData m_TerritoryHeroData = null;

		private GameObject m_ArmMarkSpriteObj;
		private GameObject m_ProfileSpriteObj;

		private UIWidget m_MainWidget = null;
		private UISprite m_ArmMarkSprite = null;
		private UISprite m_ProfileSprite = null;

// internal datas
		private float m_PreviewDeltaTime;
		/// <summary>
		/// Source of per-frame time deltas; its StartCalc is called in Start before the first
		/// Update adds the deltas to m_PreviewDeltaTime.
		/// </summary>
		private RealTimeDeltaCalc	m_RealTimeDelta;

		// MonoBehaviour functions
		void Start()
		{
			m_PreviewDeltaTime = 0f;
			m_RealTimeDelta = new RealTimeDeltaCalc();
			m_RealTimeDelta.StartCalc();

			// FindGameObject must run first, because SetUIData writes to the sprites it resolves.
			FindGameObject();
			InitScripts();
			SetUIData();
		}

		void Update() 
		{
			m_PreviewDeltaTime += m_RealTimeDelta.UpdateRealTimeDelta();
			UpdatePreview();
		}

		// init functions
		private void FindGameObject()
		{
			// Both children must exist under these exact names, otherwise Find returns null and
			// the .gameObject access throws.
			m_ArmMarkSpriteObj 	= this.transform.Find("ArmMarkSprite").gameObject;
			m_ProfileSpriteObj 	= this.transform.Find("ProfileSprite").gameObject;

			m_ArmMarkSprite = m_ArmMarkSpriteObj.GetComponent<UISprite>();
			m_ProfileSprite = m_ProfileSpriteObj.GetComponent<UISprite>();

			// The alpha pulse is applied to this widget on the object itself rather than to the
			// two child sprites.
			m_MainWidget = this.transform.GetComponent<UIWidget>();
		}

		private void InitScripts()
		{
		}

		private void UpdatePreview()
		{
			// Division and % share precedence and apply left to right, so this is (time / 2) % 1,
			// which lies in [0, 1). For example, 3 s of accumulated time gives 1.5 % 1 = 0.5.
			float progress = m_PreviewDeltaTime / PREVIEW_BLINK_DURATION %1.0f;
			// sin(pi * progress) goes 0 -> 1 -> 0 over one cycle, so alpha rises from 0.5 to 0.9
			// and falls back. At progress 0.5 it is 0.5 + 0.4 * 1 = 0.9; at progress 0.25 it is
			// about 0.5 + 0.4 * 0.707 = 0.78.
			float alpha = PREVIEW_BUILDING_ALPHA_MIN + (PREVIEW_BUILDING_ALPHA_MAX - PREVIEW_BUILDING_ALPHA_MIN) * Mathf.Sin(Mathf.PI * progress);
			SetSpriteAlpha(m_MainWidget, alpha);
		}

		private void SetSpriteAlpha(UIWidget sprite, float alpha)
		{
			// Color is a struct, so it is copied, changed and written back; setting sprite.color.a
			// directly would not compile.
			Color color = sprite.color;
			color.a = alpha;
			sprite.color = color;
		}

		private void SetUIData()
		{
			if (m_TerritoryHeroData == null)
				return;
			
			this.gameObject.SetActive(true);

			string profileTexIndex = m_TerritoryHeroData.ProfileSpriteName;

			// The profile sprite name is also the key of its atlas, so the same string names both
			// the atlas and the sprite.
			UIAtlas atlas = GL.Inst.LoadResMgrHeroProfileAtlas(profileTexIndex);
			if (atlas == null)
			{
				// When the hero's own atlas cannot be loaded, the code falls back to a default
				// profile chosen by the hero's sex. Both the atlas and the sprite name switch to
				// that fallback key.
				profileTexIndex = (m_TerritoryHeroData.Sex == GLEnum.UnitSexType.Female) ? "F_female" : "F_male";
				atlas = GL.Inst.LoadResMgrHeroProfileAtlas(profileTexIndex);
			}

			m_ProfileSprite.atlas = atlas;
			m_ProfileSprite.spriteName = profileTexIndex;

			// Heroes with no arm section show no arm mark; every other section gets the sprite
			// name from SNConst and the mark is shown.
			if (m_TerritoryHeroData.SectionType == GLEnum.ArmSectionType.None)
			{
				m_ArmMarkSpriteObj.SetActive(false);
			}
			else
			{
				m_ArmMarkSprite.spriteName = SNConst.GetArmMarkSpriteName(m_TerritoryHeroData.SectionType);
				m_ArmMarkSpriteObj.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Multipliers that turn the unitless formation table into local positions; for example, table
	/// entry {2, -2} becomes (160, -150).
	/// </summary>
	private const float ICON_XGAP = 80;
	private const float ICON_YGAP = 75;
	/// <summary>
	/// Column and row spacing of the summary buff grid built in SetSummuryUIData.
	/// </summary>
	private const float BUFF_XGAP = 190;
	private const float BUFF_YGAP = 25;

	/// <summary>
	/// Has to be assigned before Start. It supplies the popup panel depth, the selected formation,
	/// the commander, the flag, the slot-to-hero map and any existing corps data.
	/// </summary>
	public CorpsCreatePopupContentsUI m_ContentsUI;

	private GameObject 	m_TipUIObj;
	private GameObject 	m_TipLabelObj;
	private GameObject 	m_TipBGSpriteObj;

	private GameObject 	m_FormationUIObj;
	private GameObject 	m_FormationContentsObj;
	/// <summary>
	/// Inactive template that SetPreviewItemUIData clones into each empty slot.
	/// </summary>
	private GameObject	m_PreviewCorpsUIObj;

	private GameObject 	m_HeroUIObj;
	private GameObject 	m_HeroBGSpriteObj;
	private GameObject 	m_HeroUIScrollViewObj;
	private GameObject	m_HeroUITableObj;
	private GameObject	m_HeroUIScrollBarUIObj;
	private GameObject	m_HeroUIDescLabelObj;
	private GameObject	m_DragRootObj;

	private GameObject 	m_SummaryUIObj;
	private GameObject 	m_SummaryBGSpriteObj;
	private GameObject 	m_SummaryContentsUIObj;
	private GameObject 	m_SummaryItemUISrcObj;

	private GameObject	m_CreateBtnObj;
	private GameObject	m_CreateBtnLabelObj;

	private GameObject	m_ChangeBtnObj;
	private GameObject	m_ChangeBtnLabelObj;
	private GameObject	m_ChangeSubLabelObj;

	private GameObject	m_HeroSortButtonObj;
	private GameObject	m_HeroSortButtonLabelObj;

	private GameObject	m_SubInfoUIObj;
	private GameObject 	m_HeroAvgLevelLabelObj;
	private GameObject 	m_HeroCountLevelLabelObj;

	// other ui script
	private UILabel		m_TipLabel;
	private UISprite 	m_TipBGSprite;
	private UISprite 	m_HeroBGSprite;
	private UIPanel		m_HeroUIScrollPanel;
	private UILabel		m_HeroUIDescLabel;
	private UITable		m_HeroUITable;
	private UIPanel		m_DragRootPanel;
	private UISprite 	m_SummaryBGSprite;

	private UILabel		m_CreateBtnLabel;
	private UILabel		m_ChangeBtnLabel;
	private UILabel		m_ChangeSubLabel;

	/// <summary>
	/// Inactive hero item template loaded in InitScripts and cloned for slot occupants and hero
	/// list entries.
	/// </summary>
	private GameObject m_ItemSrcObj;

	private UILabel		m_HeroSortButtonLabel;

	private UILabel		m_HeroAvgLevelLabel;
	private UILabel		m_HeroCountLevelLabel;

	// container script
	private UIHeroCorpsContainer	m_HeroContainer;

	/// <summary>
	/// Per formation, 10 rows of (x, y) multipliers. Row 0 is the commander, and rows 1 to 9 map to
	/// slot IDs 0 to 8, so the row count fixes the number of slots.
	/// </summary>
	private Dictionary<GLEnum.HeroFormation, float[,]> m_FomationPos;

	/// <summary>
	/// Slot UIs keyed by slot ID, with -1 for the commander slot and 0 upward for formation
	/// positions.
	/// </summary>
	private Dictionary<int, PopupCommonCorpsSlotUI> m_CorpsSlotDict = null;

	/// <summary>
	/// Hired ID of the hero last passed to SetPreviewItemUIData; PreviewSelectDataCallBack stores
	/// it under the slot the user picks.
	/// </summary>
	private long m_previewHeroHirdID;

// 쿨타임 Timer
	private SimpleTimer m_Timer;

	// internal data
	private bool m_IsCorpsHerosArmUnit;

	void Start()
	{
		m_FomationPos = new Dictionary<GLEnum.HeroFormation, float[,]>
		{
//				코맨더       1       2       3       4      5     6    7      8     9     10 
			{GLEnum.HeroFormation.NoFormation, new float[,]{{0.3f, 0}, {2, 2}, {2, -2}, {1.4f, 0}, {0, 2}, {0, -2}, {-0.9f, 0}, {-2, 2}, {-2, 0}, {-2, -2}}},
			{GLEnum.HeroFormation.Wedge,       new float[,]{{0, 0},   {2, 0}, {1, 0.6f},{1, -0.6f}, {-0.7f, 1.2f}, {-1, 0},  {-0.7f, -1.2f},  {-2, 2}, {-2, 0}, {-2, -2}}},
			{GLEnum.HeroFormation.Lure,        new float[,]{{0, 0},   {2, 2}, {2, -2}, {0.8f, 2}, {0.8f, -2}, {-0.4f, 2}, {-0.4f, -2}, {-1.5f, 1.2f},  {-1.5f, -1.2f},  {-2, 0}}},      
			{GLEnum.HeroFormation.Cross,       new float[,]{{0, 0},   {2, 0}, {1, 1.2f},{1, 0}, {1, -1.2f}, {0, 2},  {0, -2}, {-1, 0}, {-2, 0.6f},  {-2, -0.6f}}},
			{GLEnum.HeroFormation.Wing,        new float[,]{{0.5f, 0}, {2, 2}, {1, 2},  {1.3f, 1}, {0.3f, 1}, {-0.5f, 0}, {-0.3f, -1}, {-1.3f, -1}, {-1, -2}, {-2, -2}}},
			{GLEnum.HeroFormation.Mallet,      new float[,]{{0.5f, 0}, {2.5f, 0},{1.5f, 1.2f},{1.5f, -1.2f}, {1.5f, 0},  {0.5f, 2}, {0.5f, -2}, {-0.5f, 0},   {-1.5f, 0},   {-2.5f, 0}}},  
			{GLEnum.HeroFormation.Sniper,      new float[,]{{0.5f, 0}, {2, 2},  {2, -2}, {1.2f, 1}, {1.2f, -1}, {-0.5f, 0}, {-1.2f, 1}, {-1.2f, -1}, {-2, 2}, {-2, -2}}},
			{GLEnum.HeroFormation.Quick,       new float[,]{{1, 0},  {2, 0}, {1.5f, 2}, {1.5f, -2}, {-0.5f, 2},{0, 0}, {-0.5f, -2}, {-2.5f, 2}, {-2, 0}, {-2.5f, -2}}},     
			{GLEnum.HeroFormation.Guard,       new float[,]{{0.5f, 0}, {2, 0},  {1, 1},  {1, -1},  {0, 2},     {0, -2},{-0.5f, 0},  {-1, 1},  {-1, -1},  {-2, 0}}},
			{GLEnum.HeroFormation.Delivery,    new float[,]{{0.5f, 0}, {2.5f, 0},{2.5f, 2},{2.5f, -2}, {1.5f, 0},{-0.5f, 0},{-1.5f, 0},   {-2.5f, 0}, {-2.5f, 2}, {-2.5f, -2}}},
		};

		// Must exist before SetUIData, because SetCorpsFormationUI adds every slot to it.
		m_CorpsSlotDict = new Dictionary<int, PopupCommonCorpsSlotUI>();
		m_IsCorpsHerosArmUnit = false;

		// Order matters. FindGameObjects resolves the references that DoStretch, InitScripts and
		// both Set methods use. Start fills no hero items itself; those come from the delayed
		// rebuild or the sort callback.
		FindGameObjects();
		DoStretch();
		InitScripts();
		SetInitUIData();
		SetUIData();
	}

	/// <summary>
	/// Public entry point; defers the full rebuild by one frame through UpdateUICorutine.
	/// </summary>
	public void UpdateUIData()
	{
		UpdateUICorutine();
	}

	/// <summary>
	/// Installs a blinking preview of heroData in every slot that currently has no item, including
	/// the commander slot when it is empty. Earlier previews are not removed here;
	/// ChangedHeroCorpsDataCallBack and ResetSlotPostion clear them.
	/// </summary>
	public void SetPreviewItemUIData(TerritoryHeroData heroData)
	{
		m_previewHeroHirdID = heroData.HiredID;

		PopupCommonCorpsSlotUI popupSlotUI = null;
		GameObject  previewItem = null;
		PreviewCorpsUI previewUI = null;

		foreach(int slotID in m_CorpsSlotDict.Keys)
		{
			popupSlotUI = m_CorpsSlotDict[slotID];

			if (popupSlotUI.GetItem() == null)
			{
				// The template is inactive, so the clone starts inactive. PreviewCorpsUI.Start,
				// which reads m_TerritoryHeroData, runs only once the clone is activated, so
				// setting the data right after AddComponent is early enough.
				previewItem = Instantiate(m_PreviewCorpsUIObj);
				previewUI = previewItem.AddComponent<PreviewCorpsUI>();
				previewUI.m_TerritoryHeroData = heroData;
				popupSlotUI.InstallPreviewItem(previewItem);
			}
		}
	}

	private void FindGameObjects()
	{
		// Every path below must exist in the prefab; a missing child makes Find return null and
		// the .gameObject access throw.
		m_TipUIObj = base.transform.Find("TipUI").gameObject;
		m_TipLabelObj = m_TipUIObj.transform.Find("LabelOffset/TipLabel").gameObject;
		m_TipBGSpriteObj = m_TipUIObj.transform.Find("BGSprite").gameObject;

		m_FormationUIObj = base.transform.Find("FormationUI").gameObject;
		m_FormationContentsObj = m_FormationUIObj.transform.Find("Contents").gameObject;
		m_PreviewCorpsUIObj = m_FormationUIObj.transform.Find("PreviewCorpsUI").gameObject;

		m_HeroUIObj = base.transform.Find("HeroUI").gameObject;
		m_HeroBGSpriteObj = m_HeroUIObj.transform.Find("BGSprite").gameObject;
		m_HeroUIScrollBarUIObj = m_HeroUIObj.transform.Find("ScrollBarUI").gameObject;
		m_HeroUIScrollViewObj = m_HeroUIObj.transform.Find("ScrollView").gameObject;
		m_HeroUITableObj = m_HeroUIScrollViewObj.transform.Find("Table").gameObject;
		m_HeroUIDescLabelObj = m_HeroUIScrollViewObj.transform.Find("DescLabel").gameObject;
		m_DragRootObj = base.transform.Find("DragUIRoot").gameObject;

		m_SummaryUIObj = base.transform.Find("SummaryUI").gameObject;
		m_SummaryBGSpriteObj = m_SummaryUIObj.transform.Find("BGSprite").gameObject;
		m_SummaryContentsUIObj = m_SummaryUIObj.transform.Find("Contents").gameObject;
		m_SummaryItemUISrcObj = m_SummaryUIObj.transform.Find("ItemUI").gameObject;

		m_CreateBtnObj = m_SummaryUIObj.transform.Find("CreateBtn").gameObject;
		m_CreateBtnLabelObj = m_CreateBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;

		m_ChangeBtnObj = m_SummaryUIObj.transform.Find("ChangeBtn").gameObject;
		m_ChangeBtnLabelObj = m_ChangeBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		m_ChangeSubLabelObj = m_ChangeBtnObj.transform.Find("LabelOffset/SubLabel").gameObject;

		m_HeroSortButtonObj			= base.transform.Find("SortButton").gameObject;
		m_HeroSortButtonLabelObj	= m_HeroSortButtonObj.transform.Find("LabelOffset/BtnLabel").gameObject;

		m_SubInfoUIObj = base.transform.Find("SubInfoUI").gameObject;
		m_HeroAvgLevelLabelObj = m_SubInfoUIObj.transform.Find("HeroAvgLevelLabel").gameObject;
		m_HeroCountLevelLabelObj = m_SubInfoUIObj.transform.Find("HeroCountLabel").gameObject;

		m_TipLabel = m_TipLabelObj.GetComponent<UILabel>();
		m_TipBGSprite = m_TipBGSpriteObj.GetComponent<UISprite>();
		m_HeroBGSprite = m_HeroBGSpriteObj.GetComponent<UISprite>();
		m_HeroUIScrollPanel = m_HeroUIScrollViewObj.GetComponent<UIPanel>();
		m_HeroUIDescLabel = m_HeroUIDescLabelObj.GetComponent<UILabel>();
		m_HeroUITable = m_HeroUITableObj.GetComponent<UITable>();

		m_DragRootPanel = m_DragRootObj.GetComponent<UIPanel>();
		// The drag root is drawn 20 depth levels above the popup, so dragged items appear over the
		// hero scroll view at +1.
		m_DragRootPanel.depth = m_ContentsUI.m_PopupPanel.depth + 20;
		m_DragRootPanel.alpha = 1.0f;

		m_SummaryBGSprite = m_SummaryBGSpriteObj.GetComponent<UISprite>();
		m_CreateBtnLabel = m_CreateBtnLabelObj.GetComponent<UILabel>();
		m_ChangeBtnLabel = m_ChangeBtnLabelObj.GetComponent<UILabel>();
		m_ChangeSubLabel = m_ChangeSubLabelObj.GetComponent<UILabel>();

		m_HeroSortButtonLabel 	= m_HeroSortButtonLabelObj.GetComponent<UILabel>();

		m_HeroAvgLevelLabel = m_HeroAvgLevelLabelObj.GetComponent<UILabel>();
		m_HeroCountLevelLabel = m_HeroCountLevelLabelObj.GetComponent<UILabel>();

		m_HeroUIScrollPanel.depth = m_ContentsUI.m_PopupPanel.depth + 1;

		// The templates are hidden so only their clones show; the empty-list label is shown later
		// by SetHeroListDataUI or HeroContainerCallBack.
		m_HeroUIDescLabelObj.SetActive(false);
		m_PreviewCorpsUIObj.SetActive(false);
		m_SummaryItemUISrcObj.SetActive(false);
	}

	/// <summary>
	/// Widths and x positions are the UI camera's screen width minus fixed margins. At width 1280
	/// the tip label is 470, the tip and hero backgrounds are 695, and the summary background is
	/// 905. The scroll clip is 645 wide and centred at 322.5, the scroll bar sits at x 670, the
	/// create and change buttons at x 1190, and the sort button at x 1180.
	/// </summary>
	private void DoStretch()
	{
		float width = GL.Inst.UICameraScreenSize.x;
		Vector3 pos = Vector3.zero;

		GL.Inst.StretchUIWidget(m_TipLabel, width - 810f);
		GL.Inst.StretchUIWidget(m_TipBGSprite, width - 585f);

		GL.Inst.StretchUIWidget(m_HeroBGSprite, width - 585f);

		GL.Inst.StretchUIWidget(m_SummaryBGSprite, width - 375);

		Vector4 clipRegion = m_HeroUIScrollPanel.baseClipRegion;
		// Setting the clip centre to half its width keeps the clip's left edge at local x 0 while
		// its right edge follows the screen width.
		clipRegion.z = width - 635;
		clipRegion.x = clipRegion.z / 2;
		m_HeroUIScrollPanel.baseClipRegion = clipRegion;

		pos = m_HeroUIScrollBarUIObj.transform.localPosition;
		pos.x = width - 610;
		m_HeroUIScrollBarUIObj.transform.localPosition = pos;

		pos = m_CreateBtnObj.transform.localPosition;
		pos.x = width - 90;
		m_CreateBtnObj.transform.localPosition = pos;
		// The change button shares the create button's position, because SetUIData shows only one
		// of them at a time.
		m_ChangeBtnObj.transform.localPosition = pos;

		pos = m_HeroSortButtonObj.transform.localPosition;
		pos.x = width - 100;
		m_HeroSortButtonObj.transform.localPosition = pos;
	}
	
	private void InitScripts()
	{
		// The hero table orders items with TableCustomSort instead of by name.
		m_HeroUITable.sorting = UITable.Sorting.Custom;
		m_HeroUITable.onCustomSort = TableCustomSort;

		// Handlers are given by name as strings and must match the private methods further down.
		GL.Inst.InstallButtonEvent(m_HeroSortButtonObj, this, "OnSortButtonClick");
		GL.Inst.InstallButtonEvent(m_CreateBtnObj, this, "OnCreateBtnClick");
		GL.Inst.InstallButtonEvent(m_ChangeBtnObj, this, "OnChangeBtnClick");

		// The container sits on the scroll view and reparents items into the table; its
		// item-change reports go to HeroContainerCallBack.
		m_HeroContainer 						= m_HeroUIScrollViewObj.AddComponent<UIHeroCorpsContainer>();
		m_HeroContainer.IsDummy 				= true;
		m_HeroContainer.reparentTarget			= m_HeroUITableObj.transform;
		m_HeroContainer.ContainerItemChangeCallBack = HeroContainerCallBack;

		// 아이템 소스 배치
		m_ItemSrcObj = GL.Inst.LoadCommonCorpsHeroUI(m_HeroUIObj);
		m_ItemSrcObj.SetActive(false);
		m_ItemSrcObj.transform.localPosition = Vector3.zero;
		m_ItemSrcObj.transform.localRotation = new Quaternion();

		// Uses the same 635 margin as the clip width, with 83 units per item. At width 1280, (1280
		// - 635) / 83 = 7.77 truncates to 7 columns.
		m_HeroUITable.columns = (int)((GL.Inst.UICameraScreenSize.x - 635) / 83.0f);
	}

	private void SetInitUIData()
	{
		m_TipLabel.text = GL.Inst.LocalStringMgr.GetPopupTipString(GLEnum.PopupType.CorpsCreatePopup, 0);

		// A new corps gets the SetCorps label and an existing one gets EditCorps; the create
		// button is reused for both.
		m_CreateBtnLabel.text = (m_ContentsUI.m_HeroCorpsData == null) ? GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.SetCorps) : GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.EditCorps);
		m_ChangeBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.EditCorps);
		m_HeroSortButtonLabel.text =  GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.SortHero);
		m_HeroUIDescLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.HeroCorpsNoHero);
	}

	private void SetUIData()
	{
		SetCorpsFormationUI();

		bool isCoolTime = false;

		if ( m_ContentsUI.m_HeroCorpsData != null)
		{
			// Remaining time until CreatedTime plus the assign interval. A non-negative span means
			// the cooldown is still running.
			System.TimeSpan t = GL.Inst.TimeMgr.GetRemainTime(GL.Inst.TimeMgr.GetCompleteTime(m_ContentsUI.m_HeroCorpsData.CreatedTime, DM.Inst.ManageData.HeroCorpsAssignInterval));
			if (t.TotalSeconds >= 0)
			{
				isCoolTime = true;
				// Only one timer is created; further calls reuse it and refresh the label
				// immediately, so it is not blank until the first tick.
				if (m_Timer == null)
				{
					m_Timer = base.gameObject.AddComponent<SimpleTimer>();
					m_Timer.m_Interval = UPDATE_PROGRESS_INTERVAL;
					m_Timer.m_IgnoreTimeScale = false;
					m_Timer.m_CallBack = UpdateCorpsCoolTimeUI;
				}
				
				UpdateCorpsCoolTimeUI();
			}
			else
			{
				// The destroyed timer is not set to null, but Unity's overloaded == treats
				// destroyed components as null, so later null checks still work.
				if (m_Timer != null)
				{
					GameObject.Destroy(m_Timer);
				}
			}
		}

		// Exactly one button is visible: create when there is no corps or no cooldown, change
		// while the cooldown runs.
		m_CreateBtnObj.SetActive(!isCoolTime);
		m_ChangeBtnObj.SetActive(isCoolTime);
	}

	/// <summary>
	/// Timer callback. It rewrites the remaining-time label, and once the cooldown has passed it
	/// stops the timer and swaps back to the create button.
	/// </summary>
	private void UpdateCorpsCoolTimeUI()
	{
		if (m_ContentsUI.m_HeroCorpsData != null)
		{
			System.TimeSpan t = GL.Inst.TimeMgr.GetRemainTime(GL.Inst.TimeMgr.GetCompleteTime(m_ContentsUI.m_HeroCorpsData.CreatedTime, DM.Inst.ManageData.HeroCorpsAssignInterval));
			if (t.TotalSeconds >= 0)
			{
				m_ChangeSubLabel.text = StringUtil.GetBuildTimeString(t);
			}
			else
			{
				if (m_Timer != null)
				{
					GameObject.Destroy(m_Timer);
				}

				m_CreateBtnObj.SetActive(true);
				m_ChangeBtnObj.SetActive(false);
			}
		}
		else
		{
			m_CreateBtnObj.SetActive(true);
			m_ChangeBtnObj.SetActive(false);
		}
	}

	private void SetCorpsFormationUI()
	{
		// Clears any earlier slot objects under the contents root before building new ones.
		// Entries are added to m_CorpsSlotDict with Add, and this method runs from Start only.
		GL.Inst.DestroyChildren(m_FormationContentsObj.transform);

		GameObject slotUIObj = null; 
		PopupCommonCorpsSlotUI slotUI = null;
		// Both lookups need the selected formation to exist; the dictionary indexer throws
		// KeyNotFoundException otherwise.
		float[,] formationPos = m_FomationPos[m_ContentsUI.SelectFormation];
		FormationData formationData = DM.Inst.GetFormationData(m_ContentsUI.SelectFormation);
		Dictionary<int, FormationData.PositionData> positionDataDict = formationData.PositionDataDict;

		// The commander slot is configured while inactive and activated afterwards, so its
		// components' activation callbacks see SlotID -1 and the commander flag already set. It
		// gets no change or select callbacks.
		GameObject newObj = GL.Inst.LoadCommonCorpsSlotUI(m_FormationContentsObj);
		newObj.SetActive(false);
		newObj.name = string.Format("Commander");
		newObj.transform.localPosition = new Vector2(ICON_XGAP * formationPos[0, 0], ICON_YGAP * formationPos[0, 1]);
		slotUI = newObj.AddComponent<PopupCommonCorpsSlotUI>();
		slotUI.SlotID = -1;
		slotUI.IsCommanderSlot = true;
		newObj.SetActive(true);

		m_CorpsSlotDict.Add(-1, slotUI);

		// Table row i becomes slot ID i - 1. For Wedge, row 4 {-0.7, 1.2} becomes slot 3 at (-56,
		// 90). positionDataDict must hold keys 0 to 8 to match.
		for (int i = 1; i < formationPos.GetLength(0); ++i)
		{
			slotUIObj = GL.Inst.LoadCommonCorpsSlotUI(m_FormationContentsObj);

			slotUIObj.name = string.Format("Slot{0}", i.ToString());
			slotUIObj.transform.localPosition = new Vector2(ICON_XGAP * formationPos[i, 0], ICON_YGAP * formationPos[i, 1]);
			slotUIObj.SetActive(false);

			slotUI = slotUIObj.AddComponent<PopupCommonCorpsSlotUI>();

			FormationData.PositionData posData = positionDataDict[i-1];
			slotUI.SlotID = i-1;
			slotUI.ArmSectionType = posData.ArmSection;
			slotUI.HeroLikePosition = posData.PostionType;
			// Occupant changes trigger summary and dictionary sync, and selecting a preview
			// commits the previewed hero to this slot.
			slotUI.ItemSlotDataChangeCallBack = ChangedHeroCorpsDataCallBack;
			slotUI.ItemSlotSelectCallBack = PreviewSelectDataCallBack;

			slotUIObj.SetActive(true);

			m_CorpsSlotDict.Add(i-1, slotUI);
		}
	}

	private void PreviewSelectDataCallBack(PopupCommonCorpsSlotUI slotUI)
	{
		// Dictionary.Add throws if this slot ID already has an entry; previews are only installed
		// in slots whose GetItem was null. The full rebuild then runs a frame later.
		m_ContentsUI.CorpsHeroDict.Add(slotUI.SlotID, m_previewHeroHirdID);
		UpdateUICorutine();
	}

	/// <summary>
	/// Called when a slot's occupant changes. It clears every preview first, then brings
	/// CorpsHeroDict in line with what the slot now holds.
	/// </summary>
	private void ChangedHeroCorpsDataCallBack(PopupCommonCorpsSlotUI slotUI)
	{
		PopupCommonCorpsSlotUI popupSlotUI = null;

		foreach(int slotID in m_CorpsSlotDict.Keys)
		{
			popupSlotUI = m_CorpsSlotDict[slotID];
			popupSlotUI.DestoryPreviewItem();
		}

		PopupCommonCorpsHeroUI corpsHeroUI = slotUI.GetItem();
		if (corpsHeroUI == null)
		{
			// Remove on a key that is not present simply returns false, so emptying an
			// already-empty slot is harmless.
			m_ContentsUI.CorpsHeroDict.Remove(slotUI.SlotID);
		}
		else
		{
			// The old entry is removed before Add, because Add would throw on an existing key when
			// one hero replaces another.
			if (m_ContentsUI.CorpsHeroDict.ContainsKey(slotUI.SlotID))
				m_ContentsUI.CorpsHeroDict.Remove(slotUI.SlotID);

			m_ContentsUI.CorpsHeroDict.Add(slotUI.SlotID, corpsHeroUI.m_TerritoryHeroData.HiredID);
		}

		// Only the summary is refreshed here; the hero list and slot layout are not rebuilt.
		SetSummuryUIData();
	}

	/// <summary>
	/// Rebuilds the buff summary, the average level and the hero count. The commander counts toward
	/// both the level and the count even though it has no CorpsHeroDict entry.
	/// </summary>
	private void SetSummuryUIData()
	{
		PopupCommonCorpsSlotUI slotUI = null;
		List<TerritoryHeroData> heroDataList = new List<TerritoryHeroData>();
		TerritoryHeroData heroData = null;
		m_IsCorpsHerosArmUnit = false;
		int heroCount = 0;
		int totalLevel = 0;

		if (m_ContentsUI.CommanderHeroData != null)
		{
			heroCount += 1;
			totalLevel += m_ContentsUI.CommanderHeroData.Level;
		}

		foreach(int slotID in m_ContentsUI.CorpsHeroDict.Keys)
		{
			// IDs that no longer resolve to a hero are skipped and count toward nothing.
			heroData = m_ContentsUI.m_TerritoryData.GetHeroData(m_ContentsUI.CorpsHeroDict[slotID]);

			if (heroData != null)
			{
				heroDataList.Add(heroData);
				heroCount += 1;
				totalLevel += heroData.Level;

				// Becomes true once any corps hero has corps units and stays true for this pass;
				// OnCreateBtnClick uses it to ask for confirmation.
				if (m_IsCorpsHerosArmUnit == false)
					m_IsCorpsHerosArmUnit = heroData.GetCorpsUnitCount() > 0;
			}
		}

		Dictionary<GLEnum.ArmSectionType, float> sectionBuffValue = new Dictionary<GLEnum.ArmSectionType, float>();
		// Walks integer values from Infantry up to 6 and gives each defined enum value a zero
		// total. The later Transport lookup is guarded with ContainsKey for a type outside that
		// range.
		for (GLEnum.ArmSectionType sType = GLEnum.ArmSectionType.Infantry; (int)sType < 7;++sType)
		{
			if (System.Enum.IsDefined(typeof(GLEnum.ArmSectionType), (int) sType) == false)
				continue;
			
			sectionBuffValue.Add(sType, 0);
		}

		foreach(int slotID in m_CorpsSlotDict.Keys)
		{
			slotUI = m_CorpsSlotDict[slotID];
			// Each slot evaluates its fit against the commander and the current hero list before
			// its section buff is read.
			slotUI.CheckHeroGoodness(m_ContentsUI.CommanderHeroData, heroDataList);

			KeyValuePair<GLEnum.ArmSectionType, float> buffData = slotUI.GetSectionBuff();
			// Buffs whose section has no zero entry, such as a type outside the walked range, are
			// dropped rather than added.
			if (sectionBuffValue.ContainsKey(buffData.Key))
			{
				float val = sectionBuffValue[buffData.Key];
				val += buffData.Value;
				sectionBuffValue[buffData.Key] = val;
			}
		}

		GL.Inst.DestroyChildren(m_SummaryContentsUIObj.transform);

		GameObject summmaryItemObj = null;
		Vector3 pos = Vector3.zero;
		UISprite armSprite = null;
		UILabel nameLabel = null;

		int buffIndex = 0;
		// Items fill a 3-column grid row by row; item n goes to column n % 3 and row n / 3, so
		// buffIndex 4 lands at (190, -25).
		int maxBuffCol = 3;

		Vector3 summaryPos = m_SummaryContentsUIObj.transform.localPosition;
		// Reset to -50 on every rebuild, because the Transport branch may have moved the contents
		// to -40 on an earlier pass.
		summaryPos.y = -50;
		m_SummaryContentsUIObj.transform.localPosition = summaryPos;

		for (GLEnum.ArmSectionType sType = GLEnum.ArmSectionType.Infantry; (int)sType < 7;++sType)
		{
			if (System.Enum.IsDefined(typeof(GLEnum.ArmSectionType), (int) sType) == false)
				continue;
			
			// Sections whose buffs sum to zero or less get no summary row.
			if (sectionBuffValue[sType] > 0)
			{
				GLEnum.MessageStringType msgEnum = GLEnum.MessageStringType.None;

				switch(sType)
				{
					case GLEnum.ArmSectionType.Infantry:
						msgEnum = GLEnum.MessageStringType.InfantryCorpsAtkBuff;
						break;
					case GLEnum.ArmSectionType.Cavalry:
						msgEnum = GLEnum.MessageStringType.CavalryCorpsAtkBuff;
						break;
					case GLEnum.ArmSectionType.Archery:
						msgEnum = GLEnum.MessageStringType.ArcheryCorpsAtkBuff;
						break;
					case GLEnum.ArmSectionType.Wizardry:
						msgEnum = GLEnum.MessageStringType.WizardryCorpsAtkBuff;
						break;
					case GLEnum.ArmSectionType.SiegeUnit:
						msgEnum = GLEnum.MessageStringType.SiegeUnitCorpsAtkBuff;
						break;
					case GLEnum.ArmSectionType.SpecialForces:
						msgEnum = GLEnum.MessageStringType.SpecialForcesCorpsAtkBuff;
						break;
					// Any other defined type, including Transport if it falls in the walked range,
					// is skipped here; Transport is handled after the loop.
					default:
						continue;
				}

				summmaryItemObj = Instantiate(m_SummaryItemUISrcObj);
				summmaryItemObj.transform.parent = m_SummaryContentsUIObj.transform;
				pos = Vector3.zero;
				pos.x += BUFF_XGAP * (buffIndex % maxBuffCol);
				pos.y -= BUFF_YGAP * (buffIndex / maxBuffCol);
				summmaryItemObj.transform.localPosition = pos;

				armSprite = summmaryItemObj.transform.Find("ArmSprite").GetComponent<UISprite>();
				nameLabel = summmaryItemObj.transform.Find("NameLabel").GetComponent<UILabel>();

				armSprite.spriteName = SNConst.GetArmMarkSpriteName(sType);
				nameLabel.text = GL.Inst.LocalStringMgr.GetMessageString(msgEnum, StringUtil.GetPercentString(sectionBuffValue[sType], 0));

				summmaryItemObj.SetActive(true);

				++buffIndex;
			}
		}

		GLEnum.ArmSectionType armType = GLEnum.ArmSectionType.Transport;
		if (sectionBuffValue.ContainsKey(armType) && sectionBuffValue[armType] > 0)
		{
			// Six or more rows already fill two full grid lines, so the Transport entry starts a
			// third line and the block is raised by 10 to make room.
			if (buffIndex >= 2 * maxBuffCol)
			{
				summaryPos.y = -40;
				m_SummaryContentsUIObj.transform.localPosition = summaryPos;
			}

			summmaryItemObj = Instantiate(m_SummaryItemUISrcObj);
			summmaryItemObj.transform.parent = m_SummaryContentsUIObj.transform;
			pos = Vector3.zero;
			pos.x += BUFF_XGAP * (buffIndex % maxBuffCol);
			pos.y -= BUFF_YGAP * (buffIndex / maxBuffCol);
			summmaryItemObj.transform.localPosition = pos;

			armSprite = summmaryItemObj.transform.Find("ArmSprite").GetComponent<UISprite>();
			nameLabel = summmaryItemObj.transform.Find("NameLabel").GetComponent<UILabel>();

			armSprite.spriteName = SNConst.GetArmMarkSpriteName(armType);
			nameLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.TransperCorpsConvoyBuff, StringUtil.GetPercentString(sectionBuffValue[armType], 0));

			summmaryItemObj.SetActive(true);

			++buffIndex;
		}

		// Integer division truncates: levels 10 and 11 give 21 / 2 = 10. The zero check avoids
		// dividing by zero when there is no commander and no hero.
		int avgLevel = (heroCount == 0) ? 0 : totalLevel / heroCount;
		m_HeroAvgLevelLabel.text = GL.Inst.LocalStringMgr.GetTitleValueString(GLEnum.ButtonStringType.CorpsAvgLevel, avgLevel.ToString());
		m_HeroCountLevelLabel.text = GL.Inst.LocalStringMgr.GetTitleValueString(GLEnum.ButtonStringType.CorpsHeroCount, heroCount.ToString());
	}

	/// <summary>
	/// Moves the existing slot objects to the current formation's positions instead of recreating
	/// them. It expects slots -1 and 0 to 8 to exist, because a failed TryGetValue leaves slotUI
	/// null.
	/// </summary>
	private void ResetSlotPostion()
	{
		PopupCommonCorpsSlotUI slotUI = null;
		float[,] formationPos = m_FomationPos[m_ContentsUI.SelectFormation];
		FormationData formationData = DM.Inst.GetFormationData(m_ContentsUI.SelectFormation);
		Dictionary<int, FormationData.PositionData> positionDataDict = formationData.PositionDataDict;

		m_CorpsSlotDict.TryGetValue(-1, out slotUI);
		slotUI.gameObject.transform.localPosition = new Vector2(ICON_XGAP * formationPos[0, 0], ICON_YGAP * formationPos[0, 1]);

		for (int i = 1; i < formationPos.GetLength(0); ++i)
		{
			m_CorpsSlotDict.TryGetValue(i-1, out slotUI);
			slotUI.gameObject.transform.localPosition = new Vector2(ICON_XGAP * formationPos[i, 0], ICON_YGAP * formationPos[i, 1]);
			// Non-commander slots also take the formation's arm section and preferred position,
			// lose any preview, and redraw.
			slotUI.ArmSectionType = positionDataDict[i-1].ArmSection;
			slotUI.HeroLikePosition = positionDataDict[i-1].PostionType;
			slotUI.DestoryPreviewItem();
			slotUI.UpdateUI();
		}
	}

	private void SetCorpHeroUIData()
	{
		PopupCommonCorpsHeroUI corpsHeroUI = null;

		// Every current occupant is destroyed and each slot is refreshed with true before new
		// items are added, so nothing from an earlier pass is left behind.
		foreach(PopupCommonCorpsSlotUI popupSlotUI in m_CorpsSlotDict.Values)
		{
			corpsHeroUI = popupSlotUI.GetItem();
			if (corpsHeroUI != null)
			{
				NGUITools.Destroy(corpsHeroUI.gameObject);
			}

			popupSlotUI.UpdateUI(true);
		}

		PopupCommonCorpsSlotUI slotUI = null;
		GameObject  newItem = null;
		PopupCommonCorpsHeroUI itemUI = null;

		// commander
		m_CorpsSlotDict.TryGetValue(-1, out slotUI);

		// The commander item is always created from CommanderHeroData and marked as commander and
		// slotted.
		newItem = NGUITools.AddChild(slotUI.gameObject, m_ItemSrcObj);
		itemUI = newItem.AddComponent<PopupCommonCorpsHeroUI>();
		itemUI.m_TerritoryHeroData = m_ContentsUI.CommanderHeroData;
		itemUI.m_IsCommander = true;
		itemUI.m_IsSetSlot = true;
		itemUI.m_ItemClickCallBack = itemUI.OnItemProfileClick;
		itemUI.m_CorpsCreateHeroUI = this;
		newItem.SetActive(true);

		slotUI.UpdateUI();

		TerritoryHeroData heroData = null;

		// corps
		foreach (int slotID in m_ContentsUI.CorpsHeroDict.Keys)
		{
			// Entries whose slot or hero cannot be resolved are skipped silently.
			heroData = DM.Inst.UserInfoData.CurrTerritoryData.GetHeroData(m_ContentsUI.CorpsHeroDict[slotID]);
			m_CorpsSlotDict.TryGetValue(slotID, out slotUI);

			if (slotUI != null && heroData != null)
			{
				newItem = NGUITools.AddChild(slotUI.gameObject, m_ItemSrcObj);
				itemUI = newItem.AddComponent<PopupCommonCorpsHeroUI>();
				itemUI.m_TerritoryHeroData = heroData;
				itemUI.m_IsCommander = false;
				itemUI.m_IsSetSlot = true;
				itemUI.m_ItemClickCallBack = itemUI.OnItemProfileClick;
				itemUI.m_CorpsCreateHeroUI = this;
				newItem.SetActive(true);

				slotUI.UpdateUI();
			}
		}

		// Runs last, so the summary reflects the items just placed.
		SetSummuryUIData();
	}

	/// <summary>
	/// Rebuilds the list of heroes available for the corps, skipping anyone already assigned, then
	/// shows either the scroll bar or the no-hero label.
	/// </summary>
	private void SetHeroListDataUI()
	{
		NGUITools.DestroyChildren(m_HeroUITableObj.transform);

		List<TerritoryHeroData> heroDataList = DM.Inst.UserInfoData.CurrTerritoryData.GetTerritoryCorpsHeroDataList(m_ContentsUI.m_HeroCorpsData, false);

		GameObject newItem = null;
		PopupCommonCorpsHeroUI  itemUI = null;
		int heroCount = 0;

		foreach (TerritoryHeroData heroData in heroDataList)
		{
			// 출전 중인 영웅은 제외
			if (m_ContentsUI.IsCorpsHero(heroData.HiredID))
				continue;

			newItem = NGUITools.AddChild(m_HeroUITableObj, m_ItemSrcObj);
			itemUI = newItem.AddComponent<PopupCommonCorpsHeroUI>();
			itemUI.m_TerritoryHeroData = heroData;
			itemUI.m_ItemClickCallBack = itemUI.OnItemProfileClick;
			itemUI.m_CorpsCreateHeroUI = this;
			newItem.SetActive(true);
			
			++heroCount;
		}

		m_HeroUIDescLabelObj.SetActive(heroCount == 0);
		m_HeroUIScrollBarUIObj.SetActive(heroCount > 0);

		// Layout waits one frame in DelayRepositionItems, so the table repositions after this
		// frame's additions and removals.
		StartCoroutine("DelayRepositionItems");
	}

	private System.Collections.IEnumerator DelayRepositionItems()
	{
		yield return null;
		m_HeroUITable.Reposition ();
	}

	/// <summary>
	/// Orders table children by TerritoryHeroData.CompareTo; every child must carry a
	/// PopupCommonCorpsHeroUI, or the comparison throws.
	/// </summary>
	private int TableCustomSort(Transform a, Transform b)
	{
		PopupCommonCorpsHeroUI item1 = a.GetComponent<PopupCommonCorpsHeroUI>();
		PopupCommonCorpsHeroUI item2 = b.GetComponent<PopupCommonCorpsHeroUI>();
		return item1.m_TerritoryHeroData.CompareTo(item2.m_TerritoryHeroData);
	}

	// 코루틴 업데이트:
	// 같은 GameObject 사이의 업데이트 순서가 문제가 발생하는걸 방지
	private void UpdateUICorutine()
	{
		// Each call starts a separate coroutine by name, so several calls in one frame run the
		// rebuild several times.
		this.StartCoroutine("DelayUpdateUI");
	}

	private System.Collections.IEnumerator DelayUpdateUI()
	{
        yield return null;
        
		// The list is rebuilt first, then the slot layout (which clears previews), then the slot
		// occupants, which ends with the summary.
		SetHeroListDataUI();
		ResetSlotPostion();
		SetCorpHeroUIData();
	}

	// event functions
	private void OnCreateBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		string alertTitle = (m_ContentsUI.m_HeroCorpsData == null) ? GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.CreateCorps) : GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.EditCorps);
// 체크:
// 지휘관 재배치 불가능 조건
		bool isNotChablable = DM.Inst.UserInfoData.KingdomActionData.IsMovingHero(m_ContentsUI.CommanderHeroData)
			|| m_ContentsUI.m_TerritoryData.IsDispatchingHero(m_ContentsUI.CommanderHeroData)
			|| m_ContentsUI.m_TerritoryData.IsShirineExploreHero(m_ContentsUI.CommanderHeroData);

		// A commander who is moving, dispatched or exploring cannot be placed, so the request
		// stops here.
		if (isNotChablable)
		{
			GL.Inst.ShowAlertPopup(alertTitle, GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.HeroAttrTransFailTerritory));
			return;
		}

// 편성 체크
		if (m_ContentsUI.m_HeroCorpsData != null)
		{
			// True here means the corps is unchanged; it turns false on any
			// difference in flag, commander, formation or slot map, and an unchanged edit is
			// rejected before the server is asked.
			bool unchangedCorps = true;

			// 군단기, 포메이션, 지휘관 영웅이 같아야한다.
			if (m_ContentsUI.CorpsFlagID == m_ContentsUI.m_HeroCorpsData.CorpsFlagID 
				&& m_ContentsUI.CommanderHeroData != null
				&& m_ContentsUI.CommanderHeroData.HiredID == m_ContentsUI.m_HeroCorpsData.MasterHiredID 
				&& m_ContentsUI.SelectFormation == (GLEnum.HeroFormation)m_ContentsUI.m_HeroCorpsData.FormationID)
			{
				// Equal counts plus every old slot holding the same hero in the new map imply
				// identical maps. Old {0:5, 1:7} against new {0:5, 1:8} fails at slot 1 and counts
				// as changed.
				Dictionary<int, long> oldHeroDataDict = m_ContentsUI.m_HeroCorpsData.PostionDataDict;
				Dictionary<int, long> newHeroDataDict = m_ContentsUI.CorpsHeroDict;

				if (oldHeroDataDict.Count == newHeroDataDict.Count)
				{
					foreach(int slotID in oldHeroDataDict.Keys)
					{
						long newHeroID = -1;
						if (newHeroDataDict.TryGetValue(slotID, out newHeroID) == false)
						{
							unchangedCorps = false;
							break;
						}

						if (oldHeroDataDict[slotID] != newHeroID)
						{
							unchangedCorps = false;
							break;
						}
					}
				}
				else
				{
					unchangedCorps = false;
				}
			}
			else
			{
				unchangedCorps = false;
			}

			if (unchangedCorps)	// 변경사항이 없는 경우
			{
				GL.Inst.ShowAlertPopup(alertTitle, GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.HeroCorpsErrorNotChanged));
				return;
			}
		}

		// When any corps hero has corps units, an extra confirmation is shown first; otherwise the
		// flow goes straight to the final confirm.
		if (m_IsCorpsHerosArmUnit)
		{
			GL.Inst.ShowConfirmPopup(alertTitle, GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.HeroCorpsArmunitMoveToCommander), CreateCorpsCallBack);
		}
		else
		{
			CreateCorpsCallBack(true);
		}
	}

	/// <summary>
	/// Second step: on OK it shows a confirm that states the assign interval, and only after that
	/// OK is the request sent.
	/// </summary>
	private void CreateCorpsCallBack(bool selectOK)
	{
		if (!selectOK)
			return;

		string alertTitle = (m_ContentsUI.m_HeroCorpsData == null) ? GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.CreateCorps) : GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.EditCorps);
		GL.Inst.ShowConfirmPopup(alertTitle, 
			GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.HeroCorpsConfirm, StringUtil.GetTextTime(GL.Inst.TimeMgr.GetTimeSpan(DM.Inst.ManageData.HeroCorpsAssignInterval))), delegate(bool isOK) 
		{
			if (isOK)	//  서버 요청 설정
			{
				GL.Inst.ShowLoadingPopup();

				// Sends the whole slot-to-hired-ID map together with the commander, flag and
				// formation; the loading popup is hidden in HeroCorpsAssignCallBack.
				GL.Inst.HttpNetMgr.HeroCorpsAssign(
					m_ContentsUI.m_CorpsID, 
					m_ContentsUI.CommanderHeroData.HiredID, 
					m_ContentsUI.CorpsFlagID, 
					(int)m_ContentsUI.SelectFormation,
					m_ContentsUI.CorpsHeroDict, 
					HeroCorpsAssignCallBack);
			}
		});
	}

	/// <summary>
	/// This button is only visible during the cooldown, so clicking it just explains that the corps
	/// cannot be edited yet.
	/// </summary>
	private void OnChangeBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		string alertTitle = (m_ContentsUI.m_HeroCorpsData == null) ? GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.CreateCorps) : GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.EditCorps);
		GL.Inst.ShowAlertPopup(alertTitle, GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.HeroCorpsErrorCooltime));
	}

	private void OnSortButtonClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		List<SelectBoxPopup.CheckBoxItem> itemList = new List<SelectBoxPopup.CheckBoxItem>();

		SelectBoxPopup.CheckBoxItem heroRankItem 	= new SelectBoxPopup.CheckBoxItem("Icon_HeroRank", GLEnum.ButtonStringType.SortHeroRank, false);
		SelectBoxPopup.CheckBoxItem heroLevelItem 	= new SelectBoxPopup.CheckBoxItem("Icon_HeroLv", GLEnum.ButtonStringType.SortHeroLevel, false);
		SelectBoxPopup.CheckBoxItem heroTypeItem 	= new SelectBoxPopup.CheckBoxItem("Icon_UnitType", GLEnum.ButtonStringType.SortHeroType, false);
		SelectBoxPopup.CheckBoxItem heroActionItem 	= new SelectBoxPopup.CheckBoxItem("Icon_HeroAction", GLEnum.ButtonStringType.SortHeroAction, false);

		// The stored order decides which option starts checked; None is shown as rank order.
		GLEnum.SortOrderTerritoryHero orderType = (GLEnum.SortOrderTerritoryHero)DM.Inst.ConfigData.GetSortOrder(GLEnum.SortOrderType.TerritoryHero);

		switch(orderType)
		{
			case GLEnum.SortOrderTerritoryHero.None:
			case GLEnum.SortOrderTerritoryHero.HeroRank:
				heroRankItem.IsCheck = true;
				break;
			case GLEnum.SortOrderTerritoryHero.HeroLevel:
				heroLevelItem.IsCheck = true;
				break;
			case GLEnum.SortOrderTerritoryHero.HeroType:
				heroTypeItem.IsCheck = true;
				break;
			case GLEnum.SortOrderTerritoryHero.HeroActionSeq:
				heroActionItem.IsCheck = true;
				break;
		}

		itemList.Add(heroRankItem);
		itemList.Add(heroLevelItem);
		itemList.Add(heroTypeItem);
		itemList.Add(heroActionItem);

		// The popup reports the chosen options back through SelectBoxPopupCallback.
		SelectBoxPopup newPopup = GL.Inst.PopupMgr.ShowPopup<SelectBoxPopup>();
		newPopup.m_TipString = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.SortHeroActionTipMessage);
		newPopup.m_CheckBoxItemList = itemList;
		newPopup.m_SelectBoxCallback = SelectBoxPopupCallback;
	}

	private void SelectBoxPopupCallback(List<int> selectList)
	{
		if (selectList == null || selectList.Count <= 0)
			return;

		// Only the first selected value is stored as the new order, and the list is then rebuilt
		// at once rather than a frame later.
		DM.Inst.ConfigData.SetSortOrder(GLEnum.SortOrderType.TerritoryHero, selectList[0]);

		SetHeroListDataUI();
	}

	/// <summary>
	/// Keeps the empty label and the scroll bar in sync when the container reports whether it still
	/// holds items.
	/// </summary>
	private void HeroContainerCallBack(bool isExistItem)
	{
		m_HeroUIDescLabelObj.SetActive(!isExistItem);
		m_HeroUIScrollBarUIObj.SetActive(isExistItem);
	}

	/// <summary>
	/// Result code 0 closes the popup. Codes 1 to 10 each show a matching error, and dismissing it
	/// also closes the popup. Other codes show nothing after the loading popup is hidden.
	/// </summary>
	private void HeroCorpsAssignCallBack(CommonCBData cbData)
	{
		if (GL.Inst.CheckNTCommonCBData(cbData))
		{
			GL.Inst.HideLoadingPopup();

			HeroCorpsAssignCBData convertData = cbData as HeroCorpsAssignCBData;
			string alertTitle = (m_ContentsUI.m_HeroCorpsData == null) ? GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.CreateCorps) : GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.EditCorps);

			switch(convertData.AssignResCode)
			{
				case 0:
					m_ContentsUI.ClosePopup();
					break;
				case 1:
					GL.Inst.ShowAlertPopup(alertTitle, GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.HeroCorpsErrorNotExistCorps), HeroCorpsAssignErrorCallBack);
					break;
				case 2:
					GL.Inst.ShowAlertPopup(alertTitle, GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.HeroCorpsErrorLord), HeroCorpsAssignErrorCallBack);
					break;
				case 3:
					GL.Inst.ShowAlertPopup(alertTitle, GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.HeroCorpsErrorInvalidHero), HeroCorpsAssignErrorCallBack);
					break;
				case 4:
					GL.Inst.ShowAlertPopup(alertTitle, GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.HeroCorpsErrorAlreadyCorpHero), HeroCorpsAssignErrorCallBack);
					break;
				case 5:
					GL.Inst.ShowAlertPopup(alertTitle, GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.HeroCorpsErrorInvalidFlag), HeroCorpsAssignErrorCallBack);
					break;
				case 6:
					GL.Inst.ShowAlertPopup(alertTitle, GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.HeroCorsErrorInvalidFormation), HeroCorpsAssignErrorCallBack);
					break;
				case 7:
					GL.Inst.ShowAlertPopup(alertTitle, GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.HeroCorsErrorInvalidPositionHero), HeroCorpsAssignErrorCallBack);
					break;
				case 8:
					GL.Inst.ShowAlertPopup(alertTitle, GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.HeroCorpsErrorExceedCorps), HeroCorpsAssignErrorCallBack);
					break;
				case 9:
					GL.Inst.ShowAlertPopup(alertTitle, GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.HeroCorpsErrorCooltime), HeroCorpsAssignErrorCallBack);
					break;
				case 10:
					GL.Inst.ShowAlertPopup(alertTitle, GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.HeroCorpsErrorNotChanged), HeroCorpsAssignErrorCallBack);
					break;
			}
		}
	}

	/// <summary>
	/// Closes the popup whatever button dismissed the error.
	/// </summary>
	private void HeroCorpsAssignErrorCallBack(bool isOK)
	{
		m_ContentsUI.ClosePopup();
	}
}
