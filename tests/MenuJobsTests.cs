// The menu jobs of JOBS.md (1-8, 14-18, 21), one test each, played through the start's commands.
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Menu tests share these helpers to reach the main menu and read its panels, texts and colours.
/// </summary>
public abstract class MenuTest : GameTest
{
	protected void ToMenu(params string[] commands)
	{
		// A one-second wait carries the splash past its click delay, so the tap is accepted and
		// opens MainMenu. An earlier tap would be ignored.
		Start("Splash");
		Run("wait 1.1", "tap Splash");
		Run(commands);
	}

	protected static string Panel() { return UIPanelManager.instance.CurrentPanel.name; }

	protected static string Text(string name) { return GameObject.Find(name).GetComponent<SpriteText>().Text; }

	/// <summary>
	/// The colour is read from the BACKGROUND material and compared with the constants of
	/// BackgroundColorChanger.
	/// </summary>
	protected static Color Background() { return GameObject.Find("BACKGROUND").renderer.material.color; }

	/// <summary>
	/// These keys seed progress: Forest level 2 unlocked, Forest level 1 scored 1500 with a medal,
	/// and ticket level 2 unlocked with 4321. Later totals add these up to 1500 + 4321 = 5821.
	/// </summary>
	protected static void Progress()
	{
		PlayerPrefs.SetInt("lvl_Forest_2_isUnlocked", 1);
		PlayerPrefs.SetInt("lvl_Forest_1_score", 1500);
		PlayerPrefs.SetInt("lvl_Forest_1_haveMedal", 1);
		PlayerPrefs.SetInt("Tickets_2_Unlocked", 1);
		PlayerPrefs.SetInt("Tickets_2_Score", 4321);
	}
}

public class MenuJobsTests : MenuTest
{
	[Fact]
	public void Start_SavesEditionLanguageAndVersion_ThenATapOpensTheMainMenu()
	{
		// The German UI culture must be saved as "de". The edition is FREE because the GameTest
		// constructor sets it.
		CultureInfo.CurrentUICulture = new CultureInfo("de-DE");
		ToMenu();
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Equal("FREE", PlayerPrefs.GetString("APP_TYPE"));
		Assert.Equal("de", PlayerPrefs.GetString("DEFAULT_LANGUAGE"));
		Assert.Equal(1, PlayerPrefs.GetInt("VERSION_RELEASE"));
	}

	[Fact]
	public void MainMenu_AsksForReview_LaysOutTheStartButtons_PlaysMusic_AndEscapeQuits()
	{
		ToMenu("wait 1.5");
		// One review prompt and the menu music are expected in the log once the menu has run for
		// 1.5 seconds.
		Assert.True(Logged("Review prompt (after 5 launches"));
		Assert.True(Logged("[audio] MenuMusic"));
		Assert.Equal("Start", Panel());
		Assert.Contains("Play=\"Play\"", Device.Show());
		// There is no GameCenter button. Buy at x 0.9 and Settings at x 7.1 give the button row as
		// laid out in the FREE edition, which is the only edition with Buy.
		Assert.Null(GameObject.Find("GameCenter"));
		Assert.Equal(0.9f, GameObject.Find("Buy").transform.localPosition.x, 3);
		Assert.Equal(7.1f, GameObject.Find("Settings").transform.localPosition.x, 3);
		Assert.Equal(BackgroundColorChanger.ForestColor, Background());
		Run("tap Settings");
		Assert.Equal(BackgroundColorChanger.SettingsColor, Background());
		// Back returns to the Start panel, where Escape quits the application.
		Run("tap Back", "key Escape");
		Assert.True(Logged("[application] quit"));
	}

