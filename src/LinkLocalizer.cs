/*
 * Sets a UIBtnWWW button's URL to the localized phrase for linkKey, at once if localization is
 * ready and again on each OnLocalized event.
 */
using UnityEngine;

public class LinkLocalizer : MonoBehaviour 
{
	public string linkKey= string.Empty;
	
	private UIBtnWWW button;
	
	void Awake () 
	{
		Setup();
	}
	
	void Setup () 
	{
		button = this.GetComponent<UIBtnWWW>();
        
		if (button != null)
		{
			if (Localization.isReady) 
			{ 
				OnLocalized();
			}
			Localization.OnLocalized += OnLocalized;
		}
	}
	
	void OnDestroy()
	{
		Localization.OnLocalized -= OnLocalized;
	}
	
	void OnLocalized()
	{
		if (button != null)
		{
			button.URL = Localization.GetLocalizedPhrase(linkKey);
		}
	}
}
