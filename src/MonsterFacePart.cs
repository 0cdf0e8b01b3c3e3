using UnityEngine;

/// <summary>
/// A part of a monster's face (MonsterEye, MonsterMouth). StartExtraAnimation plays its extra
/// animation (the laugh on the loss screen) on its PackedSprite.
/// </summary>
[RequireComponent(typeof(PackedSprite))]
public class MonsterFacePart : MonoBehaviour
{
	public string extraAnimation = "Laugh";
	
	/// <summary>
	/// With restart the animation starts over even while it plays; otherwise a playing one goes on.
	/// </summary>
	public void StartExtraAnimation(bool restart)
	{
		PackedSprite sprite = GetComponent<PackedSprite>();
		if (restart)
		{
			sprite.PlayAnim(extraAnimation);
		}
		else
		{
			sprite.DoAnim(extraAnimation);
		}
	}
}
