/*
 * Stores the master volume in player prefs, applies it to AudioListener whenever it is set, and
 * shows either the on or the off button object every frame to match the stored value.
 */
using UnityEngine;

public class SoundButtonHelper : MonoBehaviour 
{
	public GameObject buttonOn, buttonOff;
	
	private static readonly string SoundPrefsKey = "Volume_Setting";
	public static float CurrentVolume
	{
		get //Gets the preferred volume and returns it
		{
			return PlayerPrefs.GetFloat(SoundPrefsKey, 1f);	
		}
		set //Sets the master volume
		{
			PlayerPrefs.SetFloat(SoundPrefsKey, value);
			AudioListener.volume = value;
		}
	}
	
	void OnEnable()
	{
		UpdateGraphics();
	}
	
	public void SoundOn()
	{
		CurrentVolume = 1f;
	}
	public void SoundOff()
	{
		CurrentVolume = 0f;
	}
	
	void Update () 
	{
		UpdateGraphics();
	}
	
	private void UpdateGraphics()
	{
		//Toggle the graphics
		bool soundEnabled = CurrentVolume >= 0.9f;
		buttonOn.SetActiveRecursively(soundEnabled);
		buttonOff.SetActiveRecursively(!soundEnabled);
	}
	
}
