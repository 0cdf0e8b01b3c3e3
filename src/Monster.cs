using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// An enemy built from parts (Body, Attachment) on the Playable layer. Every part hit raises onHit;
/// a body whose strength is used up kills it. After AttachToHandler, hits go to
/// MonsterHandler.MonsterHit and the kill to MonsterHandler.OnMonsterKilled.
/// </summary>
public class Monster : MonoBehaviour
{
	public MonsterType type = MonsterType.Normal;
	public AudioClip killedSound;
	
	public TemplateDelegate<Monster> onHit;
	public TemplateDelegate<Monster> onKilled;
	
	private MonsterHandler _handler;
	private Body[] _bodies;
	private Attachment[] _attachments;
	private List<Renderer> _hiddenRenderers = new List<Renderer>();
	private List<Collider> _hiddenColliders = new List<Collider>();
	
	public bool isKilled
	{
		get; private set;
	}
	
	/// <summary>
	/// Parts are gathered here, after the scene is built, so Restart finds attachments that were
	/// knocked off and are no longer children.
	/// </summary>
	void Start()
	{
		_bodies = GetComponentsInChildren<Body>();
		_attachments = GetComponentsInChildren<Attachment>();
	}
	
	/// <summary>
	/// MonsterHandler unhooks MonsterHit before calling this again, so onHit holds it once.
	/// </summary>
	public void AttachToHandler(MonsterHandler handler)
	{
		_handler = handler;
		onHit += handler.MonsterHit;
	}
	
	/// <summary>
	/// Called by a part that was hit.
	/// </summary>
	public void PartHit()
	{
		if (onHit != null)
		{
			onHit(this);
		}
	}
	
	/// <summary>
	/// Called by a body whose strength is used up. Scores the monster's points at the hit with the
	/// chain multiplier, hides the monster and counts the kill.
	/// </summary>
	public void Kill(Vector3 position, int chain)
	{
		if (isKilled)
		{
			return;
		}
		isKilled = true;
		
		ScoreManager.Instance.AddScore(position, ScoreManager.GetPointByMonsterType(type), chain);
		
		if (killedSound != null)
		{
			SoundEffectPlayer.Instance.PlayWithCooldown(0.1f, killedSound, SoundEffectChannels.MonsterKilled);
		}
		
		Hide();
		
		if (_handler != null)
		{
			_handler.OnMonsterKilled(this);
		}
		
		if (onKilled != null)
		{
			onKilled(this);
		}
	}
	
	/// <summary>
	/// Whole and alive again: attachments back in place, bodies at full strength, shown again.
	/// </summary>
	public void Restart()
	{
		foreach (Attachment attachment in _attachments)
		{
			// A ticket attachment may have been destroyed with its ticket.
			if (attachment != null)
			{
				attachment.Restart();
			}
		}
		
		foreach (Body body in _bodies)
		{
			body.Restart();
		}
		
		foreach (Renderer r in _hiddenRenderers)
		{
			if (r != null)
			{
				r.enabled = true;
			}
		}
		_hiddenRenderers.Clear();
		
		foreach (Collider c in _hiddenColliders)
		{
			if (c != null)
			{
				c.enabled = true;
			}
		}
		_hiddenColliders.Clear();
		
		isKilled = false;
	}
	
	/// <summary>
	/// Only what is shown now is hidden, so Restart shows no more than there was.
	/// </summary>
	private void Hide()
	{
		foreach (Renderer r in GetComponentsInChildren<Renderer>())
		{
			if (r.enabled)
			{
				r.enabled = false;
				_hiddenRenderers.Add(r);
			}
		}
		
		foreach (Collider c in GetComponentsInChildren<Collider>())
		{
			if (c.enabled)
			{
				c.enabled = false;
				_hiddenColliders.Add(c);
			}
		}
	}
}
