/*
 * Copies the [Sound] box's volume to its own AudioSource in Awake, before Start plays soundEffect
 * once if sound is enabled.
 */
using UnityEngine;

public class SoundEffectScript : MonoBehaviour {

	public AudioClip soundEffect;
	GameObject soundBox;

	void Awake () {
		soundBox = GameObject.Find ("[Sound]");
		this.audio.volume = soundBox.GetComponent<SoundBoxScript> ().GetVolume();
	}

	void Start () {
		if (soundBox.GetComponent<SoundBoxScript> ().soundEnabled == true) {
			this.audio.PlayOneShot(soundEffect);
		}
	}
}
