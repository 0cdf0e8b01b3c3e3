/*
 * Lifecycle hooks a state receives when entered, resumed, updated, suspended or exited.
 */
using UnityEngine;

public interface IState
{
	void OnEnter();
	void OnResume();
	void OnUpdate();
	void OnFixedUpdate();
	void OnSuspend();
	void OnExit();
}
