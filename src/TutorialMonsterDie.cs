/*
 * Removes a tutorial hint when the linked Monster raises onKilled; the handler unsubscribes before
 * clearing, so it fires only once. If either reference is unset, the hint goes immediately, but a
 * target with no Monster keeps the hint.
 */
using UnityEngine;

public class TutorialMonsterDie : MonoBehaviour
{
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

        Monster m = listenTo.GetComponent<Monster>();

        if (m)
        {
            m.onKilled += OnMonterKilled;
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

    void OnMonterKilled(Monster m)
    {
        m.onKilled -= OnMonterKilled;
        ClearAll();
    }
}
