/*
 * Reads the "Settings/settings" text resource line by line and builds level records from it. Each
 * block starts with a START_LEVEL line, followed by a marker line that decides the record type.
 * Fun-park blocks go into one flat list. All other blocks are parsed by LevelSetting, grouped by
 * world name and then sorted by numeric id through LevelSettingSorter. Reading stops at the first
 * line that is not START_LEVEL, including the end of the text, where ReadLine returns null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class LevelFileParser {
	
	public static void GetFileSettings(out Dictionary<string, List<LevelSetting>> settings, out List<FunParkLevelSetting> funParkSettings)
	{
		settings = new Dictionary<string, List<LevelSetting>>();
		funParkSettings = new List<FunParkLevelSetting>();
		
		//Fetch files
		TextAsset settingsText = Resources.Load("Settings/settings") as TextAsset;
		
		// The asset's bytes are wrapped in a stream so a StreamReader can read them one line at a
		// time.
		using(MemoryStream settingsStream = new MemoryStream(settingsText.bytes))
		{
			using (StreamReader reader = new StreamReader(settingsStream)) {
				
				//Fetch levels
				while(reader.ReadLine() == "START_LEVEL")
				{
					string nextLine = reader.ReadLine();
					
					// The match ignores case, so "FunPark_2" and "funpark" both select the
					// fun-park parser. The marker line itself is consumed here, so the next line
					// Parse reads is the world name.
					if(nextLine.ToLower().Contains("funpark"))
					{
						FunParkLevelSetting level = new FunParkLevelSetting();
						level.Parse(reader);
						funParkSettings.Add(level);
					}
					else
					{
						LevelSetting level = new LevelSetting();
						level.Parse(reader);
					                                     
						//Add to dictionary
						if(!settings.ContainsKey(level.WorldName))
						{
							settings[level.WorldName] = new List<LevelSetting>();
						}
						
						settings[level.WorldName].Add(level);
					}
				}
			}
		}
		
		//Sort lists on ascending numeric id
		foreach (List<LevelSetting> worldSettings in settings.Values)
		{
			// Ids arriving as 3, 1, 2 end up ordered 1, 2, 3 within their world.
			worldSettings.Sort(new LevelSettingSorter());
		}
	}
}

public class LevelSettingSorter : IComparer<LevelSetting>
{
	public int Compare(LevelSetting x, LevelSetting y)
	{
		return x.numericId.CompareTo(y.numericId);
	}
}

public class LevelSetting {
	
	public string WorldName = string.Empty;
	public string Id = string.Empty;
	public int NumKings = 0;
	public int NumPrinces = 0;
	public int NumNormal = 0;
	public int[] tickets;
	
	public int numericId;
	
	/// <summary>
	/// Lines are read in a fixed order: world name, id, king count, prince count, normal count,
	/// ticket count, then one line per ticket. Any numeric line that is not an integer makes
	/// int.Parse throw.
	/// </summary>
	public void Parse(TextReader reader)
	{
		WorldName = reader.ReadLine();
		Id = reader.ReadLine();
		
		NumKings = int.Parse(reader.ReadLine());
		NumPrinces = int.Parse(reader.ReadLine());
		NumNormal = int.Parse(reader.ReadLine());
		
		int numTickets = int.Parse(reader.ReadLine());
		tickets = new int[numTickets];
		
		for(int i = 0; i < numTickets; i++)
		{
			tickets[i] = int.Parse(reader.ReadLine());
		}
		
		// Id must be integer text. For example, "12" gives numericId 12, which the sorter
		// compares.
		numericId = int.Parse(Id);
	}
}
