/*
 * Keeps one persistent save object that builds the world list from the level file settings and
 * stored player preferences, tracks which world and level are selected, and sums the total score.
 * The first read of Instance creates a GAME_SAVE object that survives scene loads, runs LoadData
 * and then SetDefaultWorldAndLevel, so callers get a populated list with a default selection.
 * Menus and the HUD change the selection through the SetCurrent methods or LoadNextLevel, and
 * SaveLevel writes a finished level's stats back and reports them.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameSave : MonoBehaviour {

    private static GameSave _instance = null;
	
	/// <summary>
	/// Built once by LoadData in the order Forest, Cave, Industry, skipping any world the level
	/// file lacks.
	/// </summary>
	private List<WorldVO> worlds;
	private List<LevelVO> levels;
	private List<FunParkLevelSetting> _funPaks;
	
	public int TotalScore;

    public List<FunParkLevelSetting> FunParks
	{
		get
		{
			return _funPaks;
		}
	}
	
	private LevelVO selectedLevel;
	private WorldVO selectedWorld;
    /// <summary>
    /// True after SetDefaultWorldAndLevel, false once SetCurrentWorld or SetCurrentLevel(LevelVO)
    /// picks something.
    /// </summary>
    public bool usingDefault = true;

    public LevelVO SelectedLevel
	{
		get
		{
			return selectedLevel;
		}
	}

	public WorldVO SelectedWorld
	{
		get
		{
			return selectedWorld;
		}
	}
	
	/// <summary>
	/// LoadData must run before SetDefaultWorldAndLevel, which reads worlds[0]; DontDestroyOnLoad
	/// keeps this same instance across scene changes.
	/// </summary>
	public static GameSave Instance
	{
		get
		{
			if (_instance == null)
            {
                GameObject saveObject = new GameObject("GAME_SAVE");
                _instance = saveObject.AddComponent<GameSave>();
                _instance.LoadData();
                _instance.SetDefaultWorldAndLevel();
                DontDestroyOnLoad(saveObject);
            }
			
			return _instance;
		}
	}

	/// <summary>
	/// Locks every world and level, writes that to player preferences and locks TicketVO entries 1
	/// to 9. Clearing worlds makes LoadData rebuild the list from the reset preferences rather than
	/// keep the old objects, and the selection returns to the default.
	/// </summary>
	public void Reset()
	{
        foreach (WorldVO w in worlds)
		{
			w.IsUnlocked = false;
			
			w.ResetAllLevels();
			w.UpdateScores();
            w.SaveToPlayerPrefs();
		}

		TicketVO.LockTicket(1);
		TicketVO.LockTicket(2);
		TicketVO.LockTicket(3);
		TicketVO.LockTicket(4);
		TicketVO.LockTicket(5);
		TicketVO.LockTicket(6);
		TicketVO.LockTicket(7);
		TicketVO.LockTicket(8);
		TicketVO.LockTicket(9);

		worlds = null;

        _instance.LoadData();
        _instance.SetDefaultWorldAndLevel();
	}

    public void SaveData()
    {
        foreach (WorldVO w in worlds)
        {
            w.SaveToPlayerPrefs();
        }
    }

	/// <summary>
	/// The local levels hides the field of the same name. _funPaks is replaced on every call, but
	/// worlds is only built while it is null, so later calls just recompute scores.
	/// </summary>
	private void LoadData()
	{
		Dictionary<string, List<LevelSetting>> levels;
        LevelFileParser.GetFileSettings(out levels, out _funPaks);
		
		if (worlds == null)
		{
			worlds = new List<WorldVO>();
			
			if (levels.ContainsKey(WorldName.Forest.ToString()))
			{
				worlds.Add(new WorldVO(WorldName.Forest, levels[WorldName.Forest.ToString()]));
			}
			
			if (levels.ContainsKey(WorldName.Cave.ToString()))
			{
				worlds.Add(new WorldVO(WorldName.Cave, levels[WorldName.Cave.ToString()]));
			}
			
			if (levels.ContainsKey(WorldName.Industry.ToString()))
			{
				worlds.Add(new WorldVO(WorldName.Industry, levels[WorldName.Industry.ToString()]));
			}
			
			foreach (WorldVO world in worlds)
			{
				world.CreateLevels();
                world.LoadFromPlayerPrefs();
				
				if (Settings.ForceUnlockLevels)
				{
					world.IsUnlocked = true;
					world.Levels[0].IsUnlocked = true;
					world.UnlockAllLevels();
				}
			}
			
			// Whatever the preferences hold, the first world and its first level end up unlocked.
			worlds[0].IsUnlocked = true;
			worlds[0].Levels[0].IsUnlocked = true;

            #region Unlock tickets

			//Unlock all tickets for menu item selections.
			if (Settings.ForceUnlockLevels)
			{
				TicketVO.UnlockTicket(1);
				TicketVO.UnlockTicket(2);
				TicketVO.UnlockTicket(3);
				TicketVO.UnlockTicket(4);
				TicketVO.UnlockTicket(5);
				TicketVO.UnlockTicket(6);
				TicketVO.UnlockTicket(7);
				TicketVO.UnlockTicket(8);
				TicketVO.UnlockTicket(9);
			}

            #endregion 
		}

        UpdateItems();
	}

	public void UnlockAllLevels()
	{
		foreach (WorldVO world in worlds)
		{
			world.IsUnlocked = true;
            world.UnlockAllLevels();
		}

		//Unlock all tickets for menu item selections.
		TicketVO.UnlockTicket(1);
		TicketVO.UnlockTicket(2);
		TicketVO.UnlockTicket(3);
		TicketVO.UnlockTicket(4);
		TicketVO.UnlockTicket(5);
		TicketVO.UnlockTicket(6);
		TicketVO.UnlockTicket(7);
		TicketVO.UnlockTicket(8);
		TicketVO.UnlockTicket(9);
		
		SaveData();
	}

    public void SetDefaultWorldAndLevel()
    {
        usingDefault = true;
        selectedWorld = worlds[0];
        selectedLevel = worlds[0].Levels[0];
    }
    
	/// <summary>
	/// Recomputes TotalScore from zero: each world's refreshed Score plus the TicketVO score of
	/// every fun park. World scores 100, 200 and 0 with one fun park at 50 give 350.
	/// </summary>
	public void UpdateItems()
    {
		TotalScore = 0;
		
		foreach (WorldVO world in worlds)
		{
			world.UpdateScores();
			TotalScore += world.Score;
		}
		
		foreach (FunParkLevelSetting level in _funPaks)
		{
			TotalScore += TicketVO.Score(level.numericId);
		}
	}
	
	public void SetCurrentWorld(WorldVO world)
	{
        usingDefault = false;
		selectedWorld = world;
	}

	public void SetCurrentLevel(LevelVO level)
	{
        usingDefault = false;
		selectedLevel = level;
	}

	public LevelVO CurrentLevel
	{
		get
		{
			return selectedLevel;
		}
	}

	public WorldVO CurrentWorld
	{
		get
		{
			return SelectedWorld;
		}
	}

	public bool NextLevelUnlocked
	{
		get
		{
			LevelVO nextLevel = selectedWorld.GetNextLevel(selectedLevel);
			
			if (nextLevel != null)
			{
				return nextLevel.IsUnlocked;
			}
			
			return false;
		}

	}
	
	/// <summary>
	/// Expects a scene name like Forest_3: the world is found by the part before the underscore,
	/// the level by the whole name. No underscore or several, an unknown world or an unknown level
	/// each throw; usingDefault is left as it is.
	/// </summary>
	public void SetCurrentLevel(string lvlName)
    {
		string[] names = lvlName.Split('_');
		
		if (names.Length == 2)
		{
			selectedWorld = GetWorld(names[0]);

			if (SelectedWorld == null)
			{
				throw new UnityException("Cant find world for current lvl with name: " + lvlName + ". World should be named: "  + names[0]);
			}
			
			selectedLevel = selectedWorld.GetLevel(lvlName);

			if (selectedLevel == null)
			{
				throw new UnityException("Cant find lvl id in current world. World: "  + names[0] + " Lvl id: " + names[1]);
			}
		}
		else
		{
			throw new UnityException("Cant parse lvl name in correct format. Scene name: " + lvlName);
		}
	}

	public WorldVO GetWorld(string worldName)
    {
		for (int i = 0; i < worlds.Count; i ++)
		{
			if (worlds[i].Name == worldName)
            {
				return worlds[i];
			}
		}
		
		return null;
	}

	public List<LevelVO> GetLevelsForSelectedWorld()
    {
		return selectedWorld.Levels;
	}
	
	/// <summary>
	/// With no selected level nothing is stored. UpdateItems runs before SaveWorldScore so
	/// selectedWorld.Score already includes this level's new stats.
	/// </summary>
	public void SaveLevel(LevelState levelState)
	{
        if (selectedLevel == null) {
            Debug.Log("Don't save level editor play");
            return;
        }

        selectedLevel.UpdateLevelStats(levelState);
        UpdateItems();
        CurrentLevel.SaveToPlayerPrefs();
		
		GameAPI.Instance.SaveWorldScore(selectedWorld.WorldName.ToString(), selectedWorld.Score);

        string levelPage = Application.platform + "/" + Localization.CurrentLanguage + "/Play/" + Application.loadedLevelName;
        string category = "ingame";
        string eventAction = "win";
        string levelEventName = Application.loadedLevelName;
        int score = levelState.Score;
        
        if (Google.analytics) { Google.analytics.logEvent(levelPage, category, eventAction, levelEventName, score); }
	}
	
	/// <summary>
	/// Builds the same World_Id name that SetCurrentLevel(string) parses; with no selected level
	/// the main menu loads instead.
	/// </summary>
	public void LoadCurrentLevel()
	{
        if (selectedLevel != null)
        {
            string lvlSceneName = selectedWorld.Name + "_" + selectedLevel.LevelId;
            Debug.Log("Load Level: " + lvlSceneName);

            Application.LoadLevel(lvlSceneName);
        }
        else
        {
            Debug.Log("Editor single level reload");
            Application.LoadLevel("MainMenu");
        }
	}

	/// <summary>
	/// Returns the world after current in list order; when current is last or not in the list,
	/// current itself comes back.
	/// </summary>
	public WorldVO GetNextWorld(WorldVO current)
	{
		bool currentFound = false;

		foreach (WorldVO world in worlds)
		{
			if (currentFound)
			{
				return world;
			}
			
			if (world == current)
			{
				currentFound = true;
			}
		}
		
		return current;
	}

	/// <summary>
	/// At the end of a world the selection moves to the next world with a null level, which
	/// LoadCurrentLevel turns into a main menu load; on the last world the world stays.
	/// usingDefault is not touched in that branch.
	/// </summary>
	public void LoadNextLevel()
    {
		LevelVO nextLevel = selectedWorld.GetNextLevel(selectedLevel);

		if (nextLevel == null)
		{
			WorldVO nextWorld = GetNextWorld(selectedWorld);
			
			selectedWorld = nextWorld;
			selectedLevel = null;
		}
		else
		{
			SetCurrentLevel(nextLevel);
		}
	}
}
