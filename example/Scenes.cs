// The scenes the game loads by name. Each builder makes the plainest objects that scene's scripts
// look up, with the public fields they read, and blank art. The builders live in the Scenes.*.cs files.
using System;
using System.Text.RegularExpressions;

public static partial class Scenes
{
	public const string Movie = "Movie";

	static partial void BuildSplash();
	static partial void BuildMainMenu();
	static partial void BuildLoading();
	static partial void BuildMovie();
	static partial void BuildInGame(bool funpark);
	static partial void BuildLevel(string world, int id);
	static partial void BuildFunpark(int id);
	// Puts the level gadgets (pipes, fans, geysers, parallax, ...) into a built level.
	static partial void AddGadgets(string world, int id, UnityEngine.Transform level);

	public static void Build(string name)
	{
		Match level = Regex.Match(name, @"^(Forest|Cave|Industry)_(\d+)$");
		Match funpark = Regex.Match(name, @"^funpark_(\d+)$");
		if (name == "Splash") BuildSplash();
		else if (name == "MainMenu") BuildMainMenu();
		else if (name == "Loading") BuildLoading();
		else if (name == Movie) BuildMovie();
		else if (name == "InGame") BuildInGame(false);
		else if (name == "InGameFunpark") BuildInGame(true);
		else if (level.Success) BuildLevel(level.Groups[1].Value, int.Parse(level.Groups[2].Value));
		else if (funpark.Success) BuildFunpark(int.Parse(funpark.Groups[1].Value));
		else throw new ArgumentException("no scene named " + name);
	}
}
