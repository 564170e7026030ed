// Stand-in for the ONE store IAP plugin's IapError: why a store request failed.

using System;

public class IapError
{
	[Serializable]
	public class Error
	{
		public string errorCode = string.Empty;
		public string errorMessage = string.Empty;
	}
}
