/*
 * Clicking the object hands it to physics gravity and plays its Attack sprite animation.
 */
using UnityEngine;

public class SetInRoll : MonoBehaviour {
	
	PackedSprite packedSprite;
	
	void Start () {
		packedSprite = GetComponent<PackedSprite>();
	}
	
	void OnMouseDown()
	{
		rigidbody.isKinematic = false;
		rigidbody.useGravity = true;
		packedSprite.PlayAnim("Attack");
	}
	
}
