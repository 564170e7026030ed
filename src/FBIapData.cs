/*
 * Defines serializable purchase records whose public field names follow the payment JSON keys,
 * plus an IPurchaseData view over them. PurchaseBase maps the raw fields onto that interface.
 * PurchaseData adds the fields of a single purchase result, and PurchaseLog holds an array of
 * logged purchases.
 */
using System;

public class FBIapData
{
	public interface IPurchaseData
	{
		string OrderID { get; }
		string ProductID { get; }
		long PurchaseTime { get; }
		string PurchaseToken { get; }
		string SignedRequest { get; }
		string DeveloperPayload { get; }
	}

	[Serializable]
	public abstract class PurchaseBase : IPurchaseData
	{
		public string payment_id;
		public string product_id;
		public string purchase_time;
		public string purchase_token;
		public string signed_request;
		public string developer_payload;
		public bool cancelled;
		
		public string OrderID { get { return payment_id; } }
		public string ProductID { get { return product_id; } }
		/// <summary>
		/// Parsed on every read. long.Parse throws on null or non-numeric text.
		/// </summary>
		public long PurchaseTime { get { return long.Parse(purchase_time); } }
		public string PurchaseToken { get { return purchase_token; } }
		public string SignedRequest { get { return signed_request; } }
		public string DeveloperPayload { get { return developer_payload; } }
	}
	
	[Serializable]
	public class PurchaseData : PurchaseBase
	{
		public string amount;
		public string app_id;
		public string currency;
		public string error_code;
		public string error_message;
		public string quantity;
		public string request_id;
		public string status;
		public string callback_id;
	}
	
	[Serializable]
	public class PurchaseLog
	{
		public Data[] data;
		
		[Serializable]
		public class Data :  PurchaseBase
		{
			public string app_id;
			public bool consumed;
			public string payment_action_type;
			
			public override string ToString()
			{
				// Builds a one-line description of the logged purchase, including its token and
				// signed request.
				return string.Format("Token : {0}, PID : {1}, AID : {2}, Time : {3}, PayID : {4}, Consumed : {5}, Sign : {6}, ActionType : {7}",
					purchase_token, product_id, app_id, purchase_time, payment_id, consumed, signed_request, payment_action_type);
			}
		}
	}
}
