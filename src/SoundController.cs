/*
 * Unity component for game audio: a saved sound on/off setting shows or hides the background music
 * object and swaps the icon, short clips play one-shot on one of two sources, and the engine pitch
 * follows a field each frame. OnEnable stores the instance in Static and applies the saved
 * setting.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class SoundController : MonoBehaviour {

	public AudioClip ClickSound;
	public static SoundController Static;
	public AudioSource [] audioSources;
	public AudioClip [] Clips;
	public string [] ClipsName;
	public AudioSource carEngine;
	public AudioSource nitrousBG;
	public float pichvolume;
	public GameObject bg;
	public AudioListener listner;
	public Image soundImage;
	public Sprite soundOn;
	public Sprite soundOff;

	void OnEnable () {
		Static = this;
		setDefaultSound ();
	}


	public void playSoundFromName (string clipName) {
		// ClipsName and Clips are matched by index; a name not in ClipsName gives -1 and the
		// lookup throws.
		swithAudioSources (Clips[Array.IndexOf (ClipsName , clipName)]);
	}

	public void playNitrousSound () {
		nitrousBG.enabled = true;
	}

	public void stopBgSound () {
		bg.SetActive (false);
		bg.GetComponent<AudioSource> ().Pause ();
	}

	public void playBgSound () {
		bg.SetActive(true);
		bg.GetComponent<AudioSource> ().Play ();
	}

	public void setDefaultSound () {
		// A missing "Sound" key counts as "True", so music plays on first run.
		if (PlayerPrefs.GetString ("Sound" , "True").Equals ("True")) {
			playBgSound ();
			soundImage.sprite = soundOn;
		} else {
			stopBgSound ();
			soundImage.sprite = soundOff;
		}
	}

	/// <summary>
	/// Flips the saved value, applying the opposite state.
	/// </summary>
	public void setSound () {
		if (PlayerPrefs.GetString ("Sound" , "True").Equals ("True")) {
			stopBgSound ();
			soundImage.sprite = soundOff;
			PlayerPrefs.SetString ("Sound" , "False");
		} else {
			playBgSound ();
			soundImage.sprite = soundOn;
			PlayerPrefs.SetString ("Sound" , "True");
		}
	}

	public void stopNitrousSound () {
		nitrousBG.enabled = false;
	}

	public void PlayClickSound() {
		swithAudioSources (ClickSound);
	}

	public void StopSounds() {
	}
		
	void swithAudioSources(AudioClip clip) {
		// The second source takes the clip only while the first is busy.
		if (audioSources [0].isPlaying) {
			audioSources [1].PlayOneShot (clip);
		} else {
			audioSources [0].PlayOneShot (clip);
		}
	}

	void Update () {
		// Pitch is rewritten every frame, so change pichvolume rather than the source's pitch.
		carEngine.pitch = pichvolume;
	}

	public void muteSounds() {
		carEngine.enabled = false;
	}

	public void resetListner () {
		carEngine.enabled = true;
	}
}
