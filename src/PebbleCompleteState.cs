using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Pebble state at its end. The pebble stops where it is and onRemove fires. A completion marked
/// failed (a pebble that never rolled, as WinState scores them) vanishes in a puff of dust instead.
/// </summary>
public class PebbleCompleteState : MonoBehaviour, IState
{
	public PebbleDelegate onRemove;
	
	private bool _failed;
	private List<Renderer> _hiddenRenderers = new List<Renderer>();
	
	public void SetStateFailed()
	{
		_failed = true;
	}
	
	#region IState
	public void OnEnter()
	{
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
		rigidbody.isKinematic = true;
		
		if (_failed)
		{
			Vanish();
		}
		
		if (onRemove != null)
		{
			onRemove(GetComponent<Pebble>());
		}
	}
	
	public void OnResume() { }
	
	public void OnUpdate() { }
	
	public void OnFixedUpdate() { }
	
	public void OnSuspend() { }
	
	public void OnExit() { }
	#endregion
	
	/// <summary>
	/// Not failed, and shown again if it vanished.
	/// </summary>
	public void Restart()
	{
		_failed = false;
		
		foreach (Renderer r in _hiddenRenderers)
		{
			if (r != null)
			{
				r.enabled = true;
			}
		}
		_hiddenRenderers.Clear();
		collider.enabled = true;
	}
	
	private void Vanish()
	{
		PebbleExplosion explosion = PrefabManager.Instance.ParticleDustPool.Aquire<PebbleExplosion>(transform.position, Quaternion.identity);
		explosion.RunExplosion();
		
		foreach (Renderer r in GetComponentsInChildren<Renderer>())
		{
			if (r.enabled)
			{
				r.enabled = false;
				_hiddenRenderers.Add(r);
			}
		}
		collider.enabled = false;
	}
}
