/*
 * Holds the user ID plus the fields of at most one receipt from an Amazon purchase response.
 * AlreadyPurchase is true only when a receipt was present.
 */
using System;
using UnityEngine;
using com.amazon.device.iap.cpt;

[Serializable]
public class AmazonIapData
{
	private string m_UserId;
	private string m_ReceiptId;
	private string m_Sku;
	private long m_PurchaseDate;
	private bool m_AlreadyPurchase;

	public AmazonIapData(PurchaseResponse data)
	{
		ParseData(data.AmazonUserData, data.PurchaseReceipt);
	}

	public AmazonIapData(GetPurchaseUpdatesResponse data)
	{
		// Only the first receipt is kept. A null or empty receipt list is handled the same way as
		// a missing receipt.
		if(data.Receipts != null && data.Receipts.Count > 0)
		{
			ParseData(data.AmazonUserData, data.Receipts[0]);
		}
		else
		{
			ParseData(data.AmazonUserData, null);
		}
	}

	public string UserId
	{
		get { return m_UserId; }
	}

	public string ReceiptId
	{
		get { return m_ReceiptId; }
	}

	public string Sku
	{
		get { return m_Sku; }
	}

	public long PurchaseDate
	{
		get { return m_PurchaseDate; }
	}

	public string DeveloperPayload
	{
		// Not stored with the purchase: it is read from DM.Inst.ConfigData on every get.
		get { return DM.Inst.ConfigData.IAPPayload; }
	}

	public bool AlreadyPurchase
	{
		get { return m_AlreadyPurchase; }
	}

	private void ParseData(AmazonUserData userData, PurchaseReceipt receipt)
	{
		m_UserId = userData.UserId;

		if(receipt != null)
		{
			m_ReceiptId = receipt.ReceiptId;
			m_Sku = receipt.Sku;
			m_PurchaseDate = receipt.PurchaseDate;
			m_AlreadyPurchase = true;
		}
		else
		{
			// ReceiptId, Sku and PurchaseDate are never assigned in this case, so they keep their
			// defaults: null, null and 0.
			m_AlreadyPurchase = false;
		}
	}
}
