/*
 * Removes a tutorial hint when the linked SpeedFlower raises onStart, detaching the handler first
 * so it runs only once. A missing listenTo or clipToHide removes the hint immediately, but a
 * listenTo without a SpeedFlower leaves the hint shown.
 */
using UnityEngine;

public class TutorialFlowerSpeed : MonoBehaviour {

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

        SpeedFlower f = listenTo.GetComponent<SpeedFlower>();

        if (f)
        {
            f.onStart += OnFlowerStart;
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

    void OnFlowerStart(SpeedFlower f)
    {
        f.onStart -= OnFlowerStart;
        ClearAll();
    }
}
