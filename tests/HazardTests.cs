using UnityEngine;
using Xunit;

public class HazardTests : GameTest
{
	[Fact]
	public void TsunamiSlowsTheCorkAndKeepsBurningWhileItStays()
	{
		GameControllerScript gcs = PlayLevel();
		gcs.SpawnTsunami();
		MeetCork(gcs.tsunami);
		Assert.Equal(1, gcs.Heat);
		Assert.Equal(200f, Field<float>(gcs.currentAvatar.GetComponent<AvatarMove>(), "currentHorizontal"));
		// past the half second of invulnerability, still inside the wave
		Host.Run(0.7f);
		Assert.Equal(2, gcs.Heat);
	}

	[Fact]
	public void EachFlyInTakesItsTimeAtTheCurrentSpeed()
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
		Host.RunFrame();
		float start = Time.time;
		while (Controller.currentAvatar.transform.position.z > 10) Host.RunFrame();
		return Time.time - start;
	}
}
