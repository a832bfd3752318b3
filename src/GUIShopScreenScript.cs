/*
 * Shows the ship dummy and refreshes shop data whenever the screen is enabled, and hides the dummy
 * when it is disabled.
 */
using UnityEngine;

public class GUIShopScreenScript : MonoBehaviour {
	
	public GameObject CoreshipShop;
	public GameObject CoreshipDummy;
	public GameObject gameController;
	
	void OnDisable() {
		if (CoreshipDummy != null) {
			CoreshipDummy.SetActive(false); 
		}
	}
	
	void OnEnable() {
		CoreshipDummy.SetActive(true);
		CoreshipShop.GetComponent<CoreshipShopScript>().RefreshData();
	}
}
