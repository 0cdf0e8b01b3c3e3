/*
 * FunPark rules: the level is won when the flower manager reports all flowers picked, and lost
 * when no spawn point has a pebble left among its children.
 */
using UnityEngine;

public class PickAllFlowers : IWinCondition
{
	private readonly FlowerManager _flowerManager;
	private readonly SpawnPoint[] _spawnPoints;
	
	public PickAllFlowers(FlowerManager flowerManager, SpawnPoint[] spawnPoints)
	{
		_flowerManager = flowerManager;
		_spawnPoints = spawnPoints;
	}
	
	public bool CheckWin()
	{
		if (_flowerManager.AllPicked)
		{
            return true;
		}
        else
        {
            foreach (var spawnPoint in _spawnPoints)
            {
                if (spawnPoint.spawns.Length > 0)
                {
                    return false;
                }
            }
        }
		
		return false;
	}
	
	/// <summary>
	/// An empty spawn point array counts as a loss straight away.
	/// </summary>
	public bool CheckLoss()
	{
		foreach (var spawnPoint in _spawnPoints)
		{
			if (spawnPoint.spawns.Length > 0)
			{
				return false;
			}
		}
		
		return true;
	}
}
