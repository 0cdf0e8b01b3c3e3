using UnityEngine;

/// <summary>
/// Represents the flower park in the menu
/// </summary>
public class WorldMenuItemFunpark : MonoBehaviour
{
   public SpriteText scoreText;

   /// <summary>
   /// The score is filled in only when localization is ready; otherwise the text is left as it was.
   /// </summary>
   void OnEnable()
   {
      if (Localization.isReady)
      {
		   scoreText.Text = Localization.GetLocalizedPhrase("SCORE") + " " + ValueFormatter.formatScore(TicketVO.ScoreTotal());
      }
   }
}
