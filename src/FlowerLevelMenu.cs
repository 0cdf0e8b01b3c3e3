/*
 * Drives fun park level selection. Awake gathers the FlowerLevelItem children of every page into
 * one flat list, sorted by order within each page, hooks their buttons to OnInput and disables
 * them. After the first frame UpdateVisuals fills that list from GameSave.Instance.FunParks in
 * chunks of ten, each chunk sorted by numericId, then builds the page buttons. A tap on an
 * unlocked ticket stores the return panel and level key and loads Loading additively; other input
 * goes to the page scroll list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FlowerLevelMenu : MonoBehaviour {
	/// <summary>
	/// Flat list in page order; position chunk * 10 + i must line up with the level data in
	/// UpdateVisuals.
	/// </summary>
	private List<FlowerLevelItem> levelItems = new List<FlowerLevelItem>();

	private const int numPerPage = 10;
	public SpriteText levelTitle;
	public AudioSource onClickSound;
	public GameObject itemPrefab;
	public GameObject itemsHolder;
	public UIPanelManager uiPanelManager;
	public List<GameObject> pages;
	
	private PageSelector pageSelector;
	
	void Awake() {
		foreach(GameObject page in pages) {
			FlowerLevelItem[] items = page.GetComponentsInChildren<FlowerLevelItem>();
			Array.Sort(items, sortFlowers);
			foreach(FlowerLevelItem item in items) {
				levelItems.Add(item);
				// Each item's unlocked object must contain a UIButton, or the next lines fail.
				UIButton uiButton = item.unlocked.GetComponentInChildren<UIButton>();
				uiButton.SetInputDelegate(OnInput);
				uiButton.soundOnClick = onClickSound;
				item.SetEnabled(false);
			}
			
		}
		
		pageSelector = GetComponentInChildren<PageSelector>();
		
	}
	
	/// <summary>
	/// Ascending comparison for Array.Sort, which does not keep the relative order of equal values.
	/// </summary>
	int sortFlowers(FlowerLevelItem x, FlowerLevelItem y) {
		if (x.order > y.order)
			return 1;
		
		if (x.order < y.order)
			return -1;
		
		return 0;
	}
	
	int sortSettings(FunParkLevelSetting x, FunParkLevelSetting y) {
		if (x.numericId > y.numericId)
			return 1;
		
		if (x.numericId < y.numericId)
			return -1;
		
		return 0;
	}
	
	void Start() {
		StartCoroutine(UpdateVisuals());
	}
	
	IEnumerator UpdateVisuals() {
		
		yield return new WaitForEndOfFrame();
		
		foreach(FlowerLevelItem item in levelItems) {
			foreach(UIButton button in item.GetComponentsInChildren<UIButton>()) {
				// Hides the renderer of every button under every item before data is applied.
				button.renderer.enabled = false;		
			}
		}
		
		// Ceiling division: 23 fun parks give 2 + 1 = 3 pages.
		int numPages = (GameSave.Instance.FunParks.Count / numPerPage) + ((GameSave.Instance.FunParks.Count % numPerPage > 0) ? 1 : 0);
		
		for (int chunk = 0; chunk < numPages; chunk++) {
			
			// The last chunk takes the remainder, so with 23 parks chunk 2 reads GetRange(20, 3);
			// sorting happens only inside a chunk, so no park moves to another page.
			List<FunParkLevelSetting> levelsToShow = GameSave.Instance.FunParks.GetRange(chunk * numPerPage, Mathf.Min(GameSave.Instance.FunParks.Count - (chunk * numPerPage), numPerPage));
			levelsToShow.Sort(sortSettings);
			
			for (int i = 0; i < levelsToShow.Count; i++) {
				FunParkLevelSetting data = levelsToShow[i];
				// Each chunk writes into the items of its own page.
				FlowerLevelItem item = levelItems[chunk * numPerPage + i];
				// levelItems must hold at least FunParks.Count items, or this index runs out of
				// range.
				item.SetData(data);
			}
		}
		
		if (pageSelector != null) {
			pageSelector.CreatePageButtons();
		}
	}
	
	void OnInput(ref POINTER_INFO ptr) {
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP) {
			UIButton uiButton = ptr.targetObj as UIButton;
			// The FlowerLevelItem sits two parents above the tapped button.
			FlowerLevelItem item = uiButton.transform.parent.parent.GetComponent<FlowerLevelItem>();
			int levelId = item.GetLevelId();
			// Taps on locked tickets do nothing.
			if (TicketVO.IsTicketUnlocked(levelId)) {
				GameSave.Instance.SetCurrentLevel((LevelVO)null);
				PersistantGameData.Instance.SetValue(MenuController.InitialPanelKey, MenuController.FlowerParkPanelName);
				// The current level is cleared and the target travels through the loading key as
				// funpark_ plus the id, for example funpark_7.
				PersistantGameData.Instance.SetValue(Loading.loadingKey, "funpark_" + levelId);
				Application.LoadLevelAdditive("Loading");
			}
		} else {
			// Input other than a tap is forwarded so the page list can scroll.
			pageSelector.scrollList.OnInput(ptr);
		}
	}
	
	void Update() {
        // Back or menu key returns to the world selection panel.
        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Menu))
        {
        	uiPanelManager.BringIn(MenuController.SelectWorldPanelName);
		}
	}
}
