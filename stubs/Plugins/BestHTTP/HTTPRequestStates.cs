// Stand-in for BestHTTP's HTTPRequestStates: where a request is, and how it ended.

namespace BestHTTP
{
	public enum HTTPRequestStates
	{
		Initial,
		Processing,
		Finished,
		Error,
		Aborted,
		ConnectionTimedOut,
		TimedOut
	}
}
