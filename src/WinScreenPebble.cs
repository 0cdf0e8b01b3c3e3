/*
 * Stores which pebble types are unlocked in PlayerPrefs, and shows only unlocked pebbles on the
 * win screen.
 */
using System;
using UnityEngine;

public class WinScreenPebble : MonoBehaviour
{
	public enum PebbleTypeKey
	{
		Normal,
		Big,
		Splitter,
		Sniper,
		Grenade
	}

	const string KeyId = "WinScreenPebbleUnlocked_";

	PackedSprite packedSprite;

	public PebbleTypeKey pebbleType;
	
	/// <summary>
	/// Name matching ignores case and is checked in order: big, cluster, sniper, splitter, else
	/// Normal. So "BigSniper" unlocks Big, and "cluster" unlocks Grenade.
	/// </summary>
	public static void EnableWinPebble(string name)
	{
		PebbleTypeKey typeKey = PebbleTypeKey.Normal;
		string lowerName = name.ToLower();
		
		if(lowerName.Contains("big"))
		{
			typeKey = PebbleTypeKey.Big;
		}
		else if(lowerName.Contains("cluster"))
		{
			typeKey = PebbleTypeKey.Grenade;
		}
		else if(lowerName.Contains("sniper"))
		{
			typeKey = PebbleTypeKey.Sniper;
		}
		else if(lowerName.Contains("splitter"))
		{
			typeKey = PebbleTypeKey.Splitter;
		}
		
		PlayerPrefs.SetInt(KeyId + typeKey.ToString(), 1);
	}
	
	void OnEnable() {
		// A key that was never set reads as 0, so that pebble's object is destroyed.
		if(PlayerPrefs.GetInt(KeyId + pebbleType.ToString(), 0) == 0)
		{
			Destroy(gameObject);
		}
		else
		{
			// START ANIMATION
			packedSprite = GetComponent<PackedSprite>();
			if(packedSprite != null)
			{
				packedSprite.DoAnim("Win");
			}

			packedSprite.Hide(false);
		}
	}
}
