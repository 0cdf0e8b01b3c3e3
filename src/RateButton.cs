using UnityEngine;

/// <summary>
/// Randomly show one of it's two childs
/// </summary>
public class RateButton : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		// Each child button independently has a 50% chance of being disabled, so both, one or
		// neither may stay enabled.
		UIButton[] buttons = GetComponentsInChildren<UIButton>();
      
		foreach(UIButton button in buttons)
		{
			if (Random.Range(0, 2) == 0)
			{
				button.SetControlState(UIButton.CONTROL_STATE.DISABLED);
			}
		}
		
	}
}
