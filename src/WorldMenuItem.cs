/*
 * Shows one world entry in the world menu from a WorldVO. SetData picks one WorldStateListItem by
 * the world's state, fills in the stats when the world is started, and reveals that item's images
 * and texts through ShowItems. UpdateGUI later refreshes only the score.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Represents a world.
/// </summary>
public class WorldMenuItem : MonoBehaviour 
{
   public BackgroundColorChanger.BackgroundColor backgroundColor;

   public SpriteText enemiesTotal;
   public SpriteText enemiesKilled;
   public SpriteText scoreText;
   public SpriteText medalText;


   WorldVO world;

   public GameObject buyButton;

   public enum WorldState
   {
      Locked,
      Unlocked,
      Started
   }

   [System.Serializable]
   public class WorldStateListItem
   {
      public WorldState state;
      public List<PackedSprite> images;
      public List<SpriteText> texts;
   }

   public List<WorldStateListItem> worldStateButtons;

	/// <summary>
	/// A null world returns before anything changes and leaves world null, so UpdateGUI then does
	/// nothing.
	/// </summary>
	public void SetData (WorldVO data, UIPanel panel)
	{
      UIListItem uiListItem = GetComponent<UIListItem>();
      world = data;

      if (world == null)
      {
         return;
      }

      WorldStateListItem listOfitems = null;

      if (world.IsUnlocked)
		{
         Destroy(buyButton);

         // More than one unlocked level counts as Started; otherwise the world shows the Unlocked
         // state.
         if (world.NumOfUnlockedLevels > 1)
         {
            listOfitems = worldStateButtons.Find(i => i.state == WorldState.Started);

            medalText.Text = world.Medals.ToString();
            if (enemiesKilled != null)
            {
               enemiesKilled.Text = world.NumberOfEnemiesCompleted.ToString();
            }
            if (enemiesTotal != null)
            {
               enemiesTotal.Text = "/" + world.NumberOfEnemies;
               // Places the total right after the killed count, so "12" and "/40" read as "12/40";
               // this needs enemiesKilled to be set whenever enemiesTotal is.
               enemiesTotal.transform.position = enemiesKilled.transform.position + enemiesKilled.TotalWidth * Vector3.right;
            }
            
            scoreText.Text = Localization.GetLocalizedPhrase("SCORE") + " " + ValueFormatter.formatScore(world.Score);
         }
         else
         {
            listOfitems = worldStateButtons.Find(i => i.state == WorldState.Unlocked);
         }
		}
		else
		{
         listOfitems = worldStateButtons.Find(i => i.state == WorldState.Locked); 
         MenuController menuController = FindObjectOfType(typeof(MenuController)) as MenuController;
         foreach (var button in GetComponentsInChildren<UIButton>())
         {
            // Locked worlds route each child button whose name contains "Buy" to the
            // MenuController found in the scene.
            if (button.name.Contains("Buy"))
            {
               button.scriptWithMethodToInvoke = menuController;  
            }
            
         }
		}

      // Find returns null when no entry has the state, and then nothing is revealed.
      if (listOfitems != null)
      {
         ShowItems(listOfitems);
      }

      if (uiListItem != null)
      {
         // The list item's control is enabled only for unlocked worlds.
         uiListItem.controlIsEnabled = world.IsUnlocked;
      }
	}

	public void UpdateGUI()
	{
      if (world != null && world.IsUnlocked)
      {
			scoreText.Text = Localization.GetLocalizedPhrase("SCORE") + " " + ValueFormatter.formatScore(world.Score);
      }
	}

   private void ShowItems(WorldStateListItem listOfItems)
   {
      foreach (var image in listOfItems.images)
      {
         image.Hide(false);
         // hideAtStart is cleared when the sprite is shown, and every Renderer on its object is
         // enabled as well.
         image.hideAtStart = false;
         foreach (var renderer in image.gameObject.GetComponents<Renderer>())
         {
            renderer.enabled = true;
         }
      }

      foreach (var text in listOfItems.texts)
      {
         text.Hide(false);
      }
   }

   public WorldVO GetData()
   {
      return world;
   }
}
