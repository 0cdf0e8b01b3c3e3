// The in-game jobs of JOBS.md (9-12, 14, 15, 19, 21), one test each, played through the start's
// commands. Forest_1 holds a normal monster and a king (two hits) against two pebbles.
using UnityEngine;
using Xunit;

/// <summary>
/// ParkTest derives from this class, so Play, WinForest1, Shown and Text are also used by the
/// fun-park tests.
/// </summary>
public abstract class LevelTest : GameTest
{
	// The level as the level menu leaves it: selected, then loaded; a touch skips the intro pan.
	protected void Play(string level, params string[] commands)
	{
		// The level is selected in the save before Start loads it; ParkTest.Park clears the
		// selection instead, which is how a fun park is entered.
		GameSave.Instance.SetCurrentLevel(level);
		Start(level);
		// During the intro pan Pebble1Click does not exist, so commands that tap a pebble have to
		// run after this touch and the half second that follows it.
		Run("wait 0.1", "touch", "wait 0.5");
		Run(commands);
	}

	// Both pebbles of Forest_1, the second before the round of the first ends: a won level.
	protected void WinForest1()
	{
		// The second tap has to come before the first pebble's round ends: the loss test shows
		// Forest_1 lost within nine seconds when one pebble is played alone.
		Play("Forest_1", "tap Pebble1Click", "wait 1", "tap Pebble2Click", "wait 12");
	}

	/// <summary>
	/// Tests match substrings of this text, such as a panel name followed by its field values, for
	/// example panel Win: Killed="2".
	/// </summary>
	protected static string Shown() { return Device.Show(); }

	/// <summary>
	/// GameObject.Find returns null for a missing object, so this fails with a null reference;
	/// absence is checked with GameObject.Find and Assert.Null instead.
	/// </summary>
	protected static string Text(string name) { return GameObject.Find(name).GetComponent<SpriteText>().Text; }
}

public class GameJobsTests : LevelTest
{
	[Fact]
	public void PlayALevelAndWin_FromTheMenus_ScoresSavesUnlocksAndGoesOn()
	{
		// Starting at Splash runs the whole menu path; the taps must end in Forest_1, which the
		// next assertion checks before any play.
		Start("Splash");
		Run("wait 1.1", "tap Splash", "tap Play", "wait 0.1", "tap ItemForest(Clone)", "tap Unlocked", "wait 0.1", "touch", "wait 0.5");
		Assert.Equal("Forest_1", Application.loadedLevelName);
		Run("tap Pebble1Click", "wait 1", "tap Pebble2Click", "wait 12");
		// Killed and Total are both 2, the normal monster and the king, and a first win makes
		// WinScore and Highscore the same 35000.
		Assert.Contains("panel Win: Killed=\"2\", Total=\"/2\", WinScore=\"35000\", Highscore=\"35000\"", Shown());
		Assert.True(Logged("[audio] WinSong"));
		// One win writes three lvl_ keys: the score and the medal of this level, and the unlock of
		// Forest_2.
		Assert.Equal(35000, PlayerPrefs.GetInt("lvl_Forest_1_score"));
		Assert.Equal(1, PlayerPrefs.GetInt("lvl_Forest_1_haveMedal"));
		Assert.Equal(1, PlayerPrefs.GetInt("lvl_Forest_2_isUnlocked"));
		Run("tap Next");
		Assert.Equal("Forest_2", Application.loadedLevelName);
	}

	[Fact]
	public void LoseALevel_TheLastPebbleAloneEndsIt_MonstersLaugh_ReplayOrUnlockOffered()
	{
		// Nine seconds after the only launch the round ends in the panel named Loose, and nothing
		// is saved under the level's score key.
		Play("Forest_1", "tap Pebble1Click", "wait 9");
		Assert.Contains("panel Loose: LevelText=\"Forest -1-\"", Shown());
		Assert.True(Logged("[audio] MonsterLaugh"));
		Assert.Equal(BackgroundColorChanger.InGameLooseColor, GameObject.Find("BACKGROUND").renderer.material.color);
		// Next is missing because Forest_2 is still locked;
		// LossScreen_ButtonsFollowTheEditionAndTheNextLevelsLock covers how the edition and that
		// lock change these buttons.
		Assert.NotNull(GameObject.Find("Locked/Unlock"));
		Assert.Null(GameObject.Find("Next"));
		Assert.Null(GameObject.Find("BuyUnlock"));
		Assert.True(Find<LooseMonster>().GetComponentInChildren<MonsterMouth>() != null);
		Assert.Equal(0, PlayerPrefs.GetInt("lvl_Forest_1_score"));
	}

