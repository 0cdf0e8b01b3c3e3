using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Class that is responsible for placing the object depending on the screen size
/// </summary>
[RequireComponent(typeof(EZScreenPlacement))]
[ExecuteInEditMode]
public class EZPlacementResolutionFixer : MonoBehaviour 
{
   private EZScreenPlacement _placement;

   /// <summary>
   /// Class that describes a resolution interval
   /// If a the screen height is created within the interval the screen
   /// will be placed according to the screenpos and relativeto
   /// </summary>
   [System.Serializable]
   public class ResolutionInterval
   {
      public int minScreenHeight;
      public int maxScreenHeight;
      public Vector3 screenPos;
      public EZScreenPlacement.RelativeTo relativeTo;
   }

   /// <summary>
   /// Different resolutions and its placements
   /// </summary>
   public List<ResolutionInterval> _resolutions = new List<ResolutionInterval>();

   void Awake()
   {
      _placement = gameObject.GetComponent<EZScreenPlacement>();

      Place();
   }

   void Start()
   {
      Place();
   }

	void OnEnable()
   {
      Place();   
   }

   /// <summary>
   /// Returns the first interval whose range holds the camera pixel height, with min inclusive and
   /// max exclusive, or null when none matches.
   /// </summary>
   private ResolutionInterval CurrentResolution()
   {
      foreach (var resInt in _resolutions)
      {
         // Intervals are checked in list order, so on overlap the earlier one wins.
         if (Camera.mainCamera.pixelHeight >= resInt.minScreenHeight && Camera.mainCamera.pixelHeight < resInt.maxScreenHeight)
         {
            return resInt;   
         }
      }

      return null;
   }

   /// <summary>
   /// Called from Awake, Start and OnEnable so the placement is refreshed whenever the object is
   /// initialised or re-enabled.
   /// </summary>
   public void Place()
   {
       ResolutionInterval resInt = CurrentResolution();

       // When no interval matches, the current placement is kept.
       if (resInt != null)
       {
		   _placement.relativeTo.Copy(resInt.relativeTo);
		   _placement.screenPos = resInt.screenPos;
       } 
   }
}
