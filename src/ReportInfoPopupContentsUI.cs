/*
 * Builds one row for each report kind from Trade to Tech whose earliest running work still has
 * time left, copied from the template found in Start, and sizes the owning popup to the row count.
 * Every second, Update rewrites each row's time label, and when any kind reaches zero the whole
 * list is rebuilt so that row drops out. m_ReportInfoPopup and m_TerritoryData have to be set
 * before Start, since the first build reads both.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Body of ReportInfoPopup: one row for each report kind that is under way in the territory, with
/// the time left until it ends. The temple row also has a button that opens the temple. The popup
/// grows or shrinks with the number of rows.
/// </summary>
[AddComponentMenu("Project/Popup/ReportInfoPopup/ReportInfoPopupContentsUI")]
public class ReportInfoPopupContentsUI : MonoBehaviour
{
	private const float BASE_POPUP_HEIGHT = 215f;
	private const float ROW_GAP = 5f;
	private const float TIME_UPDATE_INTERVAL = 1.0f;

	public ReportInfoPopup m_ReportInfoPopup;
	public TerritoryData m_TerritoryData;

	private GameObject m_ItemSrcObj;
	private GameObject m_MessageUIObj;
	private UILabel m_MessageLabel;
	private float m_ItemHeight;

	/// <summary>
	/// Rows and their time labels are rebuilt together; the dictionary keys each label by its
	/// report kind so Update can recompute its time.
	/// </summary>
	private List<GameObject> m_ItemObjList = new List<GameObject>();
	private Dictionary<GLEnum.ReportInfoType, UILabel> m_TimeLabelDict = new Dictionary<GLEnum.ReportInfoType, UILabel>();
	private float m_ElapsedTime;

	void Start()
	{
		FindGameObjects();
		ResetUIData();
	}

	void Update()
	{
		// Nothing runs until Start has found the template.
		if (m_ItemSrcObj == null)
			return;

		m_ElapsedTime += Time.deltaTime;
		if (m_ElapsedTime < TIME_UPDATE_INTERVAL)
			return;
		m_ElapsedTime = 0f;

		// A row whose work has ended makes the list be built again without it.
		foreach (KeyValuePair<GLEnum.ReportInfoType, UILabel> pair in m_TimeLabelDict)
		{
			long remainSeconds = GetRemainSeconds(pair.Key);
			if (remainSeconds <= 0)
			{
				// ResetUIData clears m_TimeLabelDict, so returning at once keeps the foreach from
				// going on over a changed dictionary, which would throw.
				ResetUIData();
				return;
			}
			pair.Value.text = StringUtil.GetBuildTimeString(GL.Inst.TimeMgr.GetTimeSpan(remainSeconds));
		}
	}

	/// <summary>
	/// Builds the rows again.
	/// </summary>
	public void ResetUIData()
	{
		if (m_ItemSrcObj == null)
			return;

		foreach (GameObject itemObj in m_ItemObjList)
			Destroy(itemObj);
		m_ItemObjList.Clear();
		m_TimeLabelDict.Clear();

		// Walks every enum value from Trade to Tech in numeric order, so rows appear in that
		// order; kinds with no time left get no row.
		for (GLEnum.ReportInfoType type = GLEnum.ReportInfoType.Trade; type <= GLEnum.ReportInfoType.Tech; type++)
		{
			long remainSeconds = GetRemainSeconds(type);
			if (remainSeconds > 0)
				AddItem(type, remainSeconds);
		}

		m_MessageLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.NoReportInfoMessage);
		m_MessageUIObj.SetActive(m_ItemObjList.Count == 0);

		// One row's height is always kept for the message, e.g. with rows 60 high, none or one row
		// gives 215 + 65 = 280 and three give 215 + 65 * 3 = 410.
		int rowCount = Mathf.Max(m_ItemObjList.Count, 1);
		m_ReportInfoPopup.UpdatePopupHeight(BASE_POPUP_HEIGHT + (m_ItemHeight + ROW_GAP) * rowCount);
	}

	public void RefreshUIData()
	{
		ResetUIData();
	}

	private void FindGameObjects()
	{
		Transform anchorM = transform.Find("Anchor_MM/Offset/Anchor_M");
		m_ItemSrcObj = anchorM.Find("ItemListUI/ReportItemUI").gameObject;
		m_MessageUIObj = anchorM.Find("MessageUI").gameObject;
		m_MessageLabel = m_MessageUIObj.transform.Find("LabelOffset/MessageLabel").GetComponent<UILabel>();
		// The row height comes from the template background's collider, so row spacing follows
		// that collider's size.
		m_ItemHeight = m_ItemSrcObj.transform.Find("BGSprite").GetComponent<BoxCollider>().size.y;

		m_ItemSrcObj.SetActive(false);
	}

	private void AddItem(GLEnum.ReportInfoType type, long remainSeconds)
	{
		GameObject itemObj = Instantiate(m_ItemSrcObj);
		itemObj.transform.parent = m_ItemSrcObj.transform.parent;
		itemObj.transform.localScale = m_ItemSrcObj.transform.localScale;
		Vector3 pos = m_ItemSrcObj.transform.localPosition;
		// Each row sits one row height plus the gap below the previous one; with height 60, the
		// third row (two already listed) is 130 below the template.
		pos.y -= (m_ItemHeight + ROW_GAP) * m_ItemObjList.Count;
		itemObj.transform.localPosition = pos;
		itemObj.name = type.ToString();

		itemObj.transform.Find("LabelOffset/TitleLabel").GetComponent<UILabel>().text = StringUtil.GetReportString(type);
		UILabel timeLabel = itemObj.transform.Find("LabelOffset/TimeLabel").GetComponent<UILabel>();
		timeLabel.text = StringUtil.GetBuildTimeString(GL.Inst.TimeMgr.GetTimeSpan(remainSeconds));
		// Add throws on a repeated kind; each rebuild clears the dictionary first and visits each
		// kind once.
		m_TimeLabelDict.Add(type, timeLabel);

		// Only the temple row offers a way there.
		GameObject goBtnObj = itemObj.transform.Find("GoBtn").gameObject;
		goBtnObj.SetActive(type == GLEnum.ReportInfoType.Temple);
		if (type == GLEnum.ReportInfoType.Temple)
		{
			goBtnObj.transform.Find("LabelOffset/BtnLabel").GetComponent<UILabel>().text = StringUtil.GetReportBtnString(type);
			GL.Inst.InstallButtonMsg(goBtnObj, gameObject, "OnTempleGoBtnClick");
		}

		itemObj.SetActive(true);
		m_ItemObjList.Add(itemObj);
	}

	/// <summary>
	/// Seconds until the earliest running work of the kind ends; 0 when nothing of it runs.
	/// Training reports have no running work kept in the territory.
	/// </summary>
	private long GetRemainSeconds(GLEnum.ReportInfoType type)
	{
		long remainSeconds = 0;

		switch (type)
		{
		case GLEnum.ReportInfoType.Trade:
			// Each list keeps its smallest positive time, e.g. 0, 120 and 45 seconds give 0, then
			// 120, then 45.
			foreach (TerritoryData.TradeData data in m_TerritoryData.GetNeighborTradeDataList())
				remainSeconds = MinPositive(remainSeconds, data.RemainingSeconds);
			break;
		case GLEnum.ReportInfoType.Temple:
			remainSeconds = m_TerritoryData.TempleHeroRemainingSeconds;
			break;
		case GLEnum.ReportInfoType.Shield:
			remainSeconds = m_TerritoryData.GetShieldRemainSeconds();
			break;
		case GLEnum.ReportInfoType.Construct:
			foreach (TerritoryData.LandData data in m_TerritoryData.GetLandDataList())
				remainSeconds = MinPositive(remainSeconds, data.RemainingSeconds);
			break;
		case GLEnum.ReportInfoType.ArmUnit:
			foreach (TerritoryData.ArmUnitDrillData data in m_TerritoryData.GetArmUnitDrillDataList())
				remainSeconds = MinPositive(remainSeconds, data.RemainingSeconds);
			break;
		case GLEnum.ReportInfoType.Tech:
			foreach (TerritoryData.TechResearchData data in m_TerritoryData.GetResearchDataList())
				remainSeconds = MinPositive(remainSeconds, data.RemainingSeconds);
			break;
		}

		return remainSeconds;
	}

	/// <summary>
	/// A current value of 0 or less means nothing has been found yet, so the first positive value
	/// is taken as it is; values of 0 or less never replace it.
	/// </summary>
	private static long MinPositive(long current, long value)
	{
		if (value <= 0)
			return current;
		return (current <= 0) ? value : System.Math.Min(current, value);
	}

	private void OnTempleGoBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		TempleInfoPopup popup = GL.Inst.PopupMgr.ShowPopup<TempleInfoPopup>();
		popup.SelectedLandData = m_TerritoryData.GetLandData(GLEnum.BuildingType.Temple);
		popup.ActiveTab = GLEnum.TempleInfoType.Employ;

		m_ReportInfoPopup.ClosePopup();
	}
}
