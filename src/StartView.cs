using UnityEngine;

public class StartView : MonoBehaviour 
{
   public UIPanelManager uiPanelManager;

   private bool _initialized;

	// Use this for initialization
	void Start () 
   {
      _initialized = true;
   }

	void OnEnable()
   {
      if (!_initialized)
      {
         return;
      }
   }

	// Update is called once per frame
	void Update ()
	{
      // On Android the back button maps to Escape, so pressing it on this view quits the app.
      if (Input.GetKeyDown(KeyCode.Escape))
      {
         Application.Quit();
      }
	}
}
