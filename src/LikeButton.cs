using UnityEngine;

/// <summary>
/// Like button that brings two new buttons. one 1 for twitter and one for facebook
/// </summary>
public class LikeButton : MonoBehaviour {

   private bool expanded;

   private UIButton[] buttons;

   private void Awake()
   {
      buttons = GetComponentsInChildren<UIButton>();
      SetButtonsEnabled(false);
   }

   /// <summary>
   /// Setting enabled on a UIButton component stops its per-frame script callbacks; it leaves the
   /// GameObject and its renderer untouched.
   /// </summary>
   private void SetButtonsEnabled(bool enabled)
   {
      
      foreach (var button in buttons)
      {
         button.enabled = enabled;
      }
   }
   /// <summary>
   /// Each click toggles the child buttons between enabled and disabled, starting from disabled as
   /// set in Awake.
   /// </summary>
   public void OnClicked()
   {
     if (expanded)
     {
         SetButtonsEnabled(false);
     }
      else
     {
         SetButtonsEnabled(true);
     }
     expanded = !expanded;
   }
}
