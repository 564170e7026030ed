/*
 * Fills the dispatch detail popup once, in Start. It caches its labels and the hidden hero item
 * template, widens the hero list's clip region to the screen, and writes the dispatch land's name,
 * lord and address. It then clones the template once for each hero GetDispatchList returns. That
 * method widens a corps dispatch to the corps members found in m_TerritoryData. m_PopupPanel and
 * m_DispatchHeroData must be set before Start runs, and m_TerritoryData too for a corps dispatch.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Body of DispatchDetailPopup: the land the heroes were dispatched to and every hero of the
/// dispatch (the whole corps for a corps dispatch) with its corps strength and HP.
/// </summary>
[AddComponentMenu("Project/Popup/DispatchDetailPopup/DispatchDetailPopupContentsUI")]
public class DispatchDetailPopupContentsUI : MonoBehaviour
{
	/// <summary>
	/// These are the limits passed to StringUtil.GetCountString for the attack, armor and unit
	/// counts and for both HP values. ITEM_GAP is the vertical space between stacked hero items.
	/// </summary>
	private const long COUNT_MAX = 999999999;
	private const long COUNT_MAX_HP = 99999;
	private const float ITEM_GAP = 5f;

	public DispatchDetailPopup m_MainPopup;
	public UIPanel m_PopupPanel;
	public TerritoryData m_TerritoryData;
	public DispatchHeroData m_DispatchHeroData;

	private GameObject m_ItemPanelObj;
	private GameObject m_HeroItemSrcObj;

	private UIPanel m_ItemPanel;
	private UIScrollView m_ItemScrollView;
	private UILabel m_TerritoryTitleLabel;
	private UILabel m_TerritoryTextLabel;
	private UILabel m_LordTitleLabel;
	private UILabel m_LordTextLabel;
	private UILabel m_AddrTitleLabel;
	private UILabel m_AddrTextLabel;
	private float m_ItemHeight;

	/// <summary>
	/// FindGameObjects must run first, since every later step uses the labels, panel and template
	/// it caches. The template is hidden there, so only the clones made by SetHeroListItem show.
	/// </summary>
	void Start()
	{
		FindGameObjects();
		DoStretch();
		SetLandUIData();
		SetHeroListItem();
	}

	private void FindGameObjects()
	{
		Transform offset = transform.Find("Anchor_TL/Offset");

		Transform landUI = offset.Find("LandUI");
		m_TerritoryTitleLabel = landUI.Find("Territory/LabelOffset/TitleLabel").GetComponent<UILabel>();
		m_TerritoryTextLabel = landUI.Find("Territory/LabelOffset/TextLabel").GetComponent<UILabel>();
		m_LordTitleLabel = landUI.Find("Lord/LabelOffset/TitleLabel").GetComponent<UILabel>();
		m_LordTextLabel = landUI.Find("Lord/LabelOffset/TextLabel").GetComponent<UILabel>();
		m_AddrTitleLabel = landUI.Find("Addr/LabelOffset/TitleLabel").GetComponent<UILabel>();
		m_AddrTextLabel = landUI.Find("Addr/LabelOffset/TextLabel").GetComponent<UILabel>();

		m_ItemPanelObj = offset.Find("HeroItemPanel").gameObject;
		m_HeroItemSrcObj = m_ItemPanelObj.transform.Find("HeroItemUI").gameObject;
		m_ItemPanel = m_ItemPanelObj.GetComponent<UIPanel>();
		m_ItemScrollView = m_ItemPanelObj.GetComponent<UIScrollView>();
		// The row height comes from the template background's collider, so the spacing follows the
		// prefab.
		m_ItemHeight = m_HeroItemSrcObj.transform.Find("BGSprite").GetComponent<BoxCollider>().size.y;

		// Draws the hero list above the popup panel that holds it.
		m_ItemPanel.depth = m_PopupPanel.depth + 1;
		m_HeroItemSrcObj.SetActive(false);
	}

	private void DoStretch()
	{
		// The clip starts at the panel origin: a width of 1280 gives z = 1190 and x = 595.
		Vector4 clipRegion = m_ItemPanel.baseClipRegion;
		clipRegion.z = GL.Inst.UICameraScreenSize.x - 90.0f;
		clipRegion.x = clipRegion.z / 2.0f;
		m_ItemPanel.baseClipRegion = clipRegion;
	}

	private void SetLandUIData()
	{
		KingdomData.NeighborLandData landData = m_DispatchHeroData.DispatchLandData;
		string delimiterSimbol = StringUtil.GetDelimiterSimbol();

		m_TerritoryTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.KingdomAddLord) + delimiterSimbol;
		m_LordTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.KingdomLordName) + delimiterSimbol;
		m_AddrTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.KingdomAddr) + delimiterSimbol;

		// A dispatch without land data shows empty texts instead of failing on null.
		m_TerritoryTextLabel.text = (landData == null) ? string.Empty : landData.LandNameForUI;
		m_LordTextLabel.text = (landData == null) ? string.Empty : landData.UserNickName;
		m_AddrTextLabel.text = (landData == null) ? string.Empty : landData.AddrString;
	}

	/// <summary>
	/// A corps dispatch lists every dispatched hero of the same corps; otherwise only this hero.
	/// </summary>
	private List<DispatchHeroData> GetDispatchList()
	{
		List<DispatchHeroData> dispatchList = new List<DispatchHeroData>();

		if (m_DispatchHeroData.IsCorps)
		{
			foreach (DispatchHeroData dispatchData in m_TerritoryData.GetDispatchDataList())
			{
				// Heroes whose TerritoryHeroData is null (not found in their territory) are
				// skipped, so SetHeroListItem can read it without a check.
				if (dispatchData.CorpsID == m_DispatchHeroData.CorpsID && dispatchData.TerritoryHeroData != null)
					dispatchList.Add(dispatchData);
			}
		}

		// If the corps search found nothing, or the dispatch is not a corps, the popup's own hero
		// is shown alone, provided its territory still has it. Otherwise the list stays empty and
		// no item is made.
		if (dispatchList.Count == 0 && m_DispatchHeroData.TerritoryHeroData != null)
			dispatchList.Add(m_DispatchHeroData);

		return dispatchList;
	}

	private void SetHeroListItem()
	{
		int index = 0;
		foreach (DispatchHeroData dispatchData in GetDispatchList())
		{
			TerritoryHeroData heroData = dispatchData.TerritoryHeroData;
			TerritoryData heroTerritory = dispatchData.CurrTerritory;

			GameObject itemObj = Instantiate(m_HeroItemSrcObj);
			itemObj.transform.parent = m_HeroItemSrcObj.transform.parent;
			itemObj.transform.localScale = m_HeroItemSrcObj.transform.localScale;
			Vector3 pos = m_HeroItemSrcObj.transform.localPosition;
			// index++ leaves the first clone at the template's own position. With an item height
			// of 100, the third clone (index 2) sits (100 + 5) * 2 = 210 below it.
			pos.y -= (m_ItemHeight + ITEM_GAP) * index++;
			itemObj.transform.localPosition = pos;

			GameObject profileObj = GL.Inst.LoadCommonHeroProfileUI(itemObj.transform.Find("ProfileUI").gameObject);
			// The profile stays inactive while the component is added and filled, so the component
			// starts only once its fields are set.
			profileObj.SetActive(false);
			PopupCommonHeroProfileUI profileUI = profileObj.AddComponent<PopupCommonHeroProfileUI>();
			profileUI.m_TerritoryData = heroTerritory;
			profileUI.m_HeroUnitData = heroData;
			profileUI.m_HeroLevel = heroData.Level;
			// heroTerritory is not null here, because a non-null TerritoryHeroData is only found
			// through the hero's current territory.
			profileUI.m_UserNickName = heroTerritory.UserInfoData.NickName;
			profileObj.SetActive(true);

			Transform propertiesUI = itemObj.transform.Find("PropertiesUI");
			propertiesUI.Find("Attack/LabelOffset/CountLabel").GetComponent<UILabel>().text = StringUtil.GetCountString(COUNT_MAX, heroData.GetCorpsAttackPoint());
			propertiesUI.Find("Armor/LabelOffset/CountLabel").GetComponent<UILabel>().text = StringUtil.GetCountString(COUNT_MAX, heroData.GetCorpsArmorPoint());
			propertiesUI.Find("ArmUnit/LabelOffset/CountLabel").GetComponent<UILabel>().text = StringUtil.GetCountString(COUNT_MAX, heroData.GetCorpsUnitCount());

			long hitPoint = heroData.HitPoint;
			long hitPointMax = heroData.HitPointMax;
			propertiesUI.Find("HP/LabelOffset/CountLabel").GetComponent<UILabel>().text = string.Format("{0}/{1}", StringUtil.GetCountString(COUNT_MAX_HP, hitPoint), StringUtil.GetCountString(COUNT_MAX_HP, hitPointMax));
			// A zero maximum gives an empty bar instead of dividing by it; 300 of 1200 HP gives
			// 0.25.
			propertiesUI.Find("HP/ProgressBar").GetComponent<UISlider>().value = (hitPointMax > 0) ? (float)hitPoint / (float)hitPointMax : 0f;

			itemObj.SetActive(true);
		}

		// Resets the scroll view only after every item is placed, so it fits the new content.
		m_ItemScrollView.ResetPosition();
	}
}
