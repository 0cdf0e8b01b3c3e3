/*
 * Formats an int as plain digits: 1234567 becomes "1,234,567.00" under "N", then "1234567".
 */
using UnityEngine;
using System.Globalization;

public class ValueFormatter : MonoBehaviour 
{
    public static string formatScore(int myValue)
    {
        string s = myValue.ToString("N", CultureInfo.InvariantCulture);
        s = s.Substring(0, s.IndexOf("."));
        s = s.Replace(",", string.Empty);
        return s;

    }

}
