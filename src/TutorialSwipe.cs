/*
 * Removes a swipe hint on whichever comes first: the linked pebble starting to roll, or the
 * optional clipCamera raising onMove. ClearAll detaches the camera handler and nulls clipCamera,
 * so a later camera move does nothing. The pebble handler detaches itself only when the pebble
 * starts.
 */
using UnityEngine;

public class TutorialSwipe : MonoBehaviour {

    public GameObject listenTo;
    public GameObject clipToHide;
    public CameraMover clipCamera;

    void Start()
    {
        if (listenTo == null || clipToHide == null)
        {
            Debug.Log("Tutorial is not connected correct");
            ClearAll();
            return;
        }

        Pebble p = listenTo.GetComponent<Pebble>();

        if (p)
        {
            p.rollingState.onStart += OnPebbleStart;
        }
        
        // clipCamera is optional; without it, only the pebble starting removes the hint.
        if(clipCamera != null)
        {
            clipCamera.onMove += OnCameraMove;
        }
    }

    void ClearAll()
    {
        if (listenTo)
        {
            listenTo = null;
        }

        if (clipToHide)
        {
            Destroy(clipToHide);
        }
        
        if(clipCamera)
        {
            clipCamera.onMove -= OnCameraMove;
            clipCamera = null;
        }
    }

    void OnCameraMove(CameraMover c)
    {
        Debug.Log("cam");
        ClearAll();
    }

    void OnPebbleStart(Pebble p)
    {
        p.rollingState.onStart -= OnPebbleStart;
        ClearAll();
    }
}
