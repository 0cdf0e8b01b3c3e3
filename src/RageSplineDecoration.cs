/*
 * Runs in edit mode as well; Build shows the given mesh by making it the MeshFilter's shared mesh.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof( MeshRenderer))]
[RequireComponent(typeof( MeshFilter))]
public class RageSplineDecoration : MonoBehaviour
{
	public float offsetInNormal = 0;
	public int numSamplings = 20;
	
	public void Build(Mesh mesh)
	{
		MeshFilter filter = GetComponent<MeshFilter>();
		filter.sharedMesh =  mesh;
	}
}
