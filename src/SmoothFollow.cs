using UnityEngine;

/// <summary>
/// Added to the main camera in fun-park levels. When a pebble starts rolling it takes the camera
/// from the CameraMover and follows the pebble, staying inside the level's CameraBounds, so a
/// pebble leaving the level leaves the screen. The round's end hands the camera back.
/// </summary>
public class SmoothFollow : MonoBehaviour
{
	private float _smoothTime = 0.3f;
	
	private Transform _target;
	private Vector3 _velocity;
	private Bounds _bounds;
	private CameraMover _cameraMover;
	
	private void Start()
	{
		_cameraMover = GetComponent<CameraMover>();
		_bounds = (FindObjectOfType(typeof(CameraBounds)) as CameraBounds).GetBounds();
		
		foreach (Pebble pebble in FindObjectsOfType(typeof(Pebble)) as Pebble[])
		{
			pebble.rollingState.onStart += OnPebbleStart;
		}
	}
	
	private void OnPebbleStart(Pebble pebble)
	{
		_target = pebble.transform;
		_velocity = Vector3.zero;
		_cameraMover.enabled = false;
	}
	
	private void LateUpdate()
	{
		if (_target == null)
		{
			return;
		}
		
		Vector3 goal = new Vector3(
			Mathf.Clamp(_target.position.x, _bounds.min.x, _bounds.max.x),
			Mathf.Clamp(_target.position.y, _bounds.min.y, _bounds.max.y),
			transform.position.z);
		transform.position = Vector3.SmoothDamp(transform.position, goal, ref _velocity, _smoothTime);
	}
	
	/// <summary>
	/// Stops following; the camera stays where it is.
	/// </summary>
	public void OnRoundDone(bool done)
	{
		_target = null;
	}
	
	/// <summary>
	/// Stops following and lets the CameraMover take swipes again.
	/// </summary>
	public void ReturnControl()
	{
		_target = null;
		_cameraMover.enabled = true;
	}
}
