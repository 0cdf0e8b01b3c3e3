/*
 * Runs the in-game overlay: it shows the running score, reacts to golden ticket pickups, pauses
 * and resumes play, restarts the current scene in place on replay, and hands scene changes to the
 * Loading scene through values stored in PersistantGameData. Win screens are brought in through
 * the panel manager and filled in by coroutines once their components exist. Share buttons build a
 * level label and score from either the fun park scene name or the GameSave selection.
 */
using UnityEngine;
using System.Collections;

public class HUD : MonoBehaviour
{
    public enum HudType
    {
        Normal,
        FunPark
    }

	UIPanelManager panelManager;

	/// <summary>
	/// Counts replays of this HUD instance for the retry page view; it starts at zero whenever the
	/// HUD is created anew.
	/// </summary>
	int levelRetires = 0;
	
	public SpriteText scoreText;
    public UIBtnChangePanel ingamePause;

	/// <summary>
	/// Subscribes to score changes and sets the stored pause flag to 0 at scene start.
	/// </summary>
	void Awake()
    {
		panelManager = GetComponent<UIPanelManager>();
		
		ScoreManager.Instance.OnScoreChanged += ScoreChanged;

        PersistantGameData.Instance.SetValue(PersistantGameData.INGAME_PAUSE, "0");
    }
	
    void Start() {
        ScoreChanged(0);
        ListenForTickets();
    }

    /// <summary>
    /// Passes hide straight to the pause button's Hide call.
    /// </summary>
    public void ingamePauseButton(bool hide)
    {
        ingamePause.Hide(hide);
    }

	/// <summary>
	/// Tickets already unlocked in TicketVO are destroyed so they cannot be collected again; the
	/// rest call OnTicketPickedUp, which shows the FlowerFound panel.
	/// </summary>
	void ListenForTickets()
	{
		GoldenTicket[] tickets = FindObjectsOfType(typeof(GoldenTicket)) as GoldenTicket[];

		foreach (GoldenTicket ticket in tickets)
		{
			if ( TicketVO.IsTicketUnlocked(ticket.tickedId) == true)
			{
				Destroy (ticket.gameObject);
			}
			else
			{
				ticket.AttachPickedUp(OnTicketPickedUp);
			}
		}
	}

	void OnTicketPickedUp(GoldenTicket ticket)
	{
        panelManager.BringInImmediate("FlowerFound");
	}

	/// <summary>
	/// A time scale of 0 halts time-scaled updates; OnContinue sets it back to 1, restores sound,
	/// buttons and full music volume, and resets the flag to 0.
	/// </summary>
	public void OnPause()
    {
		MessageService.SetInGameSoundEnabled(false);
		MessageService.SetInGameButtonsEnabled(false);
		MusicPlayer.Instance.Silence();
		
		Time.timeScale = 0;

        PersistantGameData.Instance.SetValue(PersistantGameData.INGAME_PAUSE, "1");
	}

	public void OnContinue()
    {
		MessageService.SetInGameSoundEnabled(true);
		MessageService.SetInGameButtonsEnabled(true);
		MusicPlayer.Instance.SetVolume(1);
		
		Time.timeScale = 1;

        PersistantGameData.Instance.SetValue(PersistantGameData.INGAME_PAUSE, "0");
	}
	
    /// <summary>
    /// Advances the GameSave selection first so the Loading scene, added on top, finds the next
    /// level or world already selected.
    /// </summary>
    public void OnNextLevel()
    {

        GameSave.Instance.LoadNextLevel();
        Application.LoadLevelAdditive("Loading");
    }
	
