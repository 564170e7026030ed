/*
 * Shows one territory row in a list popup: a land profile, the report and daily resource yields
 * for the land's type, attack or dispatch marks taken from enemy actions, and a manage button.
 * Awake wires the button, sets the fixed localized strings, then fills the data-dependent parts.
 * Later, the recycler passes new land data through UpdateItemUI, which refreshes the marks, the
 * profile and the resource icons. The owner must set m_KingdomLandData and m_KingdomActionData
 * before Awake runs, because Awake reads both.
 */
using UnityEngine;

[AddComponentMenu("Project/Popup/TerritoryListPopup/TerritoryListResItemUI")]
public class TerritoryListResItemUI : PopupCommonItemUIBase, IRecyclerView
{
	/// <summary>
	/// Horizontal spacing in local units between report icons: an icon in slot n sits at x = n *
	/// 120, so slot 2 is at x = 240.
	/// </summary>
	const int ITEM_RES_GAP = 120;
	const int ITEM_DAILY_GAP = 120;
	/// <summary>
	/// Upper bound handed to StringUtil.GetCountString with report counts; how a larger count is
	/// shown is decided there.
	/// </summary>
	const long MAX_RES_COUNT = 9999999L;
	const long MAX_DAILY_COUNT = 9999L;
	
	public TerritoryListPopupContentsUI m_ContentsUI;
	/// <summary>
	/// The land shown by this row. UpdateItemUI replaces it, and the profile, the action-mark scan
	/// and the resource lookup by LandType all read it.
	/// </summary>
	public KingdomData.LandData m_KingdomLandData;
	/// <summary>
	/// Source of enemy actions for the mark scan. It is dereferenced without a null check, so it
	/// must be set before Awake and before every refresh.
	/// </summary>
	public KingdomActionData m_KingdomActionData;
	
	GameObject m_LandProfileParentObj;
	GameObject m_LandProfileUIObj;

	GameObject m_PropertyUIObj;
	GameObject m_ReportResUIObj;
	GameObject m_ReportTitleLabelObj;
	GameObject m_ReportParentObj;
	GameObject m_ReportItemSrcObj;
	GameObject m_ReportMessageLabelObj;
	GameObject m_DailyResUIObj;
	GameObject m_DailyTitleLabelObj;
	GameObject m_DailyParentObj;
	GameObject m_DailyItemSrcObj;
	GameObject m_DailyMessageLabelObj;
	GameObject m_AttackMarkObj;
	GameObject m_DispatchMarkObj;
	
	GameObject m_ManageBtnObj;
	GameObject m_ManageBtnLabelObj;
	
	UILabel m_ReportTitleLabel;
	UILabel m_DailyTitleLabel;
	UILabel m_ReportMessageLabel;
	UILabel m_DailyMessageLabel;
	UILabel m_ManageBtnLabel;
    PopupCommonLandProfileUI m_LandProfileUI;
	
	/// <summary>
	/// Entry point for the recycler. The `as` cast turns data of any other type, or null, into a
	/// null field and skips the refresh, so the visuals from the previous land stay on screen.
	/// </summary>
	public void UpdateItemUI<T>(T landData)
	{
		m_KingdomLandData = landData as KingdomData.LandData;
		if (m_KingdomLandData != null) {
			UpdateUIData();
		}
	}
	
	/// <summary>
	/// Refreshes the marks first, then the profile and resources. These steps share no state, so
	/// Awake can run them in the opposite order.
	/// </summary>
	public void UpdateUIData()
	{
		SetUpdateUIwithActionData();
		SetUIData();
	}

    protected override void Awake()
    {
        base.Awake();
        InitScripts();
        SetInitUIData();
		SetUIData();
		SetUpdateUIwithActionData();
    }

