/*
 * Spawns the player ship under this object and moves it by the first touch, the keyboard axes or
 * an autopilot target. It routes the fire button to the core ship, an equipped frame or both.
 * Frames, HUDs and GUI buttons are instantiated as children of this object, so destroying it
 * removes them all. Equipping a frame sets frameType to BFrame; when the frame disappears or is
 * switched off, control returns to the core ship. When the ship is gone, the game controller is
 * told once that the player died.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerControllerScript : MonoBehaviour {

	public GameObject CoreShipHUD;
	public GameObject CoreshipHUDPreload;
	GameObject BFrameHUD;
	public GameObject BFrameHUDPreload;

	GameObject gameController;

	public string shipResources; //Name of the spaceship resource to load
	GameObject shipToSpawn; //Variable for the spaceship Instantiate

	/// <summary>
	/// CoreShip fires only the ship's weapons, AFrame fires both the ship and the frame, and BFrame
	/// fires only the frame.
	/// </summary>
	public enum FrameType {CoreShip, AFrame, BFrame}; 
	public FrameType frameType = FrameType.CoreShip;
	public GameObject frame;
	public GameObject framePreload;

	public bool announcePlayerDead = false;

	GameObject FrameButton;
	GameObject[] frameButton;

	/// <summary>
	/// GUI button column layout: x is fixed, and each button sits guiYInc above the previous one,
	/// starting at guiYIni.
	/// </summary>
	float guiX;
	float guiY;
	float guiYIni;
	float guiYInc;
	int guiButtonsCount;

	public bool pause = false;

	List <GameObject> guiButtonList;

	Vector3 touchPosition;

	float speed;

	GameObject[] touchObject;

	float moveHorizontal;
	float moveVertical;
	float acceleration;

	public float smoothTime = .5f;

	bool autoPilot = false;
	Vector3 targetPosition;

	public bool weaponsEnabled;

	void Start () {

		// The scene must contain an object named [GameController]; Start and the game-over path
		// call GetComponent on it.
		gameController = GameObject.Find("[GameController]");

		guiX = -9.5f;
		guiYIni = -18.0f;
		guiYInc = 3f;

		guiButtonList = new List<GameObject> ();

		frameType = FrameType.CoreShip;

		//Creates the player spaceship
		shipToSpawn = Instantiate (Resources.Load<GameObject>(shipResources), new Vector3 (0, -15, 0), transform.rotation); 
		shipToSpawn.transform.parent = gameObject.transform; //to group up all instantiated guis under the player object, to allow object destroy when game is restart

		// Speed is copied once, so later changes to the ship's speed field do not affect movement.
		speed = shipToSpawn.GetComponent<ShipPropertiesScript> ().speed;

		if (gameController.GetComponent<GameControllerScript>().debugMode == true) {
			PlayerEnableWeapons();
		}

		CoreShipHUD = ActivateHUD(CoreshipHUDPreload);

		framePreload = gameController.GetComponent<GameControllerScript> ().PlayerEquippedFrame ();
		BFrameHUDPreload = gameController.GetComponent<GameControllerScript> ().PlayerEquippedFrameHUD ();
	}
	
	void Update () {

		if (Input.touchCount > 0) {

			// Only the first touch steers, moving the ship toward a point three units above the
			// finger at speed units per second.
			touchPosition = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);

			if (autoPilot == false && pause == false && shipToSpawn != null) {
				shipToSpawn.transform.position = Vector3.MoveTowards (
					shipToSpawn.transform.position,
					new Vector3 (touchPosition.x, touchPosition.y + 3, 0),
					speed * Time.deltaTime); 
			}
			for (int i = 0; i < Input.touchCount; i++) {

				// A raycast with a zero direction tests only the touched point. A button fires on
				// the touch's Ended phase, so a held touch triggers it once, on release.
				RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.GetTouch(i).position), Vector2.zero);
				if (autoPilot == false && hit.collider != null && hit.collider.name.Contains("SpriteButton")) {
					if(Input.GetTouch(i).phase == TouchPhase.Ended)
						hit.transform.gameObject.GetComponent<SpriteButtonScript>().TouchActivateButton();
				}
			}

		}

		if (pause == false) {

			if (shipToSpawn.gameObject != null) {

				if(autoPilot == false) {
					moveHorizontal = Input.GetAxis ("Horizontal");
					moveVertical = Input.GetAxis ("Vertical");

					// Keyboard axes move the ship at speed per second, then its position is
					// clamped to x -10..10 and y -16..12. This clamp also bounds touch movement
					// from earlier in the same frame; autopilot movement is not clamped.
					shipToSpawn.transform.Translate (moveHorizontal * Time.deltaTime * speed, moveVertical * Time.deltaTime * speed, 0);

					//Boundary controller
					shipToSpawn.transform.position = new Vector3(Mathf.Clamp (shipToSpawn.transform.position.x, -10, 10), Mathf.Clamp (shipToSpawn.transform.position.y, -16, 12),shipToSpawn.transform.position.z);
				} else {
					shipToSpawn.transform.position = Vector3.MoveTowards(shipToSpawn.transform.position, targetPosition, speed * Time.deltaTime);
				}

				if (frameType == FrameType.CoreShip) {
					//Weapons trigger
					if (Input.GetButton ("Fire1") && weaponsEnabled == true) {
						shipToSpawn.GetComponent<WeaponSystemScript>().triggerFire1 = true;
					} else {
						shipToSpawn.GetComponent<WeaponSystemScript>().triggerFire1 = false;
					}	
				} else {
					if (frame != null){
						if (frameType == FrameType.AFrame) {
							//Weapons trigger
							if (Input.GetButton ("Fire1") && weaponsEnabled == true) {
								shipToSpawn.GetComponent<WeaponSystemScript>().triggerFire1 = true;
								frame.GetComponent<WeaponSystemScript>().triggerFire1 = true;
							} else {
								shipToSpawn.GetComponent<WeaponSystemScript>().triggerFire1 = false;
								frame.GetComponent<WeaponSystemScript>().triggerFire1 = false;
							}	
						} else {
							if (Input.GetButton ("Fire1") && weaponsEnabled == true) {
								frame.GetComponent<WeaponSystemScript>().triggerFire1 = true;
							} else {
								frame.GetComponent<WeaponSystemScript>().triggerFire1 = false;
							}
						}
					}
					// A destroyed frame compares equal to null. FrameDestroyed resets frameType to
					// CoreShip, so this branch runs once per lost frame.
					if (frame == null) {
						FrameDestroyed(frameType);
					}

				}

			}

			// announcePlayerDead limits the game-over call to one; nothing here resets it.
			if (shipToSpawn == null) {
				//Call Game Over

				if (announcePlayerDead == false){
					gameController.GetComponent<GameControllerScript>().PlayerDead();
					weaponsEnabled = false;
					announcePlayerDead = true;
				}
				
			}
		}


	}

	/// <summary>
	/// Uses the preloads fetched in Start. The frame is parented to the ship so it follows it. The
	/// ship's trigger is cleared because BFrame routing no longer writes it, so it would otherwise
	/// stay as last set.
	/// </summary>
	public void EquipFrame() {
		frameType = FrameType.BFrame;
		frame = Instantiate (framePreload, shipToSpawn.transform.position, shipToSpawn.transform.rotation);
		frame.transform.parent = shipToSpawn.gameObject.transform;
		shipToSpawn.GetComponent<CoreshipScript> ().ChangeToMode2 ();
		shipToSpawn.GetComponent<WeaponSystemScript>().triggerFire1 = false;
		BFrameHUD = ActivateHUD(BFrameHUDPreload);
		frame.GetComponent<DamageControlSystemScript>().HUDUpdate();
	}

	/// <summary>
	/// Loads by name from Resources: frameName "X" loads "Player Frames/FrameX" and the HUD
	/// "HUD/FrameHUDX".
	/// </summary>
	public void EquipFrame(string frameName) {
		frameType = FrameType.BFrame;
		frame = Instantiate (Resources.Load<GameObject>("Player Frames/Frame"+frameName), shipToSpawn.transform.position, shipToSpawn.transform.rotation);
		frame.transform.parent = shipToSpawn.gameObject.transform;
		shipToSpawn.GetComponent<CoreshipScript> ().ChangeToMode2 ();
		shipToSpawn.GetComponent<WeaponSystemScript>().triggerFire1 = false;
		BFrameHUD = ActivateHUD("HUD/FrameHUD"+frameName);
		frame.GetComponent<DamageControlSystemScript>().HUDUpdate();
	}

	/// <summary>
	/// Switches the frame off through BFrameScript.FrameOff, then restores core-ship mode, its
	/// damage HUD and its on-screen HUD.
	/// </summary>
	public void FrameOff() {
		Destroy (BFrameHUD);
		frame.GetComponent<BFrameScript> ().FrameOff ();
		frameType = FrameType.CoreShip;
		shipToSpawn.GetComponent<CoreshipScript> ().ChangeToMode1 ();
		shipToSpawn.GetComponent<DamageControlSystemScript>().HUDUpdate();
		CoreShipHUD.GetComponent<HUDControllerScript>().OnScreen();
	}



	/// <summary>
	/// Both overloads spawn the HUD at (0, 1, 0) under this object, show it with OnScreen and
	/// return it.
	/// </summary>
	GameObject ActivateHUD(GameObject HUDToLoad) {
		GameObject hud = Instantiate (HUDToLoad, new Vector3 (0, 1, 0), transform.rotation); // Create GUI Manager
		hud.transform.parent = gameObject.transform; //to group up all instantiated guis under the player object, to allow object destroy when game is restart
		hud.GetComponent<HUDControllerScript> ().OnScreen ();
		return hud;
	}

	GameObject ActivateHUD(string HUDName) {
		GameObject hud = Instantiate (Resources.Load<GameObject>(HUDName), new Vector3 (0, 1, 0), transform.rotation); // Create GUI Manager
		hud.transform.parent = gameObject.transform; //to group up all instantiated guis under the player object, to allow object destroy when game is restart
		hud.GetComponent<HUDControllerScript> ().OnScreen ();
		return hud;
	}

	/// <summary>
	/// AFrame needs no extra cleanup; BFrame also loses its HUD and frame button. Both then return
	/// control to the core ship and refresh its HUD.
	/// </summary>
	void FrameDestroyed(FrameType destroyedFrameType) {
		print (destroyedFrameType + " destroyed");

		switch (destroyedFrameType) {
		case FrameType.AFrame:
			break;
		case FrameType.BFrame:
			Destroy(BFrameHUD);
			DestroyGUIButton(FrameButton);
			break;
		}
		
		frameType = FrameType.CoreShip;
		shipToSpawn.GetComponent<CoreshipScript> ().ChangeToMode1 ();
		shipToSpawn.GetComponent<DamageControlSystemScript>().HUDUpdate();
		CoreShipHUD.GetComponent<HUDControllerScript>().OnScreen();
	}

	//To create and destroy GUI buttons
	public GameObject CreateGUIButton(string guiButtonName) {

		// The new button takes the next free slot; with two buttons already listed, y = -18 + 3 *
		// 2 = -12.
		guiButtonsCount = guiButtonList.Count;
		guiY = guiYIni + guiYInc * guiButtonsCount;

		//Check if the GuiButton resource exist
		if (Resources.Load<GameObject> (guiButtonName) != null) {
			GameObject guiButton = Instantiate (Resources.Load<GameObject> (guiButtonName), new Vector3 (guiX, guiY, 0), shipToSpawn.transform.rotation); 
			guiButton.transform.parent = gameObject.transform; //to group up all instantiated guis under the player object, to allow object destroy when game is restart

			guiButtonList.Add(guiButton);

			return guiButton;
		}
		else {
			// A missing resource leaves the list unchanged and returns null, so callers must check
			// the result.
			print("GuiButton does not exist");
			return null;
		}
	}

	/// <summary>
	/// Re-packing after removal leaves no gap where the button was.
	/// </summary>
	public void DestroyGUIButton(GameObject GUIButton) {
		Destroy (GUIButton);
		guiButtonList.Remove(GUIButton);
		SortGUIButton();
	}

	/// <summary>
	/// Reassigns slots in list order; after removing the first of three buttons, the other two move
	/// to y -18 and -15.
	/// </summary>
	public void SortGUIButton() {
		int n = 0;
		
		foreach (GameObject guiButton in guiButtonList) {
			guiButtonsCount = n;
			guiY = guiYIni + guiYInc * guiButtonsCount;
			guiButton.transform.position = new Vector3(guiX, guiY, 0);
			n++;
		}
	}

	public void PlayerEnableWeapons() {
		weaponsEnabled = true;
	}
	
	public void PlayerDisableWeapons() {
		weaponsEnabled = false;
	}

	/// <summary>
	/// Autopilot also makes the ship invulnerable and zeroes the stored axis input. Update then
	/// steers toward the target set by SetAutoPilotDestination.
	/// </summary>
	public void SetAutoPilot(bool value){
		//enables and disables autopilot
		autoPilot = value;
		if (value == true) {
			shipToSpawn.GetComponent<DamageControlSystemScript>().Invulnerability = true;
			moveHorizontal = 0;
			moveVertical = 0;
		} else {
			shipToSpawn.GetComponent<DamageControlSystemScript>().Invulnerability = false;
		}
	}
	
	public void SetAutoPilotDestination(Vector3 value){
		//sets the destination for autopilot
		targetPosition = value;
	}

	public void SetWeapons(string weaponName){
		shipToSpawn.GetComponent<WeaponSystemScript> ().ProcessItem (weaponName);
	}

	public void SetHP(string hpName){
		shipToSpawn.GetComponent<DamageControlSystemScript> ().UpgradeHP (hpName);
	}
}
