// Stand-in for the Facebook SDK for Unity's ILoginResult (Facebook.Unity): the answer to a login.

namespace Facebook.Unity
{
	public interface ILoginResult : IResult
	{
	}
}
