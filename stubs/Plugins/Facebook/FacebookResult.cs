// Stand-in for the Facebook SDK for Unity's result classes (Facebook.Unity): the answer that the
// stand-in FB gives; with an error it is cancelled.

using System.Collections.Generic;

namespace Facebook.Unity
{
	internal class FacebookResult : ILoginResult, IGraphResult, IPayResult, IShareResult
	{
		public FacebookResult(string error, string rawResult)
		{
			Error = error;
			RawResult = rawResult;
			ResultDictionary = new Dictionary<string, object>();
			Cancelled = error != null;
		}

		public string Error { get; private set; }
		public IDictionary<string, object> ResultDictionary { get; private set; }
		public string RawResult { get; private set; }
		public bool Cancelled { get; private set; }
	}
}
