using UnityEngine;

public class FPSDisplayScript : MonoBehaviour {
	
	float intervalStart;
	
	public int fps;
	
	public int lastFPS;
	
	public GUIStyle textStyle;
	
	
	// Use this for initialization
	void Start () {
		intervalStart = Time.time;
        DontDestroyOnLoad(this);
	}
	
	// Update is called once per frame
	void Update () {
		if(Time.time - intervalStart <= 1){
			fps++;
		}
		else{
			// The +1 counts the frame that crossed the one-second boundary.
			lastFPS = fps + 1;
			intervalStart = Time.time;
			fps = 0;
		}
	}
}
