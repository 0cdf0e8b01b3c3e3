/*
 * Implements IPathInterpolator over a stored point array. It samples positions with iTween's path
 * interpolation and reports world up as the normal at every point.
 */
using UnityEngine;
using System;

public class SimplePath : IPathInterpolator
{
	private readonly Vector3[] _points;

	public SimplePath(Vector3[] points)
	{
		_points = points;
	}

	public Vector3 GetPointAtTime(float t)
	{
		return iTween.PointOnPath(_points, t);
	}

	public Vector3 GetNormalAtTime(float t)
	{
		return Vector3.up;
	}

	public Vector3 NearestPosition(Vector3 p)
	{
		throw new NotImplementedException();
	}

	public float GetWidth(float t)
	{
		throw new NotImplementedException();
	}

	public Vector3[] Points
	{
		get { return _points; }
	}
}
