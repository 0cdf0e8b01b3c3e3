/*
 * Makes a flower collectable by trigger. The first collider to enter awards score, notifies the
 * attached FlowerManager, plays the pickup sound and hides the flower until Restart shows it
 * again.
 */
using UnityEngine;

public class FlowerPickup : MonoBehaviour
{
	private const float destroyTime = 0.3f;
	
	public bool isSpecial;

	public AudioClip pickupSound;

	private bool picked;

	private FlowerManager flowerManager;
	
	private void Start ()
	{
		
	}

	public void Restart()
	{
		picked = false;
		collider.enabled = true;
		renderer.enabled = true;
	}
	
	public void AttachManager(FlowerManager manager)
	{
		this.flowerManager = manager;
	}

	private void OnTriggerEnter(Collider other)
	{	
		if(picked) 
		{
			return;
		}

		ScoreManager.Instance.AddScore(transform.position, isSpecial ? ScoreManager.PointType.SpecialFlower : ScoreManager.PointType.NormalFlower, 0, 1, 0.6f);

		if(flowerManager != null)
		{
			flowerManager.OnFlowerPickedUp(this);
			picked = true;
		}

		if(pickupSound != null)
		{
			// 100 ms cooldown to fix issue were garuant to play multiple pickups get simultainus
			SoundEffectPlayer.Instance.PlayWithCooldown(.1f, pickupSound, SoundEffectChannels.Pickup);
		}

		// Disabling the collider stops further trigger events; Restart turns the collider and
		// renderer back on.
		renderer.enabled = false;
		collider.enabled = false;
	}
}
