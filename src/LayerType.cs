/*
 * Unity layer numbers kept as integer constants, for comparing against gameObject.layer.
 */
using UnityEngine;

public class LayerType
{
	public const int GROUND = 10;
	public const int ENEMY = 12;
	public const int PROJECTILE = 11;
	public const int SPEEDZONE = 15;
	public const int BOING = 19;
	public const int HUD = 29;
	public const int NO_COLLISION = 31;
	
}
