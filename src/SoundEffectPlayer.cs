/*
 * Plays one-shot clips through a persistent singleton that throttles each sound channel
 * separately. A channel plays only when it is enabled and its timer, advanced each frame by
 * smoothed delta time, has reached the cooldown stored by its last play. Playing resets the timer
 * and stores the new cooldown. Requests that arrive inside the cooldown are dropped, not queued.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoundEffectPlayer : MonoBehaviour {

	public class PlayChannel
	{
		public float Cooldown = 0.0f;
		/// <summary>
		/// Starting at 0.1, above the default cooldown of 0, lets the first play on each channel go
		/// through.
		/// </summary>
		public float Timer = 0.1f;
		public bool enabled = true;
	}
	
	/// <summary>
	/// Channel entries are created for enum values 0 to 22. Any higher channel throws in
	/// PlayWithCooldown unless SetChannelEnabled has added it.
	/// </summary>
	const int ChannelCount = (int)SoundEffectChannels.Count;
	
	Dictionary<SoundEffectChannels, PlayChannel> _channels = new Dictionary<SoundEffectChannels, PlayChannel>();

	#region Singleton
	static SoundEffectPlayer _player = null;
	public static SoundEffectPlayer Instance
	{
		get
		{
			if(_player == null)
			{
				GameObject g = new GameObject("SoundEffectPlayer");
				_player = g.AddComponent< SoundEffectPlayer >();
				DontDestroyOnLoad(g);
			}
			
			return _player;
		}
	}
	#endregion
	
	public void Awake()
	{
		for (int index = 0; index < ChannelCount; index++ )
		{
			_channels[(SoundEffectChannels)index] = new PlayChannel();
		}
	}
	
	public void PlayWithCooldown(float cooldown, AudioClip clip, SoundEffectChannels channel, float volume)
	{
		PlayWithCooldown(cooldown, clip, channel, Vector3.zero, volume);
	}
	
	public void PlayWithCooldown(float cooldown, AudioClip clip, SoundEffectChannels channel)
	{
		PlayWithCooldown(cooldown, clip, channel, Vector3.zero, 1.0f);
	}

	public void PlayWithCooldown(float cooldown, AudioClip clip, SoundEffectChannels channel, Vector3 position, float volume)
	{
		if (clip == null)
		{
			Debug.LogWarning("Trying to play null-sound in channel " + channel.ToString());
			return;
		}
		
		bool doPlay = false;

		// For example, after a play with cooldown 0.1, a request 0.05 seconds later sees timer
		// 0.05 < 0.1 and is skipped.
		if (_channels[channel].Timer >= _channels[channel].Cooldown
			&& _channels[channel].enabled)
		{
			_channels[channel].Timer = 0.0f;
			doPlay = true;
		}
		
		if (doPlay)
		{
			// The shorter overloads pass the world origin as the position.
			AudioSource.PlayClipAtPoint(clip, position, volume);
			_channels[channel].Cooldown = cooldown;
			_channels[channel].Timer = 0.0f;
		}
	}
	
	public void SetChannelEnabled(SoundEffectChannels channel, bool enabled)
	{
		
		if (!_channels.ContainsKey(channel))
		{
			_channels[channel] = new PlayChannel();
			_channels[channel].enabled = enabled;
		}
		else
		{
			_channels[channel].enabled = enabled;
		}
	}

	void Update()
	{
		foreach (PlayChannel channel in _channels.Values)
		{
			channel.Timer += Time.smoothDeltaTime;
		}
	}
}
