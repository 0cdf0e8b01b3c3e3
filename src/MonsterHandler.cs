/*
 * Tracks the monsters of a normal level. After waiting for the main camera, it registers every
 * Monster in the scene by type, attaches itself to each one and prepares golden tickets. Kills are
 * tallied per type into levelState, hits are forwarded through onMonsterHit, and picking up a
 * ticket unlocks it and records its id. Counts for win checks come from monsters, which reads the
 * handler's own children, while kill tallies use the scene-wide registry built by SetMonsters.
 * OnMonsterKilled depends on that registry, so it must only run after setup has finished.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine;

public class MonsterHandler : MonoBehaviour
{
	public VoidDelegate onMonsterHit;
    public TemplateDelegate<Monster> onMonsterKilled;
	
	public LevelState levelState = new LevelState();
	private Dictionary<MonsterType, List<Monster>> _monsters;
	
	/// <summary>
	/// Read fresh from this object's children on each access.
	/// </summary>
	public Monster[] monsters
	{
		get { return GetComponentsInChildren<Monster>(); }
	}

	void Awake ()
	{
		StartCoroutine(setup());
	}
	
	private IEnumerator setup()
	{
		//we need to do this because
		//[MainMenu] awake/init places the camera in the menu
		//only after that we can find the camera by name (main)
		while (Camera.mainCamera == null || Camera.mainCamera.name != "Camera Main")
		{
			yield return null;
		}
		
		// FindSceneObjectsOfType searches the scene, not just this object's children.
		SetMonsters(FindSceneObjectsOfType(typeof(Monster)) as Monster[]);
		
        SetupTickets();
	}
    
	/// <summary>
	/// Counts living monsters of one type by walking the child hierarchy again. For example, two
	/// Princes with one killed gives 1.
	/// </summary>
	public int GetNumOfType(MonsterType type)
	{
		int numMonsters = 0;
		foreach (Monster monster in monsters)
		{
			if (monster.type == type && !monster.isKilled)
			{
				numMonsters++;	
			}
		}
		return numMonsters;
	}
	
	/// <summary>
	/// Where MonsterHit was subscribed to onHit, it is removed before AttachToHandler runs again.
	/// Where it was not subscribed, the removal does nothing.
	/// </summary>
	private void SetMonsters(Monster[] monsters)
	{
		foreach (Monster monster in monsters)
		{
			monster.onHit -= MonsterHit;
		}
		
		// Rebuilt from scratch, so monsters from an earlier call that are absent now are dropped.
		_monsters = new Dictionary<MonsterType, List<Monster>>();
		
		foreach (Monster monster in monsters)
		{
			monster.AttachToHandler(this);
			
			if (!_monsters.ContainsKey(monster.type))
			{
				_monsters[monster.type] = new List<Monster>();
			}
			
			_monsters[monster.type].Add(monster);
		}
	}
	
	/// <summary>
	/// Counts a kill only for a monster registered in _monsters. An unregistered monster of a known
	/// type is ignored, and a type with no registered monster throws.
	/// </summary>
	public void OnMonsterKilled(Monster monster)
	{
		if (_monsters.ContainsKey(monster.type))
		{
			if (_monsters[monster.type].Contains(monster) && levelState != null)
			{
				levelState.NumMonstersKilled[monster.type]++;
			}	
		}
		else
		{
			throw new UnityException("Killed monster that does not exist");	
		}
	}
    
    public void MonsterHit(Monster monster)
    {
        if (onMonsterHit != null)
        {
            onMonsterHit();   
        }
    }
    
    
    private void SetupTickets()
    {
        var tickets = FindObjectsOfType(typeof(GoldenTicket)) as GoldenTicket[];
        
        foreach (var ticket in tickets)
        {
            // Already-unlocked tickets are removed from the level; only the rest get a pickup
            // callback.
            if (TicketVO.IsTicketUnlocked(ticket.tickedId))
            {
                Destroy(ticket.gameObject);
            }
            else
            {
                ticket.AttachPickedUp(OnTickedPickedUp);
            }
        }
    }
    
    private void OnTickedPickedUp(GoldenTicket ticket)
    {
        TicketVO.UnlockTicket(ticket.tickedId);
        // This id stays set until it is replaced, because LevelState.reset does not touch it.
        levelState.gotTicketId = ticket.tickedId;
    }
}
