/*
 * Moves a flower along a path every frame. Awake builds a PathFollower over either a two-point
 * vertical SimplePath (Hoover) or the child TweenPath (otherwise). Update advances it circularly
 * for Hoover. For Walk it advances along the path and then drops the flower onto the ground below.
 */
using UnityEngine;

public class FlowerMoveState : MonoBehaviour
{
	[HideInInspector]
	public MonsterMoveType moveType;
	[HideInInspector]
	public PathFollower.MoveType pathMoveType = PathFollower.MoveType.Circle;
	
	public float moveSpeedModifier = 5;
	
	private FlowerPickup flower;
	private PathFollower path;
	private TweenPath tween;
	
	private float moodCounter;
	
	private float colliderHalfHeight;
	
	private Transform moveTransform;
	
	
	private void Awake ()
	{
		tween = GetComponentInChildren<TweenPath>();
		flower = GetComponent<FlowerPickup>();
		moveTransform = flower.transform;
		// Half the collider height is later added above the ground hit, so the flower rests on the
		// surface instead of sinking into it by half its size.
		colliderHalfHeight = flower.GetComponent<Collider>().bounds.size.y * 0.5f;
		
		if(moveType == MonsterMoveType.Hoover)
		{
			Vector3[] points = new Vector3[]
			{
				transform.position , transform.position + Vector3.up
			};
			
			SimplePath simplePath = new SimplePath(points);
			path = new PathFollower(moveTransform, simplePath, 0 , 3.522535f);
		}
		else
		{
			path = new PathFollower(moveTransform , tween, 0, moveSpeedModifier);
		}
		
		
		// Hoover starts at a random point on its path and Walk starts moving at once with
		// pathMoveType; any other move type gets neither call.
		if(moveType == MonsterMoveType.Hoover)
		{
			pathMoveType = PathFollower.MoveType.Circle;
			path.SetRandomStartPoint();
		}
		else if(moveType == MonsterMoveType.Walk)
		{
			path.StartMove(pathMoveType);
		}
	}
	
	private void Start ()
	{
		
	}
	
	
	private void Update ()
	{
		if(moveType == MonsterMoveType.Walk)
		{
			path.Move(moveTransform);
		}
		else if(moveType == MonsterMoveType.Hoover)
		{
			path.MoveCircular(moveTransform);
		}
		
		if(moveType == MonsterMoveType.Walk)
		{
			Vector3 pos = path.Move();
			
			
			
			// The ray goes straight down from the path position, at most 100 units, against the
			// GroundCollision layer only; on a miss the transform keeps whatever the earlier Move
			// call left.
			int layerMask= 1 << LayerMask.NameToLayer("GroundCollision");
			
			RaycastHit hit;
			if(Physics.Raycast(pos , Vector3.down, out hit, 100, layerMask))
			{
				moveTransform.position = hit.point + (Vector3.up * colliderHalfHeight);
			}
			
			Debug.DrawLine(pos, pos + (Vector3.down * 100), Color.red);
		}
	}
}
