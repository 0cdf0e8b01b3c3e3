/*
 * Merges a HUD scene's camera and UI manager into the UI setup of a scene that is already loaded.
 */
using UnityEngine;

public class HudScene : MonoBehaviour {

    public Camera hudCamera;
    public UIManager hudManager;

    /// <summary>
    /// With more than one camera the HUD camera drops its tag; with more than one UIManager the HUD
    /// camera joins the existing one on the hud layer, camera index 1 also renders that layer, and
    /// this scene's manager is destroyed.
    /// </summary>
    private void Awake() {
        Camera[] sceneCameras = FindObjectsOfType(typeof(Camera)) as Camera[];
        
        if (sceneCameras.Length > 1 && hudCamera != null) {
            hudCamera.tag = "Untagged";
        }

        UIManager[] managers = FindObjectsOfType(typeof(UIManager)) as UIManager[];

        if (managers.Length > 1) {
            
            UIManager.instance.AddCamera(hudCamera, LayerMask.NameToLayer("hud"), 1000, 1);

            EZCameraSettings ezCamera = UIManager.instance.uiCameras[1];
            ezCamera.mask |= 1 << LayerMask.NameToLayer("hud");
            
            DestroyImmediate(hudManager);
        }
    }

    private void OnSceneLoaded() {
        Debug.Log("HudScene: Scene is loaded");
    }
}
