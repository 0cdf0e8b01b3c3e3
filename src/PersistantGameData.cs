using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Store persistant data for all levels
/// </summary>
public class PersistantGameData : MonoBehaviour {

	#region Constants
	/// <summary>
	/// Key under which the in-game pause flag is stored in the session values.
	/// </summary>
	public const string INGAME_PAUSE = "INGAME_PAUSE";
	#endregion

	#region Fields
	/// <summary>
	/// Created on first access and kept across scene loads, so values last for the whole session
	/// but are never written to disk.
	/// </summary>
	private static PersistantGameData _instance = null;
	private Dictionary<string, string> storedValues = new Dictionary<string, string>();
	#endregion

	#region Properties
	public static PersistantGameData Instance{
		get{
			if(_instance == null){
				// The object is marked DontDestroyOnLoad so later scenes reuse this instance
				// instead of creating another.
				GameObject gameObject = new GameObject("PERSISTANT_GAME_DATA");
				_instance = gameObject.AddComponent<PersistantGameData>();
				DontDestroyOnLoad(gameObject);
			}
			return _instance;
		}
	}
	#endregion
	
	#region Methods
	/// <summary>
	/// Determines if is value set the specified key val.
	/// </summary>
	/// <returns><c>true</c> if is value set the specified key val; otherwise, <c>false</c>.</returns>
	/// <param name="key">Key.</param>
	/// <param name="val">Value.</param>
	public bool IsValueSet(string key, string val){
		// False both when the key is absent and when the stored value differs; a null val matches
		// only a stored null.
		if(storedValues.ContainsKey(key)){
			if(storedValues[key] == val){
				return true;
			}
			return false;
		}
		return false;
	}
	/// <summary>
	/// Sets the value.
	/// </summary>
	/// <param name="key">Key.</param>
	/// <param name="val">Value.</param>
	public void SetValue(string key, string val){
		// Overwrites any existing value; an absent key is added.
		storedValues[key] = val;
	}
	/// <summary>
	/// Gets the value.
	/// </summary>
	/// <returns><c>true</c>, if value was gotten, <c>false</c> otherwise.</returns>
	/// <param name="key">Key.</param>
	/// <param name="val">Value.</param>
	public bool GetValue(string key, out string val){
		if(storedValues.ContainsKey(key)){
			val = storedValues[key];
			return true;
		}
		// On a miss val is string.Empty, so callers must use the return value, not val, to tell
		// missing from stored.
		val = string.Empty;
		return false;
	}
	/// <summary>
	/// Removes the value.
	/// </summary>
	/// <param name="key">Key.</param>
	public void RemoveValue(string key){
		// Removing an absent key does nothing.
		if(storedValues.ContainsKey(key)){
			storedValues.Remove(key);
		}
	}
	#endregion
}
