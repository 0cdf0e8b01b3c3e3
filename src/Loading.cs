/*
 * Loads the next scene while keeping the loading screen visible. Awake takes a camera not tagged
 * MainCamera as the HUD camera, points the child text, sprite and placement components at it and
 * caches them. It also moves the direct children to the "hud" layer and dismisses the current
 * panel. Start either loads the scene named under loadingKey in PersistantGameData or asks
 * GameSave for the current level. Update then re-points the cached components at the HUD camera
 * every frame.
 */
using System.Collections.Generic; 
using UnityEngine;

public class Loading : MonoBehaviour {
	
	Camera hudCam;
	
	List<SpriteText> listText;
	List<EZScreenPlacement> listScreen;
	List<SimpleSprite> listSprite;
	
	/// <summary>
	/// PauseScreen writes this key before it loads the Loading scene.
	/// </summary>
	public static string loadingKey = "SCENE_TO_LOAD";
	
	void Awake()
	{
		MusicPlayer.Instance.Silence();
		//Fetch camera
		Camera[] cams = FindObjectsOfType(typeof(Camera)) as Camera[];
		hudCam = null;
		// When several cameras are not tagged MainCamera, the last one in the array wins. When
		// there are none, hudCam stays null and the lists are never created.
		foreach (Camera cam in cams) {
			if(cam.tag!="MainCamera")hudCam = cam;
		}
		
		if(hudCam != null)
		{
			listText = new List<SpriteText>();
			listScreen = new List<EZScreenPlacement>();
			listSprite = new List<SimpleSprite>();
			//Cache and set all text,sprites etc in loading to correct camera
			foreach (SpriteText text in GetComponentsInChildren<SpriteText>()) {
				text.RenderCamera = hudCam;
				listText.Add(text);
			}				
			
			foreach (EZScreenPlacement placement in GetComponentsInChildren<EZScreenPlacement>()) {
				placement.renderCamera = hudCam;
				listScreen.Add(placement);
			}				
			
			foreach (SimpleSprite spr in GetComponentsInChildren<SimpleSprite>()) {
				spr.RenderCamera = hudCam;
				listSprite.Add(spr);
			}	
		}
		
		// Only direct children change layer; deeper descendants keep their own layer.
		foreach (Transform t in transform) {
			t.gameObject.layer=LayerMask.NameToLayer("hud");
		}
		
		if(UIPanelManager.instance != null)
			UIPanelManager.instance.Dismiss();
	}
	
	void Start()
	{
		string value;
		if(PersistantGameData.Instance.GetValue(Loading.loadingKey, out value))
		{
			// The key is removed before loading, so a later pass through this scene falls back to
			// the saved level.
			PersistantGameData.Instance.RemoveValue(Loading.loadingKey);
			
			Application.LoadLevel(value);
		}
		else
		{
			GameSave.Instance.LoadCurrentLevel();
		}
	}
	
	void Update(){
		//Check if there are values indexed
		if(hudCam)
		{
			if(listText.Count>0){
				foreach (SpriteText text in listText) {
					text.RenderCamera=hudCam;
				}	
			}
			if(listScreen.Count>0){
				foreach (EZScreenPlacement placement in listScreen){
					placement.RenderCamera=hudCam;
				}					
			}
			if(listSprite.Count>0){
				foreach (SimpleSprite sprite in listSprite){
					sprite.RenderCamera=hudCam;
				}					
			}				
		}
	}
}
