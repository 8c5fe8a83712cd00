using UnityEngine;
using Xunit;

public class DifficultyTests : GameTest
{
	[Fact]
	public void ChooseTheDifficulty_StartScreenButtonCyclesAndSavesWithoutStartingTheLevel()
	{
		Host.Start("StartScreen");
		Host.Run(0.5f);
		// the 960 layout's button, 170 px below the middle: y 490..530 from the top
		string[] expected = { "Medium", "Hard", "Easy" };
		foreach (string next in expected)
		{
			Tap(660, 640 - 510);
			Host.Run(0.6f);
			Assert.Equal(next, PlayerPrefs.GetString("VkillerDifficulty", ""));
			Assert.Equal("StartScreen", Host.SceneName);
		}
	}
}
