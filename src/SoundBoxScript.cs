/*
 * Holds the sound-effect volume on the attached AudioSource as a five-step setting stored in
 * PlayerPrefs under "SoundVolume". LoadSoundPrefs reads the step and sets the volume, soundEnabled
 * and the toggle label. SoundToggle cycles the step and saves it. PlaySound plays a clip only
 * while sound is enabled, and GetVolume lets other sources copy the current volume.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundBoxScript : MonoBehaviour {
	
	public GameObject buttonSoundToggleText;

	public bool soundEnabled;
	public int soundVolume;

	void Start() {

	}

	/// <summary>
	/// PlayOneShot lets clips overlap on this source, each scaled by the source's volume.
	/// </summary>
	public void PlaySound(AudioClip sound) {
				
		if (soundEnabled) {
			this.audio.PlayOneShot(sound);
		}

	}

	public void LoadSoundPrefs() {

		string SoundString = LoadPrefs ("SoundVolume", "4");
		
		// Steps map to volume as 0 = 0, 1 = 0.25, 2 = 0.5, 3 = 0.75 and 4 = 1; non-numeric text
		// makes Convert.ToInt32 throw.
		switch (System.Convert.ToInt32(SoundString))
		{
		case 0:
			this.audio.volume = 0f;
			soundEnabled = false;
			buttonSoundToggleText.GetComponent<Text>().text = "Sound: Off";
			break;
		case 1:
			this.audio.volume = 0.25f;
			soundVolume = 1;
			soundEnabled = true;
			buttonSoundToggleText.GetComponent<Text>().text = "Sound: 25%";
			break;
		case 2:
			this.audio.volume = 0.5f;
			soundVolume = 2;
			soundEnabled = true;
			buttonSoundToggleText.GetComponent<Text>().text = "Sound: 50%";
			break;
		case 3:
			this.audio.volume = 0.75f;
			soundVolume = 3;
			soundEnabled = true;
			buttonSoundToggleText.GetComponent<Text>().text = "Sound: 75%";
			break;
		case 4:
			this.audio.volume = 1f;
			soundVolume = 4;
			soundEnabled = true;
			buttonSoundToggleText.GetComponent<Text>().text = "Sound: 100%";
			break;
		// An out-of-range step, such as a stored "9", resets to 100% and writes "4" back.
		default:
			this.audio.volume = 1f;
			soundVolume = 4;
			soundEnabled = true;
			buttonSoundToggleText.GetComponent<Text>().text = "Sound: 100%";
			SavePrefs("SoundVolume", "4");
			break;
		}
	}

	public float GetVolume() {
		return this.audio.volume;
	}

	public void SoundToggle() {
		// Cycles 0, 1, 2, 3, 4, 0; an unknown step jumps to 4.
		switch (soundVolume)
		{
		case 0:
			soundVolume = 1;
			soundEnabled = true;
			buttonSoundToggleText.GetComponent<Text>().text = "Sound: 25%";
			this.audio.volume = 0.25f;
			break;
		case 1:
			soundVolume = 2;
			buttonSoundToggleText.GetComponent<Text>().text = "Sound: 50%";
			this.audio.volume = 0.50f;
			break;
		case 2:
			soundVolume = 3;
			buttonSoundToggleText.GetComponent<Text>().text = "Sound: 75%";
			this.audio.volume = 0.75f;
			break;
		case 3:
			soundVolume = 4;
			buttonSoundToggleText.GetComponent<Text>().text = "Sound: 100%";
			this.audio.volume = 1f;
			break;
		case 4:
			// Off sets volume to 0, as on load, so effects that copy it through GetVolume are silent.
			this.audio.volume = 0f;
			soundVolume = 0;
			soundEnabled = false;
			buttonSoundToggleText.GetComponent<Text>().text = "Sound: Off";
			break;
		default:
			soundVolume = 4;
			buttonSoundToggleText.GetComponent<Text>().text = "Sound: 100%";
			this.audio.volume = 1f;
			break;
		}

		// Saving after every press keeps the stored value equal to soundVolume for the next
		// LoadSoundPrefs.
		SavePrefs ("SoundVolume", soundVolume.ToString ());
	}

	public void StopSound() {
		this.audio.Stop();
	}

	
	void SavePrefs(string name, string value) {
		PlayerPrefs.SetString (name, value);
		PlayerPrefs.Save ();
	}
	
	/// <summary>
	/// A missing key is stored with its default and saved at once.
	/// </summary>
	string LoadPrefs(string name, string defaultValue) {
		string value;
		if (PlayerPrefs.HasKey (name)) {
			value = PlayerPrefs.GetString(name);
		} else {
			value = defaultValue;
			PlayerPrefs.SetString(name, defaultValue);
			PlayerPrefs.Save();
		}
		return value;
	}
	
}
