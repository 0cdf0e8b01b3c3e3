using UnityEngine;

/// <summary>
/// Moves a transform along a path, back and forth. It uses only the path's Points and
/// GetPointAtTime, which every IPathInterpolator answers (SimplePath throws on the others).
/// If the path moves after the start, for instance a TweenPath under the moved transform, that
/// movement is taken off again, so the route stays where it was at the start.
/// </summary>
public class PathFollower
{
	public enum MoveType
	{
		/// <summary>
		/// A round trip, first point to last and back, over and over.
		/// </summary>
		Circle
	}
	
	private readonly Transform _transform;
	private readonly IPathInterpolator _path;
	private readonly float _startTime;
	private readonly float _speed;
	
	/// <summary>
	/// Part of the round trip done, counted in round trips; 0 is the first point, 0.5 the last.
	/// </summary>
	private float _time;
	private float _length;
	private Vector3 _startPoint;
	
	/// <summary>
	/// startTime is the part of the round trip to start at. speed is world units per second for
	/// Move and radians per second for MoveCircular. The path is read only when a move starts.
	/// </summary>
	public PathFollower(Transform transform, IPathInterpolator path, float startTime, float speed)
	{
		_transform = transform;
		_path = path;
		_startTime = startTime;
		_speed = speed;
	}
	
	/// <summary>
	/// Starts the swing of MoveCircular at a random place and puts the transform there.
	/// </summary>
	public void SetRandomStartPoint()
	{
		Begin(Random.value);
		_transform.position = CircularPoint();
	}
	
	/// <summary>
	/// Starts Move at startTime and puts the transform there. Circle is the only move type.
	/// </summary>
	public void StartMove(MoveType moveType)
	{
		Begin(_startTime);
		_transform.position = Move();
	}
	
	private void Begin(float time)
	{
		Vector3[] points = _path.Points;
		_startPoint = points[0];
		_length = 0;
		for (int i = 1; i < points.Length; i++)
		{
			_length += Vector3.Distance(points[i - 1], points[i]);
		}
		
		_time = time;
	}
	
	/// <summary>
	/// Advances at speed units per second and puts target on the path.
	/// </summary>
	public void Move(Transform target)
	{
		_time += Time.deltaTime * _speed / (2 * _length);
		target.position = Move();
	}
	
	/// <summary>
	/// The current position on the path, without advancing.
	/// </summary>
	public Vector3 Move()
	{
		return PointAt(Mathf.PingPong(_time * 2, 1));
	}
	
	/// <summary>
	/// Advances as a point going round a circle at speed radians per second, seen from the side:
	/// the transform swings between the ends of the path, slowing down at each.
	/// </summary>
	public void MoveCircular(Transform target)
	{
		_time += Time.deltaTime * _speed / (2 * Mathf.PI);
		target.position = CircularPoint();
	}
	
	private Vector3 CircularPoint()
	{
		return PointAt((1 - Mathf.Cos(_time * 2 * Mathf.PI)) * 0.5f);
	}
	
	private Vector3 PointAt(float t)
	{
		return _path.GetPointAtTime(t) + (_startPoint - _path.Points[0]);
	}
}
