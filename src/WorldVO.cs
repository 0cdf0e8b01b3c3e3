/*
 * Groups a world's levels and totals their progress. CreateLevels builds one LevelVO per
 * LevelSetting, named "<world>_<id>", loads its saved state, applies the setting's enemy totals
 * and then recomputes the world totals. LoadFromPlayerPrefs reads only the world's unlock flag,
 * while SaveToPlayerPrefs writes that flag and every level.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[System.Serializable]
public class WorldVO
{
	private readonly WorldName _name;
	private readonly List<LevelSetting> _settings;
	
	public List<LevelVO> Levels = new List<LevelVO>();
	
	public WorldVO(WorldName name, List<LevelSetting> settings)
	{
		_name = name;
		_settings = settings;
	}
	
	public string Name
	{
		get { return _name.ToString(); }
	}

	public WorldName WorldName
	{
		get { return _name; }
	}

	public int NumOfLevels
	{
		get { return Levels.Count; }
	}
	
	public int NumOfUnlockedLevels
	{
		get
		{
			int count = 0;
			foreach(var level in Levels)
			{
				count += level.IsUnlocked ? 1 : 0;
			}
			return count;
		}
	}
	
	public bool IsUnlocked { get; set; }

	public int Score { get; set; }

	public int Medals { get; set; }

	public int NumberOfEnemies { get; set; }

	public int NumberOfEnemiesCompleted { get; set; }

	public int NumTickets { get; private set; }
	
	public int WorldId
	{
		get
		{
			switch(_name)
			{
				case WorldName.Forest: return 1;
				case WorldName.Cave: return 2;
				case WorldName.Industry: return 3;
				// Worlds other than Forest, Cave and Industry get id -1.
				default: return -1;
			}
		}
	}

	public void CreateLevels()
	{
		foreach(LevelSetting setting in _settings)
		{
			LevelVO level = new LevelVO(_name + "_" + setting.Id);
			level.LoadFromPlayerPrefs();
			level.SetUp(setting);
			Levels.Add(level);
		}
		UpdateScores();
	}

	/// <summary>
	/// Sets the flags in memory only; unlike Unlock, nothing is written to PlayerPrefs here.
	/// </summary>
	public void UnlockAllLevels()
	{
		foreach(var level in Levels)
		{
			level.IsUnlocked = true;
		}
	}

	public void ResetAllLevels()
	{
		foreach(var level in Levels)
		{
			level.Reset();
		}
	}

	public LevelVO GetLevel(string id)
	{
		foreach(LevelVO level in Levels)
		{
			if(level.Name == id)
			{
				return level;
			}
		}

		return null;
	}
	
	public LevelVO GetLevel(int id)
	{
		foreach(LevelVO level in Levels)
		{
			if(level.LevelId == id)
			{
				return level;
			}
		}

		return null;
	}

	/// <summary>
	/// Returns the level after the given one in list order, matched by reference, or null when it
	/// is last or not in the list.
	/// </summary>
	public LevelVO GetNextLevel(LevelVO level)
	{
		bool isNext = false;
		foreach(var l in Levels)
		{
			if(isNext)
			{
				return l;
			}

			if(level == l)
			{
				isNext = true;
			}
		}

		return null;
	}

	public void UpdateScores()
	{
		// Totals are zeroed first, so repeated calls recompute them instead of adding to them.
		NumberOfEnemiesCompleted = 0;
		NumberOfEnemies = 0;
		Score = 0;
		NumTickets = 0;
		Medals = 0;
		foreach(LevelVO level in Levels)
		{
			NumberOfEnemies += level.NumberOfEnemies;
			NumberOfEnemiesCompleted += level.NumberOfEnemiesCompleted;
			// Adds one for each level whose NumTickets is not -1, so this counts levels, not
			// tickets.
			NumTickets += level.NumTickets == -1 ? 0 : 1;
			Score += level.Score;

			Medals += level.haveMedal ? 1 : 0;
		}
	}

	public void LoadFromPlayerPrefs()
	{
		IsUnlocked = PlayerPrefs.GetInt("world_" + _name + "_isUnlocked") == 1;
	}
	
	public void SaveToPlayerPrefs()
	{
		PlayerPrefs.SetInt("world_" + _name + "_isUnlocked", IsUnlocked ? 1 : 0);

		foreach(var level in Levels)
		{
			level.SaveToPlayerPrefs();
		}
	}

	public void Unlock()
	{
		IsUnlocked = true;
		PlayerPrefs.SetInt("world_" + _name + "_isUnlocked" , IsUnlocked ? 1 : 0);
	}
}
