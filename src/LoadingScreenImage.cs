/*
 * Shows one of two image variants depending on the UNLOCKED_FREEMIUM_DONATE preference. DONATE
 * images stay visible only when it is 1, and NORMAL images only when it is not. A missing key
 * reads as 0.
 */
using UnityEngine;

public class LoadingScreenImage : MonoBehaviour {

	public enum LoadingIconType
	{
		NORMAL,
		DONATE
	}
	
	public LoadingScreenImage.LoadingIconType imageType = LoadingScreenImage.LoadingIconType.NORMAL;
	
	void Awake()
	{
		if(imageType == LoadingIconType.DONATE)
		{
			if(PlayerPrefs.GetInt("UNLOCKED_FREEMIUM_DONATE") == 1)
			{
				return;
			}
			else
			{
				gameObject.renderer.enabled = false;
			}
		}
		else if(imageType == LoadingIconType.NORMAL)
		{
			if(PlayerPrefs.GetInt("UNLOCKED_FREEMIUM_DONATE") == 1)
			{
				gameObject.renderer.enabled = false;
			}
		}
	}
}
