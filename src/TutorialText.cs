/*
 * On every enable, sets the text to the localized phrase "PAUSE_TUTORIAL_" plus a random 0 to 4,
 * since the integer Range excludes its upper bound.
 */
using UnityEngine;

public class TutorialText : MonoBehaviour
{
	const string TutorialKey = "PAUSE_TUTORIAL_";
	
	SpriteText text;
	
	int numTutorialTexts = 5;
	
	void Awake()
	{
		text = GetComponent<SpriteText>();
	}
	
	void OnEnable()
	{
		if(text != null)
		{
			text.Text = Localization.GetLocalizedPhrase(TutorialKey + Random.Range(0, numTutorialTexts));
		}
	}
}
