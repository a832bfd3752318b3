/*
 * Runs a menu button from Unity mouse events: a press shows a down sprite or a pressed tint, and a
 * release restores it and sends the set action to a GameControllerScript, StoreScript or
 * CoreshipShopScript on a named scene object. Awake records the up look before any press can
 * change it, and Start finds the target and layers the optional text mesh above the sprite. Each
 * action fetches its component from the target at the moment it fires.
 */
using UnityEngine;

public class SpriteMenuButtonScript : MonoBehaviour {

	public enum ActionType {player_B1FrameOn,player_B2FrameOn,gc_StageSelect,gc_StartStage,gc_GoToMainMenu,gc_GoToStagePrev,gc_GoToStageNext, none, gc_GoToOptionsMenu, gc_ClearData, gc_ClearDataConfirmation,
							sc_RemoveCredits,sc_GiveCredits, sc_RemoveAds, gc_UpgradeMainWeapon, gc_UpgradeHP, 
							GUIShopScreen_ActivateCore, GUIShopScreen_ActivateFrame};
	public string gameObjectName;
	public ActionType action;
	public string parameter;
	public float colorPressedR;
	public float colorPressedG;
	public float colorPressedB;
	public float colorPressedA;
	/// <summary>
	/// Filled in Awake from the renderer, so it holds whatever sprite the button shows before its
	/// first press.
	/// </summary>
	private Sprite spriteForButtonUp;
	public Sprite spriteForButtonDown;
	public bool changeSpriteOnPress;
	public GameObject spriteText;
	
	private Color colorDefault;
	private Color colorPressed;
	private GameObject targetGameObject;
	private Touch[] myTouches;
	
	void Awake ()
	{
		// Swapping saves the up sprite, tinting the colours. A swapping button keeps its own colour
		// for both, for the tint it falls back to without a down sprite.
		if (changeSpriteOnPress)
		{
			spriteForButtonUp = this.GetComponent<SpriteRenderer>().sprite;
			colorDefault = colorPressed = this.GetComponent<SpriteRenderer>().color;
		}
		else
		{
			colorDefault = this.gameObject.GetComponent<SpriteRenderer>().color;
			colorPressed = new Color(colorPressedR,colorPressedG,colorPressedB,colorPressedA);
		}
	}
	
	void Start () 
	{
		if (spriteText != null)
		{
			// The text mesh goes on the sprite's sorting layer at one order higher, so it draws on
			// top of the button.
			spriteText.GetComponent<MeshRenderer>().sortingLayerID = this.GetComponent<SpriteRenderer>().sortingLayerID;
			spriteText.GetComponent<MeshRenderer>().sortingOrder = this.GetComponent<SpriteRenderer>().sortingOrder+1;
		}

		// Looked up once by name; an empty or unmatched name leaves it null and only prints a
		// message.
		targetGameObject = GameObject.Find(gameObjectName);
		if (targetGameObject == null)
		{
			print("SpriteButtonScript: No target GameObject found");
		}
	}
	
	public void LightOn()
	{
		// Swapping also needs a down sprite; without one this falls back to tinting, which for a
		// swapping button keeps its own colour.
		if (spriteForButtonDown!=null && changeSpriteOnPress)
		{
			this.GetComponent<SpriteRenderer>().sprite = spriteForButtonDown;
		}
		else 
		{
			this.GetComponent<SpriteRenderer>().color = colorPressed;
		}
	}
	
	public void LightOff()
	{
		if (spriteForButtonDown!=null && changeSpriteOnPress)
		{
			this.GetComponent<SpriteRenderer>().sprite = spriteForButtonUp;
		} 
		else 
		{
			this.GetComponent<SpriteRenderer>().color = colorDefault;
		}
	}
	
	public void OnMouseDown()
	{
		LightOn();
	}

	/// <summary>
	/// Unity calls OnMouseUp on release even when the pointer has left the collider, so the action
	/// fires for any press that began on this button.
	/// </summary>
	public void OnMouseUp()
	{		
		LightOff();
		TouchActivateButton();
	}
	
	public void TouchActivateButton()
	{
			// Actions with no case here, such as the shop screen ones, and the empty cases do
			// nothing.
			switch (action)
			{
				case ActionType.player_B1FrameOn:
					break;		
				case ActionType.player_B2FrameOn:
					break;
				case ActionType.gc_StageSelect:
					break;
				case ActionType.gc_GoToMainMenu:
					targetGameObject.GetComponent<GameControllerScript>().GoToMainMenu();
					break;		
				case ActionType.gc_GoToStagePrev:
					break;		
				case ActionType.gc_GoToStageNext:
					break;
				case ActionType.gc_StartStage:
					targetGameObject.GetComponent<GameControllerScript>().StartStage(parameter);
					break;
				case ActionType.gc_GoToOptionsMenu:
					targetGameObject.GetComponent<GameControllerScript>().GoToOptionsMenu();
					break;
				case ActionType.gc_ClearDataConfirmation:
					targetGameObject.GetComponent<GameControllerScript>().ClearDataConfirmation();
					break;
				case ActionType.gc_ClearData:
					targetGameObject.GetComponent<GameControllerScript>().ClearData();
					break;
				case ActionType.sc_RemoveCredits:
					// Credit and ad actions go to the store component rather than the game
					// controller, so the named object must carry the matching script.
					targetGameObject.GetComponent<Soomla.Store.Belmezo.StoreScript>().RemoveCredits();
					break;	
				case ActionType.sc_GiveCredits:
					targetGameObject.GetComponent<Soomla.Store.Belmezo.StoreScript>().GiveCredits();
					break;	
				case ActionType.sc_RemoveAds:
					targetGameObject.GetComponent<Soomla.Store.Belmezo.StoreScript>().RemoveAds();
					break;		
				case ActionType.gc_UpgradeMainWeapon:
					targetGameObject.GetComponent<CoreshipShopScript>().UpgradeMainWeapon();
					break;
				case ActionType.gc_UpgradeHP:
					targetGameObject.GetComponent<CoreshipShopScript>().UpgradeHP();
					break;	
				case ActionType.none:
					break;
			}
	}
}
