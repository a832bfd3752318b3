/*
 * Locks or unlocks a sector button each time it is enabled. It compares the stored progress for
 * worldName with sector, unless unlockSector forces the sector open.
 */
using UnityEngine;

public class SaveStatusScript : MonoBehaviour {

	public GameObject lockStatus;

	public string worldName;
	public int sector;

	public bool unlockSector = false;

	// Use this for initialization
	void OnEnable (){
		if (unlockSector == true) {
			EnableSector ();
		} else {
			if (SecurePlayerPrefs.HasKey (worldName)){
				// The two-argument overload takes its second argument as the password. A stored
				// "3" with sector 2 unlocks; non-numeric text makes int.Parse throw.
				if (int.Parse(SecurePlayerPrefs.GetString (worldName, "PASSKEY_PLACEHOLDER")) >= sector){
					EnableSector();
				} else {
					DisableSector();
				}
			} else {
				DisableSector();
			}
		}
	}

	void EnableSector (){
		this.GetComponent<GUIButtonScript>().enabled = true;
		lockStatus.SetActive(false);
	}

	void DisableSector (){
		this.GetComponent<GUIButtonScript>().enabled = false;
		lockStatus.SetActive(true);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
