/*
 * Prepares the start menu when its scene wakes: resets the time scale, prunes and lays out the
 * start screen pop-up buttons, applies the saved volume and starts localization. If localization
 * is not ready yet, it loads the current language and, when OnLocalized fires, asks for a review
 * with localized texts; OnDestroy removes that handler. ResetGameData wipes preferences and save
 * data but keeps the app type and the donate unlock, then reloads the Splash scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InitializeApplication : MonoBehaviour {

	public UIPanelManager panelMenu;
	
	public WorldMenu worldMenu;	
	
	public LevelMenu levelMenu;
	
	public EZScreenPlacement startScreenHolder;
	public MainMenuAnimator startScreenMainAnimator;
	
	/// <summary>
	/// True only while this instance waits for its first OnLocalized; cleared when the review
	/// prompt is requested.
	/// </summary>
	private bool _localFirstTimeStartApplication;
	
	void Awake () {
		// Time.timeScale is static and survives scene loads, so normal speed is set here.
		UnityEngine.Time.timeScale = 1;
		StartCoroutine(FixMenu());
		
		if(Localization.isReady) {
			OnLocalized();	
		} else {
			_localFirstTimeStartApplication = true;
			Localization.OnLocalized += OnLocalized;
			changeLanguage(Localization.CurrentLanguage);
		}
		
		AudioListener.volume = SoundButtonHelper.CurrentVolume;
	}
	
	private IEnumerator FixMenu() {
		// Walks backward so RemoveAt does not shift entries still to be visited; GameCenter
		// entries are always removed, Buy entries only for the GAME app type, and null entries as
		// well.
		for (int i = startScreenMainAnimator.popUpAnimations.Count - 1; i >= 0; i--) {
			if (startScreenMainAnimator.popUpAnimations[i] != null && startScreenMainAnimator.popUpAnimations[i].name.Contains("GameCenter")) {
				Destroy(startScreenMainAnimator.popUpAnimations[i]);
				startScreenMainAnimator.popUpAnimations.RemoveAt(i);	
				continue;
			}
			if (PublishVersion.appType == PublishVersion.VERSION.GAME && startScreenMainAnimator.popUpAnimations[i] != null && startScreenMainAnimator.popUpAnimations[i].name.Contains("Buy")) {
				Destroy(startScreenMainAnimator.popUpAnimations[i]);
				startScreenMainAnimator.popUpAnimations.RemoveAt(i);
			} else if (startScreenMainAnimator.popUpAnimations[i] == null) {
				startScreenMainAnimator.popUpAnimations.RemoveAt(i);
			}
		}
		
		// Places entries from the last to the first, starting at x 0.5 and adding 1.55 per step,
		// with 0.4 more before a Buy entry; three entries with Buy in the middle get 0.5, 2.45 and
		// 4.0.
		float pos = 0.5f;
		
		for (int i = startScreenMainAnimator.popUpAnimations.Count - 1; i >= 0; i--) {
			Vector3 localPos = startScreenMainAnimator.popUpAnimations[i].transform.localPosition;
			if (startScreenMainAnimator.popUpAnimations[i].name.Contains("Buy")) {
				pos += 0.4f;	
			}
			localPos.x = pos;
			startScreenMainAnimator.popUpAnimations[i].transform.localPosition = localPos;
			pos += 1.55f;
		}
		yield return null;
		// Screens under 500 pixels wide get screenPos.x 5, others 20; PositionOnScreen then
		// applies it.
		startScreenHolder.screenPos.x = (Screen.width < 500) ? 5 : 20;
		startScreenHolder.PositionOnScreen();
	}
	
	void OnDestroy() {
		// Unsubscribes so the static event no longer calls into this destroyed object.
		Localization.OnLocalized -= OnLocalized;
	}
	
	void OnLocalized() {
		if (_localFirstTimeStartApplication) {
			_localFirstTimeStartApplication = false;
			// Runs at most once per instance, since the flag is cleared first.
			EtceteraAndroid.askForReview(5, 50, 50, Localization.GetLocalizedPhrase("REVIEW_TITLE"), Localization.GetLocalizedPhrase("REVIEW_MESSAGE"), Localization.GetLocalizedPhrase("REVIEW_ANDROID_APPPACKAGE"), false);
		}
	}
	
	// Just call when we change language for the first time.
	public void changeLanguage(string language) {
		Localization.CurrentLanguage = language;
		Localization.LoadLanguage(Localization.CurrentLanguage);	// Seems to have no effect, but use it anyway to init Localization.strings.
	}
	
	public void ResetGameData() {
		Debug.Log("Reset game");
		// App type and donate unlock are read before DeleteAll and written back after it.
		string appType = PlayerPrefs.GetString("APP_TYPE");
		int unlocked_freemium_donate = PlayerPrefs.GetInt("UNLOCKED_FREEMIUM_DONATE");
		
		PlayerPrefs.DeleteAll();
		GameSave.Instance.Reset();
		GameBuyAPI.Instance.isStoreUnlockLevelsBought = false;
		
		// UNLOCKED_FREEMIUM becomes 1 only when the saved type is GAME; UNLOCKED_LEVELS is reset
		// to 0.
		PlayerPrefs.SetInt("UNLOCKED_FREEMIUM",  (appType == "GAME") ? 1 :  0);
		PlayerPrefs.SetInt("UNLOCKED_FREEMIUM_DONATE",  unlocked_freemium_donate);
		PlayerPrefs.SetInt("UNLOCKED_LEVELS",  0);
		PlayerPrefs.SetString("APP_TYPE", appType);
		
		// The next menu load opens at the start panel.
		PersistantGameData.Instance.SetValue(MenuController.InitialPanelKey, MenuController.StartPanelName);
		
		
		if (Google.analytics) {
			Google.analytics.logPageView(Application.platform + "/" + Localization.CurrentLanguage + "/Menu/ResetApplication");
		}
		
		// A full, non-additive load, so the splash scene runs again.
		Application.LoadLevel("Splash");
	}
}
