/*
 * A heavy projectile that bounces off playable objects instead of breaking on them. Each trigger
 * contact with the Playable layer pushes it away from the target's centre and deals damage.
 * Contact with any layer other than ground collision or Boing breaks it. Bounce strength drops on
 * Small and Medium worlds.
 */
using UnityEngine;

public class ProjectileEye : Projectile {

	const float bounceForce = 100.0f;
	const float bounceUpExtraForce = 50.0f;
	float bounceForceModifier = 1.0f;
	
	void Awake()
	{
	    damage = 4000.40f;
	    BreaksOnGround = true;

		Setup();
	}
	
	void Start()
	{
		switch(CameraBounds.CurrentWorldSize)
		{
		case CameraBounds.WorldSize.Small:
			bounceForceModifier = 0.6f;
			break;
		case CameraBounds.WorldSize.Medium:
			bounceForceModifier = 0.8f;
			break;
		}
		
		collider.isTrigger = true;
		rigidbody.AddForce(Vector3.up * bounceUpExtraForce * bounceForceModifier, ForceMode.VelocityChange);
	}
	
	// Triggers when projectile collides with something.
	void OnTriggerEnter(Collider other)
	{
		
		if (other.gameObject.layer == (int)LayerDefinition.Playable)
		{
			// The push points from the target's centre toward the eye, so it always moves away
			// from what it hit.
			Vector3 forceDirection = this.transform.position - other.transform.position;
			forceDirection.Normalize();
			
			this.rigidbody.AddForce(forceDirection * bounceForce * bounceForceModifier, ForceMode.VelocityChange);
			
			Body body = other.gameObject.GetComponent<Body>();
			Attachment attachment = other.gameObject.GetComponent<Attachment>();
			
			// A Body takes precedence; an Attachment is hit only when the object has no Body.
			if(body != null)
			{
				body.ProjectileHit(damage, this.transform.position, chain);
			}
			else if (attachment != null)
			{
				attachment.HitByProjectile(this);
			}
			
		}
		else if (other.gameObject.layer != (int)LayerDefinition.GroundCollision &&
				other.gameObject.layer != (int)LayerDefinition.Boing)
		{
			if(BreaksOnGround)
					DestroyWithEffect(other.transform.position);
		}
	}
}
