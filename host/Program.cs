// The start program: does the Unity player's part for the game's scripts. It registers the scenes (Scenes.cs),
// loads scene 0 and runs frames as typed commands ask (from standard input, or from a file named as the argument).
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		StandIn.SetPrefsFile(Environment.GetEnvironmentVariable("GAME_PREFS") ?? "PlayerPrefs.txt");
		SignIn();
		Scenes.Register();
		StandIn.LoadScene(0);
		TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
		string line;
		while ((line = input.ReadLine()) != null && Run(line))
		{
		}
	}

	// A Kongregate player signed in (not a guest) under the name the setting KONGREGATE_USER gives, when it is set.
	public static void SignIn()
	{
		string user = Environment.GetEnvironmentVariable("KONGREGATE_USER");
		if (string.IsNullOrEmpty(user))
			return;
		Kongregate.isConnected = true;
		Kongregate.isGuest = false;
		Kongregate.username = user;
	}

	// Runs one command; false on quit.
	public static bool Run(string line)
	{
		string[] w = line.Trim().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0)
			return true;
		switch (w[0])
		{
		case "frames":
			StandIn.Frames(int.Parse(w[1]));
			break;
		case "screen":
			foreach (GUIRecord r in StandIn.Drawn)
				Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} \"{1}\" ({2:0}, {3:0}, {4:0}, {5:0})", r.Kind, r.Text.Trim(), r.Rect.x, r.Rect.y, r.Rect.width, r.Rect.height));
			break;
		case "click":
			float x, y;
			if (w.Length == 3 && float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x) && float.TryParse(w[2], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
				Click(x, y);
			else if (!ClickText(line.Trim().Substring(6)))
				Console.WriteLine("No control \"" + line.Trim().Substring(6) + "\" on the screen");
			break;
		case "drag":
			Drag(F(w[1]), F(w[2]), F(w[3]), F(w[4]), w.Length > 5 ? int.Parse(w[5]) : 0);
			break;
		case "key":
			foreach (string k in w[1].Split('+'))
				StandIn.PressKey(k);
			StandIn.Frame();
			break;
		case "quit":
			return false;
		default:
			Console.WriteLine("Commands: frames N, screen, click TEXT, click X Y, drag X1 Y1 X2 Y2 [BUTTON], key NAME, quit");
			break;
		}
		return true;
	}

	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	// Clicks the last-drawn control with that text (case-insensitive), at the centre of its rect.
	public static bool ClickText(string text)
	{
		System.Collections.Generic.List<GUIRecord> drawn = StandIn.Drawn;
		for (int i = drawn.Count - 1; i >= 0; --i)
			if (drawn[i].Text != null && string.Equals(drawn[i].Text.Trim(), text.Trim(), StringComparison.OrdinalIgnoreCase))
			{
				Click(drawn[i].Rect.x + drawn[i].Rect.width / 2, drawn[i].Rect.y + drawn[i].Rect.height / 2);
				return true;
			}
		return false;
	}

	// A click at GUI coordinates (y down): press in one frame, release in the next, and one frame to draw what follows.
	public static void Click(float x, float y)
	{
		StandIn.MoveMouse(x, Screen.height - y);
		StandIn.SetMouseButton(0, true);
		StandIn.Frame();
		StandIn.SetMouseButton(0, false);
		StandIn.Frames(2);
	}

	// Press at the first point, move over a few frames, release at the second (screen coordinates, y up).
	public static void Drag(float x1, float y1, float x2, float y2, int button)
	{
		// The pointer reaches the first point in a frame of its own, before the press, as a hand moves it there.
		StandIn.MoveMouse(x1, y1);
		StandIn.Frame();
		StandIn.SetMouseButton(button, true);
		StandIn.Frame();
		for (int i = 1; i <= 10; ++i)
		{
			StandIn.MoveMouse(x1 + (x2 - x1) * i / 10, y1 + (y2 - y1) * i / 10);
			StandIn.Frame();
		}
		StandIn.SetMouseButton(button, false);
		StandIn.Frame();
	}
}
