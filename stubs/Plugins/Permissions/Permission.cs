// Stand-in for the Android permission plugin's Permission (AppPermission): the runtime permissions
// the project asks for.

namespace AppPermission
{
	public enum Permission
	{
		ReadPhoneState
	}
}
