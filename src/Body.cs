using UnityEngine;

/// <summary>
/// A monster's body part. Hits take damage off its strength; when none is left the monster dies.
/// </summary>
public class Body : MonoBehaviour
{
	public float strength = 1f;
	
	private float _damageTaken;
	
	public void ProjectileHit(float damage, Vector3 position, int chain)
	{
		Monster monster = FindMonster(transform);
		if (monster.isKilled)
		{
			return;
		}
		
		_damageTaken += damage;
		monster.PartHit();
		
		if (_damageTaken >= strength)
		{
			monster.Kill(position, chain);
		}
	}
	
	public void Restart()
	{
		_damageTaken = 0f;
	}
	
	/// <summary>
	/// The Monster on this object or the nearest one above it.
	/// </summary>
	internal static Monster FindMonster(Transform part)
	{
		for (Transform t = part; t != null; t = t.parent)
		{
			Monster monster = t.GetComponent<Monster>();
			if (monster != null)
			{
				return monster;
			}
		}
		return null;
	}
}
