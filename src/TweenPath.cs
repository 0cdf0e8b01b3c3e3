/*
 * Treats the children, in sibling order, as path nodes whose world positions feed gizmo drawing,
 * iTween curve sampling and a nearest-point search over straight segments.
 */
using UnityEngine;
public partial class TweenPath : MonoBehaviour, IPathInterpolator {
	public Vector3[] Points {
		get {
			Vector3[] points = new Vector3[transform.GetChildCount()];
			for(int i = 0; i < transform.GetChildCount(); i++)
				points[i] = transform.GetChild(i).position;
			
			return points;
		}
	}
	
	public void ZeroFirstLocalPosition(){
		Transform firstPoint = transform.GetChild(0);
		if(firstPoint!=null)
			firstPoint.localPosition = Vector3.zero;
	}
	
	void OnDrawGizmos(){
		iTween.DrawPath(Points);	
	}
    public Vector3 GetPointAtTime(float t)
    {
        Transform[] nodes = new Transform[transform.GetChildCount()];
        for (int i = 0; i < transform.GetChildCount(); i++)
            nodes[i] = transform.GetChild(i);
        
        // Passes the child transforms themselves, so sampling follows their positions at call
        // time.
        return iTween.PointOnPath(nodes, t);
    }
    public Vector3 GetNormalAtTime(float t)
    {
        return Vector3.up;
    }
    public Vector3 NearestPosition(Vector3 p)
    {
        // Nearest point on the straight segments between the children.
        Vector3[] points = Points;
        // Needs at least one child, and with exactly one, that point is returned.
        Vector3 nearest = points[0];
        for (int i = 1; i < points.Length; i++)
        {
            Vector3 d = points[i] - points[i - 1];
            // Projects p onto segment i-1 to i and clamps to its ends: from (0,0,0) to (2,0,0)
            // with p at (3,1,0), the ratio 6/4 clamps to 1, giving (2,0,0).
            Vector3 q = points[i - 1] + d * Mathf.Clamp01(Vector3.Dot(p - points[i - 1], d) / d.sqrMagnitude);
            if ((q - p).sqrMagnitude < (nearest - p).sqrMagnitude)
                nearest = q;
        }
        return nearest;
    }
    public float GetWidth(float t)
    {
        // The children are bare points, so the path is a line without width.
        return 0f;
    }
}

public class TweenPathGround : TweenPath, IPathInterpolator
{
}
