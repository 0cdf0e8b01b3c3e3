/*
 * Holds the pebbles queued at one spawn point as its children and lines them up on the ground.
 * Once PrefabManager exists, Start places the pebbles by raycast, hooks each one's start callback
 * and keeps a list of them for restarts. When a pebble starts, it is detached and launched. After
 * restartDelay, each remaining pebble gets SetMoveUpALevel with its ground point from
 * ArrangeSpawns and a growing delay. Order everywhere comes from ReOrder, and sortIndexOffline
 * keeps the order that Restart restores.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/*
 * class to hold initial pebbles
*/
public class SpawnPoint : MonoBehaviour 
{
	/// <summary>
	/// Ground points found by ArrangeSpawns, in pebble order. MakeReady reads spawnPoints[i] for
	/// the i-th pebble, so it needs one hit per pebble.
	/// </summary>
	public List<Vector3> spawnPoints = new List<Vector3>();
	/// <summary>
	/// Spacing between queued pebbles. Its sign also picks the launch direction in OnPebbleStarted.
	/// </summary>
	public float spawnOffset = 2f;
    
	/// <summary>
	/// Snapshot of the children taken in Start, so Restart can reclaim pebbles that have been
	/// detached.
	/// </summary>
	private List<Pebble> ownedPebbles;
	/// <summary>
	/// Seconds between a launch and the queue moving up.
	/// </summary>
	private float restartDelay = 0.35f;
	
	public SpawnState state
    {
        get; private set;
    }
    
    public enum SpawnState
    {
        Ready,
        Played
    }
    
    /// <summary>
    /// Linear search of the current children only.
    /// </summary>
    public bool HasPebble(Pebble searchPebble)
    {
        foreach (var pebble in spawns)
        {
            if (pebble == searchPebble)
                return true;
        }
        return false;
    }
	
    /// <summary>
    /// Calls GetComponentsInChildren on each access, so a launched pebble drops out once it is
    /// detached.
    /// </summary>
    public Pebble[] spawns
    {
        get { return transform.GetComponentsInChildren<Pebble>(); }
    }
	
	/// <summary>
	/// Sorts in ascending order of sortIndex.
	/// </summary>
	private int sortPebbles(Pebble x, Pebble y)
    {
        if (x.sortIndex > y.sortIndex)
            return 1;
        if (x.sortIndex < y.sortIndex)
            return -1;
        else
            return 0;
    }

	public List<Pebble> GetOrderedList()
	{
		return ReOrder(spawns);
	}
	
	
	/// <summary>
	/// Sorts by sortIndex and rewrites the indices as 0 to n-1, so 0, 2, 5 become 0, 1, 2.
	/// List.Sort is not stable, so pebbles with equal indices may come out in either order.
	/// </summary>
	private List<Pebble> ReOrder(IEnumerable<Pebble> list)
	{
		List<Pebble> orderedList = new List<Pebble>();
		orderedList.AddRange(list);
		orderedList.Sort(sortPebbles);
		
		for (int i = 0; i < orderedList.Count; i++)
        {
            orderedList[i].sortIndex = i;
        }
		return orderedList;
	}
	
	public void addPebble(Pebble pebble)
	{
		// A pebble already parented here, for example the third of three children, gets index 2
		// and sorts last.
		pebble.sortIndex = spawns.Length - 1;
        pebble.sortIndexOffline = pebble.sortIndex;
		
		ReOrder(spawns);	
	}
	
	/// <summary>
	/// Renumbers the remaining pebbles and copies the result into sortIndexOffline, so a later
	/// Restart restores this compacted order.
	/// </summary>
	public void removePebble()
	{
		List<Pebble> orderedList = ReOrder(spawns);
        
        for (int i = 0; i < orderedList.Count; i++)
        {
            orderedList[i].sortIndexOffline = orderedList[i].sortIndex;
        }	
	}

