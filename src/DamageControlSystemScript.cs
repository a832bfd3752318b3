/*
 * Tracks hit points for a ship, ship part or destructible object, applies damage to it, and on the
 * killing hit runs a configured final action, spawns effects and turns its children into drifting
 * debris. Parts marked shipComponent keep no hit points of their own and pass every hit up to the
 * script on their parent. After each hit, the hit point fraction starts or stops a looping low-HP
 * flash and is sent to a linked HUD. Objects on layer 8 trade hit points with enemy ships they
 * touch and hand pickups to their parent. DestroyGameObject runs the final action, explosion, AI
 * bookkeeping and frame report, then ScatterShipComponents detaches children before the object
 * itself is destroyed.
 */
using UnityEngine;

public class DamageControlSystemScript : MonoBehaviour {

	public enum ActionType {None, DisplayMessage, EngageActuator, DestroyObject};
	public GameObject explosionAnimation;
	public int hitPoints;
	public int hitPointsMax;
	public float hitPointsPercentage;
	private Vector3 repelPlayerVector3;
	private int hitpointsPlayer;
	private int hitpointsEnemy;
	
	public bool Invulnerability;
	public GameObject hitObject;
	private float flashLowHPPercentage;
	public GameObject flashLowHPObject;
	private bool tweenInProgressLowHP;
	private int tweenID;
	public GameObject containedItem1;
	
	public bool shipComponent;
	public ActionType finalAction;
	public GameObject finalActionGameObject;
	
	private GameObject player;
	
	public string HUDName;
	public string HUDComponentName;
	public bool linkToHUD;
	private GameObject HUD;
	private GameObject HUDComponent;
	
	private GameObject soundBox;
	public AudioClip bulletHitSound;
	
	void Awake() {
		// Physics2D.IgnoreLayerCollision is a global setting for the layer pair, so this affects
		// every object on this layer, not only this one.
		Physics2D.IgnoreLayerCollision(gameObject.layer, gameObject.layer);
		Physics2D.IgnoreLayerCollision(gameObject.layer, 0); // 'Default' layer
		
		// Computed from inspector values, e.g. 30 of 40 gives 0.75.
		hitPointsPercentage = (float)hitPoints/hitPointsMax;
		flashLowHPPercentage = 0.25f;
		
		// Looked up once here; ApplyDamage dereferences soundBox whenever bulletHitSound is set.
		soundBox = GameObject.Find("[Sound]");
	}
	
	/// <summary>
	/// Does nothing while Invulnerability is set. Of the objectHitType values, only "Bullet" and
	/// "Missile" play the hit sound.
	/// </summary>
	public void ApplyDamage(int damage, string objectHitType) {
		// As default applied to Coreship, but could be used on units with this script as well.
		
		if (!Invulnerability) {
			// Flash Sprite
			if (hitObject != null) {
				// Cancelling the previous tween by its id restarts the flash on rapid hits instead
				// of stacking two tweens on one sprite.
				LeanTween.cancel(hitObject, tweenID);
				tweenID = LeanTween.value(hitObject, HitSpriteAlpha, 0.0f, 1.0f, 0.5f).setEase(LeanTweenType.punch).id;
			}

			if (shipComponent) {
				if (transform.parent != null) {
					// The parent must carry this script. If the parent is also a shipComponent,
					// the hit climbs further until it reaches an owner of hit points.
					transform.parent.GetComponent<DamageControlSystemScript>().ApplyDamage(damage, objectHitType);
				}
			} else { // not shipComponent
				// No clamp, so hit points can go below zero.
				hitPoints -= damage;
				
				if (hitPoints <= 0 && hitPoints + damage > 0) {
					// Only the hit that takes the hit points to zero destroys: later hits in the
					// same frame find them at zero already. The contained item is spawned before
					// DestroyGameObject, because that call destroys this object and detaches its
					// children.
					ReleaseItem();
					DestroyGameObject();
				}
				
				// Still runs after DestroyGameObject, because Unity defers Destroy until the end
				// of the frame.
				hitPointsPercentage = (float)hitPoints/hitPointsMax;
				
				// E.g. 9 of 40 gives 0.225, below 0.25, so a ping-pong loop starts. The flag stops
				// a second loop on later hits. A fraction of exactly 0.25 matches neither branch
				// and leaves the flash as it is.
				if (hitPointsPercentage < flashLowHPPercentage && flashLowHPObject != null && !tweenInProgressLowHP) {
					LeanTween.value(flashLowHPObject, FlashingSpriteAlpha, 0.0f, 1.0f, 0.5f).setEase(LeanTweenType.linear).setLoopPingPong();
					tweenInProgressLowHP = true;
				}
				else if (hitPointsPercentage > flashLowHPPercentage && flashLowHPObject != null && tweenInProgressLowHP) {
					LeanTween.cancel(flashLowHPObject);
					tweenInProgressLowHP = false;
				}
				// Requires a SoundBoxScript on soundBox.
				if (bulletHitSound != null && soundBox.GetComponent<SoundBoxScript>().soundEnabled) {
					if (objectHitType == "Bullet" || objectHitType == "Missile") {
						soundBox.GetComponent<SoundBoxScript>().PlaySound(bulletHitSound);
					}
				}
				
				HUDUpdate();
				
			} // shipComponent
		}
	}
	
