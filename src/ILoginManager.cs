using System;

/// <summary>
/// One login provider (guest, Brirevan, Google Play, Game Center, Facebook); LoginBase is the
/// common base.
/// </summary>
public interface ILoginManager
{
	GLEnum.LoginType LoginType { get; }
	bool IsLogined { get; }
	string AccessID { get; }
	string AccessToken { get; }
	Action<int, int, string> ProgressBar { set; }

	void Init(Action callBack);
	void Login(Action<bool> callBack);
	void Logout(Action<bool> callBack);
	void Unregister(Action<bool> callBack);
	void GetEmailAddress(Action<string> callBack);
}
