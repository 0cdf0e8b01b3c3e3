// The level data shipped in Resources/Settings/settings, as the game loads it.
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

public class DataTests : GameTest
{
	[Fact]
	public void WorldsAndLevelsLoadFromTheSettingsFile()
	{
		GameSave save = GameSave.Instance;
		Assert.Equal(new[] { "Forest", "Cave", "Industry" }, new[] { save.GetWorld("Forest").Name, save.GetWorld("Cave").Name, save.GetWorld("Industry").Name });
		WorldVO forest = save.GetWorld("Forest");
		Assert.Equal(11, forest.NumOfLevels);
		Assert.Equal("Forest_2", forest.GetNextLevel(forest.GetLevel("Forest_1")).Name);
		Assert.True(forest.IsUnlocked && forest.Levels[0].IsUnlocked && !forest.Levels[1].IsUnlocked);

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
		Assert.Equal(4, save.FunParks.Count);
	}

	[Theory]
	[InlineData("Forest\n1\none\n1\n0\n0\n")]
	[InlineData("Forest\nfirst\n1\n1\n0\n0\n")]
	public void AMalformedLevelRecordIsRefused(string record)
	{
		Assert.Throws<FormatException>(() => new LevelSetting().Parse(new StringReader(record)));
	}
}
