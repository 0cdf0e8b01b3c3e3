/*
 * Waits one frame after Start, then makes every listed placement recompute its screen position.
 */
using UnityEngine;
using System.Collections;

public class EzGUILateUpdate : MonoBehaviour
{
   public EZScreenPlacement[] list;

   void Start()
   {
      StartCoroutine(fix());
   }


   IEnumerator fix()
   {
      yield return null;
      foreach (var item in list)
      {
         item.PositionOnScreen();
      }
   }
}
