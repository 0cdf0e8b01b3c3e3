/*
 * Holds one BackgroundColor choice, defaulting to Forest, with no behavior.
 */
using UnityEngine;

public class BackgroundColorComponent : MonoBehaviour {
	
	public BackgroundColorChanger.BackgroundColor _color = BackgroundColorChanger.BackgroundColor.Forest;
}
