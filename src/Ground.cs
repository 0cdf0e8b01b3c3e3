/*
 * Holds two GameObject references, crust and ground, hidden from the inspector.
 */
using UnityEngine;

public class Ground : MonoBehaviour
{
	[HideInInspector]
	public GameObject crust;

	[HideInInspector]
	public GameObject ground;
}
