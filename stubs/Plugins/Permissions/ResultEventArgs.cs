// Stand-in for the Android permission plugin's ResultEventArgs (AppPermission): the answer to a
// permission request, with the names of the denied permissions.

namespace AppPermission
{
	public class ResultEventArgs
	{
		public ResultEventArgs(string[] denined)
		{
			Denined = denined;
		}

		public string[] Denined { get; private set; }
	}
}
