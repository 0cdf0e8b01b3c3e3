/*
 * Waits each frame until the main camera exists and is named "Camera Main". It then fades objects
 * tagged TMPLoad to transparent black over 1 s: the "img" and "img hero" objects start at once,
 * "BackgroundLoading" after 1 s. The component destroys its own object after 2.1 s, just after the
 * background fade would end at 2 s.
 */
using UnityEngine;
using System.Collections;

public class LoadingLevel : MonoBehaviour {

	void Start () {
		StartCoroutine(wait());
	}
	
	IEnumerator wait(){
		while(Camera.mainCamera == null || Camera.mainCamera.name != "Camera Main") {
			yield return null;
		}
		setup();
	}
	
	private void setup()
    {
	
		GameObject[] objs = GameObject.FindGameObjectsWithTag("TMPLoad");
		foreach (GameObject obj in objs) {
			switch(obj.name){
				case "img":
				case "img hero":
				StartCoroutine(waitForFade(obj,0.0f, 1f));
				break;
				case "BackgroundLoading":
				StartCoroutine(waitForFade(obj,1.0f, 1f));
				break;
			}
		}
		StartCoroutine(waitToDestroy(2.1f));
	}
	
	private IEnumerator waitForFade(GameObject obj, float delay, float time){
		float timeStamp = Time.realtimeSinceStartup;
	    // Real time is used here, so the delay also passes while timeScale is 0.
	    while(Time.realtimeSinceStartup<timeStamp + delay){
	         yield return null;
	     }
		Color col =  new Color(0,0,0,0);
		iTween.ColorTo(obj, col , time);
	}
	
	private IEnumerator waitToDestroy(float delay){
		yield return new WaitForSeconds(delay);
		Destroy(gameObject);
	}

}
