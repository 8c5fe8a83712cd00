/*
 * Checks the short-lived effects of a level: pooled floating texts, the splash a water drop
 * leaves, the volcano's bobbing arrow, the cork's propeller and the tilt hint. Each test starts
 * from PlayLevel, moves time on with Host.Run or Host.RunFrame, then reads positions, colours and
 * live objects.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EffectTests : GameTest
{
	[Fact]
	public void FloatingTexts_RiseFallAndFadeFromAPoolOfTen()
	{
		GameControllerScript gcs = PlayLevel();
		// Eleven requests against a pool of ten: the eleventh finds no free text and is not shown.
		for (int i = 0; i < 11; i++) gcs.NewFloatingText("t" + i, Color.red, new Vector3(10, 10, 50));
		GameObject[] shown = Host.Objects.Where(go => go.active && go.GetComponent<FloatingText>() != null).ToArray();
		Assert.Equal(10, shown.Length);
		Assert.DoesNotContain("t10", shown.Select(go => go.GetComponent<TextMesh>().text));

		Transform text = shown[0].transform;
		Host.Run(0.2f);
		float high = text.position.y;
		Assert.True(high > 10);
		Assert.Equal(1, shown[0].GetComponent<Renderer>().material.color.a);
		// By 1.2 s the text is falling and its alpha is in 0.2 to 0.4; after 0.4 s more it is
		// switched off.
		Host.Run(1f);
		Assert.True(text.position.y < high);
		Assert.InRange(shown[0].GetComponent<Renderer>().material.color.a, 0.2f, 0.4f);
		Host.Run(0.4f);
		Assert.False(shown[0].active);
	}

	[Fact]
	public void Effects_LiveOneAnimationPassAndScrollWithTheLevel()
	{
		GameControllerScript gcs = PlayLevel();
		gcs.SpawnWaterDrop();
		MeetCork(gcs.waterDropPool.First(go => go.active));
		GameObject splash = Find("WaterEffect(Clone)");
		LinkedSpriteManager sheet = GameObject.FindGameObjectWithTag("SpriteManager").GetComponent<LinkedSpriteManager>();
		Sprite sprite = sheet.sprites.Single(s => s.client == splash);
		float x = splash.transform.position.x;
		Host.Run(0.2f);
		Assert.True(splash.transform.position.x > x);
		Host.Run(0.3f);
		// A destroyed object tests false through Object's bool operator, so the splash is gone
		// within 0.5 s, and its sprite is off the sheet too.
		Assert.False(splash);
		Assert.DoesNotContain(sprite, sheet.sprites);
	}

	[Fact]
	public void Effects_TheArrowBobsTheTiltHintGoesAndThePropellerSpinsUpWithTheTilt()
	{
		GameControllerScript gcs = PlayLevel();
		gcs.SpawnVolcano();
		Transform arrow = gcs.volcanoPool.First(go => go.active).GetComponent<VolcanoHandler>().arrowGO.transform;
		float[] heights = Enumerable.Range(0, 110).Select(i => { Host.RunFrame(); return arrow.localPosition.y; }).ToArray();
		Assert.InRange(heights.Min(), 6, 7);
		Assert.InRange(heights.Max(), 9, 10);

		PropelaScript propeller = gcs.currentAvatar.transform.GetComponentInChildren<PropelaScript>();
		float angle = propeller.transform.eulerAngles.z;
		Host.RunFrame();
		// One 0.02 s frame turns it by 360 x 0.02 x speed degrees, so the speed counts turns per
		// second; the modulo matches the 0 to 360 wrap of eulerAngles.
		Assert.Equal((angle + 360 * 0.02f * propeller.PropelaRotationSpeed) % 360, propeller.transform.eulerAngles.z, 2);
		Host.Tilt(0.2f, 0);
		Host.Run(1);
		Assert.InRange(propeller.PropelaRotationSpeed, 2.9f, 3);

		Assert.NotNull(Find("TiltToSteer"));
		Host.Run(5.5f);
		Assert.Null(Find("TiltToSteer"));
	}
}
