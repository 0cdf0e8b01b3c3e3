/*
 * Fills a SpriteText, or failing that the object's legacy guiText, with the localized phrase for
 * phraseKey. The text is set at once if localization is already ready, and again on every
 * OnLocalized event. OnDestroy removes both possible handlers.
 */
using UnityEngine;

public class GuiTextLocalizer : MonoBehaviour 
{
	public string phraseKey= string.Empty;
	
	private SpriteText text;
	private bool isComplete = false;
	
	void Awake () 
	{
		if (isComplete) { return; }
		setupText();
	}
	
	void setupText () 
	{
		text = this.GetComponent<SpriteText>();
		
		// SpriteText wins when both components are present.
		if (text != null)
		{
			if (Localization.isReady) 
			{ 
				OnLocalized();
			}
			Localization.OnLocalized += OnLocalized;
		}
		else
		{
			if (guiText != null)
			{
				if (Localization.isReady) 
				{ 
					OnGuiTextLocalized();
				}
				Localization.OnLocalized += OnGuiTextLocalized;
			}
		}
	}
	
	void OnDestroy()
	{
		Localization.OnLocalized -= OnGuiTextLocalized;
		Localization.OnLocalized -= OnLocalized;
	}
	
	void OnLocalized()
	{
		if (text != null)
		{
			text.Text = Localization.GetLocalizedPhrase(phraseKey);
			text.UpdateMesh();
		}
	}
	
	void OnGuiTextLocalized()
	{
		guiText.text = Localization.GetLocalizedPhrase(phraseKey);
	}
}
