/*
 * On Start, optionally starts looping iTween tweens that scale the object uniformly and spin it
 * about z from a set angle.
 */
using UnityEngine;

public class SimpleTweenAnimation : MonoBehaviour 
{
    public bool useScale;
    public bool useRotation;

    public float scaleFactor = 1;
    public float scaleTime = 1;

    public float rotateTo = 180;
    public float time = 1;

    public iTween.EaseType scaleEaseType = iTween.EaseType.linear;
    public iTween.LoopType scaleLoopType = iTween.LoopType.loop;

    public iTween.EaseType rotationEaseType = iTween.EaseType.linear;
    public iTween.LoopType rotationLoopType = iTween.LoopType.pingPong;

    private float realScale = 1;

    private void Start()
    {
        if (useScale)
        {
            // Only the x axis is read, so a localScale.x of 2 with scaleFactor 1.5 gives a target
            // of 3 on every axis.
            realScale = transform.localScale.x * scaleFactor;
            iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.one * realScale,
                "time", scaleTime,
                "easetype", scaleEaseType,
                "looptype", scaleLoopType));
        }

        if (useRotation)
        {
            // RotateFrom starts at rotateTo on z and tweens back to the current rotation,
            // ping-ponging by default.
            iTween.RotateFrom(gameObject, iTween.Hash("z", rotateTo,
                "time", time,
                "easetype", rotationEaseType,
                "looptype", rotationLoopType));
        }
    }
}
