/*
 * A flower that cycles on its own. setup waits for the camera, places the wind sprite as
 * SpeedFlower does, and records scale bounds of 0.9x and 2x. With a positive interval, it waits
 * startDelay, ramps the modifier from 0 to 1 over interval, ramps back down in OnMaxed, then waits
 * restTime in OnStoped and repeats. Each value step in OnUpdate sets the wind's alpha, the spin,
 * the scale and the volume. With an interval of zero or less, the modifier stays at 1 and OnUpdate
 * never runs, so there is no spin or scaling.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpeedFlowerVariate : MonoBehaviour {
	public enum PowerType
	{
		Weak,
		Moderate,
		Strong
	}
	
	/// <summary>
	/// This is a velocity change applied every physics step while a pebble stays in the trigger.
	/// For example, Moderate at a modifier of 0.5 adds 10 units/s per step.
	/// </summary>
	private float power { get {
		switch (powerType) {
			case PowerType.Weak:
				return 10;
			case PowerType.Moderate:
				return 20;
			case PowerType.Strong:
				return 30;
			default:
				return 0;
		}
	}}
	
	public float interval = 4f;
	
	public Vector3 direction = Vector3.up;
	
	public PowerType powerType;
	
	public float maxRotationSpeed = 720; // degrees per sec
	
	Color fullColor = new Color(1f,1f,1f,1.0f);
	Color fadeColor = new Color(1f,1f,1f,0f);
	
	public AudioClip speedSound;
	
	bool audioEnabled;
	
    public float startDelay;
    public float restTime;
    
    float currentModifier;
	
	PackedSprite windSprite;
	
	Vector3 minSize = Vector3.zero;
	Vector3 maxSize = Vector3.zero;
	
	// Use this for initialization
	void Start ()
	{
		StartCoroutine(setup());
	}
	
	IEnumerator setup()
	{
		while (Camera.mainCamera == null || Camera.mainCamera.name!="Camera Main") yield return null;
		
		var go = Instantiate(PrefabManager.Instance.EffectWind) as GameObject;
		
		windSprite = go.GetComponent<PackedSprite>();
		
		go.transform.position = transform.position;
		go.transform.localScale = transform.localScale;
		
		var ownSprite = GetComponent<PackedSprite>();
		go.transform.Translate(direction*((windSprite.height+ownSprite.height*0.8f/2)*transform.localScale.x), Space.Self);
		go.transform.up = -direction;
		
		windSprite.SetColor(Color.Lerp(fadeColor, fullColor, currentModifier));
		
		// The bounds come from the scale at setup. At a modifier of 0 the flower is smaller than
		// its placed size, and at 1 it is twice that size.
		minSize = transform.localScale*0.9f;
		maxSize = transform.localScale*2;
		
        if(interval > 0)
        {
            StartCoroutine(StartWithDelay(startDelay));
        }
        else
        {
            currentModifier = 1;
        }
	}
	
	void OnStart()
	{
		// One cycle lasts twice the interval plus restTime. With the default interval of 4, that
		// is 8 s plus the rest.
		iTween.ValueTo(gameObject, iTween.Hash("from",0f,
			                               "to",1f,
			                          	   "time",interval,
			                               "onUpdate","OnUpdate",
			                               "onComplete","OnMaxed",
			                               "easeType",iTween.EaseType.easeInOutSine));
	}
	
    void OnMaxed()
    {
        iTween.ValueTo(gameObject, iTween.Hash("from",1f,
                                               "to",0f,
                                               "time",interval,
                                               "onUpdate","OnUpdate",
                                               "onComplete","OnStoped",
                                               "easeType",iTween.EaseType.easeInOutSine));
    }
    
    void OnStoped()
    {
        StartCoroutine(StartWithDelay(restTime));
    }
    
    IEnumerator StartWithDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        OnStart();
    }
	
	void OnUpdate(float current)
	{
		currentModifier = current;
		
		if(windSprite != null) windSprite.SetColor(Color.Lerp(fadeColor, fullColor, currentModifier));
	
		transform.eulerAngles += Vector3.forward*maxRotationSpeed*Time.smoothDeltaTime*currentModifier;
		
		transform.localScale = Vector3.Lerp(minSize, maxSize, currentModifier);
		
		if(audio != null && audioEnabled)
		{
			// The volume is set 0.2 below the modifier, so it is 0.8 at full.
			audio.volume = currentModifier-0.2f;
		}
	}
	
	public void SetAudioEnabled(bool enabled)
	{
		audioEnabled = enabled;	
		// This sets the volume to the modifier without the 0.2 offset, until the next OnUpdate
		// runs.
		audio.volume = enabled ? currentModifier : 0;
	}
	
	void OnTriggerStay(Collider other)
	{
		Pebble item = other.gameObject.GetComponent<Pebble>();
		if(item != null && item.rigidbody != null)
		{
			// Unlike SpeedFlower, there is no per-pebble delay here: every physics step pushes,
			// scaled by the modifier.
			item.rigidbody.AddForce(direction*power*currentModifier, ForceMode.VelocityChange);
			
			if(currentModifier > 0 && speedSound != null)
			{
                SoundEffectPlayer.Instance.PlayWithCooldown(0.4f, speedSound, SoundEffectChannels.SpeedFlowerBoostSound, currentModifier);
			}
		}
	}
}
