/*
 * Runs an opening camera tour as a game state. On enter or resume it hides the "InGame" UI panel,
 * disables the CameraMover and copies the mover's snapping points into a path at the camera's
 * current depth. Each OnUpdate then either smooths the camera toward the next point or rests
 * briefly. After the last point, Complete shows the panel again, sets IsComplete and switches the
 * state machine to Play, and from then on OnUpdate returns at once.
 */
using UnityEngine;

public class CameraPanorama : MonoBehaviour, IState {
	private IGame _game;
	private IState _playState;
	private CameraMover cameraMover;

	private bool _isReady;
	private GameObject ingameMenu;

	private float currentTime;
	public float pointDeltaTime = 0.5f;
	public float restDeltaTime = 0.1f;
	private Vector3 currentTarget = Vector3.zero;
	private Vector3 velocity = Vector3.zero;

	private InternalState internalState = InternalState.None;
	private enum InternalState
	{
		None,Moving,Resting
	}

	private Transform cameraTransform;
	private Vector3[] path;
	private int currentPathId = 0;

	private void Awake() {
		_game = GetComponent<GameComponent>();
		_playState = GetComponent<Play>();
		cameraMover = Camera.mainCamera.GetComponent<CameraMover>();
	}
	#region IState
	public void OnEnter() {
		SetupState();
	}

	public void OnResume() {
		SetupState();
	}
	#endregion

	private void SetupState() {
		// Hides the ingame button
		UIPanel[] panels = GetComponentsInChildren<UIPanel>();
		foreach (UIPanel element in panels) {
			if (element.gameObject.name == "InGame") {
				ingameMenu = element.gameObject;
				ingameMenu.SetActiveRecursively(false);
				break;
			}
		}

		// get snapping points
		cameraMover.enabled = false;
		cameraTransform = cameraMover.transform;
		path = new Vector3[cameraMover.snappings.Count];
		for (int i = 0; i < cameraMover.snappings.Count; i++) {
			Vector2 v = cameraMover.snappings[i];
			path[i] = new Vector3(v.x,v.y,cameraTransform.position.z);
		}

		// Starting the rest timer at -2 delays the first move: with restDeltaTime 0.1 the camera
		// waits about 2.1 seconds of smoothed frame time.
		currentTime = -2f;
		internalState = InternalState.Resting;
	}

	private void SetNextTarget(){
		if(path.Length > currentPathId ){
			// Post-increment leaves currentPathId one past the point taken, so after the last
			// point it equals path.Length and the next rest calls Complete; an empty path
			// completes on the first rest.
			currentTarget = path[currentPathId++];
			internalState = InternalState.Moving;
		}
		else {
			Complete();
		}
	}
	private void SetLastTarget() {
		currentPathId = path.Length-1;
		currentTarget = path[currentPathId];
		internalState = InternalState.Moving;
	}

	private bool IsLastTarget() {
		return currentPathId == path.Length-1;
	}

	public bool IsComplete {
		get {
			return _isReady;
		}
	}

	private void Complete() {
		_isReady = true;
		if (ingameMenu != null) {
			ingameMenu.SetActiveRecursively(true);
		}
		_game.stateMachine.SetState(_playState);
	}

	public void OnUpdate() {
		if (_isReady) { return; }

		if(!Settings.PanoramaActive || Input.touchCount > 0){
			// The jump to the last point happens once: afterwards currentPathId sits at the last
			// index, and this check stops it being reset every frame while a touch is held.
			if(!IsLastTarget()){
				SetLastTarget();
				return;
			}
		}

		if(internalState == InternalState.Moving){
			cameraTransform.position = Vector3.SmoothDamp(cameraTransform.position, currentTarget, ref velocity, pointDeltaTime);
			if(Vector3.Distance(cameraTransform.position, currentTarget) < 0.1f){
				currentTime = 0;
				internalState = InternalState.Resting;
			}
		}
		else if(internalState == InternalState.Resting) {
			currentTime += Time.smoothDeltaTime;
			if(currentTime >= restDeltaTime){
				currentTime = 0;
				SetNextTarget();
			}
		}
	}

	#region IState
	public void OnFixedUpdate() { }

	public void OnSuspend() { }

	public void OnExit() { }
	#endregion
}