	public void HUDUpdate() {
		if (linkToHUD) {
			FindHud();
			// Sends the fraction computed in ApplyDamage.
			HUD.GetComponent<HUDControllerScript>().HUDComponentRegisterHit(HUDComponent, hitPointsPercentage);
		}
	}
	
	void HitSpriteAlpha(float myValue) {
		hitObject.transform.renderer.material.color = new Color(1.0f,1.0f,1.0f,myValue);
	}
	
	void FlashingSpriteAlpha(float myValue) {
		flashLowHPObject.transform.renderer.material.color = new Color(1.0f,1.0f,1.0f,myValue);
	}
	
	void ReleaseItem() {
		if (containedItem1 != null) {
			// Spawned at this object's position and rotation, unparented.
			Instantiate(containedItem1, transform.position, transform.rotation);
		}
	}
	
	/// <summary>
	/// Target of another object's DestroyObject final action; runs the full destruction path.
	/// </summary>
	public void SelfDestruct() {
		DestroyGameObject();
	}
	
	void OnTriggerEnter2D(Collider2D other) {
		// Only objects on layer 8 react to triggers here.
		if (gameObject.layer == 8) {
			if (other.gameObject.layer == 14) { /*Enemy Ship*/
				// Uses this object's parent as the ship to push, so a layer-8 object needs a
				// parent.
				Repel(gameObject.transform.parent.gameObject, other.gameObject);
				if (other.GetComponent<DamageControlSystemScript>() != null) {
					hitpointsEnemy = other.GetComponent<DamageControlSystemScript>().hitPoints;
					// Each side takes the other's hit points as damage, read before either one is
					// changed, e.g. 10 vs 4 deals 4 to this side and 10 to the enemy.
					hitpointsPlayer = hitPoints;
					ApplyDamage(hitpointsEnemy, gameObject.tag);
					other.gameObject.GetComponent<DamageControlSystemScript>().ApplyDamage(hitpointsPlayer, gameObject.tag);
				}
			} else if (other.gameObject.layer == 12) { /*PowerUp or CW processing */
				if (other.gameObject.name.Contains("PowerUp")) {
					// Power-ups are handled by the parent's script, which owns the hit points.
					transform.parent.GetComponent<DamageControlSystemScript>().AbsorbPowerUp(other.gameObject.name);
				} else if (other.gameObject.name.Contains("CW")) {
					if (transform.parent.name == "Coreship(Clone)") {
						transform.parent.GetComponent<WeaponSystemScript>().ProcessItem(other.gameObject.name);
					} else if (transform.parent.name.Contains("Frame")) { // to pick up Weapons by the B-Frame ship
						print ("frame item");
					}
				}
				// The pickup is removed whichever branch ran, and it must carry a GenericAIScript.
				other.gameObject.GetComponent<GenericAIScript>().DecrementEnemyCounter();
				other.gameObject.GetComponent<GenericAIScript>().DestroyGameObject();
			}
		}
	}
	
