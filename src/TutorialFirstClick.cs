/*
 * Removes a tutorial hint once the linked pebble first starts rolling. Start subscribes to its
 * rollingState.onStart, and the handler unsubscribes and then destroys clipToHide. If either
 * reference is missing, the hint is removed at once.
 */
using UnityEngine;

public class TutorialFirstClick : MonoBehaviour {

    public GameObject listenTo;
    public GameObject clipToHide;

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
    }
    
    void OnPebbleStart(Pebble p)
    {
        p.rollingState.onStart -= OnPebbleStart;
        ClearAll();
    }
}
