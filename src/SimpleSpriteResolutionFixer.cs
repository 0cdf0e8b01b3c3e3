/*
 * On Awake, picks from a list keyed by supported resolution the settings entry that matches the
 * screen size, and fetches the object's SimpleSprite alongside it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SimpleSpriteResolutionFixer : MonoBehaviour
{
    enum SupportedResolution
    {
        iPadLandscape,
        iPhoneLandscape,
        iPhoneOldLandscape,
    }
    
    [Serializable]
    class ResolutionProperties
    {
        public SupportedResolution resolution;
    }
    
    /// <summary>
    /// Entries are matched by their resolution field; if there are duplicates, Find takes the
    /// first.
    /// </summary>
    List<ResolutionProperties> resolutionSettings = new List<ResolutionProperties>();
    
    private ResolutionProperties currentResolution;
    private SimpleSprite sprite;
    
	void Awake () {
        sprite = GetComponent<SimpleSprite>();
        
	    //we support only three: ipad2 and iphone4 and earlier 
	    if(Screen.width == 480 && Screen.height == 320)
	    {
	        // Find returns null when the list holds no entry for this resolution, which leaves
	        // currentResolution null.
	        currentResolution = resolutionSettings.Find(r => r.resolution == SupportedResolution.iPhoneOldLandscape);
	    }
	    else if(Screen.width == 960 && Screen.height == 640)
        {
            currentResolution = resolutionSettings.Find(r => r.resolution == SupportedResolution.iPhoneLandscape);
        }
        else
        {
            // Any size other than 480x320 or 960x640, portrait versions included, falls through to
            // the iPad entry.
            currentResolution = resolutionSettings.Find(r => r.resolution == SupportedResolution.iPadLandscape);
        }

	    if (sprite != null && currentResolution != null)
	    {
	    }
	}
	
	void Update () {
	}
}
