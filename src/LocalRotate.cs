/*
 * Spins its object every frame about one local axis chosen in the inspector. It turns by speed
 * each frame, so the speed of rotation depends on the frame rate.
 */
using UnityEngine;

public class LocalRotate : MonoBehaviour
{
	public enum AxisType
	{
		 x
		,y
		,z
	}
	
	public AxisType axis;
	public float speed = 0.2f;
	
	void Update ()
	{
		switch(axis)
		{
			case AxisType.x:
				transform.RotateAroundLocal(Vector3.left,speed);
				break;
			case AxisType.y:
				transform.RotateAroundLocal(Vector3.up,speed);
				break;
			case AxisType.z:
				transform.RotateAroundLocal(Vector3.forward,speed);
				break;
		}
	}
}
