/*
 * Wraps one cash shop record from the code data as read-only values for the shop UI. The
 * constructor copies every field once. Name and Description resolve their format codes through the
 * localization manager on each read, and ItemBtnName switches to m_FormattedPrice once that is
 * non-empty. CompareTo sorts by item count, then by ID.
 */
using System;
using UnityEngine;

public class ShopItemCashData : IShopItemData, IComparable<ShopItemCashData>
{
	private int m_ID;
	private int m_GroupID;

	private GLEnum.MarketType m_MarketType;
	private GLEnum.ProductType m_ProductType;

	private string m_BundleIdentifier;
	private string m_MarketItemID;

	private double m_ItemCount;
	private double m_BonusItemCount;
	private int m_VIPPoint;

	private double m_PayCount;

	private long m_ItemBtnNameFmID;
	private long m_NameFmID;
	private long m_DescriptionFmID;
	private string m_ProfileSprite;

	private bool m_IsItemShow;
	/// <summary>
	/// Public and assigned from outside the class, unlike the other fields; while it is null or
	/// empty, the button text comes from m_ItemBtnNameFmID.
	/// </summary>
	public string m_FormattedPrice;

	public ShopItemCashData(JStruct.ShopItemCodeData.ShopItemCashData shopItemCashData)
	{
		m_ID = shopItemCashData.ShopItemID;
		m_GroupID = shopItemCashData.ItemGroupID;

		m_MarketType = shopItemCashData.MarketType;
		m_ProductType = shopItemCashData.ProductType;

		m_BundleIdentifier = shopItemCashData.BundleIdentifier;
		m_MarketItemID = shopItemCashData.MarketItemID;

		m_ItemCount = shopItemCashData.ItemCount;
		m_BonusItemCount = shopItemCashData.BonusItemCount;
		m_VIPPoint = shopItemCashData.VIPPoint;

		m_PayCount = shopItemCashData.PayCount;

		m_ItemBtnNameFmID = shopItemCashData.ItemBtnNameFmID;
		m_NameFmID = shopItemCashData.ItemNameFmID;
		m_DescriptionFmID = shopItemCashData.DescriptionFmID;
		m_ProfileSprite = shopItemCashData.ProfileSpriteName;

		// Only a positive ShowFlag makes the item visible.
		m_IsItemShow = shopItemCashData.ShowFlag > 0;
	}

	// IShopItemData의 인터페이스 구현부
	public int ID { get { return m_ID; } }
	public int GroupID { get { return m_GroupID; } }
    public GLEnum.MarketType MarketType { get { return m_MarketType; } }
    public GLEnum.ProductType ProductType { get { return m_ProductType; } }

    public string BundleIdentifier { get { return m_BundleIdentifier; } }
    public string MarketItemID { get { return m_MarketItemID; } }

    public double ItemCount { get { return m_ItemCount; } }
	public double BonusItemCount { get { return m_BonusItemCount; } }
	public int VIPPoint { get { return m_VIPPoint; } }

	public double PayCount { get { return m_PayCount; } }

	// 상품구매 버튼 텍스트. 개행 등 포맷문구
	public long ItemBtnNameFmID { get { return m_ItemBtnNameFmID; } }
	// 상품구매 버튼 텍스트
	public string ItemBtnName {
		get {
			return string.IsNullOrEmpty(m_FormattedPrice) ? GL.Inst.LocalStringMgr.FormatCode.GetFormatContents(m_ItemBtnNameFmID) : m_FormattedPrice;
		}
	}
	public long NameFmID { get { return m_NameFmID; } }
	public string Name { get { return GL.Inst.LocalStringMgr.FormatCode.GetFormatContents(m_NameFmID); } }
	public long DescriptionFmID { get { return m_DescriptionFmID; } }
	public string Description { get { return GL.Inst.LocalStringMgr.FormatCode.GetFormatContents(m_DescriptionFmID); } }
	public string ProfileSprite { get { return m_ProfileSprite; } }

	public bool IsItemShow { get { return m_IsItemShow;} }

    public int CompareTo(ShopItemCashData other)
    {
		// ItemCount별로 정렬(작은값->큰값)
		if (m_ItemCount != other.ItemCount) {
			// Ascending by count, so 100 sorts before 500; equal counts fall through to the ID, so
			// ID 7 comes before 12.
			return m_ItemCount.CompareTo(other.ItemCount);
		}

		// ID(작은값->큰값)
		return m_ID.CompareTo(other.ID);
	}
}
