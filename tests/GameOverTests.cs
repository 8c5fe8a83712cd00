/*
 * Drives a run to its end by overheating the cork and checks what follows: the saved scores, the
 * dummy in the cork's place, the caption's timing, the advertisement and the way back to the start
 * screen.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameOverTests : GameTest
{
	/// <summary>Heat 4, then a fireball: the fifth heat ends the run.</summary>
	static void Overheat(GameControllerScript gcs)
	{
		gcs.AddHeat(4, false);
		gcs.SpawnDoomBall();
		MeetCork(gcs.doomBallPool.First(go => go.active));
	}

	[Fact]
	public void GameOver_EndsTheRunSavesTheScoreAndShowsTheCaptionThenTheAd()
	{
		PlayerPrefs.SetInt("highscore", 1000);
		GameControllerScript gcs = PlayLevel();
		Host.Run(1);
		Overheat(gcs);
		Assert.True(gcs.isGameOver);
		Assert.Equal(gcs.Score, PlayerPrefs.GetInt("lastscore", -1));
		// After about 3 s the score is still below 1000, so the stored highscore is kept.
		Assert.Equal(1000, PlayerPrefs.GetInt("highscore", -1));
		Assert.False(gcs.currentAvatar);
		Assert.NotNull(Find("AvatarDummy(Clone)"));
		Assert.True(Logged("sound: one shot gameOver"));
		Assert.Null(Find("PauseButton"));
		Assert.Null(Find("HeatMeter"));
		Assert.Null(Find("TiltToSteer"));
		Transform caption = Find("GameOverText(Clone)").transform;
		Host.Run(0.5f);
		Assert.True(Logged("sound: stop levelMusic"));
		Assert.InRange(caption.localScale.y, 0.2f, 0.8f);
		Host.Run(0.6f);
		Assert.Equal(new Vector3(-1, 1, 0), caption.localScale);
		// The advertisement appears between 4.9 and 5.1 s after the run ended.
		Host.Run(3.8f);
		Assert.Null(Find("Advertisement(Clone)"));
		Host.Run(0.2f);
		Assert.NotNull(Find("Advertisement(Clone)"));
	}

	[Fact]
	public void Advertisement_ATapOpensItItsImageOpensTheAddressAndCloseReturnsToTheStartScreen()
	{
		GameControllerScript gcs = PlayLevel();
		Host.Run(1);
		Overheat(gcs);
		int score = gcs.Score;
		// With no highscore stored beforehand, this run's score becomes the highscore.
		Assert.Equal(score, PlayerPrefs.GetInt("highscore", -1));
		Tap(100, 600);
		GUITexture image = Find("AdImage").GetComponent<GUITexture>();
		// The ad image stands 60 percent of 640 pixels high.
		Assert.Equal(640 * 0.6f, image.GetScreenRect().height, 3);
		Tap(480, 200);
		Assert.True(Logged("open url: https://example.com/"));
		Assert.Equal("Level", Host.SceneName);

		Rect close = Find("AdClose").GetComponent<GUITexture>().GetScreenRect();
		// A tap five pixels inside the close button's corner leads to the start screen, which
		// first shows its loading label.
		Host.Tap(close.x + 5, close.y + 5);
		Host.RunFrame();
		Assert.True(Drawn("label \"LOADING...\""));
		Assert.Equal("StartScreen", Host.SceneName);
		Host.Run(0.1f);
		Assert.True(Drawn("label \"new score   " + score + "\""));
		Assert.True(Drawn("label \"highscore   " + score + "\""));
	}
}