	[Fact]
	public void ChangeLanguage_EveryCodeIsSavedAndTheMenuTextsFollow()
	{
		ToMenu();
		// Every code must be saved in lower case and must return to the Start panel, with Play
		// relabelled. DE comes last, so the German texts are the ones checked afterwards.
		foreach (string code in new[] { "DK", "FI", "FR", "IS", "NO", "SE", "SP", "EN", "IT", "JP", "DE" })
		{
			Run("tap Settings", "tap Language", "tap " + code);
			Assert.Equal("Start", Panel());
			Assert.Equal(code.ToLower(), PlayerPrefs.GetString("DEFAULT_LANGUAGE"));
			Assert.Equal(Localization.GetLocalizedPhrase("MENU_PLAY"), Text("Play"));
		}
		Assert.Equal("Spielen", Text("Play"));
		Assert.Equal("Einstellungen", Text("Settings"));
		Run("tap Settings");
		Assert.Equal("https://example.invalid/", GameObject.Find("Website").GetComponent<UIBtnWWW>().URL);
		Run("tap Back", "tap Play", "wait 0.1");
		// The world-select score label follows the language too, and reads 0 with no progress.
		Assert.Equal("Punkte 0", Text("ItemFlower(Clone)/Score"));
	}

	[Fact]
	public void Sound_OffIsSavedAndSilencesTheGame_OnBringsItBack()
	{
		// Tapping SoundOn turns sound off: the saved volume and the listener volume both go to 0,
		// and the SoundOn button disappears.
		ToMenu("tap Settings", "tap SoundOn");
		Assert.Equal(0f, PlayerPrefs.GetFloat("Volume_Setting", 1f));
		Assert.Equal(0f, AudioListener.volume);
		Assert.Null(GameObject.Find("SoundOn"));
		Run("tap Back", "tap Play", "wait 0.1", "tap ItemFlower(Clone)");
		// The click is still logged, but marked as silent.
		Assert.True(Logged("[audio] Click (silent)"));
		// Two Escapes lead from FlowerPark through World back to Start, where SoundOff restores
		// the volume.
		Run("key Escape", "key Escape", "tap Settings", "tap SoundOff");
		Assert.Equal(1f, AudioListener.volume);
		Assert.NotNull(GameObject.Find("SoundOn"));
	}

	[Fact]
	public void ResetGameData_ClearsProgress_KeepsTheEditionAndPurchases_AndRestarts()
	{
		// The edition and the donation are set beforehand. After the reset they must survive, and
		// UNLOCKED_FREEMIUM must read 1 even though the test never set it.
		PlayerPrefs.SetString("APP_TYPE", "GAME");
		PlayerPrefs.SetInt("UNLOCKED_FREEMIUM_DONATE", 1);
		Progress();
		ToMenu("tap Settings", "tap Reset", "tap Yes");
		Assert.Equal("Splash", Application.loadedLevelName);
		Assert.Equal(0, PlayerPrefs.GetInt("lvl_Forest_2_isUnlocked"));
		Assert.Equal(0, PlayerPrefs.GetInt("Tickets_2_Unlocked"));
		Assert.Equal("GAME", PlayerPrefs.GetString("APP_TYPE"));
		Assert.Equal(1, PlayerPrefs.GetInt("UNLOCKED_FREEMIUM"));
		Assert.Equal(1, PlayerPrefs.GetInt("UNLOCKED_FREEMIUM_DONATE"));
		// After 4.1 seconds the splash moves on by itself. Across the two visits to the menu,
		// exactly one review prompt is logged.
		Run("wait 4.1");
		Assert.Equal("Start", Panel());
		Assert.Single(EngineHost.Log, l => l.StartsWith("Review prompt (after"));
	}

