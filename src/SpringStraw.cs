using UnityEngine;

/// <summary>
/// Holds configuration only and has no behaviour of its own.
/// </summary>
public class SpringStraw : MonoBehaviour {
	public enum StrawType {
		StrawGrass,
		StrawDryGrass
	}

	public GameObject obj; // model bend when weighted
	
	/// <summary>
	/// Hidden from the Inspector, so it keeps StrawGrass unless code sets it.
	/// </summary>
	[HideInInspector]
	public StrawType strawType;

	public Vector3 endPos = Vector3.right; // the end position of the sprite

	public int numSegments = 5; // how many segments do you want the sprite to have between the start and end position?
	public float segmentOffset = 2; // how far apart should our segments be
	
	public float scale = 1f; // in units, how does this scale down the model

}
