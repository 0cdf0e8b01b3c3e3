/*
 * Draws its sphere collider as an editor gizmo, then removes the collider when play starts.
 */
using UnityEngine;

public class Node : MonoBehaviour {

	void OnDrawGizmos () {
	  if (collider != null)
	  {
		  SphereCollider sphere = (SphereCollider)collider;
		  
		  Gizmos.DrawSphere(transform.position, sphere.radius);
	  }
	}

    void Awake()
    {
        Destroy(collider);
    }
}
