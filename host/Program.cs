// The start: a console stand-in for the Unity player. It builds the first scene, runs frames and
// reads the typed commands of the README from standard input.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		// The data folder defaults to "data" under the current directory; "--data <path>" replaces
		// it and "--log" turns on verbose logging.
		string data = Path.Combine(Environment.CurrentDirectory, "data");
		for (int i = 0; i < args.Length; i++)
		{
			// "--data" takes the next argument by advancing i, so its value is never read as a
			// flag; a trailing "--data" with nothing after it is ignored.
			if (args[i] == "--data" && i + 1 < args.Length) data = args[++i];
			else if (args[i] == "--log") Debug.Verbose = true;
		}
		// Made absolute and set before Scenes.Start builds the first scene.
		Application.persistentDataPath = Path.GetFullPath(data);
		Scenes.Start();

		string line;
		// The loop ends on a quit request from the engine, at end of input, or on "quit";
		// Scenes.Quit runs in each case.
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) continue;
			// The command is the text before the first space and the argument is the trimmed rest,
			// so "key Space 3" gives "key" and "Space 3".
			int space = line.IndexOf(' ');
			string command = space < 0 ? line : line.Substring(0, space);
			string arg = space < 0 ? "" : line.Substring(space + 1).Trim();
			if (command == "quit") break;
			if (!Run(command, arg)) Console.WriteLine("unknown command: " + line);
		}
		Scenes.Quit();
		return 0;
	}

	private static bool Run(string command, string arg)
	{
		switch (command)
		{
			case "press":
				// Press, type and load each run one frame after acting; press runs it even when no
				// handler was found.
				if (!Scenes.Press(arg)) Console.WriteLine("no handler " + arg + " in " + Application.loadedLevelName);
				Engine.RunFrame();
				return true;
			case "type":
				Scenes.TypeText(arg);
				Engine.RunFrame();
				return true;
			case "key":
				var parts = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
				KeyCode key;
				// Key names parse case-insensitively and the hold defaults to one frame;
				// Scenes.Key runs its own frames.
				if (parts.Length == 0 || !Enum.TryParse(parts[0], true, out key)) { Console.WriteLine("unknown key " + arg); return true; }
				int frames = parts.Length > 1 ? int.Parse(parts[1]) : 1;
				Scenes.Key(key, frames);
				return true;
			case "wait":
				float seconds;
				// A missing or unreadable argument waits one second; the invariant culture makes
				// "0.5" parse the same in any locale.
				Engine.RunSeconds(float.TryParse(arg, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds) ? seconds : 1f);
				return true;
			case "show":
				Scenes.Show();
				return true;
			case "load":
				Application.LoadLevel(arg);
				Engine.RunFrame();
				return true;
		}
		return false;
	}
}
