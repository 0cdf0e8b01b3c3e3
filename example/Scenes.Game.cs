// The in-game side of the start: the world levels (<World>_<n>, their monsters and golden tickets
// from the settings file) and the in-game scene (InGame, InGameFunpark) that a Level adds over
// itself. Each builder makes the objects the game scripts look up, with the public fields they read
// and blank art. The Game* makers are shared with the fun-park levels (Scenes.Funpark.cs).
//
// A level is laid out from its spawn point: the pebbles wait in line to the right of x = 8 on the
// ground (its top at GameGroundTop) and roll off to the left; the monsters stand to the left of
// x = -4, normal ones nearest, kings furthest, and the main camera shows all of it.
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	internal const float GameGroundTop = -6f;
	const float GameSpawnX = 8f;

	// The pebbles of each world level in spawn order, one letter each: N normal, B big,
	// S splitter, X sniper, C cluster. The settings file has no pebbles; these are the scenes' own.
	static readonly Dictionary<string, string> GameRosters = new Dictionary<string, string>
	{
		{ "Forest_1", "NN" }, { "Forest_2", "NNN" }, { "Forest_3", "NNB" }, { "Forest_4", "NBN" },
		{ "Forest_5", "NSN" }, { "Forest_6", "NSB" }, { "Forest_7", "NXN" }, { "Forest_8", "NXS" },
		{ "Forest_9", "NCN" }, { "Forest_10", "NCB" }, { "Forest_11", "NCSX" },
		{ "Cave_1", "NBS" }, { "Cave_2", "NXC" }, { "Industry_1", "NSC" }, { "Industry_2", "NBXC" }
	};

	// ---------------------------------------------------------------- level scenes

	static partial void BuildLevel(string world, int id)
	{
		string name = world + "_" + id;
		LevelSetting setting = GameSetting(world, id);
		string roster = GameRosters.ContainsKey(name) ? GameRosters[name] : "NNN";
		int count = setting.NumKings + setting.NumPrinces + setting.NumNormal;

		// The view holds the whole play: the pebble line on the right, the monsters on the left.
		float left = -4f - 2.5f * (count - 1) - 2f;
		float right = GameSpawnX + GameSlot(roster.Length - 1) + 2f;
		float centre = (left + right) / 2f;
		float size = Mathf.Max(10f, (right - left) / 3f);
		Vector3 view = new Vector3(centre, GameGroundTop - 4f + size, -10f);
		CameraBounds.WorldSize worldSize = count <= 3 ? CameraBounds.WorldSize.Small : count <= 5 ? CameraBounds.WorldSize.Medium : CameraBounds.WorldSize.Big;

		WorldName worldName = (WorldName)Enum.Parse(typeof(WorldName), world);
		Level level = GameLevel(LevelType.Normal, worldName, (EnvironmentType)Enum.Parse(typeof(EnvironmentType), world));
		// The scene keeps the handler it was edited with; the Level replaces it with a fresh one.
		level.gameObject.AddComponent<MonsterHandler>();
		GameBounds(level, view, new Vector2(8f, 0f), worldSize);
		// The intro pan looks over at the monsters and comes back to rest on the whole.
		GameMainCamera(view, size, new Vector2(centre - 4f, view.y), new Vector2(centre, view.y));
		GameGround(level.transform, "Ground", new Vector3(centre, GameGroundTop - 2f, 0f), new Vector2(right - left + 80f, 4f));

		SpawnPoint spawn = GameSpawnPoint(level.transform, "SpawnPoint", new Vector3(GameSpawnX, GameGroundTop + 1f, 0f), 2f);
		List<Pebble> pebbles = new List<Pebble>();
		for (int i = 0; i < roster.Length; i++)
		{
			pebbles.Add(GamePebble(spawn.transform, "Pebble" + (i + 1), roster[i], i));
		}

		// Normal monsters stand nearest the pebbles, kings furthest; in the caves and the industry
		// the monsters' eyes are projectiles of their own (ProjectileEye).
		bool eyes = world != "Forest";
		List<Monster> monsters = new List<Monster>();
		int slot = 0;
		for (int i = 0; i < setting.NumNormal; i++) monsters.Add(GameMonster(level.transform, "Normal" + (i + 1), MonsterType.Normal, GameMonsterAt(slot++), eyes));
		for (int i = 0; i < setting.NumPrinces; i++) monsters.Add(GameMonster(level.transform, "Prince" + (i + 1), MonsterType.Prince, GameMonsterAt(slot++), eyes));
		for (int i = 0; i < setting.NumKings; i++) monsters.Add(GameMonster(level.transform, "King" + (i + 1), MonsterType.King, GameMonsterAt(slot++), eyes));

		// A ticket hovers where the first pebble flies over.
		for (int i = 0; i < setting.tickets.Length; i++)
		{
			GameTicket(level.transform, setting.tickets[i], new Vector3(-1f - 3f * i, GameGroundTop + 2.6f, 0f));
		}

		GameTutorials(level.transform, name, pebbles, monsters);
		GameLoadingOverlay();
		// An editing guide of the scene, gone as soon as it is loaded.
		Parts.Make("EditorGuide", null, typeof(MeshRenderer), typeof(AutoDelete));

		AddGadgets(world, id, level.transform);
	}

	static LevelSetting GameSetting(string world, int id)
	{
		Dictionary<string, List<LevelSetting>> settings;
		List<FunParkLevelSetting> funParks;
		LevelFileParser.GetFileSettings(out settings, out funParks);
		if (settings.ContainsKey(world))
		{
			foreach (LevelSetting setting in settings[world])
			{
				if (setting.numericId == id) return setting;
			}
		}
		throw new ArgumentException("no level " + world + "_" + id + " in the settings file");
	}

	// Where SpawnPoint.ArrangeSpawns puts the i-th pebble, right of the spawn point.
	static float GameSlot(int i)
	{
		return i == 0 ? 0f : 3f + 2f * (i - 1);
	}

	static Vector3 GameMonsterAt(int slot)
	{
		return new Vector3(-4f - 2.5f * slot, GameGroundTop, 0f);
	}

	// The hints of the first levels, each cleared by what it teaches; a level that brings in a new
	// kind of pebble opens with the new-pebble popup.
	static void GameTutorials(Transform level, string name, List<Pebble> pebbles, List<Monster> monsters)
	{
		if (name == "Forest_1")
		{
			TutorialFirstClick tap = Parts.Make<TutorialFirstClick>("TutorialTap", level);
			tap.listenTo = pebbles[0].gameObject;
			tap.clipToHide = GameHint(level, "HintTap", "PAUSE_TUTORIAL_0");
			TutorialMonsterDie king = Parts.Make<TutorialMonsterDie>("TutorialKing", level);
			king.listenTo = monsters.Find(m => m.type == MonsterType.King).gameObject;
			king.clipToHide = GameHint(level, "HintKing", "PAUSE_TUTORIAL_2");
		}
		if (name == "Forest_9")
		{
			TutorialCluster cluster = Parts.Make<TutorialCluster>("TutorialCluster", level);
			cluster.finger = Parts.Make("Finger", cluster.transform, typeof(MeshRenderer)).AddComponent<PackedSprite>();
			cluster.text = Parts.Text(cluster.transform, "HintCluster", "Tap!");
		}
		if (name == "Forest_3" || name == "Forest_5" || name == "Forest_7" || name == "Forest_9")
		{
			GameObject popup = Parts.Make("NewPebblePopup", null, typeof(NewPebblePopup));
			Parts.Make("Background", popup.transform, typeof(PackedSprite), typeof(MeshRenderer));
			Parts.Make("PebbleImage", popup.transform, typeof(SimpleSprite), typeof(MeshRenderer));
		}
	}

	static GameObject GameHint(Transform level, string name, string phrase)
	{
		SpriteText hint = Parts.Text(level, name, string.Empty);
		hint.gameObject.AddComponent<MeshRenderer>();
		hint.gameObject.AddComponent<GuiTextLocalizer>().phraseKey = phrase;
		return hint.gameObject;
	}

	// The loading images that stay over a freshly loaded level and fade out (LoadingLevel).
	internal static void GameLoadingOverlay()
	{
		GameObject overlay = Parts.Make("LoadingOverlay", null, typeof(LoadingLevel));
		foreach (string part in new[] { "BackgroundLoading", "img", "img hero" })
		{
			Parts.Make(part, overlay.transform, typeof(SimpleSprite), typeof(MeshRenderer)).tag = "TMPLoad";
		}
	}

	// ---------------------------------------------------------------- level pieces

	// The level root with the scene's own editing camera (the first main camera, which
	// GameComponent removes when the in-game scene comes in) and the UI manager of its buttons.
	internal static Level GameLevel(LevelType type, WorldName world, EnvironmentType environment)
	{
		Parts.Camera("Camera", "MainCamera");
		Parts.Make("UI", null, typeof(UIManager));
		Level level = Parts.Make<Level>("Level", null);
		level.type = type;
		level.worldName = world;
		level.environment = environment;
		return level;
	}

	// The box the camera centre may move in (a Level child) and the level's world size.
	internal static CameraBounds GameBounds(Level level, Vector3 centre, Vector2 size, CameraBounds.WorldSize worldSize)
	{
		CameraBounds bounds = Parts.Make<CameraBounds>("CameraBounds", level.transform);
		bounds.transform.position = new Vector3(centre.x, centre.y, 0f);
		bounds.transform.localScale = new Vector3(size.x, size.y, 1f);
		bounds.currentSize = worldSize;
		return bounds;
	}

	// The main camera "Camera Main" with its mover (the points it rests at) and shake.
	internal static CameraMover GameMainCamera(Vector3 position, float orthographicSize, params Vector2[] snappings)
	{
		Camera camera = Parts.Camera("Camera Main", "MainCamera");
		camera.orthographicSize = orthographicSize;
		camera.transform.position = position;
		camera.gameObject.AddComponent<AudioListener>();
		camera.gameObject.AddComponent<CameraShake>();
		CameraMover mover = camera.gameObject.AddComponent<CameraMover>();
		mover.snappings.AddRange(snappings);
		return mover;
	}

	// Solid ground (or a wall or ledge) on the GroundCollision layer; size is its width and height.
	internal static GameObject GameGround(Transform parent, string name, Vector3 centre, Vector2 size)
	{
		GameObject ground = Parts.Make(name, parent, typeof(Ground), typeof(MeshRenderer));
		ground.layer = (int)LayerDefinition.GroundCollision;
		ground.tag = TagType.GROUND;
		ground.transform.position = centre;
		BoxCollider box = ground.AddComponent<BoxCollider>();
		box.size = new Vector3(size.x, size.y, 1f);
		return ground;
	}

	// A spawn point stands above the ground; its pebbles line up from it to the right and roll
	// left (spawnOffset > 0), or the other way round (spawnOffset < 0).
	internal static SpawnPoint GameSpawnPoint(Transform level, string name, Vector3 position, float spawnOffset)
	{
		SpawnPoint spawn = Parts.Make<SpawnPoint>(name, level);
		spawn.transform.position = position;
		spawn.spawnOffset = spawnOffset;
		return spawn;
	}

	// A pebble waiting in its spawn point's line: kind N normal, B big (twice the damage),
	// S splitter, X sniper, C cluster (the last three fire projectiles at the top of their flight).
	// Its name carries the kind, as the win screen reads it.
	internal static Pebble GamePebble(Transform spawn, string name, char kind, int sortIndex)
	{
		string suffix = kind == 'B' ? "Big" : kind == 'S' ? "Splitter" : kind == 'X' ? "Sniper" : kind == 'C' ? "Cluster" : string.Empty;
		GameObject go = Parts.Make(name + suffix, spawn);
		go.layer = (int)LayerDefinition.InvisiblePlayable;
		go.transform.localPosition = Vector3.right * GameSlot(sortIndex);
		Pebble pebble = go.AddComponent<Pebble>();
		pebble.sortIndex = sortIndex;
		pebble.sortIndexOffline = sortIndex;
		go.rigidbody.mass = 10f;
		SphereCollider body = go.AddComponent<SphereCollider>();
		body.radius = kind == 'B' ? 0.7f : 0.5f;
		go.AddComponent<MeshRenderer>();
		go.AddComponent<PackedSprite>();
		go.audio.clip = Parts.Clip("Rolling");
		go.audio.loop = true;
		go.audio.playOnAwake = false;
		pebble.rollingState.startSound = Parts.Clip("PebbleStart");
		if (kind == 'B') pebble.damage = 2f;
		if (kind == 'S') GameAttacker(go, GameProjectile("Projectile", false), 3, 2f, 4f, 90f, 270f);
		if (kind == 'X') GameAttacker(go, GameProjectile("ProjectileSniper", true), 2, 12f, 14f, 175f, 185f);
		if (kind == 'C') GameAttacker(go, GameClusterProjectile(), 2, 3f, 5f, 100f, 170f);
		return pebble;
	}

	static Attacker GameAttacker(GameObject on, Projectile prefab, int count, float minHeight, float maxHeight, float minSpread, float maxSpread)
	{
		Attacker attacker = on.AddComponent<Attacker>();
		attacker.projectilePrefab = prefab;
		attacker.numProjectiles = count;
		attacker.minHeight = minHeight;
		attacker.maxHeight = maxHeight;
		attacker.minSpread = minSpread;
		attacker.maxSpread = maxSpread;
		attacker.minSize = 0.5f;
		attacker.maxSize = 1f;
		return attacker;
	}

	// A projectile prefab: a solid little body that breaks on what it meets (a sniper's, by its
	// name, flies through what it hits).
	static Projectile GameProjectile(string name, bool orient)
	{
		GameObject go = Parts.Prefab(name, typeof(MeshRenderer));
		Projectile projectile = go.AddComponent<Projectile>();
		GameProjectileParts(projectile, 0.3f);
		projectile.orientToDirection = orient;
		return projectile;
	}

	// The cluster's projectile bursts into small ones when it is tapped in flight.
	static Projectile GameClusterProjectile()
	{
		GameObject go = Parts.Prefab("ProjectileCluster", typeof(MeshRenderer));
		ProjectileCluster cluster = go.AddComponent<ProjectileCluster>();
		GameProjectileParts(cluster, 0.4f);
		cluster.startSound = Parts.Clip("ClusterStart");
		cluster.explodeSound = Parts.Clip("ClusterExplode");
		GameAttacker(go, GameProjectile("Projectile", false), 3, 2f, 4f, 0f, 360f);
		return cluster;
	}

	static void GameProjectileParts(Projectile projectile, float radius)
	{
		projectile.gameObject.layer = LayerType.PROJECTILE;
		projectile.gameObject.AddComponent<SphereCollider>().radius = radius;
		projectile.NoHitObjects = new List<GameObject>();
		projectile.onBreakSounds = new List<AudioClip> { Parts.Clip("ProjectileBreak") };
		projectile.ascendSound = Parts.Clip("ProjectileUp");
		projectile.descendSound = Parts.Clip("ProjectileDown");
	}

	// A monster on the ground at position: a body whose strength a king has twice, a crown for a
	// king or prince, an eye and a mouth; all parts are triggers on the Playable layer. A popping
	// eye is a ProjectileEye: a projectile that meets it pops it.
	internal static Monster GameMonster(Transform parent, string name, MonsterType type, Vector3 position, bool poppingEye)
	{
		Monster monster = Parts.Make<Monster>(name, parent);
		monster.transform.position = position;
		monster.type = type;
		monster.killedSound = Parts.Clip("MonsterKilled");

		GameObject body = GamePart(monster.transform, "Body", new Vector3(0f, 1.25f, 0f), new Vector2(2f, 2.5f));
		body.AddComponent<Body>().strength = type == MonsterType.King ? 2f : 1f;
		Parts.Make("Mouth", body.transform, typeof(MonsterMouth), typeof(MeshRenderer)).transform.localPosition = new Vector3(-0.4f, 0.3f, -0.1f);

		if (type != MonsterType.Normal)
		{
			GameAttachment(monster.transform, "Crown", new Vector3(0f, 2.8f, 0f), new Vector2(1.2f, 0.6f));
		}
		GameObject eye = GameAttachment(monster.transform, "Eye", new Vector3(-0.5f, 3.6f, 0f), new Vector2(0.6f, 0.6f));
		eye.AddComponent<MonsterEye>();
		if (poppingEye)
		{
			ProjectileEye projectile = eye.AddComponent<ProjectileEye>();
			projectile.NoHitObjects = new List<GameObject>();
			projectile.onBreakSounds = new List<AudioClip> { Parts.Clip("EyeBreak") };
		}
		return monster;
	}

	static GameObject GamePart(Transform monster, string name, Vector3 localPosition, Vector2 size)
	{
		GameObject part = Parts.Make(name, monster, typeof(MeshRenderer));
		part.layer = (int)LayerDefinition.Playable;
		part.transform.localPosition = localPosition;
		BoxCollider box = part.AddComponent<BoxCollider>();
		box.size = new Vector3(size.x, size.y, 1f);
		box.isTrigger = true;
		return part;
	}

	static GameObject GameAttachment(Transform monster, string name, Vector3 localPosition, Vector2 size)
	{
		GameObject part = GamePart(monster, name, localPosition, size);
		part.AddComponent<Attachment>().blowOffSound = Parts.Clip("BlowOff");
		part.AddComponent<Rigidbody>().isKinematic = true;
		return part;
	}

	// A golden ticket hovering at position; its path nodes (TweenPath children) are editing marks.
	internal static GoldenTicket GameTicket(Transform parent, int ticketId, Vector3 position)
	{
		GameObject go = Parts.Make("GoldenTicket" + ticketId, parent, typeof(MeshRenderer), typeof(PackedSprite));
		go.transform.position = position;
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.isTrigger = true;
		TweenPath path = go.AddComponent<TweenPath>();
		for (int i = 0; i < 2; i++)
		{
			GameObject node = Parts.Make("Node" + (i + 1), path.transform, typeof(Node));
			node.transform.localPosition = Vector3.up * i;
			node.AddComponent<SphereCollider>().radius = 0.2f;
		}
		GoldenTicket ticket = go.AddComponent<GoldenTicket>();
		ticket.tickedId = ticketId;
		return ticket;
	}

	// ---------------------------------------------------------------- the in-game scene

	// Added over every level: the game states, the HUD with its panels, the prefabs and effects the
	// scripts instantiate, and the HUD camera. The fun-park variant ends in the flower-park win.
	static partial void BuildInGame(bool funpark)
	{
		Camera hudCamera = Parts.Camera("Camera Hud", "MainCamera");
		hudCamera.gameObject.layer = LayerType.HUD;
		HudScene hudScene = Parts.Make<HudScene>("HudScene", null);
		hudScene.hudCamera = hudCamera;
		hudScene.hudManager = hudScene.gameObject.AddComponent<UIManager>();
		Parts.Make("BACKGROUND", null, typeof(MeshRenderer));
		GamePrefabManager();

		GameObject game = Parts.Make("Game", null, typeof(GameComponent), typeof(Play));
		if (funpark)
		{
			game.AddComponent<WinFlowerPark>();
		}
		else
		{
			game.AddComponent<WinState>().scoreSound = Parts.Clip("PebbleScore");
			game.AddComponent<LossState>();
		}

		UIPanelManager manager = Parts.Make<UIPanelManager>("HUD", game.transform);
		HUD hud = manager.gameObject.AddComponent<HUD>();
		GameComponent component = game.GetComponent<GameComponent>();
		component.hud = hud;
		component.panelManager = manager;

		// InGame first: the one shown at load.
		string[] names = { "InGame", "Pause", "Win", "Loose", "FlowerFound" };
		GameObject[] panels = Array.ConvertAll(names, n => Parts.Panel(manager, n));
		GamePanelInGame(panels[0], hud);
		GamePanelPause(panels[1], hud, funpark);
		GamePanelWin(panels[2], hud, funpark);
		GamePanelLoose(panels[3], hud);
		GamePanelFlowerFound(panels[4], hud);
		GameOnLayer(manager.transform, LayerType.HUD);
		for (int i = 1; i < panels.Length; i++)
		{
			panels[i].SetActiveRecursively(false);
		}
	}

	static void GamePrefabManager()
	{
		PrefabManager prefabs = Parts.Make<PrefabManager>("PrefabManager", null);
		prefabs.ProjectileTrail = Parts.Prefab("ProjectileTrail", typeof(ProjectileTrail), typeof(TrailRenderer));
		GameObject click = Parts.Prefab("ClickButton", typeof(UIButton));
		click.tag = "AttackClick";
		click.layer = LayerType.NO_COLLISION;
		click.AddComponent<BoxCollider>().isTrigger = true;
		prefabs.ClickButton = click;
		prefabs.EffectWind = Parts.Prefab("EffectWind", typeof(PackedSprite), typeof(MeshRenderer));
		GameObject score = Parts.Prefab("ScorePopup", typeof(SpriteText), typeof(MeshRenderer));
		prefabs.Score = score.AddComponent<ScorePopup>();
		prefabs.ParticleDust = Parts.Prefab("ParticleDust", typeof(PebbleExplosion), typeof(ParticleEmitter));
		prefabs.ParticleDustLeft = Parts.Prefab("ParticleDustLeft", typeof(PackedSprite), typeof(MeshRenderer));
		prefabs.ParticleExplosion = Parts.Prefab("ParticleExplosion", typeof(PebbleExplosion), typeof(ParticleEmitter));
		prefabs.pebbleSounds.happy.Add(Parts.Clip("PebbleHappy"));
		prefabs.environmentMusic = new[] { Parts.Clip("ForestMusic"), Parts.Clip("CaveMusic"), Parts.Clip("IndustryMusic") };
	}

	static void GamePanelInGame(GameObject panel, HUD hud)
	{
		UIBtnChangePanel pause = Parts.PanelButton(panel.transform, "PauseButton", "Pause");
		pause.scriptWithMethodToInvoke = hud;
		pause.methodToInvoke = "OnPause";
		hud.ingamePause = GameShown(pause);
		hud.scoreText = GameText(panel, "Score", null);
	}

	static void GamePanelPause(GameObject panel, HUD hud, bool funpark)
	{
		panel.AddComponent<PauseScreen>();
		GameButton(panel, "Continue", hud, "OnContinue", "InGame");
		GameButton(panel, "Replay", hud, "OnReplay", "InGame");
		GameButton(panel, "Menu", hud, funpark ? "OnLevelSelectorFunPark" : "OnLevelSelector", null);
		GameButton(panel, "Rate", hud, "RateThisApp", null);
		GameText(panel, "LevelText", typeof(LevelTextDisplay));
		GameText(panel, "Tip", typeof(TutorialText));
	}

	static void GamePanelWin(GameObject panel, HUD hud, bool funpark)
	{
		WinScreen win = panel.AddComponent<WinScreen>();
		win.flowerPark = funpark;
		win.winSong = Parts.Clip("WinSong");
		win.scoreSound = Parts.Clip("ScoreCount");
		win.medalSound = Parts.Clip("Medal");
		win.highscoreSound = Parts.Clip("Highscore");
		win.monsterCountUpSound = Parts.Clip("MonsterCount");
		win.numText = GameText(panel, "Killed", null);
		win.totalText = GameText(panel, "Total", null);
		win.scoreText = GameText(panel, "WinScore", null);
		win.highscore = GameText(panel, "Highscore", null);
		win.totalScoreLabel = GameText(panel, "HighscoreLabel", null);
		win.imageMedal = GameSprite(panel, "Medal", true);
		win.imageHighscore = GameSprite(panel, "NewHighscore", true);
		win.hideOnHighscorePebble1 = GameSprite(panel, "HighscorePebble1", false);
		win.hideOnHighscorePebble2 = GameSprite(panel, "HighscorePebble2", false);
		win.hideOnHighscorePebble3 = GameSprite(panel, "HighscorePebble3", false);
		win.starEmitter = Parts.Make<ParticleEmitter>("Stars", panel.transform);
		win.starEmitterSmall = Parts.Make<ParticleEmitter>("StarsSmall", panel.transform);
		win.levelText = GameText(panel, "LevelText", typeof(LevelTextDisplay)).gameObject.AddComponent<EZScreenPlacement>();
		foreach (WinScreenPebble.PebbleTypeKey key in Enum.GetValues(typeof(WinScreenPebble.PebbleTypeKey)))
		{
			GameSprite(panel, "WinPebble" + key, false).gameObject.AddComponent<WinScreenPebble>().pebbleType = key;
		}
		if (funpark)
		{
			WinScreenFunPark park = panel.AddComponent<WinScreenFunPark>();
			park.numPicked = GameText(panel, "Picked", null);
			park.flower = GameSprite(panel, "Flower", false).gameObject;
			GameButton(panel, "Menu", hud, "OnLevelSelectorFunPark", null);
		}
		else
		{
			win.imageTicket = GameButton(panel, "Ticket", hud, "GoToFlowerParkLevel", string.Empty);
			GameButton(panel, "Next", hud, "OnNextLevel", null);
			GameButton(panel, "Menu", hud, "OnLevelSelector", null);
		}
		GameButton(panel, "Replay", hud, "OnReplay", "InGame");
		GameButton(panel, "Facebook", hud, "LikeFacebook", null);
		GameButton(panel, "Twitter", hud, "LikeTwitter", null);
		GameButton(panel, "Rate", hud, "RateThisApp", null);
	}

	// The buttons under the monsters that laugh at the player: with the next level open, or
	// locked (then the store unlocks all levels), and the bought edition's buy button.
	static void GamePanelLoose(GameObject panel, HUD hud)
	{
		LooseScreen loose = panel.AddComponent<LooseScreen>();
		loose.monsterLaugh = new List<AudioClip> { Parts.Clip("MonsterLaugh") };
		loose.UnlockedButtonLayout = Parts.Make("Unlocked", panel.transform);
		GameButton(loose.UnlockedButtonLayout, "Next", hud, "OnNextLevel", null);
		GameButton(loose.UnlockedButtonLayout, "Replay", hud, "OnReplay", "InGame");
		GameButton(loose.UnlockedButtonLayout, "Menu", hud, "OnLevelSelector", null);
		loose.LockedButtonLayout = Parts.Make("Locked", panel.transform);
		GameButton(loose.LockedButtonLayout, "Replay", hud, "OnReplay", "InGame");
		GameButton(loose.LockedButtonLayout, "Menu", hud, "OnLevelSelector", null);
		GameButton(loose.LockedButtonLayout, "Unlock", hud, "StoreUnlock", null);
		loose.BuyUnlock = GameButton(panel, "BuyUnlock", hud, "StoreUnlock", null).gameObject;
		loose.ticket = GameButton(panel, "Ticket", hud, "GoToFlowerParkLevel", string.Empty);
		loose.looseImage = Parts.Make<Animation>("LooseImage", panel.transform);
		loose.looseImage.clip = new AnimationClip();
		loose.looseImage.playAutomatically = false;
		loose.levelText = GameText(panel, "LevelText", typeof(LevelTextDisplay)).gameObject.AddComponent<EZScreenPlacement>();
		for (int i = 1; i <= 2; i++)
		{
			GameObject monster = Parts.Make("LooseMonster" + i, panel.transform, typeof(LooseMonster));
			monster.transform.localPosition = new Vector3(-3f + 6f * (i - 1), -2f, 0f);
			Parts.Make("Eye", monster.transform, typeof(MonsterEye), typeof(MeshRenderer));
			Parts.Make("Mouth", monster.transform, typeof(MonsterMouth), typeof(MeshRenderer));
		}
	}

	static void GamePanelFlowerFound(GameObject panel, HUD hud)
	{
		TicketFoundScreen found = panel.AddComponent<TicketFoundScreen>();
		found.pickupSound = Parts.Clip("TicketPickup");
		found.tapToContinue = GameText(panel, "TapToContinue", null);
		found.tapToContinue.renderer.enabled = false;
		found.tapToContinue.gameObject.AddComponent<GuiTextLocalizer>().phraseKey = "PAUSE_TUTORIAL_3";
		GameButton(panel, "FlowerPark", hud, "GoToFlowerParkLevel", null);
	}

	// A HUD button calling method on the HUD; with a panel name it then brings that panel in.
	static UIBtnChangePanel GameButton(GameObject parent, string name, HUD hud, string method, string panel)
	{
		UIBtnChangePanel button = Parts.Button<UIBtnChangePanel>(parent.transform, name, hud, method);
		button.changeToPanel = panel ?? string.Empty;
		return GameShown(button);
	}

	static T GameShown<T>(T sprite) where T : SpriteBase
	{
		sprite.gameObject.AddComponent<MeshRenderer>();
		sprite.width = 1f;
		sprite.height = 1f;
		return sprite;
	}

	static PackedSprite GameSprite(GameObject parent, string name, bool hidden)
	{
		PackedSprite sprite = GameShown(Parts.Make<PackedSprite>(name, parent.transform));
		sprite.hideAtStart = hidden;
		return sprite;
	}

	static SpriteText GameText(GameObject parent, string name, Type script)
	{
		SpriteText text = Parts.Text(parent.transform, name, string.Empty);
		text.gameObject.AddComponent<MeshRenderer>();
		if (script != null) text.gameObject.AddComponent(script);
		return text;
	}

	static void GameOnLayer(Transform t, int layer)
	{
		t.gameObject.layer = layer;
		foreach (Transform child in t) GameOnLayer(child, layer);
	}
}
