// The level data shipped in Resources/Settings/settings, as the game loads it.
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

/// <summary>
/// Both outputs come from one call; only the levels' tickets and the parks' numericId values are
/// compared. Sorting both lists ignores order but not duplicates, so a ticket listed by two levels
/// needs two parks with that id.
/// </summary>
public class DataTests : GameTest
{
	[Fact]
	public void EveryTicketOfTheSettingsFileHasItsFunPark()
	{
		Dictionary<string, List<LevelSetting>> levels;
		List<FunParkLevelSetting> funParks;
		LevelFileParser.GetFileSettings(out levels, out funParks);
		List<int> tickets = new List<int>();
		foreach (List<LevelSetting> world in levels.Values)
		{
			foreach (LevelSetting level in world) tickets.AddRange(level.tickets);
		}
		tickets.Sort();
		List<int> parks = funParks.ConvertAll(p => p.numericId);
		parks.Sort();
		Assert.Equal(tickets, parks);
	}

	[Fact]
	public void AMalformedLevelRecordIsRefused()
	{
		// Assert.Throws needs exactly FormatException from Parse: a derived exception type,
		// another exception or none fails the test.
		Assert.Throws<FormatException>(() => new LevelSetting().Parse(new StringReader("Forest\nfirst\n1\n1\n0\n0\n")));
	}
}
