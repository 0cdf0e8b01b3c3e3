/*
 * Handles winning a flower park level. On entering it plays a celebration sound and puts every
 * level pebble into its win state. It then stores the new score and flower counts in this level's
 * ticket, reports the ticket total and an analytics event, and hands the current and earlier
 * stored score to the HUD.
 */
using UnityEngine;
using System;

/// <summary>
/// Flowerpark win state. Does things different from old win state.
/// </summary>
public class WinFlowerPark : MonoBehaviour, IState {
	HUD hud;
	void Awake () {
	}

	#region IState
	public void OnEnter() {
		hud = FindObjectOfType(typeof(HUD)) as HUD;
		SoundEffectPlayer.Instance.PlayWithCooldown(0.1f, PrefabManager.Instance.pebbleSounds.happy.GetRandom(), SoundEffectChannels.PebbleCelebrate);
		Level level = FindObjectOfType(typeof(Level)) as Level;
		foreach (var pebble in level.pebbles) {
			pebble.SetWinLevel();
		}
		
		int old = 0;
		string[] textSplit = Application.loadedLevelName.Split('_');
		
		if (textSplit[1] != null) {
			// The level index is the second underscore-separated part of the loaded scene name;
			// for example "Park_3" gives 3, while a non-numeric part makes int.Parse throw.
			int levelIndex = int.Parse(textSplit[1]);
			// Read before UpdateScore, so old holds the score stored before this win.
			old = TicketVO.Score(levelIndex);
			FlowerManager flowers = FindObjectOfType(typeof(FlowerManager)) as FlowerManager;
			
			// update score
			TicketVO.UpdateScore(levelIndex, ScoreManager.Instance.Score, flowers.numPickedUp, flowers.numSpecialPickedUp);
			
			GameAPI.Instance.SaveWorldScore(WorldName.Funpark.ToString(), TicketVO.ScoreTotal());
			
			string path = Application.platform + "/" + Localization.CurrentLanguage + "/Play/" + Application.loadedLevelName;
			string category = "ingame";
			string action = "win";
			string label = Application.loadedLevelName;
			int value = ScoreManager.Instance.Score;
			if (Google.analytics) {
				Google.analytics.logEvent(path,category,action,label,value);
			}
		}
		hud.FlowerparkWin(ScoreManager.Instance.Score, old);
	}
	
	private void ShowHUD() { }
	
	public void OnResume() { }
	
	public void OnUpdate() { }
	
	public void OnFixedUpdate() { }
	
	public void OnSuspend() { }
	
	public void OnExit() { }
	#endregion
}
