using UnityEngine;

/// <summary>
/// A turret rotates toward a tagged target and fires only once it is aligned. It stays idle until
/// ignition is set.
/// </summary>
public class EnemyTurretWeaponSystemScript : MonoBehaviour {

	public GameObject shot;
	public Transform shotSpawn;
	public GameObject lockOnTarget;
	public GameObject muzzleFlash;
	
	private GameObject target;	// Choose the target to track
	public float turningRate;	// Sets the turn rate to aim at target
	public float fireRate;		// 0.2 is okay. given in seconds
	public string targetTagName;
	public bool triggerFire;		// Allows to switch the turret on or off
	public bool trackTarget;		// Allows to switch the turret on or off
	
	private bool targetLocked;	// Keeps track, when target is aimed 
	private float nextFire;		// To set the nest time to fire.
	
	private GameObject myShot;
	private GameObject myMuzzleFlash;
	
	public bool ignition;
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(ignition) {
			ActivateTurret();
			// Ignition acts as a one-shot signal, so the target search runs only once per trigger.
			ignition = false;
		}
		
		if (target != null && trackTarget) 
		{
			Vector3 relativeTargetDistance = target.transform.position - lockOnTarget.transform.position;
		    // delta vectors calculated then compute the angle
			float angle = Mathf.Atan2(relativeTargetDistance.x, relativeTargetDistance.y) * Mathf.Rad2Deg ;
		    lockOnTarget.transform.rotation = Quaternion.AngleAxis(angle,Vector3.back) ;
			
			// Lock holds within one frame's turn (at least 1 degree) either side of 0, so a turn
			// that overshoots to 359.x locks instead of turning back and forth.
			if (Mathf.Abs(Mathf.DeltaAngle(0f, lockOnTarget.transform.localEulerAngles.z)) < Mathf.Max(1f, Time.deltaTime * turningRate)) {
				targetLocked = true;
			} else if (lockOnTarget.transform.localEulerAngles.z < 180.0f) {
				targetLocked = false;
				transform.Rotate(0,0, Time.deltaTime * turningRate);	
			} else if (lockOnTarget.transform.localEulerAngles.z > 180.0f) {
				targetLocked = false;
				transform.Rotate(0,0, Time.deltaTime * -turningRate);	
			}
			
		}
		if ( target != null && triggerFire && Time.time > nextFire && targetLocked) {
			nextFire = Time.time + fireRate;
			myShot = Instantiate(shot, shotSpawn.position, shotSpawn.rotation);
			myShot.transform.parent = gameObject.transform;
			myShot.layer = 15;
			if (muzzleFlash != null) {
				myMuzzleFlash = Instantiate(muzzleFlash, shotSpawn.position, shotSpawn.rotation);	
				myMuzzleFlash.transform.parent = gameObject.transform;
			}
		}
	}
	
	void ActivateTurret() {							// For remote trigger
		// FindWithTag returns one arbitrary match, or null, which disables tracking and firing.
		target = GameObject.FindWithTag(targetTagName);
		targetLocked = false;
		trackTarget = true;
	}
}
