/*
 * Displays one level entry from a LevelVO. SetData copies the counts and the id into the texts and
 * shows the eye, medal and texts by unlock state. SetActiveObject runs from SetData and on every
 * Update, and switches between the locked and unlocked subtrees.
 */
using UnityEngine;

/// <summary>
/// Level menu item, one for each level in the menu
/// </summary>
public class LevelMenuItem : MonoBehaviour 
{
   public SpriteText levelIdText;
   public SpriteText enemiesText;

   public GameObject medal;
   public GameObject eye;

   public GameObject lockedObject;
   public GameObject unlockedObject;

   LevelVO data;
   
   void Start()
   {
      // Both subtrees start hidden; if SetData ran before Start, the next Update restores the
      // right one.
      lockedObject.SetActiveRecursively(false);
      unlockedObject.SetActiveRecursively(false);
   }

   public void SetData(LevelVO inputData)
   {
      data = inputData;
      // For example, 3 of 10 enemies done shows "3/10".
      enemiesText.Text = data.NumberOfEnemiesCompleted + "/" + data.NumberOfEnemies;

      levelIdText.Text = inputData.LevelId.ToString();
      eye.gameObject.active = data.IsUnlocked;
      medal.gameObject.active = data.haveMedal;

      enemiesText.gameObject.active = data.IsUnlocked;
      levelIdText.gameObject.active = data.IsUnlocked;

      SetActiveObject();
   }

   private void SetActiveObject()
   {
      if (data != null)
      {
         if (data.IsUnlocked)
         {
            lockedObject.SetActiveRecursively(false);
            unlockedObject.SetActiveRecursively(true);
         }
         else
         {
            lockedObject.SetActiveRecursively(true);
            unlockedObject.SetActiveRecursively(false);
         }
         medal.gameObject.SetActiveRecursively(data.haveMedal);
      }
   }

   private void Update()
   {
      SetActiveObject();
   }

   public LevelVO GetData()
   {
      return data;
   }
}
