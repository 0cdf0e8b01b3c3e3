using UnityEngine;
using System;
using System.IO;
using System.Globalization;
using System.Text;

/// <summary>
/// Restores each direct child's position and rotation from a text snapshot holding one line per
/// child, in the order the transform enumerates its children.
/// </summary>
public class PhysicsRestable : MonoBehaviour
{
    public string realPositions = string.Empty;
	
    public void SaveToFile(System.IO.TextWriter writer)
    {
        foreach(Transform trans in transform)
        {
            // Each line is position and euler angles as Vector3 strings, at full precision, joined
            // by a pipe, e.g. "(1.25, 2, 0)|(0, 0, 90)".
            writer.WriteLine(trans.position.ToString("R") + "|" + trans.eulerAngles.ToString("R"));
        }
    }
	
    public void LoadFromFile(System.IO.TextReader reader)
    {
        realPositions = string.Empty;
        StringBuilder sb = new StringBuilder();
		
        foreach(Transform trans in transform)
        {
            // Reads exactly one line per child, so the child count and order must match what
            // SaveToFile wrote.
            sb.AppendLine(reader.ReadLine());
        }
		
        realPositions = sb.ToString();
    }
	
    protected void PlaceObjects()
    {
        // With no snapshot loaded, the children keep their current placement.
        if(string.IsNullOrEmpty(realPositions)) return;
        using(var reader = new StringReader(realPositions)){
            foreach(Transform trans in transform){
                // The parentheses are stripped so that each comma-separated component parses as a
                // float, written with a point whatever the culture.
                var line = reader.ReadLine().Replace("(", string.Empty).Replace(")", string.Empty);
                var splits = line.Split(new [] { '|'});
                var positionsSplits = splits[0].Split(new [] { ',' });
                trans.position = new Vector3(float.Parse(positionsSplits[0], CultureInfo.InvariantCulture), float.Parse(positionsSplits[1], CultureInfo.InvariantCulture), float.Parse(positionsSplits[2], CultureInfo.InvariantCulture));
                var rotSplits = splits[1].Split(new [] { ',' });
                trans.eulerAngles = new Vector3(float.Parse(rotSplits[0], CultureInfo.InvariantCulture), float.Parse(rotSplits[1], CultureInfo.InvariantCulture), float.Parse(rotSplits[2], CultureInfo.InvariantCulture));
            }
        }
    }
}
