// Rules and error paths the menu jobs rest on: editions, languages, locks, stored unlocks, the
// intro movie's ends, the loading overlay and screen sizes.
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// These tests cover the rules and error paths behind the menu jobs.
/// </summary>
public class MenuRulesTests : MenuTest
{
	[Fact]
	public void Splash_IgnoresATapBeforeTheClickDelay_AndMovesOnAfterSplashTime()
	{
		Start("Splash");
		// A tap at 0 seconds is ignored, so the game is still on Splash at 0.5 seconds. By 4.1
		// seconds in total the splash has moved on by itself.
		Run("tap Splash", "wait 0.5");
		Assert.Equal("Splash", Application.loadedLevelName);
		Run("wait 3.6");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Theory]
	[InlineData("", "", "FREE")]
	[InlineData("en", "", "GAME")]
	[InlineData("", "GAME", "GAME")]
	[InlineData("en", "FREE", "FREE")]
	public void Splash_KeepsASavedEdition_ElseEarlierPlayersGetTheGameAndNewOnesTheFreeEdition(string language, string saved, string edition)
	{
		// A saved APP_TYPE always wins. Without one, a saved language marks an earlier player, who
		// gets GAME, and a new player gets FREE.
		if (language.Length > 0) PlayerPrefs.SetString("DEFAULT_LANGUAGE", language);
		if (saved.Length > 0) PlayerPrefs.SetString("APP_TYPE", saved);
		Start("Splash");
		Assert.Equal(edition, PlayerPrefs.GetString("APP_TYPE"));
		Assert.Equal(edition, PublishVersion.appType.ToString());
	}

	[Theory]
	[InlineData("da-DK", "dk")]
	[InlineData("nb-NO", "no")]
	[InlineData("sv-SE", "se")]
	[InlineData("fi-FI", "fi")]
	[InlineData("fr-FR", "en")]
	public void Splash_ChoosesTheLanguageFromTheSystem_UnlistedOnesGetEnglish(string culture, string code)
	{
		// The UI culture maps da to "dk", nb to "no" and sv to "se". French falls back to "en",
		// even though FR is offered as a menu language.
		CultureInfo.CurrentUICulture = new CultureInfo(culture);
		ToMenu();
		Assert.Equal(code, PlayerPrefs.GetString("DEFAULT_LANGUAGE"));
		Assert.Equal(Localization.GetLocalizedPhrase("MENU_PLAY"), Text("Play"));
	}

	[Theory]
	[InlineData("FREE", "ItemForest ItemBuy ItemFlower ItemMoreToCome")]
	[InlineData("GAME", "ItemForest ItemCave ItemIndustry ItemFlower ItemMoreToCome")]
	public void Edition_DecidesTheWorldItemsAndTheBuyButton(string edition, string items)
	{
		// The edition decides which worlds are listed, and the Buy button exists only in FREE.
		PlayerPrefs.SetString("APP_TYPE", edition);
		ToMenu("tap Play", "wait 0.1");
		Assert.Equal(items, string.Join(" ", Find<WorldMenu>().list.Items.Select(i => i.gameObject.name.Replace("(Clone)", ""))));
		Run("key Escape");
		Assert.Equal(edition == "FREE", GameObject.Find("Buy") != null);
	}

	[Fact]
	public void LockedWorldsAndLevels_IgnoreTaps_ALockedWorldsBuyButtonOpensTheStore()
	{
		PlayerPrefs.SetString("APP_TYPE", "GAME");
		// Cave is locked in GAME, so tapping it stays on World, and a Locked level stays on Level
		// without loading. The locked world's BuyLevels button opens the Store.
		ToMenu("tap Play", "wait 0.1", "tap ItemCave(Clone)");
		Assert.Equal("World", Panel());
		Run("tap ItemForest(Clone)", "tap Locked");
		Assert.Equal("Level", Panel());
		Assert.False(Logged("[scene] adding Loading"));
		Run("key Escape", "tap ItemCave(Clone)/BuyLevels");
		Assert.Equal("Store", Panel());
	}