	[Fact]
	public void WorldSelect_ShowsStateArtAndScores_OpensLevelsAndFlowerPark_BackKeyReturns()
	{
		Progress();
		ToMenu("tap Play", "wait 0.1");
		string shown = Device.Show();
		// The total is 1500 from Forest level 1 plus 4321 from ticket level 2.
		Assert.Contains("TotalScore=\"Total score 5821\"", shown);
		Assert.Contains("Score=\"Score 1500\", Medals=\"1\"", shown);
		// Forest has been started, so its started art shows and its locked art is hidden.
		Assert.False(GameObject.Find("ItemForest(Clone)/StartedArt").GetComponent<PackedSprite>().IsHidden());
		Assert.True(GameObject.Find("ItemForest(Clone)/LockedArt").GetComponent<PackedSprite>().IsHidden());
		Assert.Equal(4, Object.FindObjectsOfType(typeof(UIButton)).Count(b => b.name.StartsWith("Marker")));
		// In the FREE edition the item after Forest is ItemBuy, so Next must snap to it.
		Run("tap Next");
		Assert.Equal("ItemBuy(Clone)", Find<WorldMenu>().list.scrollList.SnappedItem.gameObject.name);
		Run("tap ItemForest(Clone)");
		Assert.Equal("Level", Panel());
		Run("key Escape");
		Assert.Equal("World", Panel());
		Run("tap ItemFlower(Clone)");
		Assert.Equal("FlowerPark", Panel());
		Run("key Escape", "key Escape");
		Assert.Equal("Start", Panel());
	}

	[Fact]
	public void LevelSelect_ShowsPagesOfLevels_VideoLinkOpens_TapLoadsTheLevel()
	{
		ToMenu("tap Play", "wait 0.1", "tap ItemForest(Clone)");
		// With no progress, level 1 shows 0 of 2 enemies.
		Assert.Contains("Id=\"1\", Enemies=\"0/2\", Back=", Device.Show());
		Assert.NotNull(GameObject.Find("Chunk_1"));
		Assert.Equal(BackgroundColorChanger.ForestColor, Background());
		Run("tap VideoClipboard(Clone)");
		Assert.True(Logged("[url] https://example.invalid/video/forest"));
		// An unlocked level adds the Loading scene and then loads Forest_1. It stores "Level"
		// under InitialPanelKey so the menu can reopen that panel later.
		Run("tap Unlocked");
		Assert.True(Logged("[scene] adding Loading"));
		Assert.True(Logged("[scene] loading Forest_1"));
		string panel;
		Assert.True(PersistantGameData.Instance.GetValue(MenuController.InitialPanelKey, out panel));
		Assert.Equal("Level", panel);
	}

	[Fact]
	public void FlowerParkSelect_ShowsUnlockedTicketLevels_TapLoadsTheFunpark()
	{
		Progress();
		ToMenu("tap Play", "wait 0.1", "tap ItemFlower(Clone)", "wait 0.1");
		Assert.Contains("Flowers=\"4321\", Id=\"2\"", Device.Show());
		// Progress unlocks only ticket level 2, so tapping park 1 must not add Loading.
		Run("tap Park1/Unlocked/Play");
		Assert.False(Logged("[scene] adding Loading"));
		Run("tap Park2/Unlocked/Play");
		Assert.True(Logged("[scene] adding Loading"));
		Assert.True(Logged("[scene] loading funpark_2"));
	}