	protected override void FindGameObject()
    {
        base.FindGameObject();

		// The common land profile is only loaded under its anchor here; its component and data are
		// attached later, in SetUIData.
		m_LandProfileParentObj = m_AnchorLOffsetObj.transform.Find("LandProfileUI").gameObject;
		m_LandProfileUIObj = GL.Inst.LoadCommonLandProfileUI(m_LandProfileParentObj);

        m_PropertyUIObj = m_AnchorMOffsetObj.transform.Find("PropertiesUI").gameObject;
		m_AttackMarkObj = m_PropertyUIObj.transform.Find("Mark/AttackMark").gameObject;
		m_DispatchMarkObj = m_PropertyUIObj.transform.Find("Mark/DispatchMark").gameObject;
		m_ReportResUIObj = m_PropertyUIObj.transform.Find("ReportResUI").gameObject;
		m_ReportTitleLabelObj = m_ReportResUIObj.transform.Find("Title/TitleLabel").gameObject;
		m_ReportParentObj = m_ReportResUIObj.transform.Find("Res/Parent").gameObject;
		m_ReportItemSrcObj = m_ReportResUIObj.transform.Find("Res/ItemUI").gameObject;
		m_ReportMessageLabelObj = m_ReportResUIObj.transform.Find("Res/MessageLabel").gameObject;
		m_DailyResUIObj = m_PropertyUIObj.transform.Find("DailyResUI").gameObject;
		m_DailyTitleLabelObj = m_DailyResUIObj.transform.Find("Title/TitleLabel").gameObject;
		m_DailyParentObj = m_DailyResUIObj.transform.Find("Res/Parent").gameObject;
		m_DailyItemSrcObj = m_DailyResUIObj.transform.Find("Res/ItemUI").gameObject;
		m_DailyMessageLabelObj = m_DailyResUIObj.transform.Find("Res/MessageLabel").gameObject;
		
		m_ManageBtnObj = m_AnchorROffsetObj.transform.Find("ButtonUI/Manage").gameObject;
		m_ManageBtnLabelObj = m_ManageBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;

		m_ReportMessageLabel = m_ReportMessageLabelObj.GetComponent<UILabel>();
		m_DailyMessageLabel = m_DailyMessageLabelObj.GetComponent<UILabel>();
		
		m_ReportTitleLabel = m_ReportTitleLabelObj.GetComponent<UILabel>();
		m_DailyTitleLabel = m_DailyTitleLabelObj.GetComponent<UILabel>();
		m_ManageBtnLabel = m_ManageBtnLabelObj.GetComponent<UILabel>();

		// The two item objects are templates that are cloned per resource, so they stay hidden.
		// The marks start hidden until the action scan shows one.
		m_ReportItemSrcObj.SetActive(false);
		m_DailyItemSrcObj.SetActive(false);
		m_AttackMarkObj.SetActive(false);
		m_DispatchMarkObj.SetActive(false);
    }
	
	protected override void DoStretch()
	{
		base.DoStretch();
	}
	
	void InitScripts()
	{
		// The handler is bound by its method name as a string, so keep this string in step with
		// OnManageBtnClick.
		GL.Inst.InstallButtonEvent(m_ManageBtnObj, this, "OnManageBtnClick");
	}
	
