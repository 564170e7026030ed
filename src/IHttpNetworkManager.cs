/// <summary>
/// The HTTP network manager (HttpNetworkManager). Callers reach it through GL.Inst.HttpNetMgr as
/// the class itself; the interface holds only its set-up.
/// </summary>
public interface IHttpNetworkManager
{
	void Init();
}
