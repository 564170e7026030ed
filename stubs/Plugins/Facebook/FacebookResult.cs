// Stand-in for the Facebook SDK for Unity's result classes (Facebook.Unity): the failed or
// cancelled answer that the stand-in FB gives to every request.

using System.Collections.Generic;

namespace Facebook.Unity
{
	internal class FacebookResult : ILoginResult, IGraphResult, IPayResult
	{
		public FacebookResult(string error, string rawResult)
		{
			Error = error;
			RawResult = rawResult;
			ResultDictionary = new Dictionary<string, object>();
			Cancelled = true;
		}

		public string Error { get; private set; }
		public IDictionary<string, object> ResultDictionary { get; private set; }
		public string RawResult { get; private set; }
		public bool Cancelled { get; private set; }
	}
}
