using UnityEngine;
using System.Collections;

/// <summary>
/// One of the player's pebbles. It waits as a child of its SpawnPoint, is tappable while first in
/// line (PebbleWaitingToAttackState), rolls once tapped (PebbleRollingState) and ends in
/// PebbleCompleteState. The three states are components on the same object.
/// </summary>
[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(PebbleWaitingToAttackState))]
[RequireComponent(typeof(PebbleRollingState))]
[RequireComponent(typeof(PebbleCompleteState))]
public class Pebble : MonoBehaviour
{
	/// <summary>
	/// Place in its spawn point's line; SpawnPoint renumbers it. Restart restores sortIndexOffline.
	/// </summary>
	public int sortIndex;
	public int sortIndexOffline;
	
	/// <summary>
	/// Taken off the strength of a monster's body it hits.
	/// </summary>
	public float damage = 1f;
	
	/// <summary>
	/// Seconds a move up to the next spawn spot takes.
	/// </summary>
	public float moveUpTime = 0.4f;
	
	private IState _state;
	private PebbleDelegate _onStarted;
	
	private bool _moveFirst;
	private Vector3 _movePoint;
	private float _moveDelay;
	
	public PebbleRollingState rollingState
	{
		get { return GetComponent<PebbleRollingState>(); }
	}
	
	public PebbleCompleteState completeState
	{
		get { return GetComponent<PebbleCompleteState>(); }
	}
	
	private PebbleWaitingToAttackState waitingState
	{
		get { return GetComponent<PebbleWaitingToAttackState>(); }
	}
	
	/// <summary>
	/// Until it is complete.
	/// </summary>
	public bool IsAlive
	{
		get { return _state != (IState)completeState; }
	}
	
	/// <summary>
	/// While it rolls.
	/// </summary>
	public bool IsAttacking
	{
		get { return _state == (IState)rollingState; }
	}
	
	/// <summary>
	/// A waiting pebble stays where it is put.
	/// </summary>
	void Start()
	{
		rigidbody.isKinematic = true;
	}
	
	void Update()
	{
		if (_state != null)
		{
			_state.OnUpdate();
		}
	}
	
	/// <summary>
	/// callback runs when a tap starts the pebble, before rollingState.onStart.
	/// </summary>
	public void InitializeCallbacks(PebbleDelegate callback)
	{
		_onStarted += callback;
	}
	
	/// <summary>
	/// Makes the pebble tappable.
	/// </summary>
	public void SetWaitForAttack()
	{
		if (_state != (IState)waitingState)
		{
			SetState(waitingState);
		}
	}
	
	/// <summary>
	/// Started by a tap on the waiting pebble: it rolls, the InitializeCallbacks delegates launch it
	/// and rollingState.onStart fires.
	/// </summary>
	public void Attack()
	{
		SetState(rollingState);
		
		if (_onStarted != null)
		{
			_onStarted(this);
		}
		
		if (rollingState.onStart != null)
		{
			rollingState.onStart(this);
		}
	}
	
	/// <summary>
	/// After delay the pebble moves to point (its depth kept); the first one then becomes tappable.
	/// </summary>
	public void SetMoveUpALevel(bool first, Vector3 point, float delay)
	{
		_moveFirst = first;
		_movePoint = point;
		_moveDelay = delay;
		
		StopCoroutine("MoveUpALevel");
		StartCoroutine("MoveUpALevel");
	}
	
	private IEnumerator MoveUpALevel()
	{
		bool first = _moveFirst;
		Vector3 point = _movePoint;
		
		yield return new WaitForSeconds(_moveDelay);
		
		Vector3 start = transform.position;
		Vector3 target = new Vector3(point.x, point.y, start.z);
		float time = 0f;
		while (time < moveUpTime)
		{
			time += Time.deltaTime;
			transform.position = Vector3.Lerp(start, target, time / moveUpTime);
			yield return null;
		}
		transform.position = target;
		
		if (first)
		{
			SetWaitForAttack();
		}
	}
	
	/// <summary>
	/// No more taps on this pebble until Restart.
	/// </summary>
	public void RemovePebbleClick()
	{
		waitingState.RemoveClick();
	}
	
	/// <summary>
	/// Celebrates the won level and unlocks its kind of pebble on the win screen.
	/// </summary>
	public void SetWinLevel()
	{
		PackedSprite sprite = GetComponent<PackedSprite>();
		if (sprite != null)
		{
			sprite.DoAnim("Win");
		}
		
		WinScreenPebble.EnableWinPebble(name);
	}
	
	/// <summary>
	/// Ends the pebble; completeState.onRemove fires. A pebble already complete stays as it is.
	/// </summary>
	public void SetComplete()
	{
		if (!IsAlive)
		{
			return;
		}
		
		StopCoroutine("MoveUpALevel");
		SetState(completeState);
	}
	
	/// <summary>
	/// Back to how it started: waiting, still and shown, with its click and projectiles reset.
	/// SpawnPoint puts it back in line.
	/// </summary>
	public void Restart()
	{
		StopCoroutine("MoveUpALevel");
		SetState(null);
		
		waitingState.Restart();
		completeState.Restart();
		
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
		rigidbody.isKinematic = true;
		
		Attacker attacker = GetComponent<Attacker>();
		if (attacker != null)
		{
			attacker.Restart();
		}
	}
	
	private void SetState(IState state)
	{
		if (_state != null)
		{
			_state.OnExit();
		}
		
		_state = state;
		
		if (_state != null)
		{
			_state.OnEnter();
		}
	}
}
