/*
 * Holds one level's enemy totals, best results, unlock state and medal. The name is split on '_'
 * to get LevelId, and SetUp copies the totals from a LevelSetting. UpdateLevelStats only ever
 * raises the completed counts and the score. Load and Save move the same six values to and from
 * PlayerPrefs under keys built from the level name.
 */
using UnityEngine;

[System.Serializable]
public class LevelVO
{
	private readonly string _name = string.Empty;
	
	public LevelVO(string name)
	{
		_name = name;
		string[] stringParts = _name.Split('_');
		
		// A name with exactly one underscore, such as "Forest_3", gives LevelId 3; any other count
		// leaves LevelId at 0, and a non-numeric second part makes int.Parse throw.
		if(stringParts.Length == 2)
		{
			LevelId = int.Parse(stringParts[1]);	
		}
	}
	
	public string Name
	{
		get { return _name; }
	}

	public int NoeNormal { get; private set; }

	public int NoeNormalCompleted { get; private set; }

	public int NoeKings { get; private set; }
	
	public int NoeKingsCompleted { get; private set; }

	public int NoePrinces { get; private set; }

	public int NoePrincesCompleted { get; private set; }

	public int NumberOfEnemies
	{
		get { return NoeNormal + NoeKings + NoePrinces; }
	}
	
	public int NumberOfEnemiesCompleted
	{
		get {return NoeNormalCompleted + NoePrincesCompleted + NoeKingsCompleted; }
	}

	public bool IsUnlocked { get; set; }
	
	public int Score { get; set; }

	public int NumTickets { get; private set; }
	
	public int LevelId { get; private set; }
	
	public bool haveMedal { get; set; }
	
	
	public void SetUp(LevelSetting setting)
	{
		NoeKings = setting.NumKings;
		NoeNormal = setting.NumNormal;
		NoePrinces = setting.NumPrinces;

		NumTickets = setting.tickets.Length;
	}

	/// <summary>
	/// Clears progress and locks the level in memory only; nothing reaches PlayerPrefs until
	/// SaveToPlayerPrefs runs.
	/// </summary>
	public void Reset()
	{
		IsUnlocked = false;
		
		haveMedal = false;
		NoeNormalCompleted = 0;
		NoeKingsCompleted = 0;
		NoePrincesCompleted = 0;
		Score = 0;
	}
	
	public void Unlock()
	{
		IsUnlocked = true;
		PlayerPrefs.SetInt("lvl_" + _name + "_isUnlocked" , IsUnlocked ? 1 : 0);
	}
	
	public void UpdateLevelStats(LevelState levelState)
	{
		// Each count keeps the better of the stored and new values, so a worse run never lowers a
		// record; for example, 4 stored kings and 2 killed now keeps 4.
		NoeNormalCompleted = Mathf.Max(NoeNormalCompleted, levelState.NumMonstersKilled[MonsterType.Normal]);
		NoeKingsCompleted = Mathf.Max(NoeKingsCompleted, levelState.NumMonstersKilled[MonsterType.King]);
		NoePrincesCompleted = Mathf.Max(NoePrincesCompleted, levelState.NumMonstersKilled[MonsterType.Prince]);
		Score = Mathf.Max(Score, levelState.Score);
		
		// Once earned, the medal stays. It is earned when this run's total kills equal the level's
		// enemy total from SetUp.
		if(!haveMedal)
		{
			haveMedal = levelState.TotalNumberOfMonstersKilled == NumberOfEnemies;
		}
	}

	public void LoadFromPlayerPrefs()
	{
		NoeNormalCompleted = PlayerPrefs.GetInt("lvl_" + _name + "_noeNormalCompleted", 0);
		NoeKingsCompleted = PlayerPrefs.GetInt("lvl_" + _name + "_noeKingsCompleted", 0);
		NoePrincesCompleted = PlayerPrefs.GetInt("lvl_" + _name + "_noePrincesCompleted", 0);
		IsUnlocked = PlayerPrefs.GetInt("lvl_" + _name + "_isUnlocked", 0) == 1 ? true : false;
		Score = PlayerPrefs.GetInt("lvl_" + _name + "_score", 0);
		haveMedal = PlayerPrefs.GetInt("lvl_" + _name + "_haveMedal", 0) == 1 ? true : false;
	}

	public void SaveToPlayerPrefs()
	{
		PlayerPrefs.SetInt("lvl_" + _name + "_noeNormalCompleted", NoeNormalCompleted);
		PlayerPrefs.SetInt("lvl_" + _name + "_noeKingsCompleted", NoeKingsCompleted);
		PlayerPrefs.SetInt("lvl_" + _name + "_noePrincesCompleted", NoePrincesCompleted);
		PlayerPrefs.SetInt("lvl_" + _name + "_isUnlocked" , IsUnlocked ? 1 : 0);
		PlayerPrefs.SetInt("lvl_" + _name + "_score", Score);
		PlayerPrefs.SetInt("lvl_" + _name + "_haveMedal", haveMedal ? 1 : 0);
	}
	
	public void SetupTempObject()
	{
		NoeNormalCompleted = 0;
		NoeKingsCompleted = 0;
		NoePrincesCompleted = 0;
		IsUnlocked = true;
		Score = 0;
		haveMedal = false;
	}
}
