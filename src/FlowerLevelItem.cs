/*
 * Shows one flower park level as locked or unlocked. SetData stores the level setting and, when
 * its ticket is unlocked, fills in and shows the score and the level id. SetEnabled toggles those
 * texts and every child button together.
 */
using UnityEngine;

/// <summary>
/// An item holding information about the flowerlevel data, for the flower park
/// </summary>
public class FlowerLevelItem : MonoBehaviour
{
   public GameObject locked;
   public GameObject unlocked;

   public SpriteText numFlowers;

   public SpriteText levelId;

   public int order;

   private FunParkLevelSetting _levelSetting;

   public void SetEnabled(bool enabled)
   {
      numFlowers.renderer.enabled = enabled;
      levelId.renderer.enabled = enabled;

      SetButtonsOnObjectEnabled(gameObject, enabled);
   }

   private void SetButtonsOnObjectEnabled(GameObject go, bool enabled)
   {
      UIButton[] buttons = go.GetComponentsInChildren<UIButton>();

      foreach (var button in buttons)
      {
         button.controlIsEnabled = enabled;
         button.renderer.enabled = enabled;
      }
   }

   public void SetData(FunParkLevelSetting levelSetting)
   {
      _levelSetting = levelSetting;

      if (TicketVO.IsTicketUnlocked(levelSetting.numericId))
      {
         numFlowers.Text = ValueFormatter.formatScore(TicketVO.Score(levelSetting.numericId));
         levelId.Text = levelSetting.numericId.ToString();

         numFlowers.renderer.enabled = true;
         levelId.renderer.enabled = true;

         // Only the buttons under the branch that matches the ticket state are enabled; the other
         // branch is left as it was.
         SetButtonsOnObjectEnabled(unlocked, true);
      }
      else
      {
         SetButtonsOnObjectEnabled(locked, true);
      }
   }

   /// <summary>
   /// _levelSetting is only set by SetData, so call that first.
   /// </summary>
   public int GetLevelId()
   {
      return _levelSetting.numericId;
   }
}
