/*
 * Overrides a screen position for three exact screen sizes, one frame after Awake. fix picks the
 * settings whose width and height match the screen, then writes them into the EZScreenPlacement
 * and repositions it, or writes them into the transform's world position when
 * useDefaultInsteadOfEzScreen is set.
 */
using UnityEngine;
using System.Collections;

public class EZScreenDeviceFix : MonoBehaviour
{
   public bool useDefaultInsteadOfEzScreen;
   
   [System.Serializable]
   public class DeviceCustomSize
   {
      public float x;
      public float y;
   }

   public DeviceCustomSize device3Gs;
   public DeviceCustomSize device4;
   public DeviceCustomSize deviceiPad;


   void Awake()
   {
      StartCoroutine(fix());
   }


   IEnumerator fix()
   {
      // Waits one frame before reading the screen size and touching the components.
      yield return null;

      DeviceCustomSize settings = null;

      if (Screen.width == 480 && Screen.height == 320)
      {
         settings = device3Gs;
      }
      else if (Screen.width == 960 && Screen.height == 640)
      {
         settings = device4;
      }
      else if (Screen.width == 1024 && Screen.height == 768)
      {
         settings = deviceiPad;
      }

      if (settings != null)
      {
         var placement = GetComponent<EZScreenPlacement>();
         if (placement && !useDefaultInsteadOfEzScreen)
         {
            // A zero coordinate means keep the current value: device4 on a 960x640 screen with x 0
            // and y 50 changes only screenPos.y.
            if (settings.x != 0.0f)
            {
               placement.screenPos.x = settings.x;
            }
            if (settings.y != 0.0f)
            {
               placement.screenPos.y = settings.y;
            }

            placement.PositionOnScreen();
         }
         else if (useDefaultInsteadOfEzScreen)
         {
            Vector3 move = gameObject.transform.position;
            if (settings.x != 0.0f)
            {
               move.x = settings.x;
            }
            if (settings.y != 0.0f)
            {
               move.y = settings.y;
            }

            gameObject.transform.position = move;
         }
      }
   }
}
