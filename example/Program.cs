// Does the engine's part for GUIAbout: creates it, runs its frames, feeds it what is typed on
// standard input (one command a line, each followed by one frame) and prints what each frame draws.
using System;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		GUIAbout about = new GUIAbout();
		about.CustomText = new GUIStyle();
		about.TitleText = new GUIStyle();
		about.skinrest = new GUISkin();
		about.VideoLogo = new MovieTexture();
		GUISettingss.lite = Array.IndexOf(args, "--lite") >= 0;
		Application.platform = OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer
			: OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;
		Screen.width = 1024;
		Screen.height = 768;
		string line = string.Empty;
		// line starts empty, so frame 1 runs with no command and shows the first screen; the loop
		// ends when ReadLine returns null at the end of input.
		for (int frame = 1; line != null; frame++, line = Console.ReadLine())
		{
			// Splitting at the first space only keeps the rest whole: "type email a b" gives the
			// command type and the rest "email a b"; unknown or empty lines just run a frame.
			string[] words = line.Split(' ', 2);
			string rest = words.Length > 1 ? words[1] : string.Empty;
			switch (words[0])
			{
				case "type":
					string[] field = rest.Split(' ', 2);
					GUI.typed[field[0]] = field.Length > 1 ? field[1] : string.Empty;
					break;
				case "click":
					GUI.clicked = rest;
					break;
				case "keys":
					// "keys left cmd+l" holds both keys and presses only l, the last one.
					string[] keys = rest.Split('+');
					Input.held.UnionWith(keys);
					Input.pressed.Add(keys[keys.Length - 1]);
					break;
				case "size":
					string[] size = rest.Split(' ');
					// A missing or non-numeric size throws outside the try and ends the program.
					Screen.width = int.Parse(size[0]);
					Screen.height = int.Parse(size[1]);
					break;
			}
			Console.WriteLine("-- frame " + frame + ": " + Screen.width + "x" + Screen.height);
			try
			{
				MonoBehaviour.RunFrame(about);
			}
			catch (Exception e)
			{
				Console.WriteLine("exception: " + e.Message);
			}
			// RunFrame resets the scale to 1 before each OnGUI pass, so any other value was set by
			// the screen.
			if (GUI.matrix.scale.x != 1f)
			{
				Console.WriteLine("scaled by " + GUI.matrix.scale.x);
			}
			foreach (GUI.Control control in GUI.drawn)
			{
				Console.WriteLine(control.kind + (control.name != null ? " " + control.name : string.Empty) + " " +
					control.position + ": " + control.text);
			}
			foreach (string url in Application.opened)
			{
				Console.WriteLine("opened: " + url);
			}
		}
	}
}
