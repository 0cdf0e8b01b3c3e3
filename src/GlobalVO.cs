/*
 * Static video-watch helpers; WatchedVideo returns true for every world.
 */
using UnityEngine;

[System.Serializable]
public class GlobalVO {

	public static bool WatchedVideo(string world){
		return true;
	}
	
	public static void SetWatchedVideo(string world, bool watched){
	}
}
