using UnityEngine;

public class Pipes : MonoBehaviour {
	public enum ColorHints {
		Orginal = 0,
		Green = 1,
		Brown = 2
	}
	
	public ColorHints colorSelected;
	
	private bool soundEnabled = true;
		
	public void SetSoundEnabled(bool enabled)
	{
		soundEnabled = enabled;
	}

	/// <summary>
	/// Moves the pebble to the first tube in this pipe other than the one it entered. It keeps its
	/// speed but is turned to travel along that tube's up axis.
	/// </summary>
	public void InsertInto(PipesTube insertTube, Transform item)
	{
		PipesTube[] pipes = GetComponentsInChildren<PipesTube>();
		
		foreach(PipesTube pipe in pipes)
		{
			if(pipe != insertTube)
			{
				// The exit tube ignores collisions with the pebble for one second.
				pipe.IgnoreItem(item.gameObject);
				item.position = new Vector3(pipe.transform.position.x, pipe.transform.position.y, item.transform.position.z);
				var vel = item.rigidbody.velocity.magnitude * pipe.transform.up;
				item.rigidbody.velocity = vel;
				if(soundEnabled)
				{
					audio.Play();
				}
				
				break;
			}
		}
	}
}
