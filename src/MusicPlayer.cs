/*
 * Provides one persistent looping music source, created on first access, whose volume is set
 * directly or faded with iTween's AudioTo. FadeInMusic swaps tracks by fading out, changing the
 * clip and fading back in. If the object is inactive, a coroutine cannot start, so the request is
 * stored and replayed by OnEnable.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MusicPlayer : MonoBehaviour {
	
	#region Singleton
	static MusicPlayer _musicPlayer = null;
	public static MusicPlayer Instance
	{
		get
		{
			if(_musicPlayer == null)
			{
				GameObject g = new GameObject("MUSIC_PLAYER");
				_musicPlayer = g.AddComponent< MusicPlayer >();
				// The source loops by default, but Play and the clip swap set looping per clip.
				g.AddComponent<AudioSource>().loop = true;
				DontDestroyOnLoad(g);
			}
			
			return _musicPlayer;
		}
	}
	#endregion
	
	/// <summary>
	/// Holds one deferred request; a later request while inactive overwrites it.
	/// </summary>
	class PlayOnEnabled
	{
		public AudioClip clip;
		public float fadeTime;
		public bool loop;
	}
	PlayOnEnabled playOnEnabled;
	
	void OnEnable ()
	{
		if (this.playOnEnabled != null)
		{
			this.Play(this.playOnEnabled.clip, this.playOnEnabled.loop);
			this.FadeIn(this.playOnEnabled.fadeTime);
			// Starts silent, so the fade just started rises from zero.
			this.SetVolume(0f);
			this.playOnEnabled = null;
		}
	}
	
	public void Silence (  )
	{
		audio.volume = 0f;
	}
	
	public void SetVolume ( float volume )
	{
		audio.volume = volume;
	}
	
	public void FadeOut ( float time )
	{
		iTween.AudioTo(gameObject, 0f, 1f, time);
	}
	
	public void FadeIn ( float time )
	{
		iTween.AudioTo(gameObject, 1f, 1f, time);
	}
	
	IEnumerator FadeOutInNewClip(float time, AudioClip clip, bool looping)
	{
		iTween.AudioTo(gameObject, 0f, 1f, time);
		yield return new WaitForSeconds(time);
		audio.loop = looping;
		audio.clip = clip;
		audio.Play();
		iTween.AudioTo(gameObject, 1f, 1f, time);
	}
	
	public void FadeInMusic ( AudioClip music, float fadeInTime )
	{
		FadeInMusic(music, fadeInTime, true);
	}
	
	public void FadeInMusic ( AudioClip music, float fadeInTime, bool looping )
	{
		if (gameObject.active)
		{
			// Half the time fades out and half fades in, so a fadeInTime of 2 gives 1 second for
			// each.
			StartCoroutine(FadeOutInNewClip( fadeInTime / 2, music, looping ));
			// Drops any stored request so a later OnEnable does not restart an older clip.
			this.playOnEnabled = null;
		}
		else
		{
			playOnEnabled = new PlayOnEnabled();
			playOnEnabled.clip = music;
			playOnEnabled.loop = looping;
			playOnEnabled.fadeTime = fadeInTime;
		}
	}
	
	public void Play ( AudioClip clip, bool loop )
	{
		audio.loop = loop;
		audio.clip = clip;
		audio.Play();
	}
}
