// The fun-park levels (funpark_<n>, their flower counts from the settings file) and the gadgets
// the world levels carry. Both are laid out with the level pieces of Scenes.Game.cs.
//
// A fun park is laid out from its spawn point as a world level is: its one pebble flies to the
// left over hovering flowers, lands and rolls along the ground past standing and walking flowers
// to a speed flower at a ledge. Only a pebble it speeds up clears the gap to the far platform
// with the special flowers; a slow one drops into the pit, out of view. Further on, a
// self-cycling speed flower blows on what passes it.
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	const int FunparkHovering = 3;
	const int FunparkSpecials = 2;

	static partial void BuildFunpark(int id)
	{
		int flowers = FunparkSetting(id).totalNumFlowers;
		int ground = flowers - FunparkHovering - FunparkSpecials;
		float top = GameGroundTop;
		// The speed flower stands 3 past the last ground flower, the ledge 2.5 further on; then
		// a gap of 6 over the pit and the far platform.
		float ledge = -12f - 3f * ground - 2.5f;
		float far = ledge - 6f;
		float end = far - 24f;

		Level level = GameLevel(LevelType.FunPark, WorldName.Funpark, EnvironmentType.Forest);
		Vector3 view = new Vector3(0f, top - 4f + 10f, -10f);
		GameBounds(level, new Vector3((far - 10f) / 2f, view.y, 0f), new Vector2(10f - far, 0f), CameraBounds.WorldSize.Big);
		// The intro pan looks over at the far platform and comes back to the spawn point.
		CameraMover mover = GameMainCamera(view, 10f, new Vector2(far, view.y), new Vector2(0f, view.y));
		GameGround(level.transform, "Ground", new Vector3((ledge + 14f) / 2f, top - 2f, 0f), new Vector2(14f - ledge, 4f));
		GameGround(level.transform, "Pit", new Vector3(ledge - 3f, top - 10f, 0f), new Vector2(6f, 4f));
		GameGround(level.transform, "FarGround", new Vector3((far + end) / 2f, top - 2f, 0f), new Vector2(far - end, 4f));

		SpawnPoint spawn = GameSpawnPoint(level.transform, "SpawnPoint", new Vector3(GameSpawnX, top + 1f, 0f), 2f);
		Pebble pebble = GamePebble(spawn.transform, "Pebble1", 'N', 0);

		// Flowers hover on the pebble's flight, then stand and walk where it rolls.
		int n = 0;
		for (int i = 0; i < FunparkHovering; i++)
		{
			float x = 4f - 4f * i;
			FunparkMoving(FunparkFlower(level.transform, "Flower" + ++n, new Vector3(x, FunparkFlight(pebble, x) - 0.5f, 0f), false), MonsterMoveType.Hoover);
		}
		for (int i = 0; i < ground; i++)
		{
			FlowerPickup flower = FunparkFlower(level.transform, "Flower" + ++n, new Vector3(-12f - 3f * i, top + 0.6f, 0f), false);
			if (i % 2 == 1) FunparkMoving(flower, MonsterMoveType.Walk);
		}
		for (int i = 0; i < FunparkSpecials; i++)
		{
			FunparkFlower(level.transform, "SpecialFlower" + (i + 1), new Vector3(far - 4f - 5f * i, top + 0.6f, 0f), true);
		}

		SpeedFlower speed = FunparkSpeedFlower(level.transform, "SpeedFlower", new Vector3(ledge + 2.5f, top + 1f, 0f)).AddComponent<SpeedFlower>();
		speed.direction = Vector3.left;
		speed.powerType = SpeedFlower.PowerType.Weak;
		speed.speedSound = Parts.Clip("SpeedBoost");
		SpeedFlowerVariate variate = FunparkSpeedFlower(level.transform, "SpeedFlowerVariate", new Vector3(far - 16f, top + 1f, 0f)).AddComponent<SpeedFlowerVariate>();
		variate.powerType = SpeedFlowerVariate.PowerType.Weak;
		variate.restTime = 1f;
		variate.speedSound = Parts.Clip("SpeedBoost");

		if (id == 1)
		{
			TutorialFlowerSpeed hint = Parts.Make<TutorialFlowerSpeed>("TutorialSpeed", level.transform);
			hint.listenTo = speed.gameObject;
			hint.clipToHide = Parts.Make("HintSpeedFlower", level.transform, typeof(PackedSprite), typeof(MeshRenderer));
			hint.clipToHide.transform.position = speed.transform.position + Vector3.up * 2f;
			// The camera is swiped in the fun parks only: the swipe hint goes with the first swipe.
			TutorialSwipe swipe = Parts.Make<TutorialSwipe>("TutorialSwipe", level.transform);
			swipe.listenTo = pebble.gameObject;
			swipe.clipToHide = GameHint(level.transform, "HintSwipe", "PAUSE_TUTORIAL_1");
			swipe.clipCamera = mover;
		}

		GadgetScenery(level.transform);
		GameLoadingOverlay();
	}

	static FunParkLevelSetting FunparkSetting(int id)
	{
		Dictionary<string, List<LevelSetting>> settings;
		List<FunParkLevelSetting> funParks;
		LevelFileParser.GetFileSettings(out settings, out funParks);
		FunParkLevelSetting found = funParks.Find(s => s.numericId == id);
		if (found == null) throw new ArgumentException("no fun park " + id + " in the settings file");
		return found;
	}

	// The height of the launched pebble over x (SpawnPoint's launch of a pebble resting on the
	// ground, falling freely).
	static float FunparkFlight(Pebble pebble, float x)
	{
		Vector3 v = new Vector3(-130f, 65f, 0f) / pebble.rigidbody.mass;
		float t = (GameSpawnX - x) / -v.x;
		return GameGroundTop + 0.5f + v.y * t + 0.5f * Physics.gravity.y * t * t;
	}

	// A flower: a trigger the pebble picks it with.
	static FlowerPickup FunparkFlower(Transform level, string name, Vector3 position, bool special)
	{
		GameObject go = Parts.Make(name, level, typeof(PackedSprite), typeof(MeshRenderer));
		go.transform.position = position;
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = new Vector3(1.2f, 1.2f, 1f);
		box.isTrigger = true;
		FlowerPickup flower = go.AddComponent<FlowerPickup>();
		flower.isSpecial = special;
		flower.pickupSound = Parts.Clip(special ? "SpecialFlowerPickup" : "FlowerPickup");
		return flower;
	}

	// A hovering flower bobs a unit up and down; a walking one goes to and fro along its path,
	// two nodes a unit to each side.
	static void FunparkMoving(FlowerPickup flower, MonsterMoveType type)
	{
		if (type == MonsterMoveType.Walk)
		{
			TweenPath path = Parts.Make<TweenPath>("Path", flower.transform);
			path.transform.localPosition = Vector3.zero;
			Parts.Make("Node1", path.transform).transform.localPosition = Vector3.left;
			Parts.Make("Node2", path.transform).transform.localPosition = Vector3.right;
		}
		FlowerMoveState move = flower.gameObject.AddComponent<FlowerMoveState>();
		move.moveType = type;
		move.moveSpeedModifier = 1f;
	}

	// A speed flower's body: a trigger the pebble passes through, with its wind sound.
	static GameObject FunparkSpeedFlower(Transform level, string name, Vector3 position)
	{
		GameObject go = Parts.Make(name, level, typeof(MeshRenderer), typeof(AudioSource));
		go.transform.position = position;
		PackedSprite sprite = go.AddComponent<PackedSprite>();
		sprite.width = 2f;
		sprite.height = 2f;
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = new Vector3(2f, 3f, 1f);
		box.isTrigger = true;
		go.audio.clip = Parts.Clip("Wind");
		go.audio.loop = true;
		go.audio.playOnAwake = false;
		return go;
	}

	// ---------------------------------------------------------------- level gadgets

	// The first level of each world shows the scenery; the hint on the first golden ticket sits
	// in the level that holds it; the caves and the industry have the gadgets the pebbles meet.
	static partial void AddGadgets(string world, int id, Transform level)
	{
		if (id == 1)
		{
			GadgetScenery(level);
		}
		if (world == "Forest" && id == 3)
		{
			TutorialFlowerPickup hint = Parts.Make<TutorialFlowerPickup>("TutorialTicket", level);
			hint.listenTo = level.GetComponentInChildren<GoldenTicket>().gameObject;
			hint.clipToHide = GameHint(level, "HintTicket", "PAUSE_TUTORIAL_3");
		}
		if (world == "Cave" && id == 1)
		{
			GadgetsCave(level);
		}
		if (world == "Industry" && id == 1)
		{
			GadgetsIndustry(level);
		}
	}

	// A tuft of grass the pebble flies through, a bouncer at the far end of the ground that sends
	// the pebble back, and two rocks to tip over: one onto a pad that launches what is on it when
	// tapped, one onto a geyser.
	static void GadgetsCave(Transform level)
	{
		float top = GameGroundTop;
		GameObject taft = Parts.Make("Taft", level, typeof(MeshRenderer));
		taft.transform.position = new Vector3(3f, top + 2f, 0f);
		GadgetTrigger(taft, new Vector2(1.5f, 2.5f));
		Animation sway = taft.AddComponent<Animation>();
		sway.clip = new AnimationClip();
		sway.playAutomatically = false;
		Taft tuft = taft.AddComponent<Taft>();
		tuft.taft1 = Parts.Make("Taft1", taft.transform, typeof(PackedSprite), typeof(MeshRenderer));
		tuft.taft2 = Parts.Make("Taft2", taft.transform, typeof(PackedSprite), typeof(MeshRenderer));
		tuft.sound = Parts.Clip("Taft");

		GameObject bouncer = Parts.Make("Bouncer", level, typeof(MeshRenderer));
		bouncer.layer = (int)LayerDefinition.Boing;
		bouncer.transform.position = new Vector3(-14f, top + 0.25f, 0f);
		bouncer.transform.eulerAngles = new Vector3(0f, 0f, -30f);
		bouncer.AddComponent<BoxCollider>().size = new Vector3(1.5f, 0.5f, 1f);
		BoingComponent boing = bouncer.AddComponent<BoingComponent>();
		boing.boingPower = 12f;
		boing.boingSound = Parts.Clip("Boing");

		GameGround(level, "Ledge", new Vector3(12f, 3f, 0f), new Vector2(4f, 1f));
		GameObject pad = Parts.Make("BoingPad", level, typeof(MeshRenderer));
		pad.transform.position = new Vector3(12f, 4.5f, 0f);
		CapsuleCollider capsule = pad.AddComponent<CapsuleCollider>();
		capsule.radius = 1f;
		capsule.height = 2f;
		pad.AddComponent<TriggeredBoingComponent>().clickButton = Parts.Prefab("BoingButton", typeof(UIButton));
		GadgetRock(level, "Boulder", new Vector3(12f, 7f, 0f));

		GameGround(level, "GeyserLedge", new Vector3(-9f, 3f, 0f), new Vector2(6f, 1f));
		GameObject geyser = Parts.Make("Geyser", level, typeof(MeshRenderer));
		geyser.transform.position = new Vector3(-9f, 6f, 0f);
		GadgetTrigger(geyser, new Vector2(2f, 5f));
		geyser.AddComponent<GejserWater>().audio.clip = Parts.Clip("Geyser");
		GadgetRock(level, "Rock", new Vector3(-9f, 10f, 0f));
	}

	// A rock resting where it is put until a tap tips it into the physics.
	static void GadgetRock(Transform level, string name, Vector3 position)
	{
		GameObject rock = Parts.Make(name, level, typeof(PackedSprite), typeof(MeshRenderer), typeof(SphereCollider));
		rock.transform.position = position;
		Rigidbody body = rock.AddComponent<Rigidbody>();
		body.isKinematic = true;
		body.useGravity = false;
		rock.AddComponent<SetInRoll>();
	}

	// Past the monsters a pipe takes the rolling pebble in and puts it out in the air, heading back,
	// in the stream of a fan that lifts it.
	static void GadgetsIndustry(Transform level)
	{
		GameObject pipes = Parts.Make("Pipes", level, typeof(Pipes), typeof(AudioSource));
		pipes.audio.clip = Parts.Clip("Pipe");
		GameObject tubes = Parts.Make("Tubes", pipes.transform);
		GameObject tubeIn = Parts.Make("TubeIn", tubes.transform, typeof(MeshRenderer));
		tubeIn.transform.position = new Vector3(-18f, GameGroundTop + 0.75f, 0f);
		tubeIn.transform.eulerAngles = new Vector3(0f, 0f, 90f);
		GadgetTrigger(tubeIn, new Vector2(1.5f, 1.5f)).gameObject.AddComponent<PipesTube>();
		GameObject tubeOut = Parts.Make("TubeOut", tubes.transform, typeof(MeshRenderer));
		tubeOut.transform.position = new Vector3(-22f, 0f, 0f);
		tubeOut.transform.eulerAngles = new Vector3(0f, 0f, -90f);
		GadgetTrigger(tubeOut, new Vector2(1.5f, 1.5f)).gameObject.AddComponent<PipesTube>();

		GameObject fan = Parts.Make("Fan", level, typeof(MeshRenderer), typeof(Fan));
		fan.transform.position = new Vector3(-20f, 0f, 0f);
		GadgetTrigger(fan, new Vector2(6f, 10f));
		fan.audio.clip = Parts.Clip("Fan");
		fan.audio.loop = true;
	}

	static BoxCollider GadgetTrigger(GameObject go, Vector2 size)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = new Vector3(size.x, size.y, 1f);
		box.isTrigger = true;
		return box;
	}

	// The scenery of a first level: a background fading in to the level's colour, a parallax
	// layer of hills, a foreground placed on the screen (not in fun parks), the sun turning, a bush
	// breathing, an eye looking about and a background camera drifting along.
	static void GadgetScenery(Transform level)
	{
		Parts.Make("Backdrop", level, typeof(MeshRenderer), typeof(MakeTransparentAtEnable));
		ParallaxLayer hills = Parts.Make<ParallaxLayer>("Hills", level);
		hills.parallaxSpeed = new Vector3(0.5f, 0.5f, 0f);
		GameObject foreground = Parts.Make("Foreground", level, typeof(MeshRenderer), typeof(EZScreenPlacement));
		PackedSprite sprite = foreground.AddComponent<PackedSprite>();
		sprite.width = 10f;
		sprite.height = 4f;
		foreground.AddComponent<ParallaxForegroundPosition>();

		LocalRotate sun = Parts.Make<LocalRotate>("Sun", level);
		sun.axis = LocalRotate.AxisType.z;
		sun.speed = 0.01f;
		SimpleTweenAnimation bush = Parts.Make<SimpleTweenAnimation>("Bush", level);
		bush.useScale = true;
		bush.scaleFactor = 1.2f;
		bush.useRotation = true;
		bush.rotateTo = 10f;
		GameObject eye = Parts.Make("Eye", level, typeof(PackedSprite), typeof(MeshRenderer));
		Parts.Make("Pupil", eye.transform, typeof(PackedSprite), typeof(MeshRenderer), typeof(PupilAnimator));
		eye.transform.position = new Vector3(-2f, 6f, 0f);

		Camera background = Parts.Camera("Camera Background", "Untagged");
		BackgroundMover drift = background.gameObject.AddComponent<BackgroundMover>();
		drift.moveCamera = background;
		drift.useForReset = false;
	}
}
