/*
 * Popup content that lets the player choose a count for a guild building in one of three modes
 * selected by m_ActiveType: Active starts construction, ShrineCountChange sets a new shrine count,
 * and any other value sets an activation period with tiered discounts. Start caches guild data,
 * wires the UI, and computes two numbers from the guild's resources: the selectable range
 * m_MaxBuyCount and the affordable count m_MaxCanBuyCount. The slider, number input and max button
 * all write m_BuyCount and then call SetUpdateUIData, which refreshes the labels and each resource
 * row's cost. OK checks the count against the mode's rules and m_MaxCanBuyCount, then asks for
 * confirmation and sends the mode's HTTP request. On result code 0 it notifies the guild data
 * listener and closes the popup; any other code shows an alert.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//! 길드 건설 팝업 컨텐츠
public class GuildShrineActivePopupContentsUI : MonoBehaviour
{
	// 값 계산 제한 설정
	const long COUNT_MAX = 9999999;
	/// <summary>
	/// Passed as the first argument of StringUtil.GetCountString whenever a shrine or building
	/// count is formatted for m_ShrineLabel.
	/// </summary>
	const long COUNT_MAX_SHRINE = 999;
	/// <summary>
	/// Lower clamp applied to m_BuyCount by the slider, typed input and max button handlers.
	/// </summary>
	const int COUNT_MIN_BUY = 1;			// 최소 건설 갯수
	/// <summary>
	/// Starting cap for the affordable count in CalcMaxBuyCount; each required resource can only
	/// lower it.
	/// </summary>
	const int COUNT_MAX_BUY = 999;			// 최대 건설 갯수
	/// <summary>
	/// In period mode (any m_ActiveType other than Active and ShrineCountChange) this is both the
	/// slider range and the ceiling of the affordable count.
	/// </summary>
	const int LIMIT_MAX_BUY = 30;			// 사당이 아닐 경우 최대 건설 갯수

	/// <summary>
	/// These public fields are read in Start and the methods it calls, so the creator must assign
	/// them before Start runs; m_MyGuildData may be null, in which case guild resources count as
	/// zero and m_LimitShrine is zero.
	/// </summary>
	public GuildShrineActivePopup m_GuildShrineActivePopup;
	public GuildBuildingData m_GuildBuildingData;
	public GuildData.MyGuildData m_MyGuildData;
	/// <summary>
	/// Selects the branch taken everywhere below: Active, ShrineCountChange, or anything else,
	/// which is handled as period setting.
	/// </summary>
	public GLEnum.GuildBuildingActiveType m_ActiveType;
	private GuildData.GuildCodeData			m_GuildCodeData;

	#region Object

	private GameObject m_AnchorMObj;
	private GameObject m_InfoUIObj;
	private GameObject m_ProfileParentObj;
	private GameObject m_ProfileUIObj;
	private GameObject m_TitleLabelObj;
	private GameObject m_ShrineLabelObj;
	/// <summary>
	/// Template row that is hidden and cloned once per required resource by SetReqResourceItem.
	/// </summary>
	private GameObject m_ResourceSrcObj;
	private GameObject m_DiscountUIObj;
	private GameObject m_DiscountLabelObj;
	private GameObject m_DiscountCountLabelObj;

	private GameObject m_InputUIObj;
	private GameObject m_BuyItemUIObj;
	private GameObject m_ItemNameLabelObj;
	private GameObject m_ExtensionLabelObj;
	private GameObject m_BuyCountLabelObj;
	private GameObject m_BuyCountInputObj;
	private GameObject m_ExtensionCountSliderObj;
	private GameObject m_CountMaxBtnObj;
	private GameObject m_CountMaxBtnLabelObj;

	private GameObject m_ButtonUIObj;
	private GameObject m_BuyOKBtnObj;
	private GameObject m_BuyOKBtnLabelObj;
	private GameObject m_BuyCancelBtnObj;
	private GameObject m_BuyCancelBtnLabelObj;
	#endregion

	#region Script
	private PopupCommonGuildBuildingProfileUI	m_ProfileUI;

	private UILabel				m_TitleLabel;
	private UILabel				m_ShrineLabel;
	private UILabel				m_DiscountLabel;
	private UILabel				m_DiscountCountLabel;
	private UILabel				m_CountMaxBtnLabel;

	private UILabel				m_ItemNameLabel;
	private UILabel				m_ExtensionLabel;
	private UISlider			m_ExtensionCountSlider;
	private UIInput				m_BuyCountInput;
	private UILabel				m_BuyCountLabel;

	private UILabel 			m_BuyOKBtnLabel;
	private UILabel 			m_BuyCancelBtnLabel;
	#endregion

	#region System-Property
	/// <summary>
	/// Rows created by SetResourceUIData; UpdateResourceUIData rewrites their needed amounts
	/// whenever m_BuyCount changes.
	/// </summary>
	private List<GuildBuildingResItemUI>	m_ResourceItemUIList;
	/// <summary>
	/// Existing building entry for this building type; it is null when m_MyGuildData is null.
	/// ShrineCountChange and period mode read its BuildingCount, so they need it set.
	/// </summary>
	private GuildData.BuildingLevelData		m_BuildingLevelData;
	/// <summary>
	/// Pairs of (minimum count, discount fraction) that CalcDiscount scans in array order, stopping
	/// at the first key above the count, so the right tier is found only when the keys ascend.
	/// </summary>
	private KeyValuePair<int, double>[]		m_PeriodDiscount;
	/// <summary>
	/// Upper bound of the slider and typed input: m_LimitShrine in Active and ShrineCountChange,
	/// LIMIT_MAX_BUY in period mode.
	/// </summary>
	private int												m_MaxBuyCount;
	/// <summary>
	/// Count currently chosen; the cost rows show it and the confirmed request sends it.
	/// </summary>
	private int												m_BuyCount;
	/// <summary>
	/// Smaller of the guild's ShrineCount and the code table's ShrineBuildingMaxCount.
	/// </summary>
	private int												m_LimitShrine;
	/// <summary>
	/// Shrines already built; set only in ShrineCountChange mode, otherwise zero.
	/// </summary>
	private int												m_CurShrine;
	/// <summary>
	/// Largest count the guild's resources allow, computed by CalcMaxBuyCount; OK rejects any
	/// m_BuyCount above it.
	/// </summary>
	private int												m_MaxCanBuyCount;
	#endregion

	void Start()
	{
		m_ResourceItemUIList = new List<GuildBuildingResItemUI>();
		m_BuyCount = COUNT_MIN_BUY;
		m_GuildCodeData		= DM.Inst.GuildCodeData;
		m_PeriodDiscount	= m_GuildCodeData.GetBuildingPeriodDiscountData().ToArray();
		m_BuildingLevelData = m_MyGuildData != null ? m_MyGuildData.GetGuildBuildLevelData(m_GuildBuildingData.BuildingType) : null;
		m_MaxBuyCount = 0;
		m_MaxCanBuyCount = 0;
		m_CurShrine = 0;
		m_LimitShrine = m_MyGuildData != null ? System.Math.Min(m_MyGuildData.ShrineCount, m_GuildCodeData.ShrineBuildingMaxCount) : 0;

		// Order matters: FindGameObjects fills the references InitScripts uses, and InitScripts
		// computes the m_MaxBuyCount that SetUIData passes to SetBuyCount.
		FindGameObjects();
		InitScripts();
		SetUIData();
	}
	#region Virtual
	//! 오브젝트 찾기
	void FindGameObjects()
	{
		// Each child is resolved by a fixed path, so a renamed prefab child makes Find return null
		// and the following .gameObject access throws.
		m_AnchorMObj = transform.Find("Anchor_MM/Offset/Anchor_M").gameObject;

		m_InfoUIObj = m_AnchorMObj.transform.Find("InfoUI").gameObject;
		m_ProfileParentObj = m_InfoUIObj.transform.Find("ProfileUI").gameObject;
		m_ProfileUIObj = GL.Inst.LoadCommonGuildBuildingProfileUI(m_ProfileParentObj);
		m_TitleLabelObj = m_InfoUIObj.transform.Find("TitleUI/LabelOffset/TitleLabel").gameObject;
		m_ShrineLabelObj = m_InfoUIObj.transform.Find("ShrineUI/LabelOffset/TitleLabel").gameObject;

		m_ResourceSrcObj = m_InfoUIObj.transform.Find("ResourceUI/Resource/Res").gameObject;

		m_DiscountUIObj = m_InfoUIObj.transform.Find("DiscountUI").gameObject;
		m_DiscountLabelObj = m_DiscountUIObj.transform.Find("LabelOffset/TitleLabel").gameObject;
		m_DiscountCountLabelObj = m_DiscountUIObj.transform.Find("LabelOffset/CountLabel").gameObject;

		m_InputUIObj = m_AnchorMObj.transform.Find("InputUI").gameObject;
		m_BuyItemUIObj = m_InputUIObj.transform.Find("BuyItemUI").gameObject;
		m_ItemNameLabelObj = m_BuyItemUIObj.transform.Find("LabelOffset/ItemNameLabel").gameObject;
		m_ExtensionLabelObj = m_BuyItemUIObj.transform.Find("LabelOffset/ExtensionLabel").gameObject;
		m_BuyCountInputObj = m_BuyItemUIObj.transform.Find("BuyCountInput").gameObject;
		m_BuyCountLabelObj = m_BuyCountInputObj.transform.Find("LabelOffset/CountLabel").gameObject;

		m_ExtensionCountSliderObj = m_InputUIObj.transform.Find("ExtensionCountSlider").gameObject;

		m_CountMaxBtnObj = m_InputUIObj.transform.Find("CountMaxBtn").gameObject;
		m_CountMaxBtnLabelObj = m_CountMaxBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;

		m_ButtonUIObj = m_AnchorMObj.transform.Find("ButtonUI").gameObject;
		m_BuyOKBtnObj = m_ButtonUIObj.transform.Find("BuyOK").gameObject;
		m_BuyOKBtnLabelObj = m_BuyOKBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
		m_BuyCancelBtnObj = m_ButtonUIObj.transform.Find("BuyCancel").gameObject;
		m_BuyCancelBtnLabelObj = m_BuyCancelBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;

		m_TitleLabel = m_TitleLabelObj.GetComponent<UILabel>();
		m_ShrineLabel = m_ShrineLabelObj.GetComponent<UILabel>();
		m_DiscountLabel = m_DiscountLabelObj.GetComponent<UILabel>();
		m_DiscountCountLabel = m_DiscountCountLabelObj.GetComponent<UILabel>();
		m_CountMaxBtnLabel = m_CountMaxBtnLabelObj.GetComponent<UILabel>();

		m_ItemNameLabel = m_ItemNameLabelObj.GetComponent<UILabel>();
		m_ExtensionLabel = m_ExtensionLabelObj.GetComponent<UILabel>();
		m_BuyCountInput = m_BuyCountInputObj.GetComponent<UIInput>();
		m_BuyCountLabel = m_BuyCountLabelObj.GetComponent<UILabel>();
		m_ExtensionCountSlider = m_ExtensionCountSliderObj.GetComponent<UISlider>();

		m_BuyOKBtnLabel = m_BuyOKBtnLabelObj.GetComponent<UILabel>();
		m_BuyCancelBtnLabel = m_BuyCancelBtnLabelObj.GetComponent<UILabel>();

		// Hides the template so that only the clones made by SetReqResourceItem are visible.
		m_ResourceSrcObj.SetActive(false);
	}

	//! 스크립트들 초기화
	void InitScripts()
	{
		// The object is inactive while the component is added and given its data, so the
		// component's Awake and OnEnable only run after m_GuildBuildingData is assigned.
		m_ProfileUIObj.SetActive(false);
		m_ProfileUI = m_ProfileUIObj.AddComponent<PopupCommonGuildBuildingProfileUI>();
		m_ProfileUI.m_GuildBuildingData = m_GuildBuildingData;
		m_ProfileUIObj.SetActive(true);

		// Handlers are bound by method name strings here and in the Install calls below. Renaming
		// OnSliderValueChange, OnBuyCountSubmit or the button and input handlers breaks the
		// binding without a compile error.
		m_ExtensionCountSlider.onChange = GL.Inst.GetEventDelegateList(this, "OnSliderValueChange");
		m_BuyCountInput.onSubmit= GL.Inst.GetEventDelegateList(this, "OnBuyCountSubmit"); 

		GL.Inst.InstallButtonMsg(m_CountMaxBtnObj, gameObject, "OnCountMaxBtnClick");
		GL.Inst.InstallInputMsg(m_BuyCountInputObj, gameObject, "OnBuyCountInput");
		GL.Inst.InstallButtonMsg(m_BuyOKBtnObj, gameObject, "OnBuyOKBtnClick");
		GL.Inst.InstallButtonMsg(m_BuyCancelBtnObj, gameObject, "OnBuyCancelBtnClick");

		// m_CurShrine must be set before CalcMaxBuyCount, because CalcResoureMaxCnt adds it to the
		// affordable count; the selection also starts at the current count.
		if (m_ActiveType == GLEnum.GuildBuildingActiveType.ShrineCountChange)
		{
			m_CurShrine = m_BuildingLevelData.BuildingCount;
			m_BuyCount = m_CurShrine;
		}

		// 구매 가능 수량 계산
		CalcMaxBuyCount();
	}

	//! 전반 ui 정보 초기화
	void SetUIData()
	{
		m_TitleLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.GuildShrineActiveTitle);
		m_DiscountLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildShrineDiscount);

		m_ItemNameLabel.text = string.Format(GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.GuildShrineActiveName), m_GuildBuildingData.Name);

		// Active and ShrineCountChange have no period discount, so the discount row is hidden;
		// their shrine label is written by SetUpdateUIData from m_BuyCount instead.
		if(m_ActiveType == GLEnum.GuildBuildingActiveType.Active || m_ActiveType == GLEnum.GuildBuildingActiveType.ShrineCountChange)
		{
			m_DiscountUIObj.SetActive(false);
			m_ExtensionLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.GuildShrineActiveExtension);
		}
		else 
		{
			// In period mode the shrine label compares the existing building count with
			// m_LimitShrine. It uses the over-limit string under the same condition that makes OK
			// refuse.
			if (m_BuildingLevelData.BuildingCount > m_LimitShrine)
			{
				m_ShrineLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildShrineCountOver, StringUtil.GetCountString(COUNT_MAX_SHRINE, m_BuildingLevelData.BuildingCount), StringUtil.GetCountString(COUNT_MAX_SHRINE, m_LimitShrine));
			}
			else
			{
				m_ShrineLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildShrineCount, StringUtil.GetCountString(COUNT_MAX_SHRINE, m_BuildingLevelData.BuildingCount), StringUtil.GetCountString(COUNT_MAX_SHRINE, m_LimitShrine));
			}
			m_ExtensionLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.GuildShrineExtensionExtension);
		}

		m_BuyOKBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.OK);
		m_BuyCancelBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Cancel);
		m_CountMaxBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.BuyMax);
		
		// ShrineCountChange opens with the current shrine count placed on the slider and input.
		// Other modes start the slider at zero, while m_BuyCount stays at the COUNT_MIN_BUY set in
		// Start.
		if(m_ActiveType == GLEnum.GuildBuildingActiveType.ShrineCountChange)
		{
			SetBuyCount(m_CurShrine.ToString(), COUNT_MIN_BUY, m_MaxBuyCount);
		}
		else
		{
			m_ExtensionCountSlider.value = 0f;
		}

		m_BuyCountInput.keyboardType = UIInput.KeyboardType.NumberPad;
		m_BuyCountInput.defaultText = string.Empty;

		// SetResourceUIData must run first, because SetUpdateUIData recalculates costs only for
		// rows already in m_ResourceItemUIList.
		SetResourceUIData();
		SetUpdateUIData();
	}

	//! 자원 갱신
	void UpdateResourceUIData()
	{
		GuildBuildingData.IReqResource reqResouceData;
		int buildCnt = 1;
		double discount = 1;
		int buyCnt = 0;

		if (m_ActiveType == GLEnum.GuildBuildingActiveType.Active)
		{
			reqResouceData = m_GuildBuildingData.GetLevelData(1);
			buyCnt = m_BuyCount;
		}
		else if (m_ActiveType == GLEnum.GuildBuildingActiveType.ShrineCountChange)
		{
			reqResouceData = m_GuildBuildingData.GetLevelData(1);
			// Only shrines above the current count cost resources, so lowering the count gives
			// buyCnt 0 and every row shows zero; e.g. 4 built and 6 chosen gives buyCnt 2.
			buyCnt = System.Math.Max(m_BuyCount - m_CurShrine, 0);
		}
		else 
		{
			// Period mode prices UsingDataInfo once per existing building, so the cost scales with
			// BuildingCount and with the discount multiplier for m_BuyCount.
			reqResouceData = m_GuildBuildingData.UsingDataInfo;
			buildCnt = m_BuildingLevelData.BuildingCount;
			discount = CalcDiscount(m_BuyCount);

			// discount is a multiplier, so 1 - discount is the reduction shown; a multiplier of
			// 0.75 displays 25 followed by the percent symbol.
			m_DiscountCountLabel.text = string.Format("{0}{1}", ((1d - discount) * 100d).ToString(), StringUtil.GetPercentSimbol());

			buyCnt = m_BuyCount;
		}

		// Each row's need is requirement × buildCnt × buyCnt × discount, with the fraction dropped
		// by the long cast; e.g. ReqGold 100, three buildings, count 7 and multiplier 0.75 give
		// 1575.
		foreach (GuildBuildingResItemUI resItemUI in m_ResourceItemUIList)
		{
			double param = 0;
			switch (resItemUI.m_ReqType)
			{
				case GLEnum.GuildResourceType.Fire:
					param = reqResouceData.ReqFire * buildCnt * buyCnt * discount;
					break;
				case GLEnum.GuildResourceType.Light:
					param = reqResouceData.ReqLight * buildCnt * buyCnt * discount; 
					break;
				case GLEnum.GuildResourceType.Wind:
					param = reqResouceData.ReqWind * buildCnt * buyCnt * discount; 
					break;
				case GLEnum.GuildResourceType.Earth:
					param = reqResouceData.ReqEarth * buildCnt * buyCnt * discount; 
					break;
				case GLEnum.GuildResourceType.Water:
					param = reqResouceData.ReqWater * buildCnt * buyCnt * discount; 
					break;
				case GLEnum.GuildResourceType.Gold:
					param = reqResouceData.ReqGold * buildCnt * buyCnt * discount; 
					break;
				default:
					break;
			}

			resItemUI.m_NeedCount = (long)param;
			resItemUI.UpdateUI();
		}
	}

	//! 자원 들어갈 오브젝트 셋팅
	void SetResourceUIData()
	{
		GuildBuildingData.IReqResource reqResouceData;
		int buildCnt = 1;

		if (m_ActiveType == GLEnum.GuildBuildingActiveType.Active || m_ActiveType == GLEnum.GuildBuildingActiveType.ShrineCountChange)
		{
			reqResouceData = m_GuildBuildingData.GetLevelData(1);
		}
		else
		{
			reqResouceData = m_GuildBuildingData.UsingDataInfo;
			buildCnt = m_BuildingLevelData.BuildingCount;
		}

		// Rows are made only for requirements above zero, in the fixed order Fire, Light, Wind,
		// Earth, Water, Gold, and posCnt picks each row's grid slot. The amounts set here are
		// overwritten by UpdateResourceUIData right after.
		int posCnt = 0;
		if (reqResouceData != null)
		{
			if (reqResouceData.ReqFire > 0)				{ SetReqResourceItem(GLEnum.GuildResourceType.Fire, reqResouceData.ReqFire * buildCnt, posCnt);		posCnt++; }
			if (reqResouceData.ReqLight > 0)			{ SetReqResourceItem(GLEnum.GuildResourceType.Light, reqResouceData.ReqLight * buildCnt, posCnt);		posCnt++; }
			if (reqResouceData.ReqWind > 0)				{ SetReqResourceItem(GLEnum.GuildResourceType.Wind, reqResouceData.ReqWind * buildCnt, posCnt);		posCnt++; }
			if (reqResouceData.ReqEarth > 0)				{ SetReqResourceItem(GLEnum.GuildResourceType.Earth, reqResouceData.ReqEarth * buildCnt, posCnt);		posCnt++; }
			if (reqResouceData.ReqWater > 0)				{ SetReqResourceItem(GLEnum.GuildResourceType.Water, reqResouceData.ReqWater * buildCnt, posCnt);		posCnt++; }
			// Gold is the last row, so posCnt is not advanced after it.
			if (reqResouceData.ReqGold > 0)				{ SetReqResourceItem(GLEnum.GuildResourceType.Gold, reqResouceData.ReqGold * buildCnt, posCnt); }
		}
	}

	//! 자원 들어가는 아이템 셋팅
	void SetReqResourceItem(GLEnum.GuildResourceType type, long value, int posCnt)
	{
		long currentValue = m_MyGuildData == null ? 0 : m_MyGuildData.GetGuildResCount(type);
		Vector2 resourcePos = m_ResourceSrcObj.transform.localPosition;

		// Rows fill a two-column grid starting at the template position, with columns 180 apart
		// and rows 40 apart; e.g. posCnt 3 is column 1, row 1, so x + 180 and y − 40.
		resourcePos.x += posCnt % 2 * 180;
		resourcePos.y -= posCnt / 2 * 40;

		GameObject resourceItemObject = GameObject.Instantiate(m_ResourceSrcObj);

		// Assigning parent keeps the world transform, so local scale and position are written
		// afterwards to place the row relative to the template's parent.
		resourceItemObject.transform.parent = m_ResourceSrcObj.transform.parent;
		resourceItemObject.transform.localScale = Vector2.one;
		resourceItemObject.transform.localPosition = resourcePos;
		// Kept inactive until m_ReqType and the counts are assigned, so the component's Awake and
		// OnEnable see them.
		resourceItemObject.SetActive(false);

		GuildBuildingResItemUI resourceItemUI = resourceItemObject.AddComponent<GuildBuildingResItemUI>();
		resourceItemUI.m_ReqType = type;
		resourceItemUI.m_CurrCount = currentValue;
		resourceItemUI.m_NeedCount = value;

		resourceItemObject.SetActive(true);
		m_ResourceItemUIList.Add(resourceItemUI);
	}

	//! UI 정보 갱신
	void SetUpdateUIData()
	{
		m_BuyCountLabel.text = StringUtil.GetCountString(m_BuyCount);

		// In Active and ShrineCountChange the shrine label tracks the chosen count against
		// m_LimitShrine; period mode keeps the label SetUIData wrote once.
		if (m_ActiveType == GLEnum.GuildBuildingActiveType.Active || m_ActiveType == GLEnum.GuildBuildingActiveType.ShrineCountChange)
		{
			if (m_BuyCount > m_LimitShrine)
			{
				m_ShrineLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildShrineCountOver, StringUtil.GetCountString(COUNT_MAX_SHRINE, m_BuyCount), StringUtil.GetCountString(COUNT_MAX_SHRINE, m_LimitShrine));
			}
			else
			{
				m_ShrineLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.GuildShrineCount, StringUtil.GetCountString(COUNT_MAX_SHRINE, m_BuyCount), StringUtil.GetCountString(COUNT_MAX_SHRINE, m_LimitShrine));
			}
		}

		UpdateResourceUIData();
	}
	#endregion

	#region Event
	//! 구매 수량 최대 설정 버튼
	void OnCountMaxBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		// m_MaxCanBuyCount itself is lowered to the slider range, so the change also holds for the
		// OK check.
		if (m_MaxCanBuyCount > m_MaxBuyCount)
		{
			m_MaxCanBuyCount = m_MaxBuyCount;
		}

		// The slider shows the affordable share of the range; e.g. range 10 and affordable 6 put
		// it at 0.6, and a zero range leaves it at 0.
		float maxPoint = m_MaxBuyCount == 0 ? 0 : (float)m_MaxCanBuyCount / (float)m_MaxBuyCount;

		m_ExtensionCountSlider.value = maxPoint;
		// Assigned after the slider so this exact count stands even if the slider's change handler
		// ran. When nothing is affordable it still becomes COUNT_MIN_BUY, which OK then rejects as
		// lacking resources.
		m_BuyCount = System.Math.Max(COUNT_MIN_BUY, m_MaxCanBuyCount);

		SetUpdateUIData();
	}

	//! 구매 버튼
	void OnBuyOKBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		string titleString;
		string messageString;
		string confirmMessage;

		if(m_ActiveType == GLEnum.GuildBuildingActiveType.Active)
		{
			titleString = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.GuildShrineActiveConfirmTitle);
			messageString = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.GuildShrineActiveConfirmMessage);
			confirmMessage = string.Format(messageString, m_GuildBuildingData.Name, m_BuyCount);
		}
		else if (m_ActiveType == GLEnum.GuildBuildingActiveType.ShrineCountChange)
		{
			// Submitting the unchanged shrine count is refused before the resource check.
			if (m_CurShrine == m_BuyCount)
			{
				GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildShrineResetSameTitle, GLEnum.MessageStringType.GuildShrineResetSameMessage);
				return;
			}

			titleString = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.GuildShrineActiveConfirmTitle);
			messageString = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.GuildShrineActiveConfirmMessage);
			confirmMessage = string.Format(messageString, m_GuildBuildingData.Name, m_BuyCount);
		}
		else
		{
			// Period setting is refused while the existing buildings exceed m_LimitShrine.
			if (m_BuildingLevelData.BuildingCount > m_LimitShrine)
			{
				GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildBuildingErrorTitle, GLEnum.MessageStringType.GuildBuildingErrorExceedShrine);
				return;
			}

			titleString = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.GuildShrineSetPeriodConfirmTitle);
			messageString = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.GuildShrineSetPeriodConfirmMessage);
			confirmMessage = string.Format(messageString, m_GuildBuildingData.Name, m_BuyCount);
		}

		// The resource check comes last and reuses the mode's title; m_MaxCanBuyCount comes from
		// CalcMaxBuyCount and may have been lowered by the max button.
		if (m_BuyCount > m_MaxCanBuyCount)
		{
			GL.Inst.ShowAlertPopup(titleString, GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.GuildBuildingErrorLackResource));
			return;
		}

		// Nothing is sent until the player confirms; SetShrineConfirmCallBack receives the answer.
		GL.Inst.ShowConfirmPopup(titleString, confirmMessage, SetShrineConfirmCallBack);
	}

	//! 구매 취소 버튼
	void OnBuyCancelBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		m_GuildShrineActivePopup.ClosePopup();
	}

	//! 슬라이더 값 변경
	void OnSliderValueChange()
	{
		float sliderValue = m_ExtensionCountSlider.value;
		// The count is the slider fraction of m_MaxBuyCount, truncated and raised to
		// COUNT_MIN_BUY; e.g. range 30 at 0.5 gives 15, and at 0.02 gives 1.
		m_BuyCount = Mathf.Max(COUNT_MIN_BUY, (int)(m_MaxBuyCount * sliderValue));

		SetUpdateUIData();
	}

	//! 확장 수량 입력
	void OnBuyCountInput(string text)
	{
		// Typed text and the submitted value both go through SetBuyCount, so both clamp to
		// COUNT_MIN_BUY..m_MaxBuyCount and move the slider.
		SetBuyCount(text, COUNT_MIN_BUY, m_MaxBuyCount);
	}

	//! 확장 수량 입력 완료
	void OnBuyCountSubmit()
	{
		SetBuyCount(m_BuyCountInput.value, COUNT_MIN_BUY, m_MaxBuyCount);
	}
	#endregion

	//! 확인 콜백
	void SetShrineConfirmCallBack(bool ok)
	{
		if (!ok)
		{
			return;
		}

		// A loading popup covers the request, and each response callback hides it once
		// CheckNTCommonCBData passes. The endpoint follows the same three-way mode split and sends
		// m_BuyCount.
		GL.Inst.ShowLoadingPopup();
		if(m_ActiveType == GLEnum.GuildBuildingActiveType.Active)
		{
			GL.Inst.HttpNetMgr.GuildStartConstruction(m_GuildBuildingData.BuildingType, m_BuyCount, GuildStartConstructionCallBack);
		}
		else if (m_ActiveType == GLEnum.GuildBuildingActiveType.ShrineCountChange)
		{
			GL.Inst.HttpNetMgr.GuildShrineCountChange(m_GuildBuildingData.BuildingType, m_BuyCount, GuildShrineCountChangeCallBack);
		}
		else
		{
			GL.Inst.HttpNetMgr.GuildShrinePeriodSet(m_GuildBuildingData.BuildingType, m_BuyCount, GuildShrinePeriodSetCallBack);
		}
	}

	//! 건설 응답
	void GuildStartConstructionCallBack(CommonCBData cbData)
	{
		// Result codes are handled only after CheckNTCommonCBData accepts the response, and the
		// loading popup is hidden here only on that path.
		if (GL.Inst.CheckNTCommonCBData(cbData))
		{
			GL.Inst.HideLoadingPopup();
			GuildStartConstructionCBData data = cbData as GuildStartConstructionCBData;

			switch (data.ConstResCode)
			{
				// Code 0 invokes the guild data's building update listener, if one is set, then
				// closes the popup; every other code shows an alert and leaves the popup open.
				case 0:
					{
						GuildData guildData = DM.Inst.GuildData;
						if (guildData.MyGuildBuildingUpdateCallBack != null)
						{
							guildData.MyGuildBuildingUpdateCallBack();
						}
						m_GuildShrineActivePopup.ClosePopup();
					}
					break;
				case 1:
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildBuildingErrorTitle, GLEnum.MessageStringType.GuildBuildingErrorNoGuild);
					break;
				case 2:
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildBuildingErrorTitle, GLEnum.MessageStringType.GuildBuildingErrorAuth);
					break;
				case 3:
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildBuildingErrorTitle, GLEnum.MessageStringType.GuildBuildingErrorLackResource);
					break;
				case 4:
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildBuildingErrorTitle, GLEnum.MessageStringType.GuildBuildingErrorLackCondition);
					break;
				case 5:
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildBuildingErrorTitle, GLEnum.MessageStringType.GuildBuildingErrorExceedConsturction);
					break;
				case 6:
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildBuildingErrorTitle, GLEnum.MessageStringType.GuildBuildingErrorExceedActive);
					break;
				case 7:
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildBuildingErrorTitle, GLEnum.MessageStringType.GuildBuildingErrorExceedShrine);
					break;
				case 8:
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildBuildingErrorTitle, GLEnum.MessageStringType.GuildBuildingErrorAlearyConstuct);
					break;
				case 9:
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildBuildingErrorTitle, GLEnum.MessageStringType.GuildBuildingErrorMaxLevel);
					break;
				default:
					GL.Inst.ShowNoResCodeAlertPopup();
					break;
			}
		}
	}

	//! 건설 수량 변경 응답
	void GuildShrineCountChangeCallBack(CommonCBData cbData)
	{
		if (GL.Inst.CheckNTCommonCBData(cbData))
		{
			GL.Inst.HideLoadingPopup();
			GuildShrineCountChangeCBData data = cbData as GuildShrineCountChangeCBData;

			// The same numbers mean different things per request: here 1 is GuildBuildingErrorAuth
			// and 2 is no target, while in the construction response 1 is no guild and 2 is
			// GuildBuildingErrorAuth.
			switch (data.ChangeResCode)
			{
				case 0:
					{
						GuildData guildData = DM.Inst.GuildData;
						if (guildData.MyGuildBuildingUpdateCallBack != null)
						{
							guildData.MyGuildBuildingUpdateCallBack();
						}
						m_GuildShrineActivePopup.ClosePopup();
					}
					break;
				case 1:
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildBuildingErrorTitle, GLEnum.MessageStringType.GuildBuildingErrorAuth);
					break;
				case 2:
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildBuildingErrorTitle, GLEnum.MessageStringType.GuildBuildingErrorNoTarget);
					break;
				case 3:
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildBuildingErrorTitle, GLEnum.MessageStringType.GuildBuildingErrorLackResource);
					break;
				case 4:
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildBuildingErrorTitle, GLEnum.MessageStringType.GuildBuildingErrorExceedShrine);
					break;
				default:
					GL.Inst.ShowNoResCodeAlertPopup();
					break;
			}
		}
	}

	//! 활성화 기간 설정 응답
	void GuildShrinePeriodSetCallBack(CommonCBData cbData)
	{
		if (GL.Inst.CheckNTCommonCBData(cbData))
		{
			GL.Inst.HideLoadingPopup();
			GuildShrinePeriodSetCBData data = cbData as GuildShrinePeriodSetCBData;

			// In this response 3 maps to GuildBuildingErrorAlreadyActive and lack of resources
			// moves to 4, so reusing another callback's switch would show the wrong messages.
			switch (data.ChangeResCode)
			{
				case 0:
					{
						GuildData guildData = DM.Inst.GuildData;
						if (guildData.MyGuildBuildingUpdateCallBack != null)
						{
							guildData.MyGuildBuildingUpdateCallBack();
						}
						m_GuildShrineActivePopup.ClosePopup();
					}
						break;
				case 1:
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildBuildingErrorTitle, GLEnum.MessageStringType.GuildBuildingErrorAuth);
					break;
				case 2:
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildBuildingErrorTitle, GLEnum.MessageStringType.GuildBuildingErrorNoTarget);
					break;
				case 3:
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildBuildingErrorTitle, GLEnum.MessageStringType.GuildBuildingErrorAlreadyActive);
					break;
				case 4:
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildBuildingErrorTitle, GLEnum.MessageStringType.GuildBuildingErrorLackResource);
					break;
				case 5:
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildBuildingErrorTitle, GLEnum.MessageStringType.GuildBuildingErrorExpired);
					break;
				case 6:
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildBuildingErrorTitle, GLEnum.MessageStringType.GuildBuildingErrorExceedShrine);
					break;
				default:
					GL.Inst.ShowNoResCodeAlertPopup();
					break;
			}
		}
	}

	#region Common
	//! 구매 최대 수량 계산
	void CalcMaxBuyCount()
	{
		// Sets the slider range first; the affordable count computed below is capped separately.
		if (m_ActiveType == GLEnum.GuildBuildingActiveType.Active || m_ActiveType == GLEnum.GuildBuildingActiveType.ShrineCountChange)
		{
			m_MaxBuyCount = m_LimitShrine;
		}
		else
		{
			m_MaxBuyCount = LIMIT_MAX_BUY;
		}
		int cntCalc = COUNT_MAX_BUY;

		GuildBuildingData.IReqResource reqResouceData;
		int buildCnt = 1;

		// Per-unit requirement: level-1 data for Active and ShrineCountChange, and in period mode
		// UsingDataInfo times the number of existing buildings.
		if (m_ActiveType == GLEnum.GuildBuildingActiveType.Active || m_ActiveType == GLEnum.GuildBuildingActiveType.ShrineCountChange)
		{
			reqResouceData = m_GuildBuildingData.GetLevelData(1);
		}
		else
		{
			reqResouceData = m_GuildBuildingData.UsingDataInfo;
			buildCnt = m_BuildingLevelData.BuildingCount;
		}

		// Each required resource lowers cntCalc to what that resource alone affords, so the result
		// is the minimum over resources. With no requirements it stays COUNT_MAX_BUY and only the
		// caps below apply.
		if (reqResouceData != null)
		{
			if (reqResouceData.ReqFire > 0)				{ cntCalc = CalcResoureMaxCnt(GLEnum.GuildResourceType.Fire, reqResouceData.ReqFire * buildCnt, cntCalc); }
			if (reqResouceData.ReqLight > 0)			{ cntCalc = CalcResoureMaxCnt(GLEnum.GuildResourceType.Light, reqResouceData.ReqLight * buildCnt, cntCalc); }
			if (reqResouceData.ReqWind > 0)				{ cntCalc = CalcResoureMaxCnt(GLEnum.GuildResourceType.Wind, reqResouceData.ReqWind * buildCnt, cntCalc); }
			if (reqResouceData.ReqEarth > 0)			{ cntCalc = CalcResoureMaxCnt(GLEnum.GuildResourceType.Earth, reqResouceData.ReqEarth * buildCnt, cntCalc); }
			if (reqResouceData.ReqWater > 0)			{ cntCalc = CalcResoureMaxCnt(GLEnum.GuildResourceType.Water, reqResouceData.ReqWater * buildCnt, cntCalc); }
			if (reqResouceData.ReqGold > 0)				{ cntCalc = CalcResoureMaxCnt(GLEnum.GuildResourceType.Gold, reqResouceData.ReqGold * buildCnt, cntCalc); }
		}

		// E.g. a limit of 10 with gold affording 6 gives 6; in period mode the cap is
		// LIMIT_MAX_BUY instead.
		if (m_ActiveType == GLEnum.GuildBuildingActiveType.Active || m_ActiveType == GLEnum.GuildBuildingActiveType.ShrineCountChange)
		{
			m_MaxCanBuyCount = System.Math.Min(cntCalc, m_LimitShrine);
		}
		else
		{
			m_MaxCanBuyCount = System.Math.Min(LIMIT_MAX_BUY, cntCalc);
		}
	}

	//! 구매 가능 수량 계산
	int CalcResoureMaxCnt(GLEnum.GuildResourceType type, long value, int curMax)
	{
		long currentValue = m_MyGuildData == null ? 0 : m_MyGuildData.GetGuildResCount(type);
		int resMax = 0;

		// Shrine modes count the whole units the stock affords, capped at m_LimitShrine, plus
		// m_CurShrine, because existing shrines cost nothing. E.g. limit 10, 4 built and 250 gold
		// at 100 each: min(10, 2) + 4 = 6.
		if (m_ActiveType == GLEnum.GuildBuildingActiveType.Active || m_ActiveType == GLEnum.GuildBuildingActiveType.ShrineCountChange)
		{
			resMax = System.Math.Min(m_LimitShrine, (int)(currentValue / value));
			resMax += m_CurShrine; 
		}
		else
		{
			// In period mode the discount depends on the count, so this repeatedly maps a count to
			// its affordable count, starting at LIMIT_MAX_BUY. It stops when the value no longer
			// changes or after LIMIT_MAX_BUY rounds.
			resMax = LIMIT_MAX_BUY;
			int loopCnt = LIMIT_MAX_BUY;

			while (true)
			{
				// Worked case with tiers (5, 0.25) and (20, 0.5), requirement 100 and stock 700.
				// At 30 the multiplier is 0.5 and 700 / 50 = 14; at 14 it is 0.75 and 700 / 75 =
				// 9.33, giving 9. At 9 it is still 0.75, so 9 repeats and is returned.
				int calc = System.Math.Min(LIMIT_MAX_BUY, (int)(currentValue / (value * CalcDiscount(resMax))));

				if(calc != resMax)
				{
					resMax = calc;
				}
				else
				{
					break;
				}
				
				loopCnt--;

				if(loopCnt == 0)
				{
					break;
				}
			}
		}

		// A negative curMax means there is no earlier limit; otherwise the smaller of this
		// resource's count and the running minimum is kept.
		return curMax < 0 ? resMax : System.Math.Min(resMax, curMax);
	}

	//! 할인 계산
	double CalcDiscount(int count)
	{
		double disVal = 0;

		if (m_PeriodDiscount == null)
		{
			return disVal;
		}

		// Returns a price multiplier: 1 minus the fraction of the last tier whose key is at most
		// count. E.g. with tiers (5, 0.25) and (20, 0.5), count 4 gives 1, count 7 gives 0.75 and
		// count 20 gives 0.5.
		for (int i = 0; i < m_PeriodDiscount.Length; i++)
		{
			int cnt = m_PeriodDiscount[i].Key;

			if (cnt <= count)
			{
				disVal = m_PeriodDiscount[i].Value;
			}
			else
			{
				break;
			}
		}
		return 1 - disVal;
	}

	//! 할인 가격 계산
	long CalcDiscountPrice()
	{
		float discount = (float)CalcDiscount(m_BuyCount);
		long onePrice = 0;
		int discountPer = 100 - (int)(discount * 100f);
		long discountPrice = onePrice * discountPer / 100;

		return discountPrice;
	}

	//! 구매 수량 입력
	void SetBuyCount(string countValue, int clampMin, int clampMax)
	{
		int countResult = 0;
		// Text that does not parse, including empty text, falls back to clampMin.
		if (!int.TryParse(countValue, out countResult))
		{
			countResult = clampMin;
		}

		// Clamped to clampMin first and clampMax last, so when clampMax is below clampMin (e.g.
		// m_LimitShrine is 0) the count becomes clampMax.
		countResult = System.Math.Max(clampMin, countResult);
		countResult = System.Math.Min(clampMax, countResult);

		// The slider shows the share of the range; e.g. 15 of 30 gives 0.5, and a range of zero or
		// less leaves it at 0.
		m_ExtensionCountSlider.value = clampMax <= 0 ? 0f : (float)countResult / (float)clampMax;
		m_BuyCount = countResult;

		SetUpdateUIData();

		// An emptied field stays empty and shows clampMin as placeholder text, while the count and
		// costs already use clampMin.
		if (string.IsNullOrEmpty(countValue))
		{
			m_BuyCountInput.value = string.Empty;
			m_BuyCountInput.defaultText = StringUtil.GetCountString(clampMin);
		}
	}
	#endregion
}
