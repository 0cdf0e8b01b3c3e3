// Stand-in for the RageSpline vector-spline tool: an open polyline through the public local-space
// points, with the five queries RageSplineWrapper makes.
// A spline position runs from 0 at the first point to 1 at the end, each segment an equal share.
using System.Collections.Generic;
using UnityEngine;

public class RageSpline : MonoBehaviour
{
	public List<Vector3> points = new List<Vector3>();
	public float outlineWidth = 1f;

	public int GetPointCount()
	{
		return points.Count;
	}

	/// <summary>
	/// The point at the index, in local space.
	/// </summary>
	public Vector3 GetPosition(int index)
	{
		return points[index];
	}

	/// <summary>
	/// The position at the spline position, in local space.
	/// </summary>
	public Vector3 GetPosition(float splinePosition)
	{
		if (points.Count == 1)
		{
			return points[0];
		}
		int segment;
		float u;
		FindSegment(splinePosition, out segment, out u);
		return Vector3.Lerp(points[segment], points[segment + 1], u);
	}

	/// <summary>
	/// The normal (left of the direction of travel, so up on a left-to-right line), blended
	/// between the normals at the segment's two points.
	/// </summary>
	public Vector3 GetNormalInterpolated(float splinePosition)
	{
		if (points.Count == 1)
		{
			return Vector3.up;
		}
		int segment;
		float u;
		FindSegment(splinePosition, out segment, out u);
		return Vector3.Lerp(PointNormal(segment), PointNormal(segment + 1), u).normalized;
	}

	/// <summary>
	/// The nearest position on the line to a world position, in world space.
	/// </summary>
	public Vector3 GetNearestPositionWorldSpace(Vector3 position)
	{
		Vector3 nearest = transform.TransformPoint(points[0]);
		float nearestDistance = Vector3.Distance(nearest, position);
		for (int i = 0; i < SegmentCount(); i++)
		{
			Vector3 a = transform.TransformPoint(points[i]);
			Vector3 b = transform.TransformPoint(points[i + 1]);
			Vector3 ab = b - a;
			float t = ab.sqrMagnitude > 0f ? Mathf.Clamp01(Vector3.Dot(position - a, ab) / ab.sqrMagnitude) : 0f;
			Vector3 candidate = a + ab * t;
			float distance = Vector3.Distance(candidate, position);
			if (distance < nearestDistance)
			{
				nearest = candidate;
				nearestDistance = distance;
			}
		}
		return nearest;
	}

	public float GetOutlineWidth(float splinePosition)
	{
		return outlineWidth;
	}

	private int SegmentCount()
	{
		return points.Count - 1;
	}

	private void FindSegment(float splinePosition, out int segment, out float u)
	{
		int count = SegmentCount();
		float t = Mathf.Clamp01(splinePosition);
		segment = Mathf.Min(Mathf.FloorToInt(t * count), count - 1);
		u = t * count - segment;
	}

	private Vector3 SegmentNormal(int segment)
	{
		Vector3 direction = points[segment + 1] - points[segment];
		return new Vector3(-direction.y, direction.x, 0f).normalized;
	}

	/// <summary>
	/// The mean of the normals of the segments meeting at the point.
	/// </summary>
	private Vector3 PointNormal(int index)
	{
		Vector3 normal = Vector3.zero;
		if (index > 0)
		{
			normal += SegmentNormal(index - 1);
		}
		if (index < SegmentCount())
		{
			normal += SegmentNormal(index);
		}
		return normal.normalized;
	}
}
