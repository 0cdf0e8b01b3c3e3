/*
 * A collectible ticket that moves along an iTween path and reports when it is picked up. Awake
 * reads the points from a TweenPath, starts a looping tween chosen by type, and then removes the
 * TweenPath. OnRestart stops that named tween, puts the ticket back at its start and restarts the
 * tween one frame later. When anything enters its trigger, PickUp calls the attached delegates,
 * and the ticket is destroyed either way.
 */
using UnityEngine;
using System.Collections;

public class GoldenTicket : MonoBehaviour
{
    private TemplateDelegate<GoldenTicket> onPickedUp;
    private bool pickedUp = false;
    [HideInInspector]
    public TicketType type = TicketType.Hoovering;
    /// <summary>
    /// Naming the tween lets OnRestart stop exactly this tween with iTween.StopByName.
    /// </summary>
    private const string iTweenName = "TicketMoveTween";
    /// <summary>
    /// This is the x position captured in Awake, and LateUpdate sways hovering tickets around it.
    /// </summary>
    private float startXPos;
    public float loopTime = 1;
    Vector3[] _points;

    public int tickedId = -1;

    /// <summary>
    /// OnRestart moves the ticket back to this position.
    /// </summary>
    Vector3 _initialPosition = Vector3.zero;

    void Awake()
	{
        // Setup tween points for moving tickets
        var tweenComponent = gameObject.GetComponent<TweenPath>();
	    // The points are read here because the TweenPath is destroyed a few lines below, and
	    // Moving tickets still need them as their path.
	    _points = tweenComponent.Points;
        startXPos = transform.position.x;

        // Setup tweens for the tickets
        SetupTweens();

        // Tween path is unneccesary. iTween will move tickets.
	    Destroy(tweenComponent);

        _initialPosition = transform.position;
    }

    void SetupTweens()
    {
        // There is no default case, so any other TicketType value starts no tween.
        switch(type)
        {
            case TicketType.Moving:
            {
                iTween.MoveTo(gameObject, iTween.Hash("name", iTweenName,
                        "path", _points,
                        "time", loopTime,
                        "easetype", "easeInOutSine",
                        "looptype", "pingpong"));
                break;
            }
            case TicketType.Hoovering:
            {
                // The path runs from the current position to one unit above it and ping-pongs,
                // taking loopTime seconds per pass.
                Vector3[] newPoints = new Vector3[2];
                newPoints[0] = transform.position;
                newPoints[1] = transform.position + Vector3.up;

                iTween.MoveTo(gameObject, iTween.Hash("name", iTweenName, 
                                    "path", newPoints,
                                    "time", loopTime, 
                                    "orienttopath", false, 
                                    "easetype", "easeInOutCubic", 
                                    "looptype", "pingpong"));
                break;
            }
        }
    }

    public void OnRestart()
    {
        iTween.StopByName(gameObject, iTweenName);
        transform.position = _initialPosition;

        // Ensure collider is back online. Otherwise the Physics system may not
        // tell us that we are colliding with the ticket...
        StartCoroutine(DelayedTweenStart());
    }

    IEnumerator DelayedTweenStart()
    {
        // Wait for physics system to re-enable collider, pysically putting us back on the CharBoxCollider.
        yield return new WaitForEndOfFrame();
        
        SetupTweens();
    }

    void LateUpdate()
    {
        // Hovering paths differ only in y, so this line sets x on its own: a sine of amplitude 0.4
        // at 0.8 rad/s, with a period of about 7.85 s. At about 1.96 s, sin(1.57) is 1, which
        // gives startXPos + 0.4.
        if(type == TicketType.Hoovering)
        {
            transform.position = new Vector3(startXPos + Mathf.Sin(Time.timeSinceLevelLoad*0.8f)*0.4f, transform.position.y, transform.position.z);
        }
    }
	
    public void PickUp()
    {
        // The delegates fire at most once. If nothing is attached, pickedUp stays false and
        // nothing fires.
        if(pickedUp == false && onPickedUp != null)
        {
            pickedUp = true;
            onPickedUp(this);
        }
    }
	
    public void AttachPickedUp(TemplateDelegate<GoldenTicket> delegateFunction)
    {
        onPickedUp += delegateFunction;
    }
    
    public void RemovePickedUp(TemplateDelegate<GoldenTicket> delegateFunction)
    {
        onPickedUp -= delegateFunction;
    }

	/// <summary>
	/// Any collider counts as a pickup, and the ticket is destroyed even if no listener was
	/// attached.
	/// </summary>
	private void OnTriggerEnter(Collider other) {
		PickUp();
		Destroy (this.gameObject);
	}
}
