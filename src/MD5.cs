/*
 * CreateMD5Hash encodes a string as UTF-8, hashes it with the platform MD5 provider and returns 32
 * lowercase hex characters. CreateMD5HashFromTime hashes the current local time, written as
 * hour.minute.millisecond.
 */
using UnityEngine; 
using System;
using System.Text;
using System.Security.Cryptography;

public class MD5 : ScriptableObject
{
    public static string CreateMD5Hash(string input) 
    {
        MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();

        //compute hash from the bytes of text
        byte[] bytes = System.Text.Encoding.UTF8.GetBytes(input);
        bytes = md5.ComputeHash(bytes);
        StringBuilder sb = new StringBuilder();
 
        foreach (byte hashByte in bytes)
        {
            sb.Append(hashByte.ToString("x2").ToLower());
        }
        return sb.ToString();
    }

    public static string CreateMD5HashFromTime()
    {
        DateTime time = DateTime.Now;
        return CreateMD5Hash(time.Hour + "." + time.Minute + "." + time.Millisecond);
    }
}
