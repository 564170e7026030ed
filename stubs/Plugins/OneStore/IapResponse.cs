// Stand-in for the ONE store IAP plugin's IapResponse: a reply of the store (purchase, history,
// point subtraction).

using System;
using System.Collections.Generic;

public class IapResponse
{
	[Serializable]
	public class Response
	{
		public Result result = new Result();
	}

	[Serializable]
	public class Result
	{
		public string txid = string.Empty;
		public string receipt = string.Empty;
		public List<Product> product = new List<Product>();
	}

	[Serializable]
	public class Product
	{
		public string id = string.Empty;
		public int price;
		public string startDate = string.Empty;
		/// <summary>
		/// Greater than 0 while the purchase is still valid.
		/// </summary>
		public int validity;
	}
}
