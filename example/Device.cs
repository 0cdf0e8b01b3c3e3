// The device side of the start: turns commands into input for the engine stand-in's frame loop.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class Device
{
	// Registers the scene builders and loads the first scene.
	public static void Start(string firstScene)
	{
		// The scene builder is registered before the first load, and two frames are then stepped
		// before any command is read.
		EngineHost.SceneBuilder = Scenes.Build;
		EngineHost.LoadScene(firstScene, false);
		EngineHost.Step(2);
	}

	public static void Command(string line)
	{
		// The line splits at its first space only, so "tap Start/Play" gives "tap" and
		// "Start/Play", and a bare "show" gives an empty argument.
		string[] parts = line.Split(new[] { ' ' }, 2);
		string arg = parts.Length > 1 ? parts[1].Trim() : string.Empty;
		switch (parts[0])
		{
			case "tap": Tap(arg); break;
			// The key name is matched without case, so "key escape" finds Escape; an unknown name
			// throws, and the read loop prints the message.
			case "key": Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), arg, true)); EngineHost.Step(2); break;
			case "touch": Touch(); break;
			// The invariant culture always reads a dot as the decimal point, so "-120.5" parses
			// the same on any machine.
			case "swipe": Swipe(float.Parse(arg, CultureInfo.InvariantCulture)); break;
			case "wait": EngineHost.Run(float.Parse(arg, CultureInfo.InvariantCulture)); break;
			case "show": Console.WriteLine(Show()); break;
			default: throw new ArgumentException("unknown command: " + parts[0]);
		}
	}

	public static void Tap(string name)
	{
		// The name may also be a path such as Start/Play; Unity's Find looks only at active
		// objects.
		GameObject go = GameObject.Find(name);
		if (go == null) throw new ArgumentException("nothing named " + name + " is on screen");
		AutoSpriteControlBase control = go.GetComponent<AutoSpriteControlBase>();
		// A GUI control gets its own Tap; any other object is sent OnMouseDown, and a false return
		// means nothing handled it.
		if (control != null) control.Tap();
		else if (!EngineHost.SendTo(go, "OnMouseDown")) throw new ArgumentException(name + " takes no tap");
		EngineHost.Step(2);
	}

	public static void Touch()
	{
		Vector2 centre = new Vector2(Screen.width / 2f, Screen.height / 2f);
		// Began and Ended are each held for one frame, so a touch takes two frames.
		Input.SetTouches(new UnityEngine.Touch(centre, Vector2.zero, TouchPhase.Began));
		EngineHost.Step(1);
		Input.SetTouches(new UnityEngine.Touch(centre, Vector2.zero, TouchPhase.Ended));
		EngineHost.Step(1);
	}

	// A finger put down mid-screen and moved by dx over ten frames, then lifted.
	public static void Swipe(float dx)
	{
		Vector2 start = new Vector2(Screen.width / 2f, Screen.height / 2f);
		Input.SetTouches(new UnityEngine.Touch(start, Vector2.zero, TouchPhase.Began));
		EngineHost.Step(1);
		const int steps = 10;
		for (int i = 1; i <= steps; i++)
		{
			// Each Moved frame carries a tenth of dx: for dx = -100 the deltas are -10 and the
			// positions run from -10 to -100, so a swipe takes 12 frames.
			Vector2 delta = new Vector2(dx / steps, 0f);
			Input.SetTouches(new UnityEngine.Touch(start + new Vector2(dx * i / steps, 0f), delta, TouchPhase.Moved));
			EngineHost.Step(1);
		}
		Input.SetTouches(new UnityEngine.Touch(start + new Vector2(dx, 0f), Vector2.zero, TouchPhase.Ended));
		EngineHost.Step(1);
	}

	// The active panels with the texts shown on them.
	public static string Show()
	{
		List<string> lines = new List<string>();
		lines.Add("scene: " + Application.loadedLevelName);
		// FindObjectsOfType skips inactive objects, so panels that are hidden are left out.
		foreach (UIPanel panel in UnityEngine.Object.FindObjectsOfType(typeof(UIPanel)))
		{
			List<string> texts = new List<string>();
			foreach (SpriteText text in panel.GetComponentsInChildren<SpriteText>())
			{
				// Empty texts are skipped, and newlines become spaces so each panel prints on one
				// line.
				if (!string.IsNullOrEmpty(text.Text)) texts.Add(text.name + "=\"" + text.Text.Replace("\n", " ") + "\"");
			}
			lines.Add("panel " + panel.name + ": " + string.Join(", ", texts.ToArray()));
		}
		return string.Join(Environment.NewLine, lines.ToArray());
	}
}
