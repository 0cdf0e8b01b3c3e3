/*
 * Plays the main menu intro each time the object is enabled. OnEnable hides the popup buttons and
 * starts three coroutines. After their own delays, the logo drops in from 5 units above, the play
 * button from 2 units above, and the popups one after another from 2 units above. OnDisable hides
 * all of them again, so the next enable replays the intro.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Main menu animator.
/// </summary>
public class MainMenuAnimator : MonoBehaviour 
{
	public float popupDelay = 1.0f;
	public float popupAnimTime = 0.5f;
	public float deltaTimePopups = 0.2f;
	
	public float playButtonAnimTime = 0.3f;
	public float playButtonDelay = 0.0f;
	
	public float logoAnimTime = 0.3f;
	public float logoAnimDelay = 0.0f;
	
	public  GameObject playButton;
	public  GameObject logoObject;
	public List<GameObject> popUpAnimations;
	
	void OnEnable()
	{
      foreach (var go in popUpAnimations)
      {
         if (go != null)
         {
            go.GetComponent<UIButton>().Hide(true);
         }
      }
      
		StartAnimations();
		// WaitForSeconds runs on scaled time, so a time scale of zero would stall the delayed
		// animations.
		Time.timeScale = 1.0f;
	}
   
   void OnDisable()
   {
      foreach (var go in popUpAnimations)
      {
         if (go != null)
         {
            go.GetComponent<UIButton>().Hide(true);
         }
      }
      if (playButton != null)
      {
         playButton.GetComponent<UIBtnChangePanel>().Hide(true);
      }
      
      if (logoObject != null)
      {
         logoObject.GetComponent<PackedSprite>().Hide(true);
      }
   }
	
	private void StartAnimations()
	{
		StartCoroutine(DoPopupAnimation());
		StartCoroutine(DoPlayButtonAnimation(playButton));
		StartCoroutine(DoLogoAnimation(logoObject));
	}
	
	private IEnumerator DoLogoAnimation(GameObject go)
	{
		yield return new WaitForSeconds(logoAnimDelay);
		
		PackedSprite[] sprites = go.GetComponentsInChildren<PackedSprite>();
		for (int i = 0; i < sprites.Length; ++i)
		{
			sprites[i].Hide(false);
		}
		
		Renderer[] renderers = go.GetComponentsInChildren<Renderer>();
		for (int i = 0; i < renderers.Length; ++i)
		{
			renderers[i].enabled = true;
		}
		// MoveFrom starts the object at the offset position and moves it back to where it stands
		// now.
		iTween.MoveFrom(go, go.transform.position + Vector3.up * 5.0f, logoAnimTime);
	}
	
	private IEnumerator DoPlayButtonAnimation(GameObject go)
	{
		yield return new WaitForSeconds(playButtonDelay);
		
		UIBtnChangePanel button = go.GetComponent<UIBtnChangePanel>();
		button.Hide(false);
		iTween.MoveFrom(go, go.transform.position + Vector3.up * 2.0f, playButtonAnimTime);
	}

	private IEnumerator DoPopupAnimation()
	{
		yield return new WaitForSeconds(popupDelay);
		
		for (int i = 0; i < popUpAnimations.Count; ++i)
		{
			if (popUpAnimations[i] != null)
			{
				var go = popUpAnimations[i];
				var button = go.GetComponent<UIButton>();
				button.Hide(false);
				button.renderer.enabled = true;
				iTween.MoveFrom(popUpAnimations[i], popUpAnimations[i].transform.position + Vector3.up * 2.0f, popupAnimTime);
				// Staggers the popups: with popupDelay 1.0 and deltaTimePopups 0.2, the third
				// non-null popup appears at 1.4 seconds, and null entries add no wait.
				yield return new WaitForSeconds(deltaTimePopups);
			}
		}
	}
}
