/*
 * Stores any serializable object in PlayerPrefs as a Base64 string of its binary-formatter bytes,
 * and reads it back. Save and Load must use the same key and type. Load returns the type's default
 * value when the key is absent.
 */
using UnityEngine;

using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System;
public class PlayerPrefsSerializer {
    public static BinaryFormatter bf = new BinaryFormatter();
    public static void Save(string prefKey , object serializableObject)
    {
        MemoryStream memoryStream = new MemoryStream();
        bf.Serialize(memoryStream, serializableObject);
        string gameDataSerialized = System.Convert.ToBase64String(memoryStream.ToArray());
        PlayerPrefs.SetString(prefKey , gameDataSerialized);
    }
    
    public static object Load<T>(string prefKey)
    {
        if (! PlayerPrefs.HasKey(prefKey))
        {
            return default(T);
        }
        
        string gameDataSerialized = PlayerPrefs.GetString(prefKey);
        MemoryStream memoryStream = new MemoryStream(Convert.FromBase64String(gameDataSerialized));
        return (T) bf.Deserialize(memoryStream);
    }
}
