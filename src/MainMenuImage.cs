using UnityEngine;

/// <summary>
/// Scales the main menu on small and large resolutions.
/// </summary>
public class MainMenuImage : MonoBehaviour 
{
   // Use this for initialization
   void Start () 
   {
      // Exact 480x320 screens are scaled to 0.49, and screens taller than 1024 px are doubled;
      // every other size keeps its current scale.
      if (Screen.width == 480 && Screen.height == 320)
      {
         float scale = 0.49f;
         this.gameObject.transform.localScale = new Vector3(scale, scale, scale);  
      }
      else if (Screen.height > 1024)
      {
         float scale = 2.0f;
         this.gameObject.transform.localScale = new Vector3(scale, scale, scale);  
      }
   }
}
