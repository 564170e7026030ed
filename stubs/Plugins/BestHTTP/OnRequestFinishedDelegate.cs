// Stand-in for BestHTTP's OnRequestFinishedDelegate: the finished callback, run on the main thread.

namespace BestHTTP
{
	public delegate void OnRequestFinishedDelegate(HTTPRequest originalRequest, HTTPResponse response);
}