	[Fact]
	public void MainMenu_DropsAMissingPopUpEntry_AndLaysOutTheRest()
	{
		Start("Splash");
		// The builder is swapped after the splash is built, so only MainMenu gets a null pop-up
		// entry at index 2. It must be dropped, and Settings must still sit at 7.1.
		EngineHost.SceneBuilder = name =>
		{
			Scenes.Build(name);
			if (name == "MainMenu") Find<MainMenuAnimator>().popUpAnimations.Insert(2, null);
		};
		Run("wait 1.1", "tap Splash", "wait 0.1");
		Assert.DoesNotContain(null, Find<MainMenuAnimator>().popUpAnimations);
		Assert.Equal(7.1f, GameObject.Find("Settings").transform.localPosition.x, 3);
	}

	// The rate button shows one of its two children, whichever it is, at every start.
	[Fact]
	public void MainMenu_TheRateButtonShowsOneOfItsTwoChildren()
	{
		ToMenu();
		// On each of eight reloads exactly one of RateStars and RateHeart is in its normal state,
		// and Rate itself is normal.
		for (int i = 0; i < 8; i++)
		{
			EngineHost.LoadScene("MainMenu", false);
			EngineHost.Step(2);
			UIButton[] children = { GameObject.Find("RateStars").GetComponent<UIButton>(), GameObject.Find("RateHeart").GetComponent<UIButton>() };
			Assert.Single(children, b => b.controlState == UIButton.CONTROL_STATE.NORMAL);
			Assert.Equal(UIButton.CONTROL_STATE.NORMAL, GameObject.Find("Rate").GetComponent<UIButton>().controlState);
		}
	}

	// Forest fills two pages of levels, Cave one: the page buttons go with the one page and come
	// back with the two.
	[Fact]
	public void LevelSelect_PageButtonsFollowTheWorldsPageCount()
	{
		// With Cave unlocked, Cave's single page hides Next. Forest's two pages show it, and after
		// one second Next has snapped to page index 1.
		PlayerPrefs.SetString("APP_TYPE", "GAME");
		PlayerPrefs.SetInt("world_Cave_isUnlocked", 1);
		ToMenu("tap Play", "wait 0.1", "tap ItemForest(Clone)", "key Escape", "tap ItemCave(Clone)");
		Assert.False(GameObject.Find("Level/Navigation/Next").renderer.enabled);
		Run("key Escape", "tap ItemForest(Clone)");
		Assert.True(GameObject.Find("Level/Navigation/Next").renderer.enabled);
		Run("tap Level/Navigation/Next", "wait 1");
		Assert.Equal(1, Find<LevelMenu>().GetComponentInChildren<PageSelector>().scrollList.SnappedItem.Index);
	}

	[Fact]
	public void MainMenu_OpensThePanelKeptFromBefore()
	{
		// The stored panel key makes the menu open directly on the Level panel.
		PersistantGameData.Instance.SetValue(MenuController.InitialPanelKey, MenuController.LevelSelectPanelName);
		ToMenu("wait 0.1");
		Assert.Equal("Level", Panel());
		Assert.Contains("Id=\"1\"", Device.Show());
	}

	[Fact]
	public void Store_AnUnlockAlreadyRecordedIsHonoured_TheGameEditionFollows()
	{
		// With the unlock already recorded, buying never calls billing. A success alert shows and
		// the game restarts at Splash as GAME.
		PlayerPrefs.SetInt("UNLOCKED_FREEMIUM", 1);
		ToMenu("tap Store", "tap btnBuy");
		Assert.True(Logged("#Store: local freemium"));
		Assert.True(Logged("Alert: " + Localization.GetLocalizedPhrase("STORE_SUCCESS_FREEMIUM_TITLE")));
		Assert.False(Logged("Billing:"));
		Assert.Equal("Splash", Application.loadedLevelName);
		Assert.Equal(PublishVersion.VERSION.GAME, PublishVersion.appType);
	}

	[Fact]
	public void Store_APaidPurchaseRecordsTheUnlock_AndRestartsAsTheGameEdition()
	{
		// purchaseAnswer is static, so the finally block puts it back to Failed for the other
		// tests.
		IABAndroid.purchaseAnswer = IABAndroid.PurchaseAnswer.Succeeded;
		try
		{
			ToMenu("tap Store", "tap btnBuy", "wait 5.1");
		}
		finally
		{
			IABAndroid.purchaseAnswer = IABAndroid.PurchaseAnswer.Failed;
		}
		Assert.Equal(1, PlayerPrefs.GetInt("UNLOCKED_FREEMIUM"));
		Assert.Equal("GAME", PlayerPrefs.GetString("APP_TYPE"));
		Assert.Equal("Splash", Application.loadedLevelName);
	}

