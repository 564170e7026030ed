// Stand-in for the Facebook SDK for Unity's IPayResult (Facebook.Unity): the answer to a Canvas payment.

namespace Facebook.Unity
{
	public interface IPayResult : IResult
	{
	}
}
