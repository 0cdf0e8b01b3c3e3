/*
 * Rebuilds the level pages for the selected world each time the menu is enabled. It destroys the
 * old children of itemsHolder, splits the world's levels into pages of ten on a fixed
 * three-four-three grid with slight random jitter, adds a video button to the first page, hands
 * the pages to a PageSelector and tints the background by world name. A tap on an unlocked level
 * stores it as current and loads the Loading scene additively; the video button opens a localized
 * URL chosen by world id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LevelMenu : MonoBehaviour {

	public GameObject itemPrefab;
	public GameObject itemsHolder;
	
	public AudioSource onClickSound;
	
	public GameObject videoItemClipboard;
	public GameObject videoItemBinocolars;
	
	/// <summary>
	/// Ten slot positions in page-local units, filled once in Awake and reused for every page.
	/// </summary>
	private Vector3[] posList;
	
	private const int numPerPage = 10;
	private const int numFirstRow = 2;
	private const int numSecondRow = 3;
	
	private PageSelector pageSelector;
	public UIPanelManager uiPanelManager;
	
	void Awake() {
		GameSave.Instance.UpdateItems();
		
		posList = new Vector3[numPerPage];
		// Rows of three, four and three at y 0.45, 0 and -0.45, with slots 0.5 apart and the
		// middle row shifted by half a step.
		posList[0] = new Vector3(-0.5f, 0.45f, 0);
		posList[1] = new Vector3(0, 0.45f, 0);
		posList[2] = new Vector3(0.5f, 0.45f, 0);
		posList[3] = new Vector3(-0.75f, 0, 0);
		posList[4] = new Vector3(-0.25f, 0, 0);
		posList[5] = new Vector3(0.25f, 0, 0);
		posList[6] = new Vector3(0.75f, 0, 0);
		posList[7] = new Vector3(-0.5f, -0.45f, 0);
		posList[8] = new Vector3(0, -0.45f, 0);
		posList[9] = new Vector3(0.5f, -0.45f, 0);
		
		// Every slot is scaled by 1.85, so slot 0 becomes (-0.925, 0.8325).
		for (int i = 0; i < posList.Length; i++) {
			posList[i] *= 1.85f; // hack for HD resolution
		}
		
		pageSelector = GetComponentInChildren<PageSelector>();
	}
	
	/// <summary>
	/// Runs on every enable, so pages are rebuilt whenever the panel is shown.
	/// </summary>
	public void OnEnable() {
		UpdateVisuals();
	}
	
	private void UpdateVisuals() {
		foreach (Transform t in itemsHolder.transform) {
			// Destroy takes effect at the end of the frame, so the old children still exist while
			// the new pages are built.
			Destroy(t.gameObject);
		}
		
		List<LevelVO> allLevels = GameSave.Instance.GetLevelsForSelectedWorld();
		
		List<GameObject> pages = new List<GameObject>();
		
		// Page count is a ceiling division: 23 levels give 3 pages holding 10, 10 and 3.
		for (int chunk = 0; chunk < (allLevels.Count / numPerPage + ((allLevels.Count % numPerPage > 0) ? 1 : 0)); chunk++) {
			
			GameObject page = new GameObject("Chunk_" + chunk);
			
			if (chunk == 0) {
				// World id 1 uses videoItemClipboard; every other world uses videoItemBinocolars.
				GameObject prefab = GameSave.Instance.SelectedWorld.WorldId == 1 ? videoItemClipboard : videoItemBinocolars;
	
				GameObject buttonGO = GameObject.Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;
				buttonGO.transform.parent = page.transform;
				buttonGO.transform.position = new Vector3(-6.1f, 2.47f, -4.0f);
				
				UIButton uiButton = buttonGO.GetComponent<UIButton>();
				// The button calls PlayVideo on this component by name.
				uiButton.scriptWithMethodToInvoke = this; 
				uiButton.methodToInvoke = "PlayVideo";
			}
			
			List<LevelVO> levelsToShow = allLevels.GetRange(chunk * numPerPage, Mathf.Min(allLevels.Count - (chunk * numPerPage), numPerPage));
			
			
			int itemCounter = 0;
			// posCounter restarts at 0 on each page, so slot i holds the i-th level of that page.
			int posCounter = 0;
			foreach (LevelVO data in levelsToShow) {
				GameObject newItem = GameObject.Instantiate(itemPrefab, Vector3.zero, Quaternion.identity) as GameObject;
				newItem.transform.parent = page.transform;
				LevelMenuItem newItemController = newItem.GetComponent<LevelMenuItem>();
				newItemController.SetData(data);
				
				UIButton unlockedButton = newItemController.unlockedObject.GetComponent<UIButton>();
				unlockedButton.soundOnClick = onClickSound;
				// Locked and unlocked buttons both send taps to OnInput; only the unlocked one
				// plays the click sound.
				unlockedButton.AddInputDelegate(OnInput);
				
				UIButton lockedButton = newItemController.lockedObject.GetComponent<UIButton>();
				lockedButton.AddInputDelegate(OnInput);
				
				// Adds up to 0.02 of jitter per axis, then scales by button width times 0.8: with
				// width 2, slot (0, 0.8325) lands near (0, 1.33).
				Vector3 randomPos = posList[posCounter] + new Vector3(UnityEngine.Random.Range(-0.02f, 0.02f), UnityEngine.Random.Range(-0.02f, 0.02f), 0);
				newItem.transform.localPosition = randomPos * unlockedButton.width * 0.8f;
				itemCounter++;
				posCounter++;
			}
			
			pages.Add(page);
		}
		
		if (pageSelector != null) {
			// Pages are handed over starting at page 0.
			pageSelector.SetupControl(0, pages.ToArray(), false, null);
		}
		
		// Worlds other than these three keep the current background color.
		if (GameSave.Instance.SelectedWorld.Name == WorldName.Forest.ToString()) {
			BackgroundColorChanger.ChangeColor(BackgroundColorChanger.ForestColor);
		} else if (GameSave.Instance.SelectedWorld.Name == WorldName.Cave.ToString()) {
			BackgroundColorChanger.ChangeColor(BackgroundColorChanger.CaveColor);
		} else if (GameSave.Instance.SelectedWorld.Name == WorldName.Industry.ToString()) {
			BackgroundColorChanger.ChangeColor(BackgroundColorChanger.IndustryColor);
		}
	}
	
	void OnInput(ref POINTER_INFO ptr) {
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP) {
			UIButton uiButton = ptr.targetObj as UIButton;
			// LevelMenuItem sits on the direct parent of both buttons; taps on locked levels do
			// nothing.
			LevelVO data =	uiButton.transform.parent.GetComponent<LevelMenuItem>().GetData();
			if (data.IsUnlocked)
			{
				GameSave.Instance.SetCurrentLevel(data);
				PlayLevel();
			}
		}
	}
	
	public void PlayLevel() {
		// Returning opens the level select panel; the Loading scene is added on top of the current
		// one.
		PersistantGameData.Instance.SetValue(MenuController.InitialPanelKey, MenuController.LevelSelectPanelName);
		Application.LoadLevelAdditive("Loading");
	}
	
	public void PlayVideo() {
		Debug.Log("go vid " + GameSave.Instance.SelectedWorld.WorldId + " - " + GameSave.Instance.SelectedWorld.WorldName);
		// Ids other than 1, 2 and 3 do nothing, and ShowVideoFunpark is never reached from here.
		switch (GameSave.Instance.SelectedWorld.WorldId) {
		case 1:
			ShowVideoForest();
			break;
		case 2:
			ShowVideoCave();
			break;
		case 3:
			ShowVideoIndustry();
			break;
		}
	}
	
	
	public void ShowVideoForest() {
		// Logs a page view only when analytics exists, then opens the URL held in the localized
		// phrase.
		if (Google.analytics) {
			Google.analytics.logPageView(Application.platform + "/" +  Localization.CurrentLanguage + "/Menu/Video/Forest");
		}
		
		Application.OpenURL(Localization.GetLocalizedPhrase("Forest_Video"));
	}
	
	public void ShowVideoCave() {
		if (Google.analytics) {
			Google.analytics.logPageView(Application.platform + "/" + Localization.CurrentLanguage +  "/Menu/Video/Cave");
		}
		
		Application.OpenURL(Localization.GetLocalizedPhrase("Cave_Video"));
	}
	
	public void ShowVideoIndustry() {
		if (Google.analytics) {
			Google.analytics.logPageView(Application.platform + "/" + Localization.CurrentLanguage + "/Menu/Video/Industry");
		}
		
		Application.OpenURL(Localization.GetLocalizedPhrase("Industry_Video"));
	}
	
	public void ShowVideoFunpark() {
		if (Google.analytics) {
			Google.analytics.logPageView(Application.platform + "/" + Localization.CurrentLanguage + "/Menu/Video/Funpark");
		}
		
		Application.OpenURL(Localization.GetLocalizedPhrase("Funpark_Video"));
	}
	
	void Update() {
        // Back or menu key returns to the world selection panel.
        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Menu))
        {
        	uiPanelManager.BringIn(MenuController.SelectWorldPanelName);
		}
		
	}
}
