// Rules and error paths the in-game jobs rest on: the intro pan, world sizes, kills and chains,
// win, loss and medal conditions, the pebbles-left bonus, unlocking, tickets and replay.
using System.Linq;
using UnityEngine;
using Xunit;

public class GameRulesTests : LevelTest
{
	// A hit on a monster's body as a projectile of the chain gives it.
	static void Hit(string monster, int chain)
	{
		// The hit goes straight to the monster's Body at its own position, so kills happen without
		// any pebble rolling; 5 is passed as the first argument and the chain as given.
		GameObject body = GameObject.Find(monster + "/Body");
		body.GetComponent<Body>().ProjectileHit(5f, body.transform.position, chain);
	}

	[Fact]
	public void IntroPan_LooksAtTheMonstersWithTheHudHidden_ThenHandsOverToPlay()
	{
		GameSave.Instance.SetCurrentLevel("Forest_1");
		Start("Forest_1");
		// The camera's play position: after 3 seconds the pan has it more than 2 units to the
		// left, and after 6 seconds it is back to within one decimal place.
		float rest = Camera.main.transform.position.x;
		Run("wait 3");
		Assert.True(Camera.main.transform.position.x < rest - 2f);
		Assert.DoesNotContain("panel", Device.Show());
		Assert.Null(GameObject.Find("Pebble1Click"));
		Run("wait 3");
		Assert.Equal(rest, Camera.main.transform.position.x, 1);
		Assert.Contains("panel InGame", Device.Show());
		Assert.NotNull(GameObject.Find("Pebble1Click"));
	}

	[Fact]
	public void WorldSize_ComesFromTheLevelsBounds()
	{
		Play("Forest_5");
		Assert.Equal(CameraBounds.WorldSize.Medium, CameraBounds.CurrentWorldSize);
	}

	[Theory]
	[InlineData(2, 15000)]
	[InlineData(7, 20000)]
	public void Kill_ScoresTheMonsterTimesTheChainMultiplier_AndCountsOnce(int chain, int score)
	{
		Play("Forest_2");
		// The second hit lands on a monster already killed: it adds no score, and the kill count
		// stays 1, so 15000 for chain 2 and 20000 for chain 7 each come from a single kill.
		Hit("Normal1", chain);
		Hit("Normal1", chain);
		Assert.Equal(score, ScoreManager.Instance.Score);
		Assert.Equal(1, Find<MonsterHandler>().levelState.TotalNumberOfMonstersKilled);
	}

	[Theory]
	[InlineData("Prince1", false, 0, false)]
	[InlineData("King1,Prince1", true, 35000, false)]
	[InlineData("King1,Prince1,Normal1", true, 60000, true)]
	public void Win_NeedsEveryPrinceAndKing_TheMedalEveryMonster_EachPebbleLeftAddsABonus(string killed, bool won, int saved, bool medal)
	{
		Play("Forest_2");
		// Prince1 alone wins nothing and saves 0; King1 and Prince1 win and save 35000; adding
		// Normal1 saves 60000 and earns the medal. In no case is a loss logged within 5.5 seconds.
		foreach (string monster in killed.Split(',')) Hit(monster, 0);
		Run("wait 5.5");
		Assert.Equal(won, Logged("Play/Forest_2/Win"));
		Assert.Equal(saved, PlayerPrefs.GetInt("lvl_Forest_2_score"));
		Assert.Equal(medal, PlayerPrefs.GetInt("lvl_Forest_2_haveMedal") == 1);
		Assert.False(Logged("Play/Forest_2/Loose"));
	}

	// A channel switched off within the cooldown of its last sound stays off until switched on.
	[Fact]
	public void SoundChannel_SwitchedOffRightAfterASound_StaysSilent()
	{
		AudioClip clip = Parts.Clip("Rumble");
		// The first play is heard; once the channel is off, a play after the 1-second cooldown is
		// still silent, so one Rumble is logged. Switched back on, the channel plays again at
		// once.
		SoundEffectPlayer.Instance.PlayWithCooldown(1f, clip, SoundEffectChannels.Rolling);
		SoundEffectPlayer.Instance.SetChannelEnabled(SoundEffectChannels.Rolling, false);
		Run("wait 1.5");
		SoundEffectPlayer.Instance.PlayWithCooldown(1f, clip, SoundEffectChannels.Rolling);
		Assert.Single(EngineHost.Log, l => l == "[audio] Rumble");
		SoundEffectPlayer.Instance.SetChannelEnabled(SoundEffectChannels.Rolling, true);
		SoundEffectPlayer.Instance.PlayWithCooldown(1f, clip, SoundEffectChannels.Rolling);
		Assert.Equal(2, EngineHost.Log.FindAll(l => l == "[audio] Rumble").Count);
	}

