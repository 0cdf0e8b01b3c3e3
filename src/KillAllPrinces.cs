/*
 * Win and loss rules for a normal level. The level is won when the handler has no living Prince or
 * King among its children. Loss depends on how many pebbles in the scene are alive, attacking and
 * visible.
 */
using UnityEngine;

public class KillAllPrinces : IWinCondition
{
	private readonly MonsterHandler _handler;
	
	public KillAllPrinces(MonsterHandler handler)
	{
		_handler = handler;
	}
	
	public bool CheckWin()
	{
		if (_handler.GetNumOfType(MonsterType.Prince) == 0 &&
			_handler.GetNumOfType(MonsterType.King) == 0)
		{
			return true;
		}
		return false;
	}
	
	public bool CheckLoss()
	{
		Pebble[] pebbles = Object.FindObjectsOfType(typeof(Pebble)) as Pebble[];
		
		int attacking = 0;
		int count = 0;
		int visibleCount = 0;
		int aliveCount = 0;
		
		foreach (var pebble in pebbles)
		{
			count++;
			if(pebble.IsAlive)
			{
				aliveCount++;	
			}
			
			
			if (pebble.IsAttacking)
			{
				attacking++;
			}
			
			if (pebble.renderer.isVisible)
			{
				visibleCount++;
			}
		}
		
		Debug.Log("numAlive: " + aliveCount + ", Attack: " + attacking + ", visible: " + visibleCount +",  #test1: " + (attacking > 0) + ",  #test2: " + ((aliveCount > 1 || attacking > 0) && visibleCount > 1) + ", #test3: " + ((aliveCount > 1 || attacking > 1)));		
		
		// Loss trace: any attacking pebble blocks a loss. Otherwise, one or more alive with more
		// than one visible blocks it, and so does more than one alive. For example, alive 1 and
		// visible 1 is a loss, while alive 2 is not.
		if (attacking > 0)
		{
			return false; //we are mid-swing (pebbles stuck behind pillar) return false
		}
		
		if (aliveCount >= 1 || attacking > 0)
		{
			if (visibleCount > 1)
			{
				return false;
			}	
		}
		
		if (aliveCount > 1 || attacking > 1)
		{
			return false;
		}
		
		return true;
	}
}
