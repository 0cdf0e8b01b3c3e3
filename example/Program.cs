// The start: plays the engine's part. It loads the first scene, Splash, runs the frame loop and
// feeds the game a device's input from commands read one a line:
//   tap NAME     tap a GUI control (or an object with a collider) by name or path, e.g. tap Start/Play
//   key Escape   press a key for one frame (Escape, Menu)
//   touch        touch the screen for one frame
//   swipe DX     drag a finger DX pixels across the screen (negative: to the left)
//   wait SECONDS let the game run
//   show         list the active panels and their texts
//   quit         stop (so does the end of input)
// An argument names another first scene, e.g. Movie (the world intro, which no script loads).
using System;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		Device.Start(args.Length > 0 ? args[0] : "Splash");
		string line;
		while (!EngineHost.Quitting && (line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) continue;
			if (line == "quit") break;
			try
			{
				Device.Command(line);
			}
			catch (Exception e)
			{
				Console.WriteLine("[error] " + e.Message);
			}
		}
	}
}
