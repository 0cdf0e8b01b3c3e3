using UnityEngine;
using System.Collections;

/// <summary>
/// Geyser water. It rests for restTime, then spouts for spoutTime, over and over. While it spouts
/// it shows, plays its sound and pushes bodies inside its trigger along its up axis.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class GejserWater : MonoBehaviour
{
	/// <summary>
	/// Velocity added per second while a body stays in the spout.
	/// </summary>
	public float power = 40f;
	public float restTime = 2f;
	public float spoutTime = 2f;
	
	private bool _spouting;
	
	void Start()
	{
		ReStart();
	}
	
	/// <summary>
	/// Starts the cycle over from its rest.
	/// </summary>
	public void ReStart()
	{
		StopCoroutine("Spout");
		StartCoroutine("Spout");
	}
	
	public void SetSoundEnabled(bool enabled)
	{
		audio.volume = enabled ? 1.0f : 0.0f;
	}
	
	private IEnumerator Spout()
	{
		while (true)
		{
			SetSpouting(false);
			yield return new WaitForSeconds(restTime);
			SetSpouting(true);
			yield return new WaitForSeconds(spoutTime);
		}
	}
	
	private void SetSpouting(bool spouting)
	{
		_spouting = spouting;
		if (renderer != null)
		{
			renderer.enabled = spouting;
		}
		
		if (spouting)
		{
			audio.Play();
		}
		else
		{
			audio.Stop();
		}
	}
	
	void OnTriggerStay(Collider other)
	{
		if (_spouting && other.rigidbody != null)
		{
			other.rigidbody.AddForce(transform.up * power * Time.fixedDeltaTime, ForceMode.VelocityChange);
		}
	}
}
