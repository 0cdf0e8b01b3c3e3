/*
 * Swings the assigned camera along x between points width units either side of (0, 0, -20), easing
 * toward the current target and swapping targets when within 5 units of it. While useForReset is
 * set, the camera is pinned at the start point instead.
 */
using UnityEngine;

public class BackgroundMover : MonoBehaviour {
	
	private int direction = 0;
	public Camera moveCamera;
	public float width = 50f;
	public float speed = 0.2f;
	
	private Vector3 leftPos = Vector3.zero;
	private Vector3 rightPos = Vector3.zero;
	private Vector3 target = Vector3.zero;
	private Vector3 startPos = Vector3.zero;
	
	public bool useForReset = true;
	
	// Use this for initialization
	void Start () {
		startPos = new Vector3(0, 0, -20);
		leftPos = startPos - Vector3.right *  width;
		rightPos = startPos + Vector3.right * width;
		
		rightPos.z = leftPos.z = -20;
		
		direction = 1;
		target = rightPos;
	}
	
	// Update is called once per frame
	void Update () {
		if (useForReset) {
			moveCamera.transform.position = startPos;
			return;
		}
		
		// Lerp by deltaTime * speed covers a fraction of the remaining gap each frame, so the
		// camera slows near the target; with width 50 the swap fires once x passes 45.
		moveCamera.transform.position = Vector3.Lerp(moveCamera.transform.position, target, Time.deltaTime * speed);
		
		float distance = moveCamera.transform.position.x - target.x;
		
		if (distance > -5 && direction == 1 || distance < 5 && direction == -1) {
			Debug.Log("swap");
			if (direction == 1) {
				direction = -1;
				target = leftPos;
			} else {
				direction = 1;
				target = rightPos;
			}
		}
	}
}
