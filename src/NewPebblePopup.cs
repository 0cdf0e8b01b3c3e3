/*
 * A popup that covers the current UI panel until the player taps. Awake removes it when
 * PersistantGameData reports CURRENT_LEVEL set to the loaded scene name. Start unhides its sprites
 * and texts, then waits until the panel manager has a current panel. That panel is stored and
 * dismissed, and in-game buttons are disabled. Once 1 s of real time has passed, any touch
 * re-enables buttons, brings the stored panel back and destroys the popup.
 */
using System.Collections;
using UnityEngine;

public class NewPebblePopup : MonoBehaviour {

	public static bool showNewPebblePopup = true;
	
	bool activated = false;
	
	float timeStamp = 0f;

	SimpleSprite sprite;
	PackedSprite background;
	
	UIPanelBase panel;

	void Awake () {
		sprite = GetComponentInChildren<SimpleSprite>();
		background = GetComponentInChildren<PackedSprite>();
		
		if(PersistantGameData.Instance.IsValueSet("CURRENT_LEVEL", Application.loadedLevelName))
		{
			Destroy(gameObject);
			return;
		}
	}
	
	void Start()
	{
		timeStamp = Time.realtimeSinceStartup;
		StartCoroutine(WaitToActivate());
		
		if(sprite != null)
		{
			sprite.Hide(false);
		}
		

		if(background != null)
		{
			background.Hide(false);
		}
		
		SpriteText[] texts = GetComponentsInChildren<SpriteText>();
		foreach(SpriteText text in texts)
		{
			text.Hide(false);
		}
	}
	
	IEnumerator WaitToActivate()
	{
		while (UIPanelManager.instance == null || UIPanelManager.instance.CurrentPanel == null) {
			yield return null;
		}
		
		ActivateImages();
	}
	
	void ActivateImages() {
		panel = UIPanelManager.instance.CurrentPanel;
		UIPanelManager.instance.Dismiss();
		// The timer restarts at activation, so the 1 s counts from here and not from Start.
		timeStamp = Time.realtimeSinceStartup;
		activated = true;
		
		MessageService.SetInGameButtonsEnabled(false);
	}
	
	private void Update()
	{
		if(activated && Time.realtimeSinceStartup > timeStamp + 1f)
		{
			
			// Only touches are read; mouse clicks do not close the popup.
			if(Input.touches.Length >= 1)
				EndState();
		}
	}
	
	private void EndState()
	{
		MessageService.SetInGameButtonsEnabled(true);
		UIPanelManager.instance.BringIn(panel);
		Destroy(gameObject);
	}

}
