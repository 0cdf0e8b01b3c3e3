/*
 * Shows the loss screen on entering: a coroutine asks the scene's UIPanelManager to bring in the
 * "Loose" panel, then shows it; the other callbacks do nothing.
 */
using UnityEngine;
using System.Collections;

public class LossState : MonoBehaviour, IState {
	private LooseScreen looseScreen;

	#region IState
	public void OnEnter() {
		StartCoroutine(DisplayLooseScreen());
	}


	private IEnumerator DisplayLooseScreen() {
		UIPanelManager panelManager = FindObjectOfType(typeof(UIPanelManager)) as UIPanelManager;
		if (panelManager != null) {
			panelManager.BringIn("Loose");
			// Polls once per frame until the panel exists.
			while (!GetComponentInChildren<LooseScreen>()) {
				yield return new WaitForEndOfFrame();
			}
			LooseScreen loose = FindObjectOfType(typeof(LooseScreen)) as LooseScreen;
			loose.ShowScreen();
		}
	}
	
	public void OnResume() { 
		
	}
	
	public void OnUpdate() { 
		
	}
	
	public void OnFixedUpdate() { }
	
	public void OnSuspend() { }
	
	public void OnExit() { }
	#endregion
}
