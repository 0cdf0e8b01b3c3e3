using UnityEngine;

/// <summary>
/// Pooled burst effect (PrefabManager's dust and explosion pools). The pool places it; RunExplosion
/// sets off its particles.
/// </summary>
public class PebbleExplosion : MonoBehaviour
{
	public void RunExplosion()
	{
		foreach (ParticleEmitter emitter in GetComponentsInChildren<ParticleEmitter>())
		{
			emitter.Emit();
		}
	}
}