	/// <summary>
	/// OnContinue runs first so time scale, sound and buttons are back before objects restart. Each
	/// kind of scene object is found and reset in place instead of reloading the scene; objects
	/// found zero times are simply skipped.
	/// </summary>
	public void OnReplay()
	{
		OnContinue();
        
        // Restart spawn points
		SpawnPoint[] spawnPoints = FindObjectsOfType(typeof(SpawnPoint)) as SpawnPoint[];
        
		foreach (SpawnPoint point in spawnPoints)
		{
			point.Restart();
		}
		
        // Restart monsters
		Monster[] monsters = FindObjectsOfType(typeof(Monster)) as Monster[];
        
		foreach(Monster monster in monsters)
		{
			monster.Restart();
		}
		
        // Restart flowers
        FlowerPickup[] pickups = FindObjectsOfType(typeof(FlowerPickup)) as FlowerPickup[];

        foreach (FlowerPickup pickup in pickups)
        {
            pickup.Restart();
        }

        // Restart flower manager
        FlowerManager flowerManager = FindObjectOfType(typeof(FlowerManager)) as FlowerManager;
        
		if(flowerManager != null)
		{
			flowerManager.Restart();
		}

        // Restart level
		Level level = FindObjectOfType(typeof(Level)) as Level;
		
		if (level != null)
		{
			level.OnRestart();
		}
        
        // Remove any prefabs that are instantiated by scripts
        PrefabManager.Instance.Restart();
        
        // Restart score
		ScoreManager.Instance.ResetScore();
        
        // Restart player script current monster count
		Play playScript = FindObjectOfType(typeof(Play)) as Play;

		if (playScript != null)
		{
			playScript.Restart();
		}

        // The match ignores letter case, so any scene whose name contains funpark also gets its
        // camera mover and follow camera reset.
        if (Application.loadedLevelName.ToLower().Contains("funpark") == true)
        {
            CameraMover cameraMover = FindObjectOfType(typeof(CameraMover)) as CameraMover;
            if (cameraMover != null)
            {
                cameraMover.OnReset();
                cameraMover.enabled = true;
            }

            SmoothFollow follow = FindObjectOfType(typeof(SmoothFollow)) as SmoothFollow;
            if (follow != null)
            {
                follow.ReturnControl();
            }
        }

        // Restart gejsers
        GejserWater[] gejsers = FindObjectsOfType(typeof(GejserWater)) as GejserWater[];
        foreach (GejserWater gejser in gejsers)
        {
            gejser.ReStart();
        }
        
        // Restart golden tickets
		GoldenTicket[] tickets = FindObjectsOfType(typeof(GoldenTicket)) as GoldenTicket[];
		foreach (GoldenTicket ticket in tickets)
		{
			ticket.OnRestart();
		}

		GameComponent gameComponent = FindObjectOfType(typeof(GameComponent)) as GameComponent;
		if (gameComponent != null)
		{
			gameComponent.Restart();
		}

		MonsterHandler monsterHandler = FindObjectOfType(typeof(MonsterHandler)) as MonsterHandler;
		if (monsterHandler != null)
		{
			monsterHandler.levelState.reset();
		}

        Projectile[] projectiles = FindObjectsOfType(typeof(Projectile)) as Projectile[];
        foreach (Projectile p in projectiles)
        {
            p.OnRestart();
        }

        // The first replay logs a page ending in /Retry/1, the second /Retry/2, and so on.
        levelRetires++;
        if (Google.analytics) { Google.analytics.logPageView(Application.platform + "/" + Localization.CurrentLanguage + "/Play/" + Application.loadedLevelName + "/Retry/" + levelRetires); }
	}

	/// <summary>
	/// Clears the stored current level and tells the Loading scene to open MainMenu; the fun park
	/// variant also makes the menu start on the flower park panel.
	/// </summary>
	public void OnLevelSelector()
    {
		PersistantGameData.Instance.SetValue("CURRENT_LEVEL", string.Empty);
		PersistantGameData.Instance.SetValue(Loading.loadingKey, "MainMenu");

		Application.LoadLevelAdditive("Loading");
	}

	public void OnLevelSelectorFunPark()
    {
		PersistantGameData.Instance.SetValue("CURRENT_LEVEL", string.Empty);
		PersistantGameData.Instance.SetValue(Loading.loadingKey, "MainMenu");
		PersistantGameData.Instance.SetValue(MenuController.InitialPanelKey, MenuController.FlowerParkPanelName);
		
		Application.LoadLevelAdditive("Loading");
	}

	/// <summary>
	/// Acts only in a normal level after a ticket was collected; a ticket id of 3, for example,
	/// makes Loading open the scene funpark_3.
	/// </summary>
	public void GoToFlowerParkLevel()
    {
		Level level = FindObjectOfType(typeof(Level)) as Level;
		
		if (level != null && level.type == LevelType.Normal)
        {
			MonsterHandler mh = FindObjectOfType(typeof(MonsterHandler)) as MonsterHandler;
			
			if (mh != null && mh.levelState.gotTicket == true)
            {
				PersistantGameData.Instance.SetValue(MenuController.InitialPanelKey, MenuController.FlowerParkPanelName);
				PersistantGameData.Instance.SetValue(Loading.loadingKey, "funpark_" +  mh.levelState.gotTicketId);
				Application.LoadLevelAdditive("Loading");
			}
		}
	}

	/// <summary>
	/// Does nothing when no score text is assigned.
	/// </summary>
	void ScoreChanged(int score)
    {
		if (scoreText != null)
		{
			scoreText.Text = ValueFormatter.formatScore(score);
		}
	}

