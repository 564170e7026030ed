/*
 * Wraps one general shop record from the code data, copying its fields once in the constructor and
 * resolving names and descriptions through the localization format codes on each read. Only
 * IsPurchase can change after construction, and it feeds the sort, so callers set it before
 * sorting. Cash-priced items reach their ShopItemCashData through ItemVariable1. CompareTo applies
 * keys in turn: premium quests first, then purchasable items, category, item type, pay type, item
 * count and ID.
 */
using System;
using UnityEngine;

public class ShopItemData : IShopItemData, IComparable<ShopItemData>
{
	private int m_ID;
	// 상품 유형(PVP, PVE, Event 등등 - 아이템 분류타입)
	private GLEnum.ShopItemCategory m_Category;
	// 기간제, 소모제 등등 - 아이템 사용타입
	private GLEnum.ShopItemType m_ItemType;

	// 상품 가격 타입(2019.07)
	private GLEnum.ShopItemRangeType m_ItemRange;
	
	// 캐쉬/일반화폐 구매 구분(CashPay-ItemData-CashPayData)
	private GLEnum.ShopPayCalcType m_PayCalcType;
	private GLEnum.ShopItemPayType m_PayType;

	private double m_ItemCount;	// 상품 갯수

	private int m_VIPPoint;	// 잔여 캐시를 VIP포인트로 변환

	private double m_PayCount;

	private long m_DurationTime;

	private long m_NameFmID;
	private long m_DescriptionFmID;
	private string m_ProfileSprite;
	// 상품 구매화면에 나오는 아이콘 Sprite. 프로필용 Sprite와는 다를 수 있음
	private string m_IconSprite;

	private double m_ItemVariable1;

	private bool m_PackageFlag;

	/// <summary>
	/// The constructor does not set this; it stays false until assigned through IsPurchase.
	/// </summary>
	private bool m_IsPurchase;
	
	// 상품 표시 조건 아이디
	private int m_ShowConditionID;
	
	// 영주대전 상점 구입 가능 여부
	private bool m_IsShrinePurchase;

	public ShopItemData(JStruct.ShopItemCodeData.ShopItemData shopItemData)
	{
		m_ID = shopItemData.ShopItemID;
		m_Category = shopItemData.ItemCategory;
		m_ItemType = shopItemData.ItemType;
        m_ItemRange = shopItemData.ItemRange;
        m_PayCalcType = shopItemData.PayCalcType;
		m_PayType = shopItemData.PayType;

		m_ItemCount = shopItemData.ItemCount;

		m_VIPPoint = shopItemData.VIPPoint;

		m_PayCount = shopItemData.PayCount;

		m_DurationTime = shopItemData.DurationTime;

		m_NameFmID = shopItemData.ItemNameFmID;
		m_DescriptionFmID = shopItemData.DescriptionFmID;
		m_ProfileSprite = shopItemData.ProfileSpriteName;
		m_IconSprite = shopItemData.IconSpriteName;

		m_ItemVariable1 = shopItemData.ItemVariable1;

		// PackageFlag and ShrinePurchaseFlag count as true only when positive.
		m_PackageFlag = shopItemData.PackageFlag > 0;

		m_ShowConditionID = shopItemData.ShowConditionID;
		
		m_IsShrinePurchase = shopItemData.ShrinePurchaseFlag > 0;
	}

	// IShopItemData의 인터페이스 구현부
	public int ID { get { return m_ID; } }
	public GLEnum.ShopItemCategory Category { get { return m_Category; } }
	public GLEnum.ShopItemType ItemType { get { return m_ItemType; } }
    public GLEnum.ShopItemRangeType ItemRange { get { return m_ItemRange; } }
    public GLEnum.ShopPayCalcType PayCalcType { get { return m_PayCalcType; } }
	public GLEnum.ShopItemPayType PayType { get { return m_PayType; } }

	public double ItemCount { get { return m_ItemCount; } }

	public int VIPPoint { get { return m_VIPPoint; } }

	public double PayCount { get { return m_PayCount; } }

	public long DurationTime { get { return m_DurationTime; } }

	public long NameFmID { get { return m_NameFmID; } }
	public string Name { get { return GL.Inst.LocalStringMgr.FormatCode.GetFormatContents(m_NameFmID); } }
	public long DescriptionFmID { get { return m_DescriptionFmID; } }
	public string Description { get { return GL.Inst.LocalStringMgr.FormatCode.GetFormatContents(m_DescriptionFmID); } }
	public string ProfileSprite { get { return m_ProfileSprite; } }
	public string IconSprite { get { return m_IconSprite; } }

	// 아이템 유형에 따른 기준 변수 1
	public double ItemVariable1 { get { return m_ItemVariable1; } }	// 용병인 경우엔 영입하는 포로, 골드재화인 경우엔 지급금액

	public bool PackageFlag { get { return m_PackageFlag;} }
	public bool IsPurchase { get { return m_IsPurchase;} set { m_IsPurchase = value; } }
	
	public int ShowConditionID { get { return m_ShowConditionID; } }

	public bool IsShrinePurchase { get { return m_IsShrinePurchase; } }

	// 실제 캐시 구매/정보 조회 용으로 데이터로 추출함
	public ShopItemCashData GetShopItemCashData {
		// For the Cash pay type, ItemVariable1 holds the cash item ID, truncated to int (1001.0
		// gives 1001); other pay types return null without any lookup.
		get { return PayType == GLEnum.ShopItemPayType.Cash ? DM.Inst.GetShopItemCashData((int)ItemVariable1) : null; }
	}

	public int CompareTo(ShopItemData other)
	{
		// 상품타입 order
		if (ShopItemTypeOrder(ItemType) != ShopItemTypeOrder(other.ItemType)) {
			return ShopItemTypeOrder(ItemType).CompareTo(ShopItemTypeOrder(other.ItemType));
		}

		// 구입 가능한것 먼저
		if (m_IsPurchase != other.IsPurchase) {
			// The reversed comparison puts purchasable items first: when this one is true and
			// other is false, false.CompareTo(true) is -1, so this one sorts earlier.
			return other.IsPurchase.CompareTo(m_IsPurchase);
		}

		// Category (작은값->큰값순)
		if (m_Category != other.Category) {
			return m_Category.CompareTo(other.Category);
		}

		// ItemType(작은값->큰값순)
		if (m_ItemType != other.ItemType) {
			// Reached only when both items share a ShopItemTypeOrder rank, so among ordinary types
			// the raw enum value decides.
			return m_ItemType.CompareTo(other.ItemType);
		}

		// PayType(작은값->큰값순)
		if (m_PayType != other.PayType) {
			return m_PayType.CompareTo(other.PayType);
		}

		// ItemCount별로 정렬(작은값->큰값)
		if (m_ItemCount != other.ItemCount) {
			return m_ItemCount.CompareTo(other.ItemCount);
		}

		// ID(작은값->큰값)
		return m_ID.CompareTo(other.ID);
	}

	/// <summary>
	/// Ranks PremiumQuest at -1 and every other type at 0, so premium quests lead regardless of
	/// their other fields.
	/// </summary>
	int ShopItemTypeOrder(GLEnum.ShopItemType itemType)
	{
		switch (itemType) {
			default:
				return 0;
			case GLEnum.ShopItemType.PremiumQuest:
				return -1;
		}
	}
}
