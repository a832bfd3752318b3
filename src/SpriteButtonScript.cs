/*
 * Tints a sprite button while it is touched and, on release, asks a GameControllerScript on a
 * named scene object to start a stage, go to the main menu or handle pause. Another object calls
 * TouchOnButton, TouchOffButton and TouchActivateButton; the script reads no input itself.
 */
using UnityEngine;

public class SpriteButtonScript : MonoBehaviour {

	public enum ActionType {player_B1FrameOn,player_B2FrameOn,gc_StartStage,gc_GoToMainMenu,gc_GoToStagePrev,gc_GoToStageNext,gc_PauseButtonPressed,gc_ReturnToMainMenuFromGame,player_FrameOn}

	public string gameObjectName;
	public ActionType action;
	public string parameter;
	public float colorPressedR;
	public float colorPressedG;
	public float colorPressedB;
	public float colorPressedA;
	public bool changeSpriteOnPress;
	public bool touchEnabled;
	
	private Color colorDefault;
	private Color colorPressed;
	private GameObject targetGameObject;
	private Touch[] myTouches;
	
	// Use this for initialization
	void Start () {
		// The target is looked up by name once, so it must exist when Start runs; objects given
		// that name later are not picked up.
		targetGameObject = GameObject.Find(gameObjectName);
		if (targetGameObject == null)
		{
			print("SpriteButtonScript: No target GameObject found");
		}
		// Whatever colour the renderer has at Start becomes the colour restored on release.
		colorDefault = this.gameObject.GetComponent<SpriteRenderer>().color;
		colorPressed = new Color(colorPressedR,colorPressedG,colorPressedB,colorPressedA);
	}
	
	public void TouchActivateButton()
	{
		// With touchEnabled off, a release leaves the pressed tint in place until TouchOffButton
		// is called.
		if (touchEnabled) 
		{
			this.gameObject.GetComponent<SpriteRenderer>().color = colorDefault;	
			
			switch (action)
			{
				case ActionType.player_B1FrameOn:
					break;		
				case ActionType.player_B2FrameOn:
					break;		
				case ActionType.gc_GoToMainMenu:
					targetGameObject.GetComponent<GameControllerScript>().Q_GoToMainMenu();
					break;		
				case ActionType.gc_GoToStagePrev:
					break;		
				case ActionType.gc_GoToStageNext:
					break;
				case ActionType.gc_StartStage:
					targetGameObject.GetComponent<GameControllerScript>().StartStage(parameter);
					break;		
				case ActionType.gc_PauseButtonPressed:
					targetGameObject.GetComponent<GameControllerScript>().PauseButtonPressed();
					break;
				case ActionType.gc_ReturnToMainMenuFromGame:
					break;	
				case ActionType.player_FrameOn:
					break;	
			}
		}
	}


	public void TouchOnButton()
	{
		this.gameObject.GetComponent<SpriteRenderer>().color = colorPressed;
		
	}

	
	public void TouchOffButton()
	{
		this.gameObject.GetComponent<SpriteRenderer>().color = colorDefault;
	}
	
}
