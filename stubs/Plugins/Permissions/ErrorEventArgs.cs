// Stand-in for the Android permission plugin's ErrorEventArgs (AppPermission): why a permission
// check failed. The stand-in never fails.

namespace AppPermission
{
	public class ErrorEventArgs
	{
	}
}