	[Theory]
	[InlineData(0)]
	[InlineData(1)]
	public void Store_UnlockAllLevelsIsOfferedInTheGameEdition_UntilBought(int bought)
	{
		PlayerPrefs.SetString("APP_TYPE", "GAME");
		// When UNLOCKED_LEVELS is 1, the unlock button is gone and the store logs the earlier
		// purchase.
		PlayerPrefs.SetInt("UNLOCKED_LEVELS", bought);
		ToMenu("tap Store");
		Assert.Equal(bought == 0, GameObject.Find("UnlockLevels") != null);
		Assert.Equal(bought == 1, Logged("Store: has bought"));
	}

	[Theory]
	[InlineData("Forest")]
	[InlineData("Funpark")]
	public void Movie_AnAnimatedMovieLoadsAtTheClipsEnd_AWorldWithoutAMovieLoadsAtOnce(string world)
	{
		// Forest plays an animated clip, with no Loading at 2.8 seconds and Loading by 3.1
		// seconds. Funpark has no movie and loads at once. NextMovie is restored to Cave
		// afterwards.
		MovieDriver.NextMovie = world;
		try
		{
			Start(Scenes.Movie);
			if (world == "Forest")
			{
				Run("wait 2.8");
				Assert.False(Logged("[scene] adding Loading"));
				Run("wait 0.3");
			}
			Assert.True(Logged("[scene] adding Loading"));
		}
		finally
		{
			MovieDriver.NextMovie = "Cave";
		}
	}

	[Theory]
	[InlineData(0)]
	[InlineData(1)]
	public void Loading_ShowsTheEditionsImageOnItsOwnCamera_HidesTheMenu_ThenLoadsTheLevel(int donate)
	{
		PlayerPrefs.SetInt("UNLOCKED_FREEMIUM_DONATE", donate);
		ToMenu();
		// The donate flag picks which image shows. The text renders on the Loading Camera, the
		// menu panel is cleared, and Forest_1 loads after 0.1 seconds.
		EngineHost.LoadScene("Loading", true);
		Assert.Equal(donate == 0, GameObject.Find("Loading/img").renderer.enabled);
		Assert.Equal(donate == 1, GameObject.Find("Loading/img donate").renderer.enabled);
		Assert.Equal("Loading Camera", GameObject.Find("LoadingText").GetComponent<SpriteText>().RenderCamera.name);
		Assert.Null(UIPanelManager.instance.CurrentPanel);
		Run("wait 0.1");
		Assert.True(Logged("[scene] loading Forest_1"));
	}

	/// <summary>
	/// Each row gives a screen size followed by the expected background scale, logo scale, Back x,
	/// scroll width and button-row x. The scroll height always equals the screen height.
	/// </summary>
	[Theory]
	[InlineData(480, 320, 0.49f, 0.8f, 30f, 250f, 5f)]
	[InlineData(1024, 768, 1f, 1.6f, 64f, 500f, 20f)]
	[InlineData(1536, 2048, 2f, 1.6f, 0f, 500f, 20f)]
	public void Menus_FitTheScreen(int width, int height, float image, float logo, float back, float scroll, float row)
	{
		try
		{
			Screen.width = width;
			Screen.height = height;
			ToMenu("wait 0.1");
			Assert.Equal(image, GameObject.Find("BACKGROUND").transform.localScale.x, 3);
			Assert.Equal(logo, GameObject.Find("Logo").transform.localScale.x, 3);
			Assert.Equal(row, GameObject.Find("Buttons").GetComponent<EZScreenPlacement>().screenPos.x, 3);
			Run("tap Settings", "tap Credits");
			Assert.Equal(back, GameObject.Find("Back").GetComponent<EZScreenPlacement>().screenPos.x, 3);
			Assert.Equal(new Vector2(scroll, height), Find<ScrollSizeFixer>().GetComponent<UIScrollList>().viewableArea);
		}
		finally
		{
			// The screen size is static, so it is put back to 960x640 for the other tests.
			Screen.width = 960;
			Screen.height = 640;
		}
	}
}
