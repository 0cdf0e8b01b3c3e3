using UnityEngine;

/// <summary>
/// Child of the Level marking the area the camera centre may move in: a box centred on this
/// transform, its localScale giving width and height. currentSize is the level's world size, also
/// published as CurrentWorldSize for scripts that have no reference to the bounds.
/// </summary>
public class CameraBounds : MonoBehaviour
{
	public enum WorldSize
	{
		Small,
		Medium,
		Big
	}
	
	/// <summary>
	/// Set in Awake, so every Start in the level reads this level's size. Big leaves launch forces
	/// unscaled (Attacker, ProjectileEye).
	/// </summary>
	public static WorldSize CurrentWorldSize = WorldSize.Big;
	
	public WorldSize currentSize = WorldSize.Big;
	
	private void Awake()
	{
		CurrentWorldSize = currentSize;
	}
	
	public Bounds GetBounds()
	{
		return new Bounds(transform.position, transform.localScale);
	}
}
