/*
 * Shows four label pairs for a territory's trade figures. FindGameObject binds the labels under
 * the base class's offset object, Awake writes the localized titles and draws the counts once, and
 * UpdateUI rewrites only the count labels from m_TerritoryData, so it can be called again whenever
 * the data changes.
 */
using UnityEngine;

/// <summary>
/// Trade management panel of the trade post popup: the goods in store against the storage size,
/// goods made per day, trades that can still be made, and the gold earned from trade. UpdateUI
/// redraws it when the territory's trade data changes.
/// </summary>
public class TradeManageItemUI : PopupCommonItemUIBase
{
	/// <summary>
	/// Passed as the first argument of every GetCountString call in UpdateUI; the trade count alone
	/// is written with plain ToString.
	/// </summary>
	private const long MAX_COUNT = 999999999;

	/// <summary>
	/// Must be set before Awake runs, because Awake ends with UpdateUI, which reads it for every
	/// count.
	/// </summary>
	public TerritoryData					m_TerritoryData;
	public TradePostInfoPopupContentsUI		m_TradePostInfoPopupContentsUI;

	private UILabel	m_GoodsTitleLabel;
	private UILabel	m_GoodsCountLabel;
	private UILabel	m_GoodsPerDayTitleLabel;
	private UILabel	m_GoodsPerDayLabel;
	private UILabel	m_TradeCountTitleLabel;
	private UILabel	m_TradeCountLabel;
	private UILabel	m_TradeGoldTitleLabel;
	private UILabel	m_TradeGoldLabel;

	protected override void Awake()
	{
		base.Awake();

		// Titles are written only here; UpdateUI never touches them.
		m_GoodsTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.TradeGoods);
		m_GoodsPerDayTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.RewardTradeGoods);
		m_TradeCountTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ReqTrade);
		m_TradeGoldTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.TradeGold);

		UpdateUI();
	}

	protected override void FindGameObject()
	{
		base.FindGameObject();

		// Each row holds a TitleLabel and a CountLabel; if a path is missing, Find returns null
		// and the GetComponent call throws.
		Transform offset = m_AnchorLOffsetObj.transform;
		m_GoodsTitleLabel = offset.Find("Goods/TitleLabel").GetComponent<UILabel>();
		m_GoodsCountLabel = offset.Find("Goods/CountLabel").GetComponent<UILabel>();
		m_GoodsPerDayTitleLabel = offset.Find("GoodsPerDay/TitleLabel").GetComponent<UILabel>();
		m_GoodsPerDayLabel = offset.Find("GoodsPerDay/CountLabel").GetComponent<UILabel>();
		m_TradeCountTitleLabel = offset.Find("TradeCount/TitleLabel").GetComponent<UILabel>();
		m_TradeCountLabel = offset.Find("TradeCount/CountLabel").GetComponent<UILabel>();
		m_TradeGoldTitleLabel = offset.Find("TradeGold/TitleLabel").GetComponent<UILabel>();
		m_TradeGoldLabel = offset.Find("TradeGold/CountLabel").GetComponent<UILabel>();
	}

	public void UpdateUI()
	{
		// Shows goods held over storage size, e.g. 120 goods in a 500 store gives "120/500", each
		// side formatted with the same limit.
		m_GoodsCountLabel.text = string.Format("{0}/{1}", StringUtil.GetCountString(MAX_COUNT, m_TerritoryData.UIGoodsCount),
			StringUtil.GetCountString(MAX_COUNT, m_TerritoryData.TradeGoodsStorageCount));
		m_GoodsPerDayLabel.text = StringUtil.GetCountString(MAX_COUNT, m_TerritoryData.UIGoodsCountPerDay);
		m_TradeCountLabel.text = m_TerritoryData.TradePossibleCount.ToString();
		m_TradeGoldLabel.text = StringUtil.GetCountString(MAX_COUNT, m_TerritoryData.TotalTradeGoldCount);
	}
}
