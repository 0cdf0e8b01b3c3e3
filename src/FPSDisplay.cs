/*
 * Shows an on-screen frame rate, averaged over each updateInterval seconds and coloured red below
 * 10, yellow below 30 and green otherwise. Awake destroys this object when another FPSDisplay
 * already exists, and Start keeps the remaining one across scene loads. Update fills in the text
 * and colour that OnGUI then draws.
 */
using UnityEngine;

public class FPSDisplay : MonoBehaviour
{
    public  float updateInterval = 0.5f;

    private float    accum        = 0; 
    private float    timeleft; 
    private int      frames       = 0;
    private string   fpsText      = string.Empty;
    private Color    color        = Color.white;

    void Awake()
    {
        FPSDisplay[] copies = FindObjectsOfType(typeof(FPSDisplay)) as FPSDisplay[];
        if (copies.Length > 1)
        {
            DestroyObject(gameObject);
        }
    }

    void Start()
    {
        timeleft = updateInterval;
        DontDestroyOnLoad(gameObject);
    }

    void Update()
    {
        // Decrement the timer by the frame time
        timeleft -= Time.deltaTime;
        
        // Get the fps
        accum += Time.timeScale / Time.deltaTime;
        ++frames;

        // Update GUI?
        if( timeleft <= 0.0 )
        {
            // Figure out the color
            float fps = accum / frames;
            // fps is the mean of the per-frame rates scaled by timeScale. For example, frames of
            // 0.02 s and 0.04 s at scale 1 give (50 + 25) / 2 = 37.5.
            fpsText = fps.ToString("F2") + " FPS";

            if (fps < 10)
                color = Color.red;
            else if(fps < 30)
                color = Color.yellow;
            else
                color = Color.green;

            timeleft = updateInterval;
            accum = 0.0F;
            frames = 0;
        }
    }

    void OnGUI()
    {
        GUI.color = color;
        GUILayout.TextArea(fpsText);
    }
}
