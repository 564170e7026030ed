// Stand-in for the ONE store IAP plugin's OneStoreIapManager: there is no ONE store here, so it
// answers unpaid, on the main thread in the next frame: every payment and point subtraction
// fails, the purchase history is empty.

using System;
using UnityEngine;

public class OneStoreIapManager
{
	private const string NO_STORE = "ONE store is not available.";

	private static readonly OneStoreIapManager s_Instance = new OneStoreIapManager();

	public static OneStoreIapManager Instance
	{
		get { return s_Instance; }
	}

	public void Initialize(string appId, bool debug)
	{
	}

	public void RequestPaymenet(string productId, string productName, string developerPayload, Action<IapResponse.Response, IapVerifyReceipt.VerifyReceipt> succeededCallBack, Action<IapError.Error> failedCallBack)
	{
		Fail(failedCallBack);
	}

	public void RequestPurchaseHistory(Action<IapResponse.Response> succeededCallBack, Action<IapError.Error> failedCallBack)
	{
		IapResponse.Response response = new IapResponse.Response();
		Engine.Post(() =>
		{
			if (succeededCallBack != null)
			{
				succeededCallBack(response);
			}
		});
	}

	public void RequestSubtractPoints(string productId, Action<IapResponse.Response> succeededCallBack, Action<IapError.Error> failedCallBack)
	{
		Fail(failedCallBack);
	}

	private void Fail(Action<IapError.Error> failedCallBack)
	{
		IapError.Error error = new IapError.Error();
		error.errorMessage = NO_STORE;
		Engine.Post(() =>
		{
			if (failedCallBack != null)
			{
				failedCallBack(error);
			}
		});
	}
}
