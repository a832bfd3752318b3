/*
 * Makes a GUITexture act as a button. A press shows a pressed texture or color, and a release
 * restores the normal look and runs the selected action. Actions go to scripts on a controller
 * object that Start finds by name. Several action values only break out of the switch and do
 * nothing. With messageOnly set, the button keeps its look and only runs its action.
 */
using UnityEngine;

public class GUIButtonScript : MonoBehaviour {
	
	public string gameObjectName;
	
	public enum ActionType {
		player_B1FrameOn, player_B2FrameOn,
		gc_StartStage, gc_GoToMainMenu, gc_GoToStagePrev, gc_GoToStageNext, gc_PauseButtonPressed, gc_ReturnToMainMenuFromGame, gc_StageSelect, gc_UpgradeMainWeapon, gc_UpgradeHP, gc_GoToShipShop
	};
	public ActionType action;
	
	public string parameter;
	public float colorPressedR;
	public float colorPressedG;
	public float colorPressedB;
	public float colorPressedA;
	private Texture textureForButtonUp;
	public Texture textureForButtonDown;
	public bool changeTextureOnPress;
	public bool messageOnly;
	private Color colorDefault;
	private Color colorPressed;
	
	private GameObject gameController;
	private Touch[] myTouches;
	
	void Start() {
		// Looked up once. If no object matches, only a message is printed and gameController stays
		// null.
		gameController = GameObject.Find(gameObjectName);
		if (gameController == null) {
			print ("GUIButtonScript: No gamecontroller found");
		}
		// Texture mode keeps the idle texture. Color mode keeps the idle color and builds the
		// pressed color from the four inspector values. With messageOnly set, neither is stored.
		if (changeTextureOnPress) {
			textureForButtonUp = GetComponent<GUITexture>().texture;
		} else if (!messageOnly) {
			colorDefault = gameObject.GetComponent<GUITexture>().color;
			colorPressed = new Color(colorPressedR, colorPressedG, colorPressedB, colorPressedA);
		}
	}
	
	public void OnMouseDown() { // visual effect only happens if the mouse stays down
		TouchPressed();
	}
	
	public void OnMouseUp() { // executed after the visual effect
		// The action runs on release, not on press.
		Action();
	}
		
	void Action() {
		
		if (!messageOnly) {
			if (textureForButtonDown != null && changeTextureOnPress) {
				GetComponent<GUITexture>().texture = textureForButtonUp;
			} else {
				GetComponent<GUITexture>().color = colorDefault;
			}
		}
		
		switch (action) {
		case ActionType.player_B1FrameOn:
			break;
		case ActionType.player_B2FrameOn:
			break;
			
		case ActionType.gc_GoToMainMenu:
			gameController.GetComponent<GameControllerScript>().GoToMainMenu();
			break;
		case ActionType.gc_GoToStagePrev:
			break; 
			
		case ActionType.gc_GoToStageNext:
			break;
					
		case ActionType.gc_StartStage:
			// parameter is passed on as the stage to start.
			gameController.GetComponent<GameControllerScript>().StartStage(parameter);
			break; 
			
		case ActionType.gc_PauseButtonPressed:
			gameController.GetComponent<GameControllerScript>().PauseButtonPressed();
			break;
		case ActionType.gc_ReturnToMainMenuFromGame:
			break;
			
		case ActionType.gc_StageSelect:
			
			break;
			
		case ActionType.gc_UpgradeMainWeapon:
			// Shop actions call a CoreshipShopScript on the same controller object.
			gameController.GetComponent<CoreshipShopScript>().UpgradeMainWeapon();
			break;
		case ActionType.gc_UpgradeHP:
			gameController.GetComponent<CoreshipShopScript>().UpgradeHP();
			break;	
		case ActionType.gc_GoToShipShop:
			gameController.GetComponent<GameControllerScript>().GoToShipShop();
			break;	
		}
	}
	
	void TouchPressed() {
		if (!messageOnly) {
			if (textureForButtonDown != null && changeTextureOnPress) {
				GetComponent<GUITexture>().texture = textureForButtonDown;
			} else {
				GetComponent<GUITexture>().color = colorPressed;
			}
		}
	}
	
	/// <summary>
	/// Restores the idle look without running any action.
	/// </summary>
	void TouchOffButton() {
		if (!messageOnly) {
			if (textureForButtonDown != null && changeTextureOnPress) {
				GetComponent<GUITexture>().texture = textureForButtonUp;
			} else {
				GetComponent<GUITexture>().color = colorDefault;
			}
		}
	}
}
