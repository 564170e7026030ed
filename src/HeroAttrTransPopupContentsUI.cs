using UnityEngine;

/// <summary>
/// Owns the content swap of the attribute transfer popup: pick the giving hero (SelectHero), pick
/// the attributes (SelectProperty), then run the transfer (TransProperty). Only one content exists
/// at a time; each is cloned from its hidden template. A popup opened with both heroes and both
/// slots resumes the pending transfer. The popup sets the public fields before Start runs.
/// </summary>
[AddComponentMenu("Project/Popup/HeroAttrTransPopup/HeroAttrTransPopupContentsUI")]
public class HeroAttrTransPopupContentsUI : MonoBehaviour
{
	public HeroAttrTransPopup m_HeroAttrTransPopup;
	public UIPanel m_PopupPanel;
	public TerritoryData m_TerritoryData;
	public TerritoryHeroData m_TargetHeroData;
	public TerritoryHeroData m_TransHeroData;
	public int m_TargetPropertySlotID = -1;
	public int m_TransPropertySlotID = -1;

	private GameObject m_SelectHeroUISrcObj;
	private GameObject m_SelectPropertyUISrcObj;
	private GameObject m_TransPropertyUISrcObj;
	private GameObject m_CurContentsUIObj;

	/// <summary>
	/// Stats sent back by a cancelled transfer; the next SelectProperty content animates them once.
	/// </summary>
	private HeroUnitData.UpdateStat m_UpdateStat;

	private void Start()
	{
		Transform anchor = transform.Find("Anchor_MM/Offset/Anchor_M");
		m_SelectHeroUISrcObj = anchor.Find("SelectHeroUI").gameObject;
		m_SelectPropertyUISrcObj = anchor.Find("SelectPropertyUI").gameObject;
		m_TransPropertyUISrcObj = anchor.Find("TransPropertyUI").gameObject;

		m_SelectHeroUISrcObj.SetActive(false);
		m_SelectPropertyUISrcObj.SetActive(false);
		m_TransPropertyUISrcObj.SetActive(false);

		bool isPending = m_TransHeroData != null && m_TargetPropertySlotID != -1 && m_TransPropertySlotID != -1;
		SetContentsType(isPending ? GLEnum.HeroAttrTransPopupType.TransProperty : GLEnum.HeroAttrTransPopupType.SelectHero);
	}

	/// <summary>
	/// The clone stays inactive while its component is added and its fields set, since the contents
	/// read them in Awake.
	/// </summary>
	public void SetContentsType(GLEnum.HeroAttrTransPopupType type)
	{
		if (m_CurContentsUIObj != null)
		{
			Destroy(m_CurContentsUIObj);
			m_CurContentsUIObj = null;
		}

		switch (type)
		{
		case GLEnum.HeroAttrTransPopupType.SelectHero:
			{
				m_CurContentsUIObj = CloneContents(m_SelectHeroUISrcObj);
				HeroAttrTransPopupSelectHeroUI ui = m_CurContentsUIObj.AddComponent<HeroAttrTransPopupSelectHeroUI>();
				ui.m_ContentsUI = this;
				ui.m_PopupPanel = m_PopupPanel;
				ui.m_TerritoryData = m_TerritoryData;
				ui.m_TargetHeroData = m_TargetHeroData;
				ui.m_SelectTransHeroDataCallBack = OnSelectTransHero;
			}
			break;

		case GLEnum.HeroAttrTransPopupType.SelectProperty:
			{
				m_CurContentsUIObj = CloneContents(m_SelectPropertyUISrcObj);
				HeroAttrTransPopupSelectPropertyUI ui = m_CurContentsUIObj.AddComponent<HeroAttrTransPopupSelectPropertyUI>();
				ui.m_ContentsUI = this;
				ui.m_PopupPanel = m_PopupPanel;
				ui.m_TerritoryData = m_TerritoryData;
				ui.m_TargetHeroData = m_TargetHeroData;
				ui.m_TransHeroData = m_TransHeroData;
				ui.m_UpdateStat = m_UpdateStat;
				m_UpdateStat = null;
			}
			break;

		case GLEnum.HeroAttrTransPopupType.TransProperty:
			{
				m_CurContentsUIObj = CloneContents(m_TransPropertyUISrcObj);
				HeroAttrTransPopupTransPropertyUI ui = m_CurContentsUIObj.AddComponent<HeroAttrTransPopupTransPropertyUI>();
				ui.m_ContentsUI = this;
				ui.m_PopupPanel = m_PopupPanel;
				ui.m_TerritoryData = m_TerritoryData;
				ui.m_TargetHeroData = m_TargetHeroData;
				ui.m_TransHeroData = m_TransHeroData;
				ui.m_TargetPropertySlotID = m_TargetPropertySlotID;
				ui.m_TransPropertySlotID = m_TransPropertySlotID;
				ui.m_CancelTrasmission = CancelTransmission;
			}
			break;

		default:
			return;
		}

		m_CurContentsUIObj.SetActive(true);
	}

	public void ClosePopup()
	{
		m_HeroAttrTransPopup.ClosePopup();
	}

	private GameObject CloneContents(GameObject srcObj)
	{
		GameObject obj = (GameObject)Instantiate(srcObj);
		obj.transform.parent = srcObj.transform.parent;
		obj.transform.localPosition = srcObj.transform.localPosition;
		obj.transform.localScale = srcObj.transform.localScale;
		obj.SetActive(false);
		return obj;
	}

	private void OnSelectTransHero(TerritoryHeroData heroData)
	{
		m_TransHeroData = heroData;
		SetContentsType(GLEnum.HeroAttrTransPopupType.SelectProperty);
	}

	private void CancelTransmission()
	{
		GL.Inst.ShowLoadingPopup();
		GL.Inst.HttpNetMgr.HeroAttributeTransCancel(HeroAttributeTransCancelCallBack);
	}

	/// <summary>
	/// A cancelled transfer goes back to the attribute choice with the stats the server returned.
	/// </summary>
	private void HeroAttributeTransCancelCallBack(CommonCBData cbData)
	{
		if (!GL.Inst.CheckNTCommonCBData(cbData))
			return;
		GL.Inst.HideLoadingPopup();

		HeroAttributeTransCancelCBData cancelCBData = cbData as HeroAttributeTransCancelCBData;
		if (cancelCBData.CancelResCode != (int)GL.ErrorCode.SUCCESS)
		{
			GL.Inst.ShowNoResCodeAlertPopup();
			return;
		}

		m_TerritoryData.ClearheroAttrData();
		m_TargetPropertySlotID = -1;
		m_TransPropertySlotID = -1;
		m_UpdateStat = cancelCBData.UpdateStat;
		SetContentsType(GLEnum.HeroAttrTransPopupType.SelectProperty);
	}
}
