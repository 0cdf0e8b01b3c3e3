using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// On the main camera. A swipe drags the camera within the level bounds, and on release it glides
/// to the nearest snapping point. It acts only once SetCameraData has given it the bounds (fun-park
/// levels); CameraPanorama also pans over its snappings.
/// </summary>
public class CameraMover : MonoBehaviour
{
	/// <summary>
	/// Points the camera rests at, in world x and y.
	/// </summary>
	public List<Vector2> snappings = new List<Vector2>();
	
	/// <summary>
	/// Raised on every frame a swipe moves the camera.
	/// </summary>
	public TemplateDelegate<CameraMover> onMove;
	
	private Bounds _bounds;
	private Transform _camera;
	private Vector3 _startPosition;
	
	private bool _dragging;
	private bool _snapping;
	private Vector3 _snapTarget;
	private Vector3 _velocity;
	private float _snapTime = 0.3f;
	
	/// <summary>
	/// The start, where OnReset returns to, is above the first spawn point, inside the bounds.
	/// </summary>
	public void SetCameraData(Bounds bounds, Transform camera, SpawnPoint[] spawnPoints)
	{
		_bounds = bounds;
		_camera = camera;
		_startPosition = camera.position;
		
		if (spawnPoints.Length > 0)
		{
			_startPosition = Clamp(spawnPoints[0].transform.position);
		}
	}
	
	public void OnReset()
	{
		_dragging = false;
		_snapping = false;
		_velocity = Vector3.zero;
		_camera.position = _startPosition;
	}
	
	private void Update()
	{
		if (_camera == null)
		{
			return;
		}
		
		if (Input.touchCount > 0)
		{
			Touch touch = Input.GetTouch(0);
			
			if (touch.phase == TouchPhase.Moved && touch.deltaPosition.sqrMagnitude > 0)
			{
				// The view follows the finger, so the camera moves against it: one pixel is
				// 2 * orthographicSize / Screen.height world units.
				float unit = _camera.camera.orthographicSize * 2f / Screen.height;
				_camera.position = Clamp(_camera.position - (Vector3)(touch.deltaPosition * unit));
				_dragging = true;
				_snapping = false;
				
				if (onMove != null)
				{
					onMove(this);
				}
			}
			return;
		}
		
		if (_dragging)
		{
			_dragging = false;
			_snapping = snappings.Count > 0;
			_snapTarget = Clamp(NearestSnapping(_camera.position));
			_velocity = Vector3.zero;
		}
		
		if (_snapping)
		{
			_camera.position = Vector3.SmoothDamp(_camera.position, _snapTarget, ref _velocity, _snapTime);
			
			if (Vector3.Distance(_camera.position, _snapTarget) < 0.01f)
			{
				_camera.position = _snapTarget;
				_snapping = false;
			}
		}
	}
	
	private Vector3 NearestSnapping(Vector3 position)
	{
		Vector3 nearest = position;
		float best = float.MaxValue;
		
		foreach (Vector2 snapping in snappings)
		{
			float distance = (snapping - (Vector2)position).sqrMagnitude;
			if (distance < best)
			{
				best = distance;
				nearest = new Vector3(snapping.x, snapping.y, position.z);
			}
		}
		return nearest;
	}
	
	/// <summary>
	/// Keeps x and y inside the bounds and z at the camera's depth.
	/// </summary>
	private Vector3 Clamp(Vector3 position)
	{
		return new Vector3(
			Mathf.Clamp(position.x, _bounds.min.x, _bounds.max.x),
			Mathf.Clamp(position.y, _bounds.min.y, _bounds.max.y),
			_camera.position.z);
	}
}
