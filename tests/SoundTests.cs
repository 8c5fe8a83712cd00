/*
 * Checks the two sound components and the ad listener through the host log, where sounds show up
 * as lines starting "sound: ". Each test first lets the start screen load the level, so it also
 * proves the audio handler and the listener still work after the scene change.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class SoundTests : GameTest
{
	static string[] Sounds()
	{
		// Keeps only sound lines, so other log output cannot upset the assertions.
		return Host.Log.Where(l => l.StartsWith("sound: ")).ToArray();
	}

	[Fact]
	public void Sound_TheAudioHandlerLivesAcrossScenesAndTakesItsClipsInTurn()
	{
		Host.Start("StartScreen");
		Host.Run(0.2f);
		AudioHandler handler = Find("AudioHandler(Clone)").GetComponent<AudioHandler>();
		Tap(300, 300);
		Host.Run(0.2f);
		Assert.Equal("Level", Host.SceneName);
		Host.Run(0.6f);
		// Level music starts before menu music stops, so for a moment both play.
		Assert.Equal(new[] { "sound: play menuMusic (volume 0.9)", "sound: play levelMusic (volume 0.9)", "sound: stop menuMusic" }, Sounds());
		// Exactly one handler exists after the load, and it is the start screen's instance.
		Assert.Same(handler, Host.Objects.Single(go => go.name == "AudioHandler(Clone)").GetComponent<AudioHandler>());

		Host.Log.Clear();
		for (int i = 0; i < 4; i++) handler.FireHit();
		for (int i = 0; i < 3; i++) handler.PassingFireBall();
		handler.HitWater();
		// Each effect takes its clips in a fixed cycle: fire hits go 1, 2, 3 and back to 1,
		// passing fire balls go 1, 2 and back to 1.
		Assert.Equal(new[] { "fireHit1", "fireHit2", "fireHit3", "fireHit1", "passingFireBall1", "passingFireBall2", "passingFireBall1", "waterHit" },
			Sounds().Select(s => s.Replace("sound: one shot ", "")));
		handler.FadeOutLevelMusic();
		Host.Run(0.3f);
		// The fade is partway down at 0.3 s, and by 0.6 s the volume is zero and the source has
		// stopped.
		Assert.InRange(handler.music1.volume, 0.2f, 0.7f);
		Host.Run(0.3f);
		Assert.Equal(0, handler.music1.volume);
		Assert.False(handler.music1.isPlaying);
	}

	[Fact]
	public void Sound_TheSoundControllerPlaysMusicByScenePitchesEffectsAndFadesIntoAnotherClip()
	{
		Host.Start("Level");
		SoundController sound = new GameObject("SoundController").AddComponent<SoundController>();
		sound.musicSource = new GameObject("Music").AddComponent<AudioSource>();
		sound.fxSource = new GameObject("Fx").AddComponent<AudioSource>();
		sound.startMenuClip = new AudioClip("menu");
		sound.mainClip = new AudioClip("main");
		Host.RunFrame();
		Assert.Same(sound.mainClip, sound.musicSource.clip);
		Assert.True(sound.musicSource.isPlaying);

		AudioClip boom = new AudioClip("boom");
		sound.PlayOneShotFX(boom);
		float pitch = sound.fxSource.pitch;
		sound.PlayOneShotFX(boom);
		// Pitch is drawn afresh for each shot, within 0.8 to 1.2.
		Assert.NotEqual(pitch, sound.fxSource.pitch);
		Assert.InRange(sound.fxSource.pitch, 0.8f, 1.2f);
		Assert.True(Logged("sound: play boom (volume 1)"));

		AudioClip next = new AudioClip("next");
		sound.FadeMusicTo(next, 0.5f);
		Host.Run(0.3f);
		// During the 0.5 s fade the old clip keeps playing at a lower volume; the new clip is
		// swapped in and played only after the fade.
		Assert.Same(sound.mainClip, sound.musicSource.clip);
		Assert.InRange(sound.musicSource.volume, 0.2f, 0.6f);
		Host.Run(0.3f);
		Assert.Same(next, sound.musicSource.clip);
		Assert.True(Logged("sound: play next (volume 1)"));
	}

	[Fact]
	public void AdEvents_TheListenerLogsEachEventAcrossScenesUntilItIsDisabled()
	{
		Host.Start("StartScreen");
		Action[] raise =
		{
			AdmobAdAgent.RaiseReceiveAd, () => AdmobAdAgent.RaiseFailedToReceiveAd("no fill"), AdmobAdAgent.RaisePresentScreen,
			AdmobAdAgent.RaiseDismissScreen, AdmobAdAgent.RaiseLeaveApplication, AdmobAdAgent.RaiseReceiveAdInterstitial,
			() => AdmobAdAgent.RaiseFailedToReceiveAdInterstitial("timeout"), AdmobAdAgent.RaisePresentScreenInterstitial,
			AdmobAdAgent.RaiseDismissScreenInterstitial, AdmobAdAgent.RaiseLeaveApplicationInterstitial,
		};
		string[] logged =
		{
			"OnReceiveAd()", "OnFailedToReceiveAd() Fired. Err : no fill", "OnPresentScreen()", "OnDismissScreen()",
			"OnLeaveApplication()", "OnReceiveAdInterstitial()", "OnFailedToReceiveAdInterstitial() Fired. Err : timeout",
			"OnPresentScreenInterstitial()", "OnDismissScreenInterstitial()", "OnLeaveApplicationInterstitial()",
		};
		Host.Run(0.2f);
		Tap(300, 300);
		Host.Run(0.3f);
		Assert.Equal("Level", Host.SceneName);
		Host.Log.Clear();
		foreach (Action r in raise) r();
		// Events and entries pair by index. The failure entries already read "Fired. Err : ...",
		// so only the other entries get " Fired." appended.
		Assert.Equal(logged.Select(l => "AdmobAdListener - " + (l.Contains("Err") ? l : l + " Fired.")), Host.Log);

		Host.Log.Clear();
		// Disabling the component is enough to silence it, even though the events are still
		// raised.
		Host.Objects.Single(go => go.name == "AdmobAdListener").GetComponent<AdmobAdListener>().enabled = false;
		foreach (Action r in raise) r();
		Assert.Empty(Host.Log);
	}
}
