using UnityEngine;

public class AutoDelete : MonoBehaviour
{
	// Use this for initialization
	void Awake () {
		// Destroys its entire GameObject as soon as it is loaded or instantiated.
		Destroy(gameObject);
	}
}
