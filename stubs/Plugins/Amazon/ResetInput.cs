// Stand-in for the Amazon In-App Purchasing plugin's ResetInput (com.amazon.device.iap.cpt).

namespace com.amazon.device.iap.cpt
{
	public class ResetInput
	{
		public bool Reset { get; set; }
	}
}
