/*
 * Start sets the count to one, loads the shared item profile into its slot, wires the minus, plus
 * and buy buttons and shows the description. Each count change redraws the count and the price. A
 * buy first checks diamonds on the client for diamond-paid items, then sends the count and
 * territory to the server; the reply's code picks a message, the lack-of-diamond offer or, on
 * success, the callback and the popup's close. The public fields are set by the popup and read
 * from Start on.
 */
using System;
using UnityEngine;

/// <summary>
/// Body of ShopItemExtensionPopup: extends a timed shop item (e.g. a territory's protection) by a
/// chosen number of periods. The price is the item's pay count times the count; a successful buy
/// runs m_ActionBuySuccessCallBack and closes the popup, a lack of diamonds offers the cash tab.
/// </summary>
public class ShopItemExtensionPopupContentsUI : MonoBehaviour
{
	/// <summary>
	/// The count stays within MIN_COUNT to MAX_COUNT, that is 1 to 99 periods.
	/// </summary>
	private const int	MIN_COUNT = 1;
	private const int	MAX_COUNT = 99;
	private const long	MAX_PRICE = 99999999;

	public ShopItemExtensionPopup	m_ShopItemExtensionPopup;
	public ShopItemData				m_ShopItemData;
	public UserInfoData				m_UserInfoData;
	public KingdomData.LandData		m_KingdomLandData;
	public Action					m_ActionBuySuccessCallBack;

	private int			m_Count;

	private GameObject	m_ProfileUIObj;
	private GameObject	m_MinusBtnObj;
	private GameObject	m_PlusBtnObj;
	private GameObject	m_BuyBtnObj;
	private UILabel		m_DescLabel;
	private UILabel		m_CountLabel;
	private UILabel		m_PriceLabel;
	private UILabel		m_BuyBtnLabel;

	void Start()
	{
		// Set before SetUIData so that the first price shown is for one period.
		m_Count = MIN_COUNT;

		FindGameObjects();
		InitScripts();
		SetUIData();
	}

	void FindGameObjects()
	{
		Transform anchorM = transform.Find("Anchor_MM/Offset/Anchor_M");
		// The profile UI must exist before InitScripts attaches the item data to it, so
		// FindGameObjects runs first.
		m_ProfileUIObj = GL.Inst.LoadCommonShopItemProfileUI(anchorM.Find("ProfileUI").gameObject);
		m_DescLabel = anchorM.Find("DescUI/LabelOffset/DescLabel").GetComponent<UILabel>();
		m_MinusBtnObj = anchorM.Find("CountUI/MinusBtn").gameObject;
		m_PlusBtnObj = anchorM.Find("CountUI/PlusBtn").gameObject;
		m_CountLabel = anchorM.Find("CountUI/LabelOffset/CountLabel").GetComponent<UILabel>();
		m_BuyBtnObj = anchorM.Find("ButtonUI/BuyBtn").gameObject;
		m_PriceLabel = m_BuyBtnObj.transform.Find("LabelOffset/PriceLabel").GetComponent<UILabel>();
		m_BuyBtnLabel = m_BuyBtnObj.transform.Find("LabelOffset/BtnLabel").GetComponent<UILabel>();
	}

	void InitScripts()
	{
		PopupCommonShopItemProfileUI.Attach(m_ProfileUIObj, m_ShopItemData);

		GL.Inst.InstallButtonMsg(m_MinusBtnObj, gameObject, "OnMinusBtnClick");
		GL.Inst.InstallButtonMsg(m_PlusBtnObj, gameObject, "OnPlusBtnClick");
		GL.Inst.InstallButtonMsg(m_BuyBtnObj, gameObject, "OnBuyBtnClick");
	}

	void SetUIData()
	{
		m_DescLabel.text = m_ShopItemData.Description;
		m_BuyBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Extend);
		UpdateCountUI();
	}

	private long Price
	{
		// The product is rounded up to a whole number; for instance, if PayCount were 2.5 and the
		// count 3, 7.5 would become a price of 8.
		get { return (long)Math.Ceiling(m_ShopItemData.PayCount * m_Count); }
	}

	void UpdateCountUI()
	{
		m_CountLabel.text = m_Count.ToString();
		m_PriceLabel.text = StringUtil.GetCountString(MAX_PRICE, Price);
	}

	void OnMinusBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		// At the lower bound the count stays 1, yet the sound still plays and the labels are
		// redrawn.
		m_Count = Math.Max(MIN_COUNT, m_Count - 1);
		UpdateCountUI();
	}

	void OnPlusBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		// At 99 the count stays 99, and the price does not rise any further.
		m_Count = Math.Min(MAX_COUNT, m_Count + 1);
		UpdateCountUI();
	}

	void OnBuyBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		// Only diamond-paid items are checked here; other pay types go straight to the server, and
		// a lack of diamonds reported by the server is handled in the callback.
		if (m_ShopItemData.PayType == GLEnum.ShopItemPayType.Diamond && m_UserInfoData.DiamondCount < Price)
		{
			ShowLackDiamond();
			return;
		}

		// A land from the kingdom map names its own territory; otherwise the current one.
		long territoryID = (m_KingdomLandData != null) ? m_KingdomLandData.TerritoryID : m_UserInfoData.CurrTerritoryData.TerritoryID;

		// The loading popup stays up until the reply passes CheckNTCommonCBData in
		// BuyShopItemCallBack.
		GL.Inst.ShowLoadingPopup();
		GL.Inst.HttpNetMgr.BuyShopItem(m_ShopItemData.ID, territoryID, string.Empty, m_Count, BuyShopItemCallBack);
	}

	void ShowLackDiamond()
	{
		// OK moves the popup to its cash tab; Cancel leaves everything as it is.
		GL.Inst.ShowConfirmPopup(GLEnum.MessageStringType.BuyItemLackDiamondTitle, GLEnum.MessageStringType.BuyItemLackDiamondMessage, (bool isOK) =>
		{
			if (isOK)
				m_ShopItemExtensionPopup.MoveCashTab();
		});
	}

	void BuyShopItemCallBack(CommonCBData cbData)
	{
		// Only a reply that passes this check hides the loading popup and has its result code
		// read.
		if (GL.Inst.CheckNTCommonCBData(cbData))
		{
			GL.Inst.HideLoadingPopup();

			BuyShopItemCBData realCBData = cbData as BuyShopItemCBData;
			// Codes that are not listed fall through to the generic no-result-code alert.
			switch ((BuyShopItemCBData.ERRORCODE)realCBData.BuyItemResCode)
			{
				case BuyShopItemCBData.ERRORCODE.OK:
					GL.Inst.ShowInstantMessage(GLEnum.MessageStringType.BuyItemSucceedMessage);
					// The success callback runs before ClosePopup, while the popup still exists.
					if (m_ActionBuySuccessCallBack != null)
						m_ActionBuySuccessCallBack();
					m_ShopItemExtensionPopup.ClosePopup();
					break;
				case BuyShopItemCBData.ERRORCODE.ERROR_INVALID_TARGET:
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.InvalidTargetMessage);
					break;
				case BuyShopItemCBData.ERRORCODE.ERROR_LACK_DIAMOND:
					ShowLackDiamond();
					break;
				case BuyShopItemCBData.ERRORCODE.ERROR_NO_ABNORMAL_STATE:
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.BuyItemFailShieldTitle, GLEnum.MessageStringType.BuyItemFailShieldMessage);
					break;
				default:
					GL.Inst.ShowNoResCodeAlertPopup();
					break;
			}
		}
	}
}
