/*
 * On enable, makes a sector button clickable and hides its lock icon when unlockSector is set or
 * the saved number for worldName is at least sector; otherwise it locks the button.
 */
using UnityEngine;

public class UIButtonLockScript : MonoBehaviour {
	public GameObject lockStatus;
	public string worldName;
	public int sector;
	public bool unlockSector;
	
	private static string passkey="PASSKEY_PLACEHOLDER";
	
	void OnEnable () {
		if (unlockSector)
		{
			EnableSector();	
		}
		else if (SecurePlayerPrefs.HasKey(worldName))
		{
			// int.Parse throws if the stored value is not an integer.
			if(int.Parse(SecurePlayerPrefs.GetString(worldName,passkey)) >= sector)
			{
				EnableSector();
			}
			else
			{
				DisableSector();
			}
		}
		else
		{
			DisableSector();
		}
	}
	
	private void EnableSector()
	{
		this.GetComponent<UnityEngine.UI.Button>().interactable = true;
		lockStatus.SetActive(false);
	}
	
	private void DisableSector()
	{
		this.GetComponent<UnityEngine.UI.Button>().interactable = false;
		lockStatus.SetActive(true);
	}
	
	void Update () {
	}
}
