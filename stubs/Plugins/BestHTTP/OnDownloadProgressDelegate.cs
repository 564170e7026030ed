// Stand-in for BestHTTP's OnDownloadProgressDelegate: bytes of the body received so far, and the
// body's length (0 when the server doesn't say).

namespace BestHTTP
{
	public delegate void OnDownloadProgressDelegate(HTTPRequest originalRequest, long downloaded, long downloadLength);
}
