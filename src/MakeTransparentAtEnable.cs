/*
 * Tints the renderer's material to the current level's background color when the object wakes or
 * is enabled, after first resetting it to transparent black.
 */
using UnityEngine;

public class MakeTransparentAtEnable : MonoBehaviour
{
   Level level;
   
	// Use this for initialization
	void Awake ()
	{
      level = FindObjectOfType(typeof(Level)) as Level;
		renderer.material.color = new Color(0, 0, 0, 0);
		FadeIn();
	}
	
	void FadeIn()
	{
		if (level != null)
      {
         // FunPark levels always take the forest color, whatever their environment; an environment
         // outside the three cases keeps the transparent color.
         if (level.type == LevelType.FunPark)
         {
            renderer.material.color = BackgroundColorChanger.ForestColor;
            return;
         }
         
		   switch(level.environment)
		   {
		      case EnvironmentType.Forest:
               renderer.material.color = BackgroundColorChanger.ForestColor;
               break;
            case EnvironmentType.Cave:
               renderer.material.color = BackgroundColorChanger.CaveColor;
               break;
            case EnvironmentType.Industry:
               renderer.material.color = BackgroundColorChanger.IndustryColor;
               break;
		   }
      }
	}
	
	void OnEnable()
	{
		renderer.material.color = new Color(0,0,0,0);
		FadeIn();
	}
}
