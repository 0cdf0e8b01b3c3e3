using UnityEngine;
using System.Collections;

/// <summary>
/// Pebble state while it is first in line: a click button (PrefabManager.ClickButton, tagged
/// "AttackClick") sits on it, and a tap starts the pebble unless the game is paused or attack is
/// disabled.
/// </summary>
public class PebbleWaitingToAttackState : MonoBehaviour, IState
{
	public bool attackEnabled = true;
	
	private GameObject _clickButton;
	private bool _clickRemoved;
	
	#region IState
	public void OnEnter()
	{
		if (!_clickRemoved)
		{
			StartCoroutine("AddClick");
		}
	}
	
	public void OnResume() { }
	
	public void OnUpdate() { }
	
	public void OnFixedUpdate() { }
	
	public void OnSuspend() { }
	
	public void OnExit()
	{
		StopCoroutine("AddClick");
		DestroyClick();
	}
	#endregion
	
	/// <summary>
	/// Takes the click away; no new one is added until Restart.
	/// </summary>
	public void RemoveClick()
	{
		_clickRemoved = true;
		StopCoroutine("AddClick");
		DestroyClick();
	}
	
	public void Restart()
	{
		_clickRemoved = false;
	}
	
	/// <summary>
	/// Waits for PrefabManager, which a scene object sets.
	/// </summary>
	private IEnumerator AddClick()
	{
		while (PrefabManager.Instance == null)
		{
			yield return null;
		}
		
		if (_clickButton != null)
		{
			yield break;
		}
		
		_clickButton = Instantiate(PrefabManager.Instance.ClickButton, Vector3.zero, Quaternion.identity) as GameObject;
		_clickButton.name = name + "Click";
		_clickButton.transform.parent = transform;
		_clickButton.transform.localPosition = new Vector3(0f, 0f, -10f);
		UIButton button = _clickButton.GetComponent<UIButton>();
		// EZ GUI calls OnButtonPressed by name.
		button.methodToInvoke = "OnButtonPressed";
		button.scriptWithMethodToInvoke = this;
		button.SetSize(10f, 10f);
	}
	
	private void DestroyClick()
	{
		if (_clickButton != null)
		{
			// Unparented first, so it is no part of the pebble for the rest of this frame.
			_clickButton.transform.parent = null;
			Destroy(_clickButton);
			_clickButton = null;
		}
	}
	
	void OnButtonPressed()
	{
		if (PersistantGameData.Instance.IsValueSet(PersistantGameData.INGAME_PAUSE, "1") || !attackEnabled)
		{
			return;
		}
		
		GetComponent<Pebble>().Attack();
	}
}
