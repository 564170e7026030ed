using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Microsoft.AspNetCore.Builder;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	/// <summary>
	/// Starts the game as the player does, against the server stand-in on a free loopback port, and
	/// drives it with the player's commands.
	/// </summary>
	public sealed class GameHost : IDisposable
	{
		private readonly WebApplication m_Server;

		public Player Player { get; }

		/// <param name="dataDir">The server's data folder; the stand-in's own data when null.</param>
		public GameHost(string dataDir = null)
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			string url = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();

			m_Server = GameServer.Program.Build(new[] { "--urls", url, "--data", dataDir ?? Path.Combine(AppContext.BaseDirectory, "data") });
			m_Server.StartAsync().Wait();

			string prefsDir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(prefsDir);
			Player = new Player(url, prefsDir);
		}

		public string Screen()
		{
			return Player.Execute("screen");
		}

		/// <summary>
		/// Runs frames until the screen shows the text, and returns that screen; fails after the timeout.
		/// </summary>
		public string WaitForScreen(string text, float timeoutSeconds = 30f)
		{
			Stopwatch watch = Stopwatch.StartNew();
			string screen = Screen();
			while (!screen.Contains(text))
			{
				Assert.True(watch.Elapsed.TotalSeconds < timeoutSeconds, "the screen never showed \"" + text + "\":\n" + screen);
				Player.Wait(0.2f);
				screen = Screen();
			}
			return screen;
		}

		public void Dispose()
		{
			Player.Execute("quit");
			m_Server.StopAsync().Wait();
		}
	}
}
