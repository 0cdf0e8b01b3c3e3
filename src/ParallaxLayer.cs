/*
 * Once the "Camera Main" camera is found, each frame moves the layer by the camera's movement,
 * scaled per axis by parallaxSpeed. For example, a camera move of 2 in x with parallaxSpeed.x 0.5
 * shifts the layer 1 unit along its own x axis.
 */
using UnityEngine;
using System.Collections;

public class ParallaxLayer : MonoBehaviour
{
    public Camera ParallaxCamera;

    public Vector3 parallaxSpeed = Vector2.one;

    Vector3 lastCamPosition = Vector3.zero;
	
	void Start()
	{
		StartCoroutine(FindCam());
	}
	IEnumerator FindCam()
	{
		while (Camera.mainCamera == null || Camera.mainCamera.name!="Camera Main") yield return null;
		ParallaxCamera = Camera.mainCamera;
		lastCamPosition = ParallaxCamera.transform.position;
	}
    void LateUpdate()
    {
		// ParallaxCamera stays unset until FindCam finishes, and until then the layer does not
		// move.
		if(!ParallaxCamera) return;
        Vector3 lastCamDiff = ParallaxCamera.transform.position-lastCamPosition;

        transform.Translate(new Vector3(lastCamDiff.x*parallaxSpeed.x, lastCamDiff.y*parallaxSpeed.y, lastCamDiff.z*parallaxSpeed.z));
        // Storing this position means the next frame's difference counts only new camera movement.
        lastCamPosition = ParallaxCamera.transform.position;
    }
}
