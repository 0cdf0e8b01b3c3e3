/*
 * Drives the world selection menu: Awake trims the prefab list per app type, build wires each
 * created item to buy, flower park or world-entry handlers and binds world data, and a tap on an
 * unlocked world selects it in GameSave and opens the level select panel. Building waits for
 * localization and for the list to fill. The store unlock button follows purchase state through
 * GameBuyAPI's update event, and the score label and items refresh on enable and after build.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Menu of the worlds a player can enter. The prefab list is trimmed per app type before
/// PageSelector builds items, so list indexes in build() differ between FREE and GAME.
/// </summary>
public class WorldMenu : MonoBehaviour, IPageable
{
	public MenuController menu;
	public PageSelector list;
	public SpriteText scoreText;
	public AudioSource onClickSound;
	public UIButton flowerParkButton;
	private WorldMenuItem snappedItem;

	public GameObject storeUnlockLevels;
    public UIPanelManager uiPanelManager;
    
    void Awake()
    {
        list = GetComponentInChildren<PageSelector>();

		// Refreshes TotalScore before any score label reads it.
		GameSave.Instance.UpdateItems();

		//We are free version, remove locked worlds. NOTE: flowerpark is in list.
		if (PublishVersion.appType == PublishVersion.VERSION.FREE)
		{
			// FREE keeps source prefabs 0, 3, 4 and 5 in that order and drops 1 and 2; in both
			// versions prefabs past index 5 are ignored.
			PrefabListItem[] items = new PrefabListItem[4];
			for (int i = 0; i < list.scrollList.prefabItems.Length; i++)
			{
				switch (i)
				{
				case 0:
					items[0] = list.scrollList.prefabItems[i];
					break;
				case 1:
				case 2:
					break;
				case 3:
					items[1] = list.scrollList.prefabItems[i];
					break;
				case 4:
					items[2] = list.scrollList.prefabItems[i];
					break;
				case 5:
					items[3] = list.scrollList.prefabItems[i];
					break;
				}
			}
			
			list.scrollList.prefabItems = items;
		}
		//We are paid version, remove paid version button and free version buttons from list.
		else if (PublishVersion.appType == PublishVersion.VERSION.GAME)
		{
			// GAME keeps source prefabs 0, 1, 2, 4 and 5 and drops 3, so five slots are filled
			// when at least 6 source prefabs exist.
			PrefabListItem[] items = new PrefabListItem[5];
			int count = 0;
			for (int i = 0; i < list.scrollList.prefabItems.Length; i++)
			{
				switch (i)
				{
				case 0:
				case 1:
				case 2:
					items[count] = list.scrollList.prefabItems[i];
					count++;
					break;
				case 3:
					break;
				case 4:
				case 5:
					items[count] = list.scrollList.prefabItems[i];
					count++;
					break;
				}
			}
				
			list.scrollList.prefabItems = items;
		}
    }

	/// <summary>
	/// If localization is not ready, build waits for OnLocalized, which unsubscribes itself so
	/// build starts only once.
	/// </summary>
	void Start()
	{
		if (Localization.isReady == true)
		{
			StartCoroutine(build());
		}
		else
		{
			Localization.OnLocalized += OnLocalized;
		}
        
        list.SetupControl(0, this);

		StoreViewUpdate();
        GameBuyAPI.storeUnlockUpdateEvent += StoreViewUpdate;
	}

	void OnEnable()
	{
		UpdateGUI();
	}

	/// <summary>
	/// Both handlers are removed so static events do not call into a destroyed menu.
	/// </summary>
	void OnDestroy()
	{
		Localization.OnLocalized -= OnLocalized;
		GameBuyAPI.storeUnlockUpdateEvent -= StoreViewUpdate;
	}

	void OnLocalized()
	{
		Localization.OnLocalized -= OnLocalized;
		StartCoroutine(build());
	}

	/// <summary>
	/// The store button is destroyed in FREE or once the unlock is bought; otherwise it is drawn
	/// fully opaque, or at half opacity while store progress is activated.
	/// </summary>
	void StoreViewUpdate()
	{
		if ((storeUnlockLevels && GameBuyAPI.Instance.isStoreUnlockLevelsBought) || PublishVersion.appType == PublishVersion.VERSION.FREE)
		{
			Destroy(storeUnlockLevels);
		}
		else if (storeUnlockLevels)
		{
			Color c = new Color(1, 1, 1, 1);
			if (GameBuyAPI.Instance.isStoreProgressActivated)
			{
				c.a = 0.5f;	
			}
			storeUnlockLevels.GetComponent<UIButton>().SetColor(c);
		}
	}
	
	void UpdateGUI()
	{
		scoreText.Text = Localization.GetLocalizedPhrase("SCORE_TOTAL") + " " + ValueFormatter.formatScore(GameSave.Instance.TotalScore);
        
		for (int i = 0; i < list.Items.Count; ++i)
		{
			IUIListObject listObj = list.Items[i];
			
			WorldMenuItem worldMenuItem = listObj.gameObject.GetComponent<WorldMenuItem>();
			
			if (worldMenuItem == null)
            {
				continue;
			}
			
			worldMenuItem.UpdateGUI();
		}
	}
	
	/// <summary>
	/// Waits until the page selector has created its items. Items named with Buy route their donate
	/// and buy buttons here, items named with Flower open the flower park, and all others pass taps
	/// to OnInput.
	/// </summary>
	IEnumerator build()
	{
		UIPanel panel = gameObject.GetComponent<UIPanel>();
		
		while (list.Items.Count == 0)
        {
			yield return null;
		}
		
		for (int i = 0; i < list.Items.Count; ++i)
		{
			IUIListObject listObj = list.Items[i];

			if (listObj.gameObject.name.Contains("Buy") == true)
			{
				UIButton[] bList = listObj.gameObject.GetComponentsInChildren<UIButton>();
				foreach (UIButton b in bList)
				{
					if (b.name == "btnBuyDonateAndroid" || b.name == "btnBuyDonateIos")
					{
						b.scriptWithMethodToInvoke = this;
						b.methodToInvoke = "BuyGameDonate";
					}
					else if (b.name == "btnBuy")
					{
						b.scriptWithMethodToInvoke = this;
						b.methodToInvoke = "BuyGame";
					}
				}
			}

			if (listObj.gameObject.name.Contains("Flower") == true)
			{
                UIButton button = listObj.gameObject.GetComponentInChildren<UIButton>();
                button.scriptWithMethodToInvoke = this;
                button.methodToInvoke = "GoToFlowerPark";
			}
			else
			{
				UIListItem item = listObj.gameObject.GetComponent<UIListItem>();
				item.AddInputDelegate(OnInput);
			}

			UIListButton listButton = listObj.gameObject.GetComponent<UIListButton>();

			if (listButton == null)
			{
				continue;
			}
			
			listButton.AddInputDelegate(OnInput);
			listButton.soundOnClick = onClickSound;
			
			WorldMenuItem itemData = listObj.gameObject.GetComponent<WorldMenuItem>();

			if (itemData == null)
			{
				continue;
			}

			// Positions refer to the list after Awake's trimming, not the source prefab order.
			switch (i)
			{
			case 0:
				itemData.SetData(GameSave.Instance.GetWorld(WorldName.Forest.ToString()), panel);
				break;
			case 1:
				itemData.SetData(GameSave.Instance.GetWorld(WorldName.Cave.ToString()), panel);
				break;
			case 2:
				itemData.SetData(GameSave.Instance.GetWorld(WorldName.Industry.ToString()), panel);
				break;
			case 3:
				itemData.SetData(GameSave.Instance.GetWorld(WorldName.Funpark.ToString()), panel);
				break;
			}
		}
		
		yield return null;

		if (GameSave.Instance.SelectedWorld != null)
		{
			ScrollToSelected();
		}
		else
		{
			// With no selected world the list starts at its first item.
			list.ScrollToItem(0, 0);
		}
		
		UpdateGUI();
	}
	
	void GoToFlowerPark()
	{
		menu.panelManager.BringIn(MenuController.FlowerParkPanelName);
		
		UIManager ui = FindObjectOfType(typeof(UIManager)) as UIManager;
		ui.GetComponent<AudioSource>().Play();
	}

	public void BuyUnlockLevels()
	{
		Debug.Log("Click: Store");
		GameBuyAPI.Instance.StoreUnlock (true, false, false);
		StoreViewUpdate();
	}

	public void BuyGame()
	{
		Debug.Log("Click: Buy");
		GameBuyAPI.Instance.StoreUnlock (true, true, false);
	}

	public void BuyGameDonate()
	{
		Debug.Log("Click: Donate");
		GameBuyAPI.Instance.StoreUnlock (true, true, true);
	}

	/// <summary>
	/// Only taps count. A tap on a locked world or one without data does nothing; an item without
	/// WorldMenuItem whose name contains FlowerPark opens the flower park.
	/// </summary>
	void OnInput(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
            UIListItem item = ptr.targetObj as UIListItem;
            
			WorldMenuItem worldMenuItem = item.GetComponent<WorldMenuItem>();

            if (worldMenuItem)
            {
			    WorldVO worldVO = worldMenuItem.GetData();
			
			    if (worldVO != null && worldVO.IsUnlocked)
			    {
				    GameSave.Instance.SetCurrentWorld(worldVO);
				    menu.panelManager.BringIn(MenuController.LevelSelectPanelName);
			    }
            }
            else if (ptr.targetObj.name.Contains("FlowerPark"))
            {
                GoToFlowerPark();
            }
		}
	}

	public void ScrollToSelected()
	{
		// GAME looks up the item by world name. FREE uses fixed indexes, and only Forest and Cave
		// scroll; any other world leaves the scroll position unchanged.
		if (PublishVersion.appType == PublishVersion.VERSION.GAME)
		{
			foreach (UIListButton item in list.Items)
			{
				WorldMenuItem worldMenuItem = item.GetComponent<WorldMenuItem>();
				
				if (worldMenuItem)
				{
					WorldVO worldVO = worldMenuItem.GetData();

					if (worldVO != null && worldVO.Name == GameSave.Instance.SelectedWorld.Name)
					{
						list.ScrollToItem(item.Index, 0);
						break;
					}
				}
			}
		}
		else
		{
			switch (GameSave.Instance.SelectedWorld.Name)
			{
			case "Forest":
				list.ScrollToItem(0, 0);
				break;
			case "Cave":
				list.ScrollToItem(1, 0);
				break;
			}
		}
	}
	
	/// <summary>
	/// Fades the background toward the colour for the snapped item's screen, passing 0.2 as the
	/// fade duration.
	/// </summary>
	public void ItemSnapped(IUIListObject item)
    {	
		BackgroundColorComponent color = item.gameObject.GetComponent<BackgroundColorComponent>();
		
		if (color != null)
        {
			BackgroundColorChanger.FadeToColor(BackgroundColorChanger.GetColorByScreen(color._color), 0.2f);
		}
	}
	
	public void Dragged()
    {
		if (snappedItem != null)
        {
			snappedItem = null;
		}
	}

    /// <summary>
    /// Escape, which Unity also reports for the Android back button, returns to the start panel.
    /// </summary>
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            uiPanelManager.BringIn(MenuController.StartPanelName);
        }
    }
}
