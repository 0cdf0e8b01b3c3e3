// The fun-park jobs of JOBS.md (13, the level gadgets of 20) played
// through the start's commands, and the rules they rest on. funpark_1 holds 8 flowers on the
// pebble's way, a speed flower at a ledge and 2 special flowers only a sped-up pebble reaches.
using UnityEngine;
using Xunit;

public abstract class ParkTest : LevelTest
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

	protected static GameObject Get(string name) { return GameObject.Find(name); }

	protected static Vector3 At(string name) { return GameObject.Find(name).transform.position; }
}

public class FunparkTests : ParkTest
{
	// A swipe looks over the park; sped up, the pebble picks every flower, the round ends in the
	// flower-park win and the ticket's score is saved.
	[Fact]
	public void PlayAFunParkLevel_SpedUpPebblePicksEveryFlower_RoundDone_TicketScoreSaved()
	{
		Park(1, "swipe 600", "wait 1.5");
		Assert.True(Camera.main.transform.position.x < -30f);
		Run("swipe -600", "wait 1.5", "tap Pebble1Click", "wait 1.5", "tap SpeedFlower/ClickButton(Clone)", "wait 6.2");
		Assert.Contains("panel Win: Killed=\"2\", Total=\"/2\", WinScore=\"48000\", Highscore=\"48000\"", Device.Show());
		Assert.Equal("10/10", Get("Picked").GetComponent<SpriteText>().Text);
		Assert.Equal(48000, TicketVO.Score(1));
		Assert.Equal(2, TicketVO.NumSpecialPickedUp(1));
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

	// Forest_1's scenery moves with the intro pan: the backdrop takes the forest colour, the hills
	// follow at half its pace, the sun turns, the bush breathes, the pupil looks about at its eye
	// and the background camera drifts. In Cave_1 a tapped rock drops onto the geyser, which lifts
	// it; the pebble sways the grass and is bounced back; a tapped boulder drops onto the pad whose
	// button launches it. In Industry_1 the pipe puts the pebble out heading back, into the fan's
	// stream, which lifts it.
	[Fact]
	public void LevelGadgets_SceneryMoves_TheCaveAndIndustryGadgetsActOnWhatMeetsThem()
	{
		GameSave.Instance.SetCurrentLevel("Forest_1");
		Start("Forest_1");
		Run("wait 0.1");
		Vector3 camera = Camera.main.transform.position;
		Run("wait 2.5");
		Assert.Equal(BackgroundColorChanger.ForestColor, Get("Backdrop").renderer.material.color);
		Assert.Equal((Camera.main.transform.position.x - camera.x) / 2f, At("Hills").x, 2);
		Assert.Equal(4f, Get("Foreground").GetComponent<PackedSprite>().width, 3);
		Assert.NotEqual(Quaternion.identity, Get("Sun").transform.rotation);
		Assert.NotEqual(Vector3.one, Get("Bush").transform.localScale);
		Assert.InRange((At("Pupil") - Get("Pupil").transform.parent.position).magnitude, 0.001f, 0.1f);
		Assert.True(At("Camera Background").x > 0f);

		Play("Cave_1", "tap Rock", "wait 1.2", "wait 0.8");
		Assert.True(Logged("[audio] Geyser"));
		Assert.True(At("Rock").y > 5f);
		Run("tap Pebble1Click", "wait 2.4");
		Assert.True(Logged("[audio] Taft") && Logged("[audio] Boing"));
		Assert.True(Find<PebbleRollingState>().rigidbody.velocity.x > 0f);
		Run("tap Boulder", "wait 1", "tap BoingButton(Clone)", "wait 0.1");
		Assert.True(At("Boulder").y > 10f);

		Play("Industry_1", "tap Pebble1Click", "wait 2");
		Assert.True(Logged("[audio] Pipe"));
		Pebble pebble = Find<PebbleRollingState>().GetComponent<Pebble>();
		Assert.True(pebble.rigidbody.velocity.x > 0f);
		Run("wait 0.3");
		Assert.True(pebble.transform.position.y > At("TubeOut").y + 0.3f);
	}
}
