using UnityEngine;

/// <summary>
/// A part stuck on a monster (crown, horn, eye, golden ticket...). A hit scores AttachmentHit,
/// counts as a hit on the monster and knocks the part off. A part that carries a Projectile flies
/// on as one with the chain one higher; a part that carries a GoldenTicket hands it to the player.
/// </summary>
public class Attachment : MonoBehaviour
{
	/// <summary>
	/// Speed the part is knocked off with, away from the hit and upwards.
	/// </summary>
	public float blowOffSpeed = 5f;
	public AudioClip blowOffSound;
	
	private bool _knockedOff;
	private Transform _parent;
	private Vector3 _localPosition;
	private Quaternion _localRotation;
	
	/// <summary>
	/// An attached part rests on its monster until it is knocked off. A part that carries a
	/// Projectile never hits its own monster's parts, attached or flying.
	/// </summary>
	void Start()
	{
		if (rigidbody != null)
		{
			rigidbody.isKinematic = true;
		}
		
		Projectile projectile = GetComponent<Projectile>();
		if (projectile != null)
		{
			foreach (Collider part in Body.FindMonster(transform).GetComponentsInChildren<Collider>())
			{
				projectile.NoHitObjects.Add(part.gameObject);
			}
		}
	}
	
	public void HitByProjectile(Projectile projectile)
	{
		Hit(projectile.transform.position, projectile.chain);
	}
	
	/// <summary>
	/// A hit from position by something at chain; a part already knocked off takes no more hits.
	/// </summary>
	public void Hit(Vector3 position, int chain)
	{
		if (_knockedOff)
		{
			return;
		}
		_knockedOff = true;
		
		// Found before the part leaves the monster's hierarchy.
		Monster monster = Body.FindMonster(transform);
		
		ScoreManager.Instance.AddScore(transform.position, ScoreManager.PointType.AttachmentHit, chain);
		
		if (blowOffSound != null)
		{
			SoundEffectPlayer.Instance.PlayWithCooldown(0.1f, blowOffSound, SoundEffectChannels.AttachmentBlowOff);
		}
		
		monster.PartHit();
		
		KnockOff(position, chain);
		
		GoldenTicket ticket = GetComponentInChildren<GoldenTicket>();
		if (ticket != null)
		{
			ticket.PickUp();
		}
	}
	
	private void KnockOff(Vector3 position, int chain)
	{
		_parent = transform.parent;
		_localPosition = transform.localPosition;
		_localRotation = transform.localRotation;
		transform.parent = null;
		
		Vector3 direction = transform.position - position;
		direction.z = 0f;
		direction = direction.normalized + Vector3.up;
		
		Rigidbody body = rigidbody;
		if (body == null)
		{
			body = gameObject.AddComponent<Rigidbody>();
		}
		body.isKinematic = false;
		body.WakeUp();
		body.velocity = direction.normalized * blowOffSpeed;
		
		Projectile projectile = GetComponent<Projectile>();
		if (projectile != null)
		{
			projectile.chain = chain + 1;
			projectile.OnAttack();
		}
	}
	
	/// <summary>
	/// Back on its monster where it was.
	/// </summary>
	public void Restart()
	{
		if (!_knockedOff)
		{
			return;
		}
		_knockedOff = false;
		
		rigidbody.velocity = Vector3.zero;
		rigidbody.isKinematic = true;
		
		transform.parent = _parent;
		transform.localPosition = _localPosition;
		transform.localRotation = _localRotation;
		
		// A flying part that broke as a Projectile has its collider switched off.
		collider.enabled = true;
	}
}
