/*
 * Keeps one audio object alive across scene loads. It starts menu or level music by scene index
 * and plays one-shot effects through its own AudioSource. Fades run as coroutines that lerp the
 * volume to a target and stop the source when the target is zero. Fire-hit and passing-fireball
 * clips rotate through their arrays using stored indices.
 */
using UnityEngine;
using System.Collections;

public class AudioHandler : MonoBehaviour {
	public AudioSource music0;
	public AudioSource music1;
	public AudioClip[] passingFireBall;
	public AudioClip[] fireHit;
	public AudioClip gameOver;
	public AudioClip waterHit;
	public AudioClip tsunami;
	public AudioClip lavaSpew;
	public AudioClip lavaDip;
	public AudioClip volcanoCorked;
	
	private int lastFireHit;
	private int lastPassing;
	
	public void Start () {
		// Because the object survives level loads, OnLevelWasLoaded restarts music for each new
		// scene.
		DontDestroyOnLoad(gameObject);
		
		StartMusic();
	}
	
	void OnLevelWasLoaded () {
		StartMusic();
	}
	
	void StartMusic () {
		// Scene 0 gets menu music and scene 1 gets level music. Any other index leaves the music
		// untouched.
		if ( Application.loadedLevel == 0 ) {
			PlayMenuMusic();
		}
		else if ( Application.loadedLevel == 1 ) {
			PlayLevelMusic();
		}
	}
	
	void PlayMenuMusic () {
		music0.volume = 0.9f;
		music0.Play();
	}

	public void FadeOutMenuMusic () {
		StartCoroutine(FadeVolume(music0, 0.5f, 0));
	}
	
	void PlayLevelMusic () {
		music1.volume = 0.9f;
		music1.Play();
	}
	
	public void FadeOutLevelMusic () {
		StartCoroutine(FadeVolume(music1, 0.5f, 0));
	}
	
	public void HitWater () {
		audio.PlayOneShot(waterHit, 1f);
	}
	
	// cycle through the audio clips for fire hits
	public void FireHit () {
		audio.PlayOneShot(fireHit[lastFireHit], 1f);
		
		// With three clips the index runs 0, 1, 2 and then wraps back to 0.
		if ( lastFireHit+1 < fireHit.Length ) {
			lastFireHit++;
		}
		else {
			lastFireHit = 0;
		}
	}
	
	public void LavaDip () {
		audio.PlayOneShot(lavaDip, 1f);
	}
	
	public void LavaSpew () {
		audio.PlayOneShot(lavaSpew, 1f);
	}
	
	public void Tsunami () {
		audio.PlayOneShot(tsunami, 1f);
	}
	
	public void GameOver () {
		FadeOutLevelMusic();
		
		audio.PlayOneShot(gameOver, 1f);
	}
	
	IEnumerator FadeVolume (AudioSource source, float time, float targetVolume) {
		float startVol = source.volume;
		
		// t goes from 0 to 1 over the given time. With time 0.5 the rate is 2, so at 60 fps the
		// fade lasts about 30 frames.
		float rate = 1.0f / time;
		float t = 0.0f;
		
		while ( t < 1.0f ) {
			source.volume = Mathf.Lerp (startVol, targetVolume, t);
			
			t += Time.deltaTime * rate;
			
			yield return null;
		}
		source.volume = targetVolume;
		
		// Only a fade to silence stops playback.
		if ( targetVolume == 0 ) {
			source.Stop();
		}
	}
	
	public void VolcanoCorked() {
		audio.PlayOneShot(volcanoCorked, 1f);
	}
	
	public void PassingFireBall () {
		audio.PlayOneShot(passingFireBall[lastPassing], 1f);
		
		if ( lastPassing+1 < passingFireBall.Length ) {
			lastPassing++;
		}
		else {
			lastPassing = 0;
		}
	}
}
