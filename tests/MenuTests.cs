/*
 * Drives the menu scenes through the test host: it starts a scene, runs simulated time, taps, then
 * checks the scene name, what was drawn or logged and what PlayerPrefs holds. Each test writes
 * PlayerPrefs before starting the scene that reads them. Most Run durations are picked to land on
 * either side of a delay the scene keeps before it reacts or loads.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void Splash_ScalesTheLogoThenLoadsTheStartScreen()
	{
		Host.Start("DorsaVioLogo");
		Host.Run(1.9f);
		// After 1.9 s the logo is 0.7 of the 640 px screen height, 448 px, checked to three
		// decimal places. The splash is still showing then, and the start screen has loaded by 2.1
		// s.
		Assert.Equal(640 * 0.7f, Find("DorsaVioLogo").GetComponent<GUITexture>().GetScreenRect().height, 3);
		Assert.Equal("DorsaVioLogo", Host.SceneName);
		Host.Run(0.2f);
		Assert.Equal("StartScreen", Host.SceneName);
	}

	[Fact]
	public void StartScreen_ShowsTheScoresAndStartsTheLevelAfterATap()
	{
		PlayerPrefs.SetInt("lastscore", 12);
		PlayerPrefs.SetInt("highscore", 40);
		Host.Start("StartScreen");
		Tap(300, 300);
		Host.Run(0.5f);
		// a tap in the scene's first 0.1 s is ignored
		Assert.Equal("StartScreen", Host.SceneName);
		Assert.True(Drawn("label \"new score   12\""));
		Assert.True(Drawn("label \"highscore   40\""));
		Assert.True(Drawn("texture playButton"));
		Assert.True(Drawn("button \"Easy\""));
		Assert.True(Logged("sound: play menuMusic (volume 0.9)"));
		// This tap is past the 0.1 s window, but the load still waits: the scene is unchanged 0.1
		// s later and is the level by 0.2 s.
		Tap(300, 300);
		Host.Run(0.1f);
		Assert.Equal("StartScreen", Host.SceneName);
		Host.Run(0.1f);
		Assert.Equal("Level", Host.SceneName);
		Host.Run(0.5f);
		Assert.True(Logged("sound: stop menuMusic"));
	}

	[Fact]
	public void StartScreen_On480PixelsWideUsesTheHalfSizePlayImageAndThe480Styles()
	{
		// A 480 by 320 screen selects the small layout, with its own positions and the styles
		// whose names end in 480.
		Host.ScreenWidth = 480;
		Host.ScreenHeight = 320;
		Host.Start("StartScreen");
		Host.Run(0.1f);
		Assert.True(Drawn("label \"new score   0\" at (20, 20,"));
		Assert.Contains(Host.Drawn, d => d.StartsWith("label \"highscore") && d.EndsWith("style YellowText480"));
		Assert.True(Drawn("button \"Easy\" at (274, 245, 72 x 20)"));
		string play = Host.Drawn.Find(d => d.StartsWith("texture playButton"));
		// 256 x 128 at half size, pulsing 20 % around it
		float width = float.Parse(play.Split(',')[2].Split('x')[0], System.Globalization.CultureInfo.InvariantCulture);
		Assert.InRange(width, 128 * 0.8f, 128 * 1.2f);
	}

	[Fact]
	public void ChooseTheDifficulty_TheButtonCyclesAndSavesItAndTheMenuReadsItBack()
	{
		Host.Start("StartScreen");
		Host.Run(0.5f);
		// From the default, each tap moves the saved value one step, and Hard wraps to Easy; 0.6 s
		// lets each tap take effect before the next.
		foreach (string next in new[] { "Medium", "Hard", "Easy" })
		{
			// the 960 layout's button, 170 px below the middle: y 490..530 from the top
			Tap(660, 640 - 510);
			Host.Run(0.6f);
			Assert.Equal(next, PlayerPrefs.GetString("VkillerDifficulty", ""));
			Assert.Equal("StartScreen", Host.SceneName);
		}
		// a press held past the load's 0.2 s wait changes the difficulty alone, when it comes up
		Host.Press(660, 640 - 510);
		Host.Run(0.5f);
		Host.Release();
		Host.Run(0.6f);
		Assert.Equal("Medium", PlayerPrefs.GetString("VkillerDifficulty", ""));
		Assert.Equal("StartScreen", Host.SceneName);

		// The text menu shows the saved value in a colour: yellow for Medium, black for Hard,
		// green for Easy. A tap just inside its rect advances and saves it at once.
		Host.Start("Menu");
		Host.RunFrame();
		GUIText text = Find("DifficultyText").GetComponent<GUIText>();
		Assert.Equal("Medium", text.text);
		Assert.Equal(Color.yellow, text.material.color);
		Tap(text.GetScreenRect().x + 5, text.GetScreenRect().y + 5);
		Assert.Equal("Hard", text.text);
		Assert.Equal(Color.black, text.material.color);
		Tap(text.GetScreenRect().x + 5, text.GetScreenRect().y + 5);
		Assert.Equal(Color.green, text.material.color);
		Assert.Equal("Easy", PlayerPrefs.GetString("VkillerDifficulty", ""));
	}

	[Fact]
	public void Difficulty_UnknownStringIsEasyAndHarderLevelsSpawnFasterWithMoreEvilVolcanoes()
	{
		DifficultyHandler.difficulty = "Medium";
		// Any name other than the three falls back to Easy, even after a valid one.
		DifficultyHandler.difficulty = "Impossible";
		Assert.Equal("Easy", DifficultyHandler.difficulty);

		float[][] expected = { new[] { 1f, 1f, 0f }, new[] { 0.825f, 0.9375f, 0.06f }, new[] { 0.65f, 0.875f, 0.15f } };
		string[] names = { "Easy", "Medium", "Hard" };
		for (int i = 0; i < 3; i++)
		{
			DifficultyHandler.difficulty = names[i];
			Host.Start("Level");
			Host.RunFrame();
			GameControllerScript gcs = Controller;
			Assert.Equal(expected[i][0], Field<float>(gcs, "doomBallCoeff"), 4);
			Assert.Equal(expected[i][1], Field<float>(gcs, "tsunamiCoeff"), 4);
			Assert.Equal(expected[i][2], gcs.defaultEvilVolcanoChance, 4);
		}
		// and every 7 s the level gets harder
		Host.Run(7f);
		// Controller is the Hard level from the last pass, so 7 s move doomBallCoeff from 0.65 to
		// 0.60 and the evil chance from 0.15 to 0.19.
		Assert.Equal(0.60f, Field<float>(Controller, "doomBallCoeff"), 4);
		Assert.Equal(0.19f, Controller.defaultEvilVolcanoChance, 4);
	}

	[Fact]
	public void GameOverScreen_ShowsTheScoresAndATapLoadsTheLevel()
	{
		PlayerPrefs.SetInt("lastscore", 30);
		PlayerPrefs.SetInt("highscore", 30);
		Host.Start("GameOver");
		Host.RunFrame();
		Assert.True(Drawn("label \"NEW HIGHSCORE : 30\""));

		PlayerPrefs.SetInt("lastscore", 10);
		Host.Start("GameOver");
		Host.RunFrame();
		Assert.True(Drawn("label \"YOUR SCORE : 10\""));
		Assert.True(Drawn("label \"HIGHSCORE : 30\""));
		Assert.False(Drawn("label \"NEW HIGHSCORE"));
		// Unlike the start screen, this tap loads the level within the same step.
		Tap(100, 100);
		Assert.Equal("Level", Host.SceneName);
	}

	[Fact]
	public void TextMenu_ShowsTheScoresAndThePulsingPlayTextureStartsTheLevel()
	{
		PlayerPrefs.SetInt("lastscore", 5);
		PlayerPrefs.SetInt("highscore", 9);
		Host.Start("Menu");
		Host.Run(0.1f);
		Assert.Equal("New Score: 5", Find("NewScoreText").GetComponent<GUIText>().text);
		Assert.Equal("Highscore: 9", Find("HighScoreText").GetComponent<GUIText>().text);
		Assert.Null(Find("LoadingText"));
		// taps in the app's first 0.2 s are ignored
		Tap(480, 288);
		Assert.Equal("Menu", Host.SceneName);
		float size = Find("PlayButton").transform.localScale.x;
		Host.Run(0.5f);
		Assert.NotEqual(size, Find("PlayButton").transform.localScale.x);

		Tap(480, 288);
		Assert.Equal("Level", Host.SceneName);
		Host.Run(0.6f);
		Assert.True(Logged("sound: stop menuMusic"));

		Host.Start("Menu");
		Host.PressKey(KeyCode.Escape);
		Host.RunFrame();
		Assert.True(Host.QuitRequested);
	}
}
