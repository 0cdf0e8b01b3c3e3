/*
 * Sets up a level scene. Awake loads the shared in-game scene additively for Normal or FunPark
 * levels, clears any MonsterHandler already on the object, and starts score prewarm and an
 * initialiser coroutine. Once the main camera is in place, that coroutine configures or disables
 * the CameraMover and starts the environment's music. GetRoundController then builds the rules for
 * the level type: it adds the components needed, stores an IWinCondition in winCondition and
 * returns the matching IRoundController.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Level : MonoBehaviour 
{
	public LevelType type = LevelType.Normal;
    public EnvironmentType environment =  EnvironmentType.Forest;
    public IWinCondition winCondition;
    public WorldName worldName = WorldName.Forest;
	/// <summary>
	/// Calls GetComponentsInChildren on every access, so the array reflects the current children
	/// and is allocated each time.
	/// </summary>
	public SpawnPoint[] SpawnPoints
	{
		get { return GetComponentsInChildren<SpawnPoint>(); }
	}
    
    /// <summary>
    /// Collects pebbles spawn point by spawn point, in the order each point's spawns returns them.
    /// A pebble that has left its spawn point's hierarchy is not included.
    /// </summary>
    public List<Pebble> pebbles
    {
        get
        {
            List<Pebble> list = new List<Pebble>();
            
            foreach(SpawnPoint point in SpawnPoints)
            {
                foreach (Pebble pebble in point.spawns)
                {
                    list.Add(pebble);
                }
            }
            
            return list;
        }
    }

	void Awake () 
	{
		if (type == LevelType.Normal)
		{
			Application.LoadLevelAdditive("InGame");
		}
		else if (type == LevelType.FunPark)
		{
			Application.LoadLevelAdditive("InGameFunpark");
		}
		
        // Removing an existing handler leaves GetRoundController's AddComponent as the only
        // MonsterHandler. Unity carries out the destroy after the current update, not immediately.
        if (gameObject.GetComponent<MonsterHandler>())
        {
            Debug.Log("Already have a monster handler");
            DestroyObject(gameObject.GetComponent<MonsterHandler>());
        }
		
        StartCoroutine(ScoreManager.Instance.Prewarm());
		StartCoroutine(Initailize());
	}
    
    private IEnumerator Initailize()
    {
        //we need to do this because
		//[MainMenu] awake/init places the camera in the menu
		//only after that we can find the camera by name (main)
		while (Camera.mainCamera == null || Camera.mainCamera.name != "Camera Main")
		{
			yield return null;
		}
		
        // bounds is only used on the FunPark branch, which needs a CameraBounds child.
        CameraBounds bounds = GetComponentInChildren<CameraBounds>();
        CameraMover mover = FindObjectOfType(typeof(CameraMover)) as CameraMover;
        
        if (mover == null)
        {
            Debug.LogError("Could not find camera mover");
        }
        else if (type == LevelType.FunPark)
        {	
            mover.SetCameraData(bounds.GetBounds(), Camera.mainCamera.transform, SpawnPoints);
            mover.enabled = true;
        }
        else
        {
            mover.enabled = false;
        }
		
		// Music starts once the camera wait finishes, on every branch, including when no mover was
		// found.
		PlayLevelMusic();
    }
	
    private void PlayLevelMusic()
    {
        AudioClip clip;
        if (PrefabManager.Instance.GetSound(environment, out clip))
        {
            MusicPlayer.Instance.FadeInMusic(clip, 1f);
        }
        else
        {
            Debug.LogError("No sound attached to prefabManager for environment: " + environment);
        }
    }
	
	/// <summary>
	/// A restart replays the environment track through the same lookup used at the first start.
	/// </summary>
	public void OnRestart()
	{
		PlayLevelMusic();
	}

	public IRoundController GetRoundController(TemplateDelegate<bool> onRoundDone)
	{
        if (type == LevelType.Normal)
        {
            // Each call adds another MonsterHandler, or for FunPark another FlowerManager and
            // SmoothFollow, so repeated calls stack components.
            MonsterHandler handler = gameObject.AddComponent<MonsterHandler>();
            winCondition = new KillAllPrinces(handler);
            
            // onMonsterHit is passed by ref so that the controller's += lands on the handler's own
            // field. Delegates are immutable, so subscribing to a copy would not reach the
            // handler. monsters is read now, from the Level object's children.
            return new NormalPlayRoundController(onRoundDone, ref handler.onMonsterHit, pebbles, handler.monsters);
        }
        else if (type == LevelType.FunPark)
        {
            FlowerManager flowerManager = gameObject.AddComponent<FlowerManager>();
            winCondition = new PickAllFlowers(flowerManager, SpawnPoints);
            
            Camera mainCamera = Camera.mainCamera;
            var smoothFollow = mainCamera.gameObject.AddComponent<SmoothFollow>();
            // Appending before the controller is built means the controller's single onRoundDone
            // also calls SmoothFollow.OnRoundDone on the camera.
            onRoundDone += smoothFollow.OnRoundDone;
            
            return new FunParkRoundController(onRoundDone, flowerManager, pebbles);
        }
        
        // Any other level type gets a condition that never wins or loses and a controller with
        // null states.
        winCondition = new NoWinCondition();
        
		return new NoWinRoundController();    
	}
}
