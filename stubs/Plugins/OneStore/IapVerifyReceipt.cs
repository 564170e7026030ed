// Stand-in for the ONE store IAP plugin's IapVerifyReceipt: the store's verification of a payment.

using System;
using System.Collections.Generic;

public class IapVerifyReceipt
{
	[Serializable]
	public class VerifyReceipt
	{
		public List<Product> product = new List<Product>();
	}

	[Serializable]
	public class Product
	{
		public string product_id = string.Empty;
		public string tid = string.Empty;
		public int charge_amount;
		public string log_time = string.Empty;
	}
}
