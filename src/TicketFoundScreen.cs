/*
 * Pauses the game while a found ticket is shown. OnEnable sets timeScale to 0, plays the pickup
 * sound and hides the tap prompt. After 1.5 s the prompt appears and a touch brings in the
 * "InGame" panel and restores timeScale to 1.
 */
using UnityEngine;

public class TicketFoundScreen : MonoBehaviour
{
	public AudioClip pickupSound;
	
	private float displayTime = 1.5f;
	private bool canContinue = false;
	private bool changingScreen = false;
	private float timeStamp;
	
	private UIPanelManager panelManager;
	
	public SpriteText tapToContinue;
	
	private void Awake()
	{
		panelManager = (UIPanelManager)FindObjectOfType(typeof(UIPanelManager));
	}
	
	private void OnEnable()
	{
		Time.timeScale = 0.0f;
		// realtimeSinceStartup keeps running while timeScale is 0, so the wait still ends.
		timeStamp = Time.realtimeSinceStartup;
		changingScreen = false;
		// Each showing waits its own display time before a touch closes it.
		canContinue = false;
		tapToContinue.renderer.enabled = false;
		
		SoundEffectPlayer.Instance.PlayWithCooldown(0.0f, pickupSound, SoundEffectChannels.Others);
	}
	
	void Update () {
		if(!changingScreen)
		{
			if(!canContinue && Time.realtimeSinceStartup > timeStamp + displayTime)
			{
				tapToContinue.renderer.enabled = true;
				
				canContinue = true;
			}
			
			if(canContinue && Input.touches.Length >= 1)
			{
				EndState();
			}
		}
	}
	
	private void EndState()
	{
		// Set first so touches on later frames do not call BringIn again.
		changingScreen = true;

		panelManager.BringIn("InGame");
		
		Time.timeScale = 1.0f;
	}
}
