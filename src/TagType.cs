/*
 * String constants holding Unity tag names for ground and other objects.
 */
using UnityEngine;

public class TagType
{
	public const string GROUND = "Ground";
	public const string OTHER_OBJECT = "OtherObject";
}
