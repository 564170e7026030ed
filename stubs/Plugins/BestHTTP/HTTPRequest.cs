// Stand-in for BestHTTP's HTTPRequest: one HTTP request, sent for real through System.Net.Http.
// Send() runs it on a worker thread; progress and the finished callback run on the engine's main
// thread, in the frame loop (UnityEngine.Engine.Post). It is sent through UnityEngine.Engine.ProxyAddress
// when that is set.

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;

namespace BestHTTP
{
	public class HTTPRequest
	{
		private static readonly HttpRequestOptionsKey<HTTPRequest> s_RequestKey = new HttpRequestOptionsKey<HTTPRequest>("BestHTTP.HTTPRequest");
		private static readonly TimeSpan s_WatchStep = TimeSpan.FromMilliseconds(100);
		private static readonly HttpClient s_Client = new HttpClient(new SocketsHttpHandler { UseProxy = false, ConnectCallback = ConnectAsync })
		{
			Timeout = System.Threading.Timeout.InfiniteTimeSpan
		};

		private readonly List<KeyValuePair<string, string>> m_Headers = new List<KeyValuePair<string, string>>();
		private long m_TimeoutTicks = TimeSpan.FromSeconds(60).Ticks;
		private volatile bool m_ConnectTimedOut = false;
		private volatile bool m_TimedOut = false;
		private volatile bool m_Done = false;
		private long m_Downloaded = 0;
		private long m_DownloadLength = 0;
		private int m_ProgressPosted = 0;

		public HTTPRequest(Uri uri, OnRequestFinishedDelegate callback)
		{
			Uri = uri;
			Callback = callback;
			MethodType = HTTPMethods.Get;
			ConnectTimeout = TimeSpan.FromSeconds(20);
			State = HTTPRequestStates.Initial;
		}

		public Uri Uri { get; private set; }

		public OnRequestFinishedDelegate Callback { get; set; }

		public HTTPMethods MethodType { get; set; }

		/// <summary>
		/// The body sent as it is.
		/// </summary>
		public byte[] RawData { get; set; }

		/// <summary>
		/// Time allowed to open the connection; past it the request ends in ConnectionTimedOut.
		/// </summary>
		public TimeSpan ConnectTimeout { get; set; }

		/// <summary>
		/// Time allowed for the whole request, counted from Send; past it the request ends in
		/// TimedOut. It may be lengthened while the request runs (e.g. from OnProgress).
		/// </summary>
		public TimeSpan Timeout
		{
			get { return new TimeSpan(Interlocked.Read(ref m_TimeoutTicks)); }
			set { Interlocked.Exchange(ref m_TimeoutTicks, value.Ticks); }
		}

		/// <summary>
		/// Called on the main thread while the body arrives.
		/// </summary>
		public OnDownloadProgressDelegate OnProgress { get; set; }

		public HTTPRequestStates State { get; private set; }

		/// <summary>
		/// What went wrong when State is Error.
		/// </summary>
		public Exception Exception { get; private set; }

		/// <summary>
		/// Set when State is Finished.
		/// </summary>
		public HTTPResponse Response { get; private set; }

		public void AddHeader(string name, string value)
		{
			m_Headers.Add(new KeyValuePair<string, string>(name, value));
		}

		public void SetHeader(string name, string value)
		{
			m_Headers.RemoveAll(header => string.Equals(header.Key, name, StringComparison.OrdinalIgnoreCase));
			AddHeader(name, value);
		}

		public HTTPRequest Send()
		{
			State = HTTPRequestStates.Processing;
			Task.Run(Run);
			return this;
		}

