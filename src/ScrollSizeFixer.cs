/*
 * Sets the scroll list's viewable area from the screen size. Width is 250 on a 480×320 screen and
 * 500 otherwise, height is the screen height, and screens taller than 1000 px also shift the
 * object to local x -2.
 */
using UnityEngine;

public class ScrollSizeFixer : MonoBehaviour {

	private UIScrollList scrollList;
	
	void Awake () {
	
		scrollList = GetComponent<UIScrollList>();
		
		int scrollLen = 500;

		if(Screen.width == 480 && Screen.height == 320)
		{
			scrollLen = 250;
		}
		
		if(Screen.height > 1000)
		{
			Debug.Log("TWEAK FOR IPAD");
			transform.localPosition = new Vector3(-2f, 0f,0f);
		}
	
		scrollList.viewableArea[0] = scrollLen;
		scrollList.viewableArea[1] = Screen.height;
	}
	
}
