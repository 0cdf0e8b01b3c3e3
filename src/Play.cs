/*
 * Runs the active round as a game state. Awake caches the GameComponent and the scene's Level.
 * Start asks the level for a round controller that calls back OnRoundDone, and every OnUpdate is
 * forwarded to that controller. Entering or resuming activates all spawn points and turns in-game
 * sound back on.
 */
using UnityEngine;

public class Play : MonoBehaviour, IState {

	private IGame _game;
	private IRoundController roundController;
	private Level level;

	private void Awake() {
		_game = GetComponent<GameComponent>();
		level = FindObjectOfType(typeof(Level)) as Level;
	}


	void Start() {
		// OnUpdate and Restart rely on this field, which stays null until Start runs.
		roundController = level.GetRoundController(OnRoundDone);
	}


	public void OnEnter() {
		SetupState();
	}

	public void OnResume() {
		SetupState();
	}

	private void SetupState() {
		SpawnPoint[] spawnPoints = FindObjectsOfType(typeof(SpawnPoint)) as SpawnPoint[];
		foreach (var item in spawnPoints) {
			item.Activate();
		}
		MessageService.SetInGameSoundEnabled (true);
	}

	public void Restart() {
		roundController.Restart();
	}
	private void OnRoundDone(bool done) {
		// Win is tested before loss, so a round meeting both conditions goes to WinState; when
		// neither holds, the state is left unchanged.
		if (level.winCondition.CheckWin()) {
			if (Google.analytics) {
				Google.analytics.logPageView(
					Application.platform + "/" + Localization.CurrentLanguage + "/Play/" + Application.loadedLevelName + "/Win"
				);
			}
			_game.stateMachine.SetState(roundController.WinState);
		}
		else if( level.winCondition.CheckLoss() ){
			if(Google.analytics){
				if(level.type == LevelType.FunPark){
					Google.analytics.logPageView(
						Application.platform + "/" + Localization.CurrentLanguage + "/Play/" + Application.loadedLevelName + "/Win"
					);
				}
				else {
					Google.analytics.logPageView(
						Application.platform + "/" + Localization.CurrentLanguage + "/Play/" + Application.loadedLevelName + "/Loose"
					);
				}
			}
			_game.stateMachine.SetState(roundController.LossState);
		}
	}

	#region IState
	public void OnUpdate() {
		roundController.Update();
	}
	
	public void OnFixedUpdate() { }
	
	public void OnSuspend() { }
	
	public void OnExit() { }
	#endregion
}
