// The fun-park jobs of JOBS.md (13, the flower hints of 19, the level gadgets of 20) played
// through the start's commands, and the rules they rest on. funpark_1 holds 8 flowers on the
// pebble's way, a speed flower at a ledge and 2 special flowers only a sped-up pebble reaches.
using UnityEngine;
using Xunit;

public abstract class ParkTest : GameTest
{
	// The fun park as the flower-park menu leaves it: its ticket found, no level selected; a
	// touch skips the intro pan.
	protected void Park(int id, params string[] commands)
	{
		TicketVO.UnlockTicket(id);
		GameSave.Instance.SetCurrentLevel((LevelVO)null);
		Start("funpark_" + id);
		Run("wait 0.1", "touch", "wait 0.5");
		Run(commands);
	}

	// A world level as the level menu leaves it.
	protected void Level(string name, params string[] commands)
	{
		GameSave.Instance.SetCurrentLevel(name);
		Start(name);
		Run("wait 0.1", "touch", "wait 0.5");
		Run(commands);
	}

	protected static GameObject Get(string name) { return GameObject.Find(name); }

	protected static Vector3 At(string name) { return GameObject.Find(name).transform.position; }
}

public class FunparkTests : ParkTest
{
	// A swipe looks over the park and back; the camera follows the rolling pebble. Sped up, the
	// pebble picks every flower and is blown out of view: the round ends soon after (one still
	// in view would be completed first and keep it going two seconds more).
	[Fact]
	public void PlayAFunParkLevel_SpedUpPebblePicksEveryFlower_RoundDone_TicketScoreSaved()
	{
		Park(1, "swipe 600", "wait 1.5");
		Assert.InRange(Camera.main.transform.position.x, -35.6f, -35f);
		Run("swipe -600", "wait 1.5", "tap Pebble1Click", "wait 1.5", "tap SpeedFlower/ClickButton(Clone)", "wait 1.4");
		Assert.True(Camera.main.transform.position.x < -20f);
		Assert.Equal(10, Find<FlowerManager>().numPickedUp);
		Assert.NotEqual(Vector3.one, Get("SpeedFlowerVariate").transform.localScale);
		Assert.DoesNotContain("panel Win", Device.Show());
		Run("wait 1.8");
		Assert.Contains("panel Win", Device.Show());
		Run("wait 3");
		Assert.Contains("panel Win: Killed=\"2\", Total=\"/2\", WinScore=\"48000\", Highscore=\"48000\"", Device.Show());
		Assert.Equal("10/10", Get("Picked").GetComponent<SpriteText>().Text);
		Assert.True(Logged("[audio] WinSong") && Logged("GameCenter: Save 'Funpark', score '48000'"));
		Assert.Equal(48000, TicketVO.Score(1));
		Assert.Equal(10, TicketVO.NumPickedUp(1));
		Assert.Equal(2, TicketVO.NumSpecialPickedUp(1));
		Assert.True(Find<CameraMover>().enabled);
		Assert.Null(Get("Foreground"));
		Assert.Equal(BackgroundColorChanger.ForestColor, Get("Backdrop").renderer.material.color);
	}

	// The ticket hint of Forest_3 goes when the ticket is picked; the found ticket leads on to
	// its fun park, whose speed-flower hint goes with the first tap on the speed flower.
	[Fact]
	public void FlowerHints_TicketHintGoesWithTheTicket_SpeedHintWithTheFirstBoost()
	{
		Level("Forest_3");
		Assert.NotNull(Get("HintTicket"));
		Run("tap Pebble1Click", "wait 1");
		Assert.Null(Get("HintTicket"));
		Run("tap FlowerFound/FlowerPark", "wait 0.5");
		Assert.Equal("funpark_1", Application.loadedLevelName);
		Run("wait 1", "touch", "wait 0.5");
		Assert.NotNull(Get("HintSpeedFlower"));
		Run("tap SpeedFlower/ClickButton(Clone)");
		Assert.Null(Get("HintSpeedFlower"));
		Assert.True(Find<SpeedFlower>().isActive);
	}