	[Fact]
	public void PebblesLeft_ScoreOneByOne_VanishAndShowOnTheWinScreen()
	{
		// Forest_2 is won with two pebbles launched, so Pebble3 is left: it scores, is hidden and
		// unlocks the normal win-screen pebble, and the saved score stands 20000 above the live
		// one.
		Play("Forest_2", "tap Pebble1Click", "wait 1", "tap Pebble2Click", "wait 12");
		Assert.Equal(1, PlayerPrefs.GetInt("WinScreenPebbleUnlocked_Normal"));
		Assert.False(GameObject.Find("Pebble3").renderer.enabled);
		Assert.Contains("panel Win", Device.Show());
		Assert.NotNull(GameObject.Find("WinPebbleNormal"));
		Assert.Null(GameObject.Find("WinPebbleBig"));
		Assert.Equal(PlayerPrefs.GetInt("lvl_Forest_2_score"), ScoreManager.Instance.Score + 20000);
	}

	[Theory]
	[InlineData("Forest_1", "King1", "lvl_Forest_2_isUnlocked", "Forest_2")]
	[InlineData("Forest_11", "King1,King2,Prince1,Prince2", "world_Cave_isUnlocked", "MainMenu")]
	public void Win_UnlocksTheNextLevel_OrAtTheWorldsEndTheNextWorld(string level, string kings, string unlocked, string next)
	{
		Play(level);
		foreach (string king in kings.Split(',')) Hit(king, 0);
		Run("wait 12");
		Assert.Equal(1, PlayerPrefs.GetInt(unlocked));
		Run("tap Next");
		Assert.Equal(next, Application.loadedLevelName);
		// Forest_11 ends the world: winning it unlocks the Cave world and Cave_1, and Next goes to
		// MainMenu, opened on the World panel.
		if (next == "MainMenu")
		{
			Assert.Equal(1, PlayerPrefs.GetInt("lvl_Cave_1_isUnlocked"));
			Assert.Equal("World", UIPanelManager.instance.CurrentPanel.name);
		}
	}

	[Theory]
	[InlineData(PublishVersion.VERSION.FREE, true, "Unlocked", false)]
	[InlineData(PublishVersion.VERSION.GAME, false, "Locked", true)]
	public void LossScreen_ButtonsFollowTheEditionAndTheNextLevelsLock(PublishVersion.VERSION edition, bool nextOpen, string layout, bool buy)
	{
		// FREE with Forest_2 already unlocked gives the Unlocked layout with Next; GAME with it
		// still locked gives the Locked layout with BuyUnlock.
		PublishVersion.appType = edition;
		if (nextOpen) PlayerPrefs.SetInt("lvl_Forest_2_isUnlocked", 1);
		Play("Forest_1", "tap Pebble1Click", "wait 9");
		Assert.NotNull(GameObject.Find("Loose/" + layout + "/Replay"));
		Assert.Equal(nextOpen, GameObject.Find("Next") != null);
		Assert.Equal(buy, GameObject.Find("BuyUnlock") != null);
	}

	[Fact]
	public void Ticket_AlreadyFound_IsGoneFromTheLevel()
	{
		// A ticket already found is removed when the level loads, so the run shows no FlowerFound
		// panel and gotTicket stays false.
		PlayerPrefs.SetInt("Tickets_1_Unlocked", 1);
		GameSave.Instance.SetCurrentLevel("Forest_3");
		Start("Forest_3");
		Run("wait 1.1", "touch", "wait 0.5", "tap Pebble1Click", "wait 1.5");
		Assert.Null(GameObject.Find("GoldenTicket1"));
		Assert.Contains("panel InGame", Device.Show());
		Assert.False(Find<MonsterHandler>().levelState.gotTicket);
	}

	[Fact]
	public void Replay_RemovesWhatTheRoundInstantiated_AndPutsEverythingBack()
	{
		GameSave.Instance.SetCurrentLevel("Forest_5");
		Start("Forest_5");
		Run("wait 1.1", "touch", "wait 0.5", "tap Pebble1Click", "wait 1", "tap Pebble2SplitterClick", "wait 1");
		Assert.NotEmpty(Object.FindObjectsOfType(typeof(ProjectileTrail)));
		// Replay has to destroy the trails the splitter round created, leave the explosion objects
		// at x 10000, reset the kill count and restore the spawn order Pebble1, Pebble2Splitter,
		// Pebble3.
		Run("tap PauseButton", "tap Replay", "wait 0.1");
		Assert.Empty(Object.FindObjectsOfType(typeof(ProjectileTrail)));
		Assert.All(Object.FindObjectsOfType(typeof(PebbleExplosion)).Cast<PebbleExplosion>(), p => Assert.Equal(10000f, p.transform.position.x));
		Assert.Equal(0, Find<MonsterHandler>().levelState.TotalNumberOfMonstersKilled);
		Assert.Equal(new[] { "Pebble1", "Pebble2Splitter", "Pebble3" }, Find<SpawnPoint>().GetOrderedList().Select(p => p.name));
	}
}