    public void Win(LevelState levelState, int oldScore)
    {
        MessageService.SetInGameButtonsEnabled(false);
        MessageService.SetInGameSoundEnabled(false);
        StartCoroutine(ShowWinScreen(levelState.Score, oldScore, levelState.gotTicket, levelState.TotalNumberOfMonstersKilled));
    }
	
	/// <summary>
	/// The child component is missing until the Win panel is in place, so the loop waits one frame
	/// end at a time. Fun park levels pass 0 as the enemy count; other levels pass the selected
	/// level's NumberOfEnemies.
	/// </summary>
	IEnumerator ShowWinScreen(int score, int oldScore, bool gotTicket, int numMonstersKilled)
    {
		panelManager.BringInImmediate("Win");
        
        while (GetComponentInChildren<WinScreen>() == false)
        {
			yield return new WaitForEndOfFrame();
		}
        
        WinScreen win = GetComponentInChildren<WinScreen>();
        
        Level level = FindObjectOfType(typeof(Level)) as Level;
        
        if (level.type == LevelType.FunPark) {
            win.Display(score, oldScore, gotTicket, numMonstersKilled, 0);
        } else {
           
            win.Display(score, oldScore, gotTicket, numMonstersKilled, GameSave.Instance.SelectedLevel.NumberOfEnemies);
        }
	}

    /// <summary>
    /// Runs two coroutines side by side: the normal win screen with no ticket and no kills, and one
    /// that waits for WinScreenFunPark and calls its Display.
    /// </summary>
    public void FlowerparkWin(int score, int oldHigscore) {
        MessageService.SetInGameButtonsEnabled(false);
        MessageService.SetInGameSoundEnabled(false);
        StartCoroutine(ShowWinScreen(score, oldHigscore, false, 0));
        StartCoroutine(ShowWinFunPark());
    }

    IEnumerator ShowWinFunPark()
    {
        
        while (GetComponentInChildren<WinScreenFunPark>() == false)
        {
            yield return new WaitForEndOfFrame();
        }

        WinScreenFunPark win = GetComponentInChildren<WinScreenFunPark>();

        win.Display();
    }

    public void RateThisApp()
    {
        GameAPI.Instance.RateThisApp();
    }

    /// <summary>
    /// In a fun park the id is parsed from the scene name after the underscore, so funpark_4 gives
    /// the localized Funpark word followed by -4- and the TicketVO score for id 4; otherwise the
    /// label is the localized world name and level id from GameSave. LikeTwitter builds the same
    /// pair.
    /// </summary>
    public void LikeFacebook() {
        Level level = FindObjectOfType(typeof(Level)) as Level;
        string lvlName = string.Empty;
        string scoreValue = string.Empty;
        if (level.type == LevelType.FunPark) {
            string[] splits = Application.loadedLevelName.Split('_');
            int id = int.Parse(splits[1]);                
            lvlName = Localization.GetLocalizedPhrase("Funpark") + " -" + id + "-";
            scoreValue = ValueFormatter.formatScore(TicketVO.Score(id));
        } else {
            lvlName = Localization.GetLocalizedPhrase(GameSave.Instance.SelectedWorld.Name) + " -" + GameSave.Instance.SelectedLevel.LevelId + "-";
            scoreValue = ValueFormatter.formatScore(GameSave.Instance.CurrentLevel.Score);           
        }

        Debug.Log("Post to facebook: " + lvlName + ", with score: " + scoreValue);
        
        GameSocialAPI.Instance.LikeFacebook(lvlName, scoreValue);
    }
    public void LikeTwitter() {
        Level level = FindObjectOfType(typeof(Level)) as Level;
        string lvlName = string.Empty;
        string scoreValue = string.Empty;
        if (level.type == LevelType.FunPark) {
            string[] splits = Application.loadedLevelName.Split('_');
            int id = int.Parse(splits[1]);                
            lvlName = Localization.GetLocalizedPhrase("Funpark") + " -" + id + "-";
            scoreValue = ValueFormatter.formatScore(TicketVO.Score(id));
        } else {
            lvlName = Localization.GetLocalizedPhrase(GameSave.Instance.SelectedWorld.Name) + " -" + GameSave.Instance.SelectedLevel.LevelId + "-";
            scoreValue = ValueFormatter.formatScore(GameSave.Instance.CurrentLevel.Score);
        }

        Debug.Log("Post to twitter: " + lvlName + ", with score: " + scoreValue);

        GameSocialAPI.Instance.LikeTwitter(lvlName, scoreValue);
    }

    /// <summary>
    /// The three flags are passed as false; the other store entry points in the menu pass true for
    /// some of them.
    /// </summary>
    public void StoreUnlock()
    {
        Debug.Log("Click store unlock");
		GameBuyAPI.Instance.StoreUnlock (false, false, false);
    }
}
