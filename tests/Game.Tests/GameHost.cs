using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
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
		private readonly bool m_OwnPrefs;

		public Player Player { get; }

		/// <summary>The ProtocolIDs of the requests that the server received, in order.</summary>
		public ConcurrentQueue<string> Requests { get; } = new ConcurrentQueue<string>();

		/// <param name="editData">Changes a copy of the stand-in's data folder (its path is given) before the
		/// server starts; the stand-in's own data is used when null.</param>
		/// <param name="prefsDir">Where the game keeps its saved data, for a test that starts it twice on
		/// the same; a folder of its own, wiped at the end, when null.</param>
		public GameHost(Action<string> editData = null, string prefsDir = null)
		{
			string dataDir = Path.Combine(AppContext.BaseDirectory, "data");
			if (editData != null)
			{
				string copy = NewTempDir();
				foreach (string file in Directory.GetFiles(dataDir, "*", SearchOption.AllDirectories))
				{
					string target = Path.Combine(copy, Path.GetRelativePath(dataDir, file));
					Directory.CreateDirectory(Path.GetDirectoryName(target));
					File.Copy(file, target);
				}
				editData(copy);
				dataDir = copy;
			}

			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			string url = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();

			m_Server = GameServer.Program.Build(new[] { "--urls", url, "--data", dataDir });
			m_Server.Use(async (HttpContext context, Func<System.Threading.Tasks.Task> next) =>
			{
				context.Request.EnableBuffering();
				JsonNode packet = await JsonNode.ParseAsync(context.Request.Body).ContinueWith(parse => parse.IsFaulted ? null : parse.Result);
				context.Request.Body.Position = 0;
				Requests.Enqueue(packet?["ProtocolID"]?.ToString() ?? context.Request.Path);
				await next();
			});
			m_Server.StartAsync().Wait();

			// The main interface's manager outlives a game as GL does: the one of a game before holds its destroyed panel.
			if (MainUIManager.IsInit)
			{
				MainUIManager.Inst.Destroy();
			}
			GL.ResetInstance();
			DM.ResetInstance();
			m_OwnPrefs = prefsDir == null;
			Player = new Player(url, prefsDir ?? NewTempDir());
		}

		/// <summary>Replaces the text in a file of a data folder; the text must be there.</summary>
		public static void Replace(string file, string text, string by)
		{
			string contents = File.ReadAllText(file);
			Assert.Contains(text, contents);
			File.WriteAllText(file, contents.Replace(text, by));
		}

		/// <summary>Changes the reply of the protocol in a data folder, read as JSON.</summary>
		public static void EditReply(string data, string protocolID, Action<JsonNode> edit)
		{
			string file = Path.Combine(data, "protocols", protocolID + ".json");
			JsonNode reply = JsonNode.Parse(File.ReadAllText(file));
			edit(reply);
			File.WriteAllText(file, reply.ToJsonString());
		}

		public static string NewTempDir()
		{
			string dir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			return dir;
		}

		/// <summary>
		/// Chooses the server, logs in as a guest and waits for the territory screen's main interface, or
		/// for the text that the first screen after the login shows.
		/// </summary>
		public void LogInAsGuest(string firstScreen = "BtnLabel [UILabel \"MainEvent_Event\"]")
		{
			WaitForScreen("ServerItemUI(Clone)");
			Click("GameMain/GameUIRoot/ServerListPopup(Clone)/PopupPanel/ContentsUI/Anchor_MM/Offset/Anchor_M/ButtonUI/OK");
			WaitForScreen("BtnLabel [UILabel \"Login_Start\"]");
			Click("GameMain/GameUIRoot/LoginPanel(Clone)/Anchor_MM/LoginUI/BtnStart");
			WaitForScreen("BtnLabel [UILabel \"Login_Guest\"]");
			Click("GameMain/GameUIRoot/AccountPopup(Clone)/PopupPanel/ContentsUI/Anchor_MM/Offset/Anchor_M/AccountUI/Guest");
			WaitForScreen("MsgLabel [UILabel \"GuestLoginMessage\"]");
			Click("GameMain/GameUIRoot/AlertPopup(Clone)/PopupPanel/ContentsUI/OKBtn");
			WaitForScreen(firstScreen);
		}

		/// <summary>
		/// Clicks the object at the path, as the screen prints it.
		/// </summary>
		public void Click(string path)
		{
			Player.Execute("click " + path);
		}

		/// <summary>
		/// Drags the object at the path onto the target (a path), or by "DX DY" pixels over itself.
		/// </summary>
		public void Drag(string path, string target)
		{
			Player.Execute("drag " + path + " " + target);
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

		/// <summary>
		/// Runs frames until the server has received the protocol count times after the first `after` requests, then
		/// checks it did.
		/// </summary>
		public void WaitForRequest(string protocolID, int count = 1, int after = 0)
		{
			for (int i = 0; i < 50 && Requests.Skip(after).Count(id => id == protocolID) < count; i++)
			{
				Player.Wait(0.2f);
			}
			Assert.True(Requests.Skip(after).Count(id => id == protocolID) >= count, protocolID + " was not sent");
		}

		public void Dispose()
		{
			Player.Execute("quit");
			if (m_OwnPrefs)
			{
				// ConfigData caches the saved settings for the whole process: wipe them for the next game.
				DM.Inst.ConfigData.Unregister();
			}
			m_Server.StopAsync().Wait();
			// Disposing the server also ends its configuration's file watchers, of which a machine has few.
			m_Server.DisposeAsync().AsTask().Wait();
		}
	}
}
