/*
 * A flower that spins up when tapped, blows pebbles along direction, and then winds down. setup
 * waits for the main camera, then places a wind sprite ahead of the flower and a click button that
 * calls OnButtonPressed. A press sets the target to 1 and refills the interval. Update eases
 * currentModifier toward the target, holds at full until the interval runs out, then eases to zero
 * and deactivates. The modifier drives the wind's alpha, the spin speed and the audio volume.
 * While the flower is active, OnTriggerStay gives each pebble one velocity kick per 0.3 seconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpeedFlower : MonoBehaviour {
	public enum PowerType
	{
		Weak,
		Moderate,
		Strong
	}
	
	/// <summary>
	/// The power is applied as a velocity change: Weak 60, Moderate 125, Strong 150 units/s.
	/// </summary>
	private float power { get {
		switch (powerType) {
			case PowerType.Weak:
				return 60;
			case PowerType.Moderate:
				return 125;
			case PowerType.Strong:
				return 150;
			default:
				return 0;
		}
	}}
	
	private float interval = 1.5f;
	private float intervalInternal;
	
	/// <summary>
	/// A press while the modifier is above this value drops it back to 0.1.
	/// </summary>
	private const float restartModifier = 0.1f;
	public Vector3 direction = Vector3.up;
	
	public TemplateDelegate<SpeedFlower> onStart;
	
	public PowerType powerType;
	
    /// <summary>
    /// Pebbles pushed within the last 0.3 seconds are listed here.
    /// </summary>
    List<GameObject> dontApplyList = new List<GameObject>();
	
	public float maxRotationSpeed = 720; // degrees per sec
	
	Color fullColor = new Color(1f,1f,1f,1.0f);
	Color fadeColor = new Color(1f,1f,1f,0f);
	
	public AudioClip speedSound;
	
	public bool isActive = false;
	
	bool audioEnabled;
	
    float currentModifier;
    float currentModifierTarget;
	
	PackedSprite windSprite;
    GameObject buttonHolder;
	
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
		// The wind sprite is moved along direction, in the flower's local space, by the wind's
		// height plus 40% of the flower's own height, times the x scale. For example, a wind
		// height of 4, an own height of 2 and a scale of 1 give 4.8 units.
		go.transform.Translate(direction*((windSprite.height+ownSprite.height*0.8f/2)*transform.localScale.x), Space.Self);
		go.transform.up = -direction;
		
		windSprite.SetColor(Color.Lerp(fadeColor, fullColor, currentModifier));
        
        // Place clickbutton
        buttonHolder = Instantiate(PrefabManager.Instance.ClickButton, Vector3.zero, Quaternion.identity) as GameObject;
        buttonHolder.transform.parent = gameObject.transform;
        buttonHolder.transform.position = new Vector3(transform.position.x, transform.position.y, -15);
        UIButton button = buttonHolder.GetComponent<UIButton>();
        button.methodToInvoke = "OnButtonPressed";
        button.scriptWithMethodToInvoke = this;
        button.SetSize(25,25);
	}
	
	void OnButtonPressed()
	{
	    // Presses are ignored while the game is paused.
	    if(PersistantGameData.Instance.IsValueSet(PersistantGameData.INGAME_PAUSE, "1"))
	    {
	        return;
	    }
	    
	    intervalInternal = interval;
		currentModifierTarget = 1;
        isActive = true;
        
        // isActive was just set to true, so only currentModifier decides whether the restart
        // applies.
        if(isActive && currentModifier > restartModifier)
        {
            currentModifier = restartModifier;
        }
        
        SetAudioEnabled(true);
        if(onStart != null)
        {
            onStart(this);
        }
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(!isActive) return;
		
		// The lerp factor is 0.8 times deltaTime, about 0.0133 at 60 fps. Rising from 0 takes
		// about 8 frames to pass 0.1 and snap to 1, while rising from 0.1 snaps after one frame.
		// Falling from 1 takes about 68 frames to drop under 0.4 and snap to 0.
		currentModifier = Mathf.Lerp(currentModifier,currentModifierTarget, Time.deltaTime*1.6f/2);
		
		if(currentModifier < 0.4 && currentModifierTarget == 0)
		{
			currentModifier = 0;
		}
		else if (currentModifier > 0.1 && currentModifierTarget == 1)
		{
			currentModifier = 1;	
		}
		
		// At full, the 1.5 s interval counts down before the flower starts to fade.
		if(currentModifier == 1 && currentModifierTarget == 1)
		{
			intervalInternal -= Time.deltaTime;
			
			if(intervalInternal < 0)
			{
				currentModifierTarget = 0;	
			}	
		}
		else if(currentModifier == 0 && currentModifierTarget == 0)
		{
			isActive = false;
		}
		
		windSprite.SetColor(Color.Lerp(fadeColor, fullColor, currentModifier));
	
        
		// The spin reaches up to 720 degrees per second and scales with the modifier.
		transform.eulerAngles += Vector3.forward*maxRotationSpeed*Time.smoothDeltaTime*currentModifier;
		
		if(audio != null && audioEnabled)
		{
			audio.volume = currentModifier;
		}
	}
	
	public void SetAudioEnabled(bool enabled)
	{
		audioEnabled = enabled;	
		audio.volume = enabled ? currentModifier : 0;
	}
	
	void OnTriggerStay(Collider other)
	{
		Pebble item = other.gameObject.GetComponent<Pebble>();
        // OnTriggerStay runs every physics step, so this list limits each pebble to one push per
        // 0.3 s.
        if(isActive && item != null && item.rigidbody != null && dontApplyList.Contains(item.gameObject) == false)
		{
            item.rigidbody.AddForce(direction * power, ForceMode.VelocityChange);
            
            dontApplyList.Add(item.gameObject);
            StartCoroutine(RemoveItemWithDelay(item.gameObject, 0.3f));
            
            if(currentModifier > 0 && speedSound != null)
			{
                SoundEffectPlayer.Instance.PlayWithCooldown(0.4f, speedSound, SoundEffectChannels.SpeedFlowerBoostSound, currentModifier);
			}
		}
	}
    
    IEnumerator RemoveItemWithDelay(GameObject go, float delay)
    {
        yield return new WaitForSeconds(delay);
        dontApplyList.Remove(go);
    }
}
