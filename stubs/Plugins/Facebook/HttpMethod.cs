// Stand-in for the Facebook SDK for Unity's HttpMethod (Facebook.Unity): a Graph API call's method.

namespace Facebook.Unity
{
	public enum HttpMethod
	{
		GET,
		POST
	}
}
