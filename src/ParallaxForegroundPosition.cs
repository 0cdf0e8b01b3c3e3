/*
 * Decides whether a parallax foreground sprite stays, then fits it to the level. Start destroys
 * the object on screens no larger than 480 by 320, or in FunPark levels. Otherwise a coroutine
 * waits until the main camera is the one named "Camera Main". It then runs FixSize, which scales
 * the sprite by world size and environment, and after that FixPosition, which sets the screen
 * placement's height.
 */
using UnityEngine;
using System.Collections;

public class ParallaxForegroundPosition : MonoBehaviour
{
	void Start () {
		
		bool removeForeground = false;

        Level level = FindObjectOfType(typeof(Level)) as Level;
		
		// Both dimensions must be within the limit. A 480x320 screen removes the foreground, but
		// an 800x320 screen goes on to the level check.
		if(Screen.width <= 480 && Screen.height <= 320)
		{
			removeForeground = true;
		}
        else if (level.type == LevelType.FunPark)
        {
            removeForeground = true;
        }
		
		if(removeForeground)
		{
			Destroy(gameObject);
		}
		else
		{
			StartCoroutine(fix());
		}
	}
	IEnumerator fix()
	{
		while (Camera.mainCamera == null || Camera.mainCamera.name!="Camera Main") yield return null;
		FixSize();
		FixPosition();
	}
	void FixPosition()
	{
		var screenPlacement = GetComponent<EZScreenPlacement>();
        Level level = FindObjectOfType(typeof(Level)) as Level;
		// Screens up to 500 pixels high get y = 60. Cave levels then subtract 10, so a 480-high
		// cave screen ends at 50, while taller screens subtract 10 from the inspector value.
		if(Screen.height <= 500)
		{
			screenPlacement.screenPos.y = 60;
		}
        if (level.environment == EnvironmentType.Cave)
        {
            screenPlacement.screenPos.y -= 10;
        }
		screenPlacement.PositionOnScreen();
	}
	void FixSize()
	{
		var packedSprite = GetComponent<PackedSprite>();
        CameraBounds cameraBoundaries = FindObjectOfType(typeof(CameraBounds)) as CameraBounds;
        float scale = 1;
        Level level = FindObjectOfType(typeof(Level)) as Level;
        // Small worlds always get 0.4. Medium gives 0.65 for Forest and 0.3 for anything else,
        // including Industry. Big gives Forest 0.65, Industry 0.8 and others 0.4. Any other size
        // keeps a scale of 1.
        switch (cameraBoundaries.currentSize)
        {
            case CameraBounds.WorldSize.Small :
                scale = level.environment == EnvironmentType.Forest ? 0.4f : 0.4f;
                scale = level.environment == EnvironmentType.Industry ? 0.4f : scale;
                break;
            case CameraBounds.WorldSize.Medium:
                scale = level.environment == EnvironmentType.Forest ? 0.65f : 0.3f;
                scale = level.environment == EnvironmentType.Industry ? 0.3f : scale;
                break;
            case CameraBounds.WorldSize.Big:
                scale = level.environment == EnvironmentType.Forest ? 0.65f : 0.4f;
                scale = level.environment == EnvironmentType.Industry ? 0.8f : scale;
                break;
        }
        // The scale is applied to the sprite's current width and height.
        packedSprite.SetSize(packedSprite.width*scale, packedSprite.height*scale);
	}
}
