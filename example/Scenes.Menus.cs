// The menu side of the start: the Splash, MainMenu, Loading and Movie scenes. Each builder makes the
// objects the menu scripts look up, with the public fields they read; the main menu's panels are
// built one helper each. Blank art: sprites and buttons get a bare renderer, sounds a named clip.
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Builds the Splash scene: a camera, a tap target whose UIButton sends clicks to Splash, a
	/// logo placed by screen height, and an FPS display.
	/// </summary>
	static partial void BuildSplash()
	{
		Parts.Camera("Main Camera", "MainCamera");
		GameObject splash = Parts.Make("Splash", null, typeof(Splash), typeof(MeshRenderer));
		UIButton tap = splash.AddComponent<UIButton>();
		// The button names its method as a string on this script, so renaming Splash's OnClick
		// would break the tap without any compile error.
		tap.scriptWithMethodToInvoke = splash.GetComponent<Splash>();
		tap.methodToInvoke = "OnClick";
		EZPlacementResolutionFixer logo = Parts.Make<EZPlacementResolutionFixer>("Logo", null);
		logo.gameObject.AddComponent<PackedSprite>();
		// Two height intervals: a screen 600 high falls in 0–700 and puts the logo 100 below the
		// top, and one 1024 high falls in 700–4096 and puts it 200 below.
		logo._resolutions.Add(MenuPlace(0, 700, new Vector3(0f, -100f, 10f)));
		logo._resolutions.Add(MenuPlace(700, 4096, new Vector3(0f, -200f, 10f)));
		Parts.Make("FPS", null, typeof(FPSDisplay), typeof(FPSDisplayScript));
	}

	/// <summary>
	/// Builds the MainMenu scene. The Menu object carries the panel manager, MenuController and
	/// InitializeApplication, wired to each other. The panels are then made, filled one helper each
	/// and, apart from Start, switched off.
	/// </summary>
	static partial void BuildMainMenu()
	{
		Parts.Camera("Main Camera", "MainCamera");
		Parts.Make("BACKGROUND", null, typeof(SimpleSprite), typeof(MeshRenderer), typeof(SimpleSpriteResolutionFixer), typeof(MainMenuImage));
		// The returned source is not kept here; the UIManager object only gets a Click clip that
		// does not play on awake.
		MenuSound(Parts.Make("UIManager", null, typeof(UIManager)), "Click");

		UIPanelManager manager = Parts.Make<UIPanelManager>("Menu", null);
		MenuController menu = manager.gameObject.AddComponent<MenuController>();
		InitializeApplication init = manager.gameObject.AddComponent<InitializeApplication>();
		menu.initializeApplication = init;
		menu.mainMenuMusic = Parts.Clip("MenuMusic");
		init.panelMenu = manager;

		// Panels in the order the menu scripts hand over to each other; only Start is shown at load.
		string[] names = { "Start", "World", "Level", "FlowerPark", "Settings", "Language", "Reset", "Credits", "Store" };
		// panels[i] belongs to names[i], so every index below depends on this array's order: 1 is
		// World, 5 Language, 6 Reset, 8 Store.
		GameObject[] panels = Array.ConvertAll(names, n => Parts.Panel(manager, n));
		// World is built before Start and Store because both wire buttons to init.worldMenu; built
		// later, those buttons would get a null target.
		init.worldMenu = MenuWorld(panels[1], menu, manager);
		MenuStart(panels[0], menu, init, manager);
		init.levelMenu = MenuLevel(panels[2], manager);
		MenuFlowerPark(panels[3], manager);
		MenuSettings(panels[4]);
		// Eleven codes, each a button that calls a MenuController method named by joining the
		// prefix and code, e.g. "ChangeLanguageFI", so each such method must exist.
		foreach (string code in new[] { "DE", "DK", "FI", "FR", "IS", "NO", "SE", "SP", "EN", "IT", "JP" })
		{
			MenuShown(Parts.Button(panels[5].transform, code, menu, "ChangeLanguage" + code));
		}
		panels[5].AddComponent<BackgroundColorChanger>().color = BackgroundColorChanger.BackgroundColor.Language;
		MenuBack(panels[5], "Settings");
		panels[6].AddComponent<BackgroundColorChanger>().color = BackgroundColorChanger.BackgroundColor.ResetColor;
		// Reset asks for confirmation: Yes calls ResetGameData on MenuController and No returns to
		// the Settings panel.
		MenuShown(Parts.Button(panels[6].transform, "Yes", menu, "ResetGameData"));
		MenuShown(Parts.PanelButton(panels[6].transform, "No", "Settings"));
		MenuCredits(panels[7]);
		MenuStore(panels[8], menu, init.worldMenu);
		// The loop starts at 1 to skip Start. It runs after every builder, so the recursive
		// switch-off also covers all the children they added.
		for (int i = 1; i < panels.Length; i++)
		{
			panels[i].SetActiveRecursively(false);
		}
	}

	/// <summary>
	/// Start panel: a forest background, a logo scaled by screen height, the Play button, the
	/// version text and the pop-up row of small buttons, all handed to MainMenuAnimator and
	/// InitializeApplication.
	/// </summary>
	static void MenuStart(GameObject start, MenuController menu, InitializeApplication init, UIPanelManager manager)
	{
		start.AddComponent<BackgroundColorChanger>().color = BackgroundColorChanger.BackgroundColor.Forest;
		start.AddComponent<StartView>().uiPanelManager = manager;
		MainMenuAnimator animator = start.AddComponent<MainMenuAnimator>();
		init.startScreenMainAnimator = animator;
		animator.logoObject = Parts.Make("Logo", start.transform, typeof(PackedSprite), typeof(MeshRenderer));
		EZScaleResolutionFixer scale = animator.logoObject.AddComponent<EZScaleResolutionFixer>();
		// A screen 600 high draws the logo at 0.8 scale and one from 700 to 4096 high draws it at
		// 1.6.
		scale._resolutions.Add(new EZScaleResolutionFixer.ResolutionInterval { minScreenHeight = 0, maxScreenHeight = 700, uniformScale = 0.8f });
		scale._resolutions.Add(new EZScaleResolutionFixer.ResolutionInterval { minScreenHeight = 700, maxScreenHeight = 4096, uniformScale = 1.6f });
		// Play switches to the panel named by MenuController.SelectWorldPanelName, and its label
		// is localized with MENU_PLAY.
		animator.playButton = MenuLabel(Parts.PanelButton(start.transform, "Play", MenuController.SelectWorldPanelName), "MENU_PLAY").gameObject;
		Parts.Make("Version", start.transform, typeof(VersionDisplay));

		// The row of small buttons that pops up; InitializeApplication lays it out.
		GameObject row = Parts.Make("Buttons", start.transform, typeof(EZScreenPlacement));
		init.startScreenHolder = row.GetComponent<EZScreenPlacement>();
		// EzGUILateUpdate gets a one-element array holding the same placement that
		// InitializeApplication keeps for the row.
		start.AddComponent<EzGUILateUpdate>().list = new[] { init.startScreenHolder };
		// Like starts with no target. Its Facebook and Twitter buttons sit under its own
		// transform, and a LikeButton added to it is set as the receiver of OnClicked.
		UIButton like = MenuShown(Parts.Button(row.transform, "Like", null, "OnClicked"));
		MenuShown(Parts.Button(like.transform, "Facebook", menu, "LikeFacebook"));
		MenuShown(Parts.Button(like.transform, "Twitter", menu, "LikeTwitter"));
		like.scriptWithMethodToInvoke = like.gameObject.AddComponent<LikeButton>();
		// Rate and its two child buttons all call RateThisApp on MenuController, and the Rate
		// object also carries a RateButton.
		UIButton rate = MenuShown(Parts.Button(row.transform, "Rate", menu, "RateThisApp"));
		MenuShown(Parts.Button(rate.transform, "RateStars", menu, "RateThisApp"));
		MenuShown(Parts.Button(rate.transform, "RateHeart", menu, "RateThisApp"));
		rate.gameObject.AddComponent<RateButton>();
		// Six objects in this order: Settings, Like, Rate, GameCenter, Store and Buy. Buy calls
		// BuyGame on the world menu set up earlier.
		animator.popUpAnimations = new List<GameObject>
		{
			MenuLabel(Parts.PanelButton(row.transform, "Settings", "Settings"), "MENU_SETTINGS").gameObject,
			like.gameObject,
			rate.gameObject,
			MenuShown(Parts.Button(row.transform, "GameCenter", menu, "GotoGameCenter")).gameObject,
			MenuShown(Parts.PanelButton(row.transform, "Store", "Store")).gameObject,
			MenuShown(Parts.Button(row.transform, "Buy", init.worldMenu, "BuyGame")).gameObject,
		};
	}

	// World panel: the paged list of world items (prefabs), the total score and the level unlock.
	// The list comes before WorldMenu on the panel, so it holds its items when WorldMenu starts.
	static WorldMenu MenuWorld(GameObject world, MenuController menu, UIPanelManager manager)
	{
		// Uses the same Forest background as Start.
		world.AddComponent<BackgroundColorChanger>().color = BackgroundColorChanger.BackgroundColor.Forest;
		UIScrollList list = world.AddComponent<UIScrollList>();
		// The pager goes on the world panel itself, the same object as the list.
		MenuPager(world, list);
		WorldMenu worlds = world.AddComponent<WorldMenu>();
		worlds.menu = menu;
		worlds.uiPanelManager = manager;
		worlds.scoreText = MenuText(world, "TotalScore");
		worlds.onClickSound = MenuSound(world, "Click");
		// The world panel's unlock button, kept by WorldMenu, calls its own BuyUnlockLevels.
		worlds.storeUnlockLevels = MenuShown(Parts.Button(world.transform, "UnlockLevels", worlds, "BuyUnlockLevels")).gameObject;
		MenuBack(world, "Start");

		// The buy item's three buttons get neither a target nor a method here; BuyButtonFix only
		// holds references to them.
		GameObject buy = Parts.Prefab("ItemBuy", typeof(UIListItem), typeof(MeshRenderer));
		BuyButtonFix fix = buy.AddComponent<BuyButtonFix>();
		fix.buttonUnlock = MenuShown(Parts.Button(buy.transform, "btnBuy", null, null));
		fix.buttonUnlockDonateAndroid = MenuShown(Parts.Button(buy.transform, "btnBuyDonateAndroid", null, null));
		fix.buttonUnlockiOS = MenuShown(Parts.Button(buy.transform, "btnBuyDonateIos", null, null));
		GameObject park = MenuListItem("ItemFlower", BackgroundColorChanger.BackgroundColor.FlowerPark);
		park.AddComponent<WorldMenuItemFunpark>().scoreText = MenuText(park, "Score");
		GameObject more = MenuListItem("ItemMoreToCome", BackgroundColorChanger.BackgroundColor.MoreToCome);
		// Like and Rate name their methods but leave the target null, and each carries an
		// ItemButtonConnectFix.
		MenuShown(Parts.Button(more.transform, "Like", null, "LikeFacebook")).gameObject.AddComponent<ItemButtonConnectFix>();
		MenuShown(Parts.Button(more.transform, "Rate", null, "RateThisApp")).gameObject.AddComponent<ItemButtonConnectFix>();
		// Six prefabs: the three worlds, then buy, park and more-to-come.
		GameObject[] items =
		{
			MenuWorldItem("ItemForest", BackgroundColorChanger.BackgroundColor.Forest),
			MenuWorldItem("ItemCave", BackgroundColorChanger.BackgroundColor.Cave),
			MenuWorldItem("ItemIndustry", BackgroundColorChanger.BackgroundColor.Industry),
			buy, park, more,
		};
		// Each prefab is wrapped in a PrefabListItem, keeping the array's order.
		list.prefabItems = Array.ConvertAll(items, i => new PrefabListItem { item = i });
		return worlds;
	}

	/// <summary>
	/// A list item prefab with a renderer and a BackgroundColorComponent set to the given colour.
	/// </summary>
	static GameObject MenuListItem(string name, BackgroundColorChanger.BackgroundColor color)
	{
		GameObject item = Parts.Prefab(name, typeof(UIListItem), typeof(MeshRenderer), typeof(BackgroundColorComponent));
		item.GetComponent<BackgroundColorComponent>()._color = color;
		return item;
	}

	// A world's list item: state art (locked, unlocked, started), its numbers and a buy button.
	static GameObject MenuWorldItem(string name, BackgroundColorChanger.BackgroundColor color)
	{
		// The colour is stored twice: on the BackgroundColorComponent by MenuListItem and on
		// WorldMenuItem.backgroundColor.
		GameObject item = MenuListItem(name, color);
		WorldMenuItem data = item.AddComponent<WorldMenuItem>();
		data.backgroundColor = color;
		data.scoreText = MenuText(item, "Score");
		data.medalText = MenuText(item, "Medals");
		data.enemiesKilled = MenuText(item, "Killed");
		data.enemiesTotal = MenuText(item, "Total");
		data.worldStateButtons = new List<WorldMenuItem.WorldStateListItem>();
		// One entry per WorldState value, so adding a value to the enum adds an entry and art
		// object here with no other change.
		foreach (WorldMenuItem.WorldState state in Enum.GetValues(typeof(WorldMenuItem.WorldState)))
		{
			// Art is named after the state, e.g. "StartedArt", and hidden at start.
			PackedSprite art = Parts.Make<PackedSprite>(state + "Art", item.transform);
			art.gameObject.AddComponent<MeshRenderer>();
			art.hideAtStart = true;
			WorldMenuItem.WorldStateListItem shown = new WorldMenuItem.WorldStateListItem { state = state, images = new List<PackedSprite> { art } };
			// Only the Started state lists the four number texts; every other state gets an empty
			// list.
			shown.texts = state == WorldMenuItem.WorldState.Started ? new List<SpriteText> { data.scoreText, data.medalText, data.enemiesKilled, data.enemiesTotal } : new List<SpriteText>();
			data.worldStateButtons.Add(shown);
		}
		// BuyLevels switches to the Store panel.
		data.buyButton = MenuShown(Parts.PanelButton(item.transform, "BuyLevels", "Store")).gameObject;
		return item;
	}

	// Level panel: LevelMenu lays out pages of level items (prefab) and a video button (prefab).
	static LevelMenu MenuLevel(GameObject level, UIPanelManager manager)
	{
		// Here the list is on a child named Pages while the pager sits on the panel, and LevelMenu
		// keeps the list's object as its items holder.
		UIScrollList list = Parts.Make<UIScrollList>("Pages", level.transform);
		MenuPager(level, list);
		LevelMenu levels = level.AddComponent<LevelMenu>();
		levels.uiPanelManager = manager;
		levels.itemsHolder = list.gameObject;
		levels.onClickSound = MenuSound(level, "Click");
		levels.videoItemClipboard = Parts.Prefab("VideoClipboard", typeof(UIButton), typeof(MeshRenderer));
		levels.videoItemBinocolars = Parts.Prefab("VideoBinoculars", typeof(UIButton), typeof(MeshRenderer));
		// The level item prefab starts bare and gets its LevelMenuItem, texts, medal, eye and two
		// lock-state buttons below.
		GameObject item = Parts.Prefab("LevelItem");
		LevelMenuItem data = item.AddComponent<LevelMenuItem>();
		data.levelIdText = MenuText(item, "Id");
		data.enemiesText = MenuText(item, "Enemies");
		data.medal = Parts.Make("Medal", item.transform, typeof(PackedSprite), typeof(MeshRenderer));
		data.eye = Parts.Make("Eye", item.transform, typeof(PackedSprite), typeof(MeshRenderer));
		// Locked and Unlocked are buttons without a target or method; LevelMenuItem only keeps
		// their objects.
		data.lockedObject = MenuShown(Parts.Button(item.transform, "Locked", null, null)).gameObject;
		data.unlockedObject = MenuShown(Parts.Button(item.transform, "Unlocked", null, null)).gameObject;
		levels.itemPrefab = item;
		MenuBack(level, "World");
		return levels;
	}

	// Flower-park panel: one page of ten park items; FlowerLevelMenu (after the page, so it finds
	// the items awake) fills them from the settings.
	static void MenuFlowerPark(GameObject park, UIPanelManager manager)
	{
		park.AddComponent<BackgroundColorChanger>().color = BackgroundColorChanger.BackgroundColor.FlowerPark;
		UIScrollList list = Parts.Make<UIScrollList>("Pages", park.transform);
		GameObject page = Parts.Make("Page1", list.transform);
		// Ten items, Park1 to Park10, with order 0 to 9 and the same layout of texts, a locked
		// holder with a Lock button and an unlocked holder with a Play button.
		for (int i = 0; i < 10; i++)
		{
			FlowerLevelItem item = Parts.Make<FlowerLevelItem>("Park" + (i + 1), page.transform);
			item.order = i;
			item.numFlowers = MenuText(item.gameObject, "Flowers");
			item.levelId = MenuText(item.gameObject, "Id");
			item.locked = Parts.Make("Locked", item.transform);
			MenuShown(Parts.Button(item.locked.transform, "Lock", null, null));
			item.unlocked = Parts.Make("Unlocked", item.transform);
			MenuShown(Parts.Button(item.unlocked.transform, "Play", null, null));
		}
		// The page joins the list only once all ten items are under it.
		list.AddItem(page);
		// FlowerLevelMenu and its pager sit on a separate child, Parks, whose pages list holds
		// just the one page.
		FlowerLevelMenu parks = Parts.Make<FlowerLevelMenu>("Parks", park.transform);
		MenuPager(parks.gameObject, list);
		parks.pages = new List<GameObject> { page };
		parks.uiPanelManager = manager;
		parks.onClickSound = MenuSound(parks.gameObject, "Click");
		MenuBack(park, "World");
	}

	static void MenuSettings(GameObject settings)
	{
		settings.AddComponent<BackgroundColorChanger>().color = BackgroundColorChanger.BackgroundColor.SettingsColor;
		// Parts.Text already gives a SpriteText, so MenuLabel adds no second one and only attaches
		// the localizer.
		MenuLabel(Parts.Text(settings.transform, "Title", string.Empty), "MENU_SETTINGS");
		SoundButtonHelper sound = Parts.Make<SoundButtonHelper>("Sound", settings.transform);
		// Each sound button calls the opposite method on the helper: the SoundOn object calls
		// SoundOff, and the SoundOff object calls SoundOn.
		sound.buttonOn = MenuShown(Parts.Button(sound.transform, "SoundOn", sound, "SoundOff")).gameObject;
		sound.buttonOff = MenuShown(Parts.Button(sound.transform, "SoundOff", sound, "SoundOn")).gameObject;
		MenuShown(Parts.PanelButton(settings.transform, "Language", "Language"));
		MenuShown(Parts.PanelButton(settings.transform, "Reset", "Reset"));
		MenuShown(Parts.PanelButton(settings.transform, "Credits", "Credits"));
		// The Website button has no target; LinkLocalizer gets the LINK_WEBSITE key.
		MenuShown(Parts.Button<UIBtnWWW>(settings.transform, "Website", null, null)).gameObject.AddComponent<LinkLocalizer>().linkKey = "LINK_WEBSITE";
		MenuBack(settings, "Start");
	}

	// Credits panel: the style texts come before the builder, which clones them into the list.
	static void MenuCredits(GameObject credits)
	{
		credits.AddComponent<BackgroundColorChanger>().color = BackgroundColorChanger.BackgroundColor.Credits;
		UIScrollList list = Parts.Make<UIScrollList>("Texts", credits.transform);
		// The scroll list also carries a ScrollSizeFixer.
		list.gameObject.AddComponent<ScrollSizeFixer>();
		GameObject main = MenuText(credits, "MainHeader").gameObject;
		GameObject header = MenuText(credits, "HeaderStyle").gameObject;
		GameObject body = MenuText(credits, "BodyStyle").gameObject;
		CreditsTextBuilder builder = Parts.Make<CreditsTextBuilder>("Builder", credits.transform);
		builder.scrollList = list;
		builder.mainHeader = main;
		builder.headerStyle = header;
		builder.bodyStyle = body;
		// White is the default text colour handed to the builder.
		builder.defaultColor = Color.white;
		// The link button prefab uses UIBtnWWW, like the Website button on Settings.
		builder.linkButtonPrefab = Parts.Prefab("Link", typeof(UIBtnWWW), typeof(MeshRenderer));
		MenuBack(credits, "Settings");
	}

	// Store panel: unlock all levels, buy the game or donate (WorldMenu's buy methods), a gift.
	static void MenuStore(GameObject store, MenuController menu, WorldMenu worlds)
	{
		// This unlock button is stored on MenuController, separate from the world panel's copy on
		// WorldMenu, though both call worlds.BuyUnlockLevels.
		menu.storeUnlockLevels = MenuShown(Parts.Button(store.transform, "UnlockLevels", worlds, "BuyUnlockLevels")).gameObject;
		BuyButtonFix fix = store.AddComponent<BuyButtonFix>();
		// Unlike the buy list item, these buttons are wired: buy calls BuyGame and both donate
		// buttons call BuyGameDonate.
		fix.buttonUnlock = MenuShown(Parts.Button(store.transform, "btnBuy", worlds, "BuyGame"));
		fix.buttonUnlockDonateAndroid = MenuShown(Parts.Button(store.transform, "btnBuyDonateAndroid", worlds, "BuyGameDonate"));
		fix.buttonUnlockiOS = MenuShown(Parts.Button(store.transform, "btnBuyDonateIos", worlds, "BuyGameDonate"));
		MenuShown(Parts.Button(store.transform, "Gift", menu, "StoreGift"));
		MenuBack(store, "Start");
	}

	// Paging under a scroll list: back and forward buttons and the first page marker.
	static PageSelector MenuPager(GameObject on, UIScrollList list)
	{
		// The pager goes on the given object, which can differ from the list's: the world panel
		// uses one object, the level panel the list's parent.
		PageSelector pager = on.AddComponent<PageSelector>();
		pager.scrollList = list;
		pager.buttonsTransform = Parts.Make("Navigation", on.transform).transform;
		// Prev and Next call their navigate methods on the pager; Marker has no target.
		pager.navigateBackButton = MenuShown(Parts.Button(pager.buttonsTransform, "Prev", pager, "NavigateBackward"));
		pager.pageMarkerButton = MenuShown(Parts.Button(pager.buttonsTransform, "Marker", null, null));
		pager.navigateForwardButton = MenuShown(Parts.Button(pager.buttonsTransform, "Next", pager, "NavigateForward"));
		return pager;
	}

	// A panel's back button, placed per device.
	static void MenuBack(GameObject panel, string to)
	{
		// Back switches to the named panel and is labelled with MENU_BACK.
		UIBtnChangePanel back = MenuLabel(Parts.PanelButton(panel.transform, "Back", to), "MENU_BACK");
		back.gameObject.AddComponent<EZScreenPlacement>();
		EZScreenDeviceFix fix = back.gameObject.AddComponent<EZScreenDeviceFix>();
		// Sizes per device: 30 by 30, 60 by 60, and 64 by 72 for iPad.
		fix.device3Gs = new EZScreenDeviceFix.DeviceCustomSize { x = 30f, y = 30f };
		fix.device4 = new EZScreenDeviceFix.DeviceCustomSize { x = 60f, y = 60f };
		fix.deviceiPad = new EZScreenDeviceFix.DeviceCustomSize { x = 64f, y = 72f };
	}

	/// <summary>
	/// A height interval for EZPlacementResolutionFixer, positioned relative to the top of the
	/// screen.
	/// </summary>
	static EZPlacementResolutionFixer.ResolutionInterval MenuPlace(int min, int max, Vector3 screenPos)
	{
		EZPlacementResolutionFixer.ResolutionInterval place = new EZPlacementResolutionFixer.ResolutionInterval { minScreenHeight = min, maxScreenHeight = max, screenPos = screenPos };
		place.relativeTo = new EZScreenPlacement.RelativeTo { vertical = EZScreenPlacement.VERTICAL_ALIGN.SCREEN_TOP };
		return place;
	}

	/// <summary>
	/// Every visible control passes through here to get a renderer and a width of 1. The same
	/// control is returned so calls can be chained.
	/// </summary>
	static T MenuShown<T>(T control) where T : SpriteBase
	{
		control.gameObject.AddComponent<MeshRenderer>();
		control.width = 1f;
		return control;
	}

	/// <summary>
	/// Takes any component. Only SpriteBase controls go through MenuShown; a SpriteText is added
	/// only if none exists, then a localizer gets the key.
	/// </summary>
	static T MenuLabel<T>(T control, string phraseKey) where T : Component
	{
		if (control is SpriteBase) MenuShown(control as SpriteBase);
		if (control.GetComponent<SpriteText>() == null) control.gameObject.AddComponent<SpriteText>();
		control.gameObject.AddComponent<GuiTextLocalizer>().phraseKey = phraseKey;
		return control;
	}

	/// <summary>
	/// An empty text under the parent, with its own renderer.
	/// </summary>
	static SpriteText MenuText(GameObject parent, string name)
	{
		SpriteText text = Parts.Text(parent.transform, name, string.Empty);
		text.gameObject.AddComponent<MeshRenderer>();
		return text;
	}

	/// <summary>
	/// With playOnAwake false, the clip plays only when a script asks. The source is returned so
	/// callers can keep it as their click sound.
	/// </summary>
	static AudioSource MenuSound(GameObject on, string clip)
	{
		AudioSource source = on.AddComponent<AudioSource>();
		source.clip = Parts.Clip(clip);
		source.playOnAwake = false;
		return source;
	}

	// The loading overlay, added over the scene that asks for it; Loading then loads the level.
	static partial void BuildLoading()
	{
		// Left untagged, so this camera is not the one Camera.main returns.
		Parts.Camera("Loading Camera", "Untagged");
		Loading loading = Parts.Make<Loading>("Loading", null);
		Parts.Make("BackgroundLoading", loading.transform, typeof(SimpleSprite), typeof(MeshRenderer));
		// The first image keeps LoadingScreenImage's default type; the donate image below sets
		// DONATE.
		Parts.Make("img", loading.transform, typeof(SimpleSprite), typeof(MeshRenderer), typeof(LoadingScreenImage));
		GameObject donate = Parts.Make("img donate", loading.transform, typeof(SimpleSprite), typeof(MeshRenderer));
		donate.AddComponent<LoadingScreenImage>().imageType = LoadingScreenImage.LoadingIconType.DONATE;
		// The loading text is placed on screen through an EZScreenPlacement.
		Parts.Text(loading.transform, "LoadingText", "Loading...").gameObject.AddComponent<EZScreenPlacement>();
	}

	// The world intro: Forest plays as an animation, Cave and Industry are pages to swipe through.
	static partial void BuildMovie()
	{
		Parts.Camera("Main Camera", "MainCamera");
		Parts.Make("BACKGROUND", null, typeof(MeshRenderer));
		MovieDriver driver = Parts.Make<MovieDriver>("MovieDriver", null);
		// Three movies in this order; only Forest is animated.
		driver.movies = new List<MovieDriver.Movie> { MenuMovie("Forest", true), MenuMovie("Cave", false), MenuMovie("Industry", false) };
	}

	/// <summary>
	/// Makes one movie holder: an animation for animated worlds, or three swipeable pages
	/// otherwise. Either way it is deactivated and returned with its world name.
	/// </summary>
	static MovieDriver.Movie MenuMovie(string world, bool animated)
	{
		GameObject holder = Parts.Make("Movie" + world, null);
		if (animated)
		{
			// A new clip with no curves, named after the world and 3 seconds long.
			AnimationClip clip = new AnimationClip();
			clip.name = world;
			clip.length = 3f;
			holder.AddComponent<Animation>().clip = clip;
			holder.AddComponent<MovieObject>();
		}
		else
		{
			UIScrollList pages = holder.AddComponent<UIScrollList>();
			// Three pages, Page1 to Page3, each a sprite with a renderer, added to the list in
			// order.
			for (int i = 1; i <= 3; i++)
			{
				pages.AddItem(Parts.Make("Page" + i, holder.transform, typeof(PackedSprite), typeof(MeshRenderer)));
			}
			holder.AddComponent<DragScroll>().swipeSound = Parts.Clip("Swipe");
		}
		// Runs for both kinds of holder, so every movie starts switched off.
		holder.SetActiveRecursively(false);
		return new MovieDriver.Movie { world = world, objectWithMovie = holder };
	}
}
