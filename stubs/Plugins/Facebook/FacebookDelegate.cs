// Stand-in for the Facebook SDK for Unity's FacebookDelegate (Facebook.Unity): a request's callback.

namespace Facebook.Unity
{
	public delegate void FacebookDelegate<T>(T result) where T : IResult;
}
