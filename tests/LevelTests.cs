/*
 * Plays the Level scene and checks the cork's fly-in and steering, the scrolling, scoring and
 * speed-up, the pools, the level bounds, the reading of tilt and the pause. Host.Tilt feeds the
 * tilt, and Host.Run(t - Time.time) runs to the absolute game time t.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
	[Fact]
	public void PlayARun_TheCorkFliesInAnswersTheTiltAndTheLevelScrollsAndScores()
	{
		Host.Start("Level");
		Host.RunFrame();
		Transform cork = Controller.currentAvatar.transform;
		// Just after the start the cork is still flying in, at negative x and at depth 20.
		Assert.True(cork.position.x < 0 && cork.position.z == 20);
		Host.Tilt(-0.3f, 0);
		Host.Run(2.2f);
		Assert.Equal(new Vector3(11.82f, 15, 0).ToString(), cork.position.ToString());
		Host.Tilt(0.1f, -0.2f);
		Host.Run(0.3f);
		Assert.True(cork.position.y > 16 && cork.position.x < 11, cork.position.ToString());

		// Runs until 9.5 s of game time, whatever has passed so far.
		Host.Run(9.5f - Time.time);
		foreach (GameObject[] pool in new[] { Controller.BGPool, Controller.waterDropPool, Controller.doomBallPool, Controller.volcanoPool })
		{
			GameObject spawned = pool.First(go => go.active);
			float x = spawned.transform.position.x;
			Host.RunFrame();
			// Every pool's spawned object moves to a greater x within one frame.
			Assert.True(spawned.transform.position.x > x, spawned.name);
		}
		Assert.Equal("SCORE : " + Controller.Score, Find("ScoreText").GetComponent<GUIText>().text);
		// This allows 18 points plus up to three water drops at +10 each.
		Assert.InRange(Controller.Score, 18, 18 + 10 * 3);
		Assert.Equal(1.03f, Controller.overallSpeed, 4);
		Vector3 camera = Camera.main.transform.position;
		Host.Run(19.9f - Time.time);
		Assert.False(Controller.tsunami.active);
		// At 19.9 s no tsunami has come yet and the camera has not moved.
		Assert.Equal(camera, Camera.main.transform.position);
		// the first one comes 16 to 30 s later, its sound a second after it
		Host.Run(51 - Time.time);
		Assert.True(Logged("sound: one shot tsunami"));
	}

	[Fact]
	public void Run_PoolsHoldThreeAndObjectsPastSixtyAreDeactivated()
	{
		GameControllerScript gcs = PlayLevel();
		foreach (GameObject go in gcs.doomBallPool) go.GetComponent<FireBall>().Deactivate();
		for (int i = 0; i < 4; i++) gcs.SpawnDoomBall();
		// Four spawns leave three active: the pool holds three, and the fourth spawn finds none
		// free.
		Assert.Equal(3, gcs.doomBallPool.Count(go => go.active));
		Host.RunFrame();
		gcs.doomBallPool[0].transform.position = new Vector3(60.1f, 10, 0);
		Host.RunFrame();
		// At x 60.1, just past 60, the fireball is switched off within a frame, while the next one
		// stays active.
		Assert.False(gcs.doomBallPool[0].active);
		Assert.True(gcs.doomBallPool[1].active);
	}

	[Fact]
	public void Run_TheCorkStaysInsideTheLevel()
	{
		GameControllerScript gcs = PlayLevel();
		Transform cork = gcs.currentAvatar.transform;
		// with the device held level nothing moves it after the clamp
		cork.position = new Vector3(-5, 40, 0);
		Host.RunFrame();
		// The clamps give the bounds: x from -0.08 to 45.26, y from 3 to 28.75.
		Assert.Equal(new Vector3(-0.08f, 28.75f, 0), cork.position);
		cork.position = new Vector3(50, -5, 0);
		Host.RunFrame();
		Assert.Equal(new Vector3(45.26f, 3, 0), cork.position);
	}

	[Fact]
	public void Run_TiltAgainstTheMotionTriplesTheForce()
	{
		GameControllerScript gcs = PlayLevel();
		Rigidbody body = gcs.currentAvatar.GetComponent<Rigidbody>();
		Host.Tilt(-0.3f, -0.25f);
		Host.RunFrame();
		body.velocity = new Vector3(5, 0, 0);
		Host.RunFrame();
		// 2000 x tilt 0.5 x 3 over one 0.02 s step
		Assert.Equal(5 - 60f, body.velocity.x, 3);
		Host.RunFrame();
		// Now the cork moves left with the tilt, so the step adds only the untripled 2000 x 0.5 x
		// 0.02 = 20.
		Assert.Equal(-30 - 20f, body.velocity.x, 3);
	}

	[Fact]
	public void Run_AndroidTiltIsOffsetClampedAndScaled()
	{
		PlayLevel();
		PlayerInput input = GameObject.FindGameObjectWithTag("PlayerInput").GetComponent<PlayerInput>();
		Host.Tilt(-0.3f, 0.25f);
		Host.RunFrame();
		Assert.Equal(0f, input.verticalTilt, 4);
		// The second argument feeds horizontalTilt doubled (0.25 gives 0.5), and -0.9 stops at -1;
		// the -0.3 that PlayLevel uses reads as no vertical tilt.
		Assert.Equal(0.5f, input.horizontalTilt, 4);
		Host.Tilt(0.9f, -0.9f);
		Host.RunFrame();
		Assert.Equal(1.6f, input.verticalTilt, 4);
		Assert.Equal(-1f, input.horizontalTilt, 4);
		Host.Tilt(-0.9f, 0);
		Host.RunFrame();
		Assert.Equal(-0.4f, input.verticalTilt, 4);
	}

	[Fact]
	public void Pause_ButtonEscapeAndTheOsStopTimeUntilATap()
	{
		GameControllerScript gcs = PlayLevel();
		gcs.SpawnWaterDrop();
		Transform drop = gcs.waterDropPool.First(go => go.active).transform;
		// 912, 588 is where the pause button is tapped; Tap runs two frames after the tap.
		Tap(912, 588);
		Assert.Equal(0, Time.timeScale);
		Assert.NotNull(Find("PauseScreen(Clone)"));
		int score = gcs.Score;
		float x = drop.position.x;
		Host.Run(2);
		Assert.Equal(score, gcs.Score);
		// With timeScale at 0, two seconds of frames move nothing and score nothing.
		Assert.Equal(x, drop.position.x);
		Tap(100, 100);
		Assert.Equal(1, Time.timeScale);
		Assert.Null(Find("PauseScreen(Clone)"));
		Host.Run(0.6f);
		Assert.True(drop.position.x > x);
		Assert.True(gcs.Score > score);

		Host.PressKey(KeyCode.Escape);
		Host.RunFrame();
		Assert.True(gcs.gamePaused);
		Host.PressKey(KeyCode.Escape);
		Host.RunFrame();
		Assert.False(gcs.gamePaused);

		// the OS pausing or resuming the app both land on the pause screen
		Host.ApplicationPause(true);
		Host.ApplicationPause(false);
		Host.RunFrame();
		Assert.True(gcs.gamePaused);
		Assert.NotNull(Find("PauseScreen(Clone)"));
	}
}
