// Stand-in for the Facebook SDK for Unity's IGraphResult (Facebook.Unity): the answer to a Graph API call.

namespace Facebook.Unity
{
	public interface IGraphResult : IResult
	{
	}
}
