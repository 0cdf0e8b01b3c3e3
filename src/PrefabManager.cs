using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Scene object of the in-game scene holding the prefabs, effect pools and sounds that gameplay
/// scripts use. Instance stays null until its Awake, so callers wait for it.
/// </summary>
public class PrefabManager : MonoBehaviour
{
	[System.Serializable]
	public class PebbleSounds
	{
		public List<AudioClip> happy = new List<AudioClip>();
	}
	
	private const int PoolSize = 10;
	
	private static PrefabManager _instance = null;
	
	public GameObject ProjectileTrail;
	/// <summary>
	/// Carries a UIButton; instances are parented to the object they make tappable.
	/// </summary>
	public GameObject ClickButton;
	/// <summary>
	/// Carries a PackedSprite.
	/// </summary>
	public GameObject EffectWind;
	public ScorePopup Score;
	
	/// <summary>
	/// Prefabs the pools are filled with: ParticleDust and ParticleExplosion carry a PebbleExplosion,
	/// ParticleDustLeft a PackedSprite.
	/// </summary>
	public GameObject ParticleDust;
	public GameObject ParticleDustLeft;
	public GameObject ParticleExplosion;
	
	[HideInInspector]
	public PoolComponent ParticleDustPool;
	[HideInInspector]
	public PoolComponent ParticleDustLeftPool;
	[HideInInspector]
	public PoolComponent ParticleExplosionPool;
	
	public PebbleSounds pebbleSounds = new PebbleSounds();
	
	/// <summary>
	/// Level music, one clip per EnvironmentType in the enum's order.
	/// </summary>
	public AudioClip[] environmentMusic = new AudioClip[0];
	
	public static PrefabManager Instance
	{
		get { return _instance; }
	}
	
	/// <summary>
	/// The pools are filled before Instance is set, so whoever sees Instance can aquire from them.
	/// </summary>
	private void Awake()
	{
		ParticleDustPool = CreatePool(ParticleDust);
		ParticleDustLeftPool = CreatePool(ParticleDustLeft);
		ParticleExplosionPool = CreatePool(ParticleExplosion);
		
		_instance = this;
	}
	
	private PoolComponent CreatePool(GameObject prefab)
	{
		PoolComponent pool = gameObject.AddComponent<PoolComponent>();
		pool.FillPool(prefab, PoolSize);
		return pool;
	}
	
	/// <summary>
	/// False when no clip is set for the environment.
	/// </summary>
	public bool GetSound(EnvironmentType environment, out AudioClip clip)
	{
		int index = (int)environment;
		clip = index < environmentMusic.Length ? environmentMusic[index] : null;
		return clip != null;
	}
	
	/// <summary>
	/// Removes the trails Projectile instantiates on each launch and parks the pooled effects again.
	/// The wind effects and click buttons are made once per level and stay.
	/// </summary>
	public void Restart()
	{
		foreach (ProjectileTrail trail in FindObjectsOfType(typeof(ProjectileTrail)) as ProjectileTrail[])
		{
			Destroy(trail.gameObject);
		}
		
		ParticleDustPool.Restart();
		ParticleDustLeftPool.Restart();
		ParticleExplosionPool.Restart();
	}
}
