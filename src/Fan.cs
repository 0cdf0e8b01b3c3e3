using UnityEngine;

/// <summary>
/// Constant fan. Bodies inside its trigger are pushed along its up axis. MessageService mutes it
/// through its AudioSource.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class Fan : MonoBehaviour
{
	/// <summary>
	/// Velocity added per second while a body stays inside.
	/// </summary>
	public float power = 20f;
	
	void OnTriggerStay(Collider other)
	{
		if (other.rigidbody != null)
		{
			other.rigidbody.AddForce(transform.up * power * Time.fixedDeltaTime, ForceMode.VelocityChange);
		}
	}
}
