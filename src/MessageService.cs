/*
 * Static switches for in-game input and audio. Each call searches the scene by tag or type and
 * toggles whatever it finds, so only objects present at that moment are affected; objects created
 * later keep their own settings. Audio is switched at three levels: rolling pebbles and fans
 * through their AudioSource volume, listed channels through SoundEffectPlayer.Instance, and
 * emitter components through their own methods. Play.SetupState calls SetInGameSoundEnabled(true)
 * whenever play starts or resumes.
 */
using UnityEngine;

public static class MessageService
{
	/// <summary>
	/// Sets state of in game gui buttons
	/// </summary>
	/// <param name="enabled">If set to <c>true</c> enabled.</param>
	public static void SetInGameButtonsEnabled(bool enabled){
		// Input is toggled by enabling or disabling the Collider on every object tagged
		// "AttackClick", so clicks stop reaching them; tagged objects without a Collider are
		// skipped.
		UnityEngine.GameObject[] attackClickObjects = UnityEngine.GameObject.FindGameObjectsWithTag("AttackClick");
		foreach(UnityEngine.GameObject attackClickObject in attackClickObjects){
			UnityEngine.Collider c  = attackClickObject.GetComponent<UnityEngine.Collider>();
			if(c != null){
				c.enabled = enabled;
			}
		}
	}
	/// <summary>
	/// Sets state of pebble attack
	/// </summary>
	/// <param name="enabled">If set to <c>true</c> enabled.</param>
	public static void SetPebbleAttackEnabled(bool enabled){
		// The found objects are cast to an array, and each PebbleWaitingToAttackState gets the
		// flag set directly on its attackEnabled field.
		PebbleWaitingToAttackState[] pebbleStates = (UnityEngine.Object.FindObjectsOfType(typeof(PebbleWaitingToAttackState)) as PebbleWaitingToAttackState[]);
		foreach(PebbleWaitingToAttackState pebbleState in pebbleStates){
			pebbleState.attackEnabled = enabled;
		}
	}
	/// <summary>
	/// Sets state of in game sound
	/// </summary>
	/// <param name="enabled">If set to <c>true</c> enabled.</param>
	public static void SetInGameSoundEnabled(bool enabled){
		// Mute rolling pebbles
		foreach(PebbleRollingState element in UnityEngine.Object.FindSceneObjectsOfType(typeof(PebbleRollingState)) as PebbleRollingState[]){
			// Volume is forced to exactly 1 or 0, so enabling overwrites any other volume the
			// source had before muting.
			element.audio.volume = (enabled ? 1.0f : 0.0f);
		}

		// The same enabled flag is passed straight to SetChannelEnabled for every channel.
		SoundEffectPlayer.Instance.SetChannelEnabled(SoundEffectChannels.MonsterLaugh,enabled);
		SoundEffectPlayer.Instance.SetChannelEnabled(SoundEffectChannels.MonsterTalk,enabled);
		SoundEffectPlayer.Instance.SetChannelEnabled(SoundEffectChannels.PebbleTalk,enabled);
		SoundEffectPlayer.Instance.SetChannelEnabled(SoundEffectChannels.StartRolling, enabled);
		SoundEffectPlayer.Instance.SetChannelEnabled(SoundEffectChannels.PebbleCollision, enabled);
		SoundEffectPlayer.Instance.SetChannelEnabled(SoundEffectChannels.StartRolling, enabled);
		SoundEffectPlayer.Instance.SetChannelEnabled(SoundEffectChannels.Rolling, enabled);
		SoundEffectPlayer.Instance.SetChannelEnabled(SoundEffectChannels.PebbleCollision_OtherPebble, enabled);
		SoundEffectPlayer.Instance.SetChannelEnabled(SoundEffectChannels.ProjectileBreak, enabled);
		SoundEffectPlayer.Instance.SetChannelEnabled(SoundEffectChannels.AttachmentBlowOff, enabled);
		SoundEffectPlayer.Instance.SetChannelEnabled(SoundEffectChannels.Explosion, enabled);
		SoundEffectPlayer.Instance.SetChannelEnabled(SoundEffectChannels.LaunchSound, enabled);
		SoundEffectPlayer.Instance.SetChannelEnabled(SoundEffectChannels.DescendSound,enabled);
		SoundEffectPlayer.Instance.SetChannelEnabled(SoundEffectChannels.BoingSound, enabled);
		SoundEffectPlayer.Instance.SetChannelEnabled(SoundEffectChannels.TaftSound, enabled);
		SoundEffectPlayer.Instance.SetChannelEnabled(SoundEffectChannels.SpeedFlowerBoostSound, enabled); // speed boost
		SoundEffectPlayer.Instance.SetChannelEnabled(SoundEffectChannels.Pickup, enabled);
		SoundEffectPlayer.Instance.SetChannelEnabled(SoundEffectChannels.MonsterKilled, enabled); // monster death
		SoundEffectPlayer.Instance.SetChannelEnabled(SoundEffectChannels.Explosion, enabled); // explosion

		// Mute emitters
		foreach(SpeedFlower element in UnityEngine.Object.FindSceneObjectsOfType(typeof(SpeedFlower)) as SpeedFlower[]){
			// Emitters are muted through their own methods: SpeedFlower and SpeedFlowerVariate
			// through SetAudioEnabled, GejserWater and Pipes through SetSoundEnabled.
			element.SetAudioEnabled(enabled);
		}
		foreach(SpeedFlowerVariate element in UnityEngine.Object.FindSceneObjectsOfType(typeof(SpeedFlowerVariate)) as SpeedFlowerVariate[]){
			element.SetAudioEnabled(enabled);
		}
		foreach(GejserWater element in UnityEngine.Object.FindSceneObjectsOfType(typeof(GejserWater)) as GejserWater[]){
			element.SetSoundEnabled(enabled);
		}
		foreach(Pipes element in UnityEngine.Object.FindSceneObjectsOfType(typeof(Pipes)) as Pipes[]){
			element.SetSoundEnabled(enabled);
		}
		foreach(Fan element in UnityEngine.Object.FindSceneObjectsOfType(typeof(Fan)) as Fan[]){
			// Fans are handled like rolling pebbles, by setting their AudioSource volume to 1 or
			// 0.
			element.audio.volume = (enabled ? 1.0f : 0.0f);
		}
	}
}
