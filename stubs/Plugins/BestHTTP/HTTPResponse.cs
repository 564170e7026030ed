// Stand-in for BestHTTP's HTTPResponse: the status and body of a finished request.

using System.Text;

namespace BestHTTP
{
	public class HTTPResponse
	{
		public HTTPResponse(int statusCode, string message, byte[] data)
		{
			StatusCode = statusCode;
			Message = message;
			Data = data;
		}

		public int StatusCode { get; private set; }

		/// <summary>
		/// The status line's reason phrase, e.g. "Not Found".
		/// </summary>
		public string Message { get; private set; }

		public byte[] Data { get; private set; }

		public bool IsSuccess
		{
			get { return StatusCode >= 200 && StatusCode < 300 || StatusCode == 304; }
		}

		public string DataAsText
		{
			get { return Data != null ? Encoding.UTF8.GetString(Data) : null; }
		}
	}
}
