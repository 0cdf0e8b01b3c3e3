// Test helper: each test gets a fresh engine, its preferences in a temporary file, and the start's
// scene builders, and drives the game with the start's own commands.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

public abstract class GameTest : IDisposable
{
	private readonly string _prefs = Path.GetTempFileName();

	protected GameTest()
	{
		EngineHost.Reset();
		EngineHost.Echo = false;
		PlayerPrefs.FilePath = _prefs;
		CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = new CultureInfo("en-US");
		Time.timeScale = 1f;
		// Each test loads its language and edition afresh, as a new start of the game does.
		Localization.isReady = false;
		PublishVersion.appType = PublishVersion.VERSION.FREE;
	}

	protected void Start(string scene) { Device.Start(scene); }

	// Runs the start's commands, one a line.
	protected void Run(params string[] commands)
	{
		foreach (string command in commands) Device.Command(command);
	}

	protected static bool Logged(string text) { return EngineHost.Log.Exists(l => l.Contains(text)); }

	protected static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType(typeof(T)) as T; }

	public void Dispose()
	{
		EngineHost.Reset();
		File.Delete(_prefs);
	}
}