		private async Task Run()
		{
			Stopwatch watch = Stopwatch.StartNew();
			CancellationTokenSource cts = new CancellationTokenSource();
			_ = WatchTimeout(watch, cts);

			try
			{
				using (HttpRequestMessage message = MakeMessage())
				using (HttpResponseMessage response = await s_Client.SendAsync(message, HttpCompletionOption.ResponseHeadersRead, cts.Token))
				{
					long length = response.Content.Headers.ContentLength ?? 0;
					MemoryStream body = new MemoryStream();
					using (Stream stream = await response.Content.ReadAsStreamAsync(cts.Token))
					{
						byte[] buffer = new byte[16 * 1024];
						int read;
						while ((read = await stream.ReadAsync(buffer, 0, buffer.Length, cts.Token)) > 0)
						{
							body.Write(buffer, 0, read);
							ReportProgress(body.Length, length);
						}
					}
					Response = new HTTPResponse((int)response.StatusCode, response.ReasonPhrase, body.ToArray());
					State = HTTPRequestStates.Finished;
				}
			}
			catch (Exception e)
			{
				if (m_ConnectTimedOut)
				{
					State = HTTPRequestStates.ConnectionTimedOut;
				}
				else if (m_TimedOut)
				{
					State = HTTPRequestStates.TimedOut;
				}
				else
				{
					Exception = e;
					State = HTTPRequestStates.Error;
				}
			}

			m_Done = true;
			Engine.Post(() =>
			{
				if (Callback != null)
				{
					Callback(this, Response);
				}
			});
		}

		private HttpRequestMessage MakeMessage()
		{
			HttpRequestMessage message = new HttpRequestMessage(MethodType == HTTPMethods.Post ? HttpMethod.Post : HttpMethod.Get, UnityEngine.Engine.ThroughProxy(Uri));
			message.Options.Set(s_RequestKey, this);
			if (RawData != null)
			{
				message.Content = new ByteArrayContent(RawData);
			}

			foreach (KeyValuePair<string, string> header in m_Headers)
			{
				if (!message.Headers.TryAddWithoutValidation(header.Key, header.Value))
				{
					if (message.Content == null)
					{
						message.Content = new ByteArrayContent(Array.Empty<byte>());
					}
					message.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
				}
			}
			return message;
		}

		private async Task WatchTimeout(Stopwatch watch, CancellationTokenSource cts)
		{
			while (!m_Done)
			{
				TimeSpan left = Timeout - watch.Elapsed;
				if (left <= TimeSpan.Zero)
				{
					m_TimedOut = true;
					cts.Cancel();
					return;
				}
				await Task.Delay(left < s_WatchStep ? left : s_WatchStep);
			}
		}

		/// <summary>
		/// Keeps the latest counts and posts one delivery at a time to the main thread.
		/// </summary>
		private void ReportProgress(long downloaded, long length)
		{
			if (OnProgress == null)
			{
				return;
			}

			Interlocked.Exchange(ref m_DownloadLength, length);
			Interlocked.Exchange(ref m_Downloaded, downloaded);
			if (Interlocked.Exchange(ref m_ProgressPosted, 1) == 0)
			{
				Engine.Post(DeliverProgress);
			}
		}

		private void DeliverProgress()
		{
			Interlocked.Exchange(ref m_ProgressPosted, 0);
			if (OnProgress != null)
			{
				OnProgress(this, Interlocked.Read(ref m_Downloaded), Interlocked.Read(ref m_DownloadLength));
			}
		}

		/// <summary>
		/// Opens the connection within the ConnectTimeout of the request that asks for it.
		/// </summary>
		private static async ValueTask<Stream> ConnectAsync(SocketsHttpConnectionContext context, CancellationToken token)
		{
			HTTPRequest request;
			context.InitialRequestMessage.Options.TryGetValue(s_RequestKey, out request);

			Socket socket = new Socket(SocketType.Stream, ProtocolType.Tcp);
			socket.NoDelay = true;
			using (CancellationTokenSource cts = CancellationTokenSource.CreateLinkedTokenSource(token))
			{
				if (request != null)
				{
					cts.CancelAfter(request.ConnectTimeout);
				}

				try
				{
					await socket.ConnectAsync(context.DnsEndPoint, cts.Token);
				}
				catch (OperationCanceledException)
				{
					socket.Dispose();
					if (request != null && !token.IsCancellationRequested)
					{
						request.m_ConnectTimedOut = true;
					}
					throw;
				}
				catch
				{
					socket.Dispose();
					throw;
				}
			}
			return new NetworkStream(socket, true);
		}
	}
}
