/*
 * When a pebble enters one tube, it is moved to the first other child tube. Its speed is kept, but
 * it now travels along that tube's up axis, and the pipe's audio plays if sound is enabled.
 */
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

	public void InsertInto(PipesTube insertTube, Transform item)
	{
		PipesTube[] tubes = GetComponentsInChildren<PipesTube>();
		
		foreach(PipesTube tube in tubes)
		{
			// The exit tube first ignores the item's collider for about a second, so the pebble
			// arriving there is not caught by that tube straight away.
			if(tube != insertTube)
			{
				tube.IgnoreItem(item.gameObject);
				item.position = new Vector3(tube.transform.position.x, tube.transform.position.y, item.position.z);
				// Only the direction changes: a pebble moving at 5 units/s in any direction leaves
				// at 5 units/s along tube.up.
				item.rigidbody.velocity = item.rigidbody.velocity.magnitude * tube.transform.up;
				if(soundEnabled)
				{
					audio.Play();
				}
				
				break;
			}
		}
	}
}
