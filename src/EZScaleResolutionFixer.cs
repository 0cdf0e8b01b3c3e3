using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// Class that is responsible for scaling the object depending on the screen size (width has precedence before height)
/// </summary>
[ExecuteInEditMode]
public class EZScaleResolutionFixer : MonoBehaviour 
{
   /// <summary>
   /// Class that describes a resolution interval
   /// If a the screen height is created within the interval the screen
   /// will be scaled according to the uniform scale
   /// </summary>
   [System.Serializable]
   public class ResolutionInterval
   {
      public int minScreenHeight;
      public int maxScreenHeight;
      public float uniformScale = 1f;
   }

   /// <summary>
   /// Different resolutions and its screen scale
   /// </summary>
   public List<ResolutionInterval> _resolutions = new List<ResolutionInterval>();
   public List<ResolutionInterval> _resolutionsWidthOveride = new List<ResolutionInterval>();

   void Awake()
   {
       Place();
   }

	void OnEnable()
   {
      Place();   
   }

   /// <summary>
   /// Width overrides are checked first; they compare pixel width against fields named for height.
   /// </summary>
   private ResolutionInterval CurrentResolution()
   {
      //Check overide cases first
      foreach (var resInt in _resolutionsWidthOveride)
      {
         // Tries Camera.mainCamera and then Camera.main, so a match on either camera counts.
         if ((Camera.mainCamera != null && Camera.mainCamera.pixelWidth >= resInt.minScreenHeight && Camera.mainCamera.pixelWidth < resInt.maxScreenHeight)
            || (Camera.main != null && Camera.main.pixelWidth >= resInt.minScreenHeight && Camera.main.pixelWidth < resInt.maxScreenHeight))
         {
            return resInt;   
         }
      }

      //Then other cases
      foreach (var resInt in _resolutions)
      {
         if ((Camera.mainCamera != null && Camera.mainCamera.pixelHeight >= resInt.minScreenHeight && Camera.mainCamera.pixelHeight < resInt.maxScreenHeight)
            || (Camera.main != null && Camera.main.pixelHeight >= resInt.minScreenHeight && Camera.main.pixelHeight < resInt.maxScreenHeight))
         {
            return resInt;   
         }
      }

      return null;
   }

   /// <summary>
   /// With no matching interval the scale is left unchanged.
   /// </summary>
   private void Place()
   {
       ResolutionInterval resInt = CurrentResolution();

       if (resInt != null)
       {
          transform.localScale = Vector3.one * resInt.uniformScale;
       }
   }
}
