/*
 * Samples a path at parameter t and finds its nearest position to a point.
 */
using UnityEngine;

public interface IPathInterpolator {
    Vector3 GetPointAtTime(float t);
    Vector3 GetNormalAtTime(float t);
    Vector3[] Points { get; }
    Vector3 NearestPosition(Vector3 p);
    float GetWidth(float t);
}
