// Stand-in for the Google Play Games plugin's CommonStatusCodes (GooglePlayGames.BasicApi): the
// status of a Play Games call.

namespace GooglePlayGames.BasicApi
{
	public enum CommonStatusCodes
	{
		SuccessCached,
		Success,
		ServiceMissing,
		ServiceVersionUpdateRequired,
		ServiceDisabled,
		SignInRequired,
		InvalidAccount,
		ResolutionRequired,
		NetworkError,
		InternalError,
		ServiceInvalid,
		DeveloperError,
		LicenseCheckFailed,
		Error,
		Interrupted,
		Timeout,
		Canceled,
		ApiNotConnected,
		AuthApiInvalidCredentials,
		AuthApiAccessForbidden,
		AuthApiClientError,
		AuthApiServerError,
		AuthTokenError,
		AuthUrlResolution
	}
}
