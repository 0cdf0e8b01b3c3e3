/*
 * A projectile trail that, once released, stops drawing at once and destroys its object a little
 * over three seconds later.
 */
using UnityEngine;

public class ProjectileTrail : MonoBehaviour {
	bool released = false;
	TrailRenderer trailRenderer;
	float releaseTime = 0.0f;
	void Start () {
		trailRenderer = GetComponent<TrailRenderer>();
	}
	
	void Update () {
		
		if(released)
		{
			releaseTime += Time.deltaTime;
			if(releaseTime > 3.0f)
				Destroy(gameObject);
		}
	}
	
	public void Release()
	{
		released = true;
		trailRenderer.enabled = false;
	}
}
