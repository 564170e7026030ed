// Stand-in for the Android permission plugin's CheckEventArgs (AppPermission): the answer to a
// permission check.

namespace AppPermission
{
	public class CheckEventArgs
	{
		public CheckEventArgs(Permission permission, int requestCode)
		{
			Permission = permission;
			RequestCode = requestCode;
		}

		public Permission Permission { get; private set; }
		public int RequestCode { get; private set; }

		public override string ToString()
		{
			return Permission + " (" + RequestCode + ")";
		}
	}
}
