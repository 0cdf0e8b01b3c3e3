using UnityEngine;

/// <summary>
/// On the main camera. Shakes it with a random offset that fades out; the offset is taken back at
/// the start of each frame, so scripts moving the camera work on its unshaken position.
/// </summary>
public class CameraShake : MonoBehaviour
{
	private const float ClusterShakeTime = 0.4f;
	private const float ClusterShakeStrength = 0.3f;
	
	private float _timeLeft;
	private Vector3 _offset = Vector3.zero;
	
	/// <summary>
	/// A cluster burst; a new burst restarts the shake.
	/// </summary>
	public void ShakeClusterCollision()
	{
		_timeLeft = ClusterShakeTime;
	}
	
	private void Update()
	{
		transform.position -= _offset;
		_offset = Vector3.zero;
	}
	
	private void LateUpdate()
	{
		if (_timeLeft <= 0)
		{
			return;
		}
		
		_timeLeft -= Time.deltaTime;
		float strength = ClusterShakeStrength * Mathf.Max(_timeLeft, 0) / ClusterShakeTime;
		_offset = new Vector3(Random.Range(-strength, strength), Random.Range(-strength, strength), 0);
		transform.position += _offset;
	}
}
