/*
 * Persistent music and effects player: chooses the menu or main track by scene index at start,
 * plays effects on a separate source, and changes tracks by fading the music out before swapping
 * clips.
 */
using UnityEngine;
using System.Collections;

public class SoundController : MonoBehaviour {

	public AudioClip startMenuClip;
	public AudioClip mainClip;
	public AudioClip explosionClip;
	public AudioClip waterDropClip;
	public AudioClip tsunamiSizzleClip;
	public AudioClip gameOverClip;
	public AudioClip volcanoCorkedClip;
	
	public AudioSource musicSource;
	public AudioSource fxSource;
	
	public bool audioEnabled = true;



	void Start () 
	{
		DontDestroyOnLoad(this.gameObject);
		// Music starts only when this object has no AudioSource of its own and audioEnabled is
		// set; scenes other than 0 and 1 get none.
		if(!this.audio && audioEnabled){
			if(Application.loadedLevel == 0){
				musicSource.clip = startMenuClip;
				musicSource.Play();
			}else if(Application.loadedLevel == 1){
				musicSource.clip = mainClip;
				musicSource.Play();
			}
			
		}
		
	}


	public void PlayOneShotFX(AudioClip ac){
		// Each play picks a random pitch in 0.8 to 1.2; Play restarts fxSource, cutting off any
		// effect still sounding on it.
		fxSource.pitch = Random.Range(0.8f, 1.2f);

		fxSource.clip = ac;
		fxSource.Play();
	}

	public void PlayRegularOneShot(AudioClip ac, float vol){
		//this is used by regular unity components, not the music controller...
		this.audio.PlayOneShot(ac, vol);

	}

	public void FadeMusicTo(AudioClip ac, float fadeTime){
		StartCoroutine(FadeMusicLoop(ac, fadeTime));
	}

	IEnumerator FadeMusicLoop(AudioClip ac, float fadeTime){
		float startVolume = musicSource.volume;

		float t = 0;
		while (t < 1){
			// With fadeTime 2 at 50 fps, t grows 0.01 per frame and reaches silence after about
			// 100 frames; Lerp clamps t past 1.
			t += Time.deltaTime * (1/fadeTime);
			musicSource.volume = Mathf.Lerp(startVolume, 0, t);
			yield return null;
		}

		// Volume is restored before the new clip plays, so it starts at the old level rather than
		// silent.
		musicSource.volume = startVolume;
		musicSource.clip = ac;
		musicSource.Play();


	}
}
