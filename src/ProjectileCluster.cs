/*
 * A projectile that bursts into a second volley from its own Attacker. A large touch button made
 * in Start lets the player set off every launched cluster at once. Fire plays an explosion,
 * launches the Attacker's projectiles from the cluster's position, parks the cluster and raises
 * OnFire. If the cluster breaks on impact first, OnComplete is raised before the normal break.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof (Rigidbody))]
public class ProjectileCluster : Projectile {
	
	public event System.Action OnFire;
	
	public event System.Action OnComplete;
	
	GameObject buttonHolder;
	
	public AudioClip startSound;
	public AudioClip explodeSound;
	
	IEnumerator Start()
	{
		// Waits frame by frame until the prefab manager exists, because the button prefab comes
		// from it.
		while(PrefabManager.Instance == null)
			yield return null;
		
		buttonHolder = Instantiate( PrefabManager.Instance.ClickButton, Vector3.zero, Quaternion.identity ) as GameObject;
		buttonHolder.transform.parent = gameObject.transform;
		buttonHolder.transform.localPosition = new Vector3(0f, 0f, -25f);
		UIButton button = buttonHolder.GetComponent<UIButton>();
		// The button calls this method by name, so renaming OnButtonPressed breaks the tap.
		button.methodToInvoke = "OnButtonPressed";
		button.scriptWithMethodToInvoke = this;
		button.SetSize(200f, 200f);
	}
	
	public override void OnAttack()
	{
		base.OnAttack();
		if(startSound != null)
			SoundEffectPlayer.Instance.PlayWithCooldown(0.1f, startSound, SoundEffectChannels.LaunchSound);
	}
	
	void OnButtonPressed()
	{
		// Ignored while the pause flag is "1" or when this cluster is not in flight.
		if( PersistantGameData.Instance.IsValueSet(PersistantGameData.INGAME_PAUSE, "1") || !isUsed )
			return;
		
		Camera.main.GetComponent<CameraShake>().ShakeClusterCollision();
		// One tap bursts every launched cluster in the scene, not just the one that was tapped.
		Object[] objects = GameObject.FindSceneObjectsOfType( typeof( ProjectileCluster) );

		foreach (ProjectileCluster item in objects)
		{
			if (item.isUsed)
				item.Fire();
		}
	}
	
	public void Fire()
	{
		if(explodeSound != null)
			SoundEffectPlayer.Instance.PlayWithCooldown(0.1f, explodeSound, SoundEffectChannels.Explosion);
	
		PebbleExplosion explosion = PrefabManager.Instance.ParticleExplosionPool.Aquire<PebbleExplosion>(gameObject.transform.position, Quaternion.Euler(0,0, Random.Range(0, 360)) );
		explosion.RunExplosion();
		
		// Needs an Attacker on the same object whose Start has already built its pool.
		Attacker att = GetComponent<Attacker>();
		att.Fire(gameObject.transform.position);
		if( isUsed )
		{
			_transform.position = Vector3.one * 1000;
			collider.enabled = false;
			rigidbody.isKinematic = true;
			
			// OnRestart clears isUsed, so a second tap does not fire this cluster again.
			OnRestart();
		}
		
		if(OnFire != null)
			OnFire();
	}
	
	protected override void DestroyWithEffect(Vector3 collisionPosition)
	{
		if(OnComplete != null)
			OnComplete();
		
		base.DestroyWithEffect(collisionPosition);
	}
}
