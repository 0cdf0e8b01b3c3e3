using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Phrases of one language, read from Resources/Languages/&lt;code&gt; (one KEY=text per line, "\n"
/// for a line break). The current language is the one saved under DEFAULT_LANGUAGE, so a change
/// lasts across starts.
/// </summary>
public static class Localization
{
	private const string LanguageKey = "DEFAULT_LANGUAGE";
	private const string LanguageFolder = "Languages/";
	
	/// <summary>
	/// True once a language has been loaded.
	/// </summary>
	public static bool isReady = false;
	
	/// <summary>
	/// Raised after every LoadLanguage.
	/// </summary>
	public static event Action OnLocalized;
	
	private static Dictionary<string, string> _phrases = new Dictionary<string, string>();
	
	/// <summary>
	/// Splash saves the first value; setting it saves the new one. Loading is left to LoadLanguage.
	/// </summary>
	public static string CurrentLanguage
	{
		get { return PlayerPrefs.GetString(LanguageKey, "en"); }
		set { PlayerPrefs.SetString(LanguageKey, value); }
	}
	
	public static void LoadLanguage(string language)
	{
		TextAsset file = Resources.Load(LanguageFolder + language, typeof(TextAsset)) as TextAsset;
		
		Dictionary<string, string> phrases = new Dictionary<string, string>();
		foreach (string line in file.text.Split('\n'))
		{
			int split = line.IndexOf('=');
			if (split > 0)
			{
				phrases[line.Substring(0, split)] = line.Substring(split + 1).TrimEnd('\r').Replace("\\n", "\n");
			}
		}
		_phrases = phrases;
		isReady = true;
		
		if (OnLocalized != null)
		{
			OnLocalized();
		}
	}
	
	/// <summary>
	/// A key the language does not have answers with the key itself.
	/// </summary>
	public static string GetLocalizedPhrase(string key)
	{
		string phrase;
		if (_phrases.TryGetValue(key, out phrase))
		{
			return phrase;
		}
		return key;
	}
}