	/// <summary>
	/// Pushes the ship along the line from the enemy towards it, by 1.1 times that offset, over 0.1
	/// s. E.g. an offset of (1,0) moves it 1.1 units along x. When the ship has no CoreshipScript,
	/// its parent is moved, but the target point is still taken from the ship's position.
	/// </summary>
	void Repel(GameObject playership, GameObject enemyship) {
		CoreshipScript script = playership.GetComponent<CoreshipScript>();
		if (script != null) { // repel Coreship
			repelPlayerVector3 = playership.transform.position - enemyship.transform.position ;
			LeanTween.move(playership, playership.transform.position + 1.1f * repelPlayerVector3, 0.1f);
		} else { // repel Frame ship
			repelPlayerVector3 = playership.transform.position - enemyship.transform.position ;
			LeanTween.move(playership.transform.parent.gameObject, playership.transform.position + 1.1f * repelPlayerVector3, 0.1f);
		}
	}
	
	void DestroyGameObject() {
		
		// The final action runs before any effect or teardown.
		switch (finalAction) {
		case ActionType.None:
			break;
		case ActionType.DisplayMessage:
			GameObject levelController = GameObject.Find("LevelController(Clone)"); // Level prefabs need to be named exactly as such. (no spaces)
			if (levelController != null) {
				LevelControllerScript levelControllerScript = levelController.GetComponent<LevelControllerScript>();
				levelControllerScript.DisplayMessage("DamageControl talking", 3.0f, transform.position.x, transform.position.y);
			}
			
			print ("testing..");
			break;
		case ActionType.EngageActuator:
			// The target must carry an ActuatorScript.
			finalActionGameObject.GetComponent<ActuatorScript>().engage = true;
			break;
		case ActionType.DestroyObject:
			// Chains destruction to another object, which must carry this script.
			finalActionGameObject.GetComponent<DamageControlSystemScript>().SelfDestruct();
			break;
		}
		
		if (explosionAnimation != null) {
			Instantiate(explosionAnimation, transform.position, Quaternion.identity);
		}
		
		// Only AI-driven objects add credits and reduce the enemy count.
		if (gameObject.GetComponent<GenericAIScript>() != null) {
			gameObject.GetComponent<GenericAIScript>().IncrementPlayerCredits();
			gameObject.GetComponent<GenericAIScript>().DecrementEnemyCounter();
		}
		
		if (transform.parent != null && transform.parent.GetComponent<BFrameScript>() != null) {
			transform.parent.GetComponent<BFrameScript>().ReportModuleDestroyed();
		}
		
		// Children are detached first, so they survive as debris instead of being destroyed with
		// this object.
		ScatterShipComponents();
		
		Destroy(gameObject);
	}
	
	public void ScatterShipComponents() {
		
		// Walked from the last child down, so that detaching one passes over none of the others.
		for (int i = transform.childCount - 1; i >= 0; i--) {
			Transform child = transform.GetChild(i);
			// Each detached part destroys itself after 3 to 5 seconds.
			child.gameObject.AddComponent<DestroyByTimeScript>();
			child.GetComponent<DestroyByTimeScript>().SetTimer(Random.Range(3.0f, 5.0f));
			child.gameObject.AddComponent<RandomMotionScript>();
			child.GetComponent<RandomMotionScript>().randomMovement = true;
			child.GetComponent<RandomMotionScript>().randomRotation = true;
			
			// Weapons on a loose part are switched off.
			if (child.GetComponent<GunScript>() != null) {
				child.GetComponent<GunScript>().enabled = false;
			}
			
			if (child.GetComponent<TurretWeaponSystemScript>() != null) {
				child.GetComponent<TurretWeaponSystemScript>().enabled = false;
			}
			
			if (child.GetComponent<DamageControlSystemScript>() != null) {
				// Nested parts scatter as well, so grandchildren are detached before their own
				// parent.
				child.GetComponent<DamageControlSystemScript>().ScatterShipComponents();
			}
			
			child.gameObject.layer = 19; // Engine
			// The trail is placed at the child's position and rotation, then parented to it.
			GameObject exhaust = (GameObject) Instantiate(Resources.Load("WeaponsEffect/Eff_Exhaust Trail (Light Smoke)", typeof(GameObject)), child.transform.position, child.transform.rotation);
			// The exhaust is parented to the part before the part is detached, so the trail
			// follows it.
			exhaust.transform.parent = child;
			child.parent = null;
		}
	}
	
