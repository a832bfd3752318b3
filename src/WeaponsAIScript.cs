/// <summary>
/// For AI units' weapons.
/// </summary>
using UnityEngine;
using System.Collections;

/// <summary>
/// Drives a sibling WeaponSystemScript on timers, alternating fire windows and pauses for guns,
/// missiles and turrets.
/// </summary>
public class WeaponsAIScript : MonoBehaviour
{
	//VARIABLES

	//Guns
	public float gunDelayFire;
	/// <summary>
	/// Seconds idle between firing windows; the Delay fields set only when the first window starts.
	/// </summary>
	public float gunPauseFire;
	public float gunFireDuration;
	private float gunTimeToStopFiring;
	private float gunTimeToStartFiring;
	//-
	
	//Missiles
	public float missileDelayFire;
	public float missilePauseFire;
	public float missileFireDuration;
	public float missileFireRate;
	private float missileTimeToStopFiring;
	private float missileTimeToStartFiring;
	private float nextFireMissile;
	//-
	
	//Turrets
	public float turretDelayFire;
	public float turretPauseFire;
	public float turretFireDuration;
	public float turretDelayTrack;
	private float turretTimeToStopFiring;
	private float turretTimeToStartFiring;
	//-

	//METHODS

	void Start ()
	{
		
		// A zero gunDelayFire switches the gun cycle off here and in Update; turrets have no such
		// switch.
		if (gunDelayFire != 0) {
			gunTimeToStartFiring = gunDelayFire + Time.time;
			gunTimeToStopFiring = gunTimeToStartFiring + gunFireDuration;	
		}
		
		if (missileDelayFire != 0) {
			missileTimeToStartFiring = missileDelayFire + Time.time;
			missileTimeToStopFiring = missileTimeToStartFiring + missileFireDuration;	
		}
		
		turretTimeToStartFiring = turretDelayFire + Time.time;
		turretTimeToStopFiring = turretTimeToStartFiring + turretFireDuration;

	}
	

	/// <summary>
	/// Turrets are activated turretDelayTrack seconds after each enable, not at Start.
	/// </summary>
	void OnEnable ()
	{
		StartCoroutine (WaitAndTrack (turretDelayTrack));

	}
	

	/// <summary>
	/// Deactivates turrets and cancels gun beam charging, then clears both triggers so
	/// WeaponSystemScript.Update stops firing.
	/// </summary>
	void OnDisable ()
	{
		GetComponent<WeaponSystemScript> ().WeaponDeactivation ();

		GunTriggerFire (false);
		TurretTriggerFire (false);

	}
	
	void Update ()
	{
		
		if (gunDelayFire != 0 && Time.time > gunTimeToStartFiring) {
			GunTriggerFire (true);
		}
		
		// Example: with delay 2, duration 3 and pause 4 from time 0, guns fire from 2 to 5, idle
		// until 9, then fire until 12. Because stop is checked after start, the frame that crosses
		// the stop time ends with the trigger false.
		if (gunDelayFire != 0 && Time.time > gunTimeToStopFiring) {
			GunTriggerFire (false);
			gunTimeToStartFiring = gunPauseFire + Time.time;
			gunTimeToStopFiring = gunTimeToStartFiring + gunFireDuration;	
		}
		
		// Launches at most one missile per missileFireRate seconds while the window is open;
		// TriggerMissileFire does nothing once the missile count reaches zero.
		if (missileDelayFire != 0 && Time.time > missileTimeToStartFiring && Time.time > nextFireMissile) {

			LaunchMissile ();
			nextFireMissile = Time.time + missileFireRate;
		}
		
		// Pushing the start time forward is what ends a missile window, since the launch check
		// never reads the stop time.
		if (missileDelayFire != 0 && Time.time > missileTimeToStopFiring) {
			missileTimeToStartFiring = missilePauseFire + Time.time;
			missileTimeToStopFiring = missileTimeToStartFiring + missileFireDuration;	
		}
		

		if (Time.time > turretTimeToStartFiring) {
			TurretTriggerFire (true);
		}
		
		if (Time.time > turretTimeToStopFiring) {
			TurretTriggerFire (false);
			turretTimeToStartFiring = turretPauseFire + Time.time;
			turretTimeToStopFiring = turretTimeToStartFiring + turretFireDuration;	
		}
		
	}
	
	
	void GunTriggerFire (bool myTriggerFire)
	{
		GetComponent<WeaponSystemScript> ().triggerFire1 = myTriggerFire;
	}

	void LaunchMissile ()
	{
		GetComponent<WeaponSystemScript> ().TriggerMissileFire ();
	}

	void TurretTriggerFire (bool myTriggerFire)
	{
		GetComponent<WeaponSystemScript> ().turretTriggerFire1 = myTriggerFire;
	}
	

	IEnumerator WaitAndTrack (float waitTime)
	{
		yield return new WaitForSeconds (waitTime);
		GetComponent<WeaponSystemScript> ().TurretIgnition ();
	
	}

	public bool activationByActuatorScriptOnly;
}
