using UnityEngine;

/// <summary>
/// Bouncer on the Boing layer. A body that meets it is sent off along its up axis at boingPower.
/// </summary>
public class BoingComponent : MonoBehaviour
{
	public float boingPower = 20f;
	public AudioClip boingSound;
	
	public void OnCollided(Rigidbody body)
	{
		// The old velocity is replaced, so every bounce leaves at the same speed.
		body.velocity = transform.up * boingPower;
		
		if (boingSound != null)
		{
			SoundEffectPlayer.Instance.PlayWithCooldown(0.1f, boingSound, SoundEffectChannels.BoingSound);
		}
	}
}
