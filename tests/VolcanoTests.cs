/*
 * Plays a level and moves volcanoes where each test needs them, checking the plug score, when a
 * volcano turns evil, the arrows, the lava spew and how a stuck cork is replaced. The Volcano
 * helper repeats the controller's roll with fixed odds and count by calling Init again. Plug sets
 * the chimney under the cork so that a single frame makes the contact.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class VolcanoTests : GameTest
{
	/// <summary>A volcano from the pool, started, then rolled as the controller does at each
	/// loop: with these odds and this many volcanoes asked for so far.</summary>
	static VolcanoHandler Volcano(GameControllerScript gcs, float evilChance, int count)
	{
		gcs.SpawnVolcano();
		// The new volcano is the last active one in the pool; a frame runs before its roll is
		// redone with the given values.
		VolcanoHandler volcano = gcs.volcanoPool.Last(go => go.active).GetComponent<VolcanoHandler>();
		Host.RunFrame();
		gcs.evilVolcanoChance = evilChance;
		GameControllerScript.volcanoCount = count;
		volcano.Init();
		return volcano;
	}

	/// <summary>Puts the volcano's chimney on the cork and runs a frame.</summary>
	static void Plug(VolcanoHandler volcano)
	{
		Vector3 cork = Controller.currentAvatar.transform.position;
		volcano.transform.position = new Vector3(cork.x, cork.y - 4.5f, 1);
		Host.RunFrame();
	}

	[Fact]
	public void PlugAVolcano_ScoresOnceAndADummyCorkSettlesInTheChimney()
	{
		GameControllerScript gcs = PlayLevel();
		VolcanoHandler volcano = Volcano(gcs, 0, 0);
		int score = gcs.Score;
		Plug(volcano);
		// A plug scores 45, with one point of slack.
		Assert.InRange(gcs.Score - score, 45, 46);
		Assert.True(Logged("sound: one shot volcanoCorked"));
		// After a plug the cork moves to z 20, and a dummy cork parented to the volcano's trigger
		// settles into the chimney within 2 s.
		Assert.Equal(20, gcs.currentAvatar.transform.position.z);
		AvatarDummyChimneyPlacer dummy = gcs.dummyCorkGO.GetComponent<AvatarDummyChimneyPlacer>();
		Assert.True(dummy.seekVolcano);
		Assert.Same(volcano.volcanoTrigger.transform, dummy.transform.parent);
		Host.Run(2);
		Assert.True((dummy.transform.position - dummy.endTransform.position).magnitude < 0.1f);

		score = gcs.Score;
		Plug(volcano);
		// Plugging the same volcano again adds no bonus.
		Assert.InRange(gcs.Score - score, 0, 1);

		VolcanoHandler evil = Volcano(gcs, 1, 4);
		Assert.True(evil.isEvil);
		Host.Run(2.5f);
		score = gcs.Score;
		Plug(evil);
		// An evil volcano scores five times as much, 225.
		Assert.InRange(gcs.Score - score, 225, 226);
	}

	[Fact]
	public void PlugAVolcano_EvilChanceGrowsResetsAndWaitsForTheFourthVolcano()
	{
		GameControllerScript gcs = PlayLevel();
		VolcanoHandler volcano = Volcano(gcs, 0.3f, 2);
		Assert.False(volcano.isEvil);
		// A roll that stays good raises the chance by 0.05, from 0.3 to 0.35. Before the fourth
		// volcano even a chance of 1 stays good. Turning evil resets the chance to its default.
		Assert.Equal(0.35f, gcs.evilVolcanoChance, 4);
		gcs.evilVolcanoChance = 1;
		volcano.Init();
		Assert.False(volcano.isEvil);
		GameControllerScript.volcanoCount = 4;
		gcs.evilVolcanoChance = 1;
		volcano.Init();
		Assert.True(volcano.isEvil);
		Assert.Equal(gcs.defaultEvilVolcanoChance, gcs.evilVolcanoChance);
	}

	[Fact]
	public void PlugAVolcano_ArrowsGoAfterTheThirdVolcano()
	{
		GameControllerScript gcs = PlayLevel();
		gcs.SpawnVolcano();
		gcs.SpawnVolcano();
		Host.RunFrame();
		Assert.All(gcs.volcanoPool, v => Assert.True(v.GetComponent<VolcanoHandler>().arrowGO));
		gcs.SpawnVolcano();
		Host.RunFrame();
		Assert.All(gcs.volcanoPool, v => Assert.False(v.GetComponent<VolcanoHandler>().arrowGO));
	}

	[Fact]
	public void PlugAVolcano_AnEvilOneSpewsPastFourteenForASecondAndPluggingStopsIt()
	{
		GameControllerScript gcs = PlayLevel();
		VolcanoHandler evil = Volcano(gcs, 1, 4);
		Host.Run(3.1f);
		Assert.False(evil.spewing);
		// At x 14 the evil volcano spews, and meeting its trigger adds one heat. About 1.1 s later
		// the spew has stopped.
		evil.transform.position = new Vector3(14, 4, 1);
		Host.RunFrame();
		Assert.True(evil.spewing);
		Assert.True(evil.spewTrigger.GetComponent<Collider>().enabled);
		Assert.Equal(Vector3.one, evil.spewSprite.transform.localScale);
		Assert.True(Logged("sound: one shot lavaSpew"));
		// the lava burns the cork
		Host.Run(0.5f);
		int heat = gcs.Heat;
		MeetCork(evil.spewTrigger.gameObject);
		Assert.Equal(heat + 1, gcs.Heat);
		Host.Run(0.6f);
		Assert.False(evil.spewing);
		Assert.False(evil.spewTrigger.GetComponent<Collider>().enabled);

		VolcanoHandler other = Volcano(gcs, 1, 4);
		Host.Run(3.1f);
		other.transform.position = new Vector3(14, 4, 1);
		Host.RunFrame();
		Assert.True(other.spewing);
		Plug(other);
		// Plugging cuts a spew short and shrinks its sprite to zero.
		Assert.False(other.spewing);
		Assert.Equal(Vector3.zero, other.spewSprite.transform.localScale);
	}

	[Fact]
	public void GetUnstuck_APinnedCorkIsReplacedAndTheKillZoneDestroysWhatFalls()
	{
		GameControllerScript gcs = PlayLevel();
		GameObject pinned = gcs.currentAvatar;
		pinned.transform.position = new Vector3(0, 5, 0);
		Host.RunFrame();
		Assert.Same(pinned, gcs.currentAvatar);
		VolcanoHandler volcano = Volcano(gcs, 0, 0);
		volcano.transform.position = new Vector3(-5, 4, 1);
		Host.RunFrame();
		// A lone cork at (0, 5) stays in place. A volcano at (-5, 4) destroys it, which the Unity
		// bool check reports as false, and a new cork at z 20 replaces it.
		Assert.False(pinned);
		Assert.True(gcs.currentAvatar);
		Assert.Equal(20, gcs.currentAvatar.transform.position.z);

		Host.Run(2.2f);
		gcs.KillAvatar();
		Host.RunFrame();
		Assert.NotNull(Find("AvatarDummy(Clone)"));
		Host.Run(3);
		Assert.Null(Find("AvatarDummy(Clone)"));
	}
}