	[Fact]
	public void Store_BuyingTheGameGoesUnpaid_AnAlertShowsAndNothingUnlocks()
	{
		// The purchase answer is Failed by default, so after 5.1 seconds an alert reports the
		// failure. Neither the unlock nor the edition changes.
		ToMenu("tap Store", "tap btnBuy");
		Assert.True(Logged("Progress dialog: "));
		Run("wait 5.1");
		Assert.True(Logged("Alert: Store - The purchase did not go through."));
		Assert.Equal(0, PlayerPrefs.GetInt("UNLOCKED_FREEMIUM"));
		Assert.Equal("FREE", PlayerPrefs.GetString("APP_TYPE"));
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void Share_LikeOpensFacebookAndTwitter_BothPost()
	{
		ToMenu("tap Like");
		// The share panel's button must be enabled, and each post is logged with the same text.
		Assert.True(GameObject.Find("Facebook").GetComponent<UIButton>().enabled);
		Run("tap Facebook", "tap Twitter");
		Assert.True(Logged("Facebook post: I am playing this game!"));
		Assert.True(Logged("Twitter post: I am playing this game!"));
		Assert.True(Logged("Alert: Twitter - Thanks for sharing!"));
	}

	[Fact]
	public void Rate_AsksForAReviewNow()
	{
		ToMenu("tap Rate");
		Assert.True(Logged("Review prompt: Rate the game"));
		Assert.True(Logged("Analytics page: Android/en/Menu/Rate"));
	}

	[Fact]
	public void Credits_ShowTheBlocks_AndTheirLinksOpen()
	{
		ToMenu("tap Settings", "tap Credits");
		string shown = Device.Show();
		// The header text starts with the string form of Color.white, followed by the block title.
		Assert.Contains("1_HEADER=\"" + Color.white + "Music and sound\"", shown);
		Assert.Contains("our website", Text("0_BODY"));
		Run("tap 0_BODY/Link(Clone)", "tap 1_BODY/Link(Clone)");
		Assert.True(Logged("[url] https://example.invalid/"));
		Assert.True(Logged("[url] https://example.invalid/sound"));
	}

	[Fact]
	public void WorldIntroMovie_SwipesThroughThePages_ThenLoads()
	{
		// Cave is the movie loaded here. Each swipe of -200 moves one page forward and 200 moves
		// one page back. Loading must not be added before the last page.
		MovieDriver.NextMovie = "Cave";
		Start(Scenes.Movie);
		UIScrollList pages = GameObject.Find("MovieCave").GetComponent<UIScrollList>();
		Run("swipe -200", "swipe -200");
		Assert.Equal(2, pages.SnappedItem.Index);
		Run("swipe 200");
		Assert.Equal(1, pages.SnappedItem.Index);
		Assert.False(Logged("[scene] adding Loading"));
		// From page 2, a -200 swipe and then a short -60 swipe play the swipe sound and add
		// Loading exactly once.
		Run("swipe -200", "swipe -60");
		Assert.True(Logged("[audio] Swipe"));
		Assert.Single(EngineHost.Log, l => l == "[scene] adding Loading");
	}

	[Fact]
	public void ScreenFittingAndOverlays_OnTheMenus()
	{
		Start("Splash");
		// The logo's screen placement is set as soon as the splash starts, before any wait.
		Assert.Equal(new Vector3(0f, -100f, 10f), GameObject.Find("Logo").GetComponent<EZScreenPlacement>().screenPos);
		Run("wait 1.1", "tap Splash", "wait 1");
		// The frame rate must sit near 60. fpsText is private, so it is read by reflection and
		// must show two decimals.
		Assert.InRange(Find<FPSDisplayScript>().lastFPS, 55, 65);
		Assert.Equal("60.00 FPS", typeof(FPSDisplay).GetField("fpsText", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Find<FPSDisplay>()));
		// At the default 960x640 screen the logo is scaled to 0.8.
		Assert.Equal(0.8f, GameObject.Find("Logo").transform.localScale.x, 3);
		Assert.Contains("Version=\"V 0.42 (10)\"", Device.Show());
		Run("tap Store");
		// No donate button for iOS appears in the store.
		Assert.Null(GameObject.Find("btnBuyDonateIos"));
		Assert.Equal(new Vector3(60f, 60f, 0f), GameObject.Find("Back").GetComponent<EZScreenPlacement>().screenPos);
		Run("tap Back", "tap Settings", "tap Credits");
		Assert.Equal(new Vector2(500f, 640f), Find<ScrollSizeFixer>().GetComponent<UIScrollList>().viewableArea);
		Run("tap Back", "tap Back", "tap Play", "wait 0.1", "tap Like");
		Assert.True(Logged("Click: Facebook"));
	}
}