	void SetInitUIData()
	{
		m_ReportTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ReportVilResource);
		m_DailyTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.DailyVilResource);

		// Both sections start with the same "no resource" message; SetResItemData shows it only
		// for a section that ends up with no icons.
		m_ReportMessageLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.NoVilItemResource);
		m_DailyMessageLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.NoVilItemResource);
		
		m_ManageBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.KingdomLandManage);
	}

	void SetUIData()
    {
        // On the first call the object is deactivated before AddComponent. This defers the new
        // component's Awake until m_LandData and the click callback are set, and reactivating the
        // object runs it. Later calls reuse the component and push the new land through
        // UpdateUIData.
        if (m_LandProfileUI == null)
        {
            m_LandProfileUIObj.SetActive(false);
            m_LandProfileUI = m_LandProfileUIObj.AddComponent<PopupCommonLandProfileUI>();
            m_LandProfileUI.m_LandData = m_KingdomLandData;
            // A profile click calls the profile component's own ShowLandInfoPopup.
            m_LandProfileUI.m_ProfileClickCallBack = m_LandProfileUI.ShowLandInfoPopup;
            m_LandProfileUIObj.SetActive(true);
        }
        else
        {
            m_LandProfileUI.m_LandData = m_KingdomLandData;
            m_LandProfileUI.UpdateUIData();
        }

        SetResItemData();
	}
	
	void SetUpdateUIwithActionData()
	{
		// Both marks are cleared first, so a recycled row does not keep marks from the land it
		// showed before.
		m_AttackMarkObj.SetActive(false);
		m_DispatchMarkObj.SetActive(false);
		
		// Only actions that target this territory count. Attack shows the attack mark and keeps
		// scanning. Dispatch shows the dispatch mark and stops, so once a dispatch is found it
		// wins: [Attack, Dispatch] ends on dispatch, and [Dispatch, Attack] never reaches the
		// attack. Other action types are ignored.
		foreach(KingdomActionData.ActionData tmpActionData in m_KingdomActionData.GetEnemyDataList())
		{
			if (tmpActionData.TargetLandData.IsSameTerritory(m_KingdomLandData))
			{
				if (tmpActionData.ActionType == GLEnum.KingdomActionType.Attack)
				{
					m_AttackMarkObj.SetActive(true);
					m_DispatchMarkObj.SetActive(false);
				}
				else if (tmpActionData.ActionType == GLEnum.KingdomActionType.Dispatch)
				{
					m_AttackMarkObj.SetActive(false);
					m_DispatchMarkObj.SetActive(true);
					break;
				}
			}
		}
	}
	
	void SetResItemData()
	{
        // Clones from the previous land are removed before rebuilding; without this, icons would
        // pile up on recycled rows.
        GL.Inst.DestroyChildren(m_ReportParentObj.transform);
        GL.Inst.DestroyChildren(m_DailyParentObj.transform);
		
		ManageInfoData.TerritoryInfoData tmpTerritoryInfoData = DM.Inst.ManageData.GetTerritoryInfoData(m_KingdomLandData.LandType);
		
		// With no info for this land type, both sections stay empty and the message labels keep
		// whatever state they had.
		if (tmpTerritoryInfoData == null)
			return;

		// i counts report icons and gives each one its slot, in the fixed order Gold, Food, Wood,
		// Iron. Zero or negative amounts are skipped without leaving a gap: Gold 0, Food 50, Iron
		// 10 places Food at x = 0 and Iron at x = 120.
		int i = 0;
		if (tmpTerritoryInfoData.GoldCountPerReport > 0)
		{
			SetReportItem(i, GLEnum.ReqResourceType.Gold, tmpTerritoryInfoData.GoldCountPerReport);
			i++;
		}
		
		if (tmpTerritoryInfoData.FoodCountPerReport > 0)
		{
			SetReportItem(i, GLEnum.ReqResourceType.Food, tmpTerritoryInfoData.FoodCountPerReport);
			i++;
		}
		
		if (tmpTerritoryInfoData.WoodCountPerReport > 0)
		{
			SetReportItem(i, GLEnum.ReqResourceType.Wood, tmpTerritoryInfoData.WoodCountPerReport);
			i++;
		}
		
		if (tmpTerritoryInfoData.IronCountPerReport > 0)
		{
			SetReportItem(i, GLEnum.ReqResourceType.Iron, tmpTerritoryInfoData.IronCountPerReport);
			i++;
		}

		// j does the same for daily yields, in the order Water, Fire, Light, Wind, Earth, with its
		// own slot numbering.
		int j = 0;
		
		if (tmpTerritoryInfoData.WaterCountPerDay > 0)
		{
			SetDailyItem(j, GLEnum.ReqResourceType.Water, tmpTerritoryInfoData.WaterCountPerDay);
			j++;
		}
		
		if (tmpTerritoryInfoData.FireCountPerDay > 0)
		{
			SetDailyItem(j, GLEnum.ReqResourceType.Fire, tmpTerritoryInfoData.FireCountPerDay);
			j++;
		}
		
		if (tmpTerritoryInfoData.LightCountPerDay > 0)
		{
			SetDailyItem(j, GLEnum.ReqResourceType.Light, tmpTerritoryInfoData.LightCountPerDay);
			j++;
		}
		
		if (tmpTerritoryInfoData.WindCountPerDay > 0)
		{
			SetDailyItem(j, GLEnum.ReqResourceType.Wind, tmpTerritoryInfoData.WindCountPerDay);
			j++;
		}
		
		if (tmpTerritoryInfoData.EarthCountPerDay > 0)
		{
			SetDailyItem(j, GLEnum.ReqResourceType.Earth, tmpTerritoryInfoData.EarthCountPerDay);
			j++;
		}

		// A section's placeholder message is shown only when no icon was added to it.
		m_ReportMessageLabelObj.SetActive(i == 0);
		m_DailyMessageLabelObj.SetActive(j == 0);
	}
	
	/// <summary>
	/// Clones the report template and keeps it inactive while it is parented, positioned and given
	/// its data. VilResItemUI reads m_ResType and m_InfoText in Start, so they must be set first.
	/// </summary>
	void SetReportItem(int itemCnt, GLEnum.ReqResourceType resType, long resCount)
	{
		GameObject tmpObj = null;
		Vector3 tmpPos = Vector3.zero;
		tmpObj = GameObject.Instantiate(m_ReportItemSrcObj) as GameObject;
		tmpObj.SetActive(false);
		tmpObj.transform.parent = m_ReportParentObj.transform;
		tmpPos.x += (itemCnt*ITEM_RES_GAP);
		tmpObj.transform.localPosition = tmpPos;
		
		VilResItemUI tmpVilResItemUI = tmpObj.AddComponent<VilResItemUI>();
		tmpVilResItemUI.m_ResType = resType;
		// Report text is only the capped count, with no resource name.
		tmpVilResItemUI.m_InfoText = StringUtil.GetCountString(MAX_RES_COUNT, resCount);
		tmpObj.SetActive(true);
	}
	
	void SetDailyItem(int itemCnt, GLEnum.ReqResourceType resType, long resCount)
	{
		GameObject tmpObj = null;
		Vector3 tmpPos = Vector3.zero;
		tmpObj = GameObject.Instantiate(m_DailyItemSrcObj) as GameObject;
		tmpObj.SetActive(false);
		tmpObj.transform.parent = m_DailyParentObj.transform;
		tmpPos.x += (itemCnt*ITEM_DAILY_GAP);
		tmpObj.transform.localPosition = tmpPos;
		
		VilResItemUI tmpVilResItemUI = tmpObj.AddComponent<VilResItemUI>();
		tmpVilResItemUI.m_ResType = resType;
		// Daily text is built from the localized DailyItemFormat, filled with the resource name
		// and the count capped at MAX_DAILY_COUNT.
		tmpVilResItemUI.m_InfoText = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.DailyItemFormat, 
			StringUtil.GetResourceString(resType), StringUtil.GetCountString(MAX_DAILY_COUNT, resCount));
		tmpObj.SetActive(true);
	}
	
	/// <summary>
	/// Plays the click sound, then opens the land info popup for this row's land and flags it as
	/// opened from the list.
	/// </summary>
	void OnManageBtnClick()
	{
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		KingdomLandInfoPopup tmpPopup = GL.Inst.PopupMgr.ShowPopup<KingdomLandInfoPopup>();
		tmpPopup.SelectedLandData = m_KingdomLandData;
		tmpPopup.m_IsOpenFromList = true;
	}

    /// <summary>
    /// Per-icon component created by SetReportItem and SetDailyItem. It reads its two fields once,
    /// in Start, so changes made to them afterwards are never displayed.
    /// </summary>
    class VilResItemUI : MonoBehaviour
    {
        public GLEnum.ReqResourceType m_ResType;
        public string m_InfoText;

        GameObject m_IconSpriteObj;
        GameObject m_TitleLabelObj;

        UISprite m_IconSprite;
        UILabel m_TitleLabel;

        void Start()
        {
            FindObject();
            SetUIData();
        }

        void FindObject()
        {
            m_IconSpriteObj = transform.Find("IconSprite").gameObject;
            m_TitleLabelObj = transform.Find("TitleLabel").gameObject;

            m_IconSprite = m_IconSpriteObj.GetComponent<UISprite>();
            m_TitleLabel = m_TitleLabelObj.GetComponent<UILabel>();
        }

		void SetUIData()
        {
			// The icon sprite name comes from the resource type; the label shows the preformatted
			// text.
			m_IconSprite.spriteName = SNConst.GetResourceIconSpriteName(m_ResType);
			m_TitleLabel.text = m_InfoText;
		}
    }
}