	// Without the boost the pebble drops into the pit, out of view: a second later the round ends
	// in the flower-park win all the same, with the normal flowers at 1000 each. Each saved stat
	// keeps its best.
	[Fact]
	public void SlowPebble_DropsOutOfView_RoundEndsWithWhatWasPicked_BestStatsKept()
	{
		PlayerPrefs.SetInt("Tickets_1_Score", 9000);
		PlayerPrefs.SetInt("Tickets_1_NumPickedUp", 3);
		Park(1, "tap Pebble1Click", "wait 4.5");
		Assert.False(Get("Pebble1").renderer.isVisible);
		Assert.DoesNotContain("panel Win", Device.Show());
		Run("wait 1");
		Assert.Contains("Highscore=\"9000\"", Device.Show());
		Assert.Equal("8/10", Get("Picked").GetComponent<SpriteText>().Text);
		Assert.True(Logged("GameCenter: Save 'Funpark', score '9000'"));
		Assert.Equal(8000, ScoreManager.Instance.Score);
		Assert.Equal(9000, TicketVO.Score(1));
		Assert.Equal(8, TicketVO.NumPickedUp(1));
		Assert.Equal(0, TicketVO.NumSpecialPickedUp(1));
	}

	// A tap on the speed flower while the game is paused does nothing.
	[Fact]
	public void SpeedFlower_IgnoresTapsWhilePaused()
	{
		Park(1, "key Escape", "tap SpeedFlower/ClickButton(Clone)");
		Assert.False(Find<SpeedFlower>().isActive);
		Assert.NotNull(Get("HintSpeedFlower"));
	}
}

public class GadgetTests : ParkTest
{
	// Forest_1's scenery: the backdrop takes the forest colour, the hills follow the intro pan at
	// half its pace, the foreground is sized for a small level, the sun turns, the bush breathes,
	// the pupil looks about and the background camera drifts.
	[Fact]
	public void LevelGadgets_Scenery()
	{
		GameSave.Instance.SetCurrentLevel("Forest_1");
		Start("Forest_1");
		Run("wait 0.1");
		Vector3 camera = Camera.main.transform.position;
		Run("wait 2.5");
		Assert.Equal(BackgroundColorChanger.ForestColor, Get("Backdrop").renderer.material.color);
		Assert.NotEqual(camera.x, Camera.main.transform.position.x);
		Assert.Equal((Camera.main.transform.position.x - camera.x) / 2f, At("Hills").x, 2);
		Assert.Equal(4f, Get("Foreground").GetComponent<PackedSprite>().width, 3);
		Assert.NotEqual(Quaternion.identity, Get("Sun").transform.rotation);
		Assert.NotEqual(Vector3.one, Get("Bush").transform.localScale);
		Assert.NotEqual(Vector3.zero, Get("Pupil").transform.localPosition);
		Assert.True(At("Camera Background").x > 0f);
	}

	// Cave_1: the pebble sways the grass, is bounced back by the bouncer; a tapped boulder drops
	// onto the pad that launches it when its button is tapped; a tapped rock drops onto the geyser,
	// which shows, sounds and lifts it while it spouts.
	[Fact]
	public void LevelGadgets_Cave()
	{
		Level("Cave_1", "tap Rock", "wait 1.2");
		GejserWater geyser = Find<GejserWater>();
		Assert.Equal(4f, At("Rock").y, 1);
		Assert.False(geyser.renderer.enabled);
		Run("wait 0.8");
		Assert.True(geyser.renderer.enabled);
		Assert.True(Logged("[audio] Geyser"));
		Assert.True(At("Rock").y > 5f);

		Run("tap Pebble1Click", "wait 0.4");
		Assert.True(Get("Taft").GetComponent<Animation>().isPlaying);
		Assert.True(Logged("[audio] Taft"));
		Run("wait 2");
		Assert.True(Logged("[audio] Boing"));
		Assert.True(Find<PebbleRollingState>().rigidbody.velocity.x > 0f);

		Run("tap Boulder", "wait 1");
		Assert.Equal(6f, At("Boulder").y, 1);
		Run("tap BoingButton(Clone)", "wait 0.1");
		Assert.True(At("Boulder").y > 10f);
		Assert.True(At("BoingPad").y > 4.6f);
		Run("wait 1");
		Assert.Equal(4.5f, At("BoingPad").y, 1);
	}

	// Industry_1: past the monsters the rolling pebble goes into a pipe and comes out of its
	// other end, heading back, and the fan's stream lifts it.
	[Fact]
	public void LevelGadgets_Industry()
	{
		Level("Industry_1", "tap Pebble1Click", "wait 1.8");
		Assert.False(Logged("[audio] Pipe"));
		Run("wait 0.2");
		Assert.True(Logged("[audio] Pipe"));
		Pebble pebble = Find<PebbleRollingState>().GetComponent<Pebble>();
		Assert.True(pebble.rigidbody.velocity.x > 0f);
		Assert.True(pebble.transform.position.x < -16f);
		Run("wait 0.3");
		Assert.True(pebble.transform.position.y > At("TubeOut").y + 0.3f);
	}
}
