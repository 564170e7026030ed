// Stand-in for the Android permission plugin's AndroidPermission (AppPermission): a desktop has no
// runtime permissions, so every permission is granted. Answers come on the main thread in the next
// frame.

using System;
using UnityEngine;

namespace AppPermission
{
	public class AndroidPermission
	{
		public Action<CheckEventArgs> OnCheckExplainAction { get; set; }
		public Action<CheckEventArgs> OnCheckNonExplainAction { get; set; }
		public Action<CheckEventArgs> OnCheckAlreadyAction { get; set; }
		public Action<ErrorEventArgs> OnCheckFailedAction { get; set; }
		public Action<ResultEventArgs> OnResultAction { get; set; }

		public static Permission Convert(string permission)
		{
			return (Permission)Enum.Parse(typeof(Permission), permission);
		}

		public void Init()
		{
		}

		public void CheckPermission(Permission permission, int requestCode)
		{
			Engine.Post(() =>
			{
				if (OnCheckAlreadyAction != null)
				{
					OnCheckAlreadyAction(new CheckEventArgs(permission, requestCode));
				}
			});
		}

		/// <summary>
		/// Those of the given permissions that are denied: none.
		/// </summary>
		public Permission[] DeninedPermissions(Permission[] permissions)
		{
			return new Permission[0];
		}

		public void RequestPermissions(Permission[] permissions, int requestCode)
		{
			Engine.Post(() =>
			{
				if (OnResultAction != null)
				{
					OnResultAction(new ResultEventArgs(new string[0]));
				}
			});
		}
	}
}
