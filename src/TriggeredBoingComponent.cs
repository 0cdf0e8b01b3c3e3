/*
 * A bumper fired by a button. Awake records its rest position and attaches a click button. A press
 * jumps it two units along its up axis and gives every rigidbody hit by a sphere cast along that
 * path a velocity change of boingPower. FixedUpdate then eases it back to rest with SmoothDamp
 * over about 0.1 seconds.
 */
using UnityEngine;

public class TriggeredBoingComponent : MonoBehaviour
{
	public GameObject clickButton;
	
	[HideInInspector]
	public float boingPower = 100;
	
    private CapsuleCollider capsuleCollider = null;

	private Vector3 defaultPos = Vector3.zero;
    private Vector3 currentVelocity = Vector3.zero;

    void Awake() 
    {
        defaultPos = transform.position;

		// Instantiate Button
		GameObject buttonObject  = GameObject.Instantiate(clickButton, Vector3.zero, Quaternion.identity) as GameObject;
		buttonObject.transform.parent = transform;
		buttonObject.transform.localPosition = Vector3.back*2;
		
		UIButton button = buttonObject.GetComponent<UIButton>();
		button.methodToInvoke = "OnButtonPressed";
		button.scriptWithMethodToInvoke = this;
		button.SetSize(20,20);
        button.transform.localPosition = new Vector3(0,1.5f,-5);

        // OnButtonPressed reads this capsule's center and radius for its sphere cast.
        capsuleCollider = collider as CapsuleCollider;
        if (capsuleCollider == null)
        {
            Debug.LogError("Need a capsule collier to use TriggeredBoingComponent");
        }
    }

    void FixedUpdate()
    {
        transform.position = Vector3.SmoothDamp(transform.position, defaultPos, ref currentVelocity, 0.1f);
    }

    void OnButtonPressed()
    {
        transform.position = defaultPos + transform.up*2;

        // Reset velocity to ensure a fresh new boom :)
        currentVelocity = Vector3.zero;

        // The sphere has the capsule's radius, starts at the capsule's center in world space, and
        // sweeps 2 units along up. Each hit rigidbody gets boingPower, which defaults to 100
        // units/s.
        RaycastHit[] hits = Physics.SphereCastAll(transform.TransformPoint(capsuleCollider.center), capsuleCollider.radius, transform.up, 2);
        foreach (RaycastHit hit in hits)
        {
            if (hit.rigidbody != null)
            {
                hit.rigidbody.AddForce(transform.up*boingPower, ForceMode.VelocityChange);
            }
        }
    }

}
