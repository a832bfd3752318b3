/*
 * Plays one background track on the attached AudioSource and keeps a five-step music setting (Off,
 * 25%, 50%, 75%, 100%) in PlayerPrefs under "MusicVolume". LoadMusicPrefs reads the stored step
 * and sets the volume, musicEnabled and the toggle button's label. MusicToggle advances the step,
 * updates the same three things and saves the new step. PlayMusic picks a clip, starts it only
 * while music is enabled, and remembers the track number.
 */
using UnityEngine;
using UnityEngine.UI;

public class MusicBoxScript : MonoBehaviour {

	public GameObject buttonMusicToggleText;

	public AudioClip m_MainMenu;
	public AudioClip m_World1;
	public AudioClip m_World2;
	public AudioClip m_World3;
	public AudioClip m_Boss;

	public bool musicEnabled;
	public int musicVolume;
	/// <summary>
	/// Last track number passed to PlayMusic; MusicToggle replays it when music comes back on from
	/// Off.
	/// </summary>
	int currentValue;

	void Start() {

	}

	public void PlayMusic(int value) {

		switch (value)
		{
		case 0:
			this.audio.clip = m_MainMenu;
			break;
		case 1:
			this.audio.clip = m_World1;
			break;
		case 2:
			this.audio.clip = m_World2;
			break;
		case 3:
			this.audio.clip = m_World3;
			break;
		// Track numbers 0 to 3 and 10 select a clip; any other number keeps the current clip,
		// which is still played and recorded.
		case 10:
			this.audio.clip = m_Boss;
			break;
		}

		if (musicEnabled)
		{
			this.audio.Play();
		}

		currentValue = value;

	}

	public void LoadMusicPrefs() {

		string levelString = LoadPrefs ("MusicVolume", "4");
		
		// Stored text that is not a whole number makes Convert.ToInt32 throw; numbers outside 0 to
		// 4 fall to the default branch, so a stored "7" becomes 100% and "4" is written back.
		switch (System.Convert.ToInt32(levelString))
		{
		case 0:
			this.audio.volume = 1f;
			musicEnabled = false;
			buttonMusicToggleText.GetComponent<Text>().text = "Music: Off";
			break;
		case 1:
			this.audio.volume = 0.25f;
			musicVolume = 1;
			musicEnabled = true;
			buttonMusicToggleText.GetComponent<Text>().text = "Music: 25%";
			break;
		case 2:
			this.audio.volume = 0.5f;
			musicVolume = 2;
			musicEnabled = true;
			buttonMusicToggleText.GetComponent<Text>().text = "Music: 50%";
			break;
		case 3:
			this.audio.volume = 0.75f;
			musicVolume = 3;
			musicEnabled = true;
			buttonMusicToggleText.GetComponent<Text>().text = "Music: 75%";
			break;
		case 4:
			this.audio.volume = 1f;
			musicVolume = 4;
			musicEnabled = true;
			buttonMusicToggleText.GetComponent<Text>().text = "Music: 100%";
			break;
		default:
			this.audio.volume = 1f;
			musicVolume = 4;
			musicEnabled = true;
			buttonMusicToggleText.GetComponent<Text>().text = "Music: 100%";
			SavePrefs("MusicVolume", "4");
			break;
		}
	}

	public void StopMusic() {
		this.audio.Stop();
	}

	public void MusicToggle() {
		switch (musicVolume)
		{
		// Steps cycle 0, 1, 2, 3, 4, 0. Only leaving Off restarts playback, because the Off step
		// stopped the source.
		case 0:
			musicVolume = 1;
			musicEnabled = true;
			buttonMusicToggleText.GetComponent<Text>().text = "Music: 25%";
			audio.volume = 0.25f;
			PlayMusic(currentValue);
			break;
		case 1:
			musicVolume = 2;
			buttonMusicToggleText.GetComponent<Text>().text = "Music: 50%";
			audio.volume = 0.50f;
			break;
		case 2:
			musicVolume = 3;
			buttonMusicToggleText.GetComponent<Text>().text = "Music: 75%";
			audio.volume = 0.75f;
			break;
		case 3:
			musicVolume = 4;
			buttonMusicToggleText.GetComponent<Text>().text = "Music: 100%";
			audio.volume = 1f;
			break;
		case 4:
			musicVolume = 0;
			musicEnabled = false;
			buttonMusicToggleText.GetComponent<Text>().text = "Music: Off";
			StopMusic();
			break;
		default:
			musicVolume = 4;
			buttonMusicToggleText.GetComponent<Text>().text = "Music: 100%";
			audio.volume = 1f;
			break;
		}

		SavePrefs ("MusicVolume", musicVolume.ToString ());
	}

	void SavePrefs(string name, string value) {
		PlayerPrefs.SetString (name, value);
		PlayerPrefs.Save ();
	}
	
	/// <summary>
	/// A missing key is written with its default and saved at once, so later loads find it.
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
