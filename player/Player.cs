// The start: does the engine's part of starting the game (the first scene's GameStarter object and the
// frame loop) and carries out the player's commands.
using System;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using UnityEngine;

public class Player
{
	private const float FRAME_SECONDS = 1f / 30f;

	/// <summary>
	/// Starts the game as the engine's first scene would: requests go to the proxy address, the
	/// PlayerPrefs file lies in prefsDir when it is given.
	/// </summary>
	public Player(string proxy, string prefsDir)
	{
		Engine.Reset();
		Engine.ProxyAddress = proxy;
		if (prefsDir != null)
		{
			Engine.PersistentDataPath = prefsDir;
		}
		new GameObject("GameStarter").AddComponent<GameStarter>();
		Engine.Frame();
	}

	/// <summary>
	/// Runs frames at about 30 a second for the given time, one at least.
	/// </summary>
	public void Wait(float seconds)
	{
		Stopwatch watch = Stopwatch.StartNew();
		do
		{
			Thread.Sleep(TimeSpan.FromSeconds(FRAME_SECONDS));
			Engine.Frame();
		}
		while (watch.Elapsed.TotalSeconds < seconds);
	}

	/// <summary>
	/// Carries out one command line and returns what it prints.
	/// </summary>
	public string Execute(string line)
	{
		string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
		string command = words.Length > 0 ? words[0] : "";
		switch (command)
		{
			case "":
				return "";
			case "screen":
				return Engine.DumpScreen();
			case "click":
				UICamera.Click(FindObject(line.Trim().Split(' ', 2), 2));
				break;
			case "type":
				UIInput input = FindObject(words, 3).GetComponent<UIInput>();
				input.value = words[2];
				input.Submit();
				break;
			case "drag":
				// drag PATH TARGET, or drag PATH DX DY: a drag by that many pixels over the object itself.
				string[] drag = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
				GameObject dragged = FindObject(drag, 3);
				if (drag.Length == 4 && float.TryParse(drag[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float dx)
					&& float.TryParse(drag[3], NumberStyles.Float, CultureInfo.InvariantCulture, out float dy))
				{
					UICamera.Drag(dragged, dragged, new Vector2(dx, dy));
				}
				else
				{
					UICamera.Drag(dragged, FindObject(drag, 3, 2), Vector2.zero);
				}
				break;
			case "key":
				Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
				break;
			case "wait":
				Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
				return "";
			case "quit":
				Engine.Quit();
				return "";
			default:
				return "unknown command: " + command + "\n";
		}
		Engine.Frame();
		return "";
	}

	private static GameObject FindObject(string[] words, int count, int index = 1)
	{
		GameObject found = words.Length >= count ? Engine.Find(words[index]) : null;
		if (found == null)
		{
			throw new ArgumentException("no active object at " + (words.Length > index ? words[index] : "(no path)"));
		}
		return found;
	}
}