	//silly hack to avoid NPE
	IEnumerator Start()
    {
        while (PrefabManager.Instance == null) 
        {
            yield return null;
        }
		
		state = SpawnState.Ready;
        ArrangeSpawns();
		SetupCallbacks();
		// Taken after arranging; Restart uses this list, so it needs Start to have finished.
		ownedPebbles = new List<Pebble>(spawns);
		
		
	}

	public void Restart()
	{
        // StopCoroutine by name only stops coroutines that were started by name, which is how
        // OnPebbleStarted starts MakeReady. Any pending queue move is cancelled.
        StopCoroutine("MakeReady");
		foreach (var pebble in ownedPebbles)
		{
			// Reparenting first lets spawns find launched pebbles again before ArrangeSpawns runs.
			pebble.transform.parent = transform;
			pebble.Restart();
			pebble.sortIndex = pebble.sortIndexOffline;
		}
		
		ArrangeSpawns();
		Activate();
	}

	public void Activate()
	{
		var orderedSpawns = ReOrder(spawns);
		
		// Only the first pebble in order is set to wait for attack; with no pebbles, nothing
		// happens.
		if (orderedSpawns.Count > 0)
		{
			orderedSpawns[0].SetWaitForAttack();
		}
	}

	//setup the points (make sure we don't spawn in mid-air)
	public void ArrangeSpawns()
	{
		spawnPoints.Clear();
		
		// Offsets run 0, then spawnOffset times 1.5, then one spawnOffset more each time. With 2,
		// that gives 0, 3, 5, 7.
		int i = 0;
		float offset = 0f;
		foreach (var pebble in ReOrder(spawns))
		{
			var groundMask = 1 << LayerMask.NameToLayer("GroundCollision");
			if (i == 1)
            {
				offset += spawnOffset * 1.5f;
            }
            else if (i > 1)
            {
				offset += spawnOffset;
            }
			
			RaycastHit hitInfo;
			// Casts down as far as 100 units, starting two units above the point shifted right by
			// offset, and hits only the GroundCollision layer. A miss leaves that pebble where it
			// was and adds no ground point.
			if (Physics.Raycast(transform.position + (Vector3.up * 2f) + (Vector3.right * offset), Vector3.down, out hitInfo, 100f, groundMask))
			{
				// z is fixed at -4, and the pebble is tilted to match the ground normal.
				pebble.transform.position = new Vector3(hitInfo.point.x, hitInfo.point.y, -4);
				pebble.transform.up = hitInfo.normal;
				spawnPoints.Add(hitInfo.point);
			}
			i++;
		}
	}
    
	private void SetupCallbacks()
	{
		foreach (var pebble in spawns)
		{
			pebble.InitializeCallbacks(OnPebbleStarted);
		}
	}

	private void OnPebbleStarted(Pebble pebble)
	{
		pebble.transform.parent = null;
		
		// A positive spawnOffset launches toward -x with forward spin; otherwise the pebble goes
		// toward +x with back spin. Both use impulses, of 130 and 90.
		Vector3 launchDirection = spawnOffset > 0f ? new Vector3(-1f, 0.5f, 0f) : new Vector3(1f, 0.5f, 0f); 
		Vector3 spinAxis = spawnOffset > 0f ? Vector3.forward : Vector3.back;

		pebble.transform.rigidbody.AddForce(launchDirection * 130, ForceMode.Impulse);
		pebble.transform.rigidbody.AddTorque(spinAxis * 90, ForceMode.Impulse);
		
		// Started by name so that Restart can stop it.
		StartCoroutine("MakeReady");
	}
	
	private IEnumerator MakeReady()
	{
		yield return new WaitForSeconds(restartDelay);
		
        state = SpawnState.Ready;
		List<Pebble> pebbleList = ReOrder(spawns);
		
		float delay = 0f;
		for (int i = 0; i < pebbleList.Count; i++)
		{
			// The first pebble gets true, and the delays run 0, 0.5, 1 and so on down the queue.
			pebbleList[i].SetMoveUpALevel(i == 0, spawnPoints[i], delay);
			delay += 0.5f;			
		}
	}
}