	[Fact]
	public void InGameHud_PopupPauseContinueReplayAndBackToTheMenu()
	{
		GameSave.Instance.SetCurrentLevel("Forest_5");
		Start("Forest_5");
		// At 0.2 seconds the intro pan is still running, so no panel is shown yet.
		Run("wait 0.2");
		Assert.DoesNotContain("panel", Shown());
		Run("wait 1", "touch", "wait 0.5");
		Assert.Contains("panel InGame: Score=\"0\"", Shown());
		Run("key Escape");
		Assert.Contains("panel Pause: LevelText=\"Forest -5-\", Tip=\"", Shown());
		Assert.Equal(0f, Time.timeScale);
		// The pebble is tapped while time is stopped; Pebble1Click is then expected to remain
		// after Continue restores timeScale to 1.
		Run("tap Pebble1Click", "tap Continue", "wait 0.5");
		Assert.Equal(1f, Time.timeScale);
		Assert.NotNull(GameObject.Find("Pebble1Click"));
		Run("key Escape");
		Assert.Contains("panel Pause:", Shown());
		Run("tap Continue", "wait 0.2");
		Run("tap Pebble1Click", "wait 1.5");
		// Within 1.5 seconds the launched pebble scores on Forest_5, so the Score text has moved
		// off 0 before Replay brings it back.
		Assert.NotEqual("0", Text("Score"));
		Run("tap PauseButton", "tap Replay", "wait 0.1");
		Assert.Contains("panel InGame: Score=\"0\"", Shown());
		Assert.NotNull(GameObject.Find("Pebble1Click"));
		// Replay also revives the monsters: none may still be marked killed.
		Assert.DoesNotContain(Object.FindObjectsOfType(typeof(Monster)), m => ((Monster)m).isKilled);
		Run("tap PauseButton", "tap Menu");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void GoldenTicket_PickedUpSavedAndShown_TheWonLevelLeadsToItsFlowerPark()
	{
		GameSave.Instance.SetCurrentLevel("Forest_3");
		Start("Forest_3");
		// The first pebble's way on Forest_3 runs through GoldenTicket1, so one second after the
		// launch the ticket has been picked.
		Run("wait 1.1", "touch", "wait 0.5", "tap Pebble1Click", "wait 1");
		Assert.Contains("panel FlowerFound", Shown());
		Assert.True(TicketVO.IsTicketUnlocked(1));
		Assert.Null(GameObject.Find("GoldenTicket1"));
		// The FlowerFound panel stops time; the waits and touch that follow have to get the round
		// going again before Pebble2 can win it.
		Assert.Equal(0f, Time.timeScale);
		Run("wait 1.6", "touch", "wait 1", "tap Pebble2Click", "wait 12");
		Assert.Contains("panel Win", Shown());
		Assert.False(GameObject.Find("Win/Ticket").GetComponent<UIButton>().IsHidden());
		Run("tap Ticket");
		Assert.True(Logged("[scene] loading funpark_1"));
	}

	[Fact]
	public void Store_FromTheLossScreen_UnpaidGivesAnAlert_ARecordedUnlockOpensTheNextLevel()
	{
		// Without a recorded purchase the Unlock tap ends in the failure alert within 5.1 seconds,
		// and Next stays hidden.
		Play("Forest_1", "tap Pebble1Click", "wait 9", "tap Unlock", "wait 5.1");
		Assert.True(Logged("Alert: Store - The purchase did not go through."));
		Assert.Null(GameObject.Find("Next"));
		// With UNLOCKED_LEVELS at 1 the next Unlock tap succeeds at once: every level opens,
		// Industry_2 among them, and the Unlocked layout with Next appears.
		PlayerPrefs.SetInt("UNLOCKED_LEVELS", 1);
		Run("tap Unlock");
		Assert.True(Logged("Alert: Thank you - All levels are now unlocked."));
		Assert.Equal(1, PlayerPrefs.GetInt("lvl_Industry_2_isUnlocked"));
		Assert.NotNull(GameObject.Find("Unlocked/Next"));
	}

	[Fact]
	public void Share_FromTheWinScreen_PostsTheLevelAndItsScore()
	{
		WinForest1();
		// Each share first logs the text built from the level name and score; the "Twitter post:"
		// line is the one TwitterAndroid.postUpdate prints.
		Run("tap Facebook", "tap Twitter");
		Assert.True(Logged("Post to facebook: Forest -1-, with score: 35000"));
		Assert.True(Logged("Facebook post:"));
		Assert.True(Logged("Post to twitter: Forest -1-, with score: 35000"));
		Assert.True(Logged("Twitter post:"));
	}

	[Fact]
	public void TutorialHints_GoOnceTheyAreFollowed()
	{
		// Play with no commands leaves the first hint in view; each hint goes once the action it
		// names is done.
		Play("Forest_1");
		Assert.Equal("Tap the pebble to start it rolling.", Text("HintTap"));
		Run("tap Pebble1Click", "wait 0.1");
		Assert.Null(GameObject.Find("HintTap"));
		Assert.Equal("Defeat every king to win the level.", Text("HintKing"));
		Run("wait 0.9", "tap Pebble2Click", "wait 1.5");
		Assert.Null(GameObject.Find("HintKing"));

		// Forest_3's ticket leads through FlowerFound/FlowerPark into funpark_1, where the swipe
		// hint and then the speed-flower hint follow in turn.
		Play("Forest_3");
		Assert.NotNull(GameObject.Find("HintTicket"));
		Run("tap Pebble1Click", "wait 1");
		Assert.Null(GameObject.Find("HintTicket"));
		Run("tap FlowerFound/FlowerPark", "wait 1.5", "touch", "wait 0.5");
		Assert.NotNull(GameObject.Find("HintSwipe"));
		Run("swipe -300");
		Assert.Null(GameObject.Find("HintSwipe"));
		Assert.NotNull(GameObject.Find("HintSpeedFlower"));
		Run("tap SpeedFlower/ClickButton(Clone)");
		Assert.Null(GameObject.Find("HintSpeedFlower"));

		GameSave.Instance.SetCurrentLevel("Forest_9");
		Start("Forest_9");
		// Forest_9 brings the cluster tutorial: at this point the finger sprite is hidden, and a
		// tap on its button removes TutorialCluster.
		Run("wait 1.1", "touch", "wait 0.5", "tap Pebble1Click", "wait 1.5", "tap Pebble2ClusterClick", "wait 0.9");
		Assert.True(GameObject.Find("Finger").GetComponent<PackedSprite>().IsHidden());
		Run("tap ClickButton(Clone)");
		Assert.Null(GameObject.Find("TutorialCluster"));
	}

	[Fact]
	public void Overlays_HudSceneJoinsTheLevel_LoadingImagesFadeAway_EditingMarksGo()
	{
		GameSave.Instance.SetCurrentLevel("Forest_3");
		Start("Forest_3");
		// The checks run straight after Start: editing aids are already gone, and the ticket's
		// nodes have no colliders.
		Assert.Null(GameObject.Find("EditorGuide"));
		Assert.Null(GameObject.Find("GoldenTicket1/Node1").GetComponent<Collider>());
		Camera hud = GameObject.Find("Camera Hud").GetComponent<Camera>();
		// Camera.main picks a camera tagged MainCamera, so the HUD camera stays untagged and
		// Camera Main renders the level's sprites.
		Assert.Equal("Untagged", hud.tag);
		Assert.Equal("Camera Main", Camera.main.name);
		Assert.Same(Camera.main, GameObject.Find("Pebble1").GetComponent<SpriteBase>().RenderCamera);
		// After the HUD scene joins there is still one UIManager; its second UI camera is the HUD
		// camera, with the HUD layer in its mask.
		Assert.Single(Object.FindObjectsOfType(typeof(UIManager)));
		Assert.Same(hud, UIManager.instance.uiCameras[1].camera);
		Assert.NotEqual(0, UIManager.instance.uiCameras[1].mask & (1 << LayerType.HUD));
		// At 1.1 seconds the loading image is fully transparent; by 2.2 seconds the whole overlay
		// object is destroyed.
		Run("wait 1.1");
		Assert.Equal(0f, GameObject.Find("LoadingOverlay/img").renderer.material.color.a, 2);
		Run("wait 1.1");
		Assert.Null(GameObject.Find("LoadingOverlay"));
	}
}
