/*
 * Runs the opening splash scene. It sets the frame rate, records the release number, decides the
 * app type and the default language from player prefs, then loads the main menu after a set time
 * or an accepted tap. PublishVersion holds the chosen app type and release number as static
 * values.
 */
using UnityEngine;

public class PublishVersion : MonoBehaviour {
	
	public enum VERSION
	{
		GAME,
		FREE
	}
	
	static public VERSION appType = VERSION.FREE;
	
	static public int releaseVersion = 1;
	
}

public class Splash : MonoBehaviour {
	
	public float clickDelayTime = 1.0f;
	
	public float splashTime = 4.0f;
	
	bool hasClicked = false;
	
	bool lockGame = false;
	
	void Awake()
	{
		Application.targetFrameRate = 60;
	}
	
	// Use this for initialization
	void Start () {
		
		string appType = PlayerPrefs.GetString("DEFAULT_LANGUAGE");
		// A saved language means the game has run before.
		bool DefaultLanguageSetFromPreviousSession = appType.Length > 0;
		
		
		int PreviousVersion = PlayerPrefs.GetInt("VERSION_RELEASE");
		if (PreviousVersion != PublishVersion.releaseVersion)
		{
			// Set the new version to the player prefs
			PlayerPrefs.SetInt("VERSION_RELEASE", PublishVersion.releaseVersion);
		}
		
		// The same variable is reused, now for the stored app type.
		appType = PlayerPrefs.GetString("APP_TYPE");
		if (Settings.ForceAppGame)
		{
			appType = "GAME";
		}
		
		switch(appType)
		{
		case "GAME":
		
		PublishVersion.appType = PublishVersion.VERSION.GAME;
			
			break;
		case "FREE":
			
			PublishVersion.appType = PublishVersion.VERSION.FREE;
			
			break;
		default:
			// For a missing or unknown app type, an install that already has a saved language
			// becomes GAME and a fresh one becomes FREE, and the choice is saved.
			if (DefaultLanguageSetFromPreviousSession)
			{
				PlayerPrefs.SetString("APP_TYPE", PublishVersion.VERSION.GAME.ToString());
				PublishVersion.appType = PublishVersion.VERSION.GAME;
			}
			else
			{
				PlayerPrefs.SetString("APP_TYPE", PublishVersion.VERSION.FREE.ToString());
				PublishVersion.appType = PublishVersion.VERSION.FREE;
			}
			break;
		}
		
		if (!DefaultLanguageSetFromPreviousSession)
		{
			// Same as default i.e. "en"
			string language = "en";
			// Matches either the English language name or the two-letter code in lower case; an
			// unmatched value such as "french" keeps "en".
			switch ( Application.systemLanguage.ToString().ToLower() )
			{
				case "german"		: 
				case "de" 			: language = "de"; break;
				case "danish"		: 
				// Danish maps to "dk" and Swedish to "se", not to their system codes.
				case "da" 			: language = "dk"; break;
				case "finnish"		: 
				case "fi" 			: language = "fi"; break;
				case "norwegian"	: 
				case "nb" 			: language = "no"; break;
				case "swedish"		: 
				case "sv" 			: language = "se"; break;
								default: break;
			}
			PlayerPrefs.SetString("DEFAULT_LANGUAGE", language);
		}
		
		GameAPI.Instance.Init();
		
		foreach( EZPlacementResolutionFixer placementSettings in GameObject.FindObjectsOfType( typeof( EZPlacementResolutionFixer ) ) as EZPlacementResolutionFixer[] )
            placementSettings.Place();
	}
	
	public void OnClick ()
	{
		// Only accept clicks once the click delay has passed
		if (Time.timeSinceLevelLoad > this.clickDelayTime)
		{
			hasClicked = true;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (this.lockGame)
		{
		}
		else if (Time.timeSinceLevelLoad > this.splashTime || this.hasClicked)
		{
			// Prevents a second LoadLevel request while the menu is already loading.
			if (!Application.isLoadingLevel)
			{
				Application.LoadLevel("MainMenu");
			}
		}
	}
	
}
