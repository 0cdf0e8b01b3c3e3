/*
 * Plays its animation and a sound with a cooldown when anything enters its trigger. Entries are
 * ignored while the animation is already playing.
 */
using UnityEngine;

public class Taft : MonoBehaviour {
	public GameObject taft1;
	public GameObject taft2;
	public AudioClip sound;

	void Start () {
	}
	
	void OnTriggerEnter(Collider collider) {
		playAnimation();
	}

	private void playAnimation() {
		if(!animation.isPlaying) {
			animation.Play();
			// Play Sound
            SoundEffectPlayer.Instance.PlayWithCooldown(0.1f, sound, SoundEffectChannels.TaftSound);
		}
	}
}
