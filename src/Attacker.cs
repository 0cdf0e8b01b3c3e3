/*
 * Keeps a fixed pool of projectiles that are created once, parked far away and launched in a
 * random burst from a given point. Start builds the pool with random sizes and a launch power
 * picked from the world size. Restart parks and hides every projectile between rounds. Fire wakes
 * each one, throws it at a random angle and strength with a random spin, and returns the pool.
 */
using UnityEngine;

public class Attacker : MonoBehaviour {

	public float minHeight = 2.0f;
	public float maxHeight = 4.0f;
	public float minSpread;
	public float maxSpread = 360.0f;
	
	public float minSize = 0.1f;
	public float maxSize = 3.0f;
	
	public int numProjectiles = 3;
	
	public Projectile projectilePrefab;
	Projectile[] projectiles;
	
	/// <summary>
	/// Scales launch strength: 0.6 on a Small world, 0.8 on Medium, and 1.0 for any other size.
	/// </summary>
	float powerModifier = 1.0f;
	
	void Start()
	{
		switch(CameraBounds.CurrentWorldSize)
		{
		case CameraBounds.WorldSize.Small:
			powerModifier = 0.6f;
			break;
		case CameraBounds.WorldSize.Medium:
			powerModifier = 0.8f;
			break;
		}
		
		projectiles = new Projectile[numProjectiles];
		for(int i=0; i < numProjectiles; ++i)
		{
			// Spawned at (1000,1000,1000) so the idle projectile sits out of view until Fire moves
			// it.
			projectiles[i] = Instantiate(projectilePrefab, Vector3.one * 1000, Quaternion.identity) as Projectile;
			float newScale = Random.Range(minSize, maxSize);
			projectiles[i].transform.localScale = new Vector3(newScale, newScale, 1.0f);
			// Kinematic so the parked projectile neither falls nor collides before launch.
			projectiles[i].rigidbody.isKinematic = true;
		}
	}
	
	/// <summary>
	/// Must run after Start, because projectiles is only allocated there.
	/// </summary>
	public void Restart()
	{
		for(int i=0; i < numProjectiles; ++i)
		{
			float newScale = Random.Range(minSize, maxSize);
			projectiles[i].transform.position = Vector3.one * 1000;
			projectiles[i].transform.localScale = new Vector3(newScale, newScale, 1.0f);
			projectiles[i].rigidbody.isKinematic = true;
			projectiles[i].OnRestart();
			foreach(Renderer r in projectiles[i].GetComponentsInChildren<Renderer>())
				r.enabled = false;
		}
	}
	
	public Projectile[] Fire(Vector3 position)
	{
		// Depth is fixed at 2, so every burst shares one z whatever the caller passes.
		position.z = 2.0f;
		for(int i=0; i < numProjectiles; ++i)
		{
			projectiles[i].rigidbody.isKinematic = false;
			projectiles[i].rigidbody.velocity = Vector3.zero;
			
			projectiles[i].transform.position = position;
			
			float angle = Random.Range(minSpread, maxSpread);
			
			// The angle is in degrees; for example 90 gives direction (0,1,0), and with strength 3
			// on a Small world the impulse is 3 * 0.6 = 1.8 straight up.
			Vector3 fireDirection = new Vector3(Mathf.Cos(angle * Mathf.Deg2Rad), Mathf.Sin(angle * Mathf.Deg2Rad), 0.0f);
			fireDirection.Normalize();
			Vector3 vel = fireDirection * Random.Range(minHeight, maxHeight) * powerModifier;
			
			projectiles[i].rigidbody.AddForce(vel, ForceMode.Impulse);
			
			// Add torque to make the rotation more interesting.
			Vector3 torqueDir = Random.Range(0, 2) == 0 ? Vector3.forward : Vector3.back;
			// The integer overload excludes the upper bound, so the spin is a whole number from 2
			// to 9.
			float torqueMag = Random.Range(2, 10);
			projectiles[i].rigidbody.AddTorque(torqueDir * torqueMag, ForceMode.Impulse);
						
			projectiles[i].OnAttack();
		}
		
		// Returns the pool array itself, so callers hold the same objects that Restart later parks
		// again.
		return projectiles;
	}
	
}
