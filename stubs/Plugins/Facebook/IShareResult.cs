// Stand-in for the Facebook SDK for Unity's IShareResult (Facebook.Unity): the answer to a share.

namespace Facebook.Unity
{
	public interface IShareResult : IResult
	{
	}
}
