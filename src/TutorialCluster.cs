/*
 * Shows a blinking finger hint while a newly launched cluster is in flight. While idle, each frame
 * looks for a launched cluster it has not seen before, subscribes to its events and blinks the
 * finger every 0.35 seconds. When that cluster is set off, the tutorial destroys itself. When the
 * cluster breaks without firing, it returns to waiting.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TutorialCluster : MonoBehaviour 
{
	public PackedSprite finger;
	public SpriteText text;

	private bool _isActive;
	private ProjectileCluster _cluster;
	float fingerTimeLimit = 0.35f, fingerTime;
	
	List<ProjectileCluster> usedClusters;
	
	// Use this for initialization
	void Start () 
	{
		usedClusters = new List<ProjectileCluster>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (!_isActive)
		{
			ProjectileCluster[] attackers = FindObjectsOfType(typeof( ProjectileCluster )) as ProjectileCluster[];
			foreach (ProjectileCluster att in attackers)
			{
				if (att.isUsed && !usedClusters.Contains(att))
				{
					_cluster = att;
					break;
				}
			}
			
			if (_cluster != null)
			{
				_isActive = true;
				
				// Hidden first, then toggled each time the timer runs out.
				finger.Hide(true);
				
				fingerTime = fingerTimeLimit;
				
				_cluster.OnFire += OnFire;
				_cluster.OnComplete += OnComplete;
				
				// After the next physics step, every cluster in flight is recorded so that others
				// from the same volley are not picked up later.
				StartCoroutine(GrabCurrentClusters(attackers));
			}
		}
		else
		{
			fingerTime -= Time.deltaTime;
			
			if (fingerTime <= 0f)
			{
				fingerTime = fingerTimeLimit;
				
				finger.Hide(!finger.IsHidden());
			}
			
		}
		
	}
	
	private IEnumerator GrabCurrentClusters(ProjectileCluster[] list)
	{
		yield return new WaitForFixedUpdate();
		foreach (ProjectileCluster item in list)
		{
			if (item.isUsed && !usedClusters.Contains(item))
			{
				usedClusters.Add(item);
			}
		}
	}
	
	private void OnFire()
	{
		OnComplete();
		Destroy(this.gameObject);
	}
	
	private void OnComplete()
	{
		this._isActive = false;
		// Unsubscribes before _cluster is cleared, while the reference is still valid.
		_cluster.OnComplete -= OnComplete;
		_cluster.OnFire -= OnFire;
		
		_cluster = null;
		
		finger.Hide(false);
	}
}
