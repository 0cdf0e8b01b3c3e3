using UnityEngine;
using System.Collections;

public class GameComponent : MonoBehaviour, IGame
{
	private StateMachine _stateMachine;

    public HUD hud;
    public UIPanelManager panelManager;

	public StateMachine stateMachine
	{
		get { return this._stateMachine; }
	}

	/// <summary>
	/// Points non-HUD sprites, screen placements and texts at Camera.main. Objects on the HUD layer
	/// keep their own camera.
	/// </summary>
	private void Awake() 
    {
        if(!Localization.isReady)
        {
            // English is loaded only when no language is ready yet.
            Localization.LoadLanguage("en");
        }

        // Removed at once, so Camera.main below is the level's own camera.
        DestroyImmediate(Camera.main.gameObject);

        // For all sprites, make sure that the game camera is part of it (UI sprites already has it)
        foreach (SpriteBase sprite in FindObjectsOfType(typeof(SpriteBase)) as SpriteBase[])
        {
            if(sprite.gameObject.layer == LayerType.HUD)
            {
                continue;
            }

            sprite.SetCamera(Camera.main);
            sprite.RenderCamera = Camera.main;
        }
        
        // For all placerments, make sure they use the other camera. (The UI placements already uses the other camera)
        foreach (EZScreenPlacement placement in FindObjectsOfType(typeof(EZScreenPlacement)) as EZScreenPlacement[])
        {
            if(placement.gameObject.layer == LayerType.HUD)
            {
                continue;
            }
            
            placement.renderCamera = Camera.main;
        }
        
        // For all Text, make sure they use the other camera. UI text already has it
        foreach (SpriteText text in FindObjectsOfType(typeof(SpriteText)) as SpriteText[])
        {
            if(text.gameObject.layer == LayerType.HUD)
            {
                continue;
            }
            
            text.renderCamera = Camera.main;
            text.Start();
        }
    }
	
    // Use this for initialization
    private IEnumerator Start() 
	{
		this._stateMachine = new StateMachine();
        // Time.timeScale persists across scene loads, so a level entered while paused would
        // otherwise start frozen.
        Time.timeScale = 1.0f;
        // The intro pan comes first and hands over to Play. Its Awake takes the CameraMover from
        // Camera.mainCamera, so it is added once the camera destroyed in Awake is gone.
        while (Camera.mainCamera == null || Camera.mainCamera.name != "Camera Main")
            yield return null;
        this._stateMachine.SetState(gameObject.AddComponent<CameraPanorama>());
		// Stores the loaded level's name under CURRENT_LEVEL in persistent game data.
		PersistantGameData.Instance.SetValue("CURRENT_LEVEL", Application.loadedLevelName);

		if (Google.analytics) { 
            // The page path is platform/language/Play/level/Start, e.g.
            // "Android/en/Play/Level1/Start".
            Google.analytics.logPageView(Application.platform + "/"+Localization.CurrentLanguage+"/Play/" + Application.loadedLevelName + "/Start");
        }
    }
	
    public void Restart()
    {
        this._stateMachine.SetState(GetComponent<Play>());
    }
    
    private void Update()
    {
        // The state machine is created in Start, so any earlier Update skips it.
        if(this._stateMachine != null)
		{
            this._stateMachine.Update();
		}
		
		// Escape, which is also the Android back key, pauses through the HUD and brings in the
		// Pause panel on every press.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
		    Debug.Log("play menu back");
		    this.hud.OnPause();
		    this.panelManager.BringIn("Pause");
		}
	}
	
	private void FixedUpdate()
	{
        if(this._stateMachine != null)
		{
            this._stateMachine.FixedUpdate();
		}
	}
}
