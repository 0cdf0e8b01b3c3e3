/*
 * Ends a won level. On entering it scores each pebble still held by a spawn point one by one, adds
 * pebble and medal bonuses to the level state and saves it. It then starts a delayed HUD win
 * screen and unlocks the next level or, after a world's last level, the next world and its first
 * level.
 */
using UnityEngine;
using System.Collections;

public class WinState : MonoBehaviour, IState {
	public AudioClip scoreSound;
	private LevelVO nextLevel;
	private MonsterHandler monsterHandler;

	#region IState
	public void OnEnter() {
		if (GameSave.Instance.SelectedLevel == null)
		{
			Debug.LogError("No SelectedLevel in GameSave");
			return;
		}
		HUD hud = FindObjectOfType(typeof(HUD)) as HUD;
		hud.ingamePauseButton(true);

		monsterHandler = FindObjectOfType(typeof(MonsterHandler)) as MonsterHandler;
		int pebblesLeft = 0;
		int maxPebblesPerSpawn = 0;
		foreach (var spawnPoint in FindObjectsOfType(typeof(SpawnPoint)) as SpawnPoint[]) {
			maxPebblesPerSpawn = Mathf.Max(maxPebblesPerSpawn, spawnPoint.spawns.Length);
			float beforeScoreDelay = 0f;
			foreach (var pebble in spawnPoint.GetOrderedList()) {
				pebble.RemovePebbleClick();
				pebble.SetWinLevel();
				StartCoroutine(DelayedScore(beforeScoreDelay, pebble));
				// Delays restart at 0 for each spawn point, so spawn points score in parallel
				// while pebbles within one are 0.7 seconds apart.
				beforeScoreDelay += 0.7f;
				pebblesLeft++;
			}
		}
		SoundEffectPlayer.Instance.PlayWithCooldown(0.1f, 
			PrefabManager.Instance.pebbleSounds.happy.GetRandom(),
			SoundEffectChannels.PebbleCelebrate);
		SoundEffectPlayer.Instance.SetChannelEnabled(SoundEffectChannels.MonsterLaugh,false);
		SoundEffectPlayer.Instance.SetChannelEnabled(SoundEffectChannels.MonsterTalk,false);
		// The saved score counts leftover pebbles up front: 12000 points with 2 pebbles left gives
		// 12000 + 2 × 5000 = 22000, apart from what DelayedScore later adds to ScoreManager.
		monsterHandler.levelState.Score = ScoreManager.Instance.Score + pebblesLeft * (int)ScoreManager.PointType.PebbleLeft;
		// Taken before SaveLevel runs, so the HUD receives the earlier stored score.
		int old = GameSave.Instance.SelectedLevel.Score;
		bool allKilled = monsterHandler.levelState.TotalNumberOfMonstersKilled >= GameSave.Instance.SelectedLevel.NumberOfEnemies;
		if (allKilled) {
			monsterHandler.levelState.Score += (int)ScoreManager.PointType.MedalOfHonor;
		}
		if (GameSave.Instance.SelectedWorld != null) {
			GameSave.Instance.SaveLevel(monsterHandler.levelState);
		}
		// A largest spawn point of 3 pebbles waits 3 × 1.2 + 1.2 = 4.8 seconds; with no spawn
		// entries the delay is 0.
		float hudDelay = maxPebblesPerSpawn == 0 ? 0 : maxPebblesPerSpawn * 1.2f + 1.2f; // delay + group delay
		StartCoroutine(DelayedHUD(hudDelay, old, allKilled));

		// Unlock next level
		if (GameSave.Instance.SelectedWorld != null) {
			nextLevel = GameSave.Instance.SelectedWorld.GetNextLevel(GameSave.Instance.SelectedLevel);
			if (nextLevel != null) {
				nextLevel.Unlock();
			}
			else {
				WorldVO nextWorld = GameSave.Instance.GetNextWorld(GameSave.Instance.SelectedWorld);

				if(nextWorld != null) {
					nextWorld.Unlock();
					LevelVO level = nextWorld.GetLevel(1);
					if(level!= null){
						level.Unlock();
					}
					// Stores the world-select panel name under MenuController.InitialPanelKey in
					// PersistantGameData, whose object survives scene loads.
					PersistantGameData.Instance.SetValue(MenuController.InitialPanelKey, MenuController.SelectWorldPanelName);
				}
			}
		}
	}
	
	private IEnumerator DelayedScore(float delay, Pebble pebble) {
		yield return new WaitForSeconds(delay);

		if(scoreSound != null){
			AudioSource.PlayClipAtPoint(scoreSound, Vector3.zero);
		}
		// Chain 0 gives multiplier 1, so each pebble adds 5000, and a timeAdjust of 0.7 shortens
		// its popup.
		ScoreManager.Instance.AddScore(pebble.transform.position, ScoreManager.PointType.PebbleLeft, 0, .7f);
		pebble.completeState.SetStateFailed();
		pebble.SetComplete();
	}
	
	private IEnumerator DelayedHUD(float delay, int oldScore, bool allKilled) {
		yield return new WaitForSeconds(delay);
		HUD hud = FindObjectOfType(typeof(HUD)) as HUD;
		hud.Win(monsterHandler.levelState, oldScore);
	}

	public void OnResume() {  }
	
	public void OnUpdate() { }
	
	public void OnFixedUpdate() { }
	
	public void OnSuspend() { }
	
	public void OnExit() { }
	#endregion
}
