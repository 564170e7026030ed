// Stand-in for BestHTTP's HTTPManager (BestHTTP/Pro, an HTTP library for Unity): holds only the proxy setting.

namespace BestHTTP
{
	public static class HTTPManager
	{
		/// <summary>
		/// e.g. "http://127.0.0.1:5080". When set, every request goes to this scheme, host and port,
		/// keeping its own path and query. Null sends requests where their Uri says.
		/// </summary>
		public static string ProxyAddress;
	}
}
