using UnityEngine;

[System.Serializable]
public class GlobalVO {

	public static bool WatchedVideo(string world){
		bool watched = true;
		return watched;
	}
	
	public static void SetWatchedVideo(string world, bool watched){
	}
}
