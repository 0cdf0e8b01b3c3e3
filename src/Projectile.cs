/*
 * Drives one pooled projectile. OnAttack wakes it and gives it a new trail. It plays a sound on
 * launch and once when it starts to fall, and it breaks when it hits scenery or a playable target.
 * Breaking spawns pooled dust and a ground mark, releases the trail and parks the object far away
 * with its collider off and physics kinematic. Subclasses change this behaviour through Setup,
 * OnAttack, DestroyWithEffect and the BreaksOnGround and isSniper flags.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof (Rigidbody))]
public class Projectile : MonoBehaviour {
	
	/// <summary>
	/// Count of sprite frames; when it is above zero, Start shows one random frame, paused.
	/// </summary>
	public int	 NumOfGraphics;
	[HideInInspector]
	public float damage = 1.0f;
	public int	 chain = 0;
	
	
	public bool orientToDirection = false;
	
	/// <summary>
	/// Cleared on each launch so the descend sound plays at most once per flight.
	/// </summary>
	bool descendSoundPlayed = false;
	protected bool BreaksOnGround = true;
	
	/// <summary>
	/// Set from the object name; a sniper damages a Body or Attachment without breaking.
	/// </summary>
	protected bool isSniper = false;
	protected ProjectileTrail trail;
	
	public AudioClip ascendSound;
	public AudioClip descendSound;
	public List<AudioClip> onBreakSounds = new List<AudioClip>();
	
	
	PackedSprite sprite;
	
	protected Transform _transform;
	/// <summary>
	/// True from OnAttack until OnRestart; cluster code reads it to find projectiles in flight.
	/// </summary>
	public bool isUsed = false;
	
	/// <summary>
	/// Seconds the renderer has been continuously invisible.
	/// </summary>
	float offscreenTime;
	public List<GameObject> NoHitObjects;
	
	void Awake()
	{
		Setup();
		isSniper = name.Contains("Sniper");
		rigidbody.Sleep();
		isUsed = false;
	}
	protected virtual void Setup()
	{
		_transform = transform;
	}
	
	protected void CreateTrail()
	{
		GameObject go = Instantiate(PrefabManager.Instance.ProjectileTrail) as GameObject;
		trail = go.GetComponent<ProjectileTrail>();
		trail.transform.parent = _transform;
		// The trail is offset 5 units along z from the projectile.
		trail.transform.position = _transform.position + ( Vector3.forward * 5.0f );
	}
	
	void Start()
	{
		if(NumOfGraphics > 0)
		{
			// The integer range excludes NumOfGraphics, so the frame runs from 0 to NumOfGraphics
			// - 1.
			int frame = Random.Range(0, NumOfGraphics);
			sprite = GetComponent<PackedSprite>();
			sprite.PlayAnim(0, frame);
			sprite.PauseAnim();
		}
	}
	
	public void OnRestart()
	{
		isUsed = false;
		Attachment attachment = GetComponent<Attachment>();
		// A projectile carrying an Attachment stays where it is; only plain ones are parked.
		if (attachment == null)
		{
			_transform.position = Vector3.one * 1000;
			collider.enabled = false;
			if (this.rigidbody != null)
			{
				rigidbody.isKinematic = true;
			}
		}
	}
	
	public virtual void OnAttack()
	{
		if(ascendSound != null)
			SoundEffectPlayer.Instance.PlayWithCooldown(0.1f, ascendSound, SoundEffectChannels.LaunchSound);
		
		isUsed = true;
		renderer.enabled = true;
		collider.enabled = true;
		descendSoundPlayed = false;
		// The offscreen time counts from this launch.
		offscreenTime = 0.0f;
		rigidbody.WakeUp();
		// The previous flight's trail is released before a fresh one is made, so it is not left
		// attached.
		ReturnTrail();
		CreateTrail();
	}
	
	void Update()
	{
		// Set orientation towards velocity
		if(orientToDirection)
		{
			// A zero velocity has no direction, so the last orientation is kept.
			if(rigidbody.velocity.magnitude != 0)
				_transform.up = rigidbody.velocity.normalized;
		}
		
		if(!descendSoundPlayed && descendSound != null)
		{
			if(rigidbody.velocity.y < 0.0f)
			{
				descendSoundPlayed = true;
				SoundEffectPlayer.Instance.PlayWithCooldown(0.1f, descendSound, SoundEffectChannels.DescendSound);
			}
		}
		
		// Check if object is outside screen
		if(renderer.isVisible)
		{
			offscreenTime = 0.0f;
		}else
		{
			offscreenTime += Time.deltaTime;
			// After more than 3 seconds unseen, the trail is released; the projectile itself stays
			// active.
			if(offscreenTime > 3.0)
			{
				ReturnTrail();
			}
		}
	}
	
	void OnCollisionEnter(Collision collision)
	{
		if(NoHitObjects.Contains(collision.gameObject))
			return;
		
		if(collision.gameObject.GetComponent<Projectile>())
			return;
		
		// Boing objects are handled in OnTriggerEnter instead, so a solid contact with them never
		// breaks the projectile.
		if(collision.gameObject.layer == (int)LayerDefinition.Boing)
			return;
		
		DestroyWithEffect(collision.transform.position);
	}
	
	void OnDisable()
	{
		ReturnTrail();
	}
	
	protected void ReturnTrail()
	{
		if(trail != null)
		{
			trail.transform.parent = null;
			trail.transform.position = _transform.position + ( Vector3.forward * 1000.0f );
			trail.Release();
		}
	}
	
	protected virtual void DestroyWithEffect(Vector3 collisionPosition)
	{
		if(onBreakSounds != null)
			SoundEffectPlayer.Instance.PlayWithCooldown(0.05f, onBreakSounds.GetRandom(), SoundEffectChannels.ProjectileBreak);
		
		PebbleExplosion dust = PrefabManager.Instance.ParticleDustPool.Aquire<PebbleExplosion>(gameObject.transform.position, Quaternion.Euler(0,0, Random.Range(0, 360)) );
		dust.transform.localScale = Vector3.one;
		dust.RunExplosion();
		ReturnTrail();
		// For example, a sprite width of 2 gives a mark size of 1, which is then multiplied by the
		// projectile's x scale.
		float size = 1;
		if( sprite != null )
		{
			size = 0.5f * sprite.width;
		}
		
		PackedSprite ps =  PrefabManager.Instance.ParticleDustLeftPool.Aquire<PackedSprite>();
		ps.transform.localScale = Vector3.one * size * transform.localScale.x;
		ps.Color = new Color(255f,255f,255f,0.39215687f);
		
		// The mask holds only the GroundCollision layer bit.
		int layerMask = 1 << LayerMask.NameToLayer("GroundCollision");
		RaycastHit hit;
		// Casts from 1 unit above the hit point straight down for up to 100 units; if no ground is
		// found, the mark keeps whatever position the pool gave it.
		if( Physics.Raycast( collisionPosition + Vector3.up, Vector3.down, out hit, 100, layerMask ) )
		{
			ps.transform.position = new Vector3(hit.point.x, hit.point.y, -1.5f);
			// Objects tagged OtherObject align the mark to the surface normal; other ground uses
			// its transform's negated forward.
			if( hit.transform.CompareTag("OtherObject") )
				ps.transform.up = hit.normal;
			else
				ps.transform.up = -hit.transform.forward;
		}
		
		_transform.position = Vector3.one * 1000;
		collider.enabled = false;
		if (this.rigidbody != null)
			rigidbody.isKinematic = true;
	}
	
	// Triggers when projectile collides with something.
	void OnTriggerEnter(Collider other)
	{
		// A Boing contact hands the rigidbody to the bouncer and does not break the projectile.
		if(other.gameObject.layer == (int)LayerDefinition.Boing)
		{
			BoingComponent boing = other.gameObject.GetComponent<BoingComponent>();
			boing.OnCollided(rigidbody);
		}
		
		//If the collider object is not on the GroundCollision layer we disable objects
		else if (other.gameObject.layer != (int)LayerDefinition.GroundCollision)
		{
			if (other.gameObject.layer == (int)LayerDefinition.Playable)
			{
				if(NoHitObjects.Contains(other.gameObject))
					return;
				
				if(other.gameObject.GetComponent<Projectile>())
					return;
				
				Body body = other.gameObject.GetComponent<Body>();
				if(body != null)
				{
					body.ProjectileHit(damage, _transform.position, chain);
					
					// A sniper keeps flying after dealing damage.
					if(!isSniper)
						DestroyWithEffect(other.transform.position);
					
				}
				
				Attachment attachment = other.gameObject.GetComponent<Attachment>();
				if(attachment != null)
				{
					attachment.HitByProjectile(this);
					
					// A Body on the same object has already broken the projectile.
					if(!isSniper && body == null)
						DestroyWithEffect(other.transform.position);
				}
					
			}else if(other.gameObject.layer == (int)LayerDefinition.InvisiblePlayable)
			{
				// hittar ingenting, skjuter som vanligt
			}else
			{
				// With BreaksOnGround off, the collider becomes solid, so later contacts reach
				// OnCollisionEnter.
				if(BreaksOnGround)
					DestroyWithEffect(other.transform.position);
				else
					collider.isTrigger = false;
			}
		}
	}
}
