// Stand-in for the Amazon In-App Purchasing plugin's AmazonUserData (com.amazon.device.iap.cpt).

namespace com.amazon.device.iap.cpt
{
	public class AmazonUserData
	{
		public AmazonUserData()
		{
			UserId = string.Empty;
		}

		public string UserId { get; set; }
	}
}
