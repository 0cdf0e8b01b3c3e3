using UnityEngine;

public class PupilAnimator : MonoBehaviour 
{
	private Transform _transform;
	private PackedSprite _sprite;
	
	// Timer until a new target point for the pupil will be selected.
	private float _timer;
	
	// How long will the pupil stand idle.
	public float _minIdleTime = 0.3f;
	public float _maxIdleTime = 1.0f;
	
	// This one defines how far the pupil can travel from the center of the eye (radius of the area where pupil is allowed to move).
	public float _radius = 0.05f;
	
	// time during which the next target point will be reached.
	public float _moveTime = 0.1f;
	private Vector3 _initialPosition = Vector3.zero;
	private Vector3 _currentMovePoint = Vector3.zero;
	private Vector3 _speed = Vector3.zero;
	
	private void Awake()
	{
		_transform = transform;
		_initialPosition = _transform.localPosition;
		_sprite = GetComponent<PackedSprite>();
	}
   
   private void OnDisable()
   {
      _sprite.Hide(true);
   }
	
	// Selects the next target point.
	private void SetNewMovePoint()
	{
		// Picks an offset of up to _radius on each axis from the rest position; with radius 0.05 a
		// point may be 0.05 off in both x and y.
		_currentMovePoint = _initialPosition + new Vector3((Random.value * 2.0f - 1.0f) * _radius, (Random.value * 2.0f - 1.0f) * _radius, 0.0f);
		_timer = Random.Range(_minIdleTime, _maxIdleTime);
	}
	
	void Update () 
	{
		// smoothDeltaTime makes the idle timer less sensitive to frame spikes.
		_timer -= Time.smoothDeltaTime;
		if(_timer < 0)
			SetNewMovePoint();

		// SmoothDamp eases the pupil toward the target in about _moveTime seconds, with _speed
		// carrying velocity between frames.
		_transform.localPosition = Vector3.SmoothDamp(_transform.localPosition, _currentMovePoint, ref _speed, _moveTime);
	}
}
