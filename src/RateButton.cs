using UnityEngine;

/// <summary>
/// Randomly show one of it's two childs
/// </summary>
public class RateButton : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		// One of the two child buttons, chosen at random, stays enabled; the other is disabled.
		UIButton[] buttons = GetComponentsInChildren<UIButton>();
		int shown = Random.Range(0, 2);
		int child = 0;
      
		foreach(UIButton button in buttons)
		{
			if (button.transform.parent == transform && child++ != shown)
			{
				button.SetControlState(UIButton.CONTROL_STATE.DISABLED);
			}
		}
		
	}
}
