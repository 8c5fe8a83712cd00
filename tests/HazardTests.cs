/*
 * Checks what each hazard and pickup does to the cork's heat and score, and also checks the heat
 * icon and the fly-in time. Objects come from the controller's pools and MeetCork moves them onto
 * the cork, so each hit lands in one known frame.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class HazardTests : GameTest
{
	/// <summary>
	/// The first active object of a pool, taken as the one just spawned.
	/// </summary>
	static GameObject Spawned(GameObject[] pool)
	{
		return pool.First(go => go.active);
	}

	static string[] FloatingTexts()
	{
		return Host.Objects.Where(go => go.active && go.GetComponent<FloatingText>() != null)
			.Select(go => go.GetComponent<TextMesh>().text).ToArray();
	}

	[Fact]
	public void CollectWaterDrops_ScoresCoolsAndRecyclesTheDrop()
	{
		GameControllerScript gcs = PlayLevel();
		gcs.AddHeat(2, false);
		int score = gcs.Score;
		gcs.SpawnWaterDrop();
		GameObject drop = Spawned(gcs.waterDropPool);
		MeetCork(drop);
		Assert.Equal(score + 10, gcs.Score);
		// A drop cools by one: heat 2 goes to 1.
		Assert.Equal(1, gcs.Heat);
		Assert.Contains("+10", FloatingTexts());
		Assert.Contains("COOL", FloatingTexts());
		Assert.Equal(Color.cyan, Host.Objects.First(go => go.active && go.GetComponent<TextMesh>() != null
			&& go.GetComponent<TextMesh>().text == "+10").GetComponent<FloatingText>().textColor);
		Assert.True(Logged("sound: one shot waterHit"));
		Assert.NotNull(Find("WaterEffect(Clone)"));
		Assert.False(drop.active);

		gcs.RemoveHeat(1);
		gcs.SpawnWaterDrop();
		MeetCork(Spawned(gcs.waterDropPool));
		// At heat 0 another drop leaves the heat at 0 rather than below it.
		Assert.Equal(0, gcs.Heat);
	}

	[Fact]
	public void TakeHeat_AFireballHeatsTheCorkWhichBlinksAndIsInvulnerableForAHalfSecond()
	{
		GameControllerScript gcs = PlayLevel();
		gcs.SpawnDoomBall();
		MeetCork(Spawned(gcs.doomBallPool));
		Assert.Equal(1, gcs.Heat);
		Assert.Contains("HEAT", FloatingTexts());
		Assert.True(Logged("sound: one shot fireHit1"));
		Assert.True(gcs.AvatarIsInvulnerable);
		Assert.Equal(0, gcs.currentAvatar.GetComponent<AvatarMove>().corkSprite.ownSprite.width);
		LinkedSpriteManager sheet = GameObject.FindGameObjectWithTag("SpriteManager").GetComponent<LinkedSpriteManager>();
		Sprite icon = sheet.sprites.First(s => s.client.name == "HeatIcon");
		Assert.Equal(new Vector2(1183, 223).ToString(), sheet.UVCoordToPixelCoord(icon.lowerLeftUV).ToString());

		gcs.SpawnDoomBall();
		// This hit falls inside the half second of invulnerability, so it adds no heat.
		MeetCork(Spawned(gcs.doomBallPool));
		Assert.Equal(1, gcs.Heat);
		Host.Run(0.55f);
		Assert.False(gcs.AvatarIsInvulnerable);
		// The blink's zero-width frame is over and the sprite is 4 wide again.
		Assert.Equal(4, gcs.currentAvatar.GetComponent<AvatarMove>().corkSprite.ownSprite.width);
		gcs.SpawnDoomBall();
		MeetCork(Spawned(gcs.doomBallPool));
		Assert.Equal(2, gcs.Heat);
	}

	[Fact]
	public void TakeHeat_TheHeatIconShowsEachHeatOnItsRowAndColumn()
	{
		GameControllerScript gcs = PlayLevel();
		// These are the pixel corners of the icon frame for heat 0 to 4: two frames on the row at
		// 223, then three on the row at 112, with columns 111 apart going left.
		string[] frames = { "(1294, 223)", "(1183, 223)", "(1516, 112)", "(1405, 112)", "(1294, 112)" };
		for (int heat = 0; heat < 5; heat++)
		{
			Assert.Equal(frames[heat], gcs.HeatIcon.lowerLeftUVCoords.ToString());
			gcs.AddHeat(1, false);
		}
		// the fifth heat ends the run and puts the heat back to 0
		Assert.Equal(0, gcs.Heat);
		Assert.True(gcs.isGameOver);
	}

	[Fact]
	public void TakeHeat_TheSeaOfLavaBurnsOncePerHalfSecondEvenWhileInvulnerable()
	{
		GameControllerScript gcs = PlayLevel();
		gcs.SpawnDoomBall();
		MeetCork(Spawned(gcs.doomBallPool));
		Assert.True(gcs.AvatarIsInvulnerable);
		// y 3 is the lowest the cork can go (see Run_TheCorkStaysInsideTheLevel), down in the
		// lava.
		gcs.currentAvatar.transform.position = new Vector3(20, 3, 0);
		Host.RunFrame();
		Assert.Equal(2, gcs.Heat);
		Assert.True(Logged("sound: one shot lavaDip"));
		Host.Run(0.4f);
		Assert.Equal(2, gcs.Heat);
		// 0.6 s after the first dip, past the half second, the lava burns again.
		Host.Run(0.2f);
		Assert.Equal(3, gcs.Heat);
	}

	[Fact]
	public void TakeHeat_TheTsunamiSlowsTheCorkAndKeepsBurningWhileItStays()
	{
		GameControllerScript gcs = PlayLevel();
		gcs.SpawnTsunami();
		MeetCork(gcs.tsunami);
		Assert.Equal(1, gcs.Heat);
		// Reflection reads the private field: inside the wave the cork's horizontal value is 200.
		Assert.Equal(200f, Field<float>(gcs.currentAvatar.GetComponent<AvatarMove>(), "currentHorizontal"));
		// past the half second of invulnerability, still inside the wave
		Host.Run(0.7f);
		Assert.Equal(2, gcs.Heat);
		// the run ends inside the wave
		gcs.AddHeat(5, true);
		Host.Run(0.04f);
		// Two 0.02 s frames are enough for the run to end, with no error logged while inside the
		// wave.
		Assert.True(gcs.isGameOver);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void PlugAVolcano_EachFlyInTakesItsTimeAtTheCurrentSpeed()
	{
		Host.Start("Level");
		Controller.overallSpeed = 1.5f;
		float first = FlyInSeconds();
		Controller.currentAvatar.GetComponent<AvatarMove>().FlyCorkInAgain();
		float second = FlyInSeconds();
		// the same 2 s / 1.5, give or take the frame in which each one starts
		Assert.InRange(first, 1.3f, 1.37f);
		Assert.InRange(second, first - 0.021f, first + 0.021f);
	}

	static float FlyInSeconds()
	{
		// One frame runs first so the fly-in has begun before the clock starts; the fly-in counts
		// as done once the cork's z falls to 10.
		Host.RunFrame();
		float start = Time.time;
		while (Controller.currentAvatar.transform.position.z > 10) Host.RunFrame();
		return Time.time - start;
	}
}
