/*
 * Adapts a RageSpline to IPathInterpolator by forwarding point, normal, nearest-position and width
 * queries to it.
 */
using UnityEngine;

public class RageSplineWrapper : IPathInterpolator
{
	private readonly RageSpline _rageSpline;
	
	public RageSplineWrapper(RageSpline rageSpline)
	{
		this._rageSpline = rageSpline;
	}
	
	Vector3 IPathInterpolator.GetPointAtTime(float t)
	{
		return _rageSpline.GetPosition(t);
	}
	
	Vector3 IPathInterpolator.GetNormalAtTime(float t)
	{
		return _rageSpline.GetNormalInterpolated(t);
	}
	
	Vector3[] IPathInterpolator.Points
	{
		get
		{
			// Calls GetPosition at each whole index from 0 to the point count minus one, and
			// builds a new array on every read.
			var points = new Vector3[_rageSpline.GetPointCount()];
			for(int i = 0; i < points.Length; i++)
			{
				points[i] = _rageSpline.GetPosition(i);
			}
			return points;
		}
	}
	
	Vector3 IPathInterpolator.NearestPosition(Vector3 pos)
	{
		return _rageSpline.GetNearestPositionWorldSpace(pos);
	}

	public float GetWidth(float t)
	{
		return _rageSpline.GetOutlineWidth(t);
	}
}
