using UnityEngine;

/// <summary>
/// Pebble state while it rolls under physics. It hits the monster parts it meets, fires the
/// pebble's Attacker (if it carries one) at the top of its flight, and once it has been still or
/// out of view for inactiveTime, onPebbleInactive fires and the pebble completes.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class PebbleRollingState : MonoBehaviour, IState
{
	public PebbleDelegate onStart;
	public PebbleDelegate onPebbleInactive;
	
	public AudioClip startSound;
	
	/// <summary>
	/// Slower than this counts as still.
	/// </summary>
	public float stopSpeed = 0.5f;
	public float inactiveTime = 1f;
	
	private float _inactiveTimer;
	private bool _rising;
	private bool _hasFired;
	
	#region IState
	public void OnEnter()
	{
		_inactiveTimer = 0f;
		_rising = false;
		_hasFired = false;
		
		rigidbody.isKinematic = false;
		rigidbody.WakeUp();
		
		if (startSound != null)
		{
			SoundEffectPlayer.Instance.PlayWithCooldown(0.1f, startSound, SoundEffectChannels.StartRolling);
		}
		// The rolling sound; MessageService mutes it through this AudioSource.
		audio.Play();
	}
	
	public void OnResume() { }
	
	/// <summary>
	/// Scaled time, so a paused game stops the count.
	/// </summary>
	public void OnUpdate()
	{
		FireAttacker();
		
		if (rigidbody.velocity.magnitude < stopSpeed || !renderer.isVisible)
		{
			_inactiveTimer += Time.deltaTime;
		}
		else
		{
			_inactiveTimer = 0f;
		}
		
		if (_inactiveTimer >= inactiveTime)
		{
			Pebble pebble = GetComponent<Pebble>();
			if (onPebbleInactive != null)
			{
				onPebbleInactive(pebble);
			}
			pebble.SetComplete();
		}
	}
	
	public void OnFixedUpdate() { }
	
	public void OnSuspend() { }
	
	public void OnExit()
	{
		audio.Stop();
	}
	#endregion
	
	/// <summary>
	/// Once per roll, when the pebble turns from rising to falling. Its own projectiles pass
	/// through it.
	/// </summary>
	private void FireAttacker()
	{
		if (_hasFired)
		{
			return;
		}
		
		if (rigidbody.velocity.y > 0f)
		{
			_rising = true;
			return;
		}
		
		Attacker attacker = GetComponent<Attacker>();
		if (!_rising || attacker == null)
		{
			return;
		}
		
		_hasFired = true;
		foreach (Projectile projectile in attacker.Fire(transform.position))
		{
			Physics.IgnoreCollision(projectile.collider, collider, true);
		}
	}
	
	void OnCollisionEnter(Collision collision)
	{
		HitObject(collision.gameObject);
	}
	
	void OnTriggerEnter(Collider other)
	{
		HitObject(other.gameObject);
	}
	
	/// <summary>
	/// Only a rolling pebble hits: a body takes the pebble's damage, an attachment is knocked off,
	/// a bouncer bounces it. The pebble itself is chain 0.
	/// </summary>
	private void HitObject(GameObject other)
	{
		Pebble pebble = GetComponent<Pebble>();
		if (!pebble.IsAttacking)
		{
			return;
		}
		
		if (other.layer == (int)LayerDefinition.Playable)
		{
			Body body = other.GetComponent<Body>();
			if (body != null)
			{
				body.ProjectileHit(pebble.damage, transform.position, 0);
			}
			
			Attachment attachment = other.GetComponent<Attachment>();
			if (attachment != null)
			{
				attachment.Hit(transform.position, 0);
			}
		}
		else if (other.layer == (int)LayerDefinition.Boing)
		{
			BoingComponent boing = other.GetComponent<BoingComponent>();
			if (boing != null)
			{
				boing.OnCollided(rigidbody);
			}
		}
	}
}
