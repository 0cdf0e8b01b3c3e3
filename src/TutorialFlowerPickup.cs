/*
 * Removes a tutorial hint when the linked GoldenTicket reports a pickup, unsubscribing through
 * RemovePickedUp first so this happens only once. If either reference is missing, the hint is
 * removed at once.
 */
using System.Collections;
using UnityEngine;

public class TutorialFlowerPickup : MonoBehaviour {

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

        GoldenTicket ticket = listenTo.GetComponent<GoldenTicket>();

        if (ticket)
        {
            ticket.AttachPickedUp(OnPickup);
        }

        StartCoroutine(recheckDelay());
    }

    /// <summary>
    /// Waits one frame, then removes the hint if the watched object has been destroyed in the
    /// meantime. Unity's overloaded null check is true for destroyed objects.
    /// </summary>
    IEnumerator recheckDelay()
    {
        yield return null;

        if (listenTo == null)
        {
            ClearAll();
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

    void OnPickup(GoldenTicket f)
    {
        f.RemovePickedUp(OnPickup);
        ClearAll();
    }
}
