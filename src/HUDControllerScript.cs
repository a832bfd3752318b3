/*
 * Slides a HUD panel in and out along Y with LeanTween and passes values on to whichever bar
 * script a HUD element carries. OnScreen activates the panel and tweens it to y 0.9. OffScreen
 * tweens it to y 1 and then deactivates it unless alwaysActive is set. The two HUDComponent
 * methods have identical bodies: they try HUDBarScript first, then HUDCustomBarScript, and ignore
 * null or unmatched objects.
 */
using UnityEngine;

public class HUDControllerScript : MonoBehaviour {
	
	private GameObject ship;
	public string shipName;
	public bool alwaysActive;
	
	public GameObject HUDLife;
	
	private float changeTime;

	
	void Awake() {
		// Set in Awake so the duration is ready before any other script's Start calls OnScreen.
		changeTime = 0.3f;
	}
	
	// Use this for initialization
	void Start () {
	}
	
	public void OnScreen(){
		// Reactivates a panel that OffScreen may have deactivated.
		gameObject.SetActive(true);
		LeanTween.moveY(gameObject, 0.9f, changeTime);
	}
	
	public void OffScreen(){
		LeanTween.moveY(gameObject, 1f, changeTime).setOnComplete(MoveOffScreenComplete);
	}
	
	public void OffScreenInstant(){
		// Jumps straight to the off-screen height with no tween.
		transform.position = new Vector3(transform.position.x, 1f, transform.position.z);
		MoveOffScreenComplete();
	}
	
	public void HUDComponentRegisterHit(GameObject HUDComponent, float newValue){
		if(HUDComponent!=null){
			if(HUDComponent.GetComponent<HUDBarScript>() != null){
				HUDComponent.GetComponent<HUDBarScript>().UpdateValue(newValue);
			}
			else if(HUDComponent.GetComponent<HUDCustomBarScript>() != null){
				HUDComponent.GetComponent<HUDCustomBarScript>().UpdateValue(newValue);
			}
		}
	}
	
	public void HUDComponentUpdate(GameObject HUDComponent, float newValue){
		if(HUDComponent!=null){
			if(HUDComponent.GetComponent<HUDBarScript>() != null){
				HUDComponent.GetComponent<HUDBarScript>().UpdateValue(newValue);
			}
			else if(HUDComponent.GetComponent<HUDCustomBarScript>() != null){
				HUDComponent.GetComponent<HUDCustomBarScript>().UpdateValue(newValue);
			}
		}
	}

	void MoveOffScreenComplete(){
		if(alwaysActive==false){
			gameObject.SetActive(false);
		}
	}
}