	/// <summary>
	/// Skips the final action, explosion, credits and scattering, and only updates the enemy count.
	/// </summary>
	public void RemoveFromGame() { // For remote triggers
		if (gameObject.GetComponent<GenericAIScript>() != null) {
			gameObject.GetComponent<GenericAIScript>().DecrementEnemyCounter();
		}
		Destroy(gameObject);
	}
	
	void FindPlayer() {
		// Tries the scene name first and then the instantiated clone name.
		player = GameObject.Find("Player 1");
		if (player == null) {
			player = GameObject.Find("Player 1(Clone)");
		}
		if (player == null) {
			print("Player not found");
		}
	}
	
	void FindHud() {
		// Searches only while HUD is unset, so one successful lookup is reused. A failed lookup is
		// tried again on the next call. The component is found by the path
		// "HUDName/HUDComponentName".
		if (HUD == null) {
			if (HUDName != null) {
				HUD = GameObject.Find(HUDName);
			}
			if (HUDComponentName != null) {
				HUDComponent = GameObject.Find(HUDName+"/"+HUDComponentName);
			}
		}
	}
	
	public void UpgradeHP(string name) {
		// Maps an upgrade tier name to extra hit points, e.g. "Titanium +4" adds 30.
		switch (name) {
		case "None":
			break;
		case "Titanium":
			AddHP(5);
			break;
		case "Titanium +1":
			AddHP(10);
			break;
		case "Titanium +2":
			AddHP(15);
			break;
		case "Titanium +3":
			AddHP(20);
			break;
		case "Titanium +4":
			AddHP(30);
			break;
		case "Titanium +5":
			AddHP(50);
			break;
		case "Titanium +6":
			AddHP(60);
			break;
		case "Titanium +7":
			AddHP(70);
			break;
		case "Titanium +8":
			AddHP(80);
			break;
		case "Titanium +9":
			AddHP(90);
			break;
		default:
			print ("unknown HP Upgrade");
			break;
		}
	}
	
	/// <summary>
	/// Raises both current and maximum, e.g. 20/40 plus 10 gives 30/50. The fraction is not
	/// recomputed here.
	/// </summary>
	void AddHP(int value) {
		hitPoints += value;
		hitPointsMax += value;
	}

	/// <summary>
	/// Only the hull repair pickup, under its prefab or clone name, has an effect, and only when
	/// linkToHUD is set. It restores full hit points, stops the low-HP flash and refreshes the HUD.
	/// </summary>
	public void AbsorbPowerUp (string name) {
		switch (name) {
		case "PowerUp Hull Repair":
		case "PowerUp Hull Repair(Clone)":
			if (linkToHUD) {
				FindHud();
				hitPoints = hitPointsMax;
				hitPointsPercentage = (float)hitPoints/hitPointsMax;
				if (flashLowHPObject != null && tweenInProgressLowHP) {
					LeanTween.cancel(flashLowHPObject);
					tweenInProgressLowHP = false;
				}
				HUD.GetComponent<HUDControllerScript>().HUDComponentUpdate(HUDComponent, hitPointsPercentage);				
			}
			break;
			default: break;
		}
	}
}
